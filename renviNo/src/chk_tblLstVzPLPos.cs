/*
 * Describes the tblLstVzPLPos position table and builds the SQL text used to read it.
 * fktGetTableDef returns a new zClassDsEmptyTableDef whose Tab, Col and Ref rows give the table
 * name, each column with its type, length, nullability and default, and the foreign keys. Both
 * query builders read the Col rows to form their select list. fktGetSqlQuery returns a whole
 * batch: it drops and refills the temp table #tmpNrm, runs the main select that joins #tmpNrm and
 * several lookup tables, and then drops #tmpNrm again. Its filter is either the Data_ID from
 * sqlQueryParameter or the @AufGwID placeholder; fktGetAlternateSqlQuery is a shorter select that
 * only joins.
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
	public static class chk_tblLstVzPLPos
	{
		/// <summary>
		/// Liste der Tabellen die out-going Constraint haben
		/// </summary>
		public static List<string> eeListReferenceTables = new List<string>() {
			{"tblBimGwerk"},
			{"tblLstVzRLPos"},
			{"tblLstVzPoSta"},
			{"tblLstVzPLPos"},
			{"tblLstVzPrjLv"}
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


			// def Param-Zugiiff
			var Data_ID = param != null ? param.Data_ID : null;
			var DataIdTyp = param != null ? param.DataIdTyp : null;

			String tmpStr = "";

			DataSet tmpTableDef = fktGetTableDef();
			// The select list is rebuilt from fktGetTableDef on every call, so a column added
			// there appears here with no further change. A DataSet without a Col table would yield
			// tblLstVzPLPos.*.
			List<string> tmpColumns = tmpTableDef.Tables.Contains("Col") ? tmpTableDef.Tables["Col"].AsEnumerable().Select(x => x["ColumnName"].ToString()).Distinct().ToList() : new List<string>() { "*" };

			// create tmpTable for NrmLi_ID to access latest NormList per Position
			tmpStr = " IF OBJECT_ID(N'tempdb..#tmpNrm', N'U') IS NOT NULL drop table #tmpNrm; ";
			// The temp table holds one row per position. Its NrmLi_ID is the latest norm list, the
			// one with the highest ID, for that position. The TOP 1 subquery orders by NrmLi_ID
			// descending, and a position with no norm list gets NULL. This part must come
			// before the main select, because the select joins #tmpNrm.
			tmpStr += " select ID_LvPPo as LvPPo_ID , " +
								" (select top 1 NrmLi_ID " +
								" from tblLstVzPLPNm " +
								" join tblNormList on tblLstVzPLPNm.NrmLi_ID = ID_NrmLi " +
								" join tblNorm on ID_Norm = tblNormList.Norm_ID " +
								" where LvPPo_ID = ID_LvPPo order by tblLstVzPLPNm.NrmLi_ID desc) as NrmLi_ID " +
				" into #tmpNrm " +
				" from tblLstVzPLPos ";
			// target table 
			tmpStr += "Select tblLstVzPLPos." + String.Join(", tblLstVzPLPos.", tmpColumns);
			// LV and LvNr come from the project list row. Gewerk is NULL when the position has no
			// BGwrk_ID. Otherwise it is the trade ID padded to three digits, a dash and the
			// Kürzel: for ID 7, '000'+'7' gives '0007', RIGHT(...,3) gives '007', and with Kürzel
			// EL the result is 007-EL. assignPosNr is the PosNr of the position named by
			// LvPPo_ref_ID, and NrmLi_ID and Norm come from the latest norm list held in #tmpNrm.
			tmpStr += " ,tblLstVzPrjLv.Bezeichnung as LV, tblLstVzPrjLv.AufGw_ID, indexIntern, tblLstVzPrjLv.LvNr " +
				" ,case when tblLstVzPLPos.BGwrk_ID is not null then RIGHT('000'+CAST(tblBimGwerk.ID_BGwrk AS VARCHAR(3)),3)  + '-' + tblBimGwerk.Kürzel else null end as Gewerk " +
				" ,tblHobInStu.Bez as InStu" +
				" , assPos.PosNr as assignPosNr " +
				" ,#tmpNrm.NrmLi_ID,tblNormList.Kürzel as Norm ";
			// detail columns -> will replace "is null" colums in Styles
			if (param != null && (param.DataIdTyp == "LVSTR" || param.DataIdTyp == "LVSAU"))
			{
				// These label columns hold the same literal text on every row, and they exist only
				// for the LVSTR and LVSAU types. For other types, or when param is null, the
				// result set lacks them, so readers must not assume they are present.
				tmpStr += " , 'Menge' as lblColTxtMenge" +
		 " , 'Einheit' as lblColTxtEinheit" +
		 " , 'Einheitspreis' as lblColTxtEinheitspreis" +
		 " , 'Gesamtbetrag' as lblColTxtGesamtbetrag" +
		 " , '....................' as lblColTxtPointLine";

			}

				// NormList joins all norm list Kürzel of the position. FOR XML PATH('')
				// concatenates '|'+Kürzel over the position's tblLstVzPLPNm rows, and SUBSTRING
				// from position 2 drops the leading pipe and keeps at most 1000 characters; Kürzel
				// A and B give '|A|B', then 'A|B'. The outer select yields the same value once per
				// matching pn2 row, and DISTINCT collapses these to one value, which a scalar
				// subquery needs when a position has several norms. With no norm rows the value is
				// NULL, and FOR XML entitizes characters such as &.
				tmpStr += ",( " +
			   "SELECT DISTINCT  " +
			   "SUBSTRING(  " +
				   "(  " +
				   "SELECT '|'+ CONVERT(varchar(200), nl.Kürzel )  " +
				   "FROM tblLstVzPLPNm pn1  " +
				   "join tblNormList nl on nl.ID_NrmLi = pn1.NrmLi_ID  " +
				   "WHERE pn1.LvPPo_ID = pn2.LvPPo_ID  " +
				   "ORDER BY pn1.LvPPo_ID  " +
				   "FOR XML PATH ('')  " +
				   "), 2, 1000) [nmID]  " +
			   "FROM tblLstVzPLPNm pn2  " +
			   "where tblLstVzPLPos.ID_LvPPo = pn2.LvPPo_ID) as NormList ";

			// Only the join to tblLstVzPrjLv is inner, so a position whose LvPLv_ID finds no
			// project list is dropped. The other joins are left joins and leave their columns NULL
			// when nothing matches. #tmpNrm holds exactly one row per position, so joining it does
			// not multiply positions. The alias assPos joins tblLstVzPLPos to itself through
			// LvPPo_ref_ID.
			tmpStr += " from tblLstVzPLPos " +
				" join tblLstVzPrjLv on tblLstVzPrjLv.ID_LvPLv = LvPLv_ID " +
				" left join tblLstVzPoSta on ID_LvPSt = LvPSt_ID " +
				" left join tblBimGwerk on ID_BGwrk = tblLstVzPLPos.BGwrk_ID " +
				" left join tblHobInStu on ID_HInSt = HInSt_ID " +
				" left join #tmpNrm on #tmpNrm.LvPPo_ID = ID_LvPPo " +
				" left join tblNormList on #tmpNrm.NrmLi_ID = ID_NrmLi " +
				" left join tblLstVzPLPos assPos on tblLstVzPLPos.LvPPo_ref_ID = assPos.ID_LvPPo ";

			// alternativer where clause
			if (Data_ID != null)
			{
				// A non-null Data_ID overrides addAufGwWhere and filters on one project list ID.
				// Single quotes in its text are doubled so that it stays inside the string
				// literal; for example, 12 gives where tblLstVzPrjLv.ID_LvPLv = '12'. With neither
				// Data_ID nor the flag there is no where clause and every position is returned.
				// With the placeholder, the caller binds @AufGwID.
				tmpStr += " where tblLstVzPrjLv.ID_LvPLv = '" + Data_ID.ToString().Replace("'", "''") + "' ";
			}
			else if (addAufGwWhere)
				tmpStr += " where tblLstVzPrjLv.AufGw_ID = " + eeAufGwPlaceholder;

		 // cleanup tmpTable
			tmpStr += " IF OBJECT_ID(N'tempdb..#tmpNrm', N'U') IS NOT NULL drop table #tmpNrm; ";
			// The batch drops #tmpNrm both before creating it and after the select. A temp table
			// lives for the whole session, so without the leading drop a second run on the same
			// connection would fail at SELECT INTO; the trailing drop removes the table once the
			// rows are read. SELECT INTO returns no rows, so the main select gives the batch's
			// only result set.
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
			List<string> tmpColumns = tmpTableDef.Tables.Contains("Col") ? tmpTableDef.Tables["Col"].AsEnumerable().Select(x => x["ColumnName"].ToString()).Distinct().ToList() : new List<string>() { "*" };

			//detail primary table
			tmpStr = tmpStr = "Select tblLstVzPLPos." + String.Join(", tblLstVzPLPos.", tmpColumns);
			// Unlike fktGetSqlQuery, this select has no temp table, lookup joins or Data_ID
			// filter. It only adds the project list's Bezeichnung as LV and AufGw_ID to the
			// defined columns.
			tmpStr += " ,tblLstVzPrjLv.Bezeichnung as LV, AufGw_ID ";
			tmpStr += " from tblLstVzPLPos " +
				" join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID ";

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
			// Each call returns a new DataSet, so a caller may change it without affecting later
			// calls. Every Col and Ref row copies the Tab row's ID_Tables into Tables_ID, which
			// ties it to this table.
			DataSet tmpDef = new zClassDsEmptyTableDef();
			DataRow tmpColDef;

			// def Tab
			DataRow tmpTabDef = tmpDef.Tables["Tab"].NewRow();
			tmpTabDef["TableName"] = "tblLstVzPLPos";

			tmpDef.Tables["Tab"].Rows.Add(tmpTabDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "ID_LvPPo";
			// Only ID_LvPPo is marked as the primary key, and only it carries PKname and the
			// AutoIncStart/AutoInc seed and step.
			tmpColDef["isPK"] = "TRUE";
			tmpColDef["PKname"] = "PK_tblLstVzPLPos";
			tmpColDef["ColumnType"] = "INT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 10;
			tmpColDef["isNullable"] = "FALSE";
			tmpColDef["AutoIncStart"] = 1988000000;
			tmpColDef["AutoInc"] = 1;
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			// LvPLv_ID is the non-nullable link to tblLstVzPrjLv that the inner join in
			// fktGetSqlQuery relies on.
			tmpColDef["ColumnName"] = "LvPLv_ID";
			tmpColDef["ColumnType"] = "INT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 10;
			tmpColDef["isNullable"] = "FALSE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			// LvPPo_par_ID and LvPPo_ID_alt_ID point back into this same table, as the Ref rows
			// below declare.
			tmpColDef["ColumnName"] = "LvPPo_par_ID";
			tmpColDef["ColumnType"] = "INT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 10;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "LvPPo_source_ID";
			tmpColDef["ColumnType"] = "INT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 10;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "LvRPo_ID";
			tmpColDef["ColumnType"] = "INT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 10;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "LvPSt_ID";
			tmpColDef["ColumnType"] = "INT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 10;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "LvTPo_ID";
			tmpColDef["ColumnType"] = "INT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 10;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			// BGwrk_ID feeds the Gewerk column of fktGetSqlQuery, and that column stays NULL when
			// this one is NULL.
			tmpColDef["ColumnName"] = "BGwrk_ID";
			tmpColDef["ColumnType"] = "INT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 10;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);



			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "HInSt_ID";
			tmpColDef["ColumnType"] = "INT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 10;
			tmpColDef["isNullable"] = "True";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);


			tmpColDef = tmpDef.Tables["Col"].NewRow();
			// PosNr is also read through the assPos alias to give assignPosNr.
			tmpColDef["ColumnName"] = "PosNr";
			tmpColDef["ColumnType"] = "VARCHAR";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 150;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "ProjektPhase";
			tmpColDef["ColumnType"] = "VARCHAR";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 50;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "Typ";
			tmpColDef["ColumnType"] = "VARCHAR";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 50;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "Einheit";
			tmpColDef["ColumnType"] = "VARCHAR";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 50;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "Kurzbezeichnung";
			tmpColDef["ColumnType"] = "VARCHAR";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 200;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "Beschreibung";
			tmpColDef["ColumnType"] = "VARCHAR";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "Anmerkung";
			tmpColDef["ColumnType"] = "VARCHAR";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "Menge";
			tmpColDef["ColumnType"] = "FLOAT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "LvMenge";
			tmpColDef["ColumnType"] = "FLOAT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "LvMengeTherm";
			tmpColDef["ColumnType"] = "VARCHAR";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "ListMenge";
			tmpColDef["ColumnType"] = "FLOAT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "Einheitspreis";
			tmpColDef["ColumnType"] = "FLOAT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "EPAngebot";
			tmpColDef["ColumnType"] = "FLOAT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "TeilleistungsNr";
			tmpColDef["ColumnType"] = "VARCHAR";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 500;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "istAlternativ";
			tmpColDef["ColumnType"] = "BIT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "FALSE";
			// The BIT flags keep their DefaultValue in SQL Server's parenthesised form; ((0)) is a
			// default of 0.
			tmpColDef["DefaultValue"] = "((0))";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "LvPPo_ID_alt_ID";
			tmpColDef["ColumnType"] = "INT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 10;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			// LvPPo_ref_ID has no Ref row here, yet fktGetSqlQuery joins it to the ID_LvPPo of
			// another position to read that position's PosNr.
			tmpColDef["ColumnName"] = "LvPPo_ref_ID";
			tmpColDef["ColumnType"] = "INT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 10;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "freieMengeMelden";
			tmpColDef["ColumnType"] = "BIT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "FALSE";
			tmpColDef["DefaultValue"] = "((0))";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "LvBauteil";
			tmpColDef["ColumnType"] = "BIT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "FALSE";
			tmpColDef["DefaultValue"] = "((0))";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "istBedarf";
			tmpColDef["ColumnType"] = "BIT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "FALSE";
			tmpColDef["DefaultValue"] = "((0))";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "BedarfZuGesamt";
			tmpColDef["ColumnType"] = "BIT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "FALSE";
			tmpColDef["DefaultValue"] = "((0))";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "GaebLvPosNr";
			tmpColDef["ColumnType"] = "VARCHAR";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 100;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "GaebLvID";
			tmpColDef["ColumnType"] = "VARCHAR";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 100;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "Sort";
			tmpColDef["ColumnType"] = "INT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 10;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "Bauwerksstruktur";
			tmpColDef["ColumnType"] = "VARCHAR";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 500;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "Teilbild";
			tmpColDef["ColumnType"] = "VARCHAR";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 500;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "tblBimAuBauTe_ID";
			tmpColDef["ColumnType"] = "INT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 10;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "mngSplitCol";
			tmpColDef["ColumnType"] = "VARCHAR";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 50;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "mngSplitAsMng";
			tmpColDef["ColumnType"] = "BIT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "TRUE";
			tmpColDef["DefaultValue"] = "((0))";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "mngSplitShowMng";
			tmpColDef["ColumnType"] = "BIT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "TRUE";
			tmpColDef["DefaultValue"] = "((0))";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);
			tmpColDef = tmpDef.Tables["Col"].NewRow();
			// rowguid is non-nullable, and its default of newsequentialid() lets an insert leave
			// it out.
			tmpColDef["ColumnName"] = "rowguid";
			tmpColDef["ColumnType"] = "UNIQUEIDENTIFIER";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "False";
			tmpColDef["DefaultValue"] = "(newsequentialid())";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "statusColor";
			tmpColDef["ColumnType"] = "VARCHAR";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 200;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);
		 // add NachlassAbs / Nachlass
			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "Nachlass";
			tmpColDef["ColumnType"] = "FLOAT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "TRUE";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			tmpColDef = tmpDef.Tables["Col"].NewRow();
			tmpColDef["ColumnName"] = "NachlassAbs";
			tmpColDef["ColumnType"] = "FLOAT";
			tmpColDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpColDef["ColumnLength"] = 0;
			tmpColDef["isNullable"] = "True";
			tmpDef.Tables["Col"].Rows.Add(tmpColDef);

			// def Ref
			DataRow tmpFkDef = tmpDef.Tables["Ref"].NewRow();
			tmpFkDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpFkDef["ConstraintName"] = "FK_tblBimGwerk_tblLstVzPLPos";
			tmpFkDef["ColumnName"] = "BGwrk_ID";
			tmpFkDef["RefTableName"] = "tblBimGwerk";
			tmpFkDef["RefColumnName"] = "ID_BGwrk";
			tmpDef.Tables["Ref"].Rows.Add(tmpFkDef);

			tmpFkDef = tmpDef.Tables["Ref"].NewRow();
			tmpFkDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpFkDef["ConstraintName"] = "FK_tblLstVzRLPos_tblLstVzPLPos";
			tmpFkDef["ColumnName"] = "LvRPo_ID";
			tmpFkDef["RefTableName"] = "tblLstVzRLPos";
			tmpFkDef["RefColumnName"] = "ID_LvRPo";
			tmpDef.Tables["Ref"].Rows.Add(tmpFkDef);

			tmpFkDef = tmpDef.Tables["Ref"].NewRow();
			tmpFkDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpFkDef["ConstraintName"] = "FK_tblLstVzPoSta_tblLstVzPLPos";
			tmpFkDef["ColumnName"] = "LvPSt_ID";
			tmpFkDef["RefTableName"] = "tblLstVzPoSta";
			tmpFkDef["RefColumnName"] = "ID_LvPSt";
			tmpDef.Tables["Ref"].Rows.Add(tmpFkDef);

			tmpFkDef = tmpDef.Tables["Ref"].NewRow();
			tmpFkDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpFkDef["ConstraintName"] = "FK_tblLstVzTpPos_tblLstVzPLPos";
			tmpFkDef["ColumnName"] = "LvTPo_ID";
			tmpFkDef["RefTableName"] = "tblLstVzTpPos";
			tmpFkDef["RefColumnName"] = "ID_LvTPo";
			tmpDef.Tables["Ref"].Rows.Add(tmpFkDef);

			tmpFkDef = tmpDef.Tables["Ref"].NewRow();
			tmpFkDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			// Two constraints reference this table itself, one for LvPPo_par_ID and one for
			// LvPPo_ID_alt_ID. Their names differ only by the suffix 1, since two constraints
			// cannot share a name.
			tmpFkDef["ConstraintName"] = "FK_tblLstVzPLPos_tblLstVzPLPos";
			tmpFkDef["ColumnName"] = "LvPPo_par_ID";
			tmpFkDef["RefTableName"] = "tblLstVzPLPos";
			tmpFkDef["RefColumnName"] = "ID_LvPPo";
			tmpDef.Tables["Ref"].Rows.Add(tmpFkDef);

			tmpFkDef = tmpDef.Tables["Ref"].NewRow();
			tmpFkDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpFkDef["ConstraintName"] = "FK_tblLstVzPrjLv_tblLstVzPLPos";
			tmpFkDef["ColumnName"] = "LvPLv_ID";
			tmpFkDef["RefTableName"] = "tblLstVzPrjLv";
			tmpFkDef["RefColumnName"] = "ID_LvPLv";
			tmpDef.Tables["Ref"].Rows.Add(tmpFkDef);

		 tmpFkDef = tmpDef.Tables["Ref"].NewRow();
			tmpFkDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpFkDef["ConstraintName"] = "FK_tblLstVzPLPos_tblLstVzPLPos1";
			tmpFkDef["ColumnName"] = "LvPPo_ID_alt_ID";
			tmpFkDef["RefTableName"] = "tblLstVzPLPos";
			tmpFkDef["RefColumnName"] = "ID_LvPPo";
			tmpDef.Tables["Ref"].Rows.Add(tmpFkDef);

		 tmpFkDef = tmpDef.Tables["Ref"].NewRow();
			tmpFkDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			// The referenced column here is ID_tblBimAuBauTe, which keeps the full table name,
			// unlike the shortened ID_ names of the other targets.
			tmpFkDef["ConstraintName"] = "FK_tblBimAuBauTe_tblLstVzPLPos";
			tmpFkDef["ColumnName"] = "tblBimAuBauTe_ID";
			tmpFkDef["RefTableName"] = "tblBimAuBauTe";
			tmpFkDef["RefColumnName"] = "ID_tblBimAuBauTe";
			tmpDef.Tables["Ref"].Rows.Add(tmpFkDef);

		 tmpFkDef = tmpDef.Tables["Ref"].NewRow();
			tmpFkDef["Tables_ID"] = tmpTabDef["ID_Tables"];
			tmpFkDef["ConstraintName"] = "FK_tblHobInStu_tblLstVzPLPos";
			tmpFkDef["ColumnName"] = "HInSt_ID";
			tmpFkDef["RefTableName"] = "tblHobInStu";
			tmpFkDef["RefColumnName"] = "ID_HInSt";
			tmpDef.Tables["Ref"].Rows.Add(tmpFkDef);

			// The returned set holds one Tab row, the Col rows in the order they were added, and
			// the Ref rows. The query builders take their column order from the Col rows, so
			// reordering these rows reorders the select list.
			return tmpDef;
		}

	}

}
