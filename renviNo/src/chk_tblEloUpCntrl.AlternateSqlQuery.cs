/*
 * Builds a SELECT that names every column of tblEloUpCntrl explicitly, taking the names from the
 * DataSet that fktGetTableDef returns, and ends with the FROM clause.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo {
	public static partial class chk_tblEloUpCntrl {

		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {

			string sql = "";

			DataSet dsTableDef = fktGetTableDef();

			// "*" survives only when the definition has no "Col" table; otherwise the list is
			// rebuilt from the Col rows in row order, with a repeated name kept once at its first
			// position.
			List<string> listColumns = new List<string> { "*" };
			//-- --  iterate all table columns
			if (dsTableDef.Tables.Contains("Col")) {
				listColumns = new List<string>();
				for (int icc = 0; icc < dsTableDef.Tables["Col"].Rows.Count; icc++) {
					//-- --  each column
					string myCol = dsTableDef.Tables["Col"].Rows[icc]["ColumnName"].ToString();
					if (!listColumns.Contains(myCol)) listColumns.Add(myCol);
				}
			}

			// Join puts the table prefix before every name after the first; the literal supplies
			// the first one, so the "*" fallback becomes "Select tblEloUpCntrl.*".
			sql = "Select tblEloUpCntrl." + string.Join(", tblEloUpCntrl.", listColumns);
			sql = sql ?? "";

			// from
			sql += " from tblEloUpCntrl " ?? "";

			sql = sql ?? "";
			return sql;
		}
	}
}
