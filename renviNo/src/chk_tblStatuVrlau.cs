/*
 * Describes the tblStatuVrlau table as DataSet metadata and builds two read queries over it that
 * add status, person, firm and position details. fktGetTableDef supplies the column list for both.
 * fktGetSqlQuery can wrap its main select in a T-SQL batch that first fills a #tempPosit temporary
 * table for @AufGwID. It filters by firm, by the linked AufGw and by a condition on Zeitwert from
 * fktGetDateTimeBetweenSelect, then drops the temp table at the end. fktGetAlternateSqlQuery uses
 * the same joins and ordering in one statement, without the temp table, the Position column or
 * those extra filters. Both embed eeAufGwPlaceholder as a T-SQL parameter, so @AufGwID has to be
 * supplied at execution whenever addAufGwWhere is true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using renviNo;

namespace renviNo
{
    public static class chk_tblStatuVrlau
    {
        /// <summary>
        /// Returns a batch of up to three statements: the optional drop-and-fill of #tempPosit, the
        /// main select, and a closing drop. SELECT INTO and DROP produce no result set, so the main
        /// select yields the only rows the caller reads.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // A null param leaves both values null, which skips the firm filter below. param is
            // still passed to fktGetDateTimeBetweenSelect unchanged.
            object DataId = param != null ? param.Data_ID : null;
            string DataIdTyp = param != null ? param.DataIdTyp : null;

            // The returned text becomes one more where condition, but only when it is not blank
            // after trimming. The column name passed for it is Zeitwert.
            string AddWhereAnd = renviNo.fktGetDateTimeBetweenSelect(param, "Zeitwert", "");

            string SqlStatement = "";

            DataSet ds = fktGetTableDef();

            List<string> selectCols = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                // Replaces the wildcard with the defined columns in order, keeping only the first
                // occurrence of a repeated name.
                selectCols = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!(selectCols.Contains(colName))) { selectCols.Add(colName); }
                }
            }

            // Reset to empty. When addAufGwWhere is true, the next block prepends a drop of any
            // leftover #tempPosit and a SELECT INTO that collects persons and positions of the
            // firms linked to @AufGwID through tblFirmaAufGw. Each STUFF(... FOR XML
            // PATH(''),1,2,'') concatenates values with ", " and cuts the first two characters, so
            // ", A, B" becomes "A, B". Ansprechpartner falls back to '0'. Persons without a
            // position are dropped by the ID_Posit test, and each person or position link must
            // belong to @AufGwID or be absent.
            SqlStatement = "";

            // Positionen für AufGw extrahieren
            if (addAufGwWhere)
                SqlStatement = SqlStatement +
                "IF OBJECT_ID(N'tempdb..#tempPosit', N'U') IS NOT NULL drop table #tempPosit; " +
                "   select " +
                " ID_Perso , tblFirma.Name FirmaName, tblFirma.FirmaKuerzel FirmaKuerzel, " +
                " (select STUFF((select ', ' + Bezeichnung " +
                " from tblFiKat " +
                " join tblFirmaFiKat on tblFiKat.ID_FiKat = tblFirmaFiKat.FiKat_ID and tblFirmaFiKat.AufGw_ID = " + eeAufGwPlaceholder + " where tblFirmaFiKat.Firma_ID = tblFirma.ID_Firma FOR XML PATH('')),1,2,'')) Kategorie, " +
                " tblPerso.Vorname + ' ' + tblPerso.Name PersonName, tblPerso.Kürzel, tblPosit.Bez Position, " +
                " case when tblPersoPosit.ProjAnspPart is null then '0' else tblPersoPosit.ProjAnspPart end Ansprechpartner, " +
                " tblPerso.Telefon1, tblPerso.Telefon2, " +
                " (select STUFF((select ', ' + Email " +
                " from tblPersoEmail " +
                " where tblPersoEmail.Perso_ID = tblPerso.ID_Perso FOR XML PATH('')),1,2,'')) Email " +
                " into #tempPosit " +
                " from tblProje " +
                " join tblAuftr on tblAuftr.Proje_ID = tblProje.ID_Proje " +
                " join tblAuftrGwerk on tblAuftrGwerk.Auftr_ID = tblAuftr.ID_Auftr " +
                " join tblFirmaAufGw on tblFirmaAufGw.AufGw_ID = tblAuftrGwerk.ID_AufGw " +
                " join tblFirma on tblFirma.ID_Firma = tblFirmaAufGw.Firma_ID " +
                " left join tblPerso on tblPerso.Firma_ID = tblFirma.ID_Firma " +
                " left join tblPersoAufGw on tblPersoAufGw.Perso_ID = tblPerso.ID_Perso " +
                " left join tblPersoPosit on tblPersoPosit.Perso_ID = tblPerso.ID_Perso " +
                " left join tblPosit on tblPosit.ID_Posit = tblPersoPosit.Posit_ID " +
                " where tblAuftrGwerk.ID_AufGw = " + eeAufGwPlaceholder + " and (tblPersoAufGw.AufGw_ID = " + eeAufGwPlaceholder + " or tblPersoAufGw.AufGw_ID is null) " +
                " and (tblPersoPosit.AufGw_ID = " + eeAufGwPlaceholder + " or tblPersoPosit.AufGw_ID is null) " +
                " and tblPerso.Name != 'unknown' " +
                " and tblPosit.ID_Posit is not null " +
                " order by tblFirma.Name, tblPersoPosit.Rang, tblPerso.Name, tblPerso.Vorname ";


            // Appended after the temp-table block, so the batch runs the main select only once
            // #tempPosit is filled. distinct removes only rows that are identical in every
            // selected column.
            SqlStatement = SqlStatement + "Select distinct tblStatuVrlau." + string.Join(", tblStatuVrlau.", selectCols);

            // per is the person in Perso_ID_Statu, with firm fi. perSc is the person in Perso_ID,
            // with firm fiSc, and feeds the Scan* columns.
            SqlStatement += " ,tblStatuPlanDetail.Statu_ID as StatuID, " +
                " tblStatu.Bezeichnung, " +
                " tblStatuKateg.ID as StatuKategIDintern, " +
                " tblStatuFolge.IndexIntern as FolgeID, " +
                " per.Name, per.Vorname, " +
                " fi.ID_Firma as Firma_ID, fi.Name as Firma, per.ID_Perso, " +
                " perSc.Name as ScanName, perSc.Vorname as ScanVorname,fiSc.Name as ScanFirma, " +
                " AufGw_ID ";
            // A tblStatuExter name matched on the status person's firm and the status replaces
            // tblStatu.Bezeichnung. With no such row, se.ID_StaEx is null and the tblStatu name is
            // returned.
            SqlStatement += " ,tblStatu.Kürzel as StatusKürzel, case when (se.ID_StaEx is null) then tblStatu.Bezeichnung else se.Bezeichnung end as StatusBezeichnung ";
            // The else branch still yields a Position column, so the result has the same columns
            // whether or not the temp table is used.
            SqlStatement += addAufGwWhere ? " ,#tempPosit.Position " : " , null as Position ";
            SqlStatement += " from tblStatuVrlau ";

            // All joins are outer, so a history row is kept even when plan detail, status, person
            // or firm is missing. per and perSc are two aliases of tblPerso, one for each person
            // column.
            SqlStatement += " left outer join tblStatuPlanDetail on ID_StaDe = StaDe_ID " +
            " left outer join tblStatuPlanVerkn on tblStatuPlanDetail.StaPl_ID = tblStatuPlanVerkn.StaPl_ID " +
            " left outer join tblStatu on ID_Statu = Statu_ID " +
            " left outer join tblStatuKateg on ID_StaKa = StaKa_ID " +
            " left outer join tblStatuFolge on ID_StaFo = tblStatu.StaFo_ID " +
            " left outer join tblPerso per on per.ID_Perso = Perso_ID_Statu " +
            " left outer join tblFirma fi on ID_Firma = per.Firma_ID " +
            " left outer join tblPerso perSc on perSc.ID_Perso = Perso_ID " +
            " left outer join tblFirma fiSc on perSc.Firma_ID  = fiSc.ID_Firma " +
            " left outer join tblStatuExter se on se.Firma_ID = per.Firma_ID and tblStatu.ID_Statu = se.Statu_ID ";
            // Joined only under the same condition that created #tempPosit. A person with several
            // positions there produces one row per position.
            if (addAufGwWhere) SqlStatement += " left join #tempPosit on #tempPosit.ID_Perso = per.ID_Perso ";

            List<string> WhereFilters = new List<string>();

            // Only DataIdTyp "TBER" adds a filter, restricting rows to status persons of the given
            // firm. Any other type, or a null Data_ID, adds nothing.
            if (DataId != null)
            {
                if (DataIdTyp == "TBER")
                {
                    // The value is written as a quoted literal with each single quote doubled, so
                    // O'Neil becomes 'O''Neil' and the quote stays inside the literal.
                    WhereFilters.Add("fi.ID_Firma = '" + DataId.ToString().Replace("'", "''") + "'");
                }
            }

            // This tests a column of the left-joined tblStatuPlanVerkn, so history rows with no
            // matching link row drop out when addAufGwWhere is true.
            if (addAufGwWhere) WhereFilters.Add("tblStatuPlanVerkn.AufGw_ID = " + eeAufGwPlaceholder);
            if (AddWhereAnd.Trim() != "") WhereFilters.Add(AddWhereAnd);

            // Conditions are joined with " and ". With none, no where clause is written. For
            // example, addAufGwWhere false, no TBER id and a blank date condition return every
            // history row.
            if (WhereFilters.Count > 0)
            {
                string myWheres = string.Join(" and ", WhereFilters);
                SqlStatement = SqlStatement + " where " + myWheres;
            }


            // Ends with a semicolon because the drop statement follows in the same batch. Rows are
            // grouped by firm, then by status person, with the oldest Zeitwert first.
            SqlStatement += " order by fi.ID_Firma, per.ID_Perso, Zeitwert asc;";

            // Appended regardless of addAufGwWhere. The OBJECT_ID check makes it do nothing when
            // no temp table was created.
            SqlStatement += " IF OBJECT_ID(N'tempdb..#tempPosit', N'U') IS NOT NULL drop table #tempPosit;"; // Temporäre tabelle löschen

            return SqlStatement;
        }



        /// <summary>
        /// Same columns, apart from Position, and the same joins as fktGetSqlQuery, built as a
        /// single statement with no trailing semicolon. Its only filter is the optional AufGw
        /// condition.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string SqlStatement = "";

            DataSet ds = fktGetTableDef();

            List<string> selectCols = new List<string> { "*" };
            if (ds.Tables.Contains("Col"))
            {
                selectCols = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!(selectCols.Contains(colName))) { selectCols.Add(colName); }
                }
            }

            SqlStatement = "Select distinct tblStatuVrlau." + string.Join(", tblStatuVrlau.", selectCols);

            SqlStatement += " ,tblStatuPlanDetail.Statu_ID as StatuID, " +
                " tblStatu.Bezeichnung, " +
                " tblStatuKateg.ID as StatuKategIDintern, " +
                " tblStatuFolge.IndexIntern as FolgeID, " +
                " per.Name, per.Vorname, " +
                " fi.ID_Firma as Firma_ID, fi.Name as Firma, per.ID_Perso, " +
                " perSc.Name as ScanName, perSc.Vorname as ScanVorname, fiSc.Name as ScanFirma, " +
                " AufGw_ID ";
            SqlStatement += " ,tblStatu.Kürzel as StatusKürzel, case when (se.ID_StaEx is null) then tblStatu.Bezeichnung else se.Bezeichnung end as StatusBezeichnung ";
            SqlStatement += " from tblStatuVrlau ";

            SqlStatement += " left outer join tblStatuPlanDetail on ID_StaDe = StaDe_ID " +
            " left outer join tblStatuPlanVerkn on tblStatuPlanDetail.StaPl_ID = tblStatuPlanVerkn.StaPl_ID " +
            " left outer join tblStatu on ID_Statu = Statu_ID " +
            " left outer join tblStatuKateg on ID_StaKa = StaKa_ID " +
            " left outer join tblStatuFolge on ID_StaFo = tblStatu.StaFo_ID " +
            " left outer join tblPerso per on per.ID_Perso = Perso_ID_Statu " +
            " left outer join tblFirma fi on ID_Firma = per.Firma_ID " +
            " left outer join tblPerso perSc on perSc.ID_Perso = Perso_ID " +
            " left outer join tblFirma fiSc on perSc.Firma_ID  = fiSc.ID_Firma " +
            " left outer join tblStatuExter se on se.Firma_ID = per.Firma_ID and tblStatu.ID_Statu = se.Statu_ID ";
            // Without addAufGwWhere, no where clause is written and every tblStatuVrlau row is
            // returned. The ordering below matches fktGetSqlQuery.
            if (addAufGwWhere) SqlStatement = SqlStatement + " where tblStatuPlanVerkn.AufGw_ID = " + eeAufGwPlaceholder;

            SqlStatement += " order by fi.ID_Firma, per.ID_Perso, Zeitwert asc ";

            return SqlStatement;
        }



        /// <summary>
        /// Built fresh on every call: one Tab row, sixteen Col rows and ten Ref rows. Every Col and
        /// Ref row is linked to the Tab row through its ID_Tables value.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet ds = new zClassDsEmptyTableDef();

            var dr = ds.Tables["Tab"].NewRow();
            dr["TableName"] = "tblStatuVrlau";
            ds.Tables["Tab"].Rows.Add(dr);

            // Primary key with AutoIncStart 1400000000 and AutoInc 1. Flags are stored as strings,
            // as in the other definition.
            var drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "ID_StaVr";
            drc["isPK"] = "True";
            drc["PKname"] = "PK_tblStatuVrlau";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "False";
            drc["AutoIncStart"] = 1400000000;
            drc["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "Scanr_ID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "Perso_ID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "StaDe_ID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "BarCo_ID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drc);

            // UNIQUEIDENTIFIER and SMALLDATETIME columns carry ColumnLength 0, while INT columns
            // carry 10.
            drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "Kolli_ID";
            drc["ColumnType"] = "UNIQUEIDENTIFIER";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 0;
            drc["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "VerLs_ID";
            drc["ColumnType"] = "UNIQUEIDENTIFIER";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 0;
            drc["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "LagPl_ID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            // Zeitwert is the column that fktGetSqlQuery passes for the date condition, and both
            // queries sort by it last.
            drc["ColumnName"] = "Zeitwert";
            drc["ColumnType"] = "SMALLDATETIME";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 0;
            drc["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "ZusTe_ID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "rowguid";
            drc["ColumnType"] = "UNIQUEIDENTIFIER";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 0;
            drc["isNullable"] = "False";
            drc["DefaultValue"] = "(newsequentialid())";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "ZeitwertSync";
            drc["ColumnType"] = "SMALLDATETIME";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 0;
            drc["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            // The BIT default is kept as SQL Server text "((0))", with its doubled parentheses.
            drc["ColumnName"] = "Ungültig";
            drc["ColumnType"] = "BIT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 0;
            drc["isNullable"] = "False";
            drc["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            // Second reference to tblPerso besides Perso_ID. The queries join it as per, and its
            // key is FK_tblStatuVrlau_tblPerso1.
            drc["ColumnName"] = "Perso_ID_Statu";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            // HobID has no Ref row below.
            drc["ColumnName"] = "HobID";
            drc["ColumnType"] = "INT";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 10;
            drc["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drc);

            drc = ds.Tables["Col"].NewRow();
            drc["ColumnName"] = "MglBc_ID";
            drc["ColumnType"] = "UNIQUEIDENTIFIER";
            drc["Tables_ID"] = dr["ID_Tables"];
            drc["ColumnLength"] = 0;
            drc["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drc);

            // Ten Ref rows. tblPerso is referenced twice (Perso_ID and Perso_ID_Statu), and
            // eeListReferenceTables holds the nine distinct names in the order they first appear
            // here.
            var drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblStatuVrlau_tblZusTe";
            drRef["ColumnName"] = "ZusTe_ID";
            drRef["RefTableName"] = "tblZusTe";
            drRef["RefColumnName"] = "ID_ZusTe";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblStatuVrlau_tblPerso";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblStatuVrlau_tblBarCo";
            drRef["ColumnName"] = "BarCo_ID";
            drRef["RefTableName"] = "tblBarCo";
            drRef["RefColumnName"] = "ID_BarCo";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblStatuVrlau_tblScanr";
            drRef["ColumnName"] = "Scanr_ID";
            drRef["RefTableName"] = "tblScanr";
            drRef["RefColumnName"] = "ID_Scanr";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblStatuVrlau_tblLagPl";
            drRef["ColumnName"] = "LagPl_ID";
            drRef["RefTableName"] = "tblLagPl";
            drRef["RefColumnName"] = "ID_LagPl";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblStatuVrlau_tblKolli";
            drRef["ColumnName"] = "Kolli_ID";
            drRef["RefTableName"] = "tblKolli";
            drRef["RefColumnName"] = "ID_Kolli";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblStatuVrlau_tblMglBc";
            drRef["ColumnName"] = "MglBc_ID";
            drRef["RefTableName"] = "tblMglBc";
            drRef["RefColumnName"] = "ID_MglBc";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblStatuVrlau_tblPerso1";
            drRef["ColumnName"] = "Perso_ID_Statu";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblStatuVrlau_tblStatuPlanDetail";
            drRef["ColumnName"] = "StaDe_ID";
            drRef["RefTableName"] = "tblStatuPlanDetail";
            drRef["RefColumnName"] = "ID_StaDe";
            ds.Tables["Ref"].Rows.Add(drRef);

            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblStatuVrlau_tblVerLs";
            drRef["ColumnName"] = "VerLs_ID";
            drRef["RefTableName"] = "tblVerLs";
            drRef["RefColumnName"] = "ID_VerLs";
            ds.Tables["Ref"].Rows.Add(drRef);

            return ds;
        }

        /// <summary>
        /// Liste der Tabellen-/Entitätsnamen, die als Referenz-Daten betrachtet werden.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblZusTe", "tblPerso", "tblBarCo", "tblScanr", "tblLagPl", "tblKolli", "tblMglBc", "tblStatuPlanDetail", "tblVerLs" };

        /// <summary>
        /// Platzhalter
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        /// <summary>
        /// A user understandable name of 'tblStatuVrlau'
        /// </summary>
        public static string eeTableNameUserDescription = null;

                /// <summary>
        /// Statement to create table 'tblStatuVrlau'
        /// </summary>
        public static string eeColumnDefinition = null;
    }
}
