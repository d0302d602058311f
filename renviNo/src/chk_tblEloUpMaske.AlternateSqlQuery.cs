/*
 * Builds a SELECT naming each column of tblEloUpMaske, read from fktGetTableDef, followed by the
 * FROM clause.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo {
	public static partial class chk_tblEloUpMaske {

		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {

			string sql = "";

			DataSet dsTableDef = fktGetTableDef();

			// "*" stays only when no "Col" table is present; otherwise the Col rows supply the
			// names in order, without duplicates.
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

			// With the five defined columns: "Select tblEloUpMaske.ID_EUpMa, tblEloUpMaske.Maske,
			// tblEloUpMaske.Suchfeld, tblEloUpMaske.Kennzeichen, tblEloUpMaske.Sortierung".
			sql = "Select tblEloUpMaske." + string.Join(", tblEloUpMaske.", listColumns);
			sql = sql ?? "";

			// from
			sql += " from tblEloUpMaske " ?? "";

			sql = sql ?? "";
			return sql;
		}
	}
}
