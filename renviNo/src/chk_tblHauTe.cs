/*
 * Builds a read query for tblHauTe rows, enriched with descriptive columns from related tables,
 * and an in-memory schema description of tblHauTe. fktGetTableDef fills a new
 * zClassDsEmptyTableDef with one "Tab" row, the column rows and nine "Ref" rows for foreign keys.
 * Both query methods call it each time and turn its ColumnName values into a qualified select
 * list. They then append aliased columns from joined tables, two blocks of left outer joins and,
 * when addAufGwWhere is true, a filter on the @AufGwID placeholder. The two query methods produce
 * the same SQL apart from whitespace.
 */
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// All members are static. The only shared state is the four public ee fields, and any caller
    /// can reassign them.
    /// </summary>
    public static class chk_tblHauTe
    {

        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            
            string tQuery = "";
            // Rebuilds the full definition on each call, only to read its column names.
            DataSet p_DsTableDef = fktGetTableDef();
            // If the definition had no "Col" table, this single "*" would remain and the select
            // list would start with tblHauTe.*, still followed by the extension columns.
            List<string> t_Cols = new List<string>{"*"};

            if (p_DsTableDef.Tables.Contains("Col"))
            {
                t_Cols = new List<string>();
                for (int i = 0; i < p_DsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    // ColumnName is read as text from each Col row in the order fktGetTableDef
                    // added them, ID_HauTe first and Ebene last.
                    var t_ColName = p_DsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate names are skipped, so each column is selected once even if the
                    // definition repeated one.
                    if(!t_Cols.Contains(t_ColName)) t_Cols.Add(t_ColName);
                }
            }
            
            // DISTINCT matters because the first join block passes through tblBarCoHauTe, so a
            // tblHauTe row with several link rows comes back once per link. DISTINCT folds only
            // rows that are equal in all selected columns, so links that lead to different
            // tblHobRaume.Codetext values still yield one row each. The select list runs
            // "tblHauTe.ID_HauTe, tblHauTe.StkLs_ID, … tblHauTe.Ebene", followed by the extension
            // columns.
            tQuery = $"Select distinct tblHauTe.{string.Join(", tblHauTe.", t_Cols)}";

            //user extensions
            tQuery += " , tblHobRaume.Codetext as Raum" +
                    ",tblStkLs.StkLsNr, tblStkLs.StkLsIndex " +
                    " , tblPrdkt.Bezeichnung as Prdkt, tblWksto.Bezeichnung as Wrksto, tblWkstoAusfü.Klasse as AusFü,  tblCuben.Bezeichnung as Kube, tblBimGwerk.Bezeichnung as BGwerk, tblHobInStu.Bez as InStu, tblStkLs.AufGw_ID ";

            //table name for new table
            tQuery += " from tblHauTe ";

            //table name for referenced table
            tQuery += " left outer join tblStkLs on StkLs_ID = ID_StkLs " +
                    " left outer join tblBarCoHauTe on ID_HauTe = tblBarCoHauTe.HauTe_ID " +
                    " left outer join tblBarCo on ID_BarCo = tblBarCoHauTe.BarCo_ID " +
                    " left outer join tblHobRaumeEinTe on tblHobRaumeEinTe.EinTe_ID = tblBarCo.EinTe_ID " +
                    " left outer join tblHobRaume on ID_HRaum = tblHobRaumeEinTe.HRaum_ID ";

            // Each join here follows one foreign-key column of tblHauTe to the ID column named in
            // the matching Ref row of fktGetTableDef. Left outer joins keep tblHauTe rows whose
            // key is NULL or unmatched, with NULL in the aliased description columns; an inner
            // join would drop those rows.
            tQuery += " left outer join tblPrdkt on ID_Prdkt = tblHauTe.Prdkt_ID " +
                    " left outer join tblWksto on ID_Wksto = tblHauTe.Wksto_ID " +
                    " left outer join tblWkstoAusfü on ID_Ausfü = tblHauTe.Ausfü_ID " +
                    " left outer join tblCuben on ID_Cuben=tblHauTe.Cuben_ID " +
                    " left outer join tblBimGwerk on ID_BGwrk = tblHauTe.BGwrk_ID " +
                    " left outer join tblHobInStu on ID_HInSt = tblHauTe.HInSt_ID ";

            
            // The filter tests a column of the left-joined tblStkLs. Rows whose StkLs_ID is NULL
            // or unmatched get NULL there, which never equals @AufGwID, so they are excluded
            // whenever addAufGwWhere is true.
            if (addAufGwWhere) tQuery = tQuery + $" where tblStkLs.AufGw_ID = {eeAufGwPlaceholder}";

            // Returned as built. No ORDER BY is added, so row order is left to the database.
            return tQuery;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery apart from spacing inside the select extension:
        /// there is an extra space after StkLsIndex and none after AufGw_ID, which the leading
        /// space of " from tblHauTe " covers. Changes to columns, aliases or joins have to be made
        /// in both methods to keep their results equal.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {

            string tQuery = "";
            // Same definition rebuild as above; only the ColumnName values are used.
            DataSet p_DsTableDef = fktGetTableDef();
            List<string> t_Cols = new List<string> { "*" };
            if (p_DsTableDef.Tables.Contains("Col"))
            {
                t_Cols = new List<string>();
                for (int i = 0; i < p_DsTableDef.Tables["Col"].Rows.Count; i++)
                {
                    var t_ColName = p_DsTableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!t_Cols.Contains(t_ColName)) t_Cols.Add(t_ColName);
                }
            }

            // Joined descriptions get aliases because tblHauTe has its own Bezeichnung column, and
            // tblPrdkt, tblWksto, tblCuben and tblBimGwerk each contribute a Bezeichnung as well.
            // Without aliases the result would hold several columns of the same name.
            // tblStkLs.AufGw_ID is also selected, so every row carries the value the optional
            // filter tests.
            tQuery = $"Select distinct tblHauTe.{string.Join(", tblHauTe.", t_Cols)}";
            
            //user extensions
            tQuery += " , tblHobRaume.Codetext as Raum" +
                    ",tblStkLs.StkLsNr, tblStkLs.StkLsIndex  " +
                    " , tblPrdkt.Bezeichnung as Prdkt, tblWksto.Bezeichnung as Wrksto, tblWkstoAusfü.Klasse as AusFü,  tblCuben.Bezeichnung as Kube, tblBimGwerk.Bezeichnung as BGwerk, tblHobInStu.Bez as InStu, tblStkLs.AufGw_ID";


            //table name for new table
            tQuery += " from tblHauTe ";
            
            //table name for referenced table
            tQuery += " left outer join tblStkLs on StkLs_ID = ID_StkLs " +
                      " left outer join tblBarCoHauTe on ID_HauTe = tblBarCoHauTe.HauTe_ID " +
                      " left outer join tblBarCo on ID_BarCo = tblBarCoHauTe.BarCo_ID " +
                      " left outer join tblHobRaumeEinTe on tblHobRaumeEinTe.EinTe_ID = tblBarCo.EinTe_ID " +
                      " left outer join tblHobRaume on ID_HRaum = tblHobRaumeEinTe.HRaum_ID ";

            // The join block before this one starts with tblStkLs and tblBarCoHauTe. tblBarCo,
            // tblHobRaumeEinTe and tblHobRaume each join on a column of the table joined just
            // before them, so that order has to stay as written. Several ON conditions use
            // unqualified names such as ID_StkLs, ID_HauTe and ID_BarCo, which resolve only while
            // exactly one joined table has a column of that name.
            tQuery += " left outer join tblPrdkt on ID_Prdkt = tblHauTe.Prdkt_ID " +
                      " left outer join tblWksto on ID_Wksto = tblHauTe.Wksto_ID " +
                      " left outer join tblWkstoAusfü on ID_Ausfü = tblHauTe.Ausfü_ID " +
                      " left outer join tblCuben on ID_Cuben=tblHauTe.Cuben_ID " +
                      " left outer join tblBimGwerk on ID_BGwrk = tblHauTe.BGwrk_ID " +
                      " left outer join tblHobInStu on ID_HInSt = tblHauTe.HInSt_ID ";


            // Same placeholder filter as in fktGetSqlQuery; eeAufGwPlaceholder is read at call
            // time.
            if (addAufGwWhere) tQuery = tQuery + $" where tblStkLs.AufGw_ID = {eeAufGwPlaceholder}";

            return tQuery;
        }

        /// <summary>
        /// Describes tblHauTe as rows of a new zClassDsEmptyTableDef: one Tab row, 41 Col rows and
        /// nine Ref rows.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // A new DataSet is created per call, so changes a caller makes to the returned rows do
            // not reach later calls.
            DataSet pdsTableDef = new zClassDsEmptyTableDef();

            DataRow pTableRow = pdsTableDef.Tables["Tab"].NewRow();
            pTableRow["TableName"] = "tblHauTe";
            // The Tab row is added before any column, and every Col and Ref row copies its
            // ID_Tables value into Tables_ID to point back at it.
            pdsTableDef.Tables["Tab"].Rows.Add(pTableRow);
            
            DataRow pColumnRow;

            // Column rows are appended in this order, which is also the order of the tblHauTe
            // columns in both queries' select lists.
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "ID_HauTe";
            // Key flags are assigned as the strings "True" and "False"; PKname carries the
            // constraint name for the key.
            pColumnRow["isPK"] = "True";
            pColumnRow["PKname"] = "PK_tblHauTe";
            pColumnRow["ColumnType"] = "INT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 10;
            pColumnRow["isNullable"] = "False";
            pColumnRow["AutoIncStart"] = 1100000000;
            pColumnRow["AutoInc"] = 1;
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            // Nullable, and it is the key both queries use to join tblStkLs; its Ref row is
            // FK_tblHauTe_tblStkLs.
            pColumnRow["ColumnName"] = "StkLs_ID";
            pColumnRow["ColumnType"] = "INT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 10;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "TeileNr";
            pColumnRow["ColumnType"] = "VARCHAR";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 50;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            // tblHauTe.Bezeichnung keeps its own name in the query results; the joined tables'
            // Bezeichnung columns are aliased so they do not clash with it.
            pColumnRow["ColumnName"] = "Bezeichnung";
            pColumnRow["ColumnType"] = "VARCHAR";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 200;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "Typ";
            pColumnRow["ColumnType"] = "VARCHAR";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 50;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "TeileIndex";
            // Types with no length setting here, such as TINYINT, FLOAT, DATETIME and
            // UNIQUEIDENTIFIER, carry ColumnLength 0. INT carries 10 and VARCHAR its character
            // limit.
            pColumnRow["ColumnType"] = "TINYINT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "AnzahlSoll";
            pColumnRow["ColumnType"] = "INT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 10;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "AnzahlSoll2";
            pColumnRow["ColumnType"] = "INT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 10;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            // Names with umlauts (Länge, VersandLänge, VersandHöhe, Ausfü_ID) go into the
            // generated SQL exactly as written here, without brackets or quotes.
            pColumnRow["ColumnName"] = "Länge";
            pColumnRow["ColumnType"] = "FLOAT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "Breite";
            pColumnRow["ColumnType"] = "FLOAT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "StapNr";
            pColumnRow["ColumnType"] = "VARCHAR";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 200;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "GewichtSonder";
            pColumnRow["ColumnType"] = "FLOAT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "GewichtBrutto";
            pColumnRow["ColumnType"] = "FLOAT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "GewichtNetto";
            pColumnRow["ColumnType"] = "FLOAT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "GewichtVOB";
            pColumnRow["ColumnType"] = "FLOAT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "MantelFlSonder";
            pColumnRow["ColumnType"] = "FLOAT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "MantelFlBrutto";
            pColumnRow["ColumnType"] = "FLOAT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "MantelFlNetto";
            pColumnRow["ColumnType"] = "FLOAT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "MantelFlVOB";
            pColumnRow["ColumnType"] = "FLOAT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "VersandLänge";
            pColumnRow["ColumnType"] = "FLOAT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "VersandBreite";
            pColumnRow["ColumnType"] = "FLOAT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "VersandHöhe";
            pColumnRow["ColumnType"] = "FLOAT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "Bemerkung";
            pColumnRow["ColumnType"] = "VARCHAR";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 256;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            // Prdkt_ID, Wksto_ID, Ausfü_ID, Cuben_ID, BGwrk_ID and HInSt_ID are the columns the
            // second join block of both queries uses, and each is matched by a Ref row below.
            pColumnRow["ColumnName"] = "Prdkt_ID";
            pColumnRow["ColumnType"] = "INT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 10;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            // Apart from ID_HauTe, this is the only column whose isNullable is "False".
            // DefaultValue holds the SQL Server default expression as text, parentheses included.
            pColumnRow["ColumnName"] = "rowguid";
            pColumnRow["ColumnType"] = "UNIQUEIDENTIFIER";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "False";
            pColumnRow["DefaultValue"] = "(newsequentialid())";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "Wksto_ID";
            pColumnRow["ColumnType"] = "INT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 10;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "Ausfü_ID";
            pColumnRow["ColumnType"] = "INT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 10;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "Menge";
            pColumnRow["ColumnType"] = "FLOAT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "DifferenzMenge";
            pColumnRow["ColumnType"] = "FLOAT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "AufmassMenge";
            pColumnRow["ColumnType"] = "FLOAT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "Cuben_ID";
            pColumnRow["ColumnType"] = "INT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 10;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "BGwrk_ID";
            pColumnRow["ColumnType"] = "INT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 10;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "HInSt_ID";
            pColumnRow["ColumnType"] = "INT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 10;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "Anzeige1";
            pColumnRow["ColumnType"] = "VARCHAR";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 200;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "Anzeige2";
            pColumnRow["ColumnType"] = "VARCHAR";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 200;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "RevisionKennung";
            pColumnRow["ColumnType"] = "VARCHAR";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 100;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            // LagKl_ID and Perso_ID each have a Ref row below but no join in the queries, so no
            // text from tblLagerKlasse or tblPerso appears in the query results.
            pColumnRow["ColumnName"] = "LagKl_ID";
            pColumnRow["ColumnType"] = "INT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 10;
            pColumnRow["isNullable"] = "true";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "Perso_ID";
            pColumnRow["ColumnType"] = "INT";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 10;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);
            
            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "Datum";
            pColumnRow["ColumnType"] = "DATETIME";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 0;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);

            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "Achse";
            pColumnRow["ColumnType"] = "VARCHAR";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 500;
            pColumnRow["isNullable"] = "True";
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);

            pColumnRow = pdsTableDef.Tables["Col"].NewRow();
            pColumnRow["ColumnName"] = "Ebene";
            pColumnRow["ColumnType"] = "VARCHAR";
            pColumnRow["Tables_ID"] = pTableRow["ID_Tables"];
            pColumnRow["ColumnLength"] = 500;
            pColumnRow["isNullable"] = "True";
            // Ebene is the last Col row, so tblHauTe.Ebene ends the generated column list just
            // before " , tblHobRaume.Codetext as Raum".
            pdsTableDef.Tables["Col"].Rows.Add(pColumnRow);

            // Each Ref row records one foreign key: its ConstraintName, the local ColumnName and
            // the RefTableName and RefColumnName it points to. Tables_ID ties the row to tblHauTe,
            // as it does for the column rows.
            DataRow pReferenceRow;

    
            // The query methods read only the Col rows, and the joins they build are written out
            // by hand, so changing a reference here does not change the SQL.
            pReferenceRow = pdsTableDef.Tables["Ref"].NewRow();
            pReferenceRow["Tables_ID"] = pTableRow["ID_Tables"];
            pReferenceRow["ConstraintName"] = "FK_tblHauTe_tblCuben";
            pReferenceRow["ColumnName"] = "Cuben_ID";
            pReferenceRow["RefTableName"] = "tblCuben";
            pReferenceRow["RefColumnName"] = "ID_Cuben";
            pdsTableDef.Tables["Ref"].Rows.Add(pReferenceRow);
            
            pReferenceRow = pdsTableDef.Tables["Ref"].NewRow();
            pReferenceRow["Tables_ID"] = pTableRow["ID_Tables"];
            pReferenceRow["ConstraintName"] = "FK_tblHauTe_tblWkstoAusfü";
            pReferenceRow["ColumnName"] = "Ausfü_ID";
            pReferenceRow["RefTableName"] = "tblWkstoAusfü";
            pReferenceRow["RefColumnName"] = "ID_Ausfü";
            pdsTableDef.Tables["Ref"].Rows.Add(pReferenceRow);
            
            pReferenceRow = pdsTableDef.Tables["Ref"].NewRow();
            pReferenceRow["Tables_ID"] = pTableRow["ID_Tables"];
            pReferenceRow["ConstraintName"] = "FK_tblHauTe_tblStkLs";
            pReferenceRow["ColumnName"] = "StkLs_ID";
            pReferenceRow["RefTableName"] = "tblStkLs";
            pReferenceRow["RefColumnName"] = "ID_StkLs";
            pdsTableDef.Tables["Ref"].Rows.Add(pReferenceRow);
            
            pReferenceRow = pdsTableDef.Tables["Ref"].NewRow();
            pReferenceRow["Tables_ID"] = pTableRow["ID_Tables"];
            pReferenceRow["ConstraintName"] = "FK_tblHauTe_tblBimGwerk";
            pReferenceRow["ColumnName"] = "BGwrk_ID";
            pReferenceRow["RefTableName"] = "tblBimGwerk";
            pReferenceRow["RefColumnName"] = "ID_BGwrk";
            pdsTableDef.Tables["Ref"].Rows.Add(pReferenceRow);
            
            pReferenceRow = pdsTableDef.Tables["Ref"].NewRow();
            pReferenceRow["Tables_ID"] = pTableRow["ID_Tables"];
            pReferenceRow["ConstraintName"] = "FK_tblHauTe_tblWksto";
            pReferenceRow["ColumnName"] = "Wksto_ID";
            pReferenceRow["RefTableName"] = "tblWksto";
            pReferenceRow["RefColumnName"] = "ID_Wksto";
            pdsTableDef.Tables["Ref"].Rows.Add(pReferenceRow);
            
            pReferenceRow = pdsTableDef.Tables["Ref"].NewRow();
            pReferenceRow["Tables_ID"] = pTableRow["ID_Tables"];
            pReferenceRow["ConstraintName"] = "FK_tblHauTe_tblPrdkt";
            pReferenceRow["ColumnName"] = "Prdkt_ID";
            pReferenceRow["RefTableName"] = "tblPrdkt";
            pReferenceRow["RefColumnName"] = "ID_Prdkt";
            pdsTableDef.Tables["Ref"].Rows.Add(pReferenceRow);
            
            pReferenceRow = pdsTableDef.Tables["Ref"].NewRow();
            pReferenceRow["Tables_ID"] = pTableRow["ID_Tables"];
            pReferenceRow["ConstraintName"] = "FK_tblHauTe_tblHobInStu";
            pReferenceRow["ColumnName"] = "HInSt_ID";
            pReferenceRow["RefTableName"] = "tblHobInStu";
            pReferenceRow["RefColumnName"] = "ID_HInSt";
            pdsTableDef.Tables["Ref"].Rows.Add(pReferenceRow);
            
            pReferenceRow = pdsTableDef.Tables["Ref"].NewRow();
            pReferenceRow["Tables_ID"] = pTableRow["ID_Tables"];
            pReferenceRow["ConstraintName"] = "FK_tblHauTe_tblLagerKlasse";
            pReferenceRow["ColumnName"] = "LagKl_ID";
            pReferenceRow["RefTableName"] = "tblLagerKlasse";
            pReferenceRow["RefColumnName"] = "ID_LagKl";
            pdsTableDef.Tables["Ref"].Rows.Add(pReferenceRow);
            
            pReferenceRow = pdsTableDef.Tables["Ref"].NewRow();
            pReferenceRow["Tables_ID"] = pTableRow["ID_Tables"];
            pReferenceRow["ConstraintName"] = "FK_tblHauTe_tblPerso";
            pReferenceRow["ColumnName"] = "Perso_ID";
            pReferenceRow["RefTableName"] = "tblPerso";
            pReferenceRow["RefColumnName"] = "ID_Perso";
            pdsTableDef.Tables["Ref"].Rows.Add(pReferenceRow);
            

            // The caller gets the whole definition, but fktGetSqlQuery and fktGetAlternateSqlQuery
            // discard everything except the ColumnName values.
            return pdsTableDef;

        }
        
        /// <summary>
        /// Its seven names are exactly the Ref targets that the queries also join; tblLagerKlasse
        /// and tblPerso have Ref rows but are neither joined nor listed. Because this is a public
        /// static list, additions by any caller persist for the whole process.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>{"tblCuben", "tblWkstoAusfü", "tblStkLs", "tblBimGwerk", "tblWksto", "tblPrdkt", "tblHobInStu"};


        /// <summary>
        /// Interpolated into the WHERE clause on each call. Reassigning this public static field
        /// renames the placeholder in every later query, and the value then has to be bound under
        /// the new name.
        /// </summary>
        public static string eeAufGwPlaceholder = @"@AufGwID";
        
        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;
    }

}
