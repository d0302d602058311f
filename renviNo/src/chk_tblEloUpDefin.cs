/*
 * Builds the SELECT for tblEloUpDefin from the Col rows of fktGetTableDef. It currently matches
 * fktGetAlternateSqlQuery character for character, but the two are maintained separately.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo {
	public static partial class chk_tblEloUpDefin {

		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {

			string sql = "";

			DataSet dsTableDef = fktGetTableDef();

			List<string> listColumns = new List<string> { "*" };
			//-- --  iterate all table columns
			if (dsTableDef.Tables.Contains("Col")) {
				listColumns = new List<string>();
				// Rows are read in the order they were added, so the SELECT lists ID_EUpDe,
				// AufGw_ID, Art and Beschreibung in that order.
				for (int icc = 0; icc < dsTableDef.Tables["Col"].Rows.Count; icc++) {
					//-- --  each column
					string myCol = dsTableDef.Tables["Col"].Rows[icc]["ColumnName"].ToString();
					if (!listColumns.Contains(myCol)) listColumns.Add(myCol);
				}
			}

			// Result: "Select tblEloUpDefin.ID_EUpDe, ... tblEloUpDefin.Beschreibung from
			// tblEloUpDefin ", with a trailing space after the table name.
			sql = "Select tblEloUpDefin." + string.Join(", tblEloUpDefin.", listColumns);
			sql = sql ?? "";

			// from
			sql += " from tblEloUpDefin " ?? "";

			sql = sql ?? "";

			return sql;
		}
	}
}
