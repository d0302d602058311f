/*
 * Describes the table tblEloUpCheck as rows in a DataSet and builds a SELECT statement from that
 * description. fktGetTableDef fills a new zClassDsEmptyTableDef with one "Tab" row, nine "Col"
 * rows and four "Ref" foreign keys, one of which links EloUp_ID to the ID_EloUp key of tblEloUp.
 * fktBuildSelect rebuilds the definition on every call and derives its column list from the "Col"
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
	public static class chk_tblEloUpCheck
	{
		/// <summary>
		/// Names the four tables that the four foreign keys added in fktGetTableDef point to.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() { "tblDvCon", "tblDvDok", "tblEloUp", "tblPerso" };
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

		/// <summary>
		/// Returns the column-listed SELECT from fktBuildSelect, the same text that
		/// fktGetAlternateSqlQuery returns.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			return fktBuildSelect();
		}

		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			return fktBuildSelect();
		}

		/// <summary>
		/// Builds the column list from the "Col" rows in definition order, dropping repeated names,
		/// and prefixes each name with the table. For example, ID_EUpCk and EloUp_ID give "Select
		/// tblEloUpCheck.ID_EUpCk, tblEloUpCheck.EloUp_ID from tblEloUpCheck ". Without a "Col"
		/// table the list is just "*".
		/// </summary>
		private static string fktBuildSelect()
		{
			DataSet tableDef = fktGetTableDef();
			List<string> columnNames = new List<string>() { "*" };
			if (tableDef.Tables.Contains("Col"))
			{
				columnNames = new List<string>();
				foreach (DataRow row in tableDef.Tables["Col"].Rows)
				{
					string columnName = row["ColumnName"].ToString();
					if (!columnNames.Contains(columnName))
						columnNames.Add(columnName);
				}
			}
			string sql = "Select tblEloUpCheck." + string.Join(", tblEloUpCheck.", columnNames);
			sql += " from tblEloUpCheck ";
			return sql;
		}

		public static DataSet fktGetTableDef()
		{
			DataSet tableDef = new zClassDsEmptyTableDef();
			DataRow tableRow = tableDef.Tables["Tab"].NewRow();
			tableRow["TableName"] = "tblEloUpCheck";
			tableDef.Tables["Tab"].Rows.Add(tableRow);

			// The key is built before it is added so that isPK, PKname, an identity start of 1 and
			// a step of 1 can be set on it.
			DataRow pkColumn = fktNewColumn(tableDef, tableRow, "ID_EUpCk", "INT", 10, "False", null);
			pkColumn["isPK"] = "True";
			pkColumn["PKname"] = "PK_tblEloUpCheck";
			pkColumn["AutoIncStart"] = 1;
			pkColumn["AutoInc"] = 1;
			tableDef.Tables["Col"].Rows.Add(pkColumn);

			// Every column after the key is marked nullable, including the four foreign-key
			// columns.
			fktAddColumn(tableDef, tableRow, "EloUp_ID", "INT", 10, "True");
			fktAddColumn(tableDef, tableRow, "InBearb", "SMALLDATETIME", 0, "True");
			fktAddColumn(tableDef, tableRow, "Dateiname", "VARCHAR", 1000, "True");
			fktAddColumn(tableDef, tableRow, "Perso_ID", "INT", 10, "True");
			fktAddColumn(tableDef, tableRow, "DvCon_ID", "UNIQUEIDENTIFIER", 0, "True");
			fktAddColumn(tableDef, tableRow, "DvDok_ID", "UNIQUEIDENTIFIER", 0, "True");
			// IsUpload is the only column here with a default, stored as the expression text
			// "((1))".
			fktAddColumn(tableDef, tableRow, "IsUpload", "BIT", 0, "True", "((1))");
			fktAddColumn(tableDef, tableRow, "LinkXml", "XML", 0, "True");

			// Each call adds one "Ref" row linking a column of this table to the key column of the
			// named table.
			fktAddReference(tableDef, tableRow, "FK_tblEloUpCheck_tblDvCon", "DvCon_ID", "tblDvCon", "ID_DvCon");
			fktAddReference(tableDef, tableRow, "FK_tblEloUpCheck_tblDvDok", "DvDok_ID", "tblDvDok", "ID_DvDok");
			fktAddReference(tableDef, tableRow, "FK_tblEloUpCheck_tblEloUp", "EloUp_ID", "tblEloUp", "ID_EloUp");
			fktAddReference(tableDef, tableRow, "FK_tblEloUpCheck_tblPerso", "Perso_ID", "tblPerso", "ID_Perso");
			return tableDef;
		}

		/// <summary>
		/// Creates a "Col" row without adding it, and sets DefaultValue only when a default is
		/// given.
		/// </summary>
		private static DataRow fktNewColumn(DataSet tableDef, DataRow tableRow, string columnName, string columnType, int columnLength, string isNullable, string defaultValue)
		{
			DataRow column = tableDef.Tables["Col"].NewRow();
			column["ColumnName"] = columnName;
			column["ColumnType"] = columnType;
			column["Tables_ID"] = tableRow["ID_Tables"];
			column["ColumnLength"] = columnLength;
			column["isNullable"] = isNullable;
			if (defaultValue != null)
				column["DefaultValue"] = defaultValue;
			return column;
		}

		private static void fktAddColumn(DataSet tableDef, DataRow tableRow, string columnName, string columnType, int columnLength, string isNullable, string defaultValue = null)
		{
			tableDef.Tables["Col"].Rows.Add(fktNewColumn(tableDef, tableRow, columnName, columnType, columnLength, isNullable, defaultValue));
		}

		private static void fktAddReference(DataSet tableDef, DataRow tableRow, string constraintName, string columnName, string refTableName, string refColumnName)
		{
			DataRow reference = tableDef.Tables["Ref"].NewRow();
			reference["Tables_ID"] = tableRow["ID_Tables"];
			reference["ConstraintName"] = constraintName;
			reference["ColumnName"] = columnName;
			reference["RefTableName"] = refTableName;
			reference["RefColumnName"] = refColumnName;
			tableDef.Tables["Ref"].Rows.Add(reference);
		}
	}
}
