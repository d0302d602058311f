/*
 * Describes the table tblVerLs, whose rows the code itself labels "interne Lieferscheine", and
 * builds T-SQL batch text that lists those rows with weight totals and part counts. fktGetTableDef
 * returns an in-memory DataSet of Tab, Col and Ref rows, and both query builders read the
 * ColumnName values of its Col rows as their select list, so the definition order becomes the
 * result column order. Each builder returns one string; nothing here executes SQL. That string
 * fills two temp tables, selects tblVerLs joined to them and to lookup tables, then drops both
 * temp tables, so it must run as one batch on one connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    /// <summary>
    /// Static only, with no instance state; the public static fields at the end are mutable and are
    /// read by the builders at call time, so changing eeAufGwPlaceholder affects every query built
    /// afterwards.
    /// </summary>
    public static class chk_tblVerLs
    {
        #region Extra des Autors

        /// <summary>
        /// Returns the T-SQL batch text for the list; it runs nothing itself. With addAufGwWhere
        /// true, the filter on tblVerLs.AufGw_ID uses the text of eeAufGwPlaceholder, so the caller
        /// must bind a parameter of that name or replace the text before running. False lists notes
        /// of every AufGw. The batch runs three SELECTs in order: weight sums INTO
        /// #tblVerLsGewichtTemp, part counts INTO #tblVerLsEinTeTemp, then the result set, followed
        /// by DROP of both temp tables.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string qry = "";

            // Builds a fresh definition DataSet on each call with nothing cached, so an edit to
            // fktGetTableDef shows up in the next query built.
            DataSet dsTableDef = fktGetTableDef();
            // Fallback for a definition without a Col table: the select list then becomes
            // tblVerLs.* instead of named columns.
            List<string> listColNamesInXmlTableDef = new List<string> { "*" };

            if (dsTableDef.Tables.Contains("Col"))
            {
                // The '*' entry is discarded before names are collected, so star and named columns
                // never mix. If Col exists but holds no rows, the list stays empty, so at least
                // one Col row is needed for a usable select list.
                listColNamesInXmlTableDef = new List<string>();
                for (int colCount = 0; colCount < dsTableDef.Tables["Col"].Rows.Count; colCount++)
                {
                    // Names are read in definition row order, and that order is the column order
                    // of the result set.
                    string myColName = dsTableDef.Tables["Col"].Rows[colCount]["ColumnName"].ToString();
                    // Repeated names are skipped so the SELECT never lists a column twice;
                    // List.Contains compares ordinally, so names that differ only in case would
                    // both be kept.
                    if (!listColNamesInXmlTableDef.Contains(myColName)) listColNamesInXmlTableDef.Add(myColName);
                }
            }

            // First statement: totals per note into #tblVerLsGewichtTemp. Four branches join
            // content rows through barcodes to a main part (tblHauTe) or an attached part
            // (tblAnbTe) and multiply that part's weights by tblEinTe.Anzahl. They cover main
            // parts listed directly, main parts inside a Kolli, attached parts directly and
            // attached parts inside a Kolli. Example: a direct EinTe with Anzahl 3 on a main part
            // of brutto 1.2, plus a Kolli EinTe with Anzahl 1 of 0.5, gives branch rows 3.6 and
            // 0.5. The outer result is then GewichtBrutto 4.1, gesAnzahl 4 and AnzahlEinte 2, with
            // sums rounded to three decimals.
            qry = @"
        SELECT tmp.ID_VerLs as VerLs_ID, round(sum(tmp.GewichtBrutto),3) AS GewichtBrutto, round(sum(tmp.GewichtNetto),3) AS GewichtNetto, 
        round(sum(tmp.GewichtVOB),3) AS GewichtVOB, round(sum(tmp.GewichtSonder),3) AS GewichtSonder,SUM(tmp.gesAnzahl) as gesAnzahl, 
        sum(tmp.AnzahlEinte) AS AnzahlEinte, sum(tmp.AnzahlKolli) AS AnzahlEinteInKolli, tmp.istAbruf 
        into #tblVerLsGewichtTemp 
        FROM ( 
        SELECT tblVerLs.ID_VerLs, sum(tmpHauteEinte.GewichtBrutto) AS GewichtBrutto, sum(tmpHauteEinte.GewichtNetto) AS GewichtNetto, 
        sum(tmpHauteEinte.GewichtVOB) AS GewichtVOB, sum(tmpHauteEinte.GewichtSonder) AS GewichtSonder,SUM(tmpHauteEinte.gesAnzahl) as gesAnzahl, 
        count(tmpHauteEinte.ID_EinTe) AS AnzahlEinte, count(tblVerLsInhal.kolli_id) AS AnzahlKolli, tblVerLs.istAbruf 
        FROM tblVerLs 
        INNER JOIN tblVerLsInhal ON tblVerLs.ID_VerLs = tblVerLsInhal.VerLs_ID and tblVerLsInhal.ZeitwertDel is null 
        INNER JOIN tblKolliinhal ON tblVerLsInhal.kolli_id = tblKolliinhal.kolli_id 
        INNER JOIN (SELECT (tblHauTe.GewichtBrutto * tblEinTe.Anzahl) as GewichtBrutto, 
		 (tblHauTe.GewichtNetto* tblEinTe.Anzahl) as GewichtNetto, 
		 (tblHauTe.GewichtVOB* tblEinTe.Anzahl) as GewichtVOB, 
		 (tblHauTe.GewichtSonder* tblEinTe.Anzahl) as GewichtSonder, 
		 (tblEinTe.Anzahl) as gesAnzahl, 
		 tblEinTe.ID_EinTe
        FROM tblHauTe 
        INNER JOIN [tblBarCoHauTe] ON tblHauTe.id_haute = [tblBarCoHauTe].haute_id 
        INNER JOIN tblBarCo ON tblBarCo.id_barco = [tblBarCoHauTe].barco_id 
        INNER JOIN tblEinte ON tbleinte.ID_einte = tblBarCo.einte_id) 
        AS tmpHauteEinte ON (tmpHauteEinte.ID_EinTe = tblKolliinhal.EinTe_ID and tblKolliInhal.ZeitwertDel is null)       
        GROUP BY tblVerLs.ID_VerLs, tblVerLs.istAbruf 
   
        UNION 
  
        SELECT tblVerLs.ID_VerLs, sum(tmpHauteEinte.GewichtBrutto) AS GewichtBrutto, sum(tmpHauteEinte.GewichtNetto) AS GewichtNetto, 
        sum(tmpHauteEinte.GewichtVOB) AS GewichtVOB, sum(tmpHauteEinte.GewichtSonder) AS GewichtSonder,SUM(tmpHauteEinte.gesAnzahl) as gesAnzahl, 
        count(tmpHauteEinte.ID_EinTe) AS AnzahlEinte, count(tblVerLsInhal.kolli_id) AS AnzahlKolli, tblVerLs.istAbruf 
        FROM tblVerLs 
        INNER JOIN tblVerLsInhal ON tblVerLs.ID_VerLs = tblVerLsInhal.VerLs_ID and tblVerLsInhal.ZeitwertDel is null 
        INNER JOIN (SELECT (tblHauTe.GewichtBrutto * tblEinTe.Anzahl) as GewichtBrutto, 
		 (tblHauTe.GewichtNetto* tblEinTe.Anzahl) as GewichtNetto, 
		 (tblHauTe.GewichtVOB* tblEinTe.Anzahl) as GewichtVOB, 
		 (tblHauTe.GewichtSonder* tblEinTe.Anzahl) as GewichtSonder, 
		 tblEinTe.Anzahl as gesAnzahl, 
		 tblEinTe.ID_EinTe
        FROM tblHauTe 
        INNER JOIN [tblBarCoHauTe] ON tblHauTe.id_haute = [tblBarCoHauTe].haute_id 
        INNER JOIN tblBarCo ON tblBarCo.id_barco = [tblBarCoHauTe].barco_id 
        INNER JOIN tblEinte ON tbleinte.ID_einte = tblBarCo.einte_id )
        AS tmpHauteEinte ON tmpHauteEinte.ID_EinTe = tblVerLsInhal.EinTe_ID 
        GROUP BY tblVerLs.ID_VerLs, tblVerLs.istAbruf 
   
        UNION 
   
        SELECT tblVerLs.ID_VerLs as VerLs_ID, sum(tmpAnbTeEinte.GewichtBrutto) AS GewichtBrutto, sum(tmpAnbTeEinte.GewichtNetto) AS GewichtNetto, 
        sum(tmpAnbTeEinte.GewichtVOB) AS GewichtVOB, sum(tmpAnbTeEinte.GewichtSonder) AS GewichtSonder,SUM(tmpAnbteEinte.gesAnzahl) as gesAnzahl, 
        count(tmpAnbTeEinte.ID_EinTe) AS AnzahlEinte, count(tblVerLsInhal.kolli_id) AS AnzahlKolli, tblVerLs.istAbruf 
        FROM tblVerLs 
        INNER JOIN tblVerLsInhal ON tblVerLs.ID_VerLs = tblVerLsInhal.VerLs_ID and tblVerLsInhal.ZeitwertDel is null 
        INNER JOIN (SELECT (tblAnbTe.GewichtBrutto * tblEinTe.Anzahl) as GewichtBrutto, 
		 (tblAnbTe.GewichtNetto * tblEinTe.Anzahl) as GewichtNetto, 
		 (tblAnbTe.GewichtVOB * tblEinTe.Anzahl) as GewichtVOB, 
		 (tblAnbTe.GewichtSonder * tblEinTe.Anzahl) as GewichtSonder, 
		 tblEinTe.Anzahl as gesAnzahl, 
		 tblEinTe.ID_EinTe FROM tblAnbTe 
        INNER JOIN [tblBarCoAnbTe] ON tblAnbTe.id_anbte = [tblBarCoAnbTe].anbte_id 
        INNER JOIN tblBarCo ON tblBarCo.id_barco = [tblBarCoAnbTe].barco_id 
        INNER JOIN tblEinte ON tbleinte.ID_einte = tblBarCo.einte_id )
        AS tmpAnbTeEinte ON tmpAnbTeEinte.ID_EinTe = tblVerLsInhal.EinTe_ID 
        GROUP BY tblVerLs.ID_VerLs, tblVerLs.istAbruf 
   
        UNION 
  
        SELECT tblVerLs.ID_VerLs, sum(tmpAnbTeEinte.GewichtBrutto) AS GewichtBrutto, sum(tmpAnbTeEinte.GewichtNetto) AS GewichtNetto, 
        sum(tmpAnbTeEinte.GewichtVOB) AS GewichtVOB, sum(tmpAnbTeEinte.GewichtSonder) AS GewichtSonder,SUM(tmpAnbteEinte.gesAnzahl) as gesAnzahl, 
        count(tmpAnbTeEinte.ID_EinTe) AS AnzahlEinte, count(tblVerLsInhal.kolli_id) AS AnzahlKolli, tblVerLs.istAbruf 
        FROM tblVerLs 
        INNER JOIN tblVerLsInhal ON tblVerLs.ID_VerLs = tblVerLsInhal.VerLs_ID and tblVerLsInhal.ZeitwertDel is null 
        INNER JOIN tblKolliinhal ON tblVerLsInhal.kolli_id = tblKolliinhal.kolli_id 
        INNER JOIN (SELECT (tblAnbTe.GewichtBrutto * tblEinTe.Anzahl) as GewichtBrutto, 
		 (tblAnbTe.GewichtNetto * tblEinTe.Anzahl) as GewichtNetto, 
		 (tblAnbTe.GewichtVOB * tblEinTe.Anzahl) as GewichtVOB, 
		 (tblAnbTe.GewichtSonder * tblEinTe.Anzahl) as GewichtSonder, 
		 tblEinTe.Anzahl as gesAnzahl, 
		 tblEinTe.ID_EinTe 
		FROM tblAnbTe 
        INNER JOIN [tblBarCoAnbTe] ON tblAnbTe.id_anbte = [tblBarCoAnbTe].anbte_id 
        INNER JOIN tblBarCo ON tblBarCo.id_barco = [tblBarCoAnbTe].barco_id 
        INNER JOIN tblEinte ON tbleinte.ID_einte = tblBarCo.einte_id )
        AS tmpAnbTeEinte ON tmpAnbTeEinte.ID_EinTe = tblKolliinhal.EinTe_ID and tblKolliInhal.ZeitwertDel is null 
        GROUP BY tblVerLs.ID_VerLs, tblVerLs.istAbruf 
  
        ) tmp 
        GROUP BY tmp.ID_VerLs, tmp.istAbruf 

        /* anzahl einzelteile*/
        SELECT COUNT(tempall2.ID_EinTe) AnzEinzelteile, tempall2.ID_VerLs 
        INTO #tblVerLsEinTeTemp
        FROM ((SELECT tblEinTe.ID_EinTe, tblVerLsInhal.VerLs_ID AS ID_VerLs, '' AS Kolli_ID 
        FROM tblEinTe 
        INNER JOIN tblVerLsInhal ON tblEinTe.ID_EinTe = tblVerLsInhal.EinTe_ID 
        INNER JOIN tblVerLs ON tblVerLsInhal.VerLs_ID = tblVerLs.ID_VerLs 
        WHERE tblVerLsInhal.ZeitwertDel IS NULL AND ((tblVerLs.DatumFreigabe IS NULL/*offener VorabLS -> alle ohne ZWDel*/ ) 
        OR (tblVerLs.RevisionDatum IS NOT NULL AND tblVerLs.LsAnfordern IS NULL/*offener LS -> alle ohne ZWDel*/ ) 
        OR (tblVerLs.DatumFreigabe IS NOT NULL AND tblVerLs.RevisionDatum IS NULL /*nicht mehr veränderbarere VorabLS -> alle vor VLVoll + ohne ZWDel*/ 
        AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.DatumFreigabe) OR (tblVerLs.RevisionDatum IS NOT NULL 
        AND tblVerLs.LsAnfordern IS NOT NULL 
        AND /*nicht mehr veränderbarere LS -> alle zw. RevDat + LSAnf ohne ZWDel && (KolliInhal.ZWDel > LSAnf + KolliInhal.ZWAdd < LSAnf)*/ 
        tblVerLsInhal.ZeitwertAdd >= tblVerLs.RevisionDatum AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.LsAnfordern)))

        UNION 
        
        (SELECT tblEinTe.ID_EinTe, tblVerLsInhal.VerLs_ID AS ID_VerLs, CONVERT(varchar(255), tblKolliInhal.Kolli_ID) AS Kolli_ID 
        FROM tblEinTe 
        INNER JOIN tblKolliInhal ON tblKolliInhal.EinTe_ID = tblEinTe.ID_EinTe 
        INNER JOIN tblVerLsInhal ON tblKolliInhal.Kolli_ID = tblVerLsInhal.Kolli_ID 
        INNER JOIN tblVerLs ON tblVerLsInhal.VerLs_ID = tblVerLs.ID_VerLs 
        WHERE tblVerLsInhal.ZeitwertDel IS NULL AND ((tblVerLs.DatumFreigabe IS NULL /*offener VorabLS -> alle ohne ZWDel*/ 
        AND tblKolliInhal.ZeitwertDel IS NULL) OR (tblVerLs.RevisionDatum IS NOT NULL 
        AND tblVerLs.LsAnfordern IS NULL /*offener LS -> alle ohne ZWDel*/ 
        AND tblKolliInhal.ZeitwertDel IS NULL) OR (tblVerLs.DatumFreigabe IS NOT NULL AND tblVerLs.RevisionDatum IS NULL 
        /*nicht mehr veränderbarere VorabLS -> alle vor VLVoll + ohne ZWDel*/ 
        AND tblKolliInhal.ZeitwertDel IS NULL AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.DatumFreigabe AND (tblVerLsInhal.Kolli_ID IS NULL 
        OR tblKolliInhal.ZeitwertAdd <= tblVerLs.DatumFreigabe)) OR (tblVerLs.RevisionDatum IS NOT NULL AND tblVerLs.LsAnfordern IS NOT NULL 
        AND /*nicht mehr veränderbarere LS -> alle zw. RevDat + LSAnf ohne ZWDel && (KolliInhal.ZWDel > LSAnf + KolliInhal.ZWAdd < LSAnf)*/ 
        tblVerLsInhal.ZeitwertAdd >= tblVerLs.RevisionDatum AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.LsAnfordern AND (tblVerLsInhal.Kolli_ID IS NULL 
        OR tblKolliInhal.ZeitwertAdd <= tblVerLs.LsAnfordern AND (tblKolliInhal.ZeitwertDel IS NULL 
        OR tblKolliInhal.ZeitwertDel > tblVerLs.LsAnfordern)))))) AS tempall2 
        GROUP BY tempall2.ID_VerLs 

        ";

            // Appends the definition columns, each qualified with tblVerLs:
            // ['ID_VerLs','Scanr_ID'] becomes 'Select tblVerLs.ID_VerLs, tblVerLs.Scanr_ID', and
            // the fallback ['*'] becomes 'Select tblVerLs.*'. The preceding literal ends in a
            // newline and spaces, which keeps 'Select' apart from the closing 'GROUP BY
            // tempall2.ID_VerLs' of the count statement.
            qry += "Select tblVerLs." + string.Join(", tblVerLs.", listColNamesInXmlTableDef);

            // AnzEinzelteile comes from the second statement, which counts distinct (EinTe, note,
            // Kolli) rows. Direct content carries a constant Kolli_ID, while packed content
            // carries its Kolli id converted to varchar(255) so both UNION branches share one
            // type. A part listed directly and also inside a Kolli of the same note therefore
            // counts twice, while the same Kolli entry reached twice counts once. Notes without
            // count rows get NULL from the left join, which the CASE turns into 0. Netto, VOB and
            // Sonder are cast to float, whereas Brutto and gesAnzahl pass through as stored in
            // tsg.
            qry += @"  
        ,CASE WHEN #tblVerLsEinTeTemp.AnzEinzelteile IS NULL THEN '0' ELSE #tblVerLsEinTeTemp.AnzEinzelteile END as AnzEinzelteile, tsg.gesAnzahl, 
        CAST (tsg.GewichtNetto as float) as GewichtNetto, CAST (tsg.GewichtVOB as float) as GewichtVOB, tsg.GewichtBrutto, CAST (tsg.GewichtSonder as float) as GewichtSonder, 
        ";

            // The address columns join PLZ and Ort with a space; under SQL Server's default null
            // handling, a NULL in either part makes the whole value NULL. Style 104 formats as
            // dd.mm.yyyy, so characters 7 to 10 are the year (AktJahr). Style 120 puts the time at
            // character 12, so five characters from there give hh:mi, such as 14:30. Listennummer
            // prefixes LS_Nr with 'V-' when Vorablieferschein is 1 and 'L-' otherwise, so '123'
            // becomes 'V-123' or 'L-123'. Each e-mail is the first tblPersoEmail row ordered by
            // SendSysMsg descending.
            qry += @"
        Absender.Zweigstellenname as Lieferfirma,Absender.Strasse as Lieferstraße, Absender.PLZ + ' ' + Absender.Ort as Lieferort, AbsFirma.LieferantenNr as LieferantNr , 
        Empfänger.Zweigstellenname as Empfänger, Empfänger.Strasse as Empfängerstraße, Empfänger.PLZ + ' ' + Empfänger.Ort as Empfängerort, EmpfFirma.FirmaKuerzel, 
        Barcode as BCIMAGE, Barcode as BarcodeNr,LS_Nr_ext as Bestellung, 
        Convert(nvarchar(10), RevisionDatum, 104) as RevDatum, ((case when (Vorablieferschein = 1) then 'V-' else 'L-' end) + LS_Nr) as Listennummer, 
        Convert(nvarchar(10), AnliefDatum, 104) as AnlieferTermin, substring( Convert(nvarchar(20), AnliefDatum, 120),12,5) as AnlieferZeit, 
        substring(Convert(nvarchar(10), AnliefDatum, 104),7,4) as AktJahr, 
        per.Name + ', ' + per.Vorname as Person, per.Telefon1 as Telefon, 
        (select top 1 tblPersoEmail.Email from tblPersoEmail where per.ID_Perso = tblPersoEmail.Perso_ID order by SendSysMsg desc) as EMail, 
        ansp.Name + ', ' + ansp.Vorname as AnspPer, ansp.Telefon1 as AnspPerTel, (select top 1 tblPersoEmail.Email from tblPersoEmail where ansp.ID_Perso = tblPersoEmail.Perso_ID order by SendSysMsg desc) as AnspPerEMail, 
        tblAuftr.Vorhaben, 'ausgelagert' as auslagerungText
