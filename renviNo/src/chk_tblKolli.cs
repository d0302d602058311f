/*
 * Produces SQL Server batch text that lists the rows of tblKolli with summed weights and content
 * counts, plus an in-memory DataSet describing that table's columns and foreign keys. Each query
 * builder first calls fktGetTableDef and uses the ColumnName values of its "Col" rows as the
 * select list. It then appends the same batch: two SELECT ... INTO statements fill session temp
 * tables, a final SELECT joins tblKolli to them, and DROP TABLE statements remove them. Both
 * builders read the public static eeAufGwPlaceholder at call time, so reassigning it changes the
 * parameter name in every query built afterwards. fktGetSqlQuery adds lookup joins and print
 * fields that fktGetAlternateSqlQuery leaves out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;


namespace renviNo
{
	/// <summary>
	/// Describes the package table tblKolli and builds the queries that list packages with their
	/// weights and counts.
	/// </summary>
	public static class chk_tblKolli
	{
		/// <summary>
		/// Tables that tblKolli points to through foreign keys in fktGetTableDef; tblLagerKlasse
		/// and tblVerpTyp also have foreign keys there but are not in this list.
		/// </summary>
		public static System.Collections.Generic.List<string>	eeListReferenceTables		= new System.Collections.Generic.List<string> { "tblAuftrGwerk", "tblScanr", "tblPerso" };
		/// <summary>
		/// Name of the SQL parameter used in the order filter of both queries.
		/// </summary>
		public static string 																eeAufGwPlaceholder = "@AufGwID";
		public static string		eeTableNameUserDescription = "Kollis";
		public static string		eeColumnDefinition = null;

		/// <summary>
		/// Returns the full package listing: table columns, summed weights, person and scanner,
		/// part count, storage class, packaging type, lowest barcode print count and the package
		/// print fields.
		/// </summary>
		public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string								SQL = "";
			// fktGetTableDef creates a new DataSet on every call, so each query build rebuilds the
			// whole description, and the select list always follows the current order of its "Col"
			// rows.
			System.Data.DataSet		tempDataSet = fktGetTableDef();
			System.Collections.Generic.List<string>	ColNames = new System.Collections.Generic.List<string> { "*" };

			// fktGetTableDef indexes ds.Tables["Col"] directly and would fail if that table were
			// absent, so for the DataSet it returns this check is true and the branch runs.
			if (tempDataSet.Tables.Contains("Col"))
			{
				ColNames = new System.Collections.Generic.List<string>();
				for (int i = 0; i < tempDataSet.Tables["Col"].Rows.Count; i++)
				{
					// Each row's ColumnName is turned into text with ToString, and that exact text
					// is later spliced into the SQL without quoting or brackets.
					string cName = tempDataSet.Tables["Col"].Rows[i]["ColumnName"].ToString();
					// Duplicates are skipped and first occurrences keep their place; with the rows
					// from fktGetTableDef the list is the 18 names ID_Kolli, Scanr_ID, Perso_ID
					// and so on, ending with BauTePrintDate.
					if (!ColNames.Contains(cName))	ColNames.Add(cName);
				}
			}

			// This batch fills two session temp tables, selects from them and drops them at the
			// end, so the whole string must run as one command on one connection; splitting it
			// would lose the temp tables between steps.
			SQL += "/*Kolligewichte*/ "
				+ " SELECT Kolli_ID, SUM(GewichtNetto) AS GewichtNetto, SUM(GewichtVOB) AS GewichtVOB, SUM(GewichtBrutto) AS GewichtBrutto, SUM(GewichtSonder) "
				+ " AS GewichtSonder "
				+ " INTO #tblKolliGewichtTemp "
				+ " FROM ((SELECT tempall2.Kolli_ID, ROUND(SUM(tempall2.GewichtNetto), 3) AS GewichtNetto, ROUND(SUM(tempall2.GewichtVOB), 3) AS GewichtVOB, "
				+ " ROUND(SUM(tempall2.GewichtBrutto), 3) AS GewichtBrutto, ROUND(SUM(tempall2.GewichtSonder), 3) "
				+ " AS GewichtSonder "
				+ " /*INTO #tblKolliGewichtTemp\t*/"
				+ " FROM (SELECT tempall.Kolli_ID, tempall.HauTe_ID, tempall.AnbTe_ID, SUM(GewichtNetto * Anzahl) AS GewichtNetto, "
				+ " SUM(GewichtVOB * Anzahl) AS GewichtVOB, SUM(GewichtBrutto * Anzahl) AS GewichtBrutto, "
				+ " SUM(GewichtSonder * Anzahl) AS GewichtSonder "
				+ " FROM ((SELECT Kolli_ID, ID_HauTe AS ID, ID_HauTe AS HauTe_ID, '' AS AnbTe_ID, GewichtBrutto, GewichtNetto, "
				+ " GewichtVOB, GewichtSonder, 1 AS Anzahl "
				+ " FROM tblKolliInhal "
				+ " INNER JOIN tblBarCo ON tblKolliInhal.EinTe_ID = tblBarCo.EinTe_ID "
				+ " INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo "
				+ " INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID "
				+ " WHERE tblKolliInhal.ZeitwertDel IS NULL) "
				+ " UNION "
				+ " (SELECT Kolli_ID, ID_AnbTe AS ID, tblHauTeAnbTE.HauTe_ID AS HauTe_ID, ID_AnbTe AS AnbTe_ID, "
				+ " tblAnbTe.GewichtBrutto, tblAnbTe.GewichtNetto, tblAnbTe.GewichtVOB, tblAnbTe.GewichtSonder, "
				+ " tblHauTeAnbTE.Anzahl AS Anzahl "
				+ " FROM tblKolliInhal "
				+ " INNER JOIN tblBarCo ON tblKolliInhal.EinTe_ID = tblBarCo.EinTe_ID "
				+ " INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo "
				+ " INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID "
				+ " INNER JOIN tblHauTeAnbTe ON tblHauTe.ID_HauTe = tblHauTeAnbTe.HauTe_ID "
				+ " INNER JOIN tblAnbTe ON tblHauTeAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe "
				+ " WHERE tblKolliInhal.ZeitwertDel IS NULL AND tblAnbTe.ID_AnbTe NOT IN "
				+ " (SELECT anbte_ID "
				+ " FROM tblBarCoAnbTe))) AS tempall "
				+ " GROUP BY tempall.Kolli_ID, tempall.HauTe_ID, tempall.AnbTe_ID) AS tempall2 INNER JOIN "
				+ " tblHauTe ON tblHauTe.ID_HauTe = tempall2.HauTe_ID "
				+ " GROUP BY tempall2.Kolli_ID/*ORDER BY tempall2.VerLs_ID*/ ) "
				+ " UNION "
				+ " (SELECT tempall2.Kolli_ID, ROUND(SUM(tempall2.GewichtNetto * 1), 3) AS GewichtNetto, ROUND(SUM(tempall2.GewichtVOB * 1), 3) AS GewichtVOB, "
				+ " ROUND(SUM(tempall2.GewichtBrutto * 1), 3) AS GewichtBrutto, ROUND(SUM(tempall2.GewichtSonder * 1), 3) AS GewichtSonder "
				+ " /*INTO #tblKolliGewichtTemp\t*/"
				+ " FROM (SELECT tempall.Kolli_ID, tempall.HauTe_ID, tempall.AnbTe_ID, SUM(GewichtNetto * Anzahl) AS GewichtNetto, "
				+ " SUM(GewichtVOB * Anzahl) AS GewichtVOB, SUM(GewichtBrutto * Anzahl) AS GewichtBrutto, SUM(GewichtSonder * Anzahl) "
				+ " AS GewichtSonder "
				+ " FROM (SELECT DISTINCT "
				+ " Kolli_ID, ID_AnbTe AS ID, '' AS HauTe_ID, ID_AnbTe AS AnbTe_ID, GewichtBrutto, GewichtNetto, GewichtVOB, "
				+ " GewichtSonder, 1 AS Anzahl "
				+ " FROM tblKolliInhal "
				+ " INNER JOIN tblBarCo ON tblKolliInhal.EinTe_ID = tblBarCo.EinTe_ID "
				+ " INNER JOIN tblBarCoAnbTe ON tblBarCoAnbTe.BarCo_ID = tblBarCo.ID_BarCo "
				+ " INNER JOIN tblAnbTe ON tblBarCoAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe "
				+ " WHERE tblKolliInhal.ZeitwertDel IS NULL) AS tempall "
				+ " GROUP BY tempall.Kolli_ID, tempall.HauTe_ID, tempall.AnbTe_ID) AS tempall2 "
				+ " INNER JOIN tblAnbTe ON tblAnbTe.ID_AnbTe = tempall2.AnbTe_ID "
				+ " GROUP BY tempall2.Kolli_ID/*ORDER BY tempall2.VerLs_ID*/ )) AS tempall3 "
				+ " GROUP BY tempall3.Kolli_ID "
				+ " ORDER BY tempall3.Kolli_ID  "

				+ "  /* anzahl einzelteile*/ "
				+ " SELECT COUNT(tempall2.ID_EinTe) AnzEinzelteile, tempall2.ID_Kolli "
				+ " INTO #tblKolliEinTeTemp "
				+ " FROM (SELECT tblEinTe.ID_EinTe, tblKolliInhal.Kolli_ID AS ID_Kolli, '' AS Kolli_ID "
				+ " FROM tblEinTe "
				+ " INNER JOIN tblKolliInhal ON tblEinTe.ID_EinTe = tblKolliInhal.EinTe_ID "
				+ " WHERE tblKolliInhal.ZeitwertDel IS NULL) AS tempall2 "
				+ " GROUP BY tempall2.ID_Kolli ";

			// The column list comes from fktGetTableDef; if its DataSet has no "Col" table the
			// list stays { "*" } and the query selects tblKolli.*.
			SQL +=	"Select tblKolli.";
			// string.Join inserts the prefix only between names, so the preceding "Select
			// tblKolli." supplies the first one: { "ID_Kolli", "Scanr_ID" } becomes "Select
			// tblKolli.ID_Kolli, tblKolli.Scanr_ID".
			SQL += string.Join(", tblKolli.", ColNames);
			// Packages with no contents have no row in #tblKolliEinTeTemp, so AnzEinzelteile is
			// shown as '0' instead of NULL.
			SQL += " , tsg.GewichtNetto, tsg.GewichtVOB, tsg.GewichtBrutto, tsg.GewichtSonder, "
				+ " tblPerso.Name + ', ' + tblPerso.Vorname AS Person,tblScanr.Bezeichnung AS Scanner, "
				+ " CASE WHEN #tblKolliEinTeTemp.AnzEinzelteile IS NULL THEN '0' ELSE #tblKolliEinTeTemp.AnzEinzelteile END as AnzEinzelteile "
				+ " , LagKl_ID, VerpTyp_ID, tblLagerKlasse.Nummer + ' [' + tblLagerKlasse.Bezeichnung +']' LagerKlasse, "
				+ " tblVerpArt.Bezeichnung + ' - ' + tblVerpTyp.Bezeichnung VerpackungTyp, tyAg.Bezeichnung as AGVerpackungTyp "
				+" ,(select top 1 tblBarCo.AnzahlGedruckt from tblKolliInhal join tblBarCo on tblKolliInhal.EinTe_ID = tblBarCo.EinTe_ID "
				+" where tblKolliInhal.Kolli_ID = tblKolli.ID_Kolli order by tblBarCo.AnzahlGedruckt) minPrintCount, "
				+" KolliPrintCount,KolliPrintDate,BauTePrintCount,BauTePrintDate ";
			// tblPerso and tblScanr are INNER JOINs, so a package whose Perso_ID or Scanr_ID
			// matches no row there is left out of the listing. The minPrintCount subquery orders
			// AnzahlGedruckt ascending and takes TOP 1, giving the lowest count among the
			// package's barcodes, or NULL when the package has none. The tyAg join matches on both
			// VerpTyp_ID and the package's own AufGw_ID, so AGVerpackungTyp is the entry for that
			// packaging type and that order.
			SQL += " from tblKolli ";
			// The weight and part-count temp tables are joined LEFT so empty packages still appear
			// with NULL weights.
			SQL += " LEFT OUTER JOIN #tblKolliGewichtTemp AS tsg ON ID_Kolli = tsg.Kolli_ID "
				+ " INNER JOIN tblPerso ON tblPerso.ID_Perso = tblKolli.Perso_ID "
				+ " INNER JOIN tblScanr ON tblScanr.ID_Scanr = tblKolli.Scanr_ID "
				+ " LEFT OUTER JOIN #tblKolliEinTeTemp ON #tblKolliEinTeTemp.ID_Kolli = tblKolli.ID_Kolli "
				+ " left outer join tblLagerKlasse on ID_LagKl = LagKl_ID "
				+ " left outer join tblVerpTyp on ID_VerpTyp = VerpTyp_ID "
				+ " left outer join tblVerpArt on ID_VerpArt = VerpArt_ID "
				+ " left outer join tblVerpTypAufGw tyAg on ID_VerpTyp = tyAg.VerTyp_ID and tyAg.AufGw_ID = tblKolli.AufGw_ID " 
				+ "  ";
			// The filter uses the named parameter eeAufGwPlaceholder, which the caller has to
			// bind; with addAufGwWhere false every package of every order is returned.
			if (addAufGwWhere)	SQL += " where tblKolli.AufGw_ID = " + eeAufGwPlaceholder;
			// The temp tables are dropped only after the final SELECT has read them, so the drops
			// must stay last.
			SQL += " ORDER BY KolliNr "
				+ " /*-------------------------------------------------------*/ "
				+ " DROP TABLE #tblKolliGewichtTemp "
				+ " DROP TABLE #tblKolliEinTeTemp ";

			// SELECT ... INTO and DROP TABLE return no rows, so the listing SELECT is the batch's
			// only result set.
			return SQL;
		}

		/// <summary>
		/// Same weight and part-count batch as fktGetSqlQuery, but the final SELECT returns only
		/// the table columns, weights, person, scanner and part count.
		/// </summary>
		public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
		{
			string								SQL = "";
			// Same column-list derivation as in fktGetSqlQuery, so both queries return the
			// tblKolli columns in the same order.
			System.Data.DataSet		tempDataSet = fktGetTableDef();
			System.Collections.Generic.List<string>	ColNames = new System.Collections.Generic.List<string> { "*" };

			if (tempDataSet.Tables.Contains("Col"))
			{
				ColNames = new System.Collections.Generic.List<string>();
				for (int i = 0; i < tempDataSet.Tables["Col"].Rows.Count; i++)
				{
					string cName = tempDataSet.Tables["Col"].Rows[i]["ColumnName"].ToString();
					if (!ColNames.Contains(cName))	ColNames.Add(cName);
				}
			}

			// The weight batch has two branches, each summed per Kolli_ID over tblKolliInhal rows
			// whose ZeitwertDel is NULL. The first reaches tblHauTe rows through tblBarCo and
			// tblBarCoHauTe with Anzahl 1, and adds their linked tblAnbTe rows multiplied by
			// tblHauTeAnbTe.Anzahl, excluding any tblAnbTe that appears in tblBarCoAnbTe. The
			// second takes tblAnbTe rows reached directly through tblBarCoAnbTe, with Anzahl 1.
			// Each branch's sum is rounded to 3 decimals. Example: tblHauTe net 10 with a linked
			// tblAnbTe of 0.5 and Anzahl 4, plus a separately barcoded tblAnbTe of 2, gives 10 + 2
			// = 12, then 12 + 2 = 14.
			SQL += "/*Kolligewichte*/ "
				+ " SELECT Kolli_ID, SUM(GewichtNetto) AS GewichtNetto, SUM(GewichtVOB) AS GewichtVOB, SUM(GewichtBrutto) AS GewichtBrutto, SUM(GewichtSonder) "
				+ " AS GewichtSonder "
				+ " INTO #tblKolliGewichtTemp "
				+ " FROM ((SELECT tempall2.Kolli_ID, ROUND(SUM(tempall2.GewichtNetto), 3) AS GewichtNetto, ROUND(SUM(tempall2.GewichtVOB), 3) AS GewichtVOB, "
				+ " ROUND(SUM(tempall2.GewichtBrutto), 3) AS GewichtBrutto, ROUND(SUM(tempall2.GewichtSonder), 3) "
				+ " AS GewichtSonder "
				+ " /*INTO #tblKolliGewichtTemp\t*/"
				+ " FROM (SELECT tempall.Kolli_ID, tempall.HauTe_ID, tempall.AnbTe_ID, SUM(GewichtNetto * Anzahl) AS GewichtNetto, "
				+ " SUM(GewichtVOB * Anzahl) AS GewichtVOB, SUM(GewichtBrutto * Anzahl) AS GewichtBrutto, "
				+ " SUM(GewichtSonder * Anzahl) AS GewichtSonder "
				+ " FROM ((SELECT Kolli_ID, ID_HauTe AS ID, ID_HauTe AS HauTe_ID, '' AS AnbTe_ID, GewichtBrutto, GewichtNetto, "
				+ " GewichtVOB, GewichtSonder, 1 AS Anzahl "
				+ " FROM tblKolliInhal "
				+ " INNER JOIN tblBarCo ON tblKolliInhal.EinTe_ID = tblBarCo.EinTe_ID "
				+ " INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo "
				+ " INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID "
				+ " WHERE tblKolliInhal.ZeitwertDel IS NULL) "
				+ " UNION "
				+ " (SELECT Kolli_ID, ID_AnbTe AS ID, tblHauTeAnbTE.HauTe_ID AS HauTe_ID, ID_AnbTe AS AnbTe_ID, "
				+ " tblAnbTe.GewichtBrutto, tblAnbTe.GewichtNetto, tblAnbTe.GewichtVOB, tblAnbTe.GewichtSonder, "
				+ " tblHauTeAnbTE.Anzahl AS Anzahl "
				+ " FROM tblKolliInhal "
				+ " INNER JOIN tblBarCo ON tblKolliInhal.EinTe_ID = tblBarCo.EinTe_ID "
				+ " INNER JOIN tblBarCoHauTe ON tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo "
				+ " INNER JOIN tblHauTe ON tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID "
				+ " INNER JOIN tblHauTeAnbTe ON tblHauTe.ID_HauTe = tblHauTeAnbTe.HauTe_ID "
				+ " INNER JOIN tblAnbTe ON tblHauTeAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe "
				+ " WHERE tblKolliInhal.ZeitwertDel IS NULL AND tblAnbTe.ID_AnbTe NOT IN "
				+ " (SELECT anbte_ID "
				+ " FROM tblBarCoAnbTe))) AS tempall "
				+ " GROUP BY tempall.Kolli_ID, tempall.HauTe_ID, tempall.AnbTe_ID) AS tempall2 INNER JOIN "
				+ " tblHauTe ON tblHauTe.ID_HauTe = tempall2.HauTe_ID "
				+ " GROUP BY tempall2.Kolli_ID/*ORDER BY tempall2.VerLs_ID*/ ) "
				+ " UNION "
				+ " (SELECT tempall2.Kolli_ID, ROUND(SUM(tempall2.GewichtNetto * 1), 3) AS GewichtNetto, ROUND(SUM(tempall2.GewichtVOB * 1), 3) AS GewichtVOB, "
				+ " ROUND(SUM(tempall2.GewichtBrutto * 1), 3) AS GewichtBrutto, ROUND(SUM(tempall2.GewichtSonder * 1), 3) AS GewichtSonder "
				+ " /*INTO #tblKolliGewichtTemp\t*/"
				+ " FROM (SELECT tempall.Kolli_ID, tempall.HauTe_ID, tempall.AnbTe_ID, SUM(GewichtNetto * Anzahl) AS GewichtNetto, "
				+ " SUM(GewichtVOB * Anzahl) AS GewichtVOB, SUM(GewichtBrutto * Anzahl) AS GewichtBrutto, SUM(GewichtSonder * Anzahl) "
				+ " AS GewichtSonder "
				+ " FROM (SELECT DISTINCT "
				+ " Kolli_ID, ID_AnbTe AS ID, '' AS HauTe_ID, ID_AnbTe AS AnbTe_ID, GewichtBrutto, GewichtNetto, GewichtVOB, "
				+ " GewichtSonder, 1 AS Anzahl "
				+ " FROM tblKolliInhal "
				+ " INNER JOIN tblBarCo ON tblKolliInhal.EinTe_ID = tblBarCo.EinTe_ID "
				+ " INNER JOIN tblBarCoAnbTe ON tblBarCoAnbTe.BarCo_ID = tblBarCo.ID_BarCo "
				+ " INNER JOIN tblAnbTe ON tblBarCoAnbTe.AnbTe_ID = tblAnbTe.ID_AnbTe "
				+ " WHERE tblKolliInhal.ZeitwertDel IS NULL) AS tempall "
				+ " GROUP BY tempall.Kolli_ID, tempall.HauTe_ID, tempall.AnbTe_ID) AS tempall2 "
				+ " INNER JOIN tblAnbTe ON tblAnbTe.ID_AnbTe = tempall2.AnbTe_ID "
				+ " GROUP BY tempall2.Kolli_ID/*ORDER BY tempall2.VerLs_ID*/ )) AS tempall3 "
				+ " GROUP BY tempall3.Kolli_ID "
				+ " ORDER BY tempall3.Kolli_ID  "

				+ "  /* anzahl einzelteile*/ "
				+ " SELECT COUNT(tempall2.ID_EinTe) AnzEinzelteile, tempall2.ID_Kolli "
				+ " INTO #tblKolliEinTeTemp "
				+ " FROM (SELECT tblEinTe.ID_EinTe, tblKolliInhal.Kolli_ID AS ID_Kolli, '' AS Kolli_ID "
				+ " FROM tblEinTe "
				+ " INNER JOIN tblKolliInhal ON tblEinTe.ID_EinTe = tblKolliInhal.EinTe_ID "
				+ " WHERE tblKolliInhal.ZeitwertDel IS NULL) AS tempall2 "
				+ " GROUP BY tempall2.ID_Kolli ";

			SQL += "Select tblKolli.";
			SQL += string.Join(", tblKolli.", ColNames);
			// Unlike fktGetSqlQuery, this select adds no storage class, packaging type,
			// minPrintCount or extra print fields; print counts and dates still arrive through the
			// tblKolli columns.
			SQL += " , tsg.GewichtNetto, tsg.GewichtVOB, tsg.GewichtBrutto, tsg.GewichtSonder, "
				+ " tblPerso.Name + ', ' + tblPerso.Vorname AS Person,tblScanr.Bezeichnung AS Scanner, "
				+ " CASE WHEN #tblKolliEinTeTemp.AnzEinzelteile IS NULL THEN '0' ELSE #tblKolliEinTeTemp.AnzEinzelteile END as AnzEinzelteile ";
			SQL += " from tblKolli ";
			// Only four joins are made here: the two temp tables as LEFT joins and tblPerso and
			// tblScanr as INNER joins. Packages without a matching person or scanner are dropped,
			// exactly as in fktGetSqlQuery.
			SQL += " LEFT OUTER JOIN #tblKolliGewichtTemp AS tsg ON ID_Kolli = tsg.Kolli_ID "
				+ " INNER JOIN tblPerso ON tblPerso.ID_Perso = tblKolli.Perso_ID "
				+ " INNER JOIN tblScanr ON tblScanr.ID_Scanr = tblKolli.Scanr_ID "
				+ " LEFT OUTER JOIN #tblKolliEinTeTemp ON #tblKolliEinTeTemp.ID_Kolli = tblKolli.ID_Kolli ";
			// AufGw_ID is not qualified here; it resolves to tblKolli because none of the joined
			// tables in this query has a column of that name that the server sees first.
			if (addAufGwWhere)	SQL += " where AufGw_ID = " + eeAufGwPlaceholder;
			// ORDER BY KolliNr sorts a VARCHAR column, so the order is textual: "10" comes before
			// "9".
			SQL += " ORDER BY KolliNr "
				+ " /*-------------------------------------------------------*/ "
				+ " DROP TABLE #tblKolliGewichtTemp "
				+ " DROP TABLE #tblKolliEinTeTemp ";

			return SQL;
		}

		/// <summary>
		/// Builds an in-memory description of tblKolli: one "Tab" row, one "Col" row per column and
		/// one "Ref" row per foreign key. The order of the "Col" rows is the column order of the
		/// SELECT in both queries.
		/// </summary>
		public static System.Data.DataSet fktGetTableDef()
		{
			// The DataSet has to provide "Tab", "Col" and "Ref" tables with the column names
			// written below; every NewRow and field assignment here indexes them directly.
			System.Data.DataSet	ds = new zClassDsEmptyTableDef();
			DataRow dr, newRow;

			// newRow is kept after it is added, because every column and reference row copies its
			// ID_Tables value into Tables_ID.
			newRow		= ds.Tables["Tab"].NewRow();
			newRow["TableName"] = "tblKolli";
			ds.Tables["Tab"].Rows.Add(newRow);

			//--------------
			dr = ds.Tables["Col"].NewRow();
			dr["ColumnName"] = "ID_Kolli";
			// ID_Kolli is the only column marked as primary key.
			dr["isPK"] = "True";
			// PKname is set only on this row; the other column rows leave isPK and PKname
			// unassigned.
			dr["PKname"] = "PK_tblKolli";
			dr["ColumnType"] = "UNIQUEIDENTIFIER";
			// Every column and reference row points back to the table row through its ID_Tables
			// value.
			dr["Tables_ID"] = newRow["ID_Tables"];
			// ColumnLength is 0 for UNIQUEIDENTIFIER, SMALLDATETIME, FLOAT and DATETIME columns
			// and 10 for INT columns; only VARCHAR columns carry a character length, 50 here.
			dr["ColumnLength"] = 0;
			dr["isNullable"] = "False";
			ds.Tables["Col"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Col"].NewRow();
			dr["ColumnName"] = "Scanr_ID";
			dr["ColumnType"] = "INT";
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ColumnLength"] = 10;
			dr["isNullable"] = "False";
			ds.Tables["Col"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Col"].NewRow();
			dr["ColumnName"] = "Perso_ID";
			dr["ColumnType"] = "INT";
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ColumnLength"] = 10;
			dr["isNullable"] = "False";
			ds.Tables["Col"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Col"].NewRow();
			// AufGw_ID is the column that the eeAufGwPlaceholder filter in both queries compares
			// against, and the FK_tblKolli_tblAuftrGwerk row below ties it to
			// tblAuftrGwerk.ID_AufGw.
			dr["ColumnName"] = "AufGw_ID";
			dr["ColumnType"] = "INT";
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ColumnLength"] = 10;
			dr["isNullable"] = "False";
			ds.Tables["Col"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Col"].NewRow();
			dr["ColumnName"] = "Barcode";
			dr["ColumnType"] = "VARCHAR";
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ColumnLength"] = 50;
			dr["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Col"].NewRow();
			dr["ColumnName"] = "Zeitwert";
			dr["ColumnType"] = "SMALLDATETIME";
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ColumnLength"] = 0;
			dr["isNullable"] = "False";
			ds.Tables["Col"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Col"].NewRow();
			// KolliNr is the sort key of both query results and may be NULL.
			dr["ColumnName"] = "KolliNr";
			dr["ColumnType"] = "VARCHAR";
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ColumnLength"] = 50;
			dr["isNullable"] = "True";
			ds.Tables["Col"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Col"].NewRow();
			// rowguid is the second UNIQUEIDENTIFIER column, but it is not marked as primary key.
			dr["ColumnName"] = "rowguid";
			dr["ColumnType"] = "UNIQUEIDENTIFIER";
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ColumnLength"] = 0;
			dr["isNullable"] = "False";
			// rowguid gets its value on the server from newsequentialid(), so inserts need not
			// supply it.
			dr["DefaultValue"] = "(newsequentialid())";
			ds.Tables["Col"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Col"].NewRow();
			// Column names with umlauts are written as they stand and are joined into the SELECT
			// unquoted.
			dr["ColumnName"] = "Länge";
			dr["ColumnType"] = "FLOAT";
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ColumnLength"] = 0;
			// isNullable is stored as text in mixed case ("False", "True", "TRUE", "true",
			// "false"), so only a comparison that ignores case treats these values alike.
			dr["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Col"].NewRow();
			dr["ColumnName"] = "Breite";
			dr["ColumnType"] = "FLOAT";
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ColumnLength"] = 0;
			dr["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Col"].NewRow();
			dr["ColumnName"] = "Höhe";
			dr["ColumnType"] = "FLOAT";
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ColumnLength"] = 0;
			dr["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Col"].NewRow();
			dr["ColumnName"] = "Leergewicht";
			dr["ColumnType"] = "FLOAT";
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ColumnLength"] = 0;
			dr["isNullable"] = "TRUE";
			ds.Tables["Col"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Col"].NewRow();
			// LagKl_ID and VerpTyp_ID are nullable, which matches the LEFT OUTER JOINs on
			// tblLagerKlasse and tblVerpTyp in fktGetSqlQuery; a package without them still
			// appears, with NULL LagerKlasse and VerpackungTyp.
			dr["ColumnName"] = "LagKl_ID";
			dr["ColumnType"] = "INT";
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ColumnLength"] = 10;
			dr["isNullable"] = "true";
			ds.Tables["Col"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Col"].NewRow();
			dr["ColumnName"] = "VerpTyp_ID";
			dr["ColumnType"] = "INT";
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ColumnLength"] = 10;
			dr["isNullable"] = "true";
			ds.Tables["Col"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Col"].NewRow();
			dr["ColumnName"] = "KolliPrintCount";
			dr["ColumnType"] = "INT";
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ColumnLength"] = 10;
			dr["isNullable"] = "false";
			// Print counts default to 0 and are not nullable, so a newly inserted package starts
			// at 0 prints.
			dr["DefaultValue"] = "(0)";
			ds.Tables["Col"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Col"].NewRow();
			dr["ColumnName"] = "KolliPrintDate";
			dr["ColumnType"] = "DATETIME";
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ColumnLength"] = 0;
			dr["isNullable"] = "true";
			ds.Tables["Col"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Col"].NewRow();
			// BauTePrintCount follows the same rule as KolliPrintCount: it is not nullable and has
			// a server default of 0.
			dr["ColumnName"] = "BauTePrintCount";
			dr["ColumnType"] = "INT";
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ColumnLength"] = 10;
			dr["isNullable"] = "false";
			dr["DefaultValue"] = "(0)";
			ds.Tables["Col"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Col"].NewRow();
			dr["ColumnName"] = "BauTePrintDate";
			dr["ColumnType"] = "DATETIME";
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ColumnLength"] = 0;
			dr["isNullable"] = "true";
			ds.Tables["Col"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Ref"].NewRow();
			// Each "Ref" row names a local column, which must match a ColumnName in "Col", and the
			// column it points to in another table. All five references here use INT id columns
			// declared above.
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ConstraintName"] = "FK_tblKolli_tblAuftrGwerk";
			dr["ColumnName"] = "AufGw_ID";
			dr["RefTableName"] = "tblAuftrGwerk";
			dr["RefColumnName"] = "ID_AufGw";
			ds.Tables["Ref"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Ref"].NewRow();
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ConstraintName"] = "FK_tblKolli_tblScanr";
			dr["ColumnName"] = "Scanr_ID";
			dr["RefTableName"] = "tblScanr";
			dr["RefColumnName"] = "ID_Scanr";
			ds.Tables["Ref"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Ref"].NewRow();
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ConstraintName"] = "FK_tblKolli_tblPerso";
			dr["ColumnName"] = "Perso_ID";
			dr["RefTableName"] = "tblPerso";
			dr["RefColumnName"] = "ID_Perso";
			ds.Tables["Ref"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Ref"].NewRow();
			dr["Tables_ID"] = newRow["ID_Tables"];
			// Constraint names follow the pattern FK_tblKolli_ followed by the referenced table
			// name, as in the other four reference rows.
			dr["ConstraintName"] = "FK_tblKolli_tblLagerKlasse";
			dr["ColumnName"] = "LagKl_ID";
			dr["RefTableName"] = "tblLagerKlasse";
			dr["RefColumnName"] = "ID_LagKl";
			ds.Tables["Ref"].Rows.Add(dr);

			//--------------
			dr = ds.Tables["Ref"].NewRow();
			// VerpTyp_ID is the last reference row. tblVerpArt, which fktGetSqlQuery joins through
			// VerpArt_ID, has no reference row here.
			dr["Tables_ID"] = newRow["ID_Tables"];
			dr["ConstraintName"] = "FK_tblKolli_tblVerpTyp";
			dr["ColumnName"] = "VerpTyp_ID";
			dr["RefTableName"] = "tblVerpTyp";
			dr["RefColumnName"] = "ID_VerpTyp";
			ds.Tables["Ref"].Rows.Add(dr);

			//--------------

			return ds;
		}
	}
}
