/*
 * Describes the tblAeMAn table in code and builds the read query for it. fktGetTableDef fills a
 * fresh DataSet with one Tab row, 34 Col rows and nine Ref rows. Both query builders call it on
 * every run and take the column names, in Col row order, as their SELECT list. They then add
 * display columns from left joins to status, event, person and company tables, plus derived BIT
 * flags, and optionally a filter on AufGw_ID. That filter uses eeAufGwPlaceholder, which is read
 * at call time, so reassigning it changes every later query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using renviNo;

namespace renviNo
{
    public static class chk_tblAeMAn
    {
        ///<summary>
        ///Kumpel Primärschlüssel: PK__tblAeMAn__7937B8C1BD77750D
        ///</summary>
        public static String fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // The query is built in two appends: first the SELECT list with its derived columns,
            // then the FROM part with its joins. The WHERE is a third append made only when
            // addAufGwWhere is true.
            string fktSqlQuery = "";        //$Start {"Auszufuellen":true}*

            // The definition is rebuilt on each call, so the SELECT list always matches the
            // columns as written in fktGetTableDef at that moment.
            var dsDef = fktGetTableDef();

            //$Start {"Header":true }*
            List<string> listCols = new List<string>() {"*"};

            // The "*" default survives only when the DataSet has no table named Col, and the list
            // then becomes "Select tblAeMAn.*". fktGetTableDef adds rows to Col unconditionally,
            // so its return value leads to the explicit list.
            if (dsDef.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                // Rows are read in insertion order, so the SELECT columns follow the order in
                // which fktGetTableDef adds them.
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    var colName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A name already in the list is skipped, so a column defined twice appears
                    // once. The check is case-sensitive, so "Nummer" and "nummer" would both stay.
                    if(!listCols.Contains(colName)) listCols.Add(colName);
                }
            }

            // The join separator ", tblAeMAn." prefixes every name, e.g. [ID_AeMAn, Nummer]
            // becomes "Select tblAeMAn.ID_AeMAn, tblAeMAn.Nummer". Each Nein/Ja pair splits a
            // nullable BIT: KostenAusw NULL gives Nein 0 and Ja 0, 0 gives Nein 1 and Ja 0, and 1
            // gives Nein 0 and Ja 1. isSonder is 1 only for a KlassSonst that is neither NULL nor
            // empty. The three Termin flags are constant 0. Person columns concatenate Name, a
            // comma and Vorname; under SQL Server's default null handling, a missing person gives
            // NULL.
            fktSqlQuery = $"Select tblAeMAn.{String.Join(", tblAeMAn.", listCols)}" + 
                          $" ,tblWebStatu.Text [Status] " + 
                          $" ,tblEvent.Nummer EventNr, tblEvent.Thema EventThema, ursache.Text EventKategorie " + 
                          $" ,verant.Name + ', ' + verant.Vorname Verantwortlicher " + 
                          $" ,ersteller.Name + ', ' + ersteller.Vorname Ersteller " + 
                          $" ,anforder.Name + ', ' + anforder.Vorname Anforderer " + 
                          $" ,lieferer.Name as Lieferfirma, anspr.Name as Ansprechfirma " + 
                          $" ,case when (KlassSonst is null or KlassSonst = '') then " + 
                          $"  CAST(0 AS BIT) else CAST(1 AS BIT) end as isSonder " + 
                          $" ,CAST(0 AS BIT) as TerminAusw " + 
                          $" ,CAST(0 AS BIT) as TerminAuswNein " + 
                          $" ,CAST(0 AS BIT) as TerminAuswJa " + 
                          $" ,case when (KostenAusw is null or KostenAusw = 1) then " + 
                          $"  CAST(0 AS BIT) else CAST(1 AS BIT) end as KostenAuswNein " + 
                          $" ,case when (KostenAusw is null or KostenAusw = 0) then " + 
                          $"  CAST(0 AS BIT) else CAST(1 AS BIT) end as KostenAuswJa " + 
                          $" ,case when (ProduktAusw is null or ProduktAusw = 1) then " + 
                          $"  CAST(0 AS BIT) else CAST(1 AS BIT) end as ProduktAuswNein " + 
                          $" ,case when (ProduktAusw is null or ProduktAusw = 0) then " + 
                          $"  CAST(0 AS BIT) else CAST(1 AS BIT) end as ProduktAuswJa " + 
                          $" ,case when (FmeaAnpass is null or FmeaAnpass = 1) then " + 
                          $"  CAST(0 AS BIT) else CAST(1 AS BIT) end as FmeaAnpassNein " + 
                          $" ,case when (FmeaAnpass is null or FmeaAnpass = 0) then " + 
                          $"  CAST(0 AS BIT) else CAST(1 AS BIT) end as FmeaAnpassJa "; 

            //$StartFM {"Joins":true , "RecFilter":false}*

            //$Start {"Start":true}*
            fktSqlQuery = fktSqlQuery + $" from tblAeMAn " +
                          $" left join tblWebStatu on tblAeMAn.WeSta_ID = tblWebStatu.ID_WeSta " + 
                          $" left join tblEvent on tblAeMAn.Event_ID = tblEvent.ID_Event " + 
                          $" left join tblWebStatu ursache on tblEvent.Westa_ID_Ursache = ursache.ID_WeSta " + 
                          $" left join tblPerso verant on tblAeMAn.Perso_ID_Verantw = verant.ID_Perso " + 
                          $" left join tblPerso ersteller on tblAeMAn.Perso_ID_Ersteller = ersteller.ID_Perso " + 
                          $" left join tblPerso anforder on tblAeMAn.Perso_ID_Anforderer = anforder.ID_Perso " + 
                          $" left join tblFirma lieferer on lieferer.ID_Firma = tblAeMAn.Firma_ID_Lieferant " + 
                          $" left join tblFirma anspr on anspr.ID_Firma = tblAeMAn.Firma_ID_Ansprech ";

            //$EndFM

            if (addAufGwWhere) fktSqlQuery = fktSqlQuery + $"{" where tblAeMAn.AufGw_ID = " + eeAufGwPlaceholder}";

            // The FROM part uses left joins, so a tblAeMAn row is kept even when its status,
            // event, person or company is missing. tblWebStatu is joined twice: directly for
            // Status, and as ursache through tblEvent.Westa_ID_Ursache for EventKategorie.
            // tblPerso is joined three times and tblFirma twice, each under its own alias. With
            // addAufGwWhere the text ends in " where tblAeMAn.AufGw_ID = @AufGwID", so whatever
            // runs it must bind a value under that parameter name.
            return fktSqlQuery;    //$End*
        }

        /// <summary>
        /// Holds five table names: the four targets of the Ref rows in fktGetTableDef, plus
        /// tblEvent, which is reached only through the query's join.
        /// </summary>
        public static List<String> eeListReferenceTables = new List<string>() { "tblFirma", "tblPerso", "tblWebStatu", "tblEvent", "tblAuftrGwerk" };
        /// <summary>
        /// This text is pasted verbatim into the WHERE clause of both builders. It is read on every
        /// call, so changing it renames the parameter the queries expect.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        ///<remarks>
        ///Kumpel Primärschlüssel: PK__tblAeMAn__7937B8C1BD77750D
        ///</remarks>
        public static String fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Runs the same steps as fktGetSqlQuery as a separate copy rather than a shared call,
            // so a change to columns or joins has to be made in both.
            string fktAlternateSqlQuery = "";        //$Start {"Auszufuellen":true}*

            var dsDef = fktGetTableDef();

            //$Start {"Header":true }*
            List<string> listCols = new List<string>() {"*"};

            // The same fallback applies: only a DataSet without a Col table leaves the list as
            // "*".
            if (dsDef.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                for (int i = 0; i < dsDef.Tables["Col"].Rows.Count; i++)
                {
                    var colName = dsDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if(!listCols.Contains(colName)) listCols.Add(colName);
                }
            }

            // Differs from fktGetSqlQuery only after TerminAusw. The empty interpolated piece adds
            // nothing, and TerminAuswNein and TerminAuswJa are not selected, so each row has two
            // columns fewer. isSonder and the Kosten, Produkt and Fmea pairs are unchanged.
            fktAlternateSqlQuery = $"Select tblAeMAn.{String.Join(", tblAeMAn.", listCols)}" + 
                          $" ,tblWebStatu.Text [Status] " + 
                          $" ,tblEvent.Nummer EventNr, tblEvent.Thema EventThema, ursache.Text EventKategorie " + 
                          $" ,verant.Name + ', ' + verant.Vorname Verantwortlicher " + 
                          $" ,ersteller.Name + ', ' + ersteller.Vorname Ersteller " + 
                          $" ,anforder.Name + ', ' + anforder.Vorname Anforderer " + 
                          $" ,lieferer.Name as Lieferfirma, anspr.Name as Ansprechfirma " + 
                          $" ,case when (KlassSonst is null or KlassSonst = '') then " + 
                          $"  CAST(0 AS BIT) else CAST(1 AS BIT) end as isSonder " + 
                          $" ,CAST(0 AS BIT) as TerminAusw " +
                          $"" + 
                          $",case when (KostenAusw is null or KostenAusw = 1) then " + 
                          $"  CAST(0 AS BIT) else CAST(1 AS BIT) end as KostenAuswNein " + 
                          $" ,case when (KostenAusw is null or KostenAusw = 0) then " + 
                          $"  CAST(0 AS BIT) else CAST(1 AS BIT) end as KostenAuswJa " + 
                          $" ,case when (ProduktAusw is null or ProduktAusw = 1) then " + 
                          $"  CAST(0 AS BIT) else CAST(1 AS BIT) end as ProduktAuswNein " + 
                          $" ,case when (ProduktAusw is null or ProduktAusw = 0) then " + 
                          $"  CAST(0 AS BIT) else CAST(1 AS BIT) end as ProduktAuswJa " + 
                          $" ,case when (FmeaAnpass is null or FmeaAnpass = 1) then " + 
                          $"  CAST(0 AS BIT) else CAST(1 AS BIT) end as FmeaAnpassNein " + 
                          $" ,case when (FmeaAnpass is null or FmeaAnpass = 0) then " + 
                          $"  CAST(0 AS BIT) else CAST(1 AS BIT) end as FmeaAnpassJa "; 

            //$StartFM {"Joins":true , "RecFilter":false}*

            //$Start {"Start":true}*
            fktAlternateSqlQuery = fktAlternateSqlQuery + $" from tblAeMAn " +
                          $" left join tblWebStatu on tblAeMAn.WeSta_ID = tblWebStatu.ID_WeSta " + 
                          $" left join tblEvent on tblAeMAn.Event_ID = tblEvent.ID_Event " + 
                          $" left join tblWebStatu ursache on tblEvent.Westa_ID_Ursache = ursache.ID_WeSta " + 
                          $" left join tblPerso verant on tblAeMAn.Perso_ID_Verantw = verant.ID_Perso " + 
                          $" left join tblPerso ersteller on tblAeMAn.Perso_ID_Ersteller = ersteller.ID_Perso " + 
                          $" left join tblPerso anforder on tblAeMAn.Perso_ID_Anforderer = anforder.ID_Perso " + 
                          $" left join tblFirma lieferer on lieferer.ID_Firma = tblAeMAn.Firma_ID_Lieferant " + 
                          $" left join tblFirma anspr on anspr.ID_Firma = tblAeMAn.Firma_ID_Ansprech ";

            //$EndFM

            if (addAufGwWhere) fktAlternateSqlQuery = fktAlternateSqlQuery + $"{" where tblAeMAn.AufGw_ID = " + eeAufGwPlaceholder}";

            // The FROM part, the joins and the optional AufGw_ID filter match fktGetSqlQuery, so
            // both queries bind the same parameter name.
            return fktAlternateSqlQuery;    //$End*
        }

        ///<summary>
        ///Funktion: Table Definition
        ///</summary>
        public static DataSet fktGetTableDef()
        {
            // The empty definition DataSet has to provide tables named Tab, Col and Ref, because
            // every step below indexes them by name and adds rows to them.
            DataSet dsDef = new zClassDsEmptyTableDef();        //$Start {"Auszufuellen":true}*
            // The Tab row is added before any Col or Ref row reads its ID_Tables. Each of those
            // rows therefore copies the value the Tab row holds once it is in its table.
            var rowTab = dsDef.Tables["Tab"].NewRow();        //$Start {"Header":true}*
            rowTab["TableName"] = "tblAeMAn";
            dsDef.Tables["Tab"].Rows.Add(rowTab);

            //$Start {"Start":true}*
            var rowCol = dsDef.Tables["Col"].NewRow();
            // Only ID_AeMAn is flagged isPK and given the key name, and it is the only
            // UNIQUEIDENTIFIER column. isPK and isNullable are set as the strings "TRUE" and
            // "FALSE".
            rowCol["ColumnName"] = "ID_AeMAn";
            rowCol["isPK"] = "TRUE";
            rowCol["PKname"] = "PK__tblAeMAn__7937B8C1BD77750D";
            rowCol["ColumnType"] = "UNIQUEIDENTIFIER";
            // Tables_ID ties each column to the single Tab row, and every later Col and Ref row
            // copies the same value.
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            // Each later block repeats NewRow, fill and Rows.Add. A field a block leaves unset,
            // such as isPK or DefaultValue, keeps whatever default the Col table gives it.
            rowCol["ColumnName"] = "Nummer";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Thema";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            // AufGw_ID is the column the optional WHERE filters on in both builders. It also has a
            // foreign key to tblAuftrGwerk in the Ref block.
            rowCol["ColumnName"] = "AufGw_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Datum";
            rowCol["ColumnType"] = "SMALLDATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            // WeSta_ID feeds the Status join. WeSta_ID_Wfl, further down, also references
            // tblWebStatu but is not joined.
            rowCol["ColumnName"] = "WeSta_ID";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            // Each of the three person columns gets its own tblPerso alias in the query. Of the
            // three, only Perso_ID_Ersteller is declared non-nullable.
            rowCol["ColumnName"] = "Perso_ID_Verantw";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Perso_ID_Ersteller";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Perso_ID_Anforderer";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            // Firma_ID_Ansprech and Firma_ID_Lieferant feed the anspr and lieferer joins.
            // Firma_ID_Sublieferant has a foreign key but no join.
            rowCol["ColumnName"] = "Firma_ID_Ansprech";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Firma_ID_Lieferant";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "FALSE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Firma_ID_Sublieferant";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "BestellNr";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 50;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "BeschrZustand";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "BeschrÄnderung";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Änderungsgrund";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Risiko";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Schnittstellen";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            // ProduktAusw, FmeaAnpass and KostenAusw are nullable BITs. The query turns each one
            // into a Nein/Ja pair, and both flags are 0 when the value is NULL.
            rowCol["ColumnName"] = "ProduktAusw";
            rowCol["ColumnType"] = "BIT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "FmeaAnpass";
            rowCol["ColumnType"] = "BIT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "KostenAusw";
            rowCol["ColumnType"] = "BIT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            // KlassSonst decides isSonder in the query: NULL or an empty string gives 0, and any
            // other text gives 1.
            rowCol["ColumnName"] = "KlassSonst";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 120;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "AngebotNr";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 500;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "DatumAngebot";
            rowCol["ColumnType"] = "SMALLDATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Nummer_ext";
            rowCol["ColumnType"] = "VARCHAR";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 50;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "WeSta_ID_Wfl";
            rowCol["ColumnType"] = "INT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 10;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Einstelldatum";
            rowCol["ColumnType"] = "SMALLDATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "FALSE";
            // Einstelldatum is the only column given a DefaultValue, and the text is stored as
            // written, parentheses included.
            rowCol["DefaultValue"] = "(getdate())";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "BestellwertFinal";
            rowCol["ColumnType"] = "FLOAT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            // The stored TerminAusw is selected through the column list. The query's derived
            // TerminAusw flags are constants and do not read this column.
            rowCol["ColumnName"] = "TerminAusw";
            rowCol["ColumnType"] = "BIT";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "EngineeringTermin";
            rowCol["ColumnType"] = "SMALLDATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "FertigungTermin";
            rowCol["ColumnType"] = "SMALLDATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "MontagebeginnTermin";
            rowCol["ColumnType"] = "SMALLDATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "MontageendeTermin";
            rowCol["ColumnType"] = "SMALLDATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);

            rowCol = dsDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "BetriebsbereitTermin";
            rowCol["ColumnType"] = "SMALLDATETIME";
            rowCol["Tables_ID"] = rowTab["ID_Tables"];
            rowCol["ColumnLength"] = 0;
            rowCol["isNullable"] = "TRUE";
            dsDef.Tables["Col"].Rows.Add(rowCol);
//$Start {"Include":"Refs"}*
#region Refs
            var rowRef = dsDef.Tables["Ref"].NewRow();
            // Nine foreign keys follow. Each one names a local column and the
            // RefTableName.RefColumnName it points to. tblFirma and tblPerso are each targeted
            // three times, tblWebStatu twice and tblAuftrGwerk once.
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK__tblAeMAn__Firma___23A2784C";
            rowRef["ColumnName"] = "Firma_ID_Lieferant";
            rowRef["RefTableName"] = "tblFirma";
            rowRef["RefColumnName"] = "ID_Firma";
            dsDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = dsDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK__tblAeMAn__Firma___5D0C38E9";
            rowRef["ColumnName"] = "Firma_ID_Sublieferant";
            rowRef["RefTableName"] = "tblFirma";
            rowRef["RefColumnName"] = "ID_Firma";
            dsDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = dsDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK__tblAeMAn__Firma___24969C85";
            rowRef["ColumnName"] = "Firma_ID_Ansprech";
            rowRef["RefTableName"] = "tblFirma";
            rowRef["RefColumnName"] = "ID_Firma";
            dsDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = dsDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK__tblAeMAn__Perso___258AC0BE";
            rowRef["ColumnName"] = "Perso_ID_Anforderer";
            rowRef["RefTableName"] = "tblPerso";
            rowRef["RefColumnName"] = "ID_Perso";
            dsDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = dsDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK__tblAeMAn__Perso___267EE4F7";
            rowRef["ColumnName"] = "Perso_ID_Verantw";
            rowRef["RefTableName"] = "tblPerso";
            rowRef["RefColumnName"] = "ID_Perso";
            dsDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = dsDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK__tblAeMAn__Perso___27730930";
            rowRef["ColumnName"] = "Perso_ID_Ersteller";
            rowRef["RefTableName"] = "tblPerso";
            rowRef["RefColumnName"] = "ID_Perso";
            dsDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = dsDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK__tblAeMAn_tblWeSta";
            // This key is on WeSta_ID_Wfl, a second link into tblWebStatu that is separate from
            // the WeSta_ID key below.
            rowRef["ColumnName"] = "WeSta_ID_Wfl";
            rowRef["RefTableName"] = "tblWebStatu";
            rowRef["RefColumnName"] = "ID_WeSta";
            dsDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = dsDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK__tblAeMAn__WeSta___28672D69";
            rowRef["ColumnName"] = "WeSta_ID";
            rowRef["RefTableName"] = "tblWebStatu";
            rowRef["RefColumnName"] = "ID_WeSta";
            dsDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = dsDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"];
            rowRef["ConstraintName"] = "FK__tblAeMAn__AufGw___2A4F75DB";
            // tblAuftrGwerk is reached only through this key. The query filters on AufGw_ID but
            // does not join tblAuftrGwerk.
            rowRef["ColumnName"] = "AufGw_ID";
            rowRef["RefTableName"] = "tblAuftrGwerk";
            rowRef["RefColumnName"] = "ID_AufGw";
            dsDef.Tables["Ref"].Rows.Add(rowRef);
#endregion Refs
//$End

            return dsDef;    //$End*
        }
    }
}
