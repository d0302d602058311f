/*
 * Builds a SELECT that lists each column of tblEloUpDefin by name, read from fktGetTableDef, and
 * finishes with the FROM clause.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo {
	public static partial class chk_tblEloUpDefin {

		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {

			string sql = "";

			DataSet dsTableDef = fktGetTableDef();

			// Keeps "*" only when no "Col" table exists; otherwise the names come from the Col
			// rows in order, with duplicates dropped.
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

			// With the four defined columns this yields "Select tblEloUpDefin.ID_EUpDe,
			// tblEloUpDefin.AufGw_ID, tblEloUpDefin.Art, tblEloUpDefin.Beschreibung" before " from
			// tblEloUpDefin " is appended.
			sql = "Select tblEloUpDefin." + string.Join(", tblEloUpDefin.", listColumns);
			sql = sql ?? "";

			// from
			sql += " from tblEloUpDefin " ?? "";

			sql = sql ?? "";
			return sql;
		}
	}
}
