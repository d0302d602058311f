/*
 * Describes the tblVerLsInhal table and generates SQL text that reads it. fktGetTableDef builds a
 * schema DataSet with one table row, eleven column rows and five foreign-key rows. Both query
 * builders call it first and use its ordered, de-duplicated ColumnName values as the tblVerLsInhal
 * select list. fktGetSqlQuery returns a single SELECT joined to tblVerLs. fktGetAlternateSqlQuery
 * returns a whole T-SQL batch that fills five session temp tables, unions four row sets tagged by
 * Bereich, sorts the result and drops the temp tables. Neither method runs anything, and the
 * eeAufGwPlaceholder text is left in the returned SQL unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// All members are static and the fields are writable, so any change to them is shared by every
    /// caller and affects every later call.
    /// </summary>
    public static class chk_tblVerLsInhal
    {
        #region Private variables

        /// <summary>
        /// Holds the same five table names that fktGetTableDef writes as RefTableName in its Ref
        /// rows. Neither list is built from the other, so a change to one is not reflected in the
        /// other.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblKolli", "tblScanr", "tblPerso", "tblEinTe", "tblVerLs" };

        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = "Lieferscheininhalt";
        public static string eeColumnDefinition = null;
        #endregion


        #region Deklarationen
        /// <summary>
        /// Builds one SELECT over tblVerLsInhal plus LS_Nr from the joined tblVerLs row. With
        /// addAufGwWhere the rows are limited by comparing tblVerLs.AufGw_ID with the placeholder
        /// text. Without it no WHERE is written, and every line that has a matching tblVerLs row is
        /// returned.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string ret = "";

            // A fresh schema DataSet is built on each call, so the select list always follows the
            // Col rows of fktGetTableDef in the order they were added.
            DataSet dsTableDef = fktGetTableDef();
            // Falls back to tblVerLsInhal.* when the schema has no Col table.
            List<string> colNames = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                // Replaces the '*' fallback rather than extending it, so the star never mixes with
                // named columns.
                colNames = new List<string>();
                for (int r = 0; r < dsTableDef.Tables["Col"].Rows.Count; r++)
                {
                    string columnName = dsTableDef.Tables["Col"].Rows[r]["ColumnName"].ToString();
                    // A ColumnName that was already seen is skipped, so a repeated Col row cannot
                    // put the same column into the select list twice.
                    if (!colNames.Contains(columnName)) { colNames.Add(columnName); }
                }
            }


            // The separator carries the table prefix, so every name is qualified. With the current
            // Col rows this gives 'Select tblVerLsInhal.ID_VerIn, tblVerLsInhal.Scanr_ID, …,
            // tblVerLsInhal.rowguid' (eleven columns). The fallback gives 'tblVerLsInhal.*'.
            ret += "Select tblVerLsInhal." + String.Join(", tblVerLsInhal.", colNames);
            // LS_Nr is unqualified and resolves through the tblVerLs join below.
            ret += " ,LS_Nr ";
            ret += " from tblVerLsInhal ";
            // Inner join: a line whose VerLs_ID has no tblVerLs row is dropped.
            ret += " join tblVerLs on ID_VerLs = tblVerLsInhal.VerLs_ID ";
            if (addAufGwWhere)
            {
                // The result ends with e.g. 'where tblVerLs.AufGw_ID = @AufGwID'. ZeitwertDel is
                // not tested in this query.
                ret += "  where tblVerLs.AufGw_ID = " + eeAufGwPlaceholder;
            }


            return ret;

        }

        /// <summary>
        /// Builds one T-SQL batch that returns tblVerLsInhal lines enriched with part data,
        /// weights, Lager/LagerPlatz names and a joined MangelNr list. addAufGwWhere limits it to
        /// one AufGw, and param.Data_ID, when set, limits it to one tblVerLs row. The temp tables
        /// are created in dependency order: weights, then the EinTe list, then locations read from
        /// that list, then defects, then per-EinTe defect strings read from those defects. The
        /// final UNION reads all of them before they are dropped.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // A null param and a null Data_ID both mean no tblVerLs restriction. Every @VerLs
            // fragment below is written only when lsId is non-null, so the variable is never used
            // undeclared.
            object lsId = param != null ? param.Data_ID : null;
            
            string ret = "";

            DataSet dsTableDef = fktGetTableDef();
            // Same column-list logic as fktGetSqlQuery. colNames leads the select list of all four
            // Bereich branches, which keeps their first columns aligned for the UNION.
            List<string> colNames = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                colNames = new List<string>();
                for (int r = 0; r < dsTableDef.Tables["Col"].Rows.Count; r++)
                {
                    string columnName = dsTableDef.Tables["Col"].Rows[r]["ColumnName"].ToString();
                    if (!colNames.Contains(columnName)) { colNames.Add(columnName); }
                }
            }

            // @AufGw is always declared. Without addAufGwWhere it stays NULL, but then no fragment
            // below compares against it.
            ret = "DECLARE @AufGw int ";


            // Added to the same DECLARE statement, hence the leading comma.
            if (lsId != null) ret += ", @VerLs uniqueidentifier ";

            // The placeholder is quoted, so whatever text stands here becomes a string literal
            // that SQL Server converts to int on assignment. For example, SET @AufGw = '42' gives
            // 42.
            if (addAufGwWhere) ret = ret + " SET @AufGw = '" + eeAufGwPlaceholder + "' ";


            // Single quotes in the id are doubled so the value cannot end its literal early. A
            // GUID string converts to uniqueidentifier here, while a value that is not a valid
            // GUID makes the batch fail at this SET.
            if (lsId != null) ret = ret + " set @VerLs = '" + lsId.ToString().Replace("'", "''") + "' ";

            // #tempHauTeGewicht sums weights per VerLs_ID and HauTe_ID from four UNIONed sources:
            // HauTe reached through the line's EinTe, AnbTe attached to those HauTe through
            // tblHauTeAnbTe, and the same two reached through the EinTe inside the line's Kolli.
            // AnbTe with their own barcode in tblBarCoAnbTe are excluded. Each weight is
            // multiplied by Anzahl, which is 1 for HauTe. Example: HauTe net 120 plus one AnbTe
            // net 4.5 with Anzahl 3 gives ROUND(120 + 13.5, 3) = 133.5.
            ret += "SELECT tempall.VerLs_ID, tempall.HauTe_ID, ROUND(SUM(GewichtNetto * Anzahl), 3) AS GewichtNetto, " +
                    " ROUND(SUM(GewichtVOB * Anzahl), 3) AS GewichtVOB, ROUND(SUM(GewichtBrutto * Anzahl), 3) AS GewichtBrutto, " +
                    " ROUND(SUM(GewichtSonder * Anzahl), 3) AS GewichtSonder " +

                    " INTO #tempHauTeGewicht " +

                    " FROM " +
                    " ( /*Hauptteile mit Gewichten in LS*/ " +
                    " (SELECT VerLs_ID, ID_HauTe AS ID, ID_HauTe AS HauTe_ID, '' AS AnbTe_ID, GewichtBrutto, GewichtNetto, GewichtVOB, " +
                    " GewichtSonder, 1 AS Anzahl " +
                    " FROM tblVerLsInhal " +
                    " INNER JOIN tblBarCo ON tblVerLsInhal.EinTe_ID = tblBarCo.EinTe_ID " +
                    " INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo " +
                    " INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID " +
                    " WHERE tblVerLsInhal.ZeitwertDel IS NULL  ";
            // Each branch is wrapped in parentheses so this optional filter joins only its own
            // WHERE. Only @VerLs narrows these four branches; none of them filters by @AufGw.
            if (lsId != null) ret+= " and VerLs_ID = @VerLs ";
            ret +=      " ) ";
            // UNION, not UNION ALL, so rows equal in every column collapse. A HauTe reached both
            // directly and through a Kolli for the same VerLs_ID is therefore counted once.
            ret +="  UNION " +
                    "/*Anbauteile mit Gewichten in LS*/ " +
                    "(SELECT VerLs_ID, ID_AnbTe AS ID, tblHauTeAnbTE.HauTe_ID AS HauTe_ID, ID_AnbTe AS AnbTe_ID, tblAnbTe.GewichtBrutto, " +
                    "tblAnbTe.GewichtNetto, tblAnbTe.GewichtVOB, tblAnbTe.GewichtSonder, tblHauTeAnbTE.Anzahl AS Anzahl " +
                    "FROM tblVerLsInhal " +
                    "INNER JOIN tblBarCo ON tblVerLsInhal.EinTe_ID = tblBarCo.EinTe_ID " +
                    "INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo " +
                    "INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID " +
                    "INNER JOIN tblHauTeAnbTe ON tblHauTe.ID_HauTe = tblHauTeAnbTe.HauTe_ID " +
                    "INNER JOIN tblAnbTe ON tblHauTeAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe " +
                    "WHERE tblVerLsInhal.ZeitwertDel IS NULL " +
                    " AND tblAnbTe.ID_AnbTe NOT IN (SELECT anbte_ID FROM tblBarCoAnbTe) ";
            // Must precede the closing parenthesis written next so it stays inside this branch.
            if (lsId != null) ret += " and VerLs_ID = @VerLs ";
            ret += " ) ";


        // The Kolli branches reach the EinTe through tblKolliInhal rows of the line's Kolli
        // instead of through tblVerLsInhal.EinTe_ID. Only tblVerLsInhal.ZeitwertDel is tested in
        // them.
        ret+=	"union "+
                "/*Hauptteile mit Gewichten in LS über Kolli*/ "+
                "(SELECT VerLs_ID, ID_HauTe AS ID, ID_HauTe AS HauTe_ID, '' AS AnbTe_ID, GewichtBrutto,GewichtNetto, GewichtVOB, "+
                " GewichtSonder, 1 AS Anzahl "+
                " FROM tblVerLsInhal "+
                " join tblKolliInhal on tblKolliInhal.Kolli_ID = tblVerLsInhal.Kolli_ID "+
                " INNER JOIN tblBarCo ON tblKolliInhal.EinTe_ID = tblBarCo.EinTe_ID "+
                " INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo "+
                " INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID "+
                " WHERE tblVerLsInhal.ZeitwertDel IS NULL  ";
                 if (lsId != null) ret+= " and VerLs_ID = @VerLs ";
                ret += " ) ";
            // AnbTe counterpart of the Kolli branch, with the same exclusion of AnbTe that have
            // their own barcode.
            ret += "UNION " +
                    "/*Anbauteile mit Gewichten in LS über Kolli*/ " +
                    "(SELECT VerLs_ID, ID_AnbTe AS ID, tblHauTeAnbTE.HauTe_ID AS HauTe_ID, ID_AnbTe AS AnbTe_ID, tblAnbTe.GewichtBrutto, tblAnbTe.GewichtNetto, " +
                    " tblAnbTe.GewichtVOB, tblAnbTe.GewichtSonder, tblHauTeAnbTE.Anzahl AS Anzahl " +
                    " FROM tblVerLsInhal " +
                    " join tblKolliInhal on tblKolliInhal.Kolli_ID = tblVerLsInhal.Kolli_ID "+
                    " INNER JOIN tblBarCo ON tblKolliInhal.EinTe_ID = tblBarCo.EinTe_ID " +
                    " INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo " +
                    " INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID " +
                    " INNER JOIN tblHauTeAnbTe ON tblHauTe.ID_HauTe = tblHauTeAnbTe.HauTe_ID " +
                    " INNER JOIN tblAnbTe ON tblHauTeAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe " +
                    " WHERE tblVerLsInhal.ZeitwertDel IS NULL " +
                    " AND tblAnbTe.ID_AnbTe NOT IN (SELECT anbte_ID FROM tblBarCoAnbTe) ";
                    if (lsId != null) ret += " and VerLs_ID = @VerLs ";
                    ret += " ) ";
                // Grouping by VerLs_ID and HauTe_ID folds every AnbTe row into its parent, because
                // those rows carry the parent's HauTe_ID.
                ret += " ) AS tempall " +
                        " GROUP BY tempall.VerLs_ID, tempall.HauTe_ID ";

            #region Lagerplatz über Einte/Kolli
            // #tmpEinteAll lists the EinTe on the selected tblVerLs rows with LfdNr, Anzahl and at
            // most one place id per row. The first branch finds EinTe inside a Kolli on a line and
            // takes the Kolli's tblLagPlInhal place as LagPlKolliEinte_ID. The second finds EinTe
            // booked directly on a line and takes the EinTe's own place as LagPlEinte_ID. The left
            // joins keep EinTe that have no place, with a NULL id.
            ret += "/*Lagerplatz über Einte/Kolli*/  " +
                    "select * " +
                    "INTO #tmpEinteAll " +
                    "from(" +
                    "SELECT distinct ID_EinTe, LfdNr, Anzahl, null AS LagPlEinte_ID,tblLagPlInhal.LagPl_ID AS LagPlKolliEinte_ID " +
                    "FROM tblEinTe " +
                    "INNER JOIN tblKolliInhal ON tblKolliInhal.EinTe_ID = ID_EinTe AND tblKolliInhal.ZeitwertDel IS NULL " +
                    "inner join tblVerLsInhal on tblVerLsInhal.Kolli_ID = tblKolliInhal.Kolli_ID and tblVerLsInhal.ZeitwertDel IS NULL " +
                    "inner join tblVerLs on tblVerLsInhal.VerLs_ID = ID_VerLs " +
                    "left outer join tblLagPlInhal on tblLagPlInhal.Kolli_ID = tblKolliInhal.Kolli_ID AND tblLagPlInhal.ZeitwertDel IS NULL ";
            // The WHERE is written only when some scope applies. With neither filter the temp
            // table spans every tblVerLs row.
            if (addAufGwWhere || lsId != null) { 
                ret += " WHERE ";
                List<string> lScope = new List<string>();
                if (addAufGwWhere) lScope.Add(" tblVerLs.AufGw_ID = @AufGw ");
                if (lsId != null) lScope.Add(" tblVerLs.ID_VerLs = @VerLs ");
                // The fragments carry their own spaces, so joining them with a bare 'and' still
                // gives valid SQL. Both filters together give ' tblVerLs.AufGw_ID = @AufGw and
                // tblVerLs.ID_VerLs = @VerLs '.
                ret += String.Join("and", lScope);
            }
            // An EinTe reached by both branches keeps two rows after the UNION, because its place
            // ids sit in different columns.
            ret +=  "   union "+
                    "   SELECT distinct ID_EinTe, LfdNr, Anzahl, tblLagPlInhal.LagPl_ID AS LagPlEinte_ID, null as LagPlKolliEinte_ID " +
                    "   FROM tblEinTe " +
                    "   inner join tblVerLsInhal on tblVerLsInhal.EinTe_ID = ID_EinTe and tblVerLsInhal.ZeitwertDel IS NULL " +
                    "   inner join tblVerLs on tblVerLsInhal.VerLs_ID = ID_VerLs " +
                    "   left outer join tblLagPlInhal on tblLagPlInhal.EinTe_ID = ID_EinTe AND tblLagPlInhal.ZeitwertDel IS NULL ";
            if (addAufGwWhere || lsId != null)
            {
                ret += " WHERE ";
                List<string> lScope = new List<string>();
                if (addAufGwWhere) lScope.Add(" tblVerLs.AufGw_ID = @AufGw ");
                if (lsId != null) lScope.Add(" tblVerLs.ID_VerLs = @VerLs ");
                ret += String.Join("and", lScope);
            }
            // SQL Server requires an alias on the derived table used by SELECT * INTO.
            ret +=  " ) lp ";

            // #tempEinTeLager turns the place ids into Lager and LagerPlatz names. It prefers the
            // EinTe's own place over the Kolli's and falls back to '' when neither joins. Each
            // #tmpEinteAll row holds only one of the two ids, so an EinTe found by both branches
            // gets two rows here.
            ret +=  "select #tmpEinteAll.ID_EinTe " +
                ",  case when le.ID_Lager is not null then le.Bezeichnung else (case when lk.ID_Lager is not null then lk.Bezeichnung else '' end) end as Lager " +
                ",  case when lpe.ID_LagPl is not null then lpe.Bezeichnung else (case when lpk.ID_LagPl is not null then lpk.Bezeichnung else '' end) end as LagerPlatz " +
                " into #tempEinTeLager " +
                "from #tmpEinteAll " +
                "left outer join tblLagPl lpe on lpe.ID_LagPl = #tmpEinteAll.LagPlEinte_ID " +
                "left outer join tblLager le on le.ID_Lager = lpe.Lager_ID " +
                "left outer join tblLagPl lpk on lpk.ID_LagPl = #tmpEinteAll.LagPlKolliEinte_ID " +
                "left outer join tblLager lk on lk.ID_Lager = lpk.Lager_ID ";
            #endregion

            #region Mängel
            // #tempEinTeMangel collects Mngel rows whose tblMngelTypen.Kuerzel is 'MA', one per
            // EinTe, from three links tagged by unionTyp. Type '1' is a Mngel on a line's Kolli,
            // applied to every EinTe in that Kolli. Type '2' is a Mngel on the whole tblVerLs,
            // applied to EinTe booked directly on its lines. Type '3' is the same tblVerLs Mngel
            // applied to EinTe inside its lines' Kolli. The tag keeps otherwise equal rows from
            // different links apart under UNION.
            ret += "select * into #tempEinTeMangel from (" +
                    "SELECT ID_Mngel,MangelNr,MangelBeschr,Zeitwert,MangelBez,Menge, tblKolliInhal.EinTe_ID, '1' as unionTyp " +
                        "FROM tblMngel " +
                        "join tblMngelTypen on ID_MglTy = MglTy_ID " +
                        "join tblMngelKolli on ID_Mngel = Mngel_ID " +
                        "join tblVerLsInhal on tblVerLsInhal.Kolli_ID = tblMngelKolli.Kolli_ID and tblVerLsInhal.ZeitwertDel is null " +
                        "join tblKolliInhal on tblVerLsInhal.Kolli_ID = tblKolliInhal.Kolli_ID " +
                        "where tblMngelTypen.Kuerzel in ('MA') ";
            // Here the AufGw scope is taken from tblMngel.AufGw_ID, not from tblVerLs.
            if (addAufGwWhere) ret += " and tblMngel.AufGw_ID = @AufGw ";
            if (lsId != null) ret += " and tblVerLsInhal.VerLs_ID = @VerLs ";
            // The EinTe_ID IS NOT NULL test drops lines without a direct EinTe; their Kolli
            // content is reached by type '3'.
            ret +=      "union " +
                        "SELECT ID_Mngel,MangelNr,MangelBeschr,Zeitwert,MangelBez,Menge, EinTe_ID, '2' as unionTyp " +
                        "FROM tblMngel " +
                        "join tblMngelTypen on ID_MglTy = MglTy_ID " +
                        "join tblMngelVerLs on ID_Mngel = Mngel_ID " +
                        "join tblVerLsInhal on tblMngelVerLs.VerLs_ID = tblVerLsInhal.VerLs_ID and ZeitwertDel is null " +
                        "where tblMngelTypen.Kuerzel in ('MA') " +
                        "and tblVerLsInhal.EinTe_ID is not null ";
            if (addAufGwWhere) ret += " and tblMngel.AufGw_ID = @AufGw ";
            if (lsId != null) ret += " and tblVerLsInhal.VerLs_ID = @VerLs ";
            // Differs from type '2' only by joining tblKolliInhal, giving one row per EinTe in
            // each Kolli on the tblVerLs's lines.
            ret +=      "union " +
                        "SELECT ID_Mngel,MangelNr,MangelBeschr,Zeitwert,MangelBez,Menge,tblKolliInhal.EinTe_ID EinTe_ID, '3' as unionTyp " +
                        "FROM tblMngel " +
                        "join tblMngelTypen on ID_MglTy = MglTy_ID " +
                        "join tblMngelVerLs on ID_Mngel = Mngel_ID " +
                        "join tblVerLsInhal on tblMngelVerLs.VerLs_ID = tblVerLsInhal.VerLs_ID and ZeitwertDel is null " +
                        "join tblKolliInhal on tblVerLsInhal.Kolli_ID = tblKolliInhal.Kolli_ID " +
                        "where tblMngelTypen.Kuerzel in ('MA') ";
            if (addAufGwWhere) ret += " and tblMngel.AufGw_ID = @AufGw ";
            if (lsId != null) ret += " and tblVerLsInhal.VerLs_ID = @VerLs ";
            ret += ")tmp " +
                        " order by MangelNr " ;
            #endregion

            #region mängel zusammenfassen
            // #tempEinTeMaengel folds each EinTe's MangelNr values into one string. FOR XML
            // PATH('') concatenates '|' plus the number for every matching row. SUBSTRING(…, 2,
            // 1000) then drops the leading pipe and caps the result at 1000 characters. Example:
            // rows 12 and 15 give '|12|15', then '12|15'. A Mngel found through two links appears
            // twice, since unionTyp keeps both rows. DISTINCT leaves one row per EinTe.
            ret += "SELECT DISTINCT em2.EinTe_ID, " +
                        "SUBSTRING( " +
                              "( " +
                                    "SELECT '|'+ CONVERT(varchar(12), em1.MangelNr) " +
                                    "FROM #tempEinTeMangel em1 " +
                                    "WHERE em1.EinTe_ID = em2.EinTe_ID " +
                                    "ORDER BY em1.EinTe_ID " +
                                    "FOR XML PATH ('') " +
                              "), 2, 1000) [Mängel] " +
                        "into #tempEinTeMaengel " +
                        "FROM #tempEinTeMangel em2 " ;

            #endregion


            #region gesamte query
            // The four Bereich branches are UNIONed inside derived table a, with DISTINCT applied
            // again on top. Every branch must yield the same number of columns in the same order.
            // The result takes its column names from branch 1, so the alias 'Material/Werkstoff'
            // in branch 4 does not rename that column.
            ret += " SELECT distinct *   " +
                   " FROM  ( ";
            #region bereich 1 (Zeitwert)
            // Bereich 1 covers AnbTe with their own barcode in tblBarCoAnbTe, scanned into a Kolli
            // on the line. Inner joins also require tblKolli, tblHauTeAnbTe, tblStkLs, tblPerso
            // and tblScanr rows, so a line lacking any of them is left out. The weights are summed
            // per line, Kolli and EinTe over the DISTINCT inner rows with Anzahl 1, then summed
            // again and rounded to three places.
            ret += " /*bereich1*/ ";
            // These computed columns recur in all four branches. ChkStatusTxt gives '' for 0,
            // 'Additional' for 1 and 'Missing' for anything else, including NULL, which fails both
            // tests. istNichtGedruckt is 1 when AnzahlGedruckt is 0 or NULL and 0 when it is e.g.
            // 3. letzterKolli is the KolliNr the EinTe was most recently removed from, or NULL if
            // it never was. ZeichnungsNr joins e.g. 'A100' and '02' into 'A100_02'. Person,
            // ZeichnungsNr and Material_Werkstoff are NULL when any part is NULL under the default
            // CONCAT_NULL_YIELDS_NULL setting.
            ret += "Select distinct tblVerLsInhal." + String.Join(", tblVerLsInhal.", colNames) +
                        " ,tblAnbTe.TeileNr, tblAnbTe.StapNr, et.LfdNr, tblCuben.Nr AS CubenNr, tblBauGr.Nr AS BauGrNr, tblStkLs.StkLsNr, " +
                        " tblStkLs.StkLsIndex,tblStkLs.StkLsNr + '_' + tblStkLs.StkLsIndex AS ZeichnungsNr, tblStkLs.ZeichnungNr, tblKolli.KolliNr, " +
                        " tblScanr.Bezeichnung AS Scanner, tblPerso.Name + ', ' + tblPerso.Vorname AS Person, " +
                        " (CASE WHEN ChkStatus = 0 THEN '' WHEN ChkStatus = '1' THEN 'Additional' ELSE 'Missing' END) AS ChkStatusTxt, tempall3.GewichtNetto, " +
                        " tempall3.GewichtBrutto, tempall3.GewichtSonder, tempall3.GewichtVOB, tblAnbTe.VersandLänge, tblAnbTe.VersandBreite, " +
                        " tblAnbTe.VersandHöhe, tblPrdkt.Bezeichnung + ' - ' + tblWksto.Bezeichnung AS Material_Werkstoff,'' AS HigherRev, " +
                        " tblStkLs.ID_StkLs AS StkLs_ID, '' AS QS, " +
                        " tempall3.EinTe_ID AS KolEinTe_ID, tblstkLs.AufGw_ID, tblAnbTe.ID_AnbTe as ID_Teil, tblVerLs.LS_Nr, tblVerLs.LS_Nr_ext, " +
                        " tblVerLs.Vorablieferschein " +
                        ",#tempEinTeLager.Lager, #tempEinTeLager.LagerPlatz, tblAnbTe.Achse, tblAnbTe.Ebene " +
                        ",tblHauTeAnbTe.Anzahl as AnzahlSoll,tblAnbTe.Bezeichnung as TeilBez,et.Anzahl,tblAnbTe.Anzeige1, tblAnbTe.Anzeige2 " +
                        " , tblBarCo.Barcode as BCIMAGE, ID_BarCo " +
                        " , istNichtGedruckt = CONVERT(bit, (case when (tblBarCo.AnzahlGedruckt > 0) then 0 else 1 end)), 'noch kein BC gedruckt!' as istNichtGedrucktText " +
                        " , (select top 1 tk.KolliNr from tblKolliInhal tki join tblKolli tk on tk.ID_Kolli = tki.Kolli_ID where " +
                        " tki.EinTe_ID = tempall3.EinTe_ID and tki.ZeitwertDel is not null order by ZeitwertDel desc) as letzterKolli " +
                        " , #tempEinTeMaengel.Mängel " +
                        " , '1' as Bereich " +
                   " FROM (SELECT tempall2.VerLs_ID, tempall2.HauTe_ID, tempall2.AnbTe_ID, tempall2.Kolli_ID, tempall2.ID_VerIn, tempall2.EinTe_ID, " +
                   "  ROUND(SUM(tempall2.GewichtNetto * 1), 3) AS GewichtNetto, ROUND(SUM(tempall2.GewichtVOB * 1), 3) AS GewichtVOB, " +
                   "  ROUND(SUM(tempall2.GewichtBrutto * 1), 3) AS GewichtBrutto, ROUND(SUM(tempall2.GewichtSonder * 1), 3) AS GewichtSonder " +
                   " FROM " +
                   "  (SELECT tempall.VerLs_ID, tempall.HauTe_ID, tempall.AnbTe_ID, tempall.Kolli_ID, " +
                   "  tempall.ID_VerIn, tempall.EinTe_ID, SUM(GewichtNetto * Anzahl) AS GewichtNetto, " +
                   "  SUM(GewichtVOB * Anzahl) AS GewichtVOB, SUM(GewichtBrutto * Anzahl) AS GewichtBrutto, SUM(GewichtSonder * Anzahl) AS GewichtSonder " +
                   "  FROM " +
                   "  ( " +
                   "  SELECT DISTINCT tblVerLsInhal.VerLs_ID, tblVerLsInhal.ID_VerIn, ID_AnbTe AS ID, '' AS HauTe_ID, ID_AnbTe AS AnbTe_ID, GewichtBrutto, GewichtNetto, " +
                   "  GewichtVOB, GewichtSonder, 1 AS Anzahl, tblKolliInhal.Kolli_ID, tblKolliInhal.EinTe_ID, tblVerLs.AufGw_ID " +
                   "  FROM tblVerLsInhal " +
                   "  INNER JOIN tblKolliInhal ON tblVerLsInhal.Kolli_ID = tblKolliInhal.Kolli_ID and tblVerLsInhal.ZeitwertDel IS NULL " +
                   "  INNER JOIN tblBarCo ON tblKolliInhal.EinTe_ID = tblBarCo.EinTe_ID " +
                   "  INNER JOIN tblBarCoAnbTe ON tblBarCoAnbTe.BarCo_ID = tblBarCo.ID_BarCo " +
                   "  INNER JOIN tblAnbTe ON tblBarCoAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe " +
                   "  INNER JOIN tblVerLs ON tblVerLsInhal.VerLs_ID = tblVerLs.ID_VerLs " +
                   "  WHERE ";
            // The WHERE keyword is already written. Scope fragments are joined with 'and' and
            // followed by ' AND ', so the time-window condition always completes the clause.
            // Without scope the clause holds only that condition.
            if (addAufGwWhere || lsId != null)
            {
                List<string> lScope = new List<string>();
                if (addAufGwWhere) lScope.Add(" tblVerLs.AufGw_ID = @AufGw ");
                if (lsId != null) lScope.Add(" tblVerLsInhal.VerLs_ID = @VerLs ");
                ret += String.Join("and", lScope);
                ret += " AND ";
            }
            // A line passes if any of four cases holds for its tblVerLs row. (1) VorabLsVollst is
            // NULL: current Kolli content. (2) RevisionDatum is set and LsAnfordern is NULL: the
            // same. (3) VorabLsVollst is set without RevisionDatum: only lines and Kolli content
            // added at or before VorabLsVollst. (4) RevisionDatum and LsAnfordern are both set:
            // lines added between them, inclusive. In case 4, 'Kolli_ID IS NULL OR a AND (b)'
            // means 'Kolli_ID IS NULL OR (a AND b)'. So with LsAnfordern at 10:00, Kolli content
            // removed at 11:00 counts, while content removed at 09:00 does not.
            ret += " (  (  tblVerLs.VorabLsVollst IS NULL " +
                                  "/*offener VorabLS -> alle ohne ZWDel*/ " +
                                  "AND " +
                                  "tblKolliInhal.ZeitwertDel IS NULL) OR " +
                                 "(tblVerLs.RevisionDatum IS NOT NULL " +
                         "AND tblVerLs.LsAnfordern IS NULL " +
                                   "AND  tblKolliInhal.ZeitwertDel IS NULL)  " +
                   "OR  " +
                   "(tblVerLs.VorabLsVollst IS NOT NULL " +
                         "AND tblVerLs.RevisionDatum IS NULL " +
                   " AND  " +
                   " tblKolliInhal.ZeitwertDel IS NULL " +
                   "AND " +
                   " tblVerLsInhal.ZeitwertAdd <= tblVerLs.VorabLsVollst " +
                   "AND " +
                   " (tblVerLsInhal.Kolli_ID IS NULL " +
                   "OR  " +
                  " tblKolliInhal.ZeitwertAdd <= tblVerLs.VorabLsVollst )   ) OR  " +
                  "(tblVerLs.RevisionDatum IS NOT NULL " +
                  "AND  " +
                   "tblVerLs.LsAnfordern IS NOT NULL " +
                  "AND  " +
                 " tblVerLsInhal.ZeitwertAdd >= tblVerLs.RevisionDatum  " +
                 "	    AND  " +
                   "	    tblVerLsInhal.ZeitwertAdd <= tblVerLs.LsAnfordern  " +
                   "	    AND  " +
                   "	    (tblVerLsInhal.Kolli_ID IS NULL OR   " +
                   "	    tblKolliInhal.ZeitwertAdd <= tblVerLs.LsAnfordern  " +
                   "	    AND  " +
                   "	    (tblKolliInhal.ZeitwertDel IS NULL OR   " +
                   "	    tblKolliInhal.ZeitwertDel > tblVerLs.LsAnfordern) " +
                   "	    ) " +
                   "	    ) " +
                   "   )  " +
                   "   ) AS tempall  " +
                   "   GROUP BY tempall.VerLs_ID, tempall.HauTe_ID, tempall.AnbTe_ID, tempall.Kolli_ID, " +
                   "    tempall.ID_VerIn, tempall.EinTe_ID) AS tempall2  " +
                   "   INNER JOIN tblAnbTe ON tblAnbTe.ID_AnbTe = tempall2.AnbTe_ID  " +
                   "   GROUP BY tempall2.VerLs_ID, tempall2.HauTe_ID, tempall2.AnbTe_ID, tempall2.Kolli_ID, tempall2.ID_VerIn, tempall2.EinTe_ID)  " +
                   "   AS tempall3  " +
                   "  INNER JOIN #tmpEinteAll et ON et.ID_EinTe = tempall3.EinTe_ID " +
                   "  INNER JOIN tblVerLsInhal ON tblVerLsInhal.ID_VerIn = tempall3.ID_VerIn  " +
                   "  INNER JOIN tblVerLs ON tblVerLsInhal.VerLs_ID = tblVerLs.ID_VerLs  " +
                   "  INNER JOIN tblPerso ON tblVerLsInhal.Perso_ID = tblPerso.ID_Perso  " +
                   "  INNER JOIN tblScanr ON tblVerLsInhal.Scanr_ID = tblScanr.ID_Scanr  " +
                   "  INNER JOIN tblBarCo ON tblBarCo.EinTe_ID = tempall3.EinTe_ID " +
                   "  INNER JOIN tblKolli ON tblVerLsInhal.Kolli_ID = tblKolli.ID_Kolli " +
                   "  INNER JOIN tblBarCoAnbTe ON tblBarCoAnbTe.BarCo_ID = tblBarCo.ID_BarCo  " +
                   "  INNER JOIN tblAnbTe ON tblAnbTe.ID_AnbTe = tblBarCoAnbTe.AnbTe_ID  " +
                   "  INNER JOIN tblHauTeAnbTe ON tblHauTeAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe  " +
                   "  INNER JOIN tblStkLs ON tblStkLs.ID_StkLs = tblAnbTe.StkLs_ID  " +
                   "  LEFT OUTER JOIN tblCuben ON tblCuben.ID_Cuben = tblStkLs.Cuben_ID  " +
                   "  LEFT OUTER JOIN tblBauGr ON tblBauGr.ID_BauGr = tblStkLs.BauGr_ID  " +
                   "  LEFT OUTER JOIN tblPrdkt ON tblAnbTe.Prdkt_ID = tblPrdkt.ID_Prdkt  " +
                   "  LEFT OUTER JOIN tblWksto ON tblAnbTe.Wksto_ID = tblWksto.ID_Wksto  " +
                   "  left outer join #tempEinTeLager on #tempEinTeLager.ID_EinTe = et.ID_EinTe " +
                   "  left outer join #tempEinTeMaengel on #tempEinTeMaengel.EinTe_ID = et.ID_EinTe  ";
            #endregion

            // The Bereich literal differs per branch, so this UNION only collapses duplicates that
            // come from the same branch.
            ret += "   UNION   ";

            #region bereich 2 (Zeitwert)
            ret += " /*bereich2*/ ";
            // Bereich 2 covers HauTe scanned into a Kolli on the line. The inner UNION pairs each
            // HauTe row (Anzahl 1) with rows for its AnbTe that lack their own barcode. Those rows
            // carry the parent HauTe_ID, AnbTe_ID '' and Anzahl from tblHauTeAnbTe, so grouping
            // adds their weights into the HauTe line. Example: a HauTe net 120 with one AnbTe net
            // 4.5 and Anzahl 3 shows GewichtNetto 133.5. Both inner parts repeat the time-window
            // rule and also require tblVerLsInhal.ZeitwertDel IS NULL.
            ret += "Select distinct tblVerLsInhal." + String.Join(", tblVerLsInhal.", colNames) +
                        ",tblHauTe.TeileNr, tblHauTe.StapNr, et.LfdNr, tblCuben.Nr AS CubenNr, tblBauGr.Nr AS BauGrNr, tblStkLs.StkLsNr, " +
                        " tblStkLs.StkLsIndex,tblStkLs.StkLsNr + '_' + tblStkLs.StkLsIndex AS ZeichnungsNr, tblStkLs.ZeichnungNr, tblKolli.KolliNr, " +
                        " tblScanr.Bezeichnung AS Scanner, tblPerso.Name + ', ' + tblPerso.Vorname AS Person, " +
                        " (CASE WHEN ChkStatus = 0 THEN '' WHEN ChkStatus = '1' THEN 'Additional' ELSE 'Missing' END) AS ChkStatusTxt, tempall3.GewichtNetto, " +
                        " tempall3.GewichtBrutto, tempall3.GewichtSonder, tempall3.GewichtVOB, tblHauTe.VersandLänge, tblHauTe.VersandBreite, tblHauTe.VersandHöhe, " +
                        " tblPrdkt.Bezeichnung + ' - ' + tblWksto.Bezeichnung AS Material_Werkstoff,'' AS HigherRev, " +
                        " tblStkLs.ID_StkLs as StkLs_ID, '' AS QS, " +
                        " tempall3.EinTe_ID AS KolEinTe_ID, tblStkLs.AufGw_ID, ID_HauTe as ID_Teil, tblVerLs.LS_Nr, tblVerLs.LS_Nr_ext, " +
                        " tblVerLs.Vorablieferschein " +
                        " ,#tempEinTeLager.Lager, #tempEinTeLager.LagerPlatz "+
                        " , tblHauTe.Achse, tblHauTe.Ebene " +
                        " ,tblHauTe.AnzahlSoll,tblHauTe.Bezeichnung as TeilBez,et.Anzahl,tblHauTe.Anzeige1, tblHauTe.Anzeige2" +
                        " , tblBarCo.Barcode as BCIMAGE, ID_BarCo" +
                        " , istNichtGedruckt = CONVERT(bit, (case when (tblBarCo.AnzahlGedruckt > 0) then 0 else 1 end)), 'noch kein BC gedruckt!' as istNichtGedrucktText " +
                        " , (select top 1 tk.KolliNr from tblKolliInhal tki join tblKolli tk on tk.ID_Kolli = tki.Kolli_ID where " +
                        " tki.EinTe_ID = tempall3.EinTe_ID and tki.ZeitwertDel is not null order by ZeitwertDel desc) as letzterKolli " +
                        " , #tempEinTeMaengel.Mängel " +
                        " , '2' as Bereich " +
                   " FROM " +
                   "  ( " +
                   "   (SELECT tempall2.VerLs_ID, tempall2.HauTe_ID, tempall2.AnbTe_ID, tempall2.Kolli_ID, tempall2.ID_VerIn, tempall2.EinTe_ID, " +
                   "  ROUND(SUM(tempall2.GewichtNetto), 3) AS GewichtNetto, ROUND(SUM(tempall2.GewichtVOB), 3) AS GewichtVOB, " +
                   "  ROUND(SUM(tempall2.GewichtBrutto), 3) AS GewichtBrutto, ROUND(SUM(tempall2.GewichtSonder), 3) " +
                   "  AS GewichtSonder " +
                   " FROM " +
                   "   (SELECT tempall.VerLs_ID, tempall.HauTe_ID, tempall.AnbTe_ID, tempall.Kolli_ID, " +
                   "  tempall.ID_VerIn, tempall.EinTe_ID, SUM(GewichtNetto * Anzahl) AS GewichtNetto, " +
                   "  SUM(GewichtVOB * Anzahl) AS GewichtVOB, SUM(GewichtBrutto * Anzahl) " +
                   "    AS GewichtBrutto, SUM(GewichtSonder * Anzahl) AS GewichtSonder " +
                   "  FROM " +
                   "   ( " +
                   "( " +
                   " SELECT tblVerLsInhal.VerLs_ID, tblVerLsInhal.ID_VerIn, ID_HauTe AS ID, " +
                   " ID_HauTe AS HauTe_ID, '' AS AnbTe_ID, GewichtBrutto, GewichtNetto, " +
                   " GewichtVOB, GewichtSonder, 1 AS Anzahl, tblKolliInhal.Kolli_ID, " +
                   " tblKolliInhal.EinTe_ID, tblVerLs.AufGw_ID " +
                   " FROM tblVerLsInhal " +
                   " INNER JOIN tblKolliInhal ON tblVerLsInhal.Kolli_ID = tblKolliInhal.Kolli_ID " +
                   " INNER JOIN tblBarCo ON tblKolliInhal.EinTe_ID = tblBarCo.EinTe_ID " +
                   " INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo " +
                   " INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID " +
                   " INNER JOIN tblVerLs ON tblVerLsInhal.VerLs_ID = tblVerLs.ID_VerLs " +
                   " WHERE tblVerLsInhal.ZeitwertDel IS NULL AND ((tblVerLs.VorabLsVollst IS NULL " +
                   " AND tblKolliInhal.ZeitwertDel IS NULL) OR " +
                   " (tblVerLs.RevisionDatum IS NOT NULL AND tblVerLs.LsAnfordern IS NULL " +
                   " AND  " +
                   " tblKolliInhal.ZeitwertDel IS NULL) OR " +
                   " (tblVerLs.VorabLsVollst IS NOT NULL AND " +
                   " tblVerLs.RevisionDatum IS NULL  " +
                   " AND tblKolliInhal.ZeitwertDel IS NULL AND " +
                   " tblVerLsInhal.ZeitwertAdd <= tblVerLs.VorabLsVollst AND " +
                   " (tblVerLsInhal.Kolli_ID IS NULL OR " +
                   " tblKolliInhal.ZeitwertAdd <= tblVerLs.VorabLsVollst)) OR " +
                   " (tblVerLs.RevisionDatum IS NOT NULL AND " +
                   " tblVerLs.LsAnfordern IS NOT NULL AND " +
                   " tblVerLsInhal.ZeitwertAdd  >= tblVerLs.RevisionDatum " +
                   " AND " +
                   " tblVerLsInhal.ZeitwertAdd <= tblVerLs.LsAnfordern AND " +
                   " (tblVerLsInhal.Kolli_ID IS NULL OR " +
                   " tblKolliInhal.ZeitwertAdd <= tblVerLs.LsAnfordern AND " +
                   " (tblKolliInhal.ZeitwertDel IS NULL OR " +
                   " tblKolliInhal.ZeitwertDel > tblVerLs.LsAnfordern))))) " +

                   " UNION " +
                   " (SELECT tblVerLsInhal.VerLs_ID, tblVerLsInhal.ID_VerIn, ID_AnbTe AS ID, " +
                   " tblHauTeAnbTE.HauTe_ID AS HauTe_ID, '' AS AnbTe_ID, " +
                   " tblAnbTe.GewichtBrutto, tblAnbTe.GewichtNetto, tblAnbTe.GewichtVOB, " +
                   " tblAnbTe.GewichtSonder, tblHauTeAnbTE.Anzahl AS Anzahl, " +
                   " tblKolliInhal.Kolli_ID, tblKolliInhal.EinTe_ID, tblVerLs.AufGw_ID " +
                   " FROM tblVerLsInhal " +
                   " INNER JOIN tblKolliInhal ON tblVerLsInhal.Kolli_ID = tblKolliInhal.Kolli_ID " +
                   " INNER JOIN tblBarCo ON tblKolliInhal.EinTe_ID = tblBarCo.EinTe_ID " +
                   " INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo " +
                   " INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID " +
                   " INNER JOIN tblHauTeAnbTe ON tblHauTe.ID_HauTe = tblHauTeAnbTe.HauTe_ID " +
                   " INNER JOIN tblAnbTe ON tblHauTeAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe " +
                   " INNER JOIN tblVerLs ON tblVerLsInhal.VerLs_ID = tblVerLs.ID_VerLs " +
                   " WHERE tblVerLsInhal.ZeitwertDel IS NULL AND " +
                   " tblAnbTe.ID_AnbTe NOT IN " +
                   " (SELECT anbte_ID FROM tblBarCoAnbTe) AND ((tblVerLs.VorabLsVollst IS NULL " +
                   " AND " +
                   " tblKolliInhal.ZeitwertDel IS NULL) OR " +
                   " (tblVerLs.RevisionDatum IS NOT NULL AND tblVerLs.LsAnfordern IS NULL " +
                   " AND tblKolliInhal.ZeitwertDel IS NULL) OR " +
                   " (tblVerLs.VorabLsVollst IS NOT NULL AND " +
                   " tblVerLs.RevisionDatum IS NULL  AND tblKolliInhal.ZeitwertDel IS NULL AND " +
                   " tblVerLsInhal.ZeitwertAdd <= tblVerLs.VorabLsVollst AND " +
                   " (tblVerLsInhal.Kolli_ID IS NULL OR " +
                   " tblKolliInhal.ZeitwertAdd <= tblVerLs.VorabLsVollst)) OR " +
                   " (tblVerLs.RevisionDatum IS NOT NULL AND " +
                   " tblVerLs.LsAnfordern IS NOT NULL AND " +
                   " tblVerLsInhal.ZeitwertAdd >= tblVerLs.RevisionDatum AND " +
                   " tblVerLsInhal.ZeitwertAdd <= tblVerLs.LsAnfordern AND " +
                   " (tblVerLsInhal.Kolli_ID IS NULL OR " +
                   " tblKolliInhal.ZeitwertAdd <= tblVerLs.LsAnfordern AND " +
                   " (tblKolliInhal.ZeitwertDel IS NULL OR " +
                   " tblKolliInhal.ZeitwertDel > tblVerLs.LsAnfordern)))))) AS tempall " +
                   "   GROUP BY tempall.VerLs_ID, tempall.HauTe_ID, tempall.AnbTe_ID, tempall.Kolli_ID, tempall.ID_VerIn, tempall.EinTe_ID) " +
                   "   AS tempall2 " +
                   "   INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tempall2.HauTe_ID " +
                   "   GROUP BY tempall2.VerLs_ID, tempall2.HauTe_ID, tempall2.AnbTe_ID, tempall2.Kolli_ID, tempall2.ID_VerIn, tempall2.EinTe_ID) " +
                   "  ) " +
                   "  AS tempall3 " +
                   "  INNER JOIN #tmpEinteAll et ON et.ID_EinTe = tempall3.EinTe_ID " +
                   "  INNER JOIN tblVerLsInhal ON tblVerLsInhal.ID_VerIn = tempall3.ID_VerIn " +
                   "  INNER JOIN tblVerLs ON tblVerLsInhal.VerLs_ID = tblVerLs.ID_VerLs " +
                   "  INNER JOIN tblPerso ON tblVerLsInhal.Perso_ID = tblPerso.ID_Perso " +
                   "  INNER JOIN tblScanr ON tblVerLsInhal.Scanr_ID = tblScanr.ID_Scanr " +
                   "  INNER JOIN tblKolli ON tblVerLsInhal.Kolli_ID = tblKolli.ID_Kolli " +
                   "  INNER JOIN tblBarCo ON tblBarCo.EinTe_ID = et.ID_EinTe " +
                   "  INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo " +
                   "  INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID " +
                   "  INNER JOIN tblStkLs ON tblStkLs.ID_StkLs = tblHauTe.StkLs_ID " +
                   "  LEFT OUTER JOIN tblCuben ON tblCuben.ID_Cuben = tblStkLs.Cuben_ID " +
                   "  LEFT OUTER JOIN tblBauGr ON tblBauGr.ID_BauGr = tblStkLs.BauGr_ID " +
                   "  LEFT OUTER JOIN tblPrdkt ON tblHauTe.Prdkt_ID = tblPrdkt.ID_Prdkt " +
                   "  LEFT OUTER JOIN tblWksto ON tblHauTe.Wksto_ID = tblWksto.ID_Wksto " +
                   "  left outer join #tempEinTeLager on #tempEinTeLager.ID_EinTe = et.ID_EinTe " +
                   "  left outer join #tempEinTeMaengel on #tempEinTeMaengel.EinTe_ID = et.ID_EinTe  ";
            // Here the scope filter sits on the branch's outer query, after all joins, and is
            // joined with 'and' as before. Without scope this branch has no WHERE.
            if (addAufGwWhere || lsId != null)
            {
                List<string> lScope = new List<string>();
                if (addAufGwWhere) lScope.Add(" tblVerLs.AufGw_ID = @AufGw ");
                if (lsId != null) lScope.Add(" tblVerLsInhal.VerLs_ID = @VerLs ");
                ret += " WHERE " + String.Join("and", lScope);
            }
            #endregion

            ret += "   UNION   ";

            #region bereich 3 (Zeitwert)
            ret += " /*bereich3*/ ";
            // Bereich 3 covers HauTe booked directly on the line through tblVerLsInhal.EinTe_ID,
            // so KolliNr is '' and KolEinTe_ID is NULL. Weights come from #tempHauTeGewicht
            // matched on HauTe_ID alone and already include attached AnbTe. The inner join drops
            // any HauTe without a row there. The time-window rule omits the Kolli conditions.
            ret += "Select distinct tblVerLsInhal." + String.Join(", tblVerLsInhal.", colNames) +
                        ",tblHauTe.TeileNr, tblHauTe.StapNr, et.LfdNr, tblCuben.Nr AS CubenNr, tblBauGr.Nr AS BauGrNr, tblStkLs.StkLsNr, " +
                        " tblStkLs.StkLsIndex,tblStkLs.StkLsNr + '_' + tblStkLs.StkLsIndex AS ZeichnungsNr, tblStkLs.ZeichnungNr, '' AS KolliNr, " +
                        " tblScanr.Bezeichnung AS Scanner, tblPerso.Name + ', ' + tblPerso.Vorname AS Person, " +
                        " (CASE WHEN ChkStatus = 0 THEN '' WHEN ChkStatus = '1' THEN 'Additional' ELSE 'Missing' END) AS ChkStatusTxt, thg.GewichtNetto, thg.GewichtBrutto, " +
                        " thg.GewichtSonder, thg.GewichtVOB, tblHauTe.VersandLänge, tblHauTe.VersandBreite, tblHauTe.VersandHöhe, " +
                        " tblPrdkt.Bezeichnung + ' - ' + tblWksto.Bezeichnung AS Material_Werkstoff,'' AS HigherRev, " +
                        " tblStkLs.ID_StkLs AS StkLs_ID, '' AS QS, " +
                        " NULL AS KolEinTe_ID, tblVerLs.AufGw_ID, tblHauTe.ID_HauTe as ID_Teil, tblVerLs.LS_Nr, tblVerLs.LS_Nr_ext, " +
                        " tblVerLs.Vorablieferschein " +
                         ",#tempEinTeLager.Lager, #tempEinTeLager.LagerPlatz  , tblHauTe.Achse, tblHauTe.Ebene" +
                         ",tblHauTe.AnzahlSoll,tblHauTe.Bezeichnung as TeilBez,et.Anzahl,tblHauTe.Anzeige1, tblHauTe.Anzeige2 " +
                         " , tblBarCo.Barcode as BCIMAGE, ID_BarCo" +
                         " , istNichtGedruckt = CONVERT(bit, (case when (tblBarCo.AnzahlGedruckt > 0) then 0 else 1 end)), 'noch kein BC gedruckt!' as istNichtGedrucktText " +
                    " , (select top 1 tk.KolliNr from tblKolliInhal tki join tblKolli tk on tk.ID_Kolli = tki.Kolli_ID where " +
                    " tki.EinTe_ID = et.ID_EinTe and tki.ZeitwertDel is not null order by ZeitwertDel desc) as letzterKolli " +
                    " , #tempEinTeMaengel.Mängel " +
                    " , '3' as Bereich " +
                    " FROM tblVerLsInhal " +
                    " INNER JOIN #tmpEinteAll et ON et.ID_EinTe = tblVerLsInhal.EinTe_ID and tblVerLsInhal.ZeitwertDel IS NULL " +
                    " INNER JOIN tblVerLs ON tblVerLsInhal.VerLs_ID = tblVerLs.ID_VerLs " +
                    " INNER JOIN tblBarCo ON tblBarCo.EinTe_ID = et.ID_EinTe " +
                    " INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo " +
                    " INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID " +
                    " INNER JOIN tblStkLs ON tblStkLs.ID_StkLs = tblHauTe.StkLs_ID " +
                    " LEFT OUTER JOIN tblBauGr ON tblBauGr.ID_BauGr = tblStkLs.BauGr_ID " +
                    " LEFT OUTER JOIN tblCuben ON tblCuben.ID_Cuben = tblStkLs.Cuben_ID " +
                    " INNER JOIN tblPerso ON tblPerso.ID_Perso = tblVerLsInhal.Perso_ID " +
                    " INNER JOIN tblScanr ON tblScanr.ID_Scanr = tblVerLsInhal.Scanr_ID " +
                    " INNER JOIN #tempHauTeGewicht AS thg ON thg.HauTe_ID = tblBarCoHauTe.HauTe_ID " +
                    " LEFT OUTER JOIN tblPrdkt ON tblHauTe.Prdkt_ID = tblPrdkt.ID_Prdkt " +
                    " LEFT OUTER JOIN tblWksto ON tblHauTe.Wksto_ID = tblWksto.ID_Wksto " +
                    " left outer join #tempEinTeLager on #tempEinTeLager.ID_EinTe = et.ID_EinTe " +
                    " left outer join #tempEinTeMaengel on #tempEinTeMaengel.EinTe_ID = et.ID_EinTe " +
                    " WHERE  " +
                    " ( " +
                    " (tblVerLs.VorabLsVollst IS NULL " +
                    " )  " +
                    " OR " +
                    " (tblVerLs.RevisionDatum IS NOT NULL " +
                    " AND " +
                    " tblVerLs.LsAnfordern IS NULL " +
                    " )  " +
                    " OR " +
                    " (tblVerLs.VorabLsVollst IS NOT NULL " +

                    " AND " +
                    " tblVerLs.RevisionDatum IS NULL " +
                    " AND " +
                    " tblVerLsInhal.ZeitwertAdd <= tblVerLs.VorabLsVollst) " +
                    " OR " +
                    " (tblVerLs.RevisionDatum IS NOT NULL " +
                    " AND tblVerLs.LsAnfordern IS NOT NULL " +
                    " AND tblVerLsInhal.ZeitwertAdd >= tblVerLs.RevisionDatum " +
                    " AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.LsAnfordern)" +
                    " ) ";
            // Appended after the closing parenthesis of the time-window group, so the scope
            // applies to every case of it.
            if (addAufGwWhere) ret += " AND tblVerLs.AufGw_ID = @AufGw ";
            if (lsId != null) ret += " AND tblVerLsInhal.VerLs_ID = @VerLs ";
            #endregion


            ret += "   UNION   ";

            #region bereich 4 (Zeitwert)
            ret += " /*bereich4*/ ";
            // Bereich 4 covers AnbTe with their own barcode booked directly on the line. The
            // weights are the AnbTe's own values, neither summed nor multiplied, and AnzahlSoll
            // comes from tblHauTeAnbTe.Anzahl. An AnbTe linked to several HauTe can therefore
            // yield one row per link when the Anzahl values differ. KolliNr is '' and KolEinTe_ID
            // is NULL, as in Bereich 3.
            ret += "Select distinct tblVerLsInhal." + String.Join(", tblVerLsInhal.", colNames) +
                        ",tblAnbTe.TeileNr, tblAnbTe.StapNr, et.LfdNr, tblCuben.Nr AS CubenNr, tblBauGr.Nr AS BauGrNr, tblStkLs.StkLsNr, " +
                        " tblStkLs.StkLsIndex,tblStkLs.StkLsNr + '_' + tblStkLs.StkLsIndex AS ZeichnungsNr, tblStkLs.ZeichnungNr, '' AS KolliNr, " +
                        " tblScanr.Bezeichnung AS Scanner, tblPerso.Name + ', ' + tblPerso.Vorname AS Person, " +
     "(CASE WHEN ChkStatus = 0 THEN '' WHEN ChkStatus = '1' THEN 'Additional' ELSE 'Missing' END) AS ChkStatusTxt, tblAnbTe.GewichtNetto, tblAnbTe.GewichtBrutto, " +
                        " tblAnbTe.GewichtSonder, tblAnbTe.GewichtVOB,tblAnbTe.VersandLänge, tblAnbTe.VersandBreite, tblAnbTe.VersandHöhe, " +
                        " tblPrdkt.Bezeichnung + ' - ' + tblWksto.Bezeichnung AS 'Material/Werkstoff','' AS HigherRev, " +
                        " tblStkLs.ID_StkLs AS StkLs_ID, '' AS QS, " +
                        " NULL AS KolEinTe_ID, tblVerLs.AufGw_ID, tblAnbTe.ID_AnbTe as ID_Teil, tblVerLs.LS_Nr, tblVerLs.LS_Nr_ext, " +
                        " tblVerLs.Vorablieferschein " +
                    ",#tempEinTeLager.Lager, #tempEinTeLager.LagerPlatz  , tblAnbTe.Achse, tblAnbTe.Ebene" +
                    ",tblHauTeAnbTe.Anzahl as AnzahlSoll,tblAnbTe.Bezeichnung as TeilBez,et.Anzahl,tblAnbTe.Anzeige1, tblAnbTe.Anzeige2 " +
                    " , tblBarCo.Barcode as BCIMAGE, ID_BarCo " +
                    " , istNichtGedruckt = CONVERT(bit, (case when (tblBarCo.AnzahlGedruckt > 0) then 0 else 1 end)), 'noch kein BC gedruckt!' as istNichtGedrucktText " +
                    " , (select top 1 tk.KolliNr from tblKolliInhal tki join tblKolli tk on tk.ID_Kolli = tki.Kolli_ID where " +
                    " tki.EinTe_ID = et.ID_EinTe and tki.ZeitwertDel is not null order by ZeitwertDel desc) as letzterKolli " +
                    " , #tempEinTeMaengel.Mängel " +
                    " , '4' as Bereich " +
                   " FROM tblVerLsInhal " +
                   " INNER JOIN #tmpEinteAll et ON et.ID_EinTe = tblVerLsInhal.EinTe_ID and tblVerLsInhal.ZeitwertDel IS NULL " +
                   " INNER JOIN tblVerLs ON tblVerLsInhal.VerLs_ID = tblVerLs.ID_VerLs " +
                   " INNER JOIN tblBarCo ON tblBarCo.EinTe_ID = et.ID_EinTe " +
                   " INNER JOIN tblBarCoAnbTe ON tblBarCoAnbTe.BarCo_ID = tblBarCo.ID_BarCo " +
                   " INNER JOIN tblAnbTe ON tblAnbTe.ID_AnbTe = tblBarCoAnbTe.AnbTe_ID " +
                   " INNER JOIN tblHauTeAnbTe ON tblAnbTe.ID_AnbTe = tblHauTeAnbTe.AnbTe_ID " +
                   " INNER JOIN tblStkLs ON tblStkLs.ID_StkLs = tblAnbTe.StkLs_ID " +
                   " LEFT OUTER JOIN tblBauGr ON tblBauGr.ID_BauGr = tblStkLs.BauGr_ID " +
                   " LEFT OUTER JOIN tblCuben ON tblCuben.ID_Cuben = tblStkLs.Cuben_ID " +
                   " INNER JOIN tblPerso ON tblPerso.ID_Perso = tblVerLsInhal.Perso_ID " +
                   " INNER JOIN tblScanr ON tblScanr.ID_Scanr = tblVerLsInhal.Scanr_ID " +
                   " LEFT OUTER JOIN tblPrdkt ON tblAnbTe.Prdkt_ID = tblPrdkt.ID_Prdkt " +
                   " LEFT OUTER JOIN tblWksto ON tblAnbTe.Wksto_ID = tblWksto.ID_Wksto " +
                   " left outer join #tempEinTeLager on #tempEinTeLager.ID_EinTe = et.ID_EinTe " +
                   " left outer join #tempEinTeMaengel on #tempEinTeMaengel.EinTe_ID = et.ID_EinTe " +
                   " WHERE  " +
                   " ( " +
                   " (tblVerLs.VorabLsVollst IS NULL) " +
                   " OR " +
                   " (tblVerLs.RevisionDatum IS NOT NULL AND tblVerLs.LsAnfordern IS NULL " +
                   " )  " +
                   " OR " +
                   " (tblVerLs.VorabLsVollst IS NOT NULL " +

                   " AND tblVerLs.RevisionDatum IS NULL " +
                   " AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.VorabLsVollst) " +
                   " OR " +
                   " (tblVerLs.RevisionDatum IS NOT NULL AND tblVerLs.LsAnfordern IS NOT NULL " +
                   " AND tblVerLsInhal.ZeitwertAdd >= tblVerLs.RevisionDatum " +
                   " AND tblVerLsInhal.ZeitwertAdd <= tblVerLs.LsAnfordern)" +
                   " )   ";
            // Same placement as in Bereich 3: after the time-window group.
            if (addAufGwWhere) ret += " AND tblVerLs.AufGw_ID = @AufGw ";
            if (lsId != null) ret += " AND tblVerLsInhal.VerLs_ID = @VerLs ";
            // Closes derived table a, opened after SELECT distinct *.
            ret += " ) a";
            #endregion


            // Rows are ordered by place first, then by last Kolli, KolliNr and part numbers; SQL
            // Server sorts NULLs first in ascending order. Each temp table is created by SELECT …
            // INTO, so none of them may exist in the session when the batch starts. They are
            // dropped here in the order they were created.
            ret += " ORDER BY Lager,LagerPlatz,letzterKolli,KolliNr, StkLsNr, StkLsIndex,TeileNr " +
                    "    DROP TABLE #tempHauTeGewicht " +
                    "    drop table #tmpEinteAll " +
                    "    drop table #tempEinTeLager " +
                    "    drop table #tempEinTeMangel " +
                    "    drop table #tempEinTeMaengel ";
            #endregion 

            // Returns text only; nothing is executed here.
            return ret;
        }

        
        /// <summary>
        /// Builds the in-memory schema description of tblVerLsInhal: one Tab row, eleven Col rows
        /// in select-list order and five Ref rows. Each call returns a new DataSet, so a caller may
        /// change it without affecting later calls. Both query builders read only ColumnName from
        /// it.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            // Tab, Col and Ref must exist in this DataSet. DataSet.Tables[name] returns null for
            // an unknown name, so a missing table fails at its first NewRow.
            DataSet ds = new zClassDsEmptyTableDef();

            // The row is added to Tab before ID_Tables is read below, so every Col and Ref row
            // stores whatever value the row holds after being added.
            DataRow drTable = ds.Tables["Tab"].NewRow();
            drTable["TableName"] = "tblVerLsInhal";
            ds.Tables["Tab"].Rows.Add(drTable);

            // ID_VerIn, Scanr_ID and Perso_ID all carry isPK 'True' under one PKname, forming a
            // composite key. Flags are stored as the strings 'True' and 'False'.
            DataRow drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_VerIn";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblVerLsInhal";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            // ID_VerIn values start at 900000000 and step by 1. Bereich 1 and 2 use ID_VerIn to
            // join their aggregates back to tblVerLsInhal.
            drCol["AutoIncStart"] = 900000000;
            drCol["AutoInc"] = 1;

            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Scanr_ID";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblVerLsInhal";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblVerLsInhal";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drCol);

            // UNIQUEIDENTIFIER, matching the type of @VerLs that fktGetAlternateSqlQuery compares
            // against it. Length 0 is used for every non-INT type here.
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "VerLs_ID";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drCol);

            // EinTe_ID and Kolli_ID are nullable. The batch tests Kolli_ID IS NULL and EinTe_ID IS
            // NOT NULL to tell which of the two a line carries.
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "EinTe_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Kolli_ID";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drCol);

            // ZeitwertAdd is required, so every line can be compared with VorabLsVollst,
            // RevisionDatum and LsAnfordern. ZeitwertDel below is nullable, and the batch keeps
            // only lines where it is NULL.
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ZeitwertAdd";
            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ZeitwertDel";
            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drCol);

            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ZeitwertCheck";
            drCol["ColumnType"] = "SMALLDATETIME";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(drCol);

            // The default is stored as the SQL expression text '((0))', which ChkStatusTxt renders
            // as ''.
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ChkStatus";
            drCol["ColumnType"] = "TINYINT";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            drCol["DefaultValue"] = "((0))";
            ds.Tables["Col"].Rows.Add(drCol);

            // The default newsequentialid() is likewise stored as expression text.
            drCol = ds.Tables["Col"].NewRow();
            drCol["ColumnName"] = "rowguid";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTable["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "(newsequentialid())";
            ds.Tables["Col"].Rows.Add(drCol);

            // One Ref row per foreign key, tied to the Tab row through Tables_ID in the same way
            // as the Col rows.
            DataRow drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblVerLsInhal_tblKolli";
            drRef["ColumnName"] = "Kolli_ID";
            drRef["RefTableName"] = "tblKolli";
            drRef["RefColumnName"] = "ID_Kolli";
            ds.Tables["Ref"].Rows.Add(drRef);


            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblVerLsInhal_tblScanr";
            drRef["ColumnName"] = "Scanr_ID";
            drRef["RefTableName"] = "tblScanr";
            drRef["RefColumnName"] = "ID_Scanr";
            ds.Tables["Ref"].Rows.Add(drRef);


            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblVerLsInhal_tblPerso";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(drRef);


            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblVerLsInhal_tblEinTe";
            drRef["ColumnName"] = "EinTe_ID";
            drRef["RefTableName"] = "tblEinTe";
            drRef["RefColumnName"] = "ID_EinTe";
            ds.Tables["Ref"].Rows.Add(drRef);


            drRef = ds.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTable["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblVerLsInhal_tblVerLs";
            drRef["ColumnName"] = "VerLs_ID";
            drRef["RefTableName"] = "tblVerLs";
            drRef["RefColumnName"] = "ID_VerLs";
            ds.Tables["Ref"].Rows.Add(drRef);


            // Returns the filled DataSet; no database is touched.
            return ds;
        }
        #endregion
    }
}
