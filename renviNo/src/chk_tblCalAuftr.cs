/*
 * Builds an in-memory schema description of the table tblCalAuftr and derives a SELECT statement
 * from it. fktGetTableDef fills a fresh zClassDsEmptyTableDef with one row in "Tab", one row per
 * column in "Col" and one row per foreign key in "Ref", linking each Col and Ref row to the table
 * row through Tables_ID. Both query builders call fktGetTableDef on every call, read the "Col"
 * rows in insertion order and join their names into a column list. No state is shared between
 * calls except the public static fields at the end of the class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace renviNo
{
	/// <summary>
	/// Static holder for one table: its schema definition, the SELECT built from that definition,
	/// and a few static descriptive fields. Every call works on a newly built DataSet, so callers
	/// may change the returned definition without affecting later calls.
	/// </summary>
	public static class chk_tblCalAuftr
	{
		#region "Fkt - GetSqlQuery"
		//
		// Get all columns and rows of the table
		//

		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			//
			// SELECT	[tblCalAuftr].*
			// FROM		tblCalAuftr
			//
			string SqlStr = "";

			// Get definition of the table (standard)
			DataSet tDef = fktGetTableDef();
			// Fallback column list: if the definition had no "Col" table, the query becomes
			// "Select tblCalAuftr.*".
			List<string> colNameList = new List<string> { "*" };

			// Reduce columns to those given by table definition
			if (tDef.Tables.Contains("Col"))
			{
				// The "*" placeholder is discarded, so the list holds only real column names once
				// a "Col" table exists.
				colNameList = new List<string>();
				// Rows are read in the order fktGetTableDef added them, so the SELECT lists
				// columns in that same order: ID_CAftr first and GesamtNachlass last.
				for (int r = 0; r < tDef.Tables["Col"].Rows.Count; r++)
				{
					string key = tDef.Tables["Col"].Rows[r]["ColumnName"].ToString();
					// Keeps only the first occurrence of a repeated name, so a column added twice
					// to the definition is selected once. Contains is a linear scan, so the check
					// is quadratic in the number of columns.
					if (!colNameList.Contains(key))
						colNameList.Add(key);
				}
			}
			// Each name is prefixed with the table name. With the first three columns this gives
			// "Select tblCalAuftr.ID_CAftr, tblCalAuftr.CProj_ID, tblCalAuftr.AufGw_ID". An empty
			// "Col" table would leave "Select tblCalAuftr." with nothing after the dot.
			SqlStr = "Select tblCalAuftr." + string.Join(", tblCalAuftr.", colNameList);

			// The spaces before "from" and after the table name let the caller append further
			// clauses directly.
			SqlStr = SqlStr + " from tblCalAuftr ";



			// Returns a string of the form "Select tblCalAuftr.<col>, … from tblCalAuftr ", with
			// no WHERE clause.
			return SqlStr;
		}

		/// <summary>
		/// Builds the SELECT exactly as fktGetSqlQuery does, with the same steps and the same
		/// resulting string.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
				//
				// SELECT	[tblCalAuftr].*
				// FROM		tblCalAuftr
				//
				string SqlStr = "";



			// Get definition of the table (standard)
			DataSet tDef = fktGetTableDef();
			// Same "*" fallback as in fktGetSqlQuery, used when no "Col" table exists.
			List<string> colNameList = new List<string> { "*" };

			// Reduce columns to those given by table definition
			if (tDef.Tables.Contains("Col"))
			{
				colNameList = new List<string>();
				for (int r = 0; r < tDef.Tables["Col"].Rows.Count; r++)
				{
					string key = tDef.Tables["Col"].Rows[r]["ColumnName"].ToString();
					if (!colNameList.Contains(key))
						colNameList.Add(key);
				}
			}
			// The same prefixing and joining as in fktGetSqlQuery, so both methods return
			// identical text for the same definition.
			SqlStr = "Select tblCalAuftr." + string.Join(", tblCalAuftr.", colNameList);

			SqlStr = SqlStr + " from tblCalAuftr ";





				return SqlStr;
		}
		#endregion

		#region "Fkt - GetTableDef"
		//
		// Get table definition
		//
		public static DataSet fktGetTableDef()
		{
			//
			//
			// Create an empty data set
			DataSet tDef = new zClassDsEmptyTableDef();


			//
			// --- Tabelle ----------------------------
			//
			DataRow TabRow = tDef.Tables["Tab"].NewRow();
			// The single "Tab" row names the table. Every column and reference row below points
			// back to it through its ID_Tables value.
			TabRow["TableName"] = "tblCalAuftr";
			// The table row is added to "Tab" before any column row copies its ID_Tables, so each
			// Tables_ID is read from the row as it stands in the table.
			tDef.Tables["Tab"].Rows.Add(TabRow);

			//
			// --- Spalten ---------------------------
			//
			DataRow ColRow;



			// Primary key column. It is the only row here that sets isPK, PKname, AutoIncStart and
			// AutoInc. Flags in this definition are the strings "TRUE" and "FALSE", not booleans.
			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "ID_CAftr";
			ColRow["isPK"] = "TRUE";
			ColRow["PKname"] = "PK_tblCalAuftr";
			ColRow["ColumnType"] = "INT";
			// Copies the table row's key so the column row belongs to tblCalAuftr. Every column
			// and reference row below repeats this link.
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 10;
			ColRow["isNullable"] = "FALSE";
			// The start value and step are stored as given. Only the primary key row carries them.
			ColRow["AutoIncStart"] = 392000000;
			ColRow["AutoInc"] = 1;
			tDef.Tables["Col"].Rows.Add(ColRow);




			// Required column that is the source of the FK_tblCalProje_tblCalAuftr reference
			// defined at the end of this method.
			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "CProj_ID";
			ColRow["ColumnType"] = "INT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 10;
			ColRow["isNullable"] = "FALSE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			// Nullable column that is the source of the FK_tblAuftrGwerk_tblCalAuftr reference, so
			// a row may exist without this link.
			ColRow["ColumnName"] = "AufGw_ID";
			ColRow["ColumnType"] = "INT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 10;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "Geschosse";
			ColRow["ColumnType"] = "INT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 10;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			// BIT columns here are not nullable and carry the default expression "((0))", in SQL
			// Server's stored-default form. The next column, Untergeschoss, is defined the same
			// way.
			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "Tiefgarage";
			ColRow["ColumnType"] = "BIT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "FALSE";
			ColRow["DefaultValue"] = "((0))";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "Untergeschoss";
			ColRow["ColumnType"] = "BIT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "FALSE";
			ColRow["DefaultValue"] = "((0))";
			tDef.Tables["Col"].Rows.Add(ColRow);




			// From here on, almost every column is nullable and has ColumnLength 0. Only the INT
			// columns above use length 10.
			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "SummeBruttoRaum";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "SummeBruttoGeschoss";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "SummeNutztungsfläche";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "SummeWohnfläche";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "BRI";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "BGF";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			// NUF is declared as VARCHAR, while the neighbouring area columns and NUF_PLAN are
			// declared as FLOAT.
			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "NUF";
			ColRow["ColumnType"] = "VARCHAR";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "NW_WF";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "BRI_PLAN";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "BGF_PLAN";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "NUF_PLAN";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "NW_WF_PLAN";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "BF";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "FBG";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "UBF";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "TF";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "VF";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "NGF";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "KGF";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "NRI";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "KRI";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "ANRECHENBARE_KOSTEN_KONSTANT";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "KG300_KONSTANT";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "KG400_KONSTANT";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zBerMittNet";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zKg300";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zKg400";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "Kg300RohPerc";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "Kg300AusPerc";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "Kg400Perc";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "HonoSatz";
			ColRow["ColumnType"] = "VARCHAR";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "HonoZone";
			ColRow["ColumnType"] = "VARCHAR";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "Zuschlag";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "Zeithonorar";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "BesondereLeistungen";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "ZusätzlicheLeistungen";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "Nebenkosten";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "Mehrwertsteuer";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			// Nine numbered columns, zLeiPh1Pro through zLeiPh9Pro, are added in order. Their
			// order in "Col" is their order in the generated SELECT.
			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zLeiPh1Pro";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zLeiPh2Pro";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zLeiPh3Pro";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zLeiPh4Pro";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zLeiPh5Pro";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zLeiPh6Pro";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zLeiPh7Pro";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zLeiPh8Pro";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zLeiPh9Pro";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			// A second numbered series, zNach1 through zNach9, follows in the same way. zNach8 and
			// zNach9 are stored with ColumnLength -1 instead of 0.
			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zNach1";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zNach2";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zNach3";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zNach4";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zNach5";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zNach6";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zNach7";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zNach8";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = -1;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "zNach9";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = -1;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);




			// Last column row. GesamtNachlass is therefore the last column in the SELECT list.
			ColRow = tDef.Tables["Col"].NewRow();
			ColRow["ColumnName"] = "GesamtNachlass";
			ColRow["ColumnType"] = "FLOAT";
			ColRow["Tables_ID"] = TabRow["ID_Tables"];
			ColRow["ColumnLength"] = 0;
			ColRow["isNullable"] = "TRUE";
			tDef.Tables["Col"].Rows.Add(ColRow);



			//
			// -----------------------------------------
			//



			//
			// --- Referenzen ------------------------
			//
			DataRow refRow;


			// Foreign key row: AufGw_ID in this table refers to ID_AufGw in tblAuftrGwerk. The two
			// RefTableName values here match the entries of eeListReferenceTables, so adding a
			// reference means updating both places.
			refRow = tDef.Tables["Ref"].NewRow();
			refRow["Tables_ID"] = TabRow["ID_Tables"];
			refRow["ConstraintName"] = "FK_tblAuftrGwerk_tblCalAuftr";
			refRow["ColumnName"] = "AufGw_ID";
			refRow["RefTableName"] = "tblAuftrGwerk";
			refRow["RefColumnName"] = "ID_AufGw";
			tDef.Tables["Ref"].Rows.Add(refRow);


			// Second foreign key row: CProj_ID refers to ID_CProj in tblCalProje. This table has
			// no other references.
			refRow = tDef.Tables["Ref"].NewRow();
			refRow["Tables_ID"] = TabRow["ID_Tables"];
			refRow["ConstraintName"] = "FK_tblCalProje_tblCalAuftr";
			refRow["ColumnName"] = "CProj_ID";
			refRow["RefTableName"] = "tblCalProje";
			refRow["RefColumnName"] = "ID_CProj";
			tDef.Tables["Ref"].Rows.Add(refRow);

			//
			// -----------------------------------------
			//



			//
			// finally ...
			//
			return tDef;
		}
		#endregion

		#region "Properties"
		//
		//
		//
		// Liste aller referenzierten Fremdschluesseltabellen
		//
		public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk", "tblCalProje" };

		//
		// Der textuelle Identifikator des AufGw_ID in der Datenbank.
		//
		public static string eeAufGwPlaceholder = "@AufGwID";

		//
		// Der Tabellenname, wie er ... in der Masken als Titel erscheinen soll.
		//
		public static string eeTableNameUserDescription = null;

		//
		// Column definition xml for the front end
		//
		public static string eeColumnDefinition = null;
		#endregion
	} // End public class chk_tblCalAuftr

} // End namespace renviNo
