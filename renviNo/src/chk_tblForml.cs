/*
 * Describes the tblForml table and builds a plain select over all of its rows. fktGetTableDef
 * fills a new zClassDsEmptyTableDef with fourteen Col rows: an identity key, Name and Formel
 * texts, a Tabelle and Spalte pair, an E-prefixed pair with the bit flag EistFaktor, and two
 * B-prefixed groups of table, column and value. There are no Ref rows, so this definition records
 * no foreign keys. Both query builders list the Col rows in the order they are added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Policy;

namespace renviNo
{
	public static class chk_tblForml
	{
		/// <summary>
		/// The column order in the select follows the Col row order. The text starts "Select
		/// tblForml.ID_Forml, tblForml.Name, tblForml.Formel" and ends with tblForml.BValue2, then
		/// " from tblForml ". There is no join and no where clause.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string _SqlQuery = "";
			DataSet dsDef = fktGetTableDef();
			List<string> listColumns = new List<string>() { "*" };
			if (dsDef.Tables.Contains("Col"))
			{
				listColumns = new List<string>();
				for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
				{
					string _columnName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!listColumns.Contains(_columnName))
						listColumns.Add(_columnName);
				}
			}

			// Reordering or adding Col rows in fktGetTableDef changes this select directly, since
			// the columns are not listed anywhere else.
			_SqlQuery = "Select tblForml." + string.Join(", tblForml.", listColumns);
			_SqlQuery = _SqlQuery ?? "";
			_SqlQuery = _SqlQuery + " from tblForml ";
			_SqlQuery = _SqlQuery ?? "";

			return _SqlQuery;
		}

		/// <summary>
		/// Returns the same text as fktGetSqlQuery.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string _SqlQuery = "";
			DataSet dsDef = fktGetTableDef();
			List<string> listColumns = new List<string>() { "*" };
			if (dsDef.Tables.Contains("Col"))
			{
				listColumns = new List<string>();
				for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
				{
					string _columnName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!listColumns.Contains(_columnName))
						listColumns.Add(_columnName);
				}
			}

			_SqlQuery = "Select tblForml." + string.Join(", tblForml.", listColumns);
			_SqlQuery = _SqlQuery ?? "";
			_SqlQuery = _SqlQuery + " from tblForml ";
			_SqlQuery = _SqlQuery ?? "";

			return _SqlQuery;
		}

		public static System.Data.DataSet fktGetTableDef()
		{
			System.Data.DataSet dsTableDef = new zClassDsEmptyTableDef();

			System.Data.DataRow drTab = dsTableDef.Tables["Tab"].NewRow();
			drTab["TableName"] = "tblForml";
			dsTableDef.Tables["Tab"].Rows.Add(drTab);

			// ID_Forml is the only key column.
			System.Data.DataRow drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "ID_Forml";
			drCol["isPK"] = "TRUE";
			drCol["PKname"] = "PK_tblForml";
			drCol["ColumnType"] = "INT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 10;
			drCol["isNullable"] = "FALSE";
			// The identity starts at 1 and steps by 1.
			drCol["AutoIncStart"] = 1;
			drCol["AutoInc"] = 1;

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Name";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			// Name, Formel, BValue1 and BValue2 take length -1. Every Tabelle and Spalte column,
			// with or without a prefix, is capped at 100.
			drCol["ColumnLength"] = -1;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Formel";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = -1;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Tabelle";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 100;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "Spalte";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 100;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			// The E pair and the two B groups repeat the same nullable VARCHAR shape of length 100
			// for table and column. Each B group adds a value column of length -1.
			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "ETabelle";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 100;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "ESpalte";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 100;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			// EistFaktor is the only non-nullable column besides the key. Its default therefore
			// gives a value to inserts that omit it. The text ((0)) is the parenthesized form SQL
			// Server reports for column defaults.
			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "EistFaktor";
			drCol["ColumnType"] = "BIT";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 0;
			drCol["isNullable"] = "False";
			drCol["DefaultValue"] = "((0))";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			// BTabelle1, BSpalte1 and BValue1 form the first B group. BTabelle2, BSpalte2 and
			// BValue2 below mirror it with the same lengths and nullability.
			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "BTabelle1";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 100;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "BSpalte1";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 100;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "BValue1";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = -1;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "BTabelle2";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 100;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "BSpalte2";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = 100;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			drCol = dsTableDef.Tables["Col"].NewRow();
			drCol["ColumnName"] = "BValue2";
			drCol["ColumnType"] = "VARCHAR";
			drCol["Tables_ID"] = drTab["ID_Tables"];
			drCol["ColumnLength"] = -1;
			drCol["isNullable"] = "TRUE";

			dsTableDef.Tables["Col"].Rows.Add(drCol);

			return dsTableDef;
		}

		public static List<string> eeListReferenceTables = new List<string>() { "" };
		public static string eeAufGwPlaceholder = "@AufGwID";
		public static string eeTableNameUserDescription = null;
		public static string eeColumnDefinition = null;

	}
}
