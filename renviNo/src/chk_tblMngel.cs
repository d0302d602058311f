/*
 * Builds SQL Server command text for reading tblMngel rows with their lookup names and place
 * columns, and describes the tblMngel schema as an in-memory DataSet. fktGetTableDef is the shared
 * source: both query builders call it and take its Col rows, in order, as the tblMngel column list
 * at the head of their select. fktGetSqlQuery returns one multi-statement batch that fills the
 * temp tables #tmpGW and #tmpHob, selects from them and drops them again, so the whole string must
 * run as one batch on one connection. fktGetAlternateSqlQuery returns a single select built only
 * from left outer joins. Both methods return text only; the caller executes it and must bind the
 * parameter named by eeAufGwPlaceholder.
 */
using System;
using System.Collections.Generic;
using System.Data;
namespace renviNo
{
    public static class chk_tblMngel
    {
        /// <summary>
        /// Turns any value into text for a T-SQL '...' literal by doubling each single quote, so
        /// a'b becomes a''b. A null value gives null, and string concatenation in the callers then
        /// adds nothing between the quotes.
        /// </summary>
        static string fktSqlText(object value)
        {
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Builds the full batch: temp table setup, a derived table named data made of one or more
        /// union parts, an order by, then temp table cleanup. addAufGwWhere adds the AufGw_ID
        /// placeholder filter to every #tmpHob branch and, when no Data_ID is given, to the final
        /// select. param picks an optional filter through DataIdTyp (MNGBR, MNG, PTK, BGB, TBER)
        /// and Data_ID, and dataSwitch only matters for BGB.
        /// </summary>
        static public string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param=null)
        {
            // These stay null when param is null, so no type-specific columns, joins or where
            // clauses are added and only the AufGw filter can restrict the rows.
            object Data_ID=null;
            string dataIdTyp=null;
            string dataSwitch=null;
            if (param!= null)
            {
                Data_ID= param.Data_ID;
                dataIdTyp= param.DataIdTyp;
                dataSwitch=param.dataSwitch;
            }

            // The time condition is built on tblMngel.Zeitwert from the same param, even when
            // param is null. It is appended only in the TBER branch, and only when it is not an
            // empty string.
            string timedata =renviNo.fktGetDateTimeBetweenSelect(param,"tblMngel.Zeitwert","");
            string sCmd = "";
            // The table definition is rebuilt on every call, and its Col rows decide which
            // tblMngel columns appear, in which order, at the start of every union part.
            DataSet dsTableDef = fktGetTableDef();
            
            // If the definition has no Col table, the list stays as the single entry *, and
            // colList becomes "Select tblMngel.*, ".
            List<string> colNames= new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                colNames= new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string cname=dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate column names are kept once, in the order they were first seen, so
                    // a repeated Col row cannot add a repeated select column.
                    if (!colNames.Contains(cname))
                        colNames.Add(cname);
                }
            }
            // colList ends in a comma and a space because the computed columns follow it. For
            // ID_Mngel and Beric_ID it reads "Select tblMngel.ID_Mngel, tblMngel.Beric_ID, ".
            string colList="Select tblMngel."+ string.Join(", tblMngel."  ,colNames)+", ";
            
            // Leftover temp tables from an earlier run on the same session are dropped first.
            // #tmpGW then gets every tblBimGwerk row with its Bezeichnung when tblBGwrkAufGw has
            // no row for the AufGw parameter. Otherwise it gets only the linked rows, with
            // Uebersetzung stored as Bezeichnung. The parameter is used here whatever
            // addAufGwWhere says, so the caller must always bind it. Later joins alias #tmpGW as
            // tblBimGwerk, so the select list's tblBimGwerk columns read this temp table.
            sCmd = "IF OBJECT_ID(N'tempdb..#tmpGW', N'U') IS NOT NULL drop table #tmpGW; " +
                " IF OBJECT_ID(N'tempdb..#tmpHob', N'U') IS NOT NULL drop table #tmpHob; "
                 +
                " create table #tmpGW (ID_BGwrk int ,Bezeichnung varchar(500)) " +
                " if ((select top 1 BGwrk_ID from tblBGwrkAufGw where AufGw_ID = " + eeAufGwPlaceholder + " ) is null) " +
                " insert into #tmpGW (ID_BGwrk,Bezeichnung) select ID_BGwrk ,Bezeichnung from tblBimGwerk ; " +
                " else " +
                " insert into #tmpGW (ID_BGwrk,Bezeichnung) " +
                " select ID_BGwrk ,Uebersetzung from tblBimGwerk " +
                " join tblBGwrkAufGw on ID_BGwrk = BGwrk_ID " +
                " where AufGw_ID = " + eeAufGwPlaceholder + "; ";

            // #tmpHob holds one row per tblMngel row and place path, built from four union
            // branches tagged by unionTyp '1' to '4'. Every branch must list the same 25 columns
            // in the same order for UNION to work. Branch 1 covers rows with neither HRaum_ID nor
            // HFlch_ID and leaves every place column null. A row that matches more than one
            // branch, such as a room reachable both through tblHobNutzE and through
            // tblHobEtageRaume, appears once per branch, and each of these rows repeats in the
            // final result.
            sCmd += "select distinct * into #tmpHob " + 
                " from ( " + 
                " select ID_Mngel, " + 
                " null ID_HRaum, null Raum, null RaumCodeText, null RaumBarcode, " + 
                " null ID_HNutz, null Nutzungseinheit, null NutzungseinheitCodetext, null NutzungseinheitBarcode, " + 
                " null ID_HEtag, null Etage, null EtageCodetext, null EtageBarcode, " + 
                " null ID_HFlch, null Fläche, null FlächeCodetext, null FlächeBarcode, " + 
                " null ID_HBaAb, null Bauabschnitt, null BauabschnittCodetext, " + 
                " null ID_Hbaut, null Haus, null HausCodetext, null HausBarcode,null HausBez "+ 
                " ,'1' unionTyp "+ 
                " from tblMngel " + 
                " where "+ 
                " tblMngel.HFlch_ID is null and tblMngel.HRaum_ID is null ";
            // Each branch carries its own copy of the AufGw filter, because the filter cannot be
            // applied to the union as a whole.
            if (addAufGwWhere)
                sCmd += " and tblMngel.AufGw_ID = " + eeAufGwPlaceholder + " ";
            
                // Branch 2 reaches the Etage through tblHobNutzE. Labels are built as Nr, a hyphen
                // and Bez, so Nr 12 with Bez Flur gives 12-Flur. These are inner joins, so a room
                // without a complete chain up to tblHobBaute has no row in this branch.
                sCmd +=" union " + 
                " select ID_Mngel, " + 
                " tblHobRaume.ID_HRaum, CONVERT(varchar(5),tblHobRaume.Nr) + '-' + tblHobRaume.Bez Raum, tblHobRaume.Codetext RaumCodeText, tblHobRaume.Barcode RaumBarcode, " + 
                " tblHobNutzE.ID_HNutz, CONVERT(varchar(5),tblHobNutzE.Nr) + '-' + tblHobNutzE.Bez Nutzungseinheit, tblHobNutzE.Codetext NutzungseinheitCodetext, tblHobNutzE.Barcode NutzungseinheitBarcode, " + 
                " tblHobEtage.ID_HEtag, tblHobEtage.Nr Etage, tblHobEtage.Codetext EtageCodetext, tblHobEtage.Barcode EtageBarcode, " + 
                " null ID_HFlch, null Fläche, null FlächeCodetext, null FlächeBarcode, " + 
                " tblHobBaAbs.ID_HBaAb , CONVERT(varchar(5),tblHobBaAbs.Nr) + '-' + tblHobBaAbs.Bez Bauabschnitt, tblHobBaAbs.Codetext BauabschnittCodetext, " +
                " tblHobBaute.ID_Hbaut , CONVERT(varchar(5),tblHobBaute.Nr) + '-' + tblHobBaute.Bez Haus, tblHobBaute.Codetext HausCodetext, tblHobBaute.Barcode HausBarcode,tblHobBaute.Bez HausBez "+ 
                " ,'2' unionTyp "+ 
                " from tblMngel "+ 
                " join tblHobRaume on tblHobRaume.ID_HRaum = tblMngel.HRaum_ID "+ 
                " join tblHobNutzE on tblHobNutzE.ID_HNutz = tblHobRaume.HNutz_ID "+ 
                " join tblHobEtage on tblHobEtage.ID_HEtag = tblHobNutzE.HEtag_ID "+ 
                " join tblHobBaAbs on tblHobEtage.HBaAb_ID = tblHobBaAbs.ID_HBaAb "+ 
                " join tblHobBaute on tblHobBaAbs.Hbaut_ID = tblHobBaute.ID_Hbaut " + 
                " where tblMngel.HFlch_ID is null ";
            if (addAufGwWhere)
                sCmd +=" and tblMngel.AufGw_ID = " + eeAufGwPlaceholder + " ";
            
