/*
 * Describes tblTrmHistExt, whose rows pair a TrHst_ID with an Extension_ID, and builds SELECT text
 * that reaches AufGw_ID through tblExtension. fktGetTableDef supplies three columns and both
 * foreign keys. The query builders read the column list back from it and join tblExtension and
 * tblExtTyp for two extra columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace renviNo
{
	public static class chk_tblTrmHistExt
	{
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		public static List<string> eeListReferenceTables = new List<string>() {"tblTrminHstry","tblExtension"};
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			
			
			string sqlSelect = ""; 
			DataSet tdef = fktGetTableDef();
			List<string> dbColumns = new List<string>() { "*"};
			if (tdef.Tables.Contains("Col"))
			{
				dbColumns = new List<string>();
				for (int i = 0; i < tdef.Tables["Col"].Rows.Count; i++)
				{
					string columnName = tdef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!dbColumns.Contains(columnName)) dbColumns.Add(columnName);
				}
			}
			sqlSelect = "Select tblTrmHistExt." + string.Join(", tblTrmHistExt.", dbColumns);
			sqlSelect += " ,tblExtension.AufGw_ID, tblExtTyp.IndexIntern ";
			
			sqlSelect += " from tblTrmHistExt ";
			// Both joins are inner joins. A row whose Extension_ID is NULL, which the definition
			// allows, drops out of the result, and so does a row with no matching tblExtension or
			// tblExtTyp row. tblExtTyp is used only here and appears neither in
			// eeListReferenceTables nor in the Ref rows.
			sqlSelect += "join tblExtension on ID_Extension = Extension_ID  join tblExtTyp on ID_ExtTyp = ExtTyp_ID ";
			// AufGw_ID is taken from tblExtension, as tblTrmHistExt defines no column of that
			// name.
			if (addAufGwWhere) sqlSelect += " where tblExtension.AufGw_ID = " + eeAufGwPlaceholder;
			
			return sqlSelect;
		}
		/// <summary>
		/// Builds the same text as fktGetSqlQuery for the same arguments, as a separate copy.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			
			
			string sqlSelect = ""; 
			DataSet tdef = fktGetTableDef();
			List<string> dbColumns = new List<string>() { "*"};
			if (tdef.Tables.Contains("Col"))
			{
				dbColumns = new List<string>();
				for (int i = 0; i < tdef.Tables["Col"].Rows.Count; i++)
				{
					string columnName = tdef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!dbColumns.Contains(columnName)) dbColumns.Add(columnName);
				}
			}
			sqlSelect = "Select tblTrmHistExt." + string.Join(", tblTrmHistExt.", dbColumns);
			sqlSelect += " ,tblExtension.AufGw_ID, tblExtTyp.IndexIntern ";
			
			sqlSelect += " from tblTrmHistExt ";
			sqlSelect += "join tblExtension on ID_Extension = Extension_ID  join tblExtTyp on ID_ExtTyp = ExtTyp_ID ";
			if (addAufGwWhere) sqlSelect += " where tblExtension.AufGw_ID = " + eeAufGwPlaceholder;
			
			return sqlSelect;
		}
		public static DataSet fktGetTableDef()
		{
			DataSet ret = new zClassDsEmptyTableDef();
			DataRow row = ret.Tables["Tab"].NewRow();
			row["TableName"] = "tblTrmHistExt";
			ret.Tables["Tab"].Rows.Add(row);
			DataRow col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "ID_TrHstExt";
			col["isPK"] = "TRUE";
			col["PKname"] = "PK_tblTrmHistExt";
			col["ColumnType"] = "INT";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 10;
			col["isNullable"] = "FALSE";
			col["AutoIncStart"] = 1;
			col["AutoInc"] = 1;
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "Extension_ID";
			col["ColumnType"] = "INT";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 10;
			col["isNullable"] = "TRUE";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "TrHst_ID";
			col["ColumnType"] = "INT";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 10;
			col["isNullable"] = "TRUE";
			
			ret.Tables["Col"].Rows.Add(col);
			// TrHst_ID refers to tblTrminHstry.ID_TrHst and Extension_ID to
			// tblExtension.ID_Extension, matching the two names in eeListReferenceTables; both
			// columns are nullable.
			DataRow refRow = ret.Tables["Ref"].NewRow();
			refRow["Tables_ID"] = row["ID_Tables"];
			refRow["ConstraintName"] = "FK_tblTrminHstry_tblTrmHistExt";
			refRow["ColumnName"] = "TrHst_ID";
			refRow["RefTableName"] = "tblTrminHstry";
			refRow["RefColumnName"] = "ID_TrHst";
			
			ret.Tables["Ref"].Rows.Add(refRow);
			refRow = ret.Tables["Ref"].NewRow();
			refRow["Tables_ID"] = row["ID_Tables"];
			refRow["ConstraintName"] = "FK_tblExtension_tblTrmHistExt";
			refRow["ColumnName"] = "Extension_ID";
			refRow["RefTableName"] = "tblExtension";
			refRow["RefColumnName"] = "ID_Extension";
			
			ret.Tables["Ref"].Rows.Add(refRow);
			return ret;
		}
	}
}
