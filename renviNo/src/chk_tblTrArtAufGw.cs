/*
 * Describes tblTrArtAufGw in memory and builds SELECT text that joins in a description from
 * tblTrminArten. fktGetTableDef lists eight columns and two foreign keys, to tblTrminArten and to
 * tblAuftrGwerk. Three of those columns are BIT flags with a default of ((0)). The query builders
 * read the column list back from the definition, append the joined column, and can narrow the
 * result to one AufGw_ID through the placeholder parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace renviNo
{
	public static class chk_tblTrArtAufGw
	{
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		/// <summary>
		/// Names both tables reached by the Ref rows of fktGetTableDef: tblTrminArten through
		/// TrArt_ID and tblAuftrGwerk through AufGw_ID.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() {"tblTrminArten","tblAuftrGwerk"};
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
			sqlSelect = "Select tblTrArtAufGw." + string.Join(", tblTrArtAufGw.", dbColumns);
			// Bezeichnung comes after the generated list, so it is the last column of the result
			// and has no entry in the table definition.
			sqlSelect += " ,tblTrminArten.Bezeichnung ";
			sqlSelect += " from tblTrArtAufGw ";
			// The left outer join keeps rows whose TrArt_ID finds no tblTrminArten row, and
			// Bezeichnung is NULL for them. The join columns are unqualified, so SQL resolves them
			// by name across both tables.
			sqlSelect += " left outer join tblTrminArten on ID_TrArt = TrArt_ID ";
			if (addAufGwWhere) sqlSelect += " where AufGw_ID = " + eeAufGwPlaceholder;
			
			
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
			sqlSelect = "Select tblTrArtAufGw." + string.Join(", tblTrArtAufGw.", dbColumns);
			sqlSelect += " ,tblTrminArten.Bezeichnung ";
			sqlSelect += " from tblTrArtAufGw ";
			sqlSelect += " left outer join tblTrminArten on ID_TrArt = TrArt_ID ";
			if (addAufGwWhere) sqlSelect += " where AufGw_ID = " + eeAufGwPlaceholder;
			
			
			return sqlSelect;
		}
		public static DataSet fktGetTableDef()
		{
			DataSet ret = new zClassDsEmptyTableDef();
			DataRow row = ret.Tables["Tab"].NewRow();
			row["TableName"] = "tblTrArtAufGw";
			ret.Tables["Tab"].Rows.Add(row);
			DataRow col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "ID_TArAG";
			col["isPK"] = "True";
			col["PKname"] = "PK_tblTrArtAufGw";
			col["ColumnType"] = "INT";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 10;
			col["isNullable"] = "FALSE";
			col["AutoIncStart"] = 1;
			col["AutoInc"] = 1;
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "AufGw_ID";
			col["ColumnType"] = "INT";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 10;
			// isNullable is written with mixed casing in this definition, "False" here and "FALSE"
			// on other columns, so any code reading it sees both spellings.
			col["isNullable"] = "False";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "TrArt_ID";
			col["ColumnType"] = "INT";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 10;
			col["isNullable"] = "FALSE";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "Name";
			col["ColumnType"] = "VARCHAR";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 200;
			col["isNullable"] = "False";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "Color";
			col["ColumnType"] = "VARCHAR";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 200;
			col["isNullable"] = "FALSE";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			// The three BIT columns are non-nullable and carry DefaultValue "((0))". This is the
			// parenthesised form in which SQL Server reports a default of 0.
			col["ColumnName"] = "newInSchedule";
			col["ColumnType"] = "BIT";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 0;
			col["isNullable"] = "FALSE";
			col["DefaultValue"] = "((0))";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "useDaySpan";
			col["ColumnType"] = "BIT";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 0;
			col["isNullable"] = "FALSE";
			col["DefaultValue"] = "((0))";
			
			ret.Tables["Col"].Rows.Add(col);
			col = ret.Tables["Col"].NewRow();
			col["ColumnName"] = "createHistory";
			col["ColumnType"] = "BIT";
			col["Tables_ID"] = row["ID_Tables"];
			col["ColumnLength"] = 0;
			col["isNullable"] = "FALSE";
			col["DefaultValue"] = "((0))";
			
			ret.Tables["Col"].Rows.Add(col);
			DataRow refRow = ret.Tables["Ref"].NewRow();
			refRow["Tables_ID"] = row["ID_Tables"];
			refRow["ConstraintName"] = "FK_tblTrminArten_tblTrArtAufGw";
			refRow["ColumnName"] = "TrArt_ID";
			refRow["RefTableName"] = "tblTrminArten";
			refRow["RefColumnName"] = "ID_TrArt";
			
			ret.Tables["Ref"].Rows.Add(refRow);
			refRow = ret.Tables["Ref"].NewRow();
			refRow["Tables_ID"] = row["ID_Tables"];
			refRow["ConstraintName"] = "FK_tblTrArtAufGw_tblAuftrGwerk";
			refRow["ColumnName"] = "AufGw_ID";
			refRow["RefTableName"] = "tblAuftrGwerk";
			refRow["RefColumnName"] = "ID_AufGw";
			
			ret.Tables["Ref"].Rows.Add(refRow);
			return ret;
		}
	}
}
