/*
 * Builds the SQL text and the in-memory schema description for the tblLagPlInhal table.
 * fktGetTableDef fills a DataSet with one table row, eleven column rows and six foreign-key rows.
 * fktGetSqlQuery reads those column rows back to build its select list, so the schema description
 * decides what the plain query returns. fktGetAlternateSqlQuery instead returns a multi-statement
 * T-SQL batch. The batch stages three temporary tables, unions five kinds of storage-place content
 * into one weighted, descriptive result, and then drops the temp tables. Neither method runs SQL;
 * when the AufGw filter is requested, the text carries the eeAufGwPlaceholder string where the
 * value belongs.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblLagPlInhal
    {
        /// <summary>
        /// Returns a single SELECT over tblLagPlInhal whose columns come from the "Col" rows of
        /// fktGetTableDef, in the order they were added there. With addAufGwWhere it also joins
        /// through tblLagPl to tblLagerAufGw, so only content whose storage place belongs to a
        /// storehouse linked to the placeholder AufGw is returned.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSQL = "";
            // The definition is rebuilt on every call, so any change to fktGetTableDef shows up
            // here at once.
            DataSet tableDef = fktGetTableDef();
            // "*" is only a fallback for a definition without a "Col" table; it then yields
            // "Select tblLagPlInhal.*".
            var listcols = new List<string> { "*" };
            if (tableDef.Tables.Contains("Col"))
            {
                listcols = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    string strColName = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate column names are kept once, so a column listed twice in the
                    // definition cannot appear twice in the select list.
                    if (!listcols.Contains(strColName))
                        listcols.Add(strColName);
                }
            }
            // Only the first column gets its "tblLagPlInhal." prefix from the literal; string.Join
            // puts the prefix in front of every later column through the separator. For example,
            // ID_LagIn and Scanr_ID become "Select tblLagPlInhal.ID_LagIn,
            // tblLagPlInhal.Scanr_ID". The prefix matters because the joined tables can carry
            // columns with the same names.
            strSQL = "Select tblLagPlInhal." + string.Join(", tblLagPlInhal.", listcols);
            strSQL = strSQL ?? "";

            strSQL += " from tblLagPlInhal ";
            if (addAufGwWhere)
            {
                // The leading "join" needs the trailing space of " from tblLagPlInhal ", and each
                // fragment ends or starts with a space so the pieces do not run together.
                strSQL += "join tblLagPl on ID_LagPl = LagPl_ID " +
                    "  join tblLagerAufGw on tblLagPl.Lager_ID = tblLagerAufGw.Lager_ID ";
                // The placeholder is appended bare, not quoted. Whatever replaces it later must
                // therefore be valid SQL at this spot, such as a number or a parameter name.
                strSQL += " where AufGw_ID = " + eeAufGwPlaceholder;
            }

            return strSQL;
        }

        /// <summary>
        /// Returns one T-SQL batch. It first fills #tempHauTeGewicht with weights per storage place
        /// and HauTe, #tempLagerAdress with each storehouse's address IDs, and #tempKolliWithPart
        /// with packages that still have content. It then unions five branches: AnbTe with their
        /// own barcode inside a Kolli, HauTe inside a Kolli, HauTe stored directly, AnbTe stored
        /// directly, and Kolli without live content. All five branches must keep the same column
        /// count and order for the UNION to compile.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // With a null param, both values are null and no Firma filter is added.
            var perso_id = param?.Perso_ID;
            var firma_id = param?.Firma_ID;

            string strSQL = "";

            DataSet tableDef = fktGetTableDef();
            var listcols = new List<string> { "*" };
            if (tableDef.Tables.Contains("Col"))
            {
                listcols = new List<string>();
                for (int i = 0; i < tableDef.Tables["Col"].Rows.Count; i++)
                {
                    string strColName = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listcols.Contains(strColName))
                        listcols.Add(strColName);
                }
            }

            bool rfidUsedToRestrictZiel = false;

            // The placeholder text lands inside quotes as a string literal assigned to an int
            // variable. SQL Server converts it implicitly, so whatever replaces the placeholder
            // must be a plain integer.
            if (addAufGwWhere)
                strSQL += "DECLARE @AufGwId int " +
                    " SET @AufGwId = '" + eeAufGwPlaceholder + "'   ";


            // A blank or whitespace-only Firma value counts as absent, just like null.
            if (firma_id != null && firma_id.ToString().Trim() != "")
            {
                // Doubling each single quote keeps a value such as O'Neil inside the string
                // literal. The literal is then converted to int when assigned to @FirmaId.
                strSQL += "DECLARE @FirmaId int " +
                " SET @FirmaId = '" + firma_id?.ToString().Replace("'", "''") + "' ";

                // This flag is the only switch for the Firma filters appended to every branch
                // below.
                rfidUsedToRestrictZiel = true;

            }

            // The first half of this temp table takes each HauTe once, with Anzahl 1. The second
            // half takes each AnbTe attached to a HauTe through tblHauTeAnbTe, using the link's
            // Anzahl. Grouping by storage place and HauTe then sums weight times Anzahl. For
            // example, a HauTe with net weight 10 and an attached AnbTe with net weight 1.5 and
            // Anzahl 4 gives 10 + 6 = 16. UNION drops rows that are equal in every column.
            strSQL += " SELECT tempall.LagPl_ID, tempall.HauTe_ID, ROUND(SUM(GewichtNetto * Anzahl), 3) AS GewichtNetto, " +
                "ROUND(SUM(GewichtVOB * Anzahl), 3) AS GewichtVOB, ROUND(SUM(GewichtBrutto * Anzahl), 3) AS GewichtBrutto, " +
                " ROUND(SUM(GewichtSonder * Anzahl), 3) AS GewichtSonder " +
                " INTO #tempHauTeGewicht " +
                " FROM " +
                " ((SELECT LagPl_ID, ID_HauTe AS ID, ID_HauTe AS HauTe_ID, '' AS AnbTe_ID, GewichtBrutto, GewichtNetto, GewichtVOB, GewichtSonder, 1 AS Anzahl " +
                " FROM tblLagPlInhal inner join " +
                "tblLagPl ON tblLagPl.ID_LagPl = tblLagPlInhal.LagPl_ID INNER JOIN " +
                " tblLager ON tblLager.ID_Lager = tblLagPl.Lager_ID INNER JOIN" +
                " tblBarCo ON tblLagPlInhal.EinTe_ID = tblBarCo.EinTe_ID INNER JOIN " +
                " tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo INNER JOIN " +
                " tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID " +
                " WHERE tblLagPlInhal.ZeitwertDel IS NULL ";
            // These filters go inside the first half before its closing parenthesis. AufGw_ID and
            // Firma_ID are unqualified, so they must stay unambiguous across the joined tables.
            if (addAufGwWhere) strSQL += " and AufGw_ID = @AufGwId ";
            if (rfidUsedToRestrictZiel) strSQL += " and Firma_ID = @FirmaId ";

            // AnbTe that have a row in tblBarCoAnbTe are left out here, because those are reported
            // by their own branches further down. Counting them here as well would add their
            // weight twice.
            strSQL += " ) " +
                " UNION " +
                " (SELECT LagPl_ID, ID_AnbTe AS ID, tblHauTeAnbTE.HauTe_ID AS HauTe_ID, ID_AnbTe AS AnbTe_ID, tblAnbTe.GewichtBrutto," +
                " tblAnbTe.GewichtNetto, tblAnbTe.GewichtVOB, tblAnbTe.GewichtSonder, " +
                " tblHauTeAnbTE.Anzahl AS Anzahl " +
                " FROM tblLagPlInhal INNER JOIN " +
                "tblLagPl ON tblLagPl.ID_LagPl = tblLagPlInhal.LagPl_ID INNER JOIN " +
                " tblLager ON tblLager.ID_Lager = tblLagPl.Lager_ID INNER JOIN" +
                " tblBarCo ON tblLagPlInhal.EinTe_ID = tblBarCo.EinTe_ID INNER JOIN " +
                " tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo INNER JOIN " +
                " tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID INNER JOIN " +
                " tblHauTeAnbTe ON tblHauTe.ID_HauTe = tblHauTeAnbTe.HauTe_ID INNER JOIN " +
                " tblAnbTe ON tblHauTeAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe " +
                " WHERE " +
                " (tblLagPlInhal.ZeitwertDel IS NULL " +
                " and tblAnbTe.ID_AnbTe NOT IN " +
                " (SELECT anbte_ID " +
                " from tblBarCoAnbTe)) ";

            // This repeats the filters for the second half; the " ))" that follows closes both
            // that half and the derived table.
            if (addAufGwWhere) strSQL += " and AufGw_ID = @AufGwId ";
            if (rfidUsedToRestrictZiel) strSQL += " and Firma_ID = @FirmaId ";
            // #tempLagerAdress joins each storehouse's address IDs with "|" through FOR XML PATH.
            // SUBSTRING from position 2 drops the leading "|" and caps the result at 1000
            // characters; for example, IDs 5 and 12 give "|5|12", which becomes "5|12".
            // #tempKolliWithPart then holds each Kolli with at least one tblKolliInhal row whose
            // ZeitwertDel is null. The first result branch follows: AnbTe with their own barcode
            // packed in a Kolli that sits on a storage place. Their weights are summed per content
            // row, Kolli and EinTe, then summed again and rounded to three decimals.
            strSQL += " ))" +
                " AS tempall " +
                " GROUP BY tempall.LagPl_ID, tempall.HauTe_ID " +
                "  " +
                " SELECT DISTINCT la2.Lager_ID, SUBSTRING( " +
                " (SELECT '|'+ CONVERT(varchar(12), la1.Adres_ID) " +
                " FROM tblLagerAdres la1 " +
                " WHERE la1.Lager_ID = la2.Lager_ID " +
                " ORDER BY la1.Lager_ID " +
                " FOR XML PATH ('')), 2, 1000) [lagerAdressID] into #tempLagerAdress " +
                " FROM tblLagerAdres la2 " +
                "  " +
                " select distinct ID_Kolli into #tempKolliWithPart " +
                " from tblKolli " +
                " join tblKolliInhal on ID_Kolli = Kolli_ID and ZeitwertDel is null " +
                " " +
                "  SELECT tempall3.ID_LagIn, tblAnbTe.TeileNr, tblEinTe.LfdNr, tblCuben.Nr AS CubenNr, tblBauGr.Nr AS BauGrNr, " +
                "tblStkLs.StkLsNr, tblStkLs.StkLsIndex, tblKolli.KolliNr, " +
                " tblLagPlInhal.Scanr_ID,tblScanr.Bezeichnung AS Scanner, tblLagPlInhal.Perso_ID, tblPerso.Name + ', ' + tblPerso.Vorname AS Person, " +
                "tblLagPlInhal.LagPl_ID, " +
                " tblLagPlInhal.EinTe_ID, tblLagPlInhal.Kolli_ID, tblLagPlInhal.Zeitwert,tblLagPlInhal.ZeitwertDel, tblLagPlInhal.ZeitwertCheck, " +
                " tempall3.GewichtNetto, tempall3.GewichtBrutto, tempall3.GewichtSonder, tempall3.GewichtVOB, tblStkLs.AufGw_ID, NULL AS KolEinTe_ID, " +
                " tblLager.ID_Lager, tblLager.Bezeichnung as Lager,tblLagPl.Bezeichnung as Lagerplatz, tblLager.Firma_ID as LagerFirma, " +
                " tblAnbTe.ID_AnbTe as ID_Teil, tblStkLs.ID_StkLs ,#tempLagerAdress.lagerAdressID " +
                " FROM " +
                " ( " +
                " SELECT tempall2.LagPl_ID, tempall2.HauTe_ID, tempall2.AnbTe_ID, tempall2.Kolli_ID, tempall2.ID_LagIn, tempall2.EinTe_ID, " +
                " ROUND(SUM(tempall2.GewichtNetto * 1), 3) AS GewichtNetto, " +
                " ROUND(SUM(tempall2.GewichtVOB * 1), 3) AS GewichtVOB, " +
                " ROUND(SUM(tempall2.GewichtBrutto * 1), 3) AS GewichtBrutto, " +
                " ROUND(SUM(tempall2.GewichtSonder * 1), 3) AS GewichtSonder " +
                " from ( " +
                " SELECT tempall.LagPl_ID, tempall.HauTe_ID, tempall.AnbTe_ID, tempall.Kolli_ID, tempall.ID_LagIn, tempall.EinTe_ID, " +
                " SUM(GewichtNetto * Anzahl) AS GewichtNetto, " +
                " SUM(GewichtVOB * Anzahl) AS GewichtVOB, " +
                " SUM(GewichtBrutto * Anzahl) AS GewichtBrutto, " +
                " SUM(GewichtSonder * Anzahl) AS GewichtSonder " +
                " FROM " +
                " ( " +
                " SELECT DISTINCT " +
                " tblLagPlInhal.LagPl_ID, tblLagPlInhal.ID_LagIn, ID_AnbTe AS ID, '' AS HauTe_ID, ID_AnbTe AS AnbTe_ID, GewichtBrutto, GewichtNetto, GewichtVOB, " +
                " GewichtSonder, 1 AS Anzahl, tblKolliInhal.Kolli_ID, tblKolliInhal.EinTe_ID " +
                " FROM tblLagPlInhal " +
                " INNER JOIN tblKolliInhal ON tblLagPlInhal.Kolli_ID = tblKolliInhal.Kolli_ID " +
                " INNER JOIN tblBarCo ON tblKolliInhal.EinTe_ID = tblBarCo.EinTe_ID " +
                " INNER JOIN tblBarCoAnbTe ON tblBarCoAnbTe.BarCo_ID = tblBarCo.ID_BarCo " +
                " INNER JOIN tblAnbTe ON tblBarCoAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe " +
                " INNER JOIN tblLagPl ON tblLagPlInhal.LagPl_ID = tblLagPl.ID_LagPl " +
                " WHERE tblLagPlInhal.ZeitwertDel IS NULL " +
                " and tblKolliInhal.ZeitwertDel IS NULL " +
                " )" +
                " AS tempall " +
                " GROUP BY tempall.LagPl_ID, tempall.HauTe_ID, tempall.AnbTe_ID, tempall.Kolli_ID, tempall.ID_LagIn, tempall.EinTe_ID " +
                " ) AS tempall2 " +
                " INNER JOIN " +
                " tblAnbTe ON tblAnbTe.ID_AnbTe = tempall2.AnbTe_ID " +
                " GROUP BY tempall2.LagPl_ID, tempall2.HauTe_ID, tempall2.AnbTe_ID, tempall2.Kolli_ID, tempall2.ID_LagIn, tempall2.EinTe_ID " +
                " ) AS tempall3 " +
                " INNER JOIN " +
                " tblEinTe ON tblEinTe.ID_EinTe = tempall3.EinTe_ID INNER JOIN " +
                " tblLagPlInhal ON tblLagPlInhal.ID_LagIn = tempall3.ID_LagIn " +
                " INNER JOIN tblLagPl ON tblLagPl.ID_LagPl = tblLagPlInhal.LagPl_ID " +
                " INNER JOIN tblLager ON tblLager.ID_Lager = tblLagPl.Lager_ID " +
                " left outer join #tempLagerAdress on tblLager.ID_Lager = #tempLagerAdress.Lager_ID " +
                " INNER JOIN tblPerso ON tblLagPlInhal.Perso_ID = tblPerso.ID_Perso " +
                " INNER JOIN tblScanr ON tblLagPlInhal.Scanr_ID = tblScanr.ID_Scanr " +
                " INNER JOIN tblBarCo ON tblBarCo.EinTe_ID = tempall3.EinTe_ID " +
                " INNER JOIN tblKolli ON tblLagPlInhal.Kolli_ID = tblKolli.ID_Kolli " +
                " INNER JOIN tblBarCoAnbTe ON tblBarCoAnbTe.BarCo_ID = tblBarCo.ID_BarCo " +
                " INNER JOIN tblAnbTe ON tblAnbTe.ID_AnbTe = tblBarCoAnbTe.AnbTe_ID " +
                " INNER JOIN tblStkLs ON tblStkLs.ID_StkLs = tblAnbTe.StkLs_ID " +
                " LEFT OUTER JOIN tblCuben ON tblCuben.ID_Cuben = tblStkLs.Cuben_ID " +
                " LEFT OUTER JOIN tblBauGr ON tblBauGr.ID_BauGr = tblStkLs.BauGr_ID ";
            // This branch has no WHERE of its own, so the AufGw filter opens one and checks the
            // AufGw of the part's tblStkLs rather than of the content row.
            if (addAufGwWhere) strSQL += " where tblStkLs.AufGw_ID = @AufGwId ";
            // The Firma filter has to start the WHERE itself when no AufGw filter was added. For
            // example, with addAufGwWhere false and a Firma given, it appends " where
            // tblLager.Firma_ID = @FirmaId".
            if (rfidUsedToRestrictZiel) strSQL += (addAufGwWhere ? " and" : " where") + " tblLager.Firma_ID = @FirmaId ";

            // The second branch covers HauTe packed in a Kolli. Its inner union pairs each HauTe
            // row (Anzahl 1) with the AnbTe attached to it that have no barcode of their own,
            // using their link Anzahl. Both halves set AnbTe_ID to '', so grouping merges a HauTe
            // and its attached parts into one weight per HauTe. This is the only branch that fills
            // KolEinTe_ID, with the packed EinTe.
            strSQL += "  " +
                " UNION " +
                " SELECT tempall3.ID_LagIn, tblHauTe.TeileNr, tblEinTe.LfdNr, tblCuben.Nr AS CubenNr, tblBauGr.Nr AS BauGrNr, " +
                "tblStkLs.StkLsNr, tblStkLs.StkLsIndex, tblKolli.KolliNr, " +
                " tblLagPlInhal.Scanr_ID, tblScanr.Bezeichnung AS Scanner, tblLagPlInhal.Perso_ID, tblPerso.Name + ', ' + tblPerso.Vorname AS Person, " +
                "tblLagPlInhal.LagPl_ID, " +
                " tblLagPlInhal.EinTe_ID, tblLagPlInhal.Kolli_ID, tblLagPlInhal.Zeitwert, tblLagPlInhal.ZeitwertDel, tblLagPlInhal.ZeitwertCheck, " +
                " tempall3.GewichtNetto, tempall3.GewichtBrutto, tempall3.GewichtSonder, tempall3.GewichtVOB, tblStkLs.AufGw_ID, tempall3.EinTe_ID AS KolEinTe_ID, " +
                " tblLager.ID_Lager, tblLager.Bezeichnung as Lager,tblLagPl.Bezeichnung as Lagerplatz, tblLager.Firma_ID as LagerFirma, " +
                " tblHauTe.ID_HauTe as ID_Teil, tblStkLs.ID_StkLs ,#tempLagerAdress.lagerAdressID " +
                " FROM ( " +
                " ( " +
                " SELECT tempall2.LagPl_ID, tempall2.HauTe_ID, tempall2.AnbTe_ID, tempall2.Kolli_ID, tempall2.ID_LagIn, tempall2.EinTe_ID, " +
                " ROUND(SUM(tempall2.GewichtNetto), 3) AS GewichtNetto, " +
                " ROUND(SUM(tempall2.GewichtVOB),3) AS GewichtVOB, " +
                " ROUND(SUM(tempall2.GewichtBrutto), 3) AS GewichtBrutto, " +
                " ROUND(SUM(tempall2.GewichtSonder), 3) AS GewichtSonder " +
                " from  ( " +
                " SELECT tempall.LagPl_ID, tempall.HauTe_ID, tempall.AnbTe_ID, tempall.Kolli_ID, tempall.ID_LagIn, tempall.EinTe_ID, " +
                " SUM(GewichtNetto * Anzahl) AS GewichtNetto, " +
                " SUM(GewichtVOB * Anzahl) AS GewichtVOB, " +
                " SUM(GewichtBrutto * Anzahl) AS GewichtBrutto, " +
                " SUM(GewichtSonder * Anzahl) AS GewichtSonder " +
                " FROM " +
                " ( " +
                " (SELECT tblLagPlInhal.LagPl_ID, tblLagPlInhal.ID_LagIn, ID_HauTe AS ID, ID_HauTe AS HauTe_ID, '' AS AnbTe_ID, GewichtBrutto, GewichtNetto, GewichtVOB, " +
                " GewichtSonder, 1 AS Anzahl, tblKolliInhal.Kolli_ID, tblKolliInhal.EinTe_ID " +
                " FROM tblLagPlInhal " +
                " INNER JOIN tblKolliInhal ON tblLagPlInhal.Kolli_ID = tblKolliInhal.Kolli_ID " +
                " INNER JOIN tblBarCo ON tblKolliInhal.EinTe_ID = tblBarCo.EinTe_ID " +
                " INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo " +
                " INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID " +
                " INNER JOIN tblLagPl ON tblLagPlInhal.LagPl_ID = tblLagPl.ID_LagPl " +
                " WHERE tblLagPlInhal.ZeitwertDel IS NULL " +
                " and tblKolliInhal.ZeitwertDel IS NULL) " +
                " UNION " +
                " ( " +
                " SELECT tblLagPlInhal.LagPl_ID, tblLagPlInhal.ID_LagIn, ID_AnbTe AS ID, tblHauTeAnbTE.HauTe_ID AS HauTe_ID, '' AS AnbTe_ID, tblAnbTe.GewichtBrutto," +
                "  tblAnbTe.GewichtNetto, tblAnbTe.GewichtVOB, tblAnbTe.GewichtSonder, tblHauTeAnbTE.Anzahl AS Anzahl, tblKolliInhal.Kolli_ID, tblKolliInhal.EinTe_ID " +
                " FROM tblLagPlInhal " +
                " INNER JOIN tblKolliInhal ON tblLagPlInhal.Kolli_ID = tblKolliInhal.Kolli_ID " +
                " INNER JOIN tblBarCo ON tblKolliInhal.EinTe_ID = tblBarCo.EinTe_ID " +
                " INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo " +
                " INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID " +
                " INNER JOIN tblHauTeAnbTe ON tblHauTe.ID_HauTe = tblHauTeAnbTe.HauTe_ID " +
                " INNER JOIN tblAnbTe ON tblHauTeAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe " +
                " INNER JOIN tblLagPl ON tblLagPlInhal.LagPl_ID = tblLagPl.ID_LagPl " +
                " WHERE tblLagPlInhal.ZeitwertDel IS NULL " +
                " and tblAnbTe.ID_AnbTe NOT IN " +
                " (SELECT anbte_ID FROM tblBarCoAnbTe) " +
                " and tblKolliInhal.ZeitwertDel IS NULL " +
                " ) " +
                " )" +
                " AS tempall " +
                " GROUP BY tempall.LagPl_ID, tempall.HauTe_ID, tempall.AnbTe_ID, tempall.Kolli_ID, tempall.ID_LagIn, tempall.EinTe_ID " +
                " ) AS tempall2 " +
                " INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tempall2.HauTe_ID " +
                " GROUP BY tempall2.LagPl_ID, tempall2.HauTe_ID, tempall2.AnbTe_ID, tempall2.Kolli_ID, tempall2.ID_LagIn, tempall2.EinTe_ID " +
                " ) " +
                " ) AS tempall3  " +
                " INNER JOIN tblEinTe ON tblEinTe.ID_EinTe = tempall3.EinTe_ID " +
                " INNER JOIN tblLagPlInhal ON tblLagPlInhal.ID_LagIn = tempall3.ID_LagIn " +
                " INNER JOIN tblLagPl ON tblLagPl.ID_LagPl = tblLagPlInhal.LagPl_ID " +
                " INNER JOIN tblLager ON tblLager.ID_Lager = tblLagPl.Lager_ID" +
                " left  outer join #tempLagerAdress on tblLager.ID_Lager = #tempLagerAdress.Lager_ID " +
                " INNER JOIN tblPerso ON tblLagPlInhal.Perso_ID = tblPerso.ID_Perso " +
                " INNER JOIN tblScanr ON tblLagPlInhal.Scanr_ID = tblScanr.ID_Scanr " +
                " INNER JOIN tblBarCo ON tblBarCo.EinTe_ID = tempall3.EinTe_ID " +
                " INNER JOIN tblKolli ON tblLagPlInhal.Kolli_ID = tblKolli.ID_Kolli " +
                " INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo " +
                " INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID " +
                " INNER JOIN tblStkLs ON tblStkLs.ID_StkLs = tblHauTe.StkLs_ID " +
                " LEFT OUTER JOIN tblCuben ON tblCuben.ID_Cuben = tblStkLs.Cuben_ID " +
                " LEFT OUTER JOIN tblBauGr ON tblBauGr.ID_BauGr = tblStkLs.BauGr_ID ";
            // The same WHERE-or-AND handling as the first branch applies, because this branch also
            // ends on joins without a WHERE.
            if (addAufGwWhere) strSQL += " where tblStkLs.AufGw_ID = @AufGwId ";
            if (rfidUsedToRestrictZiel) strSQL += (addAufGwWhere ? " and" : " where") + " tblLager.Firma_ID = @FirmaId ";

            // The third branch covers HauTe whose EinTe sits directly on the storage place, with
            // KolliNr set to ''. Its weights come from #tempHauTeGewicht, joined by HauTe_ID
            // alone, so the temp table must already exist when this SELECT runs. The inner join to
            // tblPerso and tblScanr drops content rows without a matching person or scanner, while
            // tblCuben and tblBauGr are left joins and may leave CubenNr or BauGrNr null.
            strSQL += "  " +
                " UNION " +
                " SELECT ID_LagIn, tblHauTe.TeileNr, tblEinTe.LfdNr, tblCuben.Nr AS CubenNr, tblBauGr.Nr AS BauGrNr, tblStkLs.StkLsNr, tblStkLs.StkLsIndex, '' AS KolliNr, " +
                " tblLagPlInhal.Scanr_ID, tblScanr.Bezeichnung AS Scanner, tblLagPlInhal.Perso_ID, tblPerso.Name + ', ' + tblPerso.Vorname AS Person, tblLagPlInhal.LagPl_ID, " +
                " tblLagPlInhal.EinTe_ID, Kolli_ID, Zeitwert, ZeitwertDel, ZeitwertCheck, thg.GewichtNetto, thg.GewichtBrutto, thg.GewichtSonder, " +
                " thg.GewichtVOB, tblStkLs.AufGw_ID, NULL AS KolEinTe_ID, " +
                " tblLager.ID_Lager, tblLager.Bezeichnung as Lager,tblLagPl.Bezeichnung as Lagerplatz, tblLager.Firma_ID as LagerFirma, " +
                " tblHauTe.ID_HauTe as ID_Teil, tblStkLs.ID_StkLs ,#tempLagerAdress.lagerAdressID " +
                " FROM tblLagPlInhal " +
                " INNER JOIN tblLagPl ON tblLagPl.ID_LagPl = tblLagPlInhal.LagPl_ID INNER JOIN " +
                " tblLager ON tblLager.ID_Lager = tblLagPl.Lager_ID left outer join #tempLagerAdress on tblLager.ID_Lager = #tempLagerAdress.Lager_ID INNER JOIN " +
                " tblEinTe ON tblEinTe.ID_EinTe = tblLagPlInhal.EinTe_ID INNER JOIN " +
                " tblBarCo ON tblBarCo.EinTe_ID = tblEinTe.ID_EinTe INNER JOIN " +
                " tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo INNER JOIN " +
                " tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID INNER JOIN " +
                " tblStkLs ON tblStkLs.ID_StkLs = tblHauTe.StkLs_ID LEFT OUTER JOIN " +
                " tblBauGr ON tblBauGr.ID_BauGr = tblStkLs.BauGr_ID LEFT OUTER JOIN " +
                " tblCuben ON tblCuben.ID_Cuben = tblStkLs.Cuben_ID INNER JOIN " +
                " tblPerso ON tblPerso.ID_Perso = tblLagPlInhal.Perso_ID INNER JOIN " +
                " tblScanr ON tblScanr.ID_Scanr = tblLagPlInhal.Scanr_ID INNER JOIN " +
                " #tempHauTeGewicht AS thg ON thg.HauTe_ID = tblBarCoHauTe.HauTe_ID " +
                " WHERE tblLagPlInhal.ZeitwertDel IS NULL ";
            // This branch already has its own WHERE, so both filters are added with "and".
            if (addAufGwWhere) strSQL += " and tblStkLs.AufGw_ID = @AufGwId ";
            if (rfidUsedToRestrictZiel) strSQL += " and tblLager.Firma_ID = @FirmaId ";

            // The fourth branch covers AnbTe with their own barcode stored directly on a place.
            // Their weights are taken from tblAnbTe as they stand, with no Anzahl multiplier and
            // no rounding.
            strSQL += "  " +
                " UNION " +
                " SELECT ID_LagIn, tblAnbTe.TeileNr, tblEinTe.LfdNr, tblCuben.Nr AS CubenNr, tblBauGr.Nr AS BauGrNr, tblStkLs.StkLsNr, tblStkLs.StkLsIndex, '' AS KolliNr, " +
                "tblLagPlInhal.Scanr_ID, tblScanr.Bezeichnung AS Scanner, " +
                " tblLagPlInhal.Perso_ID, tblPerso.Name + ', ' + tblPerso.Vorname AS Person, LagPl_ID, tblLagPlInhal.EinTe_ID, Kolli_ID, Zeitwert, ZeitwertDel, " +
                "ZeitwertCheck, tblAnbTe.GewichtNetto, tblAnbTe.GewichtBrutto, " +
                " tblAnbTe.GewichtSonder, tblAnbTe.GewichtVOB, tblStkLs.AufGw_ID, NULL AS KolEinTe_ID, " +
                " tblLager.ID_Lager, tblLager.Bezeichnung as Lager,tblLagPl.Bezeichnung as Lagerplatz, tblLager.Firma_ID as LagerFirma, " +
                " tblAnbTe.ID_AnbTe as ID_Teil, tblStkLs.ID_StkLs ,#tempLagerAdress.lagerAdressID " +
                " FROM tblLagPlInhal " +
                " INNER JOIN tblLagPl ON tblLagPl.ID_LagPl = tblLagPlInhal.LagPl_ID " +
                " INNER JOIN tblLager ON tblLager.ID_Lager = tblLagPl.Lager_ID " +
                " left outer join #tempLagerAdress on tblLager.ID_Lager = #tempLagerAdress.Lager_ID " +
                " INNER JOIN tblEinTe ON tblEinTe.ID_EinTe = tblLagPlInhal.EinTe_ID " +
                " INNER JOIN tblBarCo ON tblBarCo.EinTe_ID = tblEinTe.ID_EinTe " +
                " INNER JOIN tblBarCoAnbTe ON tblBarCoAnbTe.BarCo_ID = tblBarCo.ID_BarCo " +
                " INNER JOIN tblAnbTe ON tblAnbTe.ID_AnbTe = tblBarCoAnbTe.AnbTe_ID " +
                " INNER JOIN tblStkLs ON tblStkLs.ID_StkLs = tblAnbTe.StkLs_ID " +
                " LEFT OUTER JOIN tblBauGr ON tblBauGr.ID_BauGr = tblStkLs.BauGr_ID " +
                " LEFT OUTER JOIN tblCuben ON tblCuben.ID_Cuben = tblStkLs.Cuben_ID " +
                " INNER JOIN tblPerso ON tblPerso.ID_Perso = tblLagPlInhal.Perso_ID " +
                " INNER JOIN tblScanr ON tblScanr.ID_Scanr = tblLagPlInhal.Scanr_ID " +
                " WHERE tblLagPlInhal.ZeitwertDel IS NULL ";

            // Filtering goes through the part's tblStkLs and the storehouse's Firma, the same as
            // in the branches above.
            if (addAufGwWhere) strSQL += " and tblStkLs.AufGw_ID = @AufGwId ";
            if (rfidUsedToRestrictZiel) strSQL += " and tblLager.Firma_ID = @FirmaId ";

            // The fifth branch lists Kolli on a storage place that have no row in
            // #tempKolliWithPart, meaning no live content. All part columns are null and all
            // weights are 0, so empty packages still appear in the result.
            strSQL += "union " +
                "   select ID_LagIn, null TeileNr, null LfdNr, null CubenNr, null BauGrNr, null StkLsNr, null StkLsIndex, KolliNr AS KolliNr, tblLagPlInhal.Scanr_ID, " +
                " tblScanr.Bezeichnung AS Scanner, tblLagPlInhal.Perso_ID, tblPerso.Name + ', ' + tblPerso.Vorname AS Person, LagPl_ID, tblLagPlInhal.EinTe_ID, tblLagPlInhal.Kolli_ID, " +
                " tblLagPlInhal.Zeitwert, tblLagPlInhal.ZeitwertDel, tblLagPlInhal.ZeitwertCheck, 0 GewichtNetto, 0 GewichtBrutto, 0 GewichtSonder, 0 GewichtVOB, tblKolli.AufGw_ID, " +
                " NULL AS KolEinTe_ID, tblLager.ID_Lager, tblLager.Bezeichnung as Lager,tblLagPl.Bezeichnung as Lagerplatz, tblLager.Firma_ID as LagerFirma, null ID_Teil, null ID_StkLs , " +
                " #tempLagerAdress.lagerAdressID " +
                " from tblLagPlInhal " +
                " INNER join tblLagPl ON tblLagPl.ID_LagPl = tblLagPlInhal.LagPl_ID " +
                " INNER join tblLager ON tblLager.ID_Lager = tblLagPl.Lager_ID " +
                " left outer join #tempLagerAdress on tblLager.ID_Lager = #tempLagerAdress.Lager_ID " +
                " join tblKolli on ID_Kolli = Kolli_ID " +
                " INNER join tblPerso ON tblPerso.ID_Perso = tblLagPlInhal.Perso_ID " +
                " INNER join tblScanr ON tblScanr.ID_Scanr = tblLagPlInhal.Scanr_ID " +
                " where tblLagPlInhal.ZeitwertDel IS NULL " +
                " and (SELECT #tempKolliWithPart.ID_Kolli FROM #tempKolliWithPart where #tempKolliWithPart.ID_Kolli = tblKolli.ID_Kolli) is null ";

            // This branch has no tblStkLs, so the AufGw filter reads tblKolli.AufGw_ID instead.
            if (addAufGwWhere) strSQL += " and tblKolli.AufGw_ID = @AufGwId ";
            if (rfidUsedToRestrictZiel) strSQL += " and tblLager.Firma_ID = @FirmaId ";

            // ORDER BY applies to the whole union. The temp tables are dropped only after the
            // final SELECT, because its branches read all three. Without the drops, a second run
            // on the same session would fail at SELECT INTO, since the tables would still exist.
            strSQL += "  " +
                " ORDER BY KolliNr, StkLsNr, StkLsIndex   " +

                " DROP TABLE #tempHauTeGewicht " +
                " DROP TABLE #tempLagerAdress " +
                " DROP TABLE #tempKolliWithPart ";

            // The statements are separated only by spaces, so the text must be sent as one batch
            // on one connection for the declared variables and temp tables to be visible
            // throughout.
            return strSQL;
        }

        /// <summary>
        /// Describes tblLagPlInhal as rows in the "Tab", "Col" and "Ref" tables of a
        /// zClassDsEmptyTableDef. Every column and reference row stores the ID_Tables value of the
        /// single table row in its Tables_ID, which is the only link between them.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // The code indexes "Tab", "Col" and "Ref" directly, so the container must supply all
            // three tables with the columns assigned below.
            DataSet tableDef = new zClassDsEmptyTableDef();
            DataRow row = tableDef.Tables["Tab"].NewRow();
            row["TableName"] = "tblLagPlInhal";
            tableDef.Tables["Tab"].Rows.Add(row);

            // ID_LagIn, Scanr_ID and Perso_ID all carry isPK "True" and the same PKname. Together
            // they describe one three-column primary key, not three separate keys.
            DataRow colRow = tableDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "ID_LagIn";
            colRow["isPK"] = "True";
            colRow["PKname"] = "PK_tblLagPlInhal";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = row["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            // Only ID_LagIn is given an auto-increment start value and step, so it is the only
            // generated key column.
            colRow["AutoIncStart"] = 700000000;
            colRow["AutoInc"] = 1;
            tableDef.Tables["Col"].Rows.Add(colRow);

            colRow = tableDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Scanr_ID";
            colRow["isPK"] = "True";
            colRow["PKname"] = "PK_tblLagPlInhal";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = row["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(colRow);

            colRow = tableDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Perso_ID";
            colRow["isPK"] = "True";
            colRow["PKname"] = "PK_tblLagPlInhal";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = row["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(colRow);

            // The columns from here on set no isPK or PKname, which keeps them out of the key.
            colRow = tableDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "LagPl_ID";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = row["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "False";
            tableDef.Tables["Col"].Rows.Add(colRow);

            colRow = tableDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "EinTe_ID";
            colRow["ColumnType"] = "INT";
            colRow["Tables_ID"] = row["ID_Tables"];
            colRow["ColumnLength"] = 10;
            colRow["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(colRow);

            // The UNIQUEIDENTIFIER and SMALLDATETIME columns use ColumnLength 0, while the INT
            // columns use 10.
            colRow = tableDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Kolli_ID";
            colRow["ColumnType"] = "UNIQUEIDENTIFIER";
            colRow["Tables_ID"] = row["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(colRow);

            colRow = tableDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "VerLs_ID";
            colRow["ColumnType"] = "UNIQUEIDENTIFIER";
            colRow["Tables_ID"] = row["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(colRow);

            colRow = tableDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "Zeitwert";
            colRow["ColumnType"] = "SMALLDATETIME";
            colRow["Tables_ID"] = row["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(colRow);

            colRow = tableDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "ZeitwertDel";
            colRow["ColumnType"] = "SMALLDATETIME";
            colRow["Tables_ID"] = row["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(colRow);

            colRow = tableDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "ZeitwertCheck";
            colRow["ColumnType"] = "SMALLDATETIME";
            colRow["Tables_ID"] = row["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "True";
            tableDef.Tables["Col"].Rows.Add(colRow);

            colRow = tableDef.Tables["Col"].NewRow();
            colRow["ColumnName"] = "rowguid";
            colRow["ColumnType"] = "UNIQUEIDENTIFIER";
            colRow["Tables_ID"] = row["ID_Tables"];
            colRow["ColumnLength"] = 0;
            colRow["isNullable"] = "False";
            // newsequentialid() is the SQL Server default that fills rowguid. It is why this
            // column can be non-nullable without the caller supplying a value.
            colRow["DefaultValue"] = "(newsequentialid())";
            tableDef.Tables["Col"].Rows.Add(colRow);

            // Each Ref row ties one column of tblLagPlInhal to the key column of another table.
            // The six target tables match eeListReferenceTables in the same order.
            DataRow refRow = tableDef.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = row["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblLagPlInhal_tblLagPl";
            refRow["ColumnName"] = "LagPl_ID";
            refRow["RefTableName"] = "tblLagPl";
            refRow["RefColumnName"] = "ID_LagPl";
            tableDef.Tables["Ref"].Rows.Add(refRow);

            refRow = tableDef.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = row["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblLagPlInhal_tblKolli";
            refRow["ColumnName"] = "Kolli_ID";
            refRow["RefTableName"] = "tblKolli";
            refRow["RefColumnName"] = "ID_Kolli";
            tableDef.Tables["Ref"].Rows.Add(refRow);

            refRow = tableDef.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = row["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblLagPlInhal_tblScanr";
            refRow["ColumnName"] = "Scanr_ID";
            refRow["RefTableName"] = "tblScanr";
            refRow["RefColumnName"] = "ID_Scanr";
            tableDef.Tables["Ref"].Rows.Add(refRow);

            refRow = tableDef.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = row["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblLagPlInhal_tblPerso";
            refRow["ColumnName"] = "Perso_ID";
            refRow["RefTableName"] = "tblPerso";
            refRow["RefColumnName"] = "ID_Perso";
            tableDef.Tables["Ref"].Rows.Add(refRow);

            refRow = tableDef.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = row["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblLagPlInhal_tblEinTe";
            refRow["ColumnName"] = "EinTe_ID";
            refRow["RefTableName"] = "tblEinTe";
            refRow["RefColumnName"] = "ID_EinTe";
            tableDef.Tables["Ref"].Rows.Add(refRow);

            refRow = tableDef.Tables["Ref"].NewRow();
            refRow["Tables_ID"] = row["ID_Tables"];
            refRow["ConstraintName"] = "FK_tblLagPlInhal_tblVerLs";
            refRow["ColumnName"] = "VerLs_ID";
            refRow["RefTableName"] = "tblVerLs";
            refRow["RefColumnName"] = "ID_VerLs";
            tableDef.Tables["Ref"].Rows.Add(refRow);

            return tableDef;
        }

        /// <summary>
        /// These names match, in the same order, the RefTableName values written into the "Ref"
        /// rows of fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblLagPl", "tblKolli", "tblScanr", "tblPerso", "tblEinTe", "tblVerLs" };
        /// <summary>
        /// Both query methods insert this text where the AufGw value belongs: bare in
        /// fktGetSqlQuery and quoted in fktGetAlternateSqlQuery. Changing this static field changes
        /// every query built after the change.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