                // Branch 3 links the room straight to its Etage through tblHobEtageRaume and
                // leaves the tblHobNutzE columns null. Rows without HRaum_ID drop out at the first
                // join.
                sCmd +=" union "+ 
                " select ID_Mngel, " + 
                " tblHobRaume.ID_HRaum, CONVERT(varchar(5),tblHobRaume.Nr) + '-' + tblHobRaume.Bez Raum, tblHobRaume.Codetext RaumCodeText, tblHobRaume.Barcode RaumBarcode, " + 
                " null ID_HNutz, null Nutzungseinheit, null NutzungseinheitCodetext, null NutzungseinheitBarcode, " + 
                " tblHobEtage.ID_HEtag, tblHobEtage.Nr Etage, tblHobEtage.Codetext EtageCodetext, tblHobEtage.Barcode EtageBarcode, " + 
                " null ID_HFlch, null Fläche, null FlächeCodetext, null FlächeBarcode, " + 
                " tblHobBaAbs.ID_HBaAb , CONVERT(varchar(5),tblHobBaAbs.Nr) + '-' + tblHobBaAbs.Bez Bauabschnitt, tblHobBaAbs.Codetext BauabschnittCodetext, " +
                " tblHobBaute.ID_Hbaut , CONVERT(varchar(5),tblHobBaute.Nr) + '-' + tblHobBaute.Bez Haus, tblHobBaute.Codetext HausCodetext, tblHobBaute.Barcode HausBarcode,tblHobBaute.Bez HausBez "+ 
                " ,'3' unionTyp "+ 
                " from tblMngel "+ 
                " join tblHobRaume on tblHobRaume.ID_HRaum = tblMngel.HRaum_ID "+ 
                " join tblHobEtageRaume on tblHobEtageRaume.HRaum_ID = tblHobRaume.ID_HRaum " + 
                " join tblHobEtage on tblHobEtage.ID_HEtag = tblHobEtageRaume.HEtag_ID " + 
                " join tblHobBaAbs on tblHobEtage.HBaAb_ID = tblHobBaAbs.ID_HBaAb "+ 
                " join tblHobBaute on tblHobBaAbs.Hbaut_ID = tblHobBaute.ID_Hbaut " + 
                " where tblMngel.HFlch_ID is null ";
                if (addAufGwWhere)
                    sCmd +=" and tblMngel.AufGw_ID = " + eeAufGwPlaceholder + " ";
            
                // Branch 4 covers rows placed on a tblHobFlche entry and no room, so the Raum and
                // Nutzungseinheit columns are null and the Etage comes from the Fläche.
                sCmd +=" union "+ 
                " select ID_Mngel, " + 
                " null ID_HRaum, null Raum, null RaumCodeText, null RaumBarcode, " + 
                " null ID_HNutz, null Nutzungseinheit, null NutzungseinheitCodetext, null NutzungseinheitBarcode, " + 
                " tblHobEtage.ID_HEtag, tblHobEtage.Nr Etage, tblHobEtage.Codetext EtageCodetext, tblHobEtage.Barcode EtageBarcode, " + 
                " tblHobFlche.ID_HFlch, CONVERT(varchar(5),tblHobFlche.Nr) + '-' + tblHobFlche.Bez Fläche, tblHobFlche.Codetext FlächeCodetext, tblHobFlche.Barcode FlächeBarcode, " + 
                " tblHobBaAbs.ID_HBaAb , CONVERT(varchar(5),tblHobBaAbs.Nr) + '-' + tblHobBaAbs.Bez Bauabschnitt, tblHobBaAbs.Codetext BauabschnittCodetext, " +
                " tblHobBaute.ID_Hbaut , CONVERT(varchar(5),tblHobBaute.Nr) + '-' + tblHobBaute.Bez Haus, tblHobBaute.Codetext HausCodetext, tblHobBaute.Barcode HausBarcode, tblHobBaute.Bez HausBez "+ 
                " ,'4' unionTyp "+ 
                " from tblMngel "+ 
                " join tblHobFlche on tblHobFlche.ID_HFlch = tblMngel.HFlch_ID " + 
                " join tblHobEtage on tblHobEtage.ID_HEtag = tblHobFlche.HEtag_ID " + 
                " join tblHobBaAbs on tblHobEtage.HBaAb_ID = tblHobBaAbs.ID_HBaAb "+ 
                " join tblHobBaute on tblHobBaAbs.Hbaut_ID = tblHobBaute.ID_Hbaut " + 
                " where tblMngel.HRaum_ID is null ";
                if (addAufGwWhere)
                    sCmd +=" and tblMngel.AufGw_ID = " + eeAufGwPlaceholder + " ";
            
                // SQL Server requires an alias on a derived table, so the union is named hob
                // before select distinct copies it into #tmpHob.
                sCmd += " )hob ";

