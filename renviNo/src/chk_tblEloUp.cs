/*
 * Describes the table tblEloUp as rows in a DataSet and builds a SELECT statement from that
 * description. fktGetTableDef fills a new zClassDsEmptyTableDef with one "Tab" row, twenty-one
 * "Col" rows (the key plus twenty others) and six "Ref" foreign keys. fktBuildSelect rebuilds that
 * DataSet on each call and turns its column rows into a table-qualified column list, so adding or
 * removing a column in the definition changes the query as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
	public static class chk_tblEloUp
	{
		/// <summary>
		/// Names the six tables that the six foreign keys added in fktGetTableDef point to, listed
		/// in a different order from those keys.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk", "tblPerso", "tblUpdMsg", "tblDccA1", "tblDccA4", "tblFoldr" };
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
		/// Collects the "Col" names in definition order and skips any name already taken, so a
		/// column defined twice appears only once. The join separator repeats the table prefix, so
		/// ID_EloUp and AufGw_ID give "Select tblEloUp.ID_EloUp, tblEloUp.AufGw_ID from tblEloUp ",
		/// with a trailing space.
		/// </summary>
		private static string fktBuildSelect()
		{
			DataSet tableDef = fktGetTableDef();
			// If the DataSet has no "Col" table, this single entry makes the query "Select
			// tblEloUp.* from tblEloUp ".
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
			string sql = "Select tblEloUp." + string.Join(", tblEloUp.", columnNames);
			sql += " from tblEloUp ";
			return sql;
		}

		/// <summary>
		/// The "Tab" row is added before any column is built, and each column and reference row
		/// copies its ID_Tables into Tables_ID.
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			DataSet tableDef = new zClassDsEmptyTableDef();
			DataRow tableRow = tableDef.Tables["Tab"].NewRow();
			tableRow["TableName"] = "tblEloUp";
			tableDef.Tables["Tab"].Rows.Add(tableRow);

			// The key is built apart from the other columns so isPK, PKname, the identity start of
			// 480000000 and the step of 1 can be set before it is added. Being added first also
			// puts it first in the SELECT.
			DataRow pkColumn = fktNewColumn(tableDef, tableRow, "ID_EloUp", "INT", 10, "False", null);
			pkColumn["isPK"] = "True";
			pkColumn["PKname"] = "PK_tblEloUp";
			pkColumn["AutoIncStart"] = 480000000;
			pkColumn["AutoInc"] = 1;
			tableDef.Tables["Col"].Rows.Add(pkColumn);

			// Length 0 is passed for types such as SMALLDATETIME, TINYINT, BIT and XML. A sixth
			// argument, as on HauptDok, is a default expression stored as text.
			fktAddColumn(tableDef, tableRow, "AufGw_ID", "INT", 10, "False");
			fktAddColumn(tableDef, tableRow, "Maske", "VARCHAR", 50, "True");
			fktAddColumn(tableDef, tableRow, "Art", "VARCHAR", 50, "True");
			fktAddColumn(tableDef, tableRow, "Verzeichnis", "VARCHAR", 500, "True");
			fktAddColumn(tableDef, tableRow, "Perso_ID", "INT", 10, "False");
			fktAddColumn(tableDef, tableRow, "Zeitwert", "SMALLDATETIME", 0, "False");
			fktAddColumn(tableDef, tableRow, "Prio", "TINYINT", 0, "True");
			fktAddColumn(tableDef, tableRow, "AnzDateien", "INT", 10, "False");
			fktAddColumn(tableDef, tableRow, "Kennziffer", "VARCHAR", 10, "True");
			fktAddColumn(tableDef, tableRow, "InBearbeitung", "DATETIME", 0, "True");
			fktAddColumn(tableDef, tableRow, "Datei", "VARCHAR", 50, "True");
			fktAddColumn(tableDef, tableRow, "HauptDok", "BIT", 0, "False", "((0))");
			fktAddColumn(tableDef, tableRow, "UpdateMaskFieldsOnly", "BIT", 0, "False", "((0))");
			fktAddColumn(tableDef, tableRow, "LinksXml", "XML", 0, "True");
			fktAddColumn(tableDef, tableRow, "UpTxt_ID", "INT", 10, "TRUE");
			fktAddColumn(tableDef, tableRow, "Foldr_ID", "INT", 10, "TRUE");
			fktAddColumn(tableDef, tableRow, "DccA1_ID", "VARCHAR", 1, "TRUE");
			fktAddColumn(tableDef, tableRow, "DccA4_ID", "INT", 10, "TRUE");
			fktAddColumn(tableDef, tableRow, "easyUp", "BIT", 0, "False", "((0))");
			fktAddColumn(tableDef, tableRow, "Fortschritt", "VARCHAR", 100, "True");

			// Each call adds one "Ref" row, so the "Ref" order follows these lines, not the order
			// in which the columns were added.
			fktAddReference(tableDef, tableRow, "FK_tblEloUp_tblAuftrGwerk", "AufGw_ID", "tblAuftrGwerk", "ID_AufGw");
			fktAddReference(tableDef, tableRow, "FK_tblEloUp_tblPerso", "Perso_ID", "tblPerso", "ID_Perso");
			fktAddReference(tableDef, tableRow, "FK_tblEloUp_tblUpdMsg", "UpTxt_ID", "tblUpdMsg", "ID_UpTxt");
			fktAddReference(tableDef, tableRow, "FK_tblEloUp_tblFoldr", "Foldr_ID", "tblFoldr", "ID_Foldr");
			fktAddReference(tableDef, tableRow, "FK_tblEloUp_tblDccA4", "DccA4_ID", "tblDccA4", "ID_DccA4");
			fktAddReference(tableDef, tableRow, "FK_tblEloUp_tblDccA1", "DccA1_ID", "tblDccA1", "ID_DccA1");
			return tableDef;
		}

		/// <summary>
		/// Creates a "Col" row without adding it. DefaultValue is set only when the argument is not
		/// null; otherwise the field keeps the "Col" table's own default.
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

		/// <summary>
		/// Adds one "Ref" row that ties columnName on tblEloUp to refColumnName on refTableName.
		/// </summary>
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
