/*
 * Describes the table tblEloDcTmpla as rows in a DataSet and builds a SELECT statement from that
 * description. fktGetTableDef fills the "Tab", "Col" and "Ref" tables of a new
 * zClassDsEmptyTableDef with one table row, its columns and one foreign key. fktBuildSelect reads
 * the column names back out of that DataSet, so the query's column list follows the definition.
 * Each call builds a new DataSet, and nothing is cached between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
	public static class chk_tblEloDcTmpla
	{
		/// <summary>
		/// Holds tblAuftrGwerk, the table that the single foreign key added in fktGetTableDef
		/// points to.
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk" };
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
		/// Rebuilds the definition and turns its "Col" rows into a column list in definition order,
		/// keeping only the first row for each name. The join separator and the leading literal put
		/// the table name before every column, so ID_EloTp and AufGw_ID give "Select
		/// tblEloDcTmpla.ID_EloTp, tblEloDcTmpla.AufGw_ID from tblEloDcTmpla ".
		/// </summary>
		private static string fktBuildSelect()
		{
			DataSet tableDef = fktGetTableDef();
			// This is the fallback when the DataSet has no "Col" table, in which case the query
			// becomes "Select tblEloDcTmpla.* from tblEloDcTmpla ".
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
			string sql = "Select tblEloDcTmpla." + string.Join(", tblEloDcTmpla.", columnNames);
			sql += " from tblEloDcTmpla ";
			return sql;
		}

		/// <summary>
		/// The "Tab" row is added first, and each column and reference row then copies that row's
		/// ID_Tables value into its own Tables_ID to link back to it.
		/// </summary>
		public static DataSet fktGetTableDef()
		{
			DataSet tableDef = new zClassDsEmptyTableDef();
			DataRow tableRow = tableDef.Tables["Tab"].NewRow();
			tableRow["TableName"] = "tblEloDcTmpla";
			tableDef.Tables["Tab"].Rows.Add(tableRow);

			// The key column is created without being added, so isPK, PKname and the identity
			// start and step can be set on it first. It is then added as the first "Col" row,
			// which also puts it first in the SELECT.
			DataRow pkColumn = fktNewColumn(tableDef, tableRow, "ID_EloTp", "INT", 10, "False", null);
			pkColumn["isPK"] = "True";
			pkColumn["PKname"] = "PK_tblEloDcTmpla";
			pkColumn["AutoIncStart"] = 520000000;
			pkColumn["AutoInc"] = 1;
			tableDef.Tables["Col"].Rows.Add(pkColumn);

			fktAddColumn(tableDef, tableRow, "AufGw_ID", "INT", 10, "False");
			fktAddColumn(tableDef, tableRow, "Name", "VARCHAR", 50, "False");
			fktAddColumn(tableDef, tableRow, "XmlDaten", "XML", 0, "True");
			fktAddColumn(tableDef, tableRow, "QSDokument", "BIT", 0, "False", "((0))");
			fktAddColumn(tableDef, tableRow, "Kürzel", "VARCHAR", 10, "True");
			fktAddColumn(tableDef, tableRow, "HTML", "VARCHAR", 0, "True");
			fktAddColumn(tableDef, tableRow, "Kennziffer", "VARCHAR", 10, "True");
			fktAddColumn(tableDef, tableRow, "XmlInhalt", "XML", 0, "True");
			fktAddColumn(tableDef, tableRow, "rowguid", "UNIQUEIDENTIFIER", 0, "False", "(newsequentialid())");
			fktAddColumn(tableDef, tableRow, "TermAble", "BIT", 0, "False", "((0))");
			fktAddColumn(tableDef, tableRow, "Maske", "VARCHAR", 50, "True");
			fktAddColumn(tableDef, tableRow, "QrtAble", "BIT", 0, "False", "((0))");
			fktAddColumn(tableDef, tableRow, "btbTmplaLeader", "BIT", 0, "False", "((0))");
			fktAddColumn(tableDef, tableRow, "btbTmplaFirma", "BIT", 0, "False", "((0))");
			fktAddColumn(tableDef, tableRow, "VersionTmpla", "SMALLINT", 0, "True");

			fktAddReference(tableDef, tableRow, "FK_tblEloDcTmpla_tblAuftrGwerk", "AufGw_ID", "tblAuftrGwerk", "ID_AufGw");
			return tableDef;
		}

		/// <summary>
		/// Creates a "Col" row but does not add it. DefaultValue is written only when the argument
		/// is not null; otherwise the field keeps the "Col" table's own default.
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
		/// Adds one "Ref" row for a foreign key from columnName on this table to refColumnName on
		/// refTableName.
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
