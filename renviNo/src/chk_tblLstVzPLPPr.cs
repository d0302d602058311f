/*
 * Describes the tblLstVzPLPPr table and builds SELECT text for reading it. fktGetTableDef fills a
 * new zClassDsEmptyTableDef with one Tab row, four Col rows and two Ref rows. Both query builders
 * call it and turn the Col rows into their select list. The select joins through tblLstVzPLPos to
 * tblLstVzPrjLv so that rows can be filtered by the AufGw_ID found there, using the @AufGwID
 * placeholder that the caller binds. fktGetSqlQuery and fktGetAlternateSqlQuery produce identical
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data;


namespace renviNo
{
	/// <summary>
	/// Tabellenspezifische Definition
	/// </summary>
	public static class chk_tblLstVzPLPPr
	{
		/// <summary>
		/// Liste der Tabellen die out-going Constraint haben
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() {
			{"tblLstVzPLPos"},
			{"tblLstVzPreis"}
		 };
		/// <summary>
		/// Platzhalter für AufGwID
		/// </summary>
		public static string eeAufGwPlaceholder			= "@AufGwID";


		/// <summary>
		/// Klartext userDefinierter Tabellenname 
		/// </summary>
		public static string eeTableNameUserDescription = null;
		/// <summary>
		/// Klartext Beschreibung der Sqlspalte
		/// </summary>
		public static string eeColumnDefinition = null;

		/// <summary>
		/// Erzeugt  den SQl-Selectstring inklusiv Join von Detailtabellen
		/// </summary>
		/// <param name="param"></param>
		/// <returns></returns>
		public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
		{
			String tmpStr                   = "";

			// A new definition is built on every call, so the column list always follows
			// fktGetTableDef. Distinct drops repeated names, and a DataSet without a Col table
			// falls back to "*", giving tblLstVzPLPPr.*.
			DataSet tmpTableDef = fktGetTableDef();
			List<string> tmpColumns = tmpTableDef.Tables.Contains("Col") ? tmpTableDef.Tables["Col"].AsEnumerable().Select(x => x["ColumnName"].ToString()).Distinct().ToList() : new List<string>() { "*" };

			// target table 
			tmpStr = "Select tblLstVzPLPPr." + String.Join(", tblLstVzPLPPr.", tmpColumns);
			tmpStr += " ,ID_LvPLv, AufGw_ID ";
			// Both joins are inner, so a row is returned only when its position and that
			// position's tblLstVzPrjLv row both exist. The unqualified ID_LvPLv and AufGw_ID in
			// the select list come from this joined chain.
			tmpStr += " from tblLstVzPLPPr " +
					" join tblLstVzPLPos on ID_LvPPo = LvPPo_ID " +
					" join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID " +
				"";

			// When the flag is false, the text ends without a where clause and covers every
			// AufGw_ID. When it is true, the caller has to bind a parameter named @AufGwID before
			// executing.
			if (addAufGwWhere)
				tmpStr += " where AufGw_ID = " + eeAufGwPlaceholder;

			return tmpStr;
		}


		/// <summary>
		/// Erzeugt den alternativen blobj SQl-Selectstring inklusiv Join von Detailtabellen
		/// </summary>
		/// <returns></returns>
		public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
		{
			String tmpStr                   = "";

			DataSet tmpTableDef = fktGetTableDef();
			// Same column derivation and joins as fktGetSqlQuery, so both methods return the same
			// text for the same flag.
			List<string> tmpColumns = tmpTableDef.Tables.Contains("Col") ? tmpTableDef.Tables["Col"].AsEnumerable().Select(x => x["ColumnName"].ToString()).Distinct().ToList() : new List<string>() { "*" };

			//detail primary table
			tmpStr = tmpStr = "Select tblLstVzPLPPr." + String.Join(", tblLstVzPLPPr.", tmpColumns);
			tmpStr += " ,ID_LvPLv, AufGw_ID ";
			tmpStr += " from tblLstVzPLPPr " +
					" join tblLstVzPLPos on ID_LvPPo = LvPPo_ID " +
					" join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID " +
				"";

			if (addAufGwWhere)
				tmpStr += " where AufGw_ID = " + eeAufGwPlaceholder;

			return tmpStr;

		}
		/// <summary>
		/// Table Definition for SQL Query
		/// </summary>
		/// <returns></returns>
		public static DataSet fktGetTableDef()
		{
			DataSet tmpDef = new zClassDsEmptyTableDef();
			DataRow tmpColDef;

			// def Tab
			DataRow tmpTabDef = tmpDef.Tables["Tab"].NewRow();
			// Each Col and Ref row below copies this row's ID_Tables into Tables_ID, which ties it
			// to this table.
			tmpTabDef["TableName"] = "tblLstVzPLPPr";

			tmpDef.Tables["Tab"].Rows.Add(tmpTabDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "ID_LvPPP";
			// Only the key column carries isPK, PKname and the AutoIncStart/AutoInc seed and step.
			tmpColDef["isPK"] = "TRUE";
			tmpColDef["PKname"] = "PK_tblLstVzPLPPr";
			tmpColDef["ColumnType"] = "INT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 10;
			tmpColDef["isNullable"] = "FALSE";
			tmpColDef["AutoIncStart"] = 1999000000;
			tmpColDef["AutoInc"] = 1;
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "LvPrs_ID";
			tmpColDef["ColumnType"] = "INT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 10;
			tmpColDef["isNullable"] = "FALSE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "LvPPo_ID";
			tmpColDef["ColumnType"] = "INT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 10;
			tmpColDef["isNullable"] = "FALSE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "aktiv";
			tmpColDef["ColumnType"] = "BIT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "FALSE";
			// The default is kept in SQL Server's parenthesised form; here ((1)) is a default of 1
			// for the BIT column.
			tmpColDef["DefaultValue"] = "((1))";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			// def Ref
			DataRow tmpFkDef = tmpDef.Tables["Ref"].NewRow();
			// The Ref rows list this table's foreign keys: LvPPo_ID references
			// tblLstVzPLPos.ID_LvPPo and LvPrs_ID references tblLstVzPreis.ID_LvPrs.
			tmpFkDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpFkDef["ConstraintName"] = "FK_tblLstVzPLPos_tblLstVzPLPPr";
			tmpFkDef["ColumnName"] = "LvPPo_ID";
			tmpFkDef["RefTableName"] = "tblLstVzPLPos";
			tmpFkDef["RefColumnName"] = "ID_LvPPo";
			tmpDef.Tables["Ref"].Rows.Add(tmpFkDef);

			tmpFkDef = tmpDef.Tables["Ref"].NewRow();
			tmpFkDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpFkDef["ConstraintName"] = "FK_tblLstVzPreis_tblLstVzPLPPr";
			tmpFkDef["ColumnName"] = "LvPrs_ID";
			tmpFkDef["RefTableName"] = "tblLstVzPreis";
			tmpFkDef["RefColumnName"] = "ID_LvPrs";
			tmpDef.Tables["Ref"].Rows.Add(tmpFkDef);

			return tmpDef;
		}

	}

}
