/*
 * Produces the SELECT for tblEloUpCntrl from the column rows of fktGetTableDef. Its text is built
 * the same way as fktGetAlternateSqlQuery and comes out identical, but the two copies are
 * separate: an edit to one does not reach the other.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo {
	public static partial class chk_tblEloUpCntrl {

		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {

			string sql = "";

			DataSet dsTableDef = fktGetTableDef();

			List<string> listColumns = new List<string> { "*" };
			//-- --  iterate all table columns
			if (dsTableDef.Tables.Contains("Col")) {
				listColumns = new List<string>();
				// List.Contains is a linear scan, which is cheap for the six columns defined here.
				for (int icc = 0; icc < dsTableDef.Tables["Col"].Rows.Count; icc++) {
					//-- --  each column
					string myCol = dsTableDef.Tables["Col"].Rows[icc]["ColumnName"].ToString();
					if (!listColumns.Contains(myCol)) listColumns.Add(myCol);
				}
			}

			// With the current definition this gives "Select tblEloUpCntrl.ID_EUpCn,
			// tblEloUpCntrl.AP, tblEloUpCntrl.Anzahl, tblEloUpCntrl.aktuell,
			// tblEloUpCntrl.Zeitwert, tblEloUpCntrl.ignorieren from tblEloUpCntrl ", which ends in
			// a space.
			sql = "Select tblEloUpCntrl." + string.Join(", tblEloUpCntrl.", listColumns);
			sql = sql ?? "";

			// from
			sql += " from tblEloUpCntrl " ?? "";

			sql = sql ?? "";

			return sql;
		}
	}
}
