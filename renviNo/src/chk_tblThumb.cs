/*
 * Describes the tblThumb table in memory and builds a SELECT over all its columns. fktGetTableDef
 * supplies five columns and one foreign key to tblDvDok, and the query builders read the column
 * names back from its Col table. Unlike the AufGw-filtered tables, these queries carry no where
 * clause.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace renviNo
{
	public static class chk_tblThumb
	{
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		public static List<string> eeListReferenceTables = new List<string>() {"tblDvDok"};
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
			sqlSelect = "Select tblThumb." + string.Join(", tblThumb.", dbColumns);
			sqlSelect =   $"{sqlSelect ?? ""}";
			sqlSelect += " from tblThumb ";
			sqlSelect =   $"{sqlSelect ?? ""}";
			
			return sqlSelect;
		}
		/// <summary>
		/// Yields exactly the same text as fktGetSqlQuery; the two are kept as separate copies, so
		/// an edit to one must be repeated in the other.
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
			sqlSelect = "Select tblThumb." + string.Join(", tblThumb.", dbColumns);
			sqlSelect =   $"{sqlSelect ?? ""}";
			sqlSelect += " from tblThumb ";
			sqlSelect =   $"{sqlSelect ?? ""}";
			
			return sqlSelect;
		}
		public static DataSet fktGetTableDef()
		{
			DataSet ret = new zClassDsEmptyTableDef();
			DataRow row = ret.Tables["Tab"].NewRow();
			row["TableName"] = "tblThumb";
			ret.Tables["Tab"].Rows.Add(row);
			// The key is a UNIQUEIDENTIFIER and sets no AutoIncStart or AutoInc. This differs from
			// the INT keys of the other definitions, so its values are not produced by those
			// settings.
			DataRow col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "ID_Thumb";
			col["isPK"] = "TRUE";
			col["PKname"] = "PK__tblThumb__D565AA6CF70465E2";
			col["ColumnType"] = "UNIQUEIDENTIFIER";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 0;
			col["isNullable"] = "FALSE";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "Base64";
			col["ColumnType"] = "VARCHAR";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 0;
			col["isNullable"] = "FALSE";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "Width";
			col["ColumnType"] = "INT";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 10;
			col["isNullable"] = "FALSE";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "Height";
			col["ColumnType"] = "INT";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 10;
			col["isNullable"] = "FALSE";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "DvDok_ID";
			col["ColumnType"] = "UNIQUEIDENTIFIER";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 0;
			col["isNullable"] = "FALSE";
			
			ret.Tables["Col"].Rows.Add(col);
			// DvDok_ID links each row to tblDvDok.ID_DvDok; tblDvDok is also the single table
			// named in eeListReferenceTables.
			DataRow refRow = ret.Tables["Ref"].NewRow();
			refRow["Tables_ID"] = row["ID_Tables"];
			refRow["ConstraintName"] = "FK__tblThumb__DvDok___6758B5E5";
			refRow["ColumnName"] = "DvDok_ID";
			refRow["RefTableName"] = "tblDvDok";
			refRow["RefColumnName"] = "ID_DvDok";
			
			ret.Tables["Ref"].Rows.Add(refRow);
			return ret;
		}
	}
}