";

            // The leading comma continues the list after auslagerungText. These six bit columns
            // are 0 on every row and the query derives no other value for them, so any other value
            // has to be set after the rows are loaded.
            qry = qry + ",cast (0 as bit) as maxRevision, cast (0 as bit) as Edit, cast (0 as bit) as colRed, cast (0 as bit) as colBeige, cast (0 as bit) as colBisque , cast (0 as bit) as colSandyBrown ";

            // tblVerLs is the only unaliased base table, so later unqualified names such as
            // ID_VerLs, Barcode, LS_Nr or RevisionDatum resolve against it only as long as no
            // joined table has a column of the same name.
            qry = qry + @" 
        from tblVerLs 
        ";
            // The left join keeps notes that have no weight row; their weight columns come out
            // NULL, not 0 as AnzEinzelteile does. tsg.VerLs_ID is qualified because tblVerLs also
            // defines its own VerLs_ID column. The tsg rows are filtered only by ZeitwertDel, not
            // by the date windows of the count table. Because the branches are combined with
            // UNION, two branch rows that are equal in every column are summed once.
            qry += "LEFT OUTER JOIN #tblVerLsGewichtTemp AS tsg ON ID_VerLs = tsg.VerLs_ID ";
            // On top of ZeitwertDel IS NULL, the count table applies state windows. DatumFreigabe
            // NULL, or RevisionDatum set with LsAnfordern NULL, counts every undeleted entry.
            // DatumFreigabe set with RevisionDatum NULL counts entries added up to DatumFreigabe.
            // With RevisionDatum and LsAnfordern both set, it counts entries added between them,
            // and packed parts also need their Kolli entry added by LsAnfordern and not deleted by
            // then. The cases are ORed, so a note with DatumFreigabe NULL always falls into the
            // widest window.
            qry += " LEFT OUTER JOIN #tblVerLsEinTeTemp ON #tblVerLsEinTeTemp.ID_VerLs = tblVerLs.ID_VerLs ";

            // These are all left joins, so a note with a missing address, firm, person or order
            // still appears, with NULLs. per follows Perso_ID and ansp follows Perso_ID_Empf,
            // while Vorhaben reaches tblAuftr through tblAuftrGwerk. Several ON clauses use
            // unqualified names such as ID_Firma, ID_Perso, ID_AufGw or Auftr_ID; these resolve
            // only while one table in scope has that column, so a join added earlier can make them
            // ambiguous.
            qry += @"
        left outer join tblAdres Absender on Adres_ID_Abs = Absender.ID_Adres 
        left outer join tblFirma AbsFirma on ID_Firma = Absender.Firma_ID 
        left outer join tblAdres Empfänger on Adres_ID_Empf = Empfänger.ID_Adres
        left outer join tblFirma EmpfFirma on Empfänger.Firma_ID = EmpfFirma.ID_Firma 
        left outer join tblPerso per on ID_Perso = Perso_ID
        left outer join tblPerso ansp on ansp.ID_Perso = Perso_ID_Empf 
        left outer join tblAuftrGwerk on ID_AufGw = AufGw_ID 
        left outer join tblAuftr on ID_Auftr = Auftr_ID
        ";

            // The filter is spliced in as text, not as a value: with the default field value the
            // clause reads 'where tblVerLs.AufGw_ID = @AufGwID', which is valid only if the
            // command defines that parameter or the text is replaced first. It must stay after the
            // joins and before ORDER BY.
            if (addAufGwWhere) qry = qry + "        where tblVerLs.AufGw_ID = " + eeAufGwPlaceholder + "";

            // LS_Nr is VARCHAR in the definition, so the sort is textual: in descending order '9'
            // comes before '10'. Within one LS_Nr, the highest RevisionNr comes first. The DROPs
            // end the batch; if execution stops before them, both temp tables stay on the
            // connection, and a rerun's SELECT INTO fails because the names already exist.
            qry += @"
        ORDER BY LS_Nr DESC, tblVerLs.RevisionNr DESC 
        /*-------------------------------------------------------*/ 
        DROP TABLE #tblVerLsGewichtTemp 
        DROP TABLE #tblVerLsEinTeTemp 
        ";

            // Only the third SELECT of the batch returns rows, because the first two write into
            // temp tables.
            return qry;
        }

        /// <summary>
        /// Builds a batch of the same shape as fktGetSqlQuery, but with a different weight
        /// calculation and fewer display columns. A barcoded main part counts once (Anzahl 1), and
        /// its attached parts without their own barcode count by tblHauTeAnbTe.Anzahl rather than
        /// by tblEinTe.Anzahl. Attached parts with their own barcode count once each, and the count
        /// table's date windows also filter the weight rows. Example: a main part with netto 2.5
        /// and an attached part of 0.4 with Anzahl 2 gives 2.5 + 0.8 = 3.3 for that EinTe.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string qry = "";

            // Uses the same column source as fktGetSqlQuery, so both methods select the same
            // tblVerLs columns in the same order.
            DataSet dsTableDef = fktGetTableDef();
            List<string> listColNamesInXmlTableDef = new List<string> { "*" };

            if (dsTableDef.Tables.Contains("Col"))
            {
                listColNamesInXmlTableDef = new List<string>();
                for (int colCount = 0; colCount < dsTableDef.Tables["Col"].Rows.Count; colCount++)
                {
                    string myColName = dsTableDef.Tables["Col"].Rows[colCount]["ColumnName"].ToString();
                    if (!listColNamesInXmlTableDef.Contains(myColName)) listColNamesInXmlTableDef.Add(myColName);
                }
            }

            // The four branches of the UNION separate direct contents from contents packed in a
            // Kolli, and main parts from attached parts; the Kolli branches are joined with
            // UNION ALL, so equal partial sums of different Kollis of one note are all kept.
            qry = @"
 SELECT VerLs_ID, ROUND(SUM(GewichtNetto), 3) AS GewichtNetto, ROUND(SUM(GewichtVOB), 3) AS GewichtVOB, ROUND(SUM(GewichtBrutto), 3) AS GewichtBrutto, 
 ROUND(SUM(GewichtSonder), 3) AS GewichtSonder 
 INTO #tblVerLsGewichtTemp 
 FROM 
 ((SELECT tempall2.VerLs_ID, SUM(tempall2.GewichtNetto) AS GewichtNetto, SUM(tempall2.GewichtVOB) AS GewichtVOB, SUM(tempall2.GewichtBrutto) AS GewichtBrutto, 
 SUM(tempall2.GewichtSonder) AS GewichtSonder 
 /*INTO #tblVerLsGewichtTemp\t\t*/ 
 FROM 
 (SELECT tempall.VerLs_ID, tempall.HauTe_ID, tempall.AnbTe_ID, tempall.EinTe_ID, SUM(GewichtNetto * Anzahl) AS GewichtNetto, 
 SUM(GewichtVOB * Anzahl) AS GewichtVOB, SUM(GewichtBrutto * Anzahl) AS GewichtBrutto, 
 SUM(GewichtSonder * Anzahl) AS GewichtSonder 
 FROM 
 ((SELECT tblVerLsInhal.VerLs_ID, ID_HauTe AS ID, ID_HauTe AS HauTe_ID, '' AS AnbTe_ID, 
 tblBarCo.EinTe_ID, GewichtBrutto, GewichtNetto, GewichtVOB, GewichtSonder, 1 AS Anzahl 
 FROM tblVerLsInhal 
 INNER JOIN tblBarCo ON tblVerLsInhal.EinTe_ID = tblBarCo.EinTe_ID 
 INNER JOIN tblVerLs ON tblVerLsInhal.VerLs_ID = tblVerLs.ID_VerLs 
 INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo 
 INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID 
 WHERE tblVerLsInhal.ZeitwertDel IS NULL AND ((tblVerLs.DatumFreigabe IS NULL/*offener VorabLS -> alle ohne ZWDel*/ ) 
 OR (tblVerLs.RevisionDatum IS NOT NULL AND tblVerLs.LsAnfordern IS NULL/*offener LS -> alle ohne ZWDel*/ ) 
 OR (tblVerLs.DatumFreigabe IS NOT NULL AND tblVerLs.RevisionDatum IS NULL /*nicht mehr veränderbarere VorabLS -> alle vor VLVoll + ohne ZWDel*/ 
 AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.DatumFreigabe) OR (tblVerLs.RevisionDatum IS NOT NULL 
 AND tblVerLs.LsAnfordern IS NOT NULL 
 AND /*nicht mehr veränderbarere LS -> alle zw. RevDat + LSAnf ohne ZWDel && (KolliInhal.ZWDel > LSAnf + KolliInhal.ZWAdd < LSAnf)*/ 
 tblVerLsInhal.ZeitwertAdd >= tblVerLs.RevisionDatum AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.LsAnfordern))) 
 UNION 
 (SELECT tblVerLsInhal.VerLs_ID, ID_AnbTe AS ID, tblHauTeAnbTE.HauTe_ID AS HauTe_ID, 
 ID_AnbTe AS AnbTe_ID, tblBarCo.EinTe_ID, tblAnbTe.GewichtBrutto, tblAnbTe.GewichtNetto, 
 tblAnbTe.GewichtVOB, tblAnbTe.GewichtSonder, tblHauTeAnbTE.Anzahl AS Anzahl 
 FROM tblVerLsInhal 
 INNER JOIN tblBarCo ON tblVerLsInhal.EinTe_ID = tblBarCo.EinTe_ID 
 INNER JOIN tblVerLs ON tblVerLsInhal.VerLs_ID = tblVerLs.ID_VerLs 
 INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo 
 INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID 
 INNER JOIN tblHauTeAnbTe ON tblHauTe.ID_HauTe = tblHauTeAnbTe.HauTe_ID 
 INNER JOIN tblAnbTe ON tblHauTeAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe 
 WHERE tblVerLsInhal.ZeitwertDel IS NULL AND tblAnbTe.ID_AnbTe NOT IN 
 (SELECT anbte_ID 
 FROM tblBarCoAnbTe) AND ((tblVerLs.DatumFreigabe IS NULL/*offener VorabLS -> alle ohne ZWDel*/ ) 
 OR (tblVerLs.RevisionDatum IS NOT NULL AND tblVerLs.LsAnfordern IS NULL/*offener LS -> alle ohne ZWDel*/ ) 
 OR (tblVerLs.DatumFreigabe IS NOT NULL AND tblVerLs.RevisionDatum IS NULL /*nicht mehr veränderbarere VorabLS -> alle vor VLVoll + ohne ZWDel*/ 
 AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.DatumFreigabe) 
 OR (tblVerLs.RevisionDatum IS NOT NULL AND tblVerLs.LsAnfordern IS NOT NULL 
 AND /*nicht mehr veränderbarere LS -> alle zw. RevDat + LSAnf ohne ZWDel && (KolliInhal.ZWDel > LSAnf + KolliInhal.ZWAdd < LSAnf)*/ 
 tblVerLsInhal.ZeitwertAdd >= tblVerLs.RevisionDatum AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.LsAnfordern)))) 
 AS tempall 
 GROUP BY tempall.VerLs_ID, tempall.HauTe_ID, tempall.AnbTe_ID, tempall.EinTe_ID) AS tempall2 
 INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tempall2.HauTe_ID 
 GROUP BY tempall2.VerLs_ID/*ORDER BY tempall2.VerLs_ID*/ ) 
 UNION 
 (SELECT tempall2.VerLs_ID, SUM(tempall2.GewichtNetto * 1) AS GewichtNetto, SUM(tempall2.GewichtVOB * 1) AS GewichtVOB, 
 SUM(tempall2.GewichtBrutto * 1) AS GewichtBrutto, SUM(tempall2.GewichtSonder * 1) AS GewichtSonder 
 /*INTO #tblVerLsGewichtTemp*/ 
 FROM (SELECT tempall.VerLs_ID, tempall.HauTe_ID, tempall.AnbTe_ID, tempall.EinTe_ID, SUM(GewichtNetto * Anzahl) AS GewichtNetto, 
 SUM(GewichtVOB * Anzahl) AS GewichtVOB, SUM(GewichtBrutto * Anzahl) AS GewichtBrutto, SUM(GewichtSonder * Anzahl) AS GewichtSonder 
 FROM (SELECT DISTINCT tblVerLsInhal.VerLs_ID, ID_AnbTe AS ID, '' AS HauTe_ID, ID_AnbTe AS AnbTe_ID, tblBarCo.EinTe_ID, 
 GewichtBrutto, GewichtNetto, GewichtVOB, GewichtSonder, 1 AS Anzahl 
 FROM tblVerLsInhal 
 INNER JOIN tblVerLs ON tblVerLsInhal.VerLs_ID = tblVerLs.ID_VerLs 
 INNER JOIN tblBarCo ON tblVerLsInhal.EinTe_ID = tblBarCo.EinTe_ID 
 INNER JOIN tblBarCoAnbTe ON tblBarCoAnbTe.BarCo_ID = tblBarCo.ID_BarCo 
 INNER JOIN tblAnbTe ON tblBarCoAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe 
 WHERE tblVerLsInhal.ZeitwertDel IS NULL AND ((tblVerLs.DatumFreigabe IS NULL/*offener VorabLS -> alle ohne ZWDel*/ ) 
 OR (tblVerLs.RevisionDatum IS NOT NULL AND tblVerLs.LsAnfordern IS NULL/*offener LS -> alle ohne ZWDel*/ ) 
 OR (tblVerLs.DatumFreigabe IS NOT NULL AND tblVerLs.RevisionDatum IS NULL /*nicht mehr veränderbarere VorabLS -> alle vor VLVoll + ohne ZWDel*/ 
 AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.DatumFreigabe) 
 OR (tblVerLs.RevisionDatum IS NOT NULL AND tblVerLs.LsAnfordern IS NOT NULL 
 AND /*nicht mehr veränderbarere LS -> alle zw. RevDat + LSAnf ohne ZWDel && (KolliInhal.ZWDel > LSAnf + KolliInhal.ZWAdd < LSAnf)*/ 
 tblVerLsInhal.ZeitwertAdd >= tblVerLs.RevisionDatum AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.LsAnfordern))) AS tempall 
 GROUP BY tempall.VerLs_ID, tempall.HauTe_ID, tempall.AnbTe_ID, tempall.EinTe_ID) AS tempall2 
 INNER JOIN tblAnbTe ON tblAnbTe.ID_AnbTe = tempall2.AnbTe_ID 
 GROUP BY tempall2.VerLs_ID/*ORDER BY tempall2.VerLs_ID*/ ) 
 UNION ALL 
 (SELECT tempall2.VerLs_ID, SUM(tempall2.GewichtNetto) AS GewichtNetto, SUM(tempall2.GewichtVOB) AS GewichtVOB, SUM(tempall2.GewichtBrutto) AS GewichtBrutto, 
 SUM(tempall2.GewichtSonder) AS GewichtSonder 
 /*INTO #tblVerLsGewichtTemp*/ 
 FROM (SELECT tempall.VerLs_ID, tempall.HauTe_ID, tempall.AnbTe_ID, tempall.EinTe_ID, tempall.Kolli_ID, 
 SUM(GewichtNetto * Anzahl) AS GewichtNetto, SUM(GewichtVOB * Anzahl) AS GewichtVOB, SUM(GewichtBrutto * Anzahl) AS GewichtBrutto, 
 SUM(GewichtSonder * Anzahl) AS GewichtSonder 
 FROM ((SELECT tblVerLsInhal.VerLs_ID, ID_HauTe AS ID, ID_HauTe AS HauTe_ID, '' AS AnbTe_ID, tblBarCo.EinTe_ID, 
 GewichtBrutto, GewichtNetto, GewichtVOB, GewichtSonder, 1 AS Anzahl, tblKolliInhal.Kolli_ID 
 FROM tblVerLsInhal 
 INNER JOIN tblKolliInhal ON tblVerLsInhal.Kolli_ID = tblKolliInhal.Kolli_ID 
 INNER JOIN tblBarCo ON tblKolliInhal.EinTe_ID = tblBarCo.EinTe_ID 
 INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo 
 INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID 
 INNER JOIN tblVerLs ON tblVerLsInhal.VerLs_ID = tblVerLs.ID_VerLs 
 WHERE tblVerLsInhal.ZeitwertDel IS NULL AND ((tblVerLs.DatumFreigabe IS NULL /*offener VorabLS -> alle ohne ZWDel*/ 
 AND tblKolliInhal.ZeitwertDel IS NULL) OR (tblVerLs.RevisionDatum IS NOT NULL 
 AND tblVerLs.LsAnfordern IS NULL /*offener LS -> alle ohne ZWDel*/ 
 AND tblKolliInhal.ZeitwertDel IS NULL) OR (tblVerLs.DatumFreigabe IS NOT NULL AND tblVerLs.RevisionDatum IS NULL 
 /*nicht mehr veränderbarere VorabLS -> alle vor VLVoll + ohne ZWDel*/ 
 AND tblKolliInhal.ZeitwertDel IS NULL AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.DatumFreigabe AND (tblVerLsInhal.Kolli_ID IS NULL 
 OR tblKolliInhal.ZeitwertAdd <= tblVerLs.DatumFreigabe)) OR (tblVerLs.RevisionDatum IS NOT NULL AND tblVerLs.LsAnfordern IS NOT NULL 
 AND /*nicht mehr veränderbarere LS -> alle zw. RevDat + LSAnf ohne ZWDel && (KolliInhal.ZWDel > LSAnf + KolliInhal.ZWAdd < LSAnf)*/ 
 tblVerLsInhal.ZeitwertAdd >= tblVerLs.RevisionDatum AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.LsAnfordern 
 AND (tblVerLsInhal.Kolli_ID IS NULL OR tblKolliInhal.ZeitwertAdd <= tblVerLs.LsAnfordern AND 
 (tblKolliInhal.ZeitwertDel IS NULL 
 OR tblKolliInhal.ZeitwertDel > tblVerLs.LsAnfordern))))) 
 UNION 
 (SELECT tblVerLsInhal.VerLs_ID, ID_AnbTe AS ID, tblHauTeAnbTE.HauTe_ID AS HauTe_ID, ID_AnbTe AS AnbTe_ID, 
 tblBarCo.EinTe_ID, tblAnbTe.GewichtBrutto, tblAnbTe.GewichtNetto, tblAnbTe.GewichtVOB, 
 tblAnbTe.GewichtSonder, tblHauTeAnbTE.Anzahl AS Anzahl, tblKolliInhal.Kolli_ID 
 FROM tblVerLsInhal 
 INNER JOIN tblKolliInhal ON tblVerLsInhal.Kolli_ID = tblKolliInhal.Kolli_ID 
 INNER JOIN tblBarCo ON tblKolliInhal.EinTe_ID = tblBarCo.EinTe_ID 
 INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo 
 INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID 
 INNER JOIN tblHauTeAnbTe ON tblHauTe.ID_HauTe = tblHauTeAnbTe.HauTe_ID 
 INNER JOIN tblAnbTe ON tblHauTeAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe 
 INNER JOIN tblVerLs ON tblVerLsInhal.VerLs_ID = tblVerLs.ID_VerLs 
 WHERE tblVerLsInhal.ZeitwertDel IS NULL AND tblAnbTe.ID_AnbTe NOT IN 
 (SELECT anbte_ID 
 FROM tblBarCoAnbTe) AND ((tblVerLs.DatumFreigabe IS NULL /*offener VorabLS -> alle ohne ZWDel*/ AND tblKolliInhal.ZeitwertDel IS NULL) 
 OR (tblVerLs.RevisionDatum IS NOT NULL AND tblVerLs.LsAnfordern IS NULL /*offener LS -> alle ohne ZWDel*/ 
 AND tblKolliInhal.ZeitwertDel IS NULL) OR (tblVerLs.DatumFreigabe IS NOT NULL AND tblVerLs.RevisionDatum IS NULL 
 /*nicht mehr veränderbarere VorabLS -> alle vor VLVoll + ohne ZWDel*/ 
 AND tblKolliInhal.ZeitwertDel IS NULL AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.DatumFreigabe AND (tblVerLsInhal.Kolli_ID IS NULL 
 OR tblKolliInhal.ZeitwertAdd <= tblVerLs.DatumFreigabe)) OR (tblVerLs.RevisionDatum IS NOT NULL AND tblVerLs.LsAnfordern IS NOT NULL 
 AND /*nicht mehr veränderbarere LS -> alle zw. RevDat + LSAnf ohne ZWDel && (KolliInhal.ZWDel > LSAnf + KolliInhal.ZWAdd < LSAnf)*/ 
 tblVerLsInhal.ZeitwertAdd >= tblVerLs.RevisionDatum AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.LsAnfordern 
 AND (tblVerLsInhal.Kolli_ID IS NULL OR tblKolliInhal.ZeitwertAdd <= tblVerLs.LsAnfordern AND 
 (tblKolliInhal.ZeitwertDel IS NULL 
 OR tblKolliInhal.ZeitwertDel > tblVerLs.LsAnfordern)))))) 
 AS tempall 
 GROUP BY tempall.VerLs_ID, tempall.HauTe_ID, tempall.AnbTe_ID, tempall.EinTe_ID, tempall.Kolli_ID) 
 AS tempall2 
 INNER JOIN 
 tblHauTe ON tblHauTe.ID_HauTe = tempall2.HauTe_ID 
 GROUP BY tempall2.VerLs_ID, tempall2.Kolli_ID/*ORDER BY tempall2.VerLs_ID\t*/ ) 
 UNION ALL 
 (SELECT tempall2.VerLs_ID, SUM(tempall2.GewichtNetto * 1) AS GewichtNetto, SUM(tempall2.GewichtVOB * 1) AS GewichtVOB, 
 SUM(tempall2.GewichtBrutto * 1) AS GewichtBrutto, SUM(tempall2.GewichtSonder * 1) AS GewichtSonder 
 /*INTO #tblVerLsGewichtTemp*/ 
 FROM (SELECT tempall.VerLs_ID, tempall.HauTe_ID, tempall.AnbTe_ID, tempall.EinTe_ID, tempall.Kolli_ID, 
 SUM(GewichtNetto * Anzahl) AS GewichtNetto, SUM(GewichtVOB * Anzahl) AS GewichtVOB, SUM(GewichtBrutto * Anzahl) AS GewichtBrutto, 
 SUM(GewichtSonder * Anzahl) AS GewichtSonder 
 FROM (SELECT DISTINCT tblVerLsInhal.VerLs_ID, ID_AnbTe AS ID, '' AS HauTe_ID, ID_AnbTe AS AnbTe_ID, tblBarCo.EinTe_ID, 
 GewichtBrutto, GewichtNetto, GewichtVOB, GewichtSonder, 1 AS Anzahl, tblKolliInhal.Kolli_ID 
 FROM tblVerLsInhal 
 INNER JOIN tblKolliInhal ON tblVerLsInhal.Kolli_ID = tblKolliInhal.Kolli_ID 
 INNER JOIN tblBarCo ON tblKolliInhal.EinTe_ID = tblBarCo.EinTe_ID 
 INNER JOIN tblBarCoAnbTe ON tblBarCoAnbTe.BarCo_ID = tblBarCo.ID_BarCo 
 INNER JOIN tblAnbTe ON tblBarCoAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe
 INNER JOIN tblVerLs ON tblVerLsInhal.VerLs_ID = tblVerLs.ID_VerLs 
 WHERE tblVerLsInhal.ZeitwertDel IS NULL AND ((tblVerLs.DatumFreigabe IS NULL /*offener VorabLS -> alle ohne ZWDel*/ 
 AND tblKolliInhal.ZeitwertDel IS NULL) OR (tblVerLs.RevisionDatum IS NOT NULL 
 AND tblVerLs.LsAnfordern IS NULL /*offener LS -> alle ohne ZWDel*/ 
 AND tblKolliInhal.ZeitwertDel IS NULL) OR (tblVerLs.DatumFreigabe IS NOT NULL AND tblVerLs.RevisionDatum IS NULL 
 /*nicht mehr veränderbarere VorabLS -> alle vor VLVoll + ohne ZWDel*/ 
 AND tblKolliInhal.ZeitwertDel IS NULL AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.DatumFreigabe AND (tblVerLsInhal.Kolli_ID IS NULL 
 OR tblKolliInhal.ZeitwertAdd <= tblVerLs.DatumFreigabe)) OR (tblVerLs.RevisionDatum IS NOT NULL AND tblVerLs.LsAnfordern IS NOT NULL 
 AND /*nicht mehr veränderbarere LS -> alle zw. RevDat + LSAnf ohne ZWDel && (KolliInhal.ZWDel > LSAnf + KolliInhal.ZWAdd < LSAnf)*/ 
 tblVerLsInhal.ZeitwertAdd >= tblVerLs.RevisionDatum AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.LsAnfordern 
 AND (tblVerLsInhal.Kolli_ID IS NULL OR tblKolliInhal.ZeitwertAdd <= tblVerLs.LsAnfordern AND 
 (tblKolliInhal.ZeitwertDel IS NULL 
 OR tblKolliInhal.ZeitwertDel > tblVerLs.LsAnfordern))))) AS tempall 
 GROUP BY tempall.VerLs_ID, tempall.HauTe_ID, tempall.AnbTe_ID, tempall.EinTe_ID, tempall.Kolli_ID) AS tempall2 
 INNER JOIN tblAnbTe ON tblAnbTe.ID_AnbTe = tempall2.AnbTe_ID 
 GROUP BY tempall2.VerLs_ID, tempall2.Kolli_ID/*ORDER BY tempall2.VerLs_ID*/ )) AS tempall3 
 GROUP BY tempall3.VerLs_ID 
 ORDER BY tempall3.VerLs_ID

        /* anzahl einzelteile*/
        SELECT COUNT(tempall2.ID_EinTe) AnzEinzelteile, tempall2.ID_VerLs 
        INTO #tblVerLsEinTeTemp
        FROM ((SELECT tblEinTe.ID_EinTe, tblVerLsInhal.VerLs_ID AS ID_VerLs, '' AS Kolli_ID 
        FROM tblEinTe 
        INNER JOIN tblVerLsInhal ON tblEinTe.ID_EinTe = tblVerLsInhal.EinTe_ID 
        INNER JOIN tblVerLs ON tblVerLsInhal.VerLs_ID = tblVerLs.ID_VerLs 
        WHERE tblVerLsInhal.ZeitwertDel IS NULL AND ((tblVerLs.DatumFreigabe IS NULL/*offener VorabLS -> alle ohne ZWDel*/ ) 
        OR (tblVerLs.RevisionDatum IS NOT NULL AND tblVerLs.LsAnfordern IS NULL/*offener LS -> alle ohne ZWDel*/ ) 
        OR (tblVerLs.DatumFreigabe IS NOT NULL AND tblVerLs.RevisionDatum IS NULL /*nicht mehr veränderbarere VorabLS -> alle vor VLVoll + ohne ZWDel*/ 
        AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.DatumFreigabe) OR (tblVerLs.RevisionDatum IS NOT NULL 
        AND tblVerLs.LsAnfordern IS NOT NULL 
        AND /*nicht mehr veränderbarere LS -> alle zw. RevDat + LSAnf ohne ZWDel && (KolliInhal.ZWDel > LSAnf + KolliInhal.ZWAdd < LSAnf)*/ 
        tblVerLsInhal.ZeitwertAdd >= tblVerLs.RevisionDatum AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.LsAnfordern))) 
        UNION 
        (SELECT tblEinTe.ID_EinTe, tblVerLsInhal.VerLs_ID AS ID_VerLs, CONVERT(varchar(255), tblKolliInhal.Kolli_ID) AS Kolli_ID 
        FROM tblEinTe 
        INNER JOIN tblKolliInhal ON tblKolliInhal.EinTe_ID = tblEinTe.ID_EinTe 
        INNER JOIN tblVerLsInhal ON tblKolliInhal.Kolli_ID = tblVerLsInhal.Kolli_ID 
        INNER JOIN tblVerLs ON tblVerLsInhal.VerLs_ID = tblVerLs.ID_VerLs 
        WHERE tblVerLsInhal.ZeitwertDel IS NULL AND ((tblVerLs.DatumFreigabe IS NULL /*offener VorabLS -> alle ohne ZWDel*/ 
        AND tblKolliInhal.ZeitwertDel IS NULL) OR (tblVerLs.RevisionDatum IS NOT NULL 
        AND tblVerLs.LsAnfordern IS NULL /*offener LS -> alle ohne ZWDel*/ 
        AND tblKolliInhal.ZeitwertDel IS NULL) OR (tblVerLs.DatumFreigabe IS NOT NULL AND tblVerLs.RevisionDatum IS NULL 
        /*nicht mehr veränderbarere VorabLS -> alle vor VLVoll + ohne ZWDel*/ 
        AND tblKolliInhal.ZeitwertDel IS NULL AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.DatumFreigabe AND (tblVerLsInhal.Kolli_ID IS NULL 
        OR tblKolliInhal.ZeitwertAdd <= tblVerLs.DatumFreigabe)) OR (tblVerLs.RevisionDatum IS NOT NULL AND tblVerLs.LsAnfordern IS NOT NULL 
        AND /*nicht mehr veränderbarere LS -> alle zw. RevDat + LSAnf ohne ZWDel && (KolliInhal.ZWDel > LSAnf + KolliInhal.ZWAdd < LSAnf)*/ 
        tblVerLsInhal.ZeitwertAdd >= tblVerLs.RevisionDatum AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.LsAnfordern AND (tblVerLsInhal.Kolli_ID IS NULL 
        OR tblKolliInhal.ZeitwertAdd <= tblVerLs.LsAnfordern AND (tblKolliInhal.ZeitwertDel IS NULL 
        OR tblKolliInhal.ZeitwertDel > tblVerLs.LsAnfordern)))))) AS tempall2 
        GROUP BY tempall2.ID_VerLs 
        ";

            qry += "Select tblVerLs." + string.Join(", tblVerLs.", listColNamesInXmlTableDef);

            // Here tsg holds only VerLs_ID and four rounded weight sums, so no gesAnzahl is
            // selected and the weights keep the type of ROUND(SUM(...)) over the stored columns
            // instead of being cast to float. AnzEinzelteile is computed as in fktGetSqlQuery.
            qry += @"  
 ,CASE WHEN #tblVerLsEinTeTemp.AnzEinzelteile IS NULL THEN '0' ELSE #tblVerLsEinTeTemp.AnzEinzelteile END as AnzEinzelteile, 
 tsg.GewichtNetto, tsg.GewichtVOB, tsg.GewichtBrutto, tsg.GewichtSonder, 
 ";

            // The derived text columns match fktGetSqlQuery, except that person data comes from an
            // unaliased tblPerso. There are no contact-person columns, no auslagerungText and no
            // constant bit columns, so consumers of this result must not expect them.
            qry += @"Absender.Zweigstellenname as Lieferfirma,Absender.Strasse as Lieferstraße, Absender.PLZ + ' ' + Absender.Ort as Lieferort, AbsFirma.LieferantenNr as LieferantNr , 
 Empfänger.Zweigstellenname as Empfänger, Empfänger.Strasse as Empfängerstraße, Empfänger.PLZ + ' ' + Empfänger.Ort as Empfängerort, EmpfFirma.FirmaKuerzel, 
 Barcode as BCIMAGE, Barcode as BarcodeNr,LS_Nr_ext as Bestellung, 
 Convert(nvarchar(10), RevisionDatum, 104) as RevDatum, ((case when (Vorablieferschein = 1) then 'V-' else 'L-' end) + LS_Nr) as Listennummer, 
 Convert(nvarchar(10), AnliefDatum, 104) as AnlieferTermin, substring( Convert(nvarchar(20), AnliefDatum, 120),12,5) as AnlieferZeit, 
 substring(Convert(nvarchar(10), AnliefDatum, 104),7,4) as AktJahr, 
 tblPerso.Name + ', ' + tblPerso.Vorname as Person, tblPerso.Telefon1 as Telefon, 
 (select top 1 tblPersoEmail.Email from tblPersoEmail where ID_Perso = tblPersoEmail.Perso_ID order by SendSysMsg desc) as EMail, 
 tblAuftr.Vorhaben 

