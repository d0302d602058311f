/*
 * Describes the table tblUpdMsg, which has a key, a message text, a reference to tblPerso and a
 * date, and builds a SELECT over those four columns. fktGetTableDef creates the definition afresh
 * on each call. Both query builders read the column names from it in row order and return "Select
 * tblUpdMsg.ID_UpTxt, tblUpdMsg.UpdMsg, tblUpdMsg.Perso_ID, tblUpdMsg.Datum from tblUpdMsg " with
 * no filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
	public static class chk_tblUpdMsg
	{
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string strQuery = "";
			DataSet dsDefinition = fktGetTableDef();
			List<string> lstSelCols = new List<string> { "*" };
			if (dsDefinition.Tables.Contains("Col"))
			{
				lstSelCols = new List<string>();
				for (int r = 0; r < dsDefinition.Tables["Col"].Rows.Count; r++)
				{
					string strSelCols = dsDefinition.Tables["Col"].Rows[r]["ColumnName"].ToString();
					// Repeated names are dropped, so each column is selected only once and keeps
					// its first position.
					if (!lstSelCols.Contains(strSelCols)) lstSelCols.Add(strSelCols);
				}
			}
			// With four names, the separator appears three times and prefixes every name with
			// tblUpdMsg.
			strQuery = "Select tblUpdMsg." + string.Join(", tblUpdMsg.", lstSelCols);
			strQuery = strQuery ?? "";
			strQuery += " from tblUpdMsg ";
			strQuery = strQuery ?? "";
			return strQuery;
		}
		/// <summary>
		/// Produces the same text as fktGetSqlQuery.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string strQuery = "";
			DataSet dsDefinition = fktGetTableDef();
			List<string> lstSelCols = new List<string> { "*" };
			if (dsDefinition.Tables.Contains("Col"))
			{
				lstSelCols = new List<string>();
				for (int r = 0; r < dsDefinition.Tables["Col"].Rows.Count; r++)
				{
					string strSelCols = dsDefinition.Tables["Col"].Rows[r]["ColumnName"].ToString();
					if (!lstSelCols.Contains(strSelCols)) lstSelCols.Add(strSelCols);
				}
			}
			strQuery = "Select tblUpdMsg." + string.Join(", tblUpdMsg.", lstSelCols);
			strQuery = strQuery ?? "";
			strQuery += " from tblUpdMsg ";
			strQuery = strQuery ?? "";
			return strQuery;
		}
		public static DataSet fktGetTableDef()
		{
			DataSet ds = new zClassDsEmptyTableDef();
			DataRow newTab = ds.Tables["Tab"].NewRow();
			newTab["TableName"] = "tblUpdMsg";
			ds.Tables["Tab"].Rows.Add(newTab);

			DataRow newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "ID_UpTxt";
			// isPK and isNullable hold text values, not booleans.
			newCol["isPK"] = "TRUE";
			newCol["PKname"] = "PK__tblUpdMs__0DEE6986DCDF6544";
			newCol["ColumnType"] = "INT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 10;
			newCol["isNullable"] = "FALSE";
			// Key numbering starts at 1 and steps by 1, unlike the offset starts used for tblTUUni
			// and tblTUVal.
			newCol["AutoIncStart"] = 1;
			newCol["AutoInc"] = 1;
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "UpdMsg";
			newCol["ColumnType"] = "VARCHAR";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			// The message text may be up to 5000 characters long and may be null.
			newCol["ColumnLength"] = 5000;
			newCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "Perso_ID";
			newCol["ColumnType"] = "INT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 10;
			newCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "Datum";
			newCol["ColumnType"] = "SMALLDATETIME";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 0;
			newCol["isNullable"] = "TRUE";
			// The default is kept as the SQL expression text getdate(), not as a value computed
			// here.
			newCol["DefaultValue"] = "getdate()";
			ds.Tables["Col"].Rows.Add(newCol);
			// The only foreign key links Perso_ID to tblPerso.ID_Perso. Perso_ID is nullable, so a
			// message need not name a person.
			DataRow newRef = ds.Tables["Ref"].NewRow();
			newRef["Tables_ID"] = newTab["ID_Tables"];
			newRef["ConstraintName"] = "FK_tblUpdMsg_tblPerso";
			newRef["ColumnName"] = "Perso_ID";
			newRef["RefTableName"] = "tblPerso";
			newRef["RefColumnName"] = "ID_Perso";
			ds.Tables["Ref"].Rows.Add(newRef);

			return ds;
		}

		/// <summary>
		/// Holds tblPerso, the one table the Ref row names.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>(new string[] {"tblPerso" });

		public static string eeAufGwPlaceholder = "@AufGwID";

		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;
	}
}
