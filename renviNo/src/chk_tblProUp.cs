/*
 * Builds the SQL text and an in-memory schema description for the tblProUp table. fktGetTableDef
 * fills a zClassDsEmptyTableDef with one "Tab" row, the "Col" rows for each column and the "Ref"
 * rows for the foreign keys. Both query builders read the column names back from that DataSet, so
 * the select list follows the schema. Each builder returns one T-SQL batch that reads a numbering
 * pattern from tblCnfigVario, splits it into #tempParts, selects the rows with computed number,
 * status and list columns, and then drops the temporary table. The AufGw placeholder stays in the
 * returned text, so it has to be replaced or supplied before the batch runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using renviNo;

namespace renviNo
{
    public static class chk_tblProUp
    {
        /// <summary>
        /// Names the three tables that tblProUp points to; they match the RefTableName values
        /// written into the "Ref" rows by fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblProHp", "tblPerso", "tblMngel" };
        public static string eeTableNameUserDescription = "ProtokollUnterpunkte";
        /// <summary>
        /// Verwendung in Queries, wird per Code während dem Ausführen durch die aktuelle AufGw_ID ersetzt.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Wird für die automatische Tabellenerstellung verwendet.
        /// </summary>
        public static string eeColumnDefinition;

        #region fktGetSqlQuery


        /// <summary>
        /// Builds the main read query. DataIdTyp "MNG" or "PTK" switches status, completion,
        /// deadline and responsible lookups to the defect tables reached through tblProUp.Mngel_ID;
        /// any other value, including null, uses the per-subitem tables tblPUpSt and tblPUPer. A
        /// non-null Data_ID filters on one protocol instead of on the AufGw.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // When param is null, both values stay null, so the non-MNG branches are used and the
            // filter falls back to addAufGwWhere.
            object Data_ID = null;
            string DataIdTyp = null;
            if (param != null)
            {
                Data_ID = param.Data_ID;
                DataIdTyp = param.DataIdTyp;
            }


            string sReturn = "";
            DataSet dtsEmptyTableDef = fktGetTableDef();

            // "*" is kept only if the definition has no "Col" table; otherwise the list is rebuilt
            // from the column rows, skipping duplicates.
            List<string> lstCols = new List<string>() { "*" };
            if (dtsEmptyTableDef.Tables.Contains("Col"))
            {
                lstCols = new List<string>();
                for (int i = 0; i < dtsEmptyTableDef.Tables["Col"].Rows.Count; i++)
                {

                    string sColName = dtsEmptyTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Nummer is left out because the query emits a computed column with that name
                    // further down, and "order by Nummer" sorts on that computed value.
                    if (!lstCols.Contains(sColName) && sColName != "Nummer")
                        lstCols.Add(sColName);

                }
            }

            // Reads the numbering pattern for the current AufGw, or uses the built-in default. The
            // separator is the sixth character of the pattern. With the default, 'ProTy.' is five
            // letters plus '.', so @sep is '.'. STRING_SPLIT cuts the pattern at @sep, and the
            // identity column keeps the pieces numbered 1 to 5 in insert order. @first to @fifth
            // receive the lower-cased part names; a missing position leaves its variable null, so
            // none of the CASE branches below match it.
            sReturn = @"declare @nparts varchar(50)
                    select @nparts = Value from tblCnfigVario where Kennung = 'Protokollnummernstruktur' and AufGw_ID = " + eeAufGwPlaceholder + @"
                    if (@nparts is null) begin Select @nparts = 'ProTy.ProHp.ProUp.ProLi.Proto' end

                    declare @sep varchar(1)
                    select @sep = SUBSTRING(@nparts,6,1)
                    
                    create table #tempParts(id int identity(1,1), value varchar(50))
                    insert into #tempParts(value) 
                    SELECT value FROM STRING_SPLIT(@nparts, @sep);

                    declare @first varchar(5)
                    declare @second varchar(5)
                    declare @third varchar(5)
                    declare @fourth varchar(5)
                    declare @fifth varchar(5)

                    select @first = lower(value) from #tempParts where id = 1
                    select @second = lower(value) from #tempParts where id = 2
                    select @third = lower(value) from #tempParts where id = 3
                    select @fourth = lower(value) from #tempParts where id = 4
                    select @fifth = lower(value) from #tempParts where id = 5 ";


            // Every schema column is qualified with tblProUp so that names shared with the joined
            // tables stay unambiguous.
            sReturn += @" Select tblProUp." + String.Join(", tblProUp.", lstCols);
            sReturn += " ,tblPerso.Name + ', ' + tblPerso.Vorname as Person ";
            // In the MNG/PTK case, status comes from the web status joined through the defect.
            // Otherwise it is the StatusText of the newest tblPUpSt entry for this subitem, taken
            // by Datum descending.
            if (DataIdTyp == "MNG" || DataIdTyp == "PTK")
                sReturn += " ,tblWebStatu.Text as status ";
            else
                sReturn += " ,(select top 1 StatusText from tblPUpSt left outer join tblProSt on ID_ProSt = ProSt_ID where ID_ProUp = ProUp_ID order by Datum desc) as status ";


            // Example: a status sequence with InternId 720 gives istFertig 1, 650 gives 0, and a
            // missing sequence row (null) also gives 0.
            if (DataIdTyp == "MNG" || DataIdTyp == "PTK") // Mängelbaum / ProtokollUnterpunkt 
                sReturn += @" , (case when tblWebStatuFolge.InternId is null then 0 else (case when tblWebStatuFolge.InternId >= 700 then 1 else 0 end) end )  as istFertig ";
            else
                sReturn += " ,(select top 1 istFertig from tblPUpSt left outer join tblProSt on ID_ProSt = ProSt_ID where ID_ProUp = ProUp_ID order by Datum desc) as istFertig ";


            // The Protokoll column uses the same pattern but resolves only the proty and proto
            // parts; other parts such as prohp or proup become ''. A null value becomes @sep, so
            // it produces a doubled separator. Three nested replace passes then collapse doubled
            // separators, for example 'A..P1' to 'A.P1'. trim removes leading and trailing '.'
            // characters only.
            sReturn += " , ID_Proto, tblProto.AufGw_ID, replace(replace(replace(trim('.' from \r\n                    " +
                "CASE\r\n                        WHEN @first = 'proty' THEN isnull(tblProTy.Nr,@sep)\r\n                        WHEN @first = 'proto' THEN isnull(tblProto.Nummer,@sep)                    \r\n                        ELSE ''\r\n                    END + @sep + \r\n                    " +
                "CASE\r\n                        WHEN @second = 'proty' THEN isnull(tblProTy.Nr,@sep)\r\n                        WHEN @second = 'proto' THEN isnull(tblProto.Nummer,@sep) \r\n                        ELSE ''\r\n                    END + @sep + \r\n                    " +
                "CASE\r\n                        WHEN @third = 'proty' THEN isnull(tblProTy.Nr,@sep)\r\n                        WHEN @third = 'proto' THEN isnull(tblProto.Nummer,@sep) \r\n                        ELSE ''\r\n                    END + @sep + \r\n                    " +
                "CASE\r\n                        WHEN @fourth = 'proty' THEN isnull(tblProTy.Nr,@sep)\r\n                        WHEN @fourth = 'proto' THEN isnull(tblProto.Nummer,@sep) \r\n                        ELSE ''\r\n                    END + @sep + \r\n                    " +
                "CASE\r\n                        WHEN @fifth = 'proty' THEN isnull(tblProTy.Nr,@sep)\r\n                        WHEN @fifth = 'proto' THEN isnull(tblProto.Nummer,@sep) \r\n                        ELSE ''\r\n                    END),@sep + @sep,@sep),@sep + @sep,@sep),@sep + @sep,@sep) as Protokoll" +
                ", tblProHp.Bezeichnung as HPBezeichnung, tblProto.ProTy_ID  ";


            // TerminTrm is a deadline date formatted as dd.MM.yyyy from the deadline history. The
            // join keeps only tblTrmin rows with aktuell = 1, and the where clause added next ties
            // them to this row.
            sReturn += @" , (select Top 1 FORMAT( tblTrminHstry.ZeitwertSoll, 'dd.MM.yyyy')  from tblTrminHstry " +
                " left outer join tblTrmin on ID_Trmin = tblTrminHstry.Trmin_ID and aktuell = 1 ";

            // MNG/PTK matches deadlines by the defect id; otherwise it matches them by the subitem
            // id.
            if (DataIdTyp == "MNG" || DataIdTyp == "PTK") // Mängelbaum / ProtokollUnterpunkt 
                sReturn += " where tblProUp.Mngel_ID = tblTrmin.Mngel_ID) as TerminTrm ";
            else
                sReturn += " where ID_ProUp = tblTrmin.ProUp_ID) as TerminTrm ";

            // This is the FOR XML PATH('') concatenation: each category abbreviation is prefixed
            // with ',' and stuff removes the first character. For example, 'E' and 'S' become
            // ',E,S' and then 'E,S'. When there are no rows, the result is null.
            sReturn += " ,(SELECT stuff((SELECT ',' + cast(tblPUKat.Kuerzel as varchar(max)) "
                       + @" FROM tblProUpPUKat "
                       + @" join tblPUKat on ID_PUKat = tblProUpPUKat.PUKat_ID and tblProUpPUKat.ProUp_ID = ID_ProUp "
                       + @" FOR XML PATH('') "
                       + @" ), 1, 1, ''))"
                       + "as Kategorie, ";
            // verFirma lists only company abbreviations whose responsibility row has no person.
            // The MNG/PTK case reads tblMngelVerant by defect id; the other case reads tblPUPer by
            // subitem id.
            if (DataIdTyp == "MNG" || DataIdTyp == "PTK") // Mängelbaum / ProtokollUnterpunkt 
                sReturn += " (SELECT stuff((SELECT ',' + cast(tblFirma.FirmaKuerzel as varchar(max)) " +
                       @" FROM tblMngelVerant " +
                       @" join tblFirma on ID_Firma = tblMngelVerant.Firma_ID and tblMngelVerant.Mngel_ID = tblProUp.Mngel_ID " +
                       @" where tblMngelVerant.Perso_ID is null" +
                       @" FOR XML PATH('') " +
                       @"), 1, 1, '')) as verFirma, ";
            else
                sReturn += " (SELECT stuff((SELECT ',' + cast(tblFirma.FirmaKuerzel as varchar(max)) " +
                           @" FROM tblPUPer " +
                           @" join tblFirma on ID_Firma = tblPUPer.Firma_ID and tblPUPer.ProUp_ID = ID_ProUp " +
                           @" where tblPUPer.Perso_ID is null" +
                           @" FOR XML PATH('') " +
                           @"), 1, 1, '')) as verFirma, ";

            // verPerson lists person abbreviations with their company in parentheses, such as
            // 'AB(XY)', joined by commas. This fragment ends without a comma because the next
            // fragment starts with one, so commas must be kept in step when fragments are
            // reordered.
            if (DataIdTyp == "MNG" || DataIdTyp == "PTK") // Mängelbaum / ProtokollUnterpunkt 
                sReturn += " (SELECT stuff((SELECT ',' + cast(tblPerso.Kürzel+'('+tblFirma.FirmaKuerzel+')' as varchar(max)) " +
                    @" FROM tblMngelVerant " +
                    @" join tblPerso on ID_Perso = tblMngelVerant.Perso_ID and tblMngelVerant.Mngel_ID = tblProUp.Mngel_ID " +
                    @" join tblFirma on ID_Firma = tblPerso.Firma_ID " +
                    @" FOR XML PATH('') " +
                    @"), 1, 1, '')) as verPerson ";
            else
                sReturn += " (SELECT stuff((SELECT ',' + cast(tblPerso.Kürzel+'('+tblFirma.FirmaKuerzel+')' as varchar(max)) " +
                           @" FROM tblPUPer " +
                           @" join tblPerso on ID_Perso = tblPUPer.Perso_ID and tblPUPer.ProUp_ID = ID_ProUp " +
                           @" join tblFirma on ID_Firma = tblPerso.Firma_ID " +
                           @" FOR XML PATH('') " +
                           @"), 1, 1, '')) as verPerson ";

            // These defect columns come through left outer joins, so they are null for subitems
            // without a Mngel_ID.
            sReturn += " ,tblMngel.MangelBeschr, tblMngel.MangelBez, tblMngelTypen.Kuerzel as TypKuerzel ";


            // Constant 0 in every row returned by this query.
            sReturn += @" ,0 as newAddedRow, ";





            // Nummer is the full hierarchical number built from all four resolvable parts. Example
            // with the default pattern: type 'A', main item '3', subitem '7', ProLi gives '',
            // protocol 'P1'. That produces 'A.3.7..P1', which collapses to 'A.3.7.P1'. The
            // separate part numbers are also returned as ProTyNr, ProtoNr, ProHpNr and ProUpNr.
            sReturn += @"replace(replace(replace(trim('.' from 
                CASE
                    WHEN @first = 'proty' THEN isnull(tblProTy.Nr,@sep)
                    WHEN @first = 'proto' THEN isnull(tblProto.Nummer,@sep)
                    WHEN @first = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
	                WHEN @first = 'proup' THEN isnull(tblProUp.Nummer,@sep)
	                ELSE ''
                END + @sep + 
                CASE
                    WHEN @second = 'proty' THEN isnull(tblProTy.Nr,@sep)
                    WHEN @second = 'proto' THEN isnull(tblProto.Nummer,@sep)
                    WHEN @second = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
	                WHEN @second = 'proup' THEN isnull(tblProUp.Nummer,@sep)
	                ELSE ''
                END + @sep + 
                CASE
                    WHEN @third = 'proty' THEN isnull(tblProTy.Nr,@sep)
                    WHEN @third = 'proto' THEN isnull(tblProto.Nummer,@sep)
                    WHEN @third = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
	                WHEN @third = 'proup' THEN isnull(tblProUp.Nummer,@sep) 
                    ELSE ''
                END + @sep + 
                CASE
                    WHEN @fourth = 'proty' THEN isnull(tblProTy.Nr,@sep)
                    WHEN @fourth = 'proto' THEN isnull(tblProto.Nummer,@sep)
                    WHEN @fourth = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
	                WHEN @fourth = 'proup' THEN isnull(tblProUp.Nummer,@sep) 
                    ELSE ''
                END + @sep + 
                CASE
                    WHEN @fifth = 'proty' THEN isnull(tblProTy.Nr,@sep)
                    WHEN @fifth = 'proto' THEN isnull(tblProto.Nummer,@sep)
                    WHEN @fifth = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
	                WHEN @fifth = 'proup' THEN isnull(tblProUp.Nummer,@sep) 
                    ELSE ''
                END),@sep + @sep,@sep),@sep + @sep,@sep),@sep + @sep,@sep) Nummer, tblProTy.Nr ProTyNr, tblProto.Nummer ProtoNr, tblProHp.Nummer ProHpNr, tblProUp.Nummer ProUpNr ";

            sReturn += @" from tblProUp ";
            // These are inner joins, so a subitem without a matching person, main item, protocol
            // or protocol type does not appear in the result.
            sReturn += @" join tblPerso on ID_Perso = Perso_ID " +
                        " join tblProHp on ID_ProHp = ProHp_ID " +
                        " join tblProto on ID_Proto = Proto_ID ";

            sReturn += @" join tblProTy on ID_ProTy = tblProto.ProTy_ID ";
            // Left outer joins keep subitems that have no defect, web status, status sequence or
            // defect type; those columns are then null.
            sReturn += @" left outer join tblMngel on ID_Mngel = tblProUp.Mngel_ID " +
                        "  left outer join tblWebStatu on ID_WeSta = WeSta_ID_Abarbeitung " +
                        "  left outer join tblWebStatuFolge on ID_WsFlg = WsFlg_ID " +
                        "  left outer join tblMngelTypen on ID_MglTy = MglTy_ID ";



            // Data_ID takes precedence over addAufGwWhere. It is compared as a quoted string
            // against ID_Proto, with single quotes doubled so an embedded quote does not end the
            // literal. If Data_ID is null and addAufGwWhere is false, no filter is added.
            if (Data_ID != null)
                sReturn += "where ID_Proto = '" + (Data_ID?.ToString())?.Replace("'", "''") + "' ";
            else if (addAufGwWhere)
                sReturn += " where tblProto.AufGw_ID = " + eeAufGwPlaceholder;

            sReturn += " order by Nummer ";
            // The temporary table is dropped in the same batch after the select, so the text is
            // meant to run as a whole.
            sReturn += " drop table #tempParts ";

            return sReturn;

        }
        #endregion fktGetSqlQuery

        #region fktGetAlternateSqlQuery
        /// <summary>
        /// Builds a simpler variant that never reads param. It always uses the per-subitem status
        /// and responsibility tables, has no defect joins and has no newAddedRow column. The
        /// numbering preamble, column list and computed Nummer are the same as in fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            string sReturn = "";
            DataSet dtsEmptyTableDef = fktGetTableDef();

            List<string> lstCols = new List<string>() { "*" };
            if (dtsEmptyTableDef.Tables.Contains("Col"))
            {
                lstCols = new List<string>();
                for (int i = 0; i < dtsEmptyTableDef.Tables["Col"].Rows.Count; i++)
                {

                    string sColName = dtsEmptyTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstCols.Contains(sColName) && sColName != "Nummer")
                        lstCols.Add(sColName);

                }
            }


            sReturn = @"declare @nparts varchar(50)
                    select @nparts = Value from tblCnfigVario where Kennung = 'Protokollnummernstruktur' and AufGw_ID = " + eeAufGwPlaceholder + @"
                    if (@nparts is null) begin Select @nparts = 'ProTy.ProHp.ProUp.ProLi.Proto' end

                    declare @sep varchar(1)
                    select @sep = SUBSTRING(@nparts,6,1)
                    
                    create table #tempParts(id int identity(1,1), value varchar(50))
                    insert into #tempParts(value) 
                    SELECT value FROM STRING_SPLIT(@nparts, @sep);

                    declare @first varchar(5)
                    declare @second varchar(5)
                    declare @third varchar(5)
                    declare @fourth varchar(5)
                    declare @fifth varchar(5)

                    select @first = lower(value) from #tempParts where id = 1
                    select @second = lower(value) from #tempParts where id = 2
                    select @third = lower(value) from #tempParts where id = 3
                    select @fourth = lower(value) from #tempParts where id = 4
                    select @fifth = lower(value) from #tempParts where id = 5 ";


            sReturn += @" Select tblProUp." + String.Join(", tblProUp.", lstCols);
            sReturn += " ,tblPerso.Name + ', ' + tblPerso.Vorname as Person ";
            sReturn += " ,(select top 1 StatusText from tblPUpSt left outer join tblProSt on ID_ProSt = ProSt_ID where ID_ProUp = ProUp_ID order by Datum desc) as status ";
            sReturn += " ,(select top 1 istFertig from tblPUpSt left outer join tblProSt on ID_ProSt = ProSt_ID where ID_ProUp = ProUp_ID order by Datum desc) as istFertig ";
            // Here Protokoll is just the raw protocol number, not a pattern-built value.
            sReturn += ", ID_Proto, AufGw_ID, tblProto.Nummer as Protokoll , tblProHp.Bezeichnung as HPBezeichnung, tblProto.ProTy_ID ";

            // The aktuell = 1 condition is absent here, so deadline history from any tblTrmin row
            // of the subitem can match.
            sReturn += @" , (select Top 1 FORMAT( tblTrminHstry.ZeitwertSoll, 'dd.MM.yyyy') from tblTrminHstry "
                     + @"left outer join tblTrmin on ID_Trmin = tblTrminHstry.Trmin_ID where ID_ProUp = tblTrmin.ProUp_ID) as TerminTrm ";

            sReturn += " ,(SELECT stuff((SELECT ',' + cast(tblPUKat.Kuerzel as varchar(max)) "
                    + @" FROM tblProUpPUKat "
                    + @" join tblPUKat on ID_PUKat = tblProUpPUKat.PUKat_ID and tblProUpPUKat.ProUp_ID = ID_ProUp "
                    + @" FOR XML PATH('') "
                    + @" ), 1, 1, ''))"
                    + "as Kategorie, ";
            sReturn += " (SELECT stuff((SELECT ',' + cast(tblFirma.FirmaKuerzel as varchar(max)) " +
                    @" FROM tblPUPer " +
                    @" join tblFirma on ID_Firma = tblPUPer.Firma_ID and tblPUPer.ProUp_ID = ID_ProUp " +
                    @" where tblPUPer.Perso_ID is null" +
                    @" FOR XML PATH('') " +
                    @"), 1, 1, '')) as verFirma, " +
                    @"   (SELECT stuff((SELECT ',' + cast(tblPerso.Kürzel+'('+tblFirma.FirmaKuerzel+')' as varchar(max)) " +
                    @" FROM tblPUPer " +
                    @" join tblPerso on ID_Perso = tblPUPer.Perso_ID and tblPUPer.ProUp_ID = ID_ProUp " +
                    @" join tblFirma on ID_Firma = tblPerso.Firma_ID " +
                    @" FOR XML PATH('') " +
                    @"), 1, 1, '')) as verPerson, ";


            sReturn += @"replace(replace(replace(trim('.' from 
                    CASE
                        WHEN @first = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @first = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @first = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
	                    WHEN @first = 'proup' THEN isnull(tblProUp.Nummer,@sep)
	                    ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @second = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @second = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @second = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
	                    WHEN @second = 'proup' THEN isnull(tblProUp.Nummer,@sep)
	                    ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @third = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @third = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @third = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
	                    WHEN @third = 'proup' THEN isnull(tblProUp.Nummer,@sep) 
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @fourth = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @fourth = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @fourth = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
	                    WHEN @fourth = 'proup' THEN isnull(tblProUp.Nummer,@sep) 
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @fifth = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @fifth = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @fifth = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
	                    WHEN @fifth = 'proup' THEN isnull(tblProUp.Nummer,@sep) 
                        ELSE ''
                    END),@sep + @sep,@sep),@sep + @sep,@sep),@sep + @sep,@sep) Nummer, tblProTy.Nr ProTyNr, tblProto.Nummer ProtoNr, tblProHp.Nummer ProHpNr, tblProUp.Nummer ProUpNr ";
            sReturn += @" from tblProUp ";
            sReturn += @" join tblPerso on ID_Perso = Perso_ID " +
                        "  join tblProHp on ID_ProHp = ProHp_ID " +
                        "  join tblProto on ID_Proto = Proto_ID ";

            sReturn += @" join tblProTy on ID_ProTy = tblProto.ProTy_ID ";
            // Only the AufGw filter exists here; without it, the query returns subitems from every
            // AufGw.
            if (addAufGwWhere)
                sReturn += " where AufGw_ID = " + eeAufGwPlaceholder;

            sReturn += " order by Nummer ";
            sReturn += " drop table #tempParts ";

            return sReturn;
        }

        #endregion fktGetAlternateSqlQuery

        #region fktGetTableDef
        /// <summary>
        /// Returns a new DataSet on each call; the callers only read the "Col" rows from it. Each
        /// column and reference row is linked to the table row by copying that row's ID_Tables
        /// value into Tables_ID.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dtsEmptyRowDef = new zClassDsEmptyTableDef();
            DataRow dtrTables;
            DataRow dtrColumns;
            DataRow dtrRefs;


            #region tables
            // The table row is added before the column rows so that its ID_Tables value can be
            // read for them.
            dtrTables = dtsEmptyRowDef.Tables["Tab"].NewRow(); dtrTables["TableName"] = "tblProUp"; dtsEmptyRowDef.Tables["Tab"].Rows.Add(dtrTables);
            #endregion tables

            #region columns
            // The primary key is an auto-increment INT that starts at the AutoIncStart value
            // shown, with step 1.
            dtrColumns = dtsEmptyRowDef.Tables["Col"].NewRow(); dtrColumns["ColumnName"] = "ID_ProUp"; dtrColumns["isPK"] = "True"; dtrColumns["PKname"] = "PK_tblProUp"; dtrColumns["ColumnType"] = "INT"; dtrColumns["Tables_ID"] = dtrTables["ID_Tables"]; dtrColumns["ColumnLength"] = 10; dtrColumns["isNullable"] = "False"; dtrColumns["AutoIncStart"] = 122000000; dtrColumns["AutoInc"] = 1; dtsEmptyRowDef.Tables["Col"].Rows.Add(dtrColumns);
            dtrColumns = dtsEmptyRowDef.Tables["Col"].NewRow(); dtrColumns["ColumnName"] = "ProHp_ID"; dtrColumns["ColumnType"] = "INT"; dtrColumns["Tables_ID"] = dtrTables["ID_Tables"]; dtrColumns["ColumnLength"] = 10; dtrColumns["isNullable"] = "False"; dtsEmptyRowDef.Tables["Col"].Rows.Add(dtrColumns);
            dtrColumns = dtsEmptyRowDef.Tables["Col"].NewRow(); dtrColumns["ColumnName"] = "Nummer"; dtrColumns["ColumnType"] = "VARCHAR"; dtrColumns["Tables_ID"] = dtrTables["ID_Tables"]; dtrColumns["ColumnLength"] = 100; dtrColumns["isNullable"] = "False"; dtsEmptyRowDef.Tables["Col"].Rows.Add(dtrColumns);
            dtrColumns = dtsEmptyRowDef.Tables["Col"].NewRow(); dtrColumns["ColumnName"] = "Bezeichnung"; dtrColumns["ColumnType"] = "VARCHAR"; dtrColumns["Tables_ID"] = dtrTables["ID_Tables"]; dtrColumns["ColumnLength"] = 200; dtrColumns["isNullable"] = "False"; dtsEmptyRowDef.Tables["Col"].Rows.Add(dtrColumns);
            dtrColumns = dtsEmptyRowDef.Tables["Col"].NewRow(); dtrColumns["ColumnName"] = "Beschreibung"; dtrColumns["ColumnType"] = "VARCHAR"; dtrColumns["Tables_ID"] = dtrTables["ID_Tables"]; dtrColumns["ColumnLength"] = 0; dtrColumns["isNullable"] = "True"; dtsEmptyRowDef.Tables["Col"].Rows.Add(dtrColumns);
            dtrColumns = dtsEmptyRowDef.Tables["Col"].NewRow(); dtrColumns["ColumnName"] = "Perso_ID"; dtrColumns["ColumnType"] = "INT"; dtrColumns["Tables_ID"] = dtrTables["ID_Tables"]; dtrColumns["ColumnLength"] = 10; dtrColumns["isNullable"] = "False"; dtsEmptyRowDef.Tables["Col"].Rows.Add(dtrColumns);
            dtrColumns = dtsEmptyRowDef.Tables["Col"].NewRow(); dtrColumns["ColumnName"] = "Datum"; dtrColumns["ColumnType"] = "SMALLDATETIME"; dtrColumns["Tables_ID"] = dtrTables["ID_Tables"]; dtrColumns["ColumnLength"] = 0; dtrColumns["isNullable"] = "False"; dtsEmptyRowDef.Tables["Col"].Rows.Add(dtrColumns);
            dtrColumns = dtsEmptyRowDef.Tables["Col"].NewRow(); dtrColumns["ColumnName"] = "Termin"; dtrColumns["ColumnType"] = "SMALLDATETIME"; dtrColumns["Tables_ID"] = dtrTables["ID_Tables"]; dtrColumns["ColumnLength"] = 0; dtrColumns["isNullable"] = "True"; dtsEmptyRowDef.Tables["Col"].Rows.Add(dtrColumns);
            dtrColumns = dtsEmptyRowDef.Tables["Col"].NewRow(); dtrColumns["ColumnName"] = "Sort"; dtrColumns["ColumnType"] = "INT"; dtrColumns["Tables_ID"] = dtrTables["ID_Tables"]; dtrColumns["ColumnLength"] = 10; dtrColumns["isNullable"] = "True"; dtsEmptyRowDef.Tables["Col"].Rows.Add(dtrColumns);
            // Mngel_ID is the only nullable link; the MNG/PTK query branches and the defect joins
            // rely on it.
            dtrColumns = dtsEmptyRowDef.Tables["Col"].NewRow(); dtrColumns["ColumnName"] = "Mngel_ID"; dtrColumns["ColumnType"] = "UNIQUEIDENTIFIER"; dtrColumns["Tables_ID"] = dtrTables["ID_Tables"]; dtrColumns["ColumnLength"] = 0; dtrColumns["isNullable"] = "True"; dtsEmptyRowDef.Tables["Col"].Rows.Add(dtrColumns);
            #endregion columns

            #region referencing
            // Each reference row describes one foreign key by constraint name, local column,
            // target table and target column.
            dtrRefs = dtsEmptyRowDef.Tables["Ref"].NewRow(); dtrRefs["Tables_ID"] = dtrTables["ID_Tables"]; dtrRefs["ConstraintName"] = "FK_tblProUp_tblProHp"; dtrRefs["ColumnName"] = "ProHp_ID"; dtrRefs["RefTableName"] = "tblProHp"; dtrRefs["RefColumnName"] = "ID_ProHp"; dtsEmptyRowDef.Tables["Ref"].Rows.Add(dtrRefs);
            dtrRefs = dtsEmptyRowDef.Tables["Ref"].NewRow(); dtrRefs["Tables_ID"] = dtrTables["ID_Tables"]; dtrRefs["ConstraintName"] = "FK_tblProUp_tblPerso"; dtrRefs["ColumnName"] = "Perso_ID"; dtrRefs["RefTableName"] = "tblPerso"; dtrRefs["RefColumnName"] = "ID_Perso"; dtsEmptyRowDef.Tables["Ref"].Rows.Add(dtrRefs);
            dtrRefs = dtsEmptyRowDef.Tables["Ref"].NewRow(); dtrRefs["Tables_ID"] = dtrTables["ID_Tables"]; dtrRefs["ConstraintName"] = "FK_tblProUp_tblMngel"; dtrRefs["ColumnName"] = "Mngel_ID"; dtrRefs["RefTableName"] = "tblMngel"; dtrRefs["RefColumnName"] = "ID_Mngel"; dtsEmptyRowDef.Tables["Ref"].Rows.Add(dtrRefs);
            #endregion referencing

            return dtsEmptyRowDef;

        }
        #endregion fktGetTableDef
    }
}