            // The outer select distinct reads the derived table data, which is built next and
            // closed after the last union part.
            sCmd += " select distinct * ";
            // For TBER with a Data_ID, every row gets a constant text column Firma_ID that holds
            // the quoted Data_ID.
            if (dataIdTyp != null && dataIdTyp == "TBER" && Data_ID != null)
            {
                sCmd += " , '" + fktSqlText(Data_ID) + "' as Firma_ID " ;
            }
            sCmd += " from ( ";
            // Each row gets MangelKennzeichen, made of Zeitwert as yyMMdd, the creator's Kürzel,
            // RaumCodeText or the word CODE, and three parts zero-padded to four digits: the BGwrk
            // ID, the category Nr and lfdNr. With ID_BGwrk 7, Nr 12 and lfdNr 345 the tail is
            // 0007_0012_0345, and MangelKennung is 0012-0345. KostenEinbehalt is FaktorEinbehalt
            // times KostenGeschaetzt rounded to two places, so 2 × 150.456 gives 300.91. STR(Nr,2)
            // with spaces replaced turns 3 into 03.
            sCmd += colList + @"
 (FORMAT(tblMngel.Zeitwert, 'yyMMdd', 'en-US' ) + '_' + tblPerso.Kürzel + '_' + case when RaumCodeText is null then 'CODE' else RaumCodeText end + '_' 
 + RIGHT(REPLICATE('0',4) + CAST( isnull(tblBimGwerk.ID_BGwrk,0) AS VARCHAR(4)),4) + '_' 
 + RIGHT(REPLICATE('0',4) + CAST(isnull(tblMngelKateg.Nr,0) AS VARCHAR(4)),4) + '_' + RIGHT(REPLICATE('0',4) + CAST(tblMngel.lfdNr AS VARCHAR(4)),4)) MangelKennzeichen, 
 (RIGHT(REPLICATE('0',4) + CAST(isnull(tblMngelKateg.Nr,0) AS VARCHAR(4)),4) + '-' + RIGHT(REPLICATE('0',4) + CAST(tblMngel.lfdNr AS VARCHAR(4)),4) ) MangelKennung,
 CONVERT(numeric(15,2), ROUND(tblMngel.FaktorEinbehalt*tblMngel.KostenGeschaetzt,2)) KostenEinbehalt, 
 tblFirma.ID_Firma, tblFirma.Name Firma,tblFirma.FirmaKuerzel FirmaKuerzel, 
 tblPerso.ID_Perso,tblPerso.Name, tblPerso.Vorname, tblPerso.Name + ', ' + tblPerso.Vorname Ersteller, 
 f2.ID_Firma ID_Firma_Zuständig, f2.Name FirmaZuständig,f2.FirmaKuerzel FirmaZuständigKuerzel, 
 tblBimGwerk.ID_BGwrk, tblBimGwerk.Bezeichnung Gewerk, 
 tblMngelKateg.ID_MglKa, REPLACE(STR(tblMngelKateg.Nr,2), ' ', '0') + '-' + tblMngelKateg.Bez Kategorie, 
 tblMngelPrior.ID_MglPr, REPLACE(STR(tblMngelPrior.Nr,2), ' ', '0') + '-' + tblMngelPrior.Bez Priorität, 
 tblMngelTypen.Typ, tblMngelTypen.Kuerzel as TypKuerzel, tblMngelKateg.Nr as Kateg, tblMngelKateg.Bez as KategBez, tblMngelPrior.Nr as Prio, tblMngelPrior.Bez as PrioBez, 
 ID_HRaum, Raum, RaumCodeText, RaumBarcode, 
 ID_HNutz, Nutzungseinheit, NutzungseinheitCodetext, NutzungseinheitBarcode, 
 ID_HEtag, Etage, EtageCodetext, EtageBarcode, 
 ID_HFlch, Fläche, FlächeCodetext, FlächeBarcode, 
 ID_HBaAb, Bauabschnitt, BauabschnittCodetext, 
 ID_Hbaut, Haus, HausCodetext, HausBarcode, HausBez, 
 tblWebStatu.ID_WeSta ID_WeSta_Abarbeitung, CONVERT(varchar(5),tblWebStatu.Nr) + '-' + tblWebStatu.Text AbarbeitungStatus, 
 tblWebStatu.Nr as AbarbeitungStatusNr, tblWebStatu.Text as AbarbeitungStatusText, 
 ws.ID_WeSta, CONVERT(varchar(5),ws.Nr) + '-' + ws.Text Mangeltatus, 
 ws.Nr as MangelStatusNr, 
 ws.Text as MangelStatusText, 
 (select Top 1 FORMAT( tblTrminHstry.ZeitwertSoll, 'dd.MM.yyyy') "+ 
 " from tblTrminHstry "+
 " left outer join tblTrmin on ID_Trmin = tblTrminHstry.Trmin_ID "+
 " where tblMngel.ID_Mngel = tblTrmin.Mngel_ID and tblTrminHstry.aktuell = 1 order by tblTrminHstry.DatumErstellung desc) as terminTermin, "+
 " (SELECT stuff((SELECT ',' + cast(tblFirma.FirmaKuerzel as varchar(max)) "+ 
 " FROM tblMngelVerant "+ 
 " join tblFirma on ID_Firma = tblMngelVerant.Firma_ID and tblMngelVerant.Mngel_ID = tblMngel.ID_Mngel "+ 
 " where tblMngelVerant.Perso_ID is null FOR XML PATH('') ), 1, 1, '')) as verantFirma,   "+ 
 " (SELECT stuff((SELECT ',' + cast(tblPerso.Kürzel+'('+tblFirma.FirmaKuerzel+')' as varchar(max)) "+ 
 " FROM tblMngelVerant "+ 
 " join tblPerso on ID_Perso = tblMngelVerant.Perso_ID and tblMngelVerant.Mngel_ID = tblMngel.ID_Mngel "+ 
 " join tblFirma on ID_Firma = tblPerso.Firma_ID "+ 
 " FOR XML PATH('') ), 1, 1, '')) as verantPerson, "+ 
 " DATEADD(day, Frist, Zeitwert) AS zuErledigenBis, tblBeric.Bezeichnung as BasBeric, "+ 
   @" tblMngelMeta.Meta00, tblMngelMeta.Meta01, tblMngelMeta.Meta02, tblMngelMeta.Meta03, 
 tblMngelMeta.Meta04, tblMngelMeta.Meta05, tblMngelMeta.Meta06, tblMngelMeta.Meta07, 
 tblMngelMeta.Meta08, tblMngelMeta.Meta09, tblMngelMeta.Meta10, tblMngelMeta.Meta11, 
 tblMngelMeta.Meta12, tblMngelMeta.Meta13, tblMngelMeta.Meta14, tblMngelMeta.Meta15, 
 tblMngelMeta.Meta16, tblMngelMeta.Meta17, tblMngelMeta.Meta18, tblMngelMeta.Meta19 "+ 
 @" ,CAST(tblMngel.Laenge as varchar)+'/'+CAST(tblMngel.Breite as varchar)+'/'+CAST(tblMngel.Hoehe as varchar)+'/'+CAST(tblMngel.Tiefe as varchar) as lbht
,CAST(tblMngel.Breite as varchar)+'/'+CAST(tblMngel.Hoehe as varchar)+'/'+CAST(tblMngel.Laenge as varchar)+'/'+CAST(tblMngel.Tiefe as varchar) as BHDA
,unionTyp ";

            // PTK rows carry five extra columns. In this part ProUpID and ptkSort come from
            // tblProUp and ProLiID is null; the second PTK part fills them the other way round, so
            // both parts keep the same column count. BGB adds only Beghg_ID.
            if (dataIdTyp == "PTK")
            {
                sCmd += @" , tblProUp.ID_ProUp as ProUpID, null as ProLiID
         , tblProUp.ProHp_ID as ProHpID, tblProHp.Proto_ID as ProtoID, 
         tblProUp.Nummer as ptkSort ";
            }
            else if (dataIdTyp == "BGB")
            {
                sCmd += " , tblBeghgMngel.Beghg_ID ";
            }
            // The first union part selects from tblMngel, joined to the type-specific tables and
            // then to the shared lookups.
            sCmd += @" from tblMngel ";
            // The inner join keeps only tblMngel rows that have a tblProUp entry. Rows reached
            // through tblProLi come from the second PTK part.
            if (dataIdTyp == "PTK")
            {
                sCmd += @" join tblProUp on ID_Mngel = tblProUp.Mngel_ID
 join tblProHp on ID_ProHp = tblProUp.ProHp_ID ";
            }
            else if (dataIdTyp == "BGB")
            {
                // BGB joins tblBeghgMngel as an inner join, so only linked rows appear. The
                // dataSwitch value ALL turns it into a left join, which also keeps tblMngel rows
                // with no link, and their Beghg_ID is null.
                string jointype = " join";
                if (dataSwitch != null)
                {
                    if (dataSwitch == "ALL")
                        jointype =" left join";
                }
                sCmd += jointype +" tblBeghgMngel on ID_Mngel = tblBeghgMngel.Mngel_ID ";
            }
            
            // The inner joins on tblPerso, on tblFirma (the creator's firm) and on #tmpHob drop
            // every tblMngel row without a creator, without a firm or without a place row. f2 is
            // the firm in Firma_ID_Bearb. tblWebStatu is resolved from WeSta_ID_Abarbeitung, and
            // ws from WeSta_ID.
            sCmd += @" left join tblBericDaten on tblBericDaten.Beric_ID = tblMngel.Beric_ID 
 left join tblBeric on ID_Beric = tblMngel.Beric_ID 
 left join tblMngelMeta on tblMngelMeta.Mngel_ID = tblMngel.ID_Mngel 
 left join #tmpGW tblBimGwerk on tblBimGwerk.ID_BGwrk = tblMngel.BGwrk_ID 
 join tblPerso on tblPerso.ID_Perso = tblMngel.Perso_ID 
 join tblFirma on tblFirma.ID_Firma = tblPerso.Firma_ID 
 left join tblFirma f2 on f2.ID_Firma = tblMngel.Firma_ID_Bearb 
 left join tblMngelKateg on tblMngelKateg.ID_MglKa = tblMngel.MglKa_ID 
 left join tblMngelTypen on tblMngelTypen.ID_MglTy = tblMngel.MglTy_ID 
 left join tblMngelPrior on tblMngelPrior.ID_MglPr = tblMngel.MglPr_ID " +

                " join #tmpHob on tblMngel.ID_Mngel = #tmpHob.ID_Mngel " +
                " left join tblWebStatu on tblWebStatu.ID_WeSta = tblMngel.WeSta_ID_Abarbeitung " +
                " left join tblWebStatu ws on ws.ID_WeSta = WeSta_ID ";

            // With a Data_ID, the where clause depends on the type alone and leaves out the AufGw
            // filter. A type not handled below adds no where clause at all.
            if (Data_ID != null)
            {
                // MNGBR returns the rows whose own Beric_ID equals Data_ID, combined by union with
                // the rows linked to that Beric through tblBericMngel.
                if (dataIdTyp == "MNGBR")
                {
                    sCmd += " where tblMngel.Beric_ID = '" + fktSqlText(Data_ID) + "' ";

                    sCmd += " union ";
                    // In the second part the Beric_ID column is taken from tblBericMngel, so the
                    // linked Beric ID is shown. For example, "tblMngel.Beric_ID, " becomes
                    // "tblBericMngel.Beric_ID, ". No PTK or BGB columns were added for MNGBR, so
                    // both parts have the same width.
                    sCmd += colList.Replace("tblMngel.Beric_ID", "tblBericMngel.Beric_ID");
                    // This repeats the computed column list of the first part, which UNION needs
                    // in the same order and count. If one copy changes, the copies in the MNGBR
                    // and PTK parts must change the same way.
                    sCmd += @" (FORMAT(tblMngel.Zeitwert, 'yyMMdd', 'en-US' ) + '_' + tblPerso.Kürzel + '_' + case when RaumCodeText is null then 'CODE' else RaumCodeText end + '_' 
 + RIGHT(REPLICATE('0',4) + CAST( isnull(tblBimGwerk.ID_BGwrk,0) AS VARCHAR(4)),4) + '_' 
 + RIGHT(REPLICATE('0',4) + CAST(isnull(tblMngelKateg.Nr,0) AS VARCHAR(4)),4) + '_' + RIGHT(REPLICATE('0',4) + CAST(tblMngel.lfdNr AS VARCHAR(4)),4)) MangelKennzeichen, 
 (RIGHT(REPLICATE('0',4) + CAST(isnull(tblMngelKateg.Nr,0) AS VARCHAR(4)),4) + '-' + RIGHT(REPLICATE('0',4) + CAST(tblMngel.lfdNr AS VARCHAR(4)),4) ) MangelKennung,
 CONVERT(numeric(15,2), ROUND(tblMngel.FaktorEinbehalt*tblMngel.KostenGeschaetzt,2)) KostenEinbehalt, 
 tblFirma.ID_Firma, tblFirma.Name Firma,tblFirma.FirmaKuerzel FirmaKuerzel, 
 tblPerso.ID_Perso,tblPerso.Name, tblPerso.Vorname, tblPerso.Name + ', ' + tblPerso.Vorname Ersteller, 
 f2.ID_Firma ID_Firma_Zuständig, f2.Name FirmaZuständig,f2.FirmaKuerzel FirmaZuständigKuerzel, 
 tblBimGwerk.ID_BGwrk, tblBimGwerk.Bezeichnung Gewerk, 
 tblMngelKateg.ID_MglKa, REPLACE(STR(tblMngelKateg.Nr,2), ' ', '0') + '-' + tblMngelKateg.Bez Kategorie, 
 tblMngelPrior.ID_MglPr, REPLACE(STR(tblMngelPrior.Nr,2), ' ', '0') + '-' + tblMngelPrior.Bez Priorität, 
 tblMngelTypen.Typ, tblMngelTypen.Kuerzel as TypKuerzel, tblMngelKateg.Nr as Kateg, tblMngelKateg.Bez as KategBez, tblMngelPrior.Nr as Prio, tblMngelPrior.Bez as PrioBez, 
 ID_HRaum, Raum, RaumCodeText, RaumBarcode, 
 ID_HNutz, Nutzungseinheit, NutzungseinheitCodetext, NutzungseinheitBarcode, 
 ID_HEtag, Etage, EtageCodetext, EtageBarcode, 
 ID_HFlch, Fläche, FlächeCodetext, FlächeBarcode, 
 ID_HBaAb, Bauabschnitt, BauabschnittCodetext, 
 ID_Hbaut, Haus, HausCodetext, HausBarcode, HausBez, 
 tblWebStatu.ID_WeSta ID_WeSta_Abarbeitung, CONVERT(varchar(5),tblWebStatu.Nr) + '-' + tblWebStatu.Text AbarbeitungStatus, 
 tblWebStatu.Nr as AbarbeitungStatusNr, tblWebStatu.Text as AbarbeitungStatusText, 
 ws.ID_WeSta, CONVERT(varchar(5),ws.Nr) + '-' + ws.Text Mangeltatus, 
 ws.Nr as MangelStatusNr, 
 ws.Text as MangelStatusText, 
 (select Top 1 FORMAT( tblTrminHstry.ZeitwertSoll, 'dd.MM.yyyy') "+ 
 " from tblTrminHstry "+
 " left outer join tblTrmin on ID_Trmin = tblTrminHstry.Trmin_ID "+
 " where tblMngel.ID_Mngel = tblTrmin.Mngel_ID and tblTrminHstry.aktuell = 1 order by tblTrminHstry.DatumErstellung desc) as terminTermin, "+
 " (SELECT stuff((SELECT ',' + cast(tblFirma.FirmaKuerzel as varchar(max)) "+ 
 " FROM tblMngelVerant "+ 
 " join tblFirma on ID_Firma = tblMngelVerant.Firma_ID and tblMngelVerant.Mngel_ID = tblMngel.ID_Mngel "+ 
 " where tblMngelVerant.Perso_ID is null FOR XML PATH('') ), 1, 1, '')) as verantFirma,   "+ 
 " (SELECT stuff((SELECT ',' + cast(tblPerso.Kürzel+'('+tblFirma.FirmaKuerzel+')' as varchar(max)) "+ 
 " FROM tblMngelVerant "+ 
 " join tblPerso on ID_Perso = tblMngelVerant.Perso_ID and tblMngelVerant.Mngel_ID = tblMngel.ID_Mngel "+ 
 " join tblFirma on ID_Firma = tblPerso.Firma_ID "+ 
 " FOR XML PATH('') ), 1, 1, '')) as verantPerson, "+ 
 " DATEADD(day, Frist, Zeitwert) AS zuErledigenBis, tblBeric.Bezeichnung as BasBeric, "+ 
 @" tblMngelMeta.Meta00, tblMngelMeta.Meta01, tblMngelMeta.Meta02, tblMngelMeta.Meta03, 
 tblMngelMeta.Meta04, tblMngelMeta.Meta05, tblMngelMeta.Meta06, tblMngelMeta.Meta07, 
 tblMngelMeta.Meta08, tblMngelMeta.Meta09, tblMngelMeta.Meta10, tblMngelMeta.Meta11, 
 tblMngelMeta.Meta12, tblMngelMeta.Meta13, tblMngelMeta.Meta14, tblMngelMeta.Meta15, 
 tblMngelMeta.Meta16, tblMngelMeta.Meta17, tblMngelMeta.Meta18, tblMngelMeta.Meta19 "+ 
@" ,CAST(tblMngel.Laenge as varchar)+'/'+CAST(tblMngel.Breite as varchar)+'/'+CAST(tblMngel.Hoehe as varchar)+'/'+CAST(tblMngel.Tiefe as varchar) as lbht
,CAST(tblMngel.Breite as varchar)+'/'+CAST(tblMngel.Hoehe as varchar)+'/'+CAST(tblMngel.Laenge as varchar)+'/'+CAST(tblMngel.Tiefe as varchar) as BHDA
,unionTyp ";
                    // The second part's tblBericDaten and tblBeric joins key off
                    // tblBericMngel.Beric_ID, so BasBeric names the linked Beric rather than the
                    // row's own.
                    sCmd += " from tblMngel ";
                    sCmd +="join tblBericMngel on ID_Mngel = Mngel_ID " +
                " left join tblBericDaten on tblBericDaten.Beric_ID = tblBericMngel.Beric_ID " +
                " left join tblBeric on ID_Beric = tblBericMngel.Beric_ID " +
                " left join tblMngelMeta on tblMngelMeta.Mngel_ID = tblMngel.ID_Mngel " +
                " left join #tmpGW tblBimGwerk on tblBimGwerk.ID_BGwrk = tblMngel.BGwrk_ID " +
                " join tblPerso on tblPerso.ID_Perso = tblMngel.Perso_ID " +
                " join tblFirma on tblFirma.ID_Firma = tblPerso.Firma_ID " +
                " left join tblFirma f2 on f2.ID_Firma = tblMngel.Firma_ID_Bearb " +
                " left join tblMngelKateg on tblMngelKateg.ID_MglKa = tblMngel.MglKa_ID " +
                " left join tblMngelTypen on tblMngelTypen.ID_MglTy = tblMngel.MglTy_ID " +
                " left join tblMngelPrior on tblMngelPrior.ID_MglPr = tblMngel.MglPr_ID " +

                " join #tmpHob on tblMngel.ID_Mngel = #tmpHob.ID_Mngel " +
                " left join tblWebStatu on tblWebStatu.ID_WeSta = tblMngel.WeSta_ID_Abarbeitung " +
                " left join tblWebStatu ws on ws.ID_WeSta = WeSta_ID ";

                    // The where clause filters on the link table's Beric_ID, and UNION removes
                    // rows that both parts return alike.
                    sCmd += " where tblBericMngel.Beric_ID = '"+ fktSqlText(Data_ID) + "' ";
               }
                else if (dataIdTyp == "MNG") {
                    // For MNG, a pipe-separated Data_ID becomes an IN list, so a|b gives in
                    // ('a','b'). Quotes are doubled before the pipes are replaced, so the quotes
                    // added for the list are not doubled.
                    if(Data_ID.ToString().Contains("|"))
                    {
                        sCmd += " where tblMngel.ID_Mngel in ('" + fktSqlText(Data_ID).Replace("|", "','") + "') ";
                    }else
                        sCmd += " where tblMngel.ID_Mngel = '" + fktSqlText(Data_ID) + "' "; 
                }
                else if (dataIdTyp == "PTK")
                    sCmd += " where tblProHp.Proto_ID = '" + fktSqlText(Data_ID) + "' ";
                else if (dataIdTyp == "BGB")
                {
                    sCmd += " where tblBeghgMngel.Beghg_ID = '" + fktSqlText(Data_ID) + "' ";
                }
                else if (dataIdTyp == "TBER")
                {
                    // TBER keeps rows where either the responsible firm f2 or the creator's firm
                    // equals Data_ID, and then adds the time condition on Zeitwert when one was
                    // built.
                    sCmd += " where (f2.ID_Firma = '"+fktSqlText(Data_ID)+"' or tblFirma.ID_Firma = '"+fktSqlText(Data_ID)+"')";
                    if (timedata != "")
                        sCmd += " and "+timedata;
                }
            }
            else
            {
                // Without a Data_ID, the final select is limited to the AufGw parameter only when
                // addAufGwWhere is true; otherwise every row that passed the #tmpHob step is
                // returned.
                if (addAufGwWhere)
                {
                    string strWhereAuftr = " where tblMngel.AufGw_ID = " + eeAufGwPlaceholder + "";
                    sCmd += strWhereAuftr;
                }
            }

            // PTK adds a second part for tblMngel rows reached through tblProLi. Here ProUpID is
            // null, ProLiID is set and ptkSort comes from tblProLi.Nummer. These last five columns
            // must match the first part's PTK columns in order.
            if (dataIdTyp == "PTK")
            {
                sCmd += @" union ";
                sCmd += colList;
                sCmd +=@" (FORMAT(tblMngel.Zeitwert, 'yyMMdd', 'en-US' ) + '_' + tblPerso.Kürzel + '_' + case when RaumCodeText is null then 'CODE' else RaumCodeText end + '_' 
 + RIGHT(REPLICATE('0',4) + CAST( isnull(tblBimGwerk.ID_BGwrk,0) AS VARCHAR(4)),4) + '_' 
 + RIGHT(REPLICATE('0',4) + CAST(isnull(tblMngelKateg.Nr,0) AS VARCHAR(4)),4) + '_' + RIGHT(REPLICATE('0',4) + CAST(tblMngel.lfdNr AS VARCHAR(4)),4)) MangelKennzeichen, 
 (RIGHT(REPLICATE('0',4) + CAST(isnull(tblMngelKateg.Nr,0) AS VARCHAR(4)),4) + '-' + RIGHT(REPLICATE('0',4) + CAST(tblMngel.lfdNr AS VARCHAR(4)),4) ) MangelKennung,
 CONVERT(numeric(15,2), ROUND(tblMngel.FaktorEinbehalt*tblMngel.KostenGeschaetzt,2)) KostenEinbehalt, 
 tblFirma.ID_Firma, tblFirma.Name Firma,tblFirma.FirmaKuerzel FirmaKuerzel, 
 tblPerso.ID_Perso,tblPerso.Name, tblPerso.Vorname, tblPerso.Name + ', ' + tblPerso.Vorname Ersteller, 
 f2.ID_Firma ID_Firma_Zuständig, f2.Name FirmaZuständig,f2.FirmaKuerzel FirmaZuständigKuerzel, 
 tblBimGwerk.ID_BGwrk, tblBimGwerk.Bezeichnung Gewerk, 
 tblMngelKateg.ID_MglKa, REPLACE(STR(tblMngelKateg.Nr,2), ' ', '0') + '-' + tblMngelKateg.Bez Kategorie, 
 tblMngelPrior.ID_MglPr, REPLACE(STR(tblMngelPrior.Nr,2), ' ', '0') + '-' + tblMngelPrior.Bez Priorität, 
 tblMngelTypen.Typ, tblMngelTypen.Kuerzel as TypKuerzel, tblMngelKateg.Nr as Kateg, tblMngelKateg.Bez as KategBez, tblMngelPrior.Nr as Prio, tblMngelPrior.Bez as PrioBez, 
 ID_HRaum, Raum, RaumCodeText, RaumBarcode, 
 ID_HNutz, Nutzungseinheit, NutzungseinheitCodetext, NutzungseinheitBarcode, 
 ID_HEtag, Etage, EtageCodetext, EtageBarcode, 
 ID_HFlch, Fläche, FlächeCodetext, FlächeBarcode, 
 ID_HBaAb, Bauabschnitt, BauabschnittCodetext, 
 ID_Hbaut, Haus, HausCodetext, HausBarcode, HausBez, 
 tblWebStatu.ID_WeSta ID_WeSta_Abarbeitung, CONVERT(varchar(5),tblWebStatu.Nr) + '-' + tblWebStatu.Text AbarbeitungStatus, 
 tblWebStatu.Nr as AbarbeitungStatusNr, tblWebStatu.Text as AbarbeitungStatusText, 
 ws.ID_WeSta, CONVERT(varchar(5),ws.Nr) + '-' + ws.Text Mangeltatus, 
 ws.Nr as MangelStatusNr, 
 ws.Text as MangelStatusText,";
                 // terminTermin is the ZeitwertSoll, formatted as dd.MM.yyyy, of the newest
                 // current (aktuell = 1) history entry of any tblTrmin row that points at this
                 // row, or null when there is none. verantFirma joins the FirmaKuerzel values of
                 // firm-only tblMngelVerant entries with commas. FOR XML PATH builds ",AB,CD" and
                 // STUFF removes the leading comma, giving "AB,CD". verantPerson lists people the
                 // same way as Kürzel(FirmaKuerzel).
                 sCmd += " (select Top 1 FORMAT( tblTrminHstry.ZeitwertSoll, 'dd.MM.yyyy') "+ 
 " from tblTrminHstry "+
 " left outer join tblTrmin on ID_Trmin = tblTrminHstry.Trmin_ID "+
 " where tblMngel.ID_Mngel = tblTrmin.Mngel_ID and tblTrminHstry.aktuell = 1 order by tblTrminHstry.DatumErstellung desc) as terminTermin, "+
 " (SELECT stuff((SELECT ',' + cast(tblFirma.FirmaKuerzel as varchar(max)) "+ 
 " FROM tblMngelVerant "+ 
 " join tblFirma on ID_Firma = tblMngelVerant.Firma_ID and tblMngelVerant.Mngel_ID = tblMngel.ID_Mngel "+ 
 " where tblMngelVerant.Perso_ID is null FOR XML PATH('') ), 1, 1, '')) as verantFirma,   "+ 
 " (SELECT stuff((SELECT ',' + cast(tblPerso.Kürzel+'('+tblFirma.FirmaKuerzel+')' as varchar(max)) "+ 
 " FROM tblMngelVerant "+ 
 " join tblPerso on ID_Perso = tblMngelVerant.Perso_ID and tblMngelVerant.Mngel_ID = tblMngel.ID_Mngel "+ 
 " join tblFirma on ID_Firma = tblPerso.Firma_ID "+ 
 " FOR XML PATH('') ), 1, 1, '')) as verantPerson, "+ 
 " DATEADD(day, Frist, Zeitwert) AS zuErledigenBis, tblBeric.Bezeichnung as BasBeric, "+ 
   @" tblMngelMeta.Meta00, tblMngelMeta.Meta01, tblMngelMeta.Meta02, tblMngelMeta.Meta03, 
 tblMngelMeta.Meta04, tblMngelMeta.Meta05, tblMngelMeta.Meta06, tblMngelMeta.Meta07, 
 tblMngelMeta.Meta08, tblMngelMeta.Meta09, tblMngelMeta.Meta10, tblMngelMeta.Meta11, 
 tblMngelMeta.Meta12, tblMngelMeta.Meta13, tblMngelMeta.Meta14, tblMngelMeta.Meta15, 
 tblMngelMeta.Meta16, tblMngelMeta.Meta17, tblMngelMeta.Meta18, tblMngelMeta.Meta19 "+ 
 @" ,CAST(tblMngel.Laenge as varchar)+'/'+CAST(tblMngel.Breite as varchar)+'/'+CAST(tblMngel.Hoehe as varchar)+'/'+CAST(tblMngel.Tiefe as varchar) as lbht
,CAST(tblMngel.Breite as varchar)+'/'+CAST(tblMngel.Hoehe as varchar)+'/'+CAST(tblMngel.Laenge as varchar)+'/'+CAST(tblMngel.Tiefe as varchar) as BHDA
,unionTyp 
 , null as ProUpID, tblProLi.ID_ProLi as ProLiID
         , tblProUp.ProHp_ID as ProHpID, tblProHp.Proto_ID as ProtoID, 
         tblProLi.Nummer as ptkSort ";
                // The joins match the first part's joins, except that tblMngel reaches tblProHp
                // through tblProLi and then tblProUp.
                sCmd += @" from tblMngel 
 join tblProLi on ID_Mngel = tblProLi.Mngel_ID join tblProUp on ID_ProUp = tblProLi.ProUp_ID  join tblProHp on ID_ProHp = tblProUp.ProHp_ID
 left join tblBericDaten on tblBericDaten.Beric_ID = tblMngel.Beric_ID 
 left join tblBeric on ID_Beric = tblMngel.Beric_ID 
 left join tblMngelMeta on tblMngelMeta.Mngel_ID = tblMngel.ID_Mngel 
 left join #tmpGW tblBimGwerk on tblBimGwerk.ID_BGwrk = tblMngel.BGwrk_ID 
 join tblPerso on tblPerso.ID_Perso = tblMngel.Perso_ID 
 join tblFirma on tblFirma.ID_Firma = tblPerso.Firma_ID 
 left join tblFirma f2 on f2.ID_Firma = tblMngel.Firma_ID_Bearb 
 left join tblMngelKateg on tblMngelKateg.ID_MglKa = tblMngel.MglKa_ID 
 left join tblMngelTypen on tblMngelTypen.ID_MglTy = tblMngel.MglTy_ID 
 left join tblMngelPrior on tblMngelPrior.ID_MglPr = tblMngel.MglPr_ID  join #tmpHob on tblMngel.ID_Mngel = #tmpHob.ID_Mngel 
 left join tblWebStatu on tblWebStatu.ID_WeSta = tblMngel.WeSta_ID_Abarbeitung 
 left join tblWebStatu ws on ws.ID_WeSta = WeSta_ID ";
                 // This part filters on the same Proto_ID as the first. Its AufGw filter writes
                 // @AufGwID as literal text, so a change to eeAufGwPlaceholder does not reach this
                 // line.
                 if (Data_ID != null)
                    sCmd += " where tblProHp.Proto_ID = '" + fktSqlText(Data_ID) + "' ";
                 else if(addAufGwWhere)
                    sCmd += " where tblMngel.AufGw_ID = @AufGwID ";
            }

