/*
 * Builds the SELECT for tblEloUpEmpfa from the Col rows of fktGetTableDef. Its output equals that
 * of fktGetAlternateSqlQuery, although the code is a separate copy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace renviNo {
	public static partial class chk_tblEloUpEmpfa {

		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {

			string sql = "";

			DataSet dsTableDef = fktGetTableDef();

			List<string> listColumns = new List<string> { "*" };
			//-- --  iterate all table columns
			if (dsTableDef.Tables.Contains("Col")) {
				listColumns = new List<string>();
				// Ten columns are read; a ColumnName that appeared twice would be listed once, at
				// its first position.
				for (int icc = 0; icc < dsTableDef.Tables["Col"].Rows.Count; icc++) {
					//-- --  each column
					string myCol = dsTableDef.Tables["Col"].Rows[icc]["ColumnName"].ToString();
					if (!listColumns.Contains(myCol)) listColumns.Add(myCol);
				}
			}

			// Produces "Select tblEloUpEmpfa.ID_EUEmp, ... tblEloUpEmpfa.MsgText from
			// tblEloUpEmpfa ", with a trailing space.
			sql = "Select tblEloUpEmpfa." + string.Join(", tblEloUpEmpfa.", listColumns);
			sql = sql ?? "";

			// from
			sql += " from tblEloUpEmpfa " ?? "";

			sql = sql ?? "";

			return sql;
		}
	}
}
