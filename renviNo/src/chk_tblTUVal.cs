/*
 * Describes the table tblTUVal, whose rows each carry a source and a target value for one tblTUUni
 * row, and builds a plain SELECT over its columns. Both query builders call fktGetTableDef, take
 * each Col row's ColumnName in order without repeats and return "Select tblTUVal.ID_TUVal,
 * tblTUVal.TUUni_ID, tblTUVal.SourceValue, tblTUVal.TargetValue from tblTUVal ", with no WHERE
 * clause.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
	public static class chk_tblTUVal
	{
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string strQuery = "";
			DataSet dsDefinition = fktGetTableDef();
			// If the definition had no Col table, the list would stay as "*" and the statement
			// would read "Select tblTUVal.*".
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
			strQuery = "Select tblTUVal." + string.Join(", tblTUVal.", lstSelCols);
			strQuery = strQuery ?? "";
			strQuery += " from tblTUVal ";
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
			strQuery = "Select tblTUVal." + string.Join(", tblTUVal.", lstSelCols);
			strQuery = strQuery ?? "";
			strQuery += " from tblTUVal ";
			strQuery = strQuery ?? "";
			return strQuery;
		}
		public static DataSet fktGetTableDef()
		{
			DataSet ds = new zClassDsEmptyTableDef();
			DataRow newTab = ds.Tables["Tab"].NewRow();
			newTab["TableName"] = "tblTUVal";
			ds.Tables["Tab"].Rows.Add(newTab);

			DataRow newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "ID_TUVal";
			newCol["isPK"] = "True";
			newCol["PKname"] = "PK_tblTUVal";
			newCol["ColumnType"] = "INT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 10;
			newCol["isNullable"] = "FALSE";
			// The key sequence starts at 122000000, one million above tblTUUni's start of
			// 121000000, and steps by 1.
			newCol["AutoIncStart"] = 122000000;
			newCol["AutoInc"] = 1;
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "TUUni_ID";
			newCol["ColumnType"] = "INT";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 10;
			// Not nullable, so every value row belongs to exactly one tblTUUni row. tblTUUni's
			// query joins on this column, so several rows with the same TUUni_ID multiply that
			// unit's result rows.
			newCol["isNullable"] = "FALSE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "SourceValue";
			newCol["ColumnType"] = "VARCHAR";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 0;
			newCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(newCol);

			newCol = ds.Tables["Col"].NewRow();
			newCol["ColumnName"] = "TargetValue";
			newCol["ColumnType"] = "VARCHAR";
			newCol["Tables_ID"] = newTab["ID_Tables"];
			newCol["ColumnLength"] = 0;
			newCol["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(newCol);
			// The single Ref row ties TUUni_ID to tblTUUni.ID_TUUni, matching the one entry in
			// eeListReferenceTables.
			DataRow newRef = ds.Tables["Ref"].NewRow();
			newRef["Tables_ID"] = newTab["ID_Tables"];
			newRef["ConstraintName"] = "FK_tblTUUni_tblTUVal";
			newRef["ColumnName"] = "TUUni_ID";
			newRef["RefTableName"] = "tblTUUni";
			newRef["RefColumnName"] = "ID_TUUni";
			ds.Tables["Ref"].Rows.Add(newRef);

			return ds;
		}

		public static List<string> eeListReferenceTables = new List<string>(new string[] {"tblTUUni" });

		public static string eeAufGwPlaceholder = "@AufGwID";

		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;
	}
}
