/*
 * Describes three related database tables as in-memory schema definitions and builds the SELECT
 * statements that read them. Each static class pairs a fktGetTableDef method with two query
 * builders. fktGetTableDef fills a fresh zClassDsEmptyTableDef DataSet with one Tab row, one Col
 * row per column and one Ref row per foreign key. The query builders call it on every use to get
 * their select list, so adding or removing a Col row changes every query of that class. The
 * queries hold a named placeholder rather than a value, so the caller must bind an AufGw_ID under
 * the name in eeAufGwPlaceholder before running them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
    /// <summary>
    /// Schema and queries for tblPImLi. Its rows are either tied directly to a tblPdfFl row
    /// (PImVl_ID null) or reached through a tblPImVl row; the queries return both kinds as one
    /// result.
    /// </summary>
    public static class chk_tblPImLi
    {
        /// <summary>
        /// Returns a two-branch UNION. The first branch selects entries with no PImVl_ID and flags
        /// them isFixList 0 with Sort 0. The second selects entries joined through tblPImVl and
        /// flags them isFixList 1, taking Sort from tblPImPl. Both branches must yield the same
        /// number of columns in the same order, because UNION matches them by position.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string fktRet = "";
            DataSet ds = fktGetTableDef();
            // The wildcard is only a starting value. Whenever a Col table is present, it is
            // replaced by the declared column names, in declaration order.
            List<string> colList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string ActCol = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A column name declared twice is listed once, so a duplicate Col row cannot
                    // produce a repeated column in the select list.
                    if (!colList.Contains(ActCol)) { colList.Add(ActCol); }
                }
            }
            // Joining with a table-qualified separator prefixes every name. With the first two Col
            // rows this gives "Select tblPImLi.ID_PImLi, tblPImLi.PImLi_ID_parent", and so on for
            // all sixteen declared columns.
            fktRet = "Select tblPImLi." + string.Join(", tblPImLi.", colList);
            // Adds display columns built in SQL. EN prefers the free-text Ersteller value and
            // otherwise uses the linked person: Name 'A' and Vorname 'B' give 'A, B'. With SQL
            // Server's default null handling, a missing tblPerso match makes the concatenated name
            // null.
            fktRet = fktRet + " ,Pimp.Name + ', ' +Pimp.Vorname as ImportName ,Perst.Name + ', ' +Perst.Vorname as ErstellerName" +
                                    " ,  case when (Ersteller is null) then Perst.Name + ', ' +Perst.Vorname else Ersteller end as EN" +
                                    ",  0 as isFixList, 0 as Sort " +
                                    " from tblPImLi " +
                                    " inner join tblPdfFl on ID_PdfFl = PdfFl_ID " +
                                    " left outer join tblPdfFo on ID_PdfFo = PdfFo_ID " +
                                    " left outer join tblPerso Pimp on Pimp.ID_Perso = Perso_ID_Import " +
                                    " left outer join tblPerso Perst on Perst.ID_Perso = Perso_ID_Ersteller ";

            // The WHERE clause only belongs to the first branch. PImVl_ID is null keeps this
            // branch to directly attached entries whether or not filtering by AufGw. Comparing
            // tblPdfFo.AufGw_ID in WHERE also drops rows whose left-joined folder is missing.
            if (addAufGwWhere) { fktRet = fktRet + " where tblPdfFo.AufGw_ID = " + eeAufGwPlaceholder + " and PImVl_ID is null   "; }
            else { fktRet = fktRet + " where PImVl_ID is null   "; }

            // UNION, unlike UNION ALL, also removes identical rows from the combined result.
            fktRet = fktRet + "   union   ";

            // The second branch repeats the same prefixed column list, so its column count matches
            // the first branch.
            fktRet = fktRet + " Select tblPImLi." + string.Join(", tblPImLi.", colList);

            // The inner join to tblPImVl requires a non-null PImVl_ID. The two branches therefore
            // never return the same tblPImLi row. Sort stays null here when no tblPImPl row is
            // linked.
            fktRet = fktRet + " ,Pimp.Name + ', ' +Pimp.Vorname as ImportName ,Perst.Name + ', ' +Perst.Vorname as ErstellerName" +
                        " ,  case when (Ersteller is null) then Perst.Name + ', ' +Perst.Vorname else Ersteller end as EN" +
                        " ,  1 as isFixList, tblPImPl.Sort " +
                        " from tblPImLi " +
                        " inner join tblPImVl on ID_PImVl = PImVl_ID " +
                        " left outer join tblPImPl on ID_PImPl = PImPl_ID " +
                        " left outer join tblPdfFl on ID_PdfFl = tblPImVl.PdfFl_ID " +
                        " left outer join tblPdfFo on ID_PdfFo = PdfFo_ID " +
                        " left outer join tblPerso Pimp on Pimp.ID_Perso = Perso_ID_Import " +
                        " left outer join tblPerso Perst on Perst.ID_Perso = Perso_ID_Ersteller ";

            // This filter is the second branch's own. When addAufGwWhere is false, this branch
            // returns every tblPImVl-linked entry with no restriction.
            if (addAufGwWhere) { fktRet = fktRet + " where tblPdfFo.AufGw_ID = " + eeAufGwPlaceholder + " "; }

            return fktRet;
        } // end of function fktGetSqlQuery 

        /// <summary>
        /// Same UNION as fktGetSqlQuery but without the Sort column in either branch, so the two
        /// branches still match each other column for column.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string fktRet = "";
            DataSet ds = fktGetTableDef();
            List<string> colList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string ActCol = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colList.Contains(ActCol)) { colList.Add(ActCol); }
                }
            }


            fktRet = "Select tblPImLi." + string.Join(", tblPImLi.", colList);
            fktRet = fktRet + " ,Pimp.Name + ', ' +Pimp.Vorname as ImportName ,Perst.Name + ', ' +Perst.Vorname as ErstellerName" +
                      " ,  case when (Ersteller is null) then Perst.Name + ', ' +Perst.Vorname else Ersteller end as EN" +
                      ",  0 as isFixList " +
                      " from tblPImLi " +
                      " inner join tblPdfFl on ID_PdfFl = PdfFl_ID " +
                      " left outer join tblPdfFo on ID_PdfFo = PdfFo_ID " +
                      " left outer join tblPerso Pimp on Pimp.ID_Perso = Perso_ID_Import " +
                      " left outer join tblPerso Perst on Perst.ID_Perso = Perso_ID_Ersteller ";

            // As in the main query, the placeholder is inserted as text and must be bound as a
            // parameter by the caller.
            if (addAufGwWhere) { fktRet = fktRet + " where tblPdfFo.AufGw_ID = " + eeAufGwPlaceholder + " and PImVl_ID is null   "; }
            else { fktRet = fktRet + " where PImVl_ID is null   "; }

            fktRet = fktRet + "   union   ";

            fktRet = fktRet + " Select tblPImLi." + string.Join(", tblPImLi.", colList);

            fktRet = fktRet + " ,Pimp.Name + ', ' +Pimp.Vorname as ImportName ,Perst.Name + ', ' +Perst.Vorname as ErstellerName" +
                        " ,  case when (Ersteller is null) then Perst.Name + ', ' +Perst.Vorname else Ersteller end as EN" +
                        " ,  1 as isFixList " +
                        " from tblPImLi " +
                        " inner join tblPImVl on ID_PImVl = PImVl_ID " +
                        " left outer join tblPdfFl on ID_PdfFl = tblPImVl.PdfFl_ID " +
                        " left outer join tblPdfFo on ID_PdfFo = PdfFo_ID " +
                        " left outer join tblPerso Pimp on Pimp.ID_Perso = Perso_ID_Import " +
                        " left outer join tblPerso Perst on Perst.ID_Perso = Perso_ID_Ersteller ";

            if (addAufGwWhere) { fktRet = fktRet + " where tblPdfFo.AufGw_ID = " + eeAufGwPlaceholder + " "; }

            return fktRet;

        } // end of function fktGetAlternateSqlQuery 

        /// <summary>
        /// Builds a new DataSet on each call. All Col and Ref rows point back to the single Tab row
        /// through its ID_Tables value. Callers get their own copy and may change it without
        /// affecting later calls.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsErg = new zClassDsEmptyTableDef();
            // tblPImLi
            DataRow Row = dsErg.Tables["Tab"].NewRow();
            Row["TableName"] = "tblPImLi";
            dsErg.Tables["Tab"].Rows.Add(Row);

            DataRow ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "ID_PImLi";
            ColRow["isPK"] = "True";
            ColRow["PKname"] = "PK_tblPImLi";
            ColRow["ColumnType"] = "INT";
            // Copies the Tab row's ID_Tables into the column row; every later Col and Ref row
            // repeats this so they all hang off the same table row.
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 10;
            // Flags are stored as text, and the casing varies between rows ("False", "FALSE",
            // "TRUE"). Any code reading isNullable or isPK has to compare without regard to case.
            ColRow["isNullable"] = "False";
            // Only the primary-key row sets isPK, PKname and the auto-increment start and step;
            // the other column rows leave these fields unset.
            ColRow["AutoIncStart"] = 970000000;
            ColRow["AutoInc"] = 1;
            dsErg.Tables["Col"].Rows.Add(ColRow);

            // Nullable self-reference to ID_PImLi, declared by the FK_tblPImLi_tblPImLi row
            // further down, so entries can form a parent-child tree.
            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "PImLi_ID_parent";
            ColRow["ColumnType"] = "INT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 10;
            ColRow["isNullable"] = "True";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "PdfFl_ID";
            ColRow["ColumnType"] = "INT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 10;
            ColRow["isNullable"] = "False";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "Bezeichnung";
            ColRow["ColumnType"] = "VARCHAR";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 0;
            ColRow["isNullable"] = "True";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "DatumListe";
            ColRow["ColumnType"] = "DATETIME";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 0;
            ColRow["isNullable"] = "True";
            dsErg.Tables["Col"].Rows.Add(ColRow);


            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "Ersteller";
            ColRow["ColumnType"] = "VARCHAR";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 200;
            ColRow["isNullable"] = "True";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "Perso_ID_Ersteller";
            ColRow["ColumnType"] = "INT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 10;
            ColRow["isNullable"] = "True";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "DatumImport";
            ColRow["ColumnType"] = "DATETIME";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 0;
            ColRow["isNullable"] = "True";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "Perso_ID_Import";
            ColRow["ColumnType"] = "INT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 10;
            ColRow["isNullable"] = "True";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "NameColumnAnmerkung";
            ColRow["ColumnType"] = "VARCHAR";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 200;
            ColRow["isNullable"] = "True";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "NameColumnBemerkung";
            ColRow["ColumnType"] = "VARCHAR";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 200;
            ColRow["isNullable"] = "True";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "WSKat_ID";
            ColRow["ColumnType"] = "INT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 10;
            ColRow["isNullable"] = "False";
            dsErg.Tables["Col"].Rows.Add(ColRow);


            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "isBaseList";
            ColRow["ColumnType"] = "BIT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 0;
            ColRow["isNullable"] = "False";
            // The default is written as SQL default-expression text, parentheses included, not as
            // a number.
            ColRow["DefaultValue"] = "(0)";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "isInternalList";
            ColRow["ColumnType"] = "BIT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 0;
            ColRow["isNullable"] = "False";
            ColRow["DefaultValue"] = "(0)";
            dsErg.Tables["Col"].Rows.Add(ColRow);


            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "isFolderBaseList";
            ColRow["ColumnType"] = "BIT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 0;
            ColRow["isNullable"] = "False";
            ColRow["DefaultValue"] = "(0)";
            dsErg.Tables["Col"].Rows.Add(ColRow);


            ColRow = dsErg.Tables["Col"].NewRow();
            // Whether this column is null decides which UNION branch of the queries returns the
            // row.
            ColRow["ColumnName"] = "PImVl_ID";
            ColRow["ColumnType"] = "INT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 10;
            ColRow["isNullable"] = "TRUE";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "PImPl_ID";
            ColRow["ColumnType"] = "INT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 10;
            ColRow["isNullable"] = "TRUE";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            // Each Ref row declares one foreign key: the local column, the referenced table and
            // column, and the constraint name.
            DataRow RefRow = dsErg.Tables["Ref"].NewRow();
            RefRow["Tables_ID"] = Row["ID_Tables"];
            RefRow["ConstraintName"] = "FK_tblPImLi_tblPImLi";
            RefRow["ColumnName"] = "PImLi_ID_parent";
            RefRow["RefTableName"] = "tblPImLi";
            RefRow["RefColumnName"] = "ID_PImLi";
            dsErg.Tables["Ref"].Rows.Add(RefRow);


            RefRow = dsErg.Tables["Ref"].NewRow();
            RefRow["Tables_ID"] = Row["ID_Tables"];
            RefRow["ConstraintName"] = "FK_tblPdfFl_tblPImLi";
            RefRow["ColumnName"] = "PdfFl_ID";
            RefRow["RefTableName"] = "tblPdfFl";
            RefRow["RefColumnName"] = "ID_PdfFl";
            dsErg.Tables["Ref"].Rows.Add(RefRow);


            RefRow = dsErg.Tables["Ref"].NewRow();
            RefRow["Tables_ID"] = Row["ID_Tables"];
            RefRow["ConstraintName"] = "FK_tblPerso_Ersteller_tblPImLi";
            RefRow["ColumnName"] = "Perso_ID_Ersteller";
            RefRow["RefTableName"] = "tblPerso";
            RefRow["RefColumnName"] = "ID_Perso";
            dsErg.Tables["Ref"].Rows.Add(RefRow);


            RefRow = dsErg.Tables["Ref"].NewRow();
            RefRow["Tables_ID"] = Row["ID_Tables"];
            RefRow["ConstraintName"] = "FK_tblPerso_Import_tblPImLi";
            RefRow["ColumnName"] = "Perso_ID_Import";
            RefRow["RefTableName"] = "tblPerso";
            RefRow["RefColumnName"] = "ID_Perso";
            dsErg.Tables["Ref"].Rows.Add(RefRow);


            RefRow = dsErg.Tables["Ref"].NewRow();
            RefRow["Tables_ID"] = Row["ID_Tables"];
            RefRow["ConstraintName"] = "FK_tblWebStatuKateg_tblPImLi";
            RefRow["ColumnName"] = "WSKat_ID";
            RefRow["RefTableName"] = "tblWebStatuKateg";
            RefRow["RefColumnName"] = "ID_WSKat";
            dsErg.Tables["Ref"].Rows.Add(RefRow);

            RefRow = dsErg.Tables["Ref"].NewRow();
            RefRow["Tables_ID"] = Row["ID_Tables"];
            RefRow["ConstraintName"] = "FK_tblPImVl_tblPImLi";
            RefRow["ColumnName"] = "PImVl_ID";
            RefRow["RefTableName"] = "tblPImVl";
            RefRow["RefColumnName"] = "ID_PImVl";
            dsErg.Tables["Ref"].Rows.Add(RefRow);

            RefRow = dsErg.Tables["Ref"].NewRow();
            RefRow["Tables_ID"] = Row["ID_Tables"];
            RefRow["ConstraintName"] = "FK_tblPImPl_tblPImLi";
            RefRow["ColumnName"] = "PImPl_ID";
            RefRow["RefTableName"] = "tblPImPl";
            RefRow["RefColumnName"] = "ID_PImPl";
            dsErg.Tables["Ref"].Rows.Add(RefRow);
            return dsErg;
        } // end of function fktGetTableDef 


        /// <summary>
        /// Names the tables that tblPImLi's queries and keys touch, the table itself included.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPImLi", "tblPImVl", "tblPImPl", "tblPdfFl", "tblPerso" };
        /// <summary>
        /// Parameter name spliced into the WHERE clauses; the caller must add a parameter with
        /// exactly this name.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwId";
        public static string eeTableNameUserDescription = null; public static string eeColumnDefinition = null;
    } // end of class chk_tblPImLi
} // end of namespace

namespace renviNo
{
    /// <summary>
    /// Schema and queries for tblPImMs, whose rows point to a tblPImVl row and a tblPImTp row.
    /// </summary>
    public static class chk_tblPImMs
    {
        /// <summary>
        /// Selects all declared tblPImMs columns, reaching the folder through tblPImVl and tblPdfFl
        /// so it can filter by AufGw.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string fktRet = "";
            DataSet ds = fktGetTableDef();
            List<string> colList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string ActCol = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colList.Contains(ActCol)) { colList.Add(ActCol); }
                }
            }
            fktRet = "Select tblPImMs." + string.Join(", tblPImMs.", colList);
            fktRet = fktRet ?? "";
            // All joins are outer joins, so a row with no PImVl_ID is still returned when no
            // filter is applied.
            fktRet = fktRet + " from tblPImMs " +
                " left outer join tblPImVl on ID_PImVl = PImVl_ID " +
    " left outer join tblPdfFl on ID_PdfFl = tblPImVl.PdfFl_ID " +
    " left outer join tblPdfFo on ID_PdfFo = PdfFo_ID ";

            // AufGw_ID is left unqualified; among the tables declared here only the folder table
            // is filtered on it. Because the folder is outer-joined, rows without a folder chain
            // drop out once this filter is added.
            if (addAufGwWhere) { fktRet = fktRet + " where AufGw_ID = " + eeAufGwPlaceholder; }


            return fktRet;
        } // end of function fktGetSqlQuery 

        /// <summary>
        /// Builds the same statement as fktGetSqlQuery, so either builder yields identical SQL for
        /// the same flag.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string fktRet = "";
            DataSet ds = fktGetTableDef();
            List<string> colList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string ActCol = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colList.Contains(ActCol)) { colList.Add(ActCol); }
                }
            }
            fktRet = "Select tblPImMs." + string.Join(", tblPImMs.", colList);
            fktRet = fktRet ?? "";
            fktRet = fktRet + " from tblPImMs " +
                " left outer join tblPImVl on ID_PImVl = PImVl_ID " +
    " left outer join tblPdfFl on ID_PdfFl = tblPImVl.PdfFl_ID " +
    " left outer join tblPdfFo on ID_PdfFo = PdfFo_ID ";

            if (addAufGwWhere) { fktRet = fktRet + " where AufGw_ID = " + eeAufGwPlaceholder; }


            return fktRet;
        } // end of function fktGetAlternateSqlQuery 

        public static DataSet fktGetTableDef()
        {
            DataSet dsErg = new zClassDsEmptyTableDef();
            // tblPImMs
            DataRow Row = dsErg.Tables["Tab"].NewRow();
            Row["TableName"] = "tblPImMs";
            dsErg.Tables["Tab"].Rows.Add(Row);

            DataRow ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "ID_PImMs";
            ColRow["isPK"] = "TRUE";
            ColRow["PKname"] = "PK_tblPImMs";
            ColRow["ColumnType"] = "INT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 10;
            ColRow["isNullable"] = "FALSE";
            // Auto-increment start for this key, with step 1 set on the next line.
            ColRow["AutoIncStart"] = 10;
            ColRow["AutoInc"] = 1;
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "PImVl_ID";
            ColRow["ColumnType"] = "INT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 10;
            ColRow["isNullable"] = "TRUE";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "PImTp_ID";
            ColRow["ColumnType"] = "INT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 10;
            ColRow["isNullable"] = "TRUE";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "Datum";
            ColRow["ColumnType"] = "SMALLDATETIME";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 0;
            ColRow["isNullable"] = "TRUE";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "Bezeichnung";
            ColRow["ColumnType"] = "VARCHAR";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 200;
            ColRow["isNullable"] = "TRUE";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "Meldung";
            ColRow["ColumnType"] = "VARCHAR";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            // A negative length is stored here, while every other text column in this class uses a
            // positive length.
            ColRow["ColumnLength"] = -1;
            ColRow["isNullable"] = "TRUE";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            // Foreign key to tblPImVl, matching the join the queries use to reach the folder.
            DataRow RefRow = dsErg.Tables["Ref"].NewRow();
            RefRow["Tables_ID"] = Row["ID_Tables"];
            RefRow["ConstraintName"] = "FK_tblPImVl_tblPImMs";
            RefRow["ColumnName"] = "PImVl_ID";
            RefRow["RefTableName"] = "tblPImVl";
            RefRow["RefColumnName"] = "ID_PImVl";
            dsErg.Tables["Ref"].Rows.Add(RefRow);

            RefRow = dsErg.Tables["Ref"].NewRow();
            RefRow["Tables_ID"] = Row["ID_Tables"];
            RefRow["ConstraintName"] = "FK_tblPImTp_tblPImMs";
            RefRow["ColumnName"] = "PImTp_ID";
            RefRow["RefTableName"] = "tblPImTp";
            RefRow["RefColumnName"] = "ID_PImTp";
            dsErg.Tables["Ref"].Rows.Add(RefRow);
            return dsErg;
        } // end of function fktGetTableDef 

        public static List<string> eeListReferenceTables = new List<string>() { "tblPImVl" };
        /// <summary>
        /// The placeholder name here is spelled with a capital D, unlike the other two classes; a
        /// parameter bound for this class must use exactly this spelling.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null; public static string eeColumnDefinition = null;
    } // end of class chk_tblPImMs
} // end of namespace

namespace renviNo
{
    /// <summary>
    /// Schema and queries for tblPImPl. Its Sort value orders results, and tblPImLi's fixed-list
    /// branch reads that Sort.
    /// </summary>
    public static class chk_tblPImPl
    {
        /// <summary>
        /// Reaches folders by walking back from tblPImPl through tblPImLi and tblPImVl. Since
        /// tblPImLi is joined on PImPl_ID, a tblPImPl row linked from several entries appears once
        /// per entry.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string fktRet = "";
            DataSet ds = fktGetTableDef();
            List<string> colList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string ActCol = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colList.Contains(ActCol)) { colList.Add(ActCol); }
                }
            }
            fktRet = "Select tblPImPl." + string.Join(", tblPImPl.", colList);
            fktRet = fktRet ?? "";
            fktRet = fktRet + " from tblPImPl " +
                " left outer join tblPImLi on ID_PImPl = tblPImLi.PImPl_ID " +
    " left outer join tblPImVl on ID_PImVl = PImVl_ID " +
    " left outer join tblPdfFl on ID_PdfFl = tblPImVl.PdfFl_ID " +
    " left outer join tblPdfFo on ID_PdfFo = PdfFo_ID ";

            // Keeps rows whose linked folder belongs to the requested AufGw and that carry no
            // AufGw_ID of their own. This WHERE also removes rows with no linked chain, because
            // their tblPdfFo.AufGw_ID is null.
            if (addAufGwWhere) { fktRet = fktRet + " where tblPdfFo.AufGw_ID = " + eeAufGwPlaceholder + " and tblPImPl.AufGw_ID is null "; }


            // ORDER BY is appended last, after any WHERE, so it applies whether or not the filter
            // was added.
            fktRet = fktRet + " order by Sort ";

            return fktRet;
        } // end of function fktGetSqlQuery 


        /// <summary>
        /// Reads tblPImPl alone and filters on the table's own AufGw_ID. It returns the rows
        /// assigned to one AufGw directly, the opposite set from the main query's null check.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string fktRet = "";
            DataSet ds = fktGetTableDef();
            List<string> colList = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                colList = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string ActCol = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colList.Contains(ActCol)) { colList.Add(ActCol); }
                }
            }
            fktRet = "Select tblPImPl." + string.Join(", tblPImPl.", colList);
            fktRet = fktRet ?? "";
            fktRet = fktRet + " from tblPImPl " +
                "  ";

            // Without the flag there is no WHERE, and every tblPImPl row is returned in Sort
            // order.
            if (addAufGwWhere) { fktRet = fktRet + " where AufGw_ID = " + eeAufGwPlaceholder; }


            fktRet = fktRet + " order by Sort ";

            return fktRet;
        } // end of function fktGetAlternateSqlQuery 


        /// <summary>
        /// Same pattern as the other definitions. Sort is declared non-nullable, so the ORDER BY in
        /// both queries always has a value to order by.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsErg = new zClassDsEmptyTableDef();
            // tblPImPl
            DataRow Row = dsErg.Tables["Tab"].NewRow();
            Row["TableName"] = "tblPImPl";
            dsErg.Tables["Tab"].Rows.Add(Row);

            DataRow ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "ID_PImPl";
            ColRow["isPK"] = "True";
            ColRow["PKname"] = "PK_tblPImPL";
            ColRow["ColumnType"] = "INT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 10;
            ColRow["isNullable"] = "FALSE";
            ColRow["AutoIncStart"] = 1;
            ColRow["AutoInc"] = 1;
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            // Nullable; the two query builders differ in whether they use null or a specific value
            // here.
            ColRow["ColumnName"] = "AufGw_ID";
            ColRow["ColumnType"] = "INT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 10;
            ColRow["isNullable"] = "TRUE";
            dsErg.Tables["Col"].Rows.Add(ColRow);


            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "Hinweis";
            ColRow["ColumnType"] = "VARCHAR";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 200;
            ColRow["isNullable"] = "TRUE";
            dsErg.Tables["Col"].Rows.Add(ColRow);


            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "Name";
            ColRow["ColumnType"] = "VARCHAR";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 200;
            ColRow["isNullable"] = "FALSE";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "Beschreibung";
            ColRow["ColumnType"] = "VARCHAR";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 300;
            ColRow["isNullable"] = "TRUE";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "Dauer";
            ColRow["ColumnType"] = "VARCHAR";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 100;
            ColRow["isNullable"] = "FALSE";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "Color";
            ColRow["ColumnType"] = "VARCHAR";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 100;
            ColRow["isNullable"] = "TRUE";
            dsErg.Tables["Col"].Rows.Add(ColRow);


            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "OptHinweis";
            ColRow["ColumnType"] = "VARCHAR";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 200;
            ColRow["isNullable"] = "TRUE";
            dsErg.Tables["Col"].Rows.Add(ColRow);


            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "OptName";
            ColRow["ColumnType"] = "VARCHAR";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 200;
            ColRow["isNullable"] = "TRUE";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "OptBeschreibung";
            ColRow["ColumnType"] = "VARCHAR";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 300;
            ColRow["isNullable"] = "TRUE";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "OptColor";
            ColRow["ColumnType"] = "VARCHAR";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 100;
            ColRow["isNullable"] = "TRUE";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "Sort";
            ColRow["ColumnType"] = "INT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 10;
            ColRow["isNullable"] = "FALSE";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "gruppieren";
            ColRow["ColumnType"] = "BIT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 0;
            ColRow["isNullable"] = "False";
            // Default text uses double parentheses, while tblPImLi's flags use single ones; both
            // are stored as given.
            ColRow["DefaultValue"] = "((0))";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "startLevel2";
            ColRow["ColumnType"] = "BIT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 0;
            ColRow["isNullable"] = "False";
            ColRow["DefaultValue"] = "((0))";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            ColRow = dsErg.Tables["Col"].NewRow();
            ColRow["ColumnName"] = "PImTp_ID";
            ColRow["ColumnType"] = "INT";
            ColRow["Tables_ID"] = Row["ID_Tables"];
            ColRow["ColumnLength"] = 10;
            ColRow["isNullable"] = "TRUE";
            dsErg.Tables["Col"].Rows.Add(ColRow);

            // Ties AufGw_ID to tblAuftrGwerk.ID_AufGw, the same id the alternate query filters on.
            DataRow RefRow = dsErg.Tables["Ref"].NewRow();
            RefRow["Tables_ID"] = Row["ID_Tables"];
            RefRow["ConstraintName"] = "FK_tblAuftrGwerk_tblPImPl";
            RefRow["ColumnName"] = "AufGw_ID";
            RefRow["RefTableName"] = "tblAuftrGwerk";
            RefRow["RefColumnName"] = "ID_AufGw";
            dsErg.Tables["Ref"].Rows.Add(RefRow);

            RefRow = dsErg.Tables["Ref"].NewRow();
            RefRow["Tables_ID"] = Row["ID_Tables"];
            RefRow["ConstraintName"] = "FK_tblPImTp_tblPImPl";
            RefRow["ColumnName"] = "PImTp_ID";
            RefRow["RefTableName"] = "tblPImTp";
            RefRow["RefColumnName"] = "ID_PImTp";
            dsErg.Tables["Ref"].Rows.Add(RefRow);
            return dsErg;
        } // end of function fktGetTableDef 


        /// <summary>
        /// Lists the two tables referenced by this class's foreign keys.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk", "tblPImTp" };
        /// <summary>
        /// Must match the parameter name the caller binds when running either query of this class.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwId";
        public static string eeTableNameUserDescription = null; public static string eeColumnDefinition = null;
    } // end of class chk_tblPImPl
} // end of namespace
