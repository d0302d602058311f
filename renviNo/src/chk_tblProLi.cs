/*
 * Describes the table tblProLi to the rest of the program. fktGetTableDef fills a metadata DataSet
 * with one table row, eight column rows and three foreign-key rows, and both query builders read
 * that DataSet back to form their column lists. fktGetSqlQuery and fktGetAlternateSqlQuery each
 * return one T-SQL batch. The batch looks up the numbering structure for the AufGw, splits it into
 * up to five parts in a temp table, selects the list entries with a composed Nummer, and then
 * drops the temp table. The caller must bind eeAufGwPlaceholder in every case, because the
 * structure lookup always uses it. The default query also switches between Mangel-based and
 * ProUp-based columns by the type in its parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    /// <summary>
    /// Static only: every call rebuilds its DataSet and SQL text from scratch, so calls share
    /// nothing but the public static fields, which any caller can reassign.
    /// </summary>
    public static class chk_tblProLi
    {
        public static List<string> eeListReferenceTables = new List<string>() { "tblProUp", "tblPerso", "tblMngel" }; // here you can find all the tables, which are related with this one
        /// <summary>
        /// Appears twice in each generated batch, once to pick the Protokollnummernstruktur row
        /// from tblCnfigVario and once in the optional WHERE, so one bound value serves both uses.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = "Listeneinträge zu Protokollunterpunkt";
        public static string eeColumnDefinition = null;

        // Function returns the definition of the table:
        // - SqlQuery of the table
        // - DataSet of the table
        // - Description of the table for display
        #region define Table for readIn and wrtOut
        /// <summary>
        /// function to write the default-sql-command 
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            #region defaultParameter - Gerüst for other tables
            // When param is null, aKey and aTyp stay null, so the query takes the ProUp-based
            // branches and falls back to the AufGw filter.
            object aKey = null;
            string aTyp = null;
            if (param != null)
            {
                aKey = param.Data_ID;
                aTyp = param.DataIdTyp;
            }
            #endregion

            #region create a query of the columns
            string sql = "";
            // The definition is rebuilt on every call. Its Col rows become the select list in
            // their order, so a column added there is selected here as well.
            System.Data.DataSet dsMetaTable = chk_tblProLi.fktGetTableDef();
            // The '*' fallback survives only when the DataSet has no Col table at all.
            List<string> columnNames = new List<string>() { "*" };
            if (dsMetaTable.Tables.Contains("Col"))
            {
                columnNames = new List<string>();
                for (int i = 0; i < dsMetaTable.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsMetaTable.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Nummer is left out because the select computes its own Nummer alias further
                    // down, and the stored value is returned as ProLiNr instead. Repeated names
                    // are added only once.
                    if (!columnNames.Contains(colName) && colName != "Nummer")
                        columnNames.Add(colName);
                }
            }
            #endregion
            // If the AufGw has no structure row, the default 'ProTy.ProHp.ProUp.ProLi.Proto' is
            // used. The separator is the sixth character, which is '.' for the default because the
            // first part has five characters. Each part is lowercased into a varchar(5) variable,
            // so longer part names are cut to five characters. A position with no part stays null,
            // and its CASE below then yields ''.
            sql = @"declare @nparts varchar(50)
                    select @nparts = Value from tblCnfigVario where Kennung = 'Protokollnummernstruktur' and AufGw_ID = " + chk_tblProLi.eeAufGwPlaceholder + @"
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
            // Every column is qualified with tblProLi, which in this query is the alias of the
            // derived table built below, not the base table.
            sql = sql + " Select tblProLi." + string.Join(", tblProLi.", columnNames);
            sql += " ,tblPerso.Name + ', ' + tblPerso.Vorname as Person ";
            // For MNG and PTK the status text comes from the web status reached through tblMngel.
            // For other types it is the StatusText of the tblPLiSt row with the latest Datum.
            if (aTyp == "MNG" || aTyp == "PTK")
                sql += " ,tblWebStatu.Text as status ";
            else
                sql += " ,(select top 1 StatusText from tblPLiSt left outer join tblProSt on ID_ProSt = ProSt_ID where ID_ProUp = ProUp_ID order by Datum desc) as status ";
            // Worked values: a null tblWebStatuFolge.InternId gives 0, 650 gives 0, and 700 or
            // more gives 1. The non-MNG branch reads istFertig from the latest tblPLiSt status row
            // instead.
            if (aTyp == "MNG" || aTyp == "PTK")
                sql += @" , (case when tblWebStatuFolge.InternId is null then 0 else (case when tblWebStatuFolge.InternId >= 700 then 1 else 0 end) end )  as istFertig ";
            else
                sql += " ,(select top 1 istFertig from tblPLiSt left outer join tblProSt on ID_ProSt = ProSt_ID where ID_ProUp = ProUp_ID order by Datum desc) as istFertig ";


            // These columns come from the derived table. ID_Proto, AufGw_ID and ProTy_ID resolve
            // through the tblPUpPr link in the first union branch and through the entry's own
            // hierarchy in the second.
            sql += @" , ID_Proto, tblProLi.AufGw_ID, Protokoll, HPBezeichnung, ProTy_ID  ";
            // Returns the ZeitwertSoll of the top history row as dd.MM.yyyy text. The aktuell = 1
            // condition sits in the join, and the deadline is matched by Mngel_ID for MNG/PTK and
            // by ProUp otherwise.
            sql += @" , (select Top 1 FORMAT( tblTrminHstry.ZeitwertSoll, 'dd.MM.yyyy')  from tblTrminHstry 
            left outer join tblTrmin on ID_Trmin = tblTrminHstry.Trmin_ID and aktuell = 1  ";
            if (aTyp == "MNG" || aTyp == "PTK")
                sql += " where tblProLi.Mngel_ID = tblTrmin.Mngel_ID) as TerminTrm ";
            else
                sql += " where ID_ProUp = tblTrmin.ProUp_ID) as TerminTrm ";

            // FOR XML PATH('') concatenates one ',Kuerzel' per row, and stuff removes the first
            // character. For example, firms A and B give ',A,B' and then 'A,B'. Only assignment
            // rows without a person are counted as firm assignments.
            if (aTyp == "MNG" || aTyp == "PTK")
                sql += @", (SELECT stuff((SELECT ',' + cast(tblFirma.FirmaKuerzel as varchar(max)) 
                FROM tblMngelVerant 
                join tblFirma on ID_Firma = tblMngelVerant.Firma_ID and tblMngelVerant.Mngel_ID = tblProLi.Mngel_ID 
                where tblMngelVerant.Perso_ID is null FOR XML PATH('') ), 1, 1, '')) as verFirma, ";
            else
                sql += @", (SELECT stuff((SELECT ',' + cast(tblFirma.FirmaKuerzel as varchar(max)) 
                FROM tblPLPer 
                join tblFirma on ID_Firma = tblPLPer.Firma_ID and tblPLPer.ProLi_ID = tblProLi.ID_ProLi 
                where tblPLPer.Perso_ID is null FOR XML PATH('') ), 1, 1, '')) as verFirma, ";

            // Same concatenation, with one Kürzel(FirmaKuerzel) per assigned person, giving for
            // example 'AB(X),CD(Y)'. The inner join to tblPerso drops assignment rows that have no
            // person.
            if (aTyp == "MNG" || aTyp == "PTK")
                sql += @" (SELECT stuff((SELECT ',' + cast(tblPerso.Kürzel+'('+tblFirma.FirmaKuerzel+')' as varchar(max)) 
                FROM tblMngelVerant 
                join tblPerso on ID_Perso = tblMngelVerant.Perso_ID and tblMngelVerant.Mngel_ID = tblProLi.Mngel_ID 
                join tblFirma on ID_Firma = tblPerso.Firma_ID 
                FOR XML PATH('') ), 1, 1, '')) as verPerson ";
            else
                sql += @" (SELECT stuff((SELECT ',' + cast(tblPerso.Kürzel+'('+tblFirma.FirmaKuerzel+')' as varchar(max)) 
                FROM tblPLPer 
                join tblPerso on ID_Perso = tblPLPer.Perso_ID and tblPLPer.ProLi_ID = tblProLi.ID_ProLi 
                join tblFirma on ID_Firma = tblPerso.Firma_ID 
                FOR XML PATH('') ), 1, 1, '')) as verPerson ";


            // These stay null when the entry has no Mngel_ID, because tblMngel and tblMngelTypen
            // are left-joined.
            sql += " ,tblMngel.MangelBeschr, tblMngel.MangelBez, tblMngelTypen.Kuerzel as TypKuerzel ";
            // A constant 0, so that every loaded row carries a newAddedRow column.
            sql += " ,0 as newAddedRow ";
            sql += @" ,replace(replace(replace(trim('.' from 
                    CASE
                        WHEN @first = 'proty' THEN isnull(tblProLi.PtNummer,@sep)
                        WHEN @first = 'proto' THEN isnull(tblProLi.PkNummer,@sep)
                        WHEN @first = 'prohp' THEN isnull(tblProLi.HpNummer,@sep)
	                    WHEN @first = 'proup' THEN isnull(tblProLi.UpNummer,@sep)
	                    WHEN @first = 'proli' THEN isnull(tblProLi.Nummer,@sep)
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @second = 'proty' THEN isnull(tblProLi.PtNummer,@sep)
                        WHEN @second = 'proto' THEN isnull(tblProLi.PkNummer,@sep)
                        WHEN @second = 'prohp' THEN isnull(tblProLi.HpNummer,@sep)
	                    WHEN @second = 'proup' THEN isnull(tblProLi.UpNummer,@sep)
	                    WHEN @second = 'proli' THEN isnull(tblProLi.Nummer,@sep)
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @third = 'proty' THEN isnull(tblProLi.PtNummer,@sep)
                        WHEN @third = 'proto' THEN isnull(tblProLi.PkNummer,@sep)
                        WHEN @third = 'prohp' THEN isnull(tblProLi.HpNummer,@sep)
	                    WHEN @third = 'proup' THEN isnull(tblProLi.UpNummer,@sep)
	                    WHEN @third = 'proli' THEN isnull(tblProLi.Nummer,@sep)
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @fourth = 'proty' THEN isnull(tblProLi.PtNummer,@sep)
                        WHEN @fourth = 'proto' THEN isnull(tblProLi.PkNummer,@sep)
                        WHEN @fourth = 'prohp' THEN isnull(tblProLi.HpNummer,@sep)
	                    WHEN @fourth = 'proup' THEN isnull(tblProLi.UpNummer,@sep)
	                    WHEN @fourth = 'proli' THEN isnull(tblProLi.Nummer,@sep)
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @fifth = 'proty' THEN isnull(tblProLi.PtNummer,@sep)
                        WHEN @fifth = 'proto' THEN isnull(tblProLi.PkNummer,@sep)
                        WHEN @fifth = 'prohp' THEN isnull(tblProLi.HpNummer,@sep)
	                    WHEN @fifth = 'proup' THEN isnull(tblProLi.UpNummer,@sep)
	                    WHEN @fifth = 'proli' THEN isnull(tblProLi.Nummer,@sep)
                        ELSE ''
                    END),@sep + @sep,@sep),@sep + @sep,@sep),@sep + @sep,@sep) Nummer, tblProLi.PtNummer ProTyNr, tblProLi.PkNummer ProtoNr, tblProLi.HpNummer ProHpNr, tblProLi.UpNummer ProUpNr, tblProLi.Nummer ProLiNr ";
            // The first branch reaches protocols through tblPUpPr links: it takes the linked
            // protocol and its type, and the name of a linked tblProHp, with Coalesce falling back
            // to the entry's own tblProHp name. The second branch follows the entry's own ProUp,
            // ProHp and Proto chain. UNION removes rows that are identical in both branches.
            // Protokoll uses the same CASE pattern but fills only the proty and proto positions.
            sql += @"  from (
                    SELECT tblProLi.*, Coalesce(HPNew.Bezeichnung, tblProHp.Bezeichnung) as HPBezeichnung, PCNew.ProTy_ID, PCNew.AufGw_ID, 
                    replace(replace(replace(trim('.' from 
                    CASE
                        WHEN @first = 'proty' THEN isnull(PTNew.Nr,@sep)
                        WHEN @first = 'proto' THEN isnull(PCNew.Nummer,@sep)                    
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @second = 'proty' THEN isnull(PTNew.Nr,@sep)
                        WHEN @second = 'proto' THEN isnull(PCNew.Nummer,@sep) 
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @third = 'proty' THEN isnull(PTNew.Nr,@sep)
                        WHEN @third = 'proto' THEN isnull(PCNew.Nummer,@sep) 
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @fourth = 'proty' THEN isnull(PTNew.Nr,@sep)
                        WHEN @fourth = 'proto' THEN isnull(PCNew.Nummer,@sep) 
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @fifth = 'proty' THEN isnull(PTNew.Nr,@sep)
                        WHEN @fifth = 'proto' THEN isnull(PCNew.Nummer,@sep) 
                        ELSE ''
                    END),@sep + @sep,@sep),@sep + @sep,@sep),@sep + @sep,@sep) as Protokoll, 
                    tblProUp.ID_ProUp, PCNew.ID_Proto, tblProUp.Nummer UpNummer, tblProHp.Nummer HpNummer, tblProto.Nummer PkNummer, tblProTy.Nr PtNummer
                    from tblProLi
                    join tblPUpPr on tblPUpPr.ProUp_ID = tblProLi.ProUp_ID
                    join tblProto PCNew on PCNew.ID_Proto = tblPUpPr.Proto_ID 
                    join tblProTy PTNew on PTNew.ID_ProTy = PCNew.ProTy_ID 
                    left join tblProHp as HPNew on HPNew.ID_ProHp = tblPUpPr.ProHp_ID 
                    join tblProUp on tblProUp.ID_ProUp = tblPUpPr.ProUp_ID
                    join tblProHp on tblProHp.ID_ProHp = tblProUp.ProHp_ID
                    join tblProto on tblProto.ID_Proto = tblProHp.Proto_ID 
                    join tblProTy on tblProTy.ID_ProTy = tblProto.ProTy_ID 
                    union
                    SELECT tblProLi.* , tblProHp.Bezeichnung as HPBezeichnung, tblProto.ProTy_ID, tblproto.AufGw_ID, 
                    replace(replace(replace(trim('.' from 
                    CASE
                        WHEN @first = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @first = 'proto' THEN isnull(tblProto.Nummer,@sep)                    
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @second = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @second = 'proto' THEN isnull(tblProto.Nummer,@sep) 
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @third = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @third = 'proto' THEN isnull(tblProto.Nummer,@sep) 
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @fourth = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @fourth = 'proto' THEN isnull(tblProto.Nummer,@sep) 
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @fifth = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @fifth = 'proto' THEN isnull(tblProto.Nummer,@sep) 
                        ELSE ''
                    END),@sep + @sep,@sep),@sep + @sep,@sep),@sep + @sep,@sep) Protokoll, 
                    tblProUp.ID_ProUp, tblProto.ID_Proto, tblProUp.Nummer UpNummer, tblProHp.Nummer HpNummer, tblProto.Nummer PkNummer, tblProTy.Nr PtNummer 
                    from tblProLi
                    join tblProUp on ID_ProUp = ProUp_ID
                    join tblProHp on ID_ProHp = ProHp_ID
                    join tblProto on ID_Proto = Proto_ID 
                    join tblProTy on ID_ProTy = tblProto.ProTy_ID 
                    ) tblProLi";
            // Left joins keep entries that have no person, Mangel, web status, follow-up status or
            // Mangel type.
            sql += " left outer join tblPerso on ID_Perso = Perso_ID ";
            sql += @" left outer join tblMngel on ID_Mngel = tblProLi.Mngel_ID "
                                        + " left outer join tblWebStatu on ID_WeSta = WeSta_ID_Abarbeitung "
                                        + " left outer join tblWebStatuFolge on ID_WsFlg = WsFlg_ID "
                                        + " left outer join tblMngelTypen on ID_MglTy = MglTy_ID ";


            // A key from param overrides the AufGw filter and matches ID_Proto as a quoted
            // literal, with single quotes doubled. With no key and addAufGwWhere false, no WHERE
            // clause is added at all.
            if (aKey != null)
                sql = sql + "where ID_Proto = '" + (aKey?.ToString()?.Replace("'", "''")) + "' ";
            else if (addAufGwWhere)
                sql = sql + " where tblProLi.AufGw_ID = " + chk_tblProLi.eeAufGwPlaceholder;

            // Sorts by the stored list number of the derived table. The definition declares it
            // VARCHAR, so the ordering is textual, for example '10' before '2'.
            sql += " order by tblProLi.Nummer ";
            // The temp table is dropped at the end of the same batch. The text must run as a
            // single batch because the variables and #tempParts exist only within it.
            sql += " drop table #tempParts ";

            return sql;
        }

        /// <summary>
        /// function to write the alternate-sql-command
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            #region create a query of the columns
            string sql = "";
            // Builds the same column list as the default query, including the exclusion of Nummer.
            System.Data.DataSet dsMetaTable = chk_tblProLi.fktGetTableDef();
            List<string> columnNames = new List<string>() { "*" };
            if (dsMetaTable.Tables.Contains("Col"))
            {
                columnNames = new List<string>();
                for (int i = 0; i < dsMetaTable.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dsMetaTable.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!columnNames.Contains(colName) && colName != "Nummer")
                        columnNames.Add(colName);
                }
            }
            #endregion

            // Same structure lookup and part split as the default query, so the AufGw placeholder
            // must be bound here too, even when addAufGwWhere is false.
            sql = @"declare @nparts varchar(50)
                    select @nparts = Value from tblCnfigVario where Kennung = 'Protokollnummernstruktur' and AufGw_ID = " + chk_tblProLi.eeAufGwPlaceholder + @"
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
            // Here tblProLi is the base table, so only its own columns are read and no link-table
            // routes are added.
            sql = sql + " Select tblProLi." + string.Join(", tblProLi.", columnNames);
            sql += " ,tblPerso.Name + ', ' + tblPerso.Vorname as Person ";
            // The most recent status by Datum, matched on the entry's own ProLi_ID.
            sql += " ,(select top 1 StatusText from tblPLiSt left outer join tblProSt on ID_ProSt = ProSt_ID where ID_ProLi = ProLi_ID order by Datum desc) as status ";
            sql += " , ID_Proto ";
            // The date of the top history row of a deadline linked by ProLi_ID, returned as
            // dd.MM.yyyy text.
            sql += @" , (select Top 1 FORMAT( tblTrminHstry.ZeitwertSoll, 'dd.MM.yyyy') from tblTrminHstry 
            left outer join tblTrmin on ID_Trmin = tblTrminHstry.Trmin_ID where ID_ProLi = tblTrmin.ProLi_ID) as TerminTrm ";

            // The numbering logic is the same as in the default query, but it reads Nummer
            // straight from the joined tables. The ProTyNr to ProUpNr aliases read the joined
            // tables as well.
            sql += @" ,replace(replace(replace(trim('.' from 
                    CASE
                        WHEN @first = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @first = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @first = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
	                    WHEN @first = 'proup' THEN isnull(tblProUp.Nummer,@sep)
	                    WHEN @first = 'proli' THEN isnull(tblProLi.Nummer,@sep)
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @second = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @second = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @second = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
	                    WHEN @second = 'proup' THEN isnull(tblProUp.Nummer,@sep)
	                    WHEN @second = 'proli' THEN isnull(tblProLi.Nummer,@sep)
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @third = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @third = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @third = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
	                    WHEN @third = 'proup' THEN isnull(tblProUp.Nummer,@sep)
	                    WHEN @third = 'proli' THEN isnull(tblProLi.Nummer,@sep)
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @fourth = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @fourth = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @fourth = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
	                    WHEN @fourth = 'proup' THEN isnull(tblProUp.Nummer,@sep)
	                    WHEN @fourth = 'proli' THEN isnull(tblProLi.Nummer,@sep)
                        ELSE ''
                    END + @sep + 
                    CASE
                        WHEN @fifth = 'proty' THEN isnull(tblProTy.Nr,@sep)
                        WHEN @fifth = 'proto' THEN isnull(tblProto.Nummer,@sep)
                        WHEN @fifth = 'prohp' THEN isnull(tblProHp.Nummer,@sep)
	                    WHEN @fifth = 'proup' THEN isnull(tblProUp.Nummer,@sep)
	                    WHEN @fifth = 'proli' THEN isnull(tblProLi.Nummer,@sep)
                        ELSE ''
                    END),@sep + @sep,@sep),@sep + @sep,@sep),@sep + @sep,@sep) Nummer, tblProTy.Nr ProTyNr, tblProto.Nummer ProtoNr, tblProHp.Nummer ProHpNr, tblProUp.Nummer ProUpNr, tblProLi.Nummer ProLiNr ";
            sql += " from tblProLi ";
            // The inner joins up the hierarchy drop entries whose ProUp, ProHp, Proto or ProTy row
            // is missing. Only the person join is optional.
            sql += " left outer join tblPerso on ID_Perso = Perso_ID " +
                " join tblProUp on ID_ProUp = ProUp_ID " +
                " join tblProHp on ID_ProHp = ProHp_ID " +
                " join tblProto on ID_Proto = Proto_ID ";
            sql += " join tblProTy on ID_ProTy = tblProto.ProTy_ID ";
            // Filters on the AufGw of the protocol reached through the entry's own chain.
            if (addAufGwWhere)
                sql = sql + " where tblProto.AufGw_ID = " + chk_tblProLi.eeAufGwPlaceholder;

            sql += " order by Nummer ";
            // The temp table is dropped here as well, within the same batch that created it.
            sql += " drop table #tempParts ";

            return sql;
        }

        /// <summary>
        /// function to write the DataSet-definition
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            // Each call returns a new DataSet, whose Tab, Col and Ref tables are filled below.
            System.Data.DataSet dsTables = new zClassDsEmptyTableDef();


            // ID_Tables is read from this row after it has been added, and it is copied into every
            // Col and Ref row as Tables_ID.
            DataRow drTable = dsTables.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblProLi";
            dsTables.Tables["Tab"].Rows.Add(drTable);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            DataRow drCol = dsTables.Tables["Col"].NewRow();
            // This is the primary key. It is the only column given AutoIncStart and AutoInc, with
            // a step of 1.
            drCol["ColumnName"] = "ID_ProLi";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblProLi";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 122100000;
            drCol["AutoInc"] = 1;
            dsTables.Tables["Col"].Rows.Add(drCol);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ProUp_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            drCol = dsTables.Tables["Col"].NewRow();
            // The stored list number. Both queries leave it out of their column list and return it
            // as ProLiNr.
            drCol["ColumnName"] = "Nummer";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung";
            drCol["ColumnType"] = "VARCHAR";

            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "FALSE";
            dsTables.Tables["Col"].Rows.Add(drCol);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            drCol = dsTables.Tables["Col"].NewRow();
            // Optional person, matched by the FK_tblPerso_tblProLi reference row below.
            drCol["ColumnName"] = "Perso_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsTables.Tables["Col"].Rows.Add(drCol);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Datum";
            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsTables.Tables["Col"].Rows.Add(drCol);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            drCol = dsTables.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Sort";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            dsTables.Tables["Col"].Rows.Add(drCol);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            drCol = dsTables.Tables["Col"].NewRow();
            // GUID link to tblMngel. When it is set, the default query fills the Mangel columns
            // and, for MNG/PTK, the Mangel-based status and assignments.
            drCol["ColumnName"] = "Mngel_ID";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            dsTables.Tables["Col"].Rows.Add(drCol);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            DataRow drRef = dsTables.Tables["Ref"].NewRow();
            // The three Ref rows describe the foreign keys to the tables named in
            // eeListReferenceTables.
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblProUp_tblProLi";
            drRef["ColumnName"] = "ProUp_ID";
            drRef["RefTableName"] = "tblProUp";
            drRef["RefColumnName"] = "ID_ProUp";
            dsTables.Tables["Ref"].Rows.Add(drRef);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            drRef = dsTables.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblPerso_tblProLi";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            dsTables.Tables["Ref"].Rows.Add(drRef);
            //++++++++++++++++++++++++++++++++++++++++++++++++++++++
            drRef = dsTables.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblProLi_tblMngel";
            drRef["ColumnName"] = "Mngel_ID";
            drRef["RefTableName"] = "tblMngel";
            drRef["RefColumnName"] = "ID_Mngel";
            dsTables.Tables["Ref"].Rows.Add(drRef);

            return dsTables;
        }

        #endregion
    }
}