";

            qry = qry + @" 
 from tblVerLs 
 ";

            // tempall3 is grouped by VerLs_ID alone, so this join adds at most one row per note. A
            // note with two Kollis gets one tsg row whose values include both per-Kolli sums,
            // which are kept apart by the UNION ALL.
            qry += "LEFT OUTER JOIN #tblVerLsGewichtTemp AS tsg ON ID_VerLs = tsg.VerLs_ID ";
            // #tblVerLsEinTeTemp is grouped by ID_VerLs alone, so this join also adds at most one
            // row per note.
            qry += " LEFT OUTER JOIN #tblVerLsEinTeTemp ON #tblVerLsEinTeTemp.ID_VerLs = tblVerLs.ID_VerLs ";

            // These are the same lookups as in fktGetSqlQuery minus the second tblPerso join on
            // Perso_ID_Empf; tblPerso stays unaliased because the select list refers to it by
            // table name.
            qry += @"
 left outer join tblAdres Absender on Adres_ID_Abs = Absender.ID_Adres 
 left outer join tblFirma AbsFirma on ID_Firma = Absender.Firma_ID 
 left outer join tblAdres Empfänger on Adres_ID_Empf = Empfänger.ID_Adres 
 left outer join tblFirma EmpfFirma on Empfänger.Firma_ID = EmpfFirma.ID_Firma 
 left outer join tblPerso on ID_Perso = Perso_ID 
 left outer join tblAuftrGwerk on ID_AufGw = AufGw_ID 
 left outer join tblAuftr on ID_Auftr = Auftr_ID
 ";

            // The same text splice as in fktGetSqlQuery; the current value of eeAufGwPlaceholder
            // is read at call time.
            if (addAufGwWhere) qry = qry + "        where tblVerLs.AufGw_ID = " + eeAufGwPlaceholder + "";

            // Ends like fktGetSqlQuery, sorting by LS_Nr text descending then RevisionNr and
            // dropping both temp tables, so this batch likewise needs a single connection.
            qry += @"
 ORDER BY LS_Nr DESC, tblVerLs.RevisionNr DESC 
 /*-------------------------------------------------------*/ 
 DROP TABLE #tblVerLsGewichtTemp 
 DROP TABLE #tblVerLsEinTeTemp 
 ";

            return qry;
        }

        #endregion



        /// <summary>
        /// Returns an in-memory description of tblVerLs. It holds one Tab row naming the table and
        /// one Col row per column with type, length, nullability, default and key data. It also
        /// holds one Ref row per foreign key. The Col row order defines the select list of both
        /// query builders, so a column added here must exist under exactly that name in the
        /// database table or both queries fail.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // zClassDsEmptyTableDef must supply tables named Tab, Col and Ref; for a missing name
            // the DataSet indexer returns null and the first NewRow call on it throws.
            DataSet ds = new zClassDsEmptyTableDef();

            DataRow newrow;
            DataRow tabrow;

            tabrow = ds.Tables["Tab"].NewRow();
            tabrow["TableName"] = "tblVerLs"; // hier kommt der SQL-Tabellename rein
            // ID_Tables is read only after the row is added, and every Col and Ref row copies it
            // into Tables_ID to link back here; whether it holds a value depends on how
            // zClassDsEmptyTableDef sets up that column.
            ds.Tables["Tab"].Rows.Add(tabrow);


            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "ID_VerLs";
            // Flags are stored as the strings "True" and "False", not as booleans; isPK is set on
            // this row only, and the other rows leave it unset.
            newrow["isPK"] = "True";
            newrow["PKname"] = "PK_tblVerLs";
            newrow["ColumnType"] = "UNIQUEIDENTIFIER";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            // INT rows use 10, VARCHAR rows use their character count, and TINYINT, SMALLINT, BIT,
            // date, float and UNIQUEIDENTIFIER rows use 0.
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "False";
            // Defaults are kept as SQL expression text including the parentheses, such as
            // (newid()) here and ((0)) for the BIT flags.
            newrow["DefaultValue"] = "(newid())";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "Scanr_ID";
            newrow["ColumnType"] = "INT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 10;
            newrow["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "Perso_ID";
            newrow["ColumnType"] = "INT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 10;
            newrow["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(newrow);

            // AufGw_ID is a non-nullable key, and it is the column that the optional where clause
            // of both builders compares with the placeholder.
            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "AufGw_ID";
            newrow["ColumnType"] = "INT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 10;
            newrow["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "Adres_ID_Abs";
            newrow["ColumnType"] = "INT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 10;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            // tblVerLs.Absender is a text column, while the builders also use Absender as the
            // alias of the sender tblAdres join; only the tblVerLs. prefix in the select list
            // keeps the two apart.
            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "Absender";
            newrow["ColumnType"] = "VARCHAR";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 200;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "Adres_ID_Empf";
            newrow["ColumnType"] = "INT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 10;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "Perso_ID_Empf";
            newrow["ColumnType"] = "INT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 10;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "Adres_ID_Trans";
            newrow["ColumnType"] = "INT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 10;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            // The builders select Barcode twice, as BCIMAGE and as BarcodeNr.
            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "Barcode";
            newrow["ColumnType"] = "VARCHAR";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 50;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            // Because LS_Nr is text, both builders sort by it textually and concatenate it with
            // the V-/L- prefix without conversion.
            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "LS_Nr";
            newrow["ColumnType"] = "VARCHAR";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 50;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "LS_Nr_ext";
            newrow["ColumnType"] = "VARCHAR";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 50;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "Lkw_nr";
            newrow["ColumnType"] = "VARCHAR";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 20;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "AnliefDatum";
            newrow["ColumnType"] = "SMALLDATETIME";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "AnkunftLKW";
            newrow["ColumnType"] = "SMALLDATETIME";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "AbfahrtLKW";
            newrow["ColumnType"] = "SMALLDATETIME";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            // When this flag is 1, Listennummer gets the 'V-' prefix; otherwise it gets 'L-'.
            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "Vorablieferschein";
            newrow["ColumnType"] = "BIT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "False";
            newrow["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(newrow);

            // RevisionNr is the second sort key, descending, so the highest revision of a note
            // number is listed first.
            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "RevisionNr";
            newrow["ColumnType"] = "TINYINT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            // Together with DatumFreigabe and LsAnfordern, RevisionDatum decides which date window
            // the count filters apply to a note.
            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "RevisionDatum";
            newrow["ColumnType"] = "SMALLDATETIME";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "VorabLsFertig";
            newrow["ColumnType"] = "SMALLDATETIME";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "VorabLsVollst";
            newrow["ColumnType"] = "SMALLDATETIME";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            // VerLs_ID is a separate INT column next to the UNIQUEIDENTIFIER key ID_VerLs. The
            // temp tables store ID_VerLs values under the name VerLs_ID, which is why the builders
            // qualify tsg.VerLs_ID.
            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "VerLs_ID";
            newrow["ColumnType"] = "INT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 10;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "VerTp_ID";
            newrow["ColumnType"] = "INT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 10;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            // Once set together with RevisionDatum, LsAnfordern closes the window of entries that
            // are counted.
            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "LsAnfordern";
            newrow["ColumnType"] = "SMALLDATETIME";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "LsCheck";
            newrow["ColumnType"] = "SMALLDATETIME";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "LkwIntern";
            newrow["ColumnType"] = "VARCHAR";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 50;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "Gedruckt";
            newrow["ColumnType"] = "BIT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "False";
            newrow["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "rowguid";
            newrow["ColumnType"] = "UNIQUEIDENTIFIER";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "False";
            newrow["DefaultValue"] = "(newsequentialid())";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "GeplaLiefTermin";
            newrow["ColumnType"] = "SMALLDATETIME";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "EntladeTermin";
            newrow["ColumnType"] = "SMALLDATETIME";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            // Names with umlauts such as Verspätung are emitted unquoted as tblVerLs.Verspätung,
            // which SQL Server accepts as regular identifiers; a name with a space or a reserved
            // word would break the select list, since the builders add no brackets.
            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "Verspätung";
            newrow["ColumnType"] = "SMALLINT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "Entladezeit";
            newrow["ColumnType"] = "SMALLINT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            newrow["DefaultValue"] = "(120)";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "Bemerkung";
            newrow["ColumnType"] = "VARCHAR";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 1000;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "Firma_ID_Nachunt";
            newrow["ColumnType"] = "INT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 10;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "TerminBestätigt";
            newrow["ColumnType"] = "BIT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "False";
            newrow["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "TerminAbgelehnt";
            newrow["ColumnType"] = "BIT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "False";
            newrow["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "Bemerkung_Nachunt";
            newrow["ColumnType"] = "VARCHAR";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 1000;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "LagPl_ID";
            newrow["ColumnType"] = "INT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 10;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "EntladeTerminBegin";
            newrow["ColumnType"] = "SMALLDATETIME";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "DvCon_ID";
            newrow["ColumnType"] = "UNIQUEIDENTIFIER";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "DatumFreigabe";
            newrow["ColumnType"] = "SMALLDATETIME";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "DatumBestätigt";
            newrow["ColumnType"] = "SMALLDATETIME";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "WeSta_ID";
            newrow["ColumnType"] = "INT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 10;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "SollTonnage";
            newrow["ColumnType"] = "FLOAT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "TonnageBrutto";
            newrow["ColumnType"] = "FLOAT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            // fktGetSqlQuery also groups #tblVerLsGewichtTemp by istAbruf; since that is a column
            // of the note itself, the grouping still yields one weight row per note.
            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "istAbruf";
            newrow["ColumnType"] = "BIT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "False";
            newrow["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "TonnageNetto";
            newrow["ColumnType"] = "FLOAT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(newrow);

            newrow = ds.Tables["Col"].NewRow();
            newrow["ColumnName"] = "istCheck";
            newrow["ColumnType"] = "BIT";
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ColumnLength"] = 0;
            newrow["isNullable"] = "False";
            newrow["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(newrow);

            #region References
            // Each Ref row names a foreign key, its local column and the referenced table and
            // column. Three of them point at tblAdres (sender, receiver and Adres_ID_Trans) and
            // two at tblPerso. The distinct referenced tables are exactly those listed in
            // eeListReferenceTables, so keep the two matching when a reference is added.
            newrow = ds.Tables["Ref"].NewRow();
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ConstraintName"] = "FK_tblVerLs_tblAdres";
            newrow["ColumnName"] = "Adres_ID_Abs";
            newrow["RefTableName"] = "tblAdres";
            newrow["RefColumnName"] = "ID_Adres";
            ds.Tables["Ref"].Rows.Add(newrow);

            newrow = ds.Tables["Ref"].NewRow();
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ConstraintName"] = "FK_tblVerLs_tblAdres1";
            newrow["ColumnName"] = "Adres_ID_Empf";
            newrow["RefTableName"] = "tblAdres";
            newrow["RefColumnName"] = "ID_Adres";
            ds.Tables["Ref"].Rows.Add(newrow);

            newrow = ds.Tables["Ref"].NewRow();
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ConstraintName"] = "FK_tblVerLs_tblAuftrGwerk";
            newrow["ColumnName"] = "AufGw_ID";
            newrow["RefTableName"] = "tblAuftrGwerk";
            newrow["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(newrow);

            newrow = ds.Tables["Ref"].NewRow();
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ConstraintName"] = "FK_tblVerLs_tblAdres2";
            newrow["ColumnName"] = "Adres_ID_Trans";
            newrow["RefTableName"] = "tblAdres";
            newrow["RefColumnName"] = "ID_Adres";
            ds.Tables["Ref"].Rows.Add(newrow);

            newrow = ds.Tables["Ref"].NewRow();
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ConstraintName"] = "FK_tblVerLs_tblDvCon";
            newrow["ColumnName"] = "DvCon_ID";
            newrow["RefTableName"] = "tblDvCon";
            newrow["RefColumnName"] = "ID_DvCon";
            ds.Tables["Ref"].Rows.Add(newrow);

            newrow = ds.Tables["Ref"].NewRow();
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ConstraintName"] = "FK_tblVerLs_tblFirma";
            newrow["ColumnName"] = "Firma_ID_Nachunt";
            newrow["RefTableName"] = "tblFirma";
            newrow["RefColumnName"] = "ID_Firma";
            ds.Tables["Ref"].Rows.Add(newrow);

            newrow = ds.Tables["Ref"].NewRow();
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ConstraintName"] = "FK_tblVerLs_tblVerLsTmpla";
            newrow["ColumnName"] = "VerTp_ID";
            newrow["RefTableName"] = "tblVerLsTmpla";
            newrow["RefColumnName"] = "ID_VerTp";
            ds.Tables["Ref"].Rows.Add(newrow);

            newrow = ds.Tables["Ref"].NewRow();
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ConstraintName"] = "FK_tblVerLs_tblScanr";
            newrow["ColumnName"] = "Scanr_ID";
            newrow["RefTableName"] = "tblScanr";
            newrow["RefColumnName"] = "ID_Scanr";
            ds.Tables["Ref"].Rows.Add(newrow);

            newrow = ds.Tables["Ref"].NewRow();
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ConstraintName"] = "FK_tblVerLs_tblPerso";
            newrow["ColumnName"] = "Perso_ID";
            newrow["RefTableName"] = "tblPerso";
            newrow["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(newrow);

            newrow = ds.Tables["Ref"].NewRow();
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ConstraintName"] = "FK_tblVerLs_tblPerso1";
            newrow["ColumnName"] = "Perso_ID_Empf";
            newrow["RefTableName"] = "tblPerso";
            newrow["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(newrow);

            newrow = ds.Tables["Ref"].NewRow();
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ConstraintName"] = "FK_tblVerLs_tblLagPl";
            newrow["ColumnName"] = "LagPl_ID";
            newrow["RefTableName"] = "tblLagPl";
            newrow["RefColumnName"] = "ID_LagPl";
            ds.Tables["Ref"].Rows.Add(newrow);

            newrow = ds.Tables["Ref"].NewRow();
            newrow["Tables_ID"] = tabrow["ID_Tables"];
            newrow["ConstraintName"] = "FK_tblVerLs_tblWebStatu";
            newrow["ColumnName"] = "WeSta_ID";
            newrow["RefTableName"] = "tblWebStatu";
            newrow["RefColumnName"] = "ID_WeSta";
            ds.Tables["Ref"].Rows.Add(newrow);
            #endregion References

            // A new DataSet is built for each call, so the rows returned here are not shared with
            // earlier calls of this method.
            return ds;
        }

        #region klassen übergreifende Felder/Methoden
        /// <summary>
        /// Holds the names of the tables referenced by the Ref rows of fktGetTableDef, each listed
        /// once; the list is public and mutable.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>()
        {
            "tblAdres","tblAuftrGwerk"
            , "tblDvCon","tblFirma"
            , "tblVerLsTmpla","tblScanr"
            , "tblPerso","tblLagPl"
             ,"tblWebStatu"
         };
        /// <summary>
        /// The builders splice this text verbatim after 'tblVerLs.AufGw_ID = '. Since the field is
        /// not readonly, an assignment changes every query built afterwards, and the new value must
        /// be valid SQL at that position, such as a parameter name or a number.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID"; // kann beim ...Integrations-Aufruf in die zu verwendende AufGw_ID umgewandelt werden
        /// <summary>
        /// Display text for the table; neither query builder reads it.
        /// </summary>
        public static string eeTableNameUserDescription = "interne Lieferscheine";

        /// <summary>
        /// Null means no column definition string is supplied for this table; nothing in this class
        /// reads it.
        /// </summary>
        public static string eeColumnDefinition = null; // kein Standard-Spalten-Def-String
        #endregion klassen übergreifende Felder/Methoden
    }
}
