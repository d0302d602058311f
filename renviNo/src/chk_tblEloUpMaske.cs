/*
 * Builds the SELECT for tblEloUpMaske from the Col rows of fktGetTableDef. It currently returns
 * the same text as fktGetAlternateSqlQuery, but the code is kept separately.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo {
	public static partial class chk_tblEloUpMaske {

		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {

			string sql = "";

			DataSet dsTableDef = fktGetTableDef();

			List<string> listColumns = new List<string> { "*" };
			//-- --  iterate all table columns
			if (dsTableDef.Tables.Contains("Col")) {
				listColumns = new List<string>();
				// Five column rows are read, in the order fktGetTableDef added them.
				for (int icc = 0; icc < dsTableDef.Tables["Col"].Rows.Count; icc++) {
					//-- --  each column
					string myCol = dsTableDef.Tables["Col"].Rows[icc]["ColumnName"].ToString();
					if (!listColumns.Contains(myCol)) listColumns.Add(myCol);
				}
			}

			// Result: "Select tblEloUpMaske.ID_EUpMa, ... tblEloUpMaske.Sortierung from
			// tblEloUpMaske ", with a trailing space.
			sql = "Select tblEloUpMaske." + string.Join(", tblEloUpMaske.", listColumns);
			sql = sql ?? "";

			// from
			sql += " from tblEloUpMaske " ?? "";

			sql = sql ?? "";

			return sql;
		}
	}
}