            // This closes the derived table opened after select distinct, which is what lets PTK
            // sort across both of its union parts.
            sCmd += ") data ";

            // PTK results are sorted by ptkSort (the Nummer from tblProUp or tblProLi). Every
            // other case sorts by MangelNr, which reaches the data table only through the tblMngel
            // column list.
            string finalOrder = dataIdTyp == "PTK" ? " order by ptkSort " : "order by MangelNr ";
            sCmd += finalOrder;

            // The temp tables are dropped at the end of the batch, after the select has returned
            // its rows, so the session can run the batch again.
            sCmd += "IF OBJECT_ID(N'tempdb..#tmpGW', N'U') IS NOT NULL drop table #tmpGW; " +
                " IF OBJECT_ID(N'tempdb..#tmpHob', N'U') IS NOT NULL drop table #tmpHob; ";

            return sCmd;
        }

        /// <summary>
        /// Ten table names, in the same order as the first ten Ref rows of fktGetTableDef.
        /// tblWebStatu, tblMngelTypen, tblAdres and tblVerEi appear only in the Ref rows.
        /// </summary>
        static public List<string> eeListReferenceTables = new List<string>() { "tblPAnot", "tblMngelPrior", "tblMngelKateg", "tblAuftrGwerk", "tblFirma", "tblBeric",
          "tblBimGwerk", "tblHobFlche", "tblHobRaume", "tblPerso" };
        /// <summary>
        /// This parameter name is pasted into the generated SQL wherever the AufGw filter applies,
        /// in both query builders. Because it is a public static field, changing it changes the
        /// text of every query built afterwards.
        /// </summary>
        static public string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Both fields start as null and are not assigned anywhere in this class.
        /// </summary>
        static public string eeTableNameUserDescription=null;
        static public string eeColumnDefinition=null;
        /// <summary>
        /// Builds one select with no temp tables. Every join is a left outer join, so each tblMngel
        /// row appears at least once, limited only by the AufGw filter. Place names come from two
        /// parallel chains: one from the room and one from the Fläche.
        /// </summary>
        static public string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param=null)
        {
            string sCmd = "";
            DataSet dsTableDef = fktGetTableDef();
            
            List<string> colNames= new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                colNames= new List<string>();
                for (int i = 0; i < dsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    string cname=dsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colNames.Contains(cname))
                        colNames.Add(cname);
                }
            }
            // Unlike colList in fktGetSqlQuery, this list has no trailing comma, because the next
            // literal starts with one.
            sCmd = "Select tblMngel."+ string.Join(", tblMngel."  ,colNames) ;
            
            // Some output names differ from the main query's, for example MngelStatusNr here
            // against MangelStatusNr there, and Firma here is taken from the creator's firm. This
            // query also returns XmlDaten and has no computed key columns. Meta00 to Meta19 are
            // unqualified, so they resolve to tblMngelMeta only while no other joined table has
            // columns with those names.
            sCmd += @" ,tblBericDaten.XmlDaten, tblBeric.Bezeichnung as BasBeric, 
 tblPerso.Name, tblPerso.Vorname, tblFirma.Name as Firma, 
 tblPerso.Name + ', ' + tblPerso.Vorname Ersteller, zust.Name as FirmaZuständig, tblBimGwerk.Bezeichnung as Gewerk, 
 tblMngelKateg.Nr as Kateg, tblMngelKateg.Bez as KategBez, 
 tblMngelPrior.Nr as Prio, tblMngelPrior.Bez as PrioBez, 
 tblHobRaume.Bez as Raum, 
 tblHobNutzE.Bez as RaumWE, 
 tblHobEtage.Bez as RaumEtage, 
 tblHobBaAbs.Bez as RaumBauAbs, 
 tblHobBaute.Bez as RaumHaus,   
 tblHobFlche.Bez as Flaeche, 
 flEt.Bez as FlaecheEtage, 
 flAbs.Bez as FlaecheBauAbs, 
 flBt.Bez as FlaecheHaus, 
 ws.Nr as MngelStatusNr, 
 ws.Text as MngelStatusBez,   
 wsa.Nr as AbarbeitungStatusNr, 
 wsa.Text as AbarbeitungStatusText "+
 " ,Meta00,Meta01,Meta02,Meta03,Meta04,Meta05,Meta06,Meta07,Meta08,Meta09 " +
 " ,Meta10,Meta11,Meta12,Meta13,Meta14,Meta15,Meta16,Meta17,Meta18,Meta19 ";

            // Many join columns are unqualified. SQL Server accepts them only while exactly one
            // joined table has that name, so adding a matching column to any of these tables makes
            // the query ambiguous. tblHobEtage joins on either the tblHobNutzE Etage or the
            // tblHobEtageRaume Etage, so a room that has both, or several tblHobEtageRaume rows,
            // yields more than one row.
            sCmd += @" from tblMngel 
 left outer join tblBericDaten on tblBericDaten.Beric_ID = tblMngel.Beric_ID 
 left outer join tblBeric on ID_Beric = tblMngel.Beric_ID 
 left outer join tblPerso on tblMngel.Perso_ID = ID_Perso 
 left outer join tblFirma on ID_Firma = Firma_ID 
 left outer join tblFirma zust on zust.ID_Firma = Firma_ID_Bearb 
 left outer join tblBimGwerk on ID_BGwrk = BGwrk_ID 
 left outer join tblMngelKateg on ID_MglKa = MglKa_ID 
 left outer join tblMngelPrior on ID_MglPr = MglPr_ID 
 left outer join tblMngelMeta on ID_Mngel = Mngel_ID  

 left outer join tblHobRaume on ID_HRaum = HRaum_ID 
 left outer join tblHobNutzE on ID_HNutz = HNutz_ID 
 left outer join tblHobEtageRaume on ID_HRaum = tblHobEtageRaume.HRaum_ID
 left outer join tblHobEtage on ID_HEtag = tblHobNutzE.HEtag_ID or ID_HEtag = tblHobEtageRaume.HEtag_ID 
 left outer join tblHobBaAbs on ID_HBaAb = HBaAb_ID 
 left outer join tblHobBaute on ID_Hbaut = Hbaut_ID  

 left outer join tblHobFlche on ID_HFlch = HFlch_ID 
 left outer join tblHobEtage flEt on flEt.ID_HEtag = tblHobFlche.HEtag_ID 
 left outer join tblHobBaAbs flAbs on flAbs.ID_HBaAb = flEt.HBaAb_ID 
 left outer join tblHobBaute flBt on flBt.ID_Hbaut = flAbs.Hbaut_ID 

 left outer join tblWebStatu ws on ws.ID_WeSta = WeSta_ID 
 left outer join tblWebStatu wsa on wsa.ID_WeSta = WeSta_ID_Abarbeitung ";
            // No separator is added after the placeholder, because nothing follows it in the
            // string.
            if (addAufGwWhere)
                sCmd += " where tblMngel.AufGw_ID = " + eeAufGwPlaceholder;
            return sCmd;
        }

        /// <summary>
        /// Describes tblMngel as data: one Tab row for the table, one Col row per column with its
        /// type, length, nullability and defaults, and one Ref row per foreign key. The order of
        /// the Col rows sets the order of the tblMngel columns in both query builders.
        /// </summary>
        static public DataSet fktGetTableDef()
        {
            // The data set must already hold the tables Tab, Col and Ref, because the code indexes
            // them by name without checking.
            DataSet myDataSet = new zClassDsEmptyTableDef();

            //Tab   ID_Tables,  TableName
            DataRow drTab = myDataSet.Tables["Tab"].NewRow();
            // The Tab row is added first, and every Col and Ref row copies its ID_Tables into
            // Tables_ID to tie the rows to this table.
            drTab["TableName"] = "tblMngel";
            myDataSet.Tables["Tab"].Rows.Add(drTab);
            //Add Columns
            DataRow drRow = myDataSet.Tables["Col"].NewRow();

            //====ID_Mngel
            drRow["ColumnName"] = "ID_Mngel";
            // Flags are stored as text, and their letter case differs between columns (True, TRUE,
            // false, FALSE), so a case-sensitive comparison would give different answers for the
            // same flag.
            drRow["isPK"] = "True";
            drRow["PKname"] = "PK_tblMngel";
            drRow["ColumnType"] = "UNIQUEIDENTIFIER";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            // ColumnLength is 10 for every INT column. It is 0 for UNIQUEIDENTIFIER, DATETIME,
            // SMALLDATETIME, SMALLINT, FLOAT, BIT and for MangelBez and MangelBeschr.
            drRow["ColumnLength"] = 0;
            drRow["isNullable"] = "False";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "Beric_ID";
            drRow["ColumnType"] = "UNIQUEIDENTIFIER";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 0;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "HRaum_ID";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "HFlch_ID";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "BGwrk_ID";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            // MangelNr is the sort key for every non-PTK result of fktGetSqlQuery, so removing
            // this row from the definition breaks the order by there.
            drRow["ColumnName"] = "MangelNr";
            drRow["ColumnType"] = "VARCHAR";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 100;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "MangelBez";
            drRow["ColumnType"] = "VARCHAR";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 0;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "MangelBeschr";
            drRow["ColumnType"] = "VARCHAR";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 0;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            // Zeitwert is not nullable. It is the column used for the TBER time condition, the
            // yyMMdd start of MangelKennzeichen and the base date of zuErledigenBis.
            drRow["ColumnName"] = "Zeitwert";
            drRow["ColumnType"] = "DATETIME";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 0;
            drRow["isNullable"] = "FALSE";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "Perso_ID";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "WeSta_ID";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "TRUE";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "mangel_loc";
            drRow["ColumnType"] = "VARCHAR";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 500;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "WeSta_ID_Abarbeitung";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "Barcode";
            drRow["ColumnType"] = "VARCHAR";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 500;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "PAnot_ID";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "True"; 
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            // Frist defaults to 0, which makes zuErledigenBis, computed as Zeitwert plus Frist
            // days, equal to Zeitwert unless a Frist is set.
            drRow["ColumnName"] = "Frist";
            drRow["ColumnType"] = "SMALLINT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 0;
            drRow["isNullable"] = "False";
            drRow["DefaultValue"] = "((0))";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "FreigabeDatum";
            drRow["ColumnType"] = "SMALLDATETIME";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 0;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "MglPr_ID";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "MglKa_ID";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "AufGw_ID";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "Firma_ID_Bearb";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "KostenGeschaetzt";
            drRow["ColumnType"] = "FLOAT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 0;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "Kosten";
            drRow["ColumnType"] = "FLOAT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 0;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            // FaktorEinbehalt defaults to 2, so a KostenGeschaetzt of 100 yields a KostenEinbehalt
            // of 200.00 in the main query.
            drRow["ColumnName"] = "FaktorEinbehalt";
            drRow["ColumnType"] = "FLOAT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 0;
            drRow["isNullable"] = "FALSE";
            drRow["DefaultValue"] = "((2))";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "Freigabe";
            drRow["ColumnType"] = "BIT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 0;
            drRow["isNullable"] = "FALSE";
            drRow["DefaultValue"] = "((0))";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            // lfdNr counts up from 1 in steps of 1. The main query zero-pads it to four digits,
            // and values with more than four digits do not fit the VARCHAR(4) cast used for
            // MangelKennzeichen and MangelKennung.
            drRow["ColumnName"] = "lfdNr";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "false";
            drRow["AutoIncStart"] = 1;
            drRow["AutoInc"] = 1;
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "MglTy_ID";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "False";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "Menge";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "false";
            drRow["DefaultValue"] = "1";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            // Laenge, Breite, Hoehe and Tiefe feed the slash-joined lbht and BHDA strings of the
            // main query, and a null in any one of them makes that whole string null.
            drRow["ColumnName"] = "Laenge";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "TRUE";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "Breite";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "TRUE";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "Hoehe";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "TRUE";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "Tiefe";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "TRUE";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "Art";
            drRow["ColumnType"] = "VARCHAR";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 50;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "Abschnitt";
            drRow["ColumnType"] = "VARCHAR";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 5000;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "bearbeitet";
            drRow["ColumnType"] = "DATETIME";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 0;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "Perso_ID_Bearbeiter";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "Adres_ID";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            // rowguid is filled by SQL Server's newsequentialid() default and cannot be null.
            drRow["ColumnName"] = "rowguid";
            drRow["ColumnType"] = "UNIQUEIDENTIFIER";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 0;
            drRow["isNullable"] = "False";
            drRow["DefaultValue"] = "(newsequentialid())";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "Kennziffer";
            drRow["ColumnType"] = "VARCHAR";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 7;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);
            //====
            drRow = myDataSet.Tables["Col"].NewRow();
            drRow["ColumnName"] = "VerEi_ID";
            drRow["ColumnType"] = "INT";
            drRow["Tables_ID"] = drTab["ID_Tables"];
            drRow["ColumnLength"] = 10;
            drRow["isNullable"] = "True";
            myDataSet.Tables["Col"].Rows.Add(drRow);

            //Add refereces
            //"tblPAnot"
            DataRow dr = myDataSet.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblMngel_tblPAnot";
            dr["ColumnName"] = "PAnot_ID";
            dr["RefTableName"] = "tblPAnot";
            dr["RefColumnName"] = "ID_PAnot";
            myDataSet.Tables["Ref"].Rows.Add(dr);
            //"tblMngelPrior"
            dr = myDataSet.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblMngel_tblMngelPrior";
            dr["ColumnName"] = "MglPr_ID";
            dr["RefTableName"] = "tblMngelPrior";
            dr["RefColumnName"] = "ID_MglPr";
            myDataSet.Tables["Ref"].Rows.Add(dr);
            //"tblMngelKateg"
            dr = myDataSet.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblMngel_tblMngelKateg";
            dr["ColumnName"] = "MglKa_ID";
            dr["RefTableName"] = "tblMngelKateg";
            dr["RefColumnName"] = "ID_MglKa";
            myDataSet.Tables["Ref"].Rows.Add(dr);
            //"tblAuftrGwerk"
            dr = myDataSet.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblMngel_tblAuftrGwerk";
            dr["ColumnName"] = "AufGw_ID";
            dr["RefTableName"] = "tblAuftrGwerk";
            dr["RefColumnName"] = "ID_AufGw";
            myDataSet.Tables["Ref"].Rows.Add(dr);
            //"tblFirma"
            dr = myDataSet.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblMngel_tblFirma";
            dr["ColumnName"] = "Firma_ID_Bearb";
            dr["RefTableName"] = "tblFirma";
            dr["RefColumnName"] = "ID_Firma";
            myDataSet.Tables["Ref"].Rows.Add(dr);
            //"tblBeric"
            dr = myDataSet.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblMngel_tblBeric";
            dr["ColumnName"] = "Beric_ID";
            dr["RefTableName"] = "tblBeric";
            dr["RefColumnName"] = "ID_Beric";
            myDataSet.Tables["Ref"].Rows.Add(dr);
            //"tblBimGwerk"
            dr = myDataSet.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblMngel_tblBimGwerk";
            dr["ColumnName"] = "BGwrk_ID";
            dr["RefTableName"] = "tblBimGwerk";
            dr["RefColumnName"] = "ID_BGwrk";
            myDataSet.Tables["Ref"].Rows.Add(dr);
            //"tblHobFlche"
            dr = myDataSet.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblMngel_tblHobFlche";
            dr["ColumnName"] = "HFlch_ID";
            dr["RefTableName"] = "tblHobFlche";
            dr["RefColumnName"] = "ID_HFlch";
            myDataSet.Tables["Ref"].Rows.Add(dr);
            //"tblHobRaume"
            dr = myDataSet.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblMngel_tblHobRaume";
            dr["ColumnName"] = "HRaum_ID";
            dr["RefTableName"] = "tblHobRaume";
            dr["RefColumnName"] = "ID_HRaum";
            myDataSet.Tables["Ref"].Rows.Add(dr);
            //"tblPerso"
            dr = myDataSet.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblMngel_tblPerso";
            dr["ColumnName"] = "Perso_ID";
            dr["RefTableName"] = "tblPerso";
            dr["RefColumnName"] = "ID_Perso";
            myDataSet.Tables["Ref"].Rows.Add(dr);
            //"tblPersoBearbeiter"
            dr = myDataSet.Tables["Ref"].NewRow();
            // Perso_ID_Bearbeiter is a second key into tblPerso, so two Ref rows name tblPerso.
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblMngel_tblPersoBearbeiter";
            dr["ColumnName"] = "Perso_ID_Bearbeiter";
            dr["RefTableName"] = "tblPerso";
            dr["RefColumnName"] = "ID_Perso";
            myDataSet.Tables["Ref"].Rows.Add(dr);
            //"tblWebStatu"
            dr = myDataSet.Tables["Ref"].NewRow();
            // WeSta_ID and WeSta_ID_Abarbeitung both reference tblWebStatu. That is why the main
            // query joins tblWebStatu twice, once under the alias ws.
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblMngel_tblWebStatu";
            dr["ColumnName"] = "WeSta_ID";
            dr["RefTableName"] = "tblWebStatu";
            dr["RefColumnName"] = "ID_WeSta";
            myDataSet.Tables["Ref"].Rows.Add(dr);
            //"tblWebStatu"
            dr = myDataSet.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblMngel_tblWebStatu_Abarbeitung";
            dr["ColumnName"] = "WeSta_ID_Abarbeitung";
            dr["RefTableName"] = "tblWebStatu";
            dr["RefColumnName"] = "ID_WeSta";
            myDataSet.Tables["Ref"].Rows.Add(dr);
            //"tblMngelTypen"
            dr = myDataSet.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblMngel_tblMngelTypen";
            dr["ColumnName"] = "MglTy_ID";
            dr["RefTableName"] = "tblMngelTypen";
            dr["RefColumnName"] = "ID_MglTy";
            myDataSet.Tables["Ref"].Rows.Add(dr);
            //"tblAdres"
            dr = myDataSet.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblMngel_tblAdres";
            dr["ColumnName"] = "Adres_ID";
            dr["RefTableName"] = "tblAdres";
            dr["RefColumnName"] = "ID_Adres";
            myDataSet.Tables["Ref"].Rows.Add(dr);
            //"tblVerEi"
            dr = myDataSet.Tables["Ref"].NewRow();
            dr["Tables_ID"] = drTab["ID_Tables"];
            dr["ConstraintName"] = "FK_tblMngel_tblVerEi";
            dr["ColumnName"] = "VerEi_ID";
            dr["RefTableName"] = "tblVerEi";
            dr["RefColumnName"] = "ID_VerEi";
            myDataSet.Tables["Ref"].Rows.Add(dr);

            // The returned data set is new on every call, so a caller can change it without
            // affecting later calls.
            return myDataSet;
        }
    }
}
