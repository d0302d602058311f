/*
 * Five static classes each describe one database table and build a SELECT statement for it. In
 * every class, fktGetTableDef fills a new zClassDsEmptyTableDef with one "Tab" row naming the
 * table, one "Col" row per column and one "Ref" row per foreign key. fktGetSqlQuery and
 * fktGetAlternateSqlQuery each call fktGetTableDef, collect the distinct column names from "Col"
 * and prefix each with the table name to form the select list. The classes share no state: each
 * has its own copies of the same public static fields, and only the tblDemonHauTeHauTe query joins
 * other tables and filters by the @AufGwID placeholder.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    /// <summary>
    /// Describes tblDemonHauTeHauTe, whose rows point at two tblHauTe rows through HauTe_ID_1 and
    /// HauTe_ID_2; its query adds list and part numbers for both sides.
    /// </summary>
    public static class chk_tblDemonHauTeHauTe
    {
        /// <summary>
        /// Builds the select list from fktGetTableDef, appends columns from two joined
        /// tblHauTe/tblStkLs pairs and, by default, a filter on the first pair's AufGw_ID.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSqlQuery = "";
            // The definition is rebuilt on every call, so the select list always follows the Col
            // rows in fktGetTableDef; adding a column there adds it to the query.
            System.Data.DataSet dsTableDef = fktGetTableDef();

            // "*" stays in the list only when the set has no "Col" table; otherwise the list is
            // rebuilt from the column rows.
            List<string> lstColumnNamesPreDefinedList = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                lstColumnNamesPreDefinedList = new List<string>();
                // Rows are read in the order they were added, so the SELECT lists columns in
                // definition order.
                for (int iRow = 0; iRow < dsTableDef.Tables["Col"].Rows.Count; iRow++)
                {
                    string strColumn = dsTableDef.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    // A name that appears twice is taken once, at its first position, so repeated
                    // Col rows cannot produce a duplicate select column.
                    if (!lstColumnNamesPreDefinedList.Contains(strColumn))
                        lstColumnNamesPreDefinedList.Add(strColumn);
                }
            }

           // Join places the separator only between items, so the literal supplies the prefix for
           // the first name. With ID_DemHH, HauTe_ID_1 and HauTe_ID_2 this gives "Select
           // tblDemonHauTeHauTe.ID_DemHH, tblDemonHauTeHauTe.HauTe_ID_1,
           // tblDemonHauTeHauTe.HauTe_ID_2".
           strSqlQuery = "Select tblDemonHauTeHauTe." + string.Join(", tblDemonHauTeHauTe.", lstColumnNamesPreDefinedList); 
            // Both joined pairs expose the same column names, so the 1 and 2 suffixes keep the two
            // sides apart in the result; without the aliases the result would have two columns
            // named StkLsNr, StkLsIndex and TeileNr.
            strSqlQuery += " ,st1.StkLsNr as StkLsNr1, st1.StkLsIndex as StkLsIndex1 ,ht1.TeileNr as TeileNr1,"; 
            strSqlQuery += " st2.StkLsNr as StkLsNr2, st2.StkLsIndex as StkLsIndex2 ,ht2.TeileNr as TeileNr2 ";
            strSqlQuery += " from tblDemonHauTeHauTe ";
            // Left outer joins keep a link row even when a HauTe ID has no matching tblHauTe or
            // tblStkLs row; that side's added columns are then null. Each st alias is reached
            // through its own ht alias via StkLs_ID.
            strSqlQuery += " left outer join tblHauTe ht1 on ht1.ID_HauTe = HauTe_ID_1 ";
            strSqlQuery += " left outer join tblStkLs st1 on st1.ID_StkLs = ht1.StkLs_ID ";
            strSqlQuery += " left outer join tblHauTe ht2 on ht2.ID_HauTe = HauTe_ID_2 ";
            strSqlQuery += " left outer join tblStkLs st2 on st2.ID_StkLs = ht2.StkLs_ID ";         
           
            // The filter tests only st1, so the second side is not restricted. A row whose first
            // side has no matching tblStkLs gets a null AufGw_ID, and in SQL null = value is not
            // true, so that row is dropped despite the outer join. The placeholder is added as a
            // parameter name, not a value; the caller must bind @AufGwID. With false, every link
            // row is returned.
            if (addAufGwWhere)
                strSqlQuery = strSqlQuery + " where st1.AufGw_ID = " + eeAufGwPlaceholder;

            return strSqlQuery;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery, including the st1.AufGw_ID filter. The two
        /// bodies are separate, so a change to one does not reach the other.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSqlQuery = "";
            System.Data.DataSet dsTableDef = fktGetTableDef();

            List<string> lstColumnNamesPreDefinedList = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                lstColumnNamesPreDefinedList = new List<string>();
                for (int iRow = 0; iRow < dsTableDef.Tables["Col"].Rows.Count; iRow++)
                {
                    string strColumn = dsTableDef.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    if (!lstColumnNamesPreDefinedList.Contains(strColumn))
                        lstColumnNamesPreDefinedList.Add(strColumn);
                }
            }

            strSqlQuery = "Select tblDemonHauTeHauTe." + string.Join(", tblDemonHauTeHauTe.", lstColumnNamesPreDefinedList);
            strSqlQuery += " ,st1.StkLsNr as StkLsNr1, st1.StkLsIndex as StkLsIndex1 ,ht1.TeileNr as TeileNr1,";
            strSqlQuery += " st2.StkLsNr as StkLsNr2, st2.StkLsIndex as StkLsIndex2 ,ht2.TeileNr as TeileNr2 ";
            strSqlQuery += " from tblDemonHauTeHauTe ";
            strSqlQuery += " left outer join tblHauTe ht1 on ht1.ID_HauTe = HauTe_ID_1 ";
            strSqlQuery += " left outer join tblStkLs st1 on st1.ID_StkLs = ht1.StkLs_ID ";
            strSqlQuery += " left outer join tblHauTe ht2 on ht2.ID_HauTe = HauTe_ID_2 ";
            strSqlQuery += " left outer join tblStkLs st2 on st2.ID_StkLs = ht2.StkLs_ID ";

            if (addAufGwWhere)
                strSqlQuery = strSqlQuery + " where st1.AufGw_ID = " + eeAufGwPlaceholder;
            return strSqlQuery;
        }

        /// <summary>
        /// Returns a new DataSet on every call, so a caller may change the returned rows without
        /// affecting later calls. The Tab row is added first because every Col row copies its
        /// ID_Tables.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        { 
            // The Tab, Col and Ref tables and their columns come from zClassDsEmptyTableDef; they
            // are looked up by name, and a missing name gives null and then a
            // NullReferenceException at NewRow.
            System.Data.DataSet dsTableDefintion = new zClassDsEmptyTableDef();
            DataRow rowTables = dsTableDefintion.Tables["Tab"].NewRow();
            rowTables["TableName"] = "tblDemonHauTeHauTe";
            dsTableDefintion.Tables["Tab"].Rows.Add(rowTables);

            DataRow row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "ID_DemHH";
            // Flags are stored as the text "True" or "False", as in every definition in these
            // classes.
            row["isPK"] = "True";
            row["PKname"] = "PK_tblDemonHauTeHauTe";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            // INT columns in these definitions carry length 10; the FLOAT, BIT, SMALLINT and
            // TINYINT columns elsewhere carry 0.
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            // The key column is recorded with auto-increment start 1 and step 1.
            row["AutoIncStart"] = 1;
            row["AutoInc"] = 1;
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            // The row variable is reused, but NewRow returns a fresh row each time, so the row
            // already added keeps its values.
            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "HauTe_ID_1";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 10;
            // Both HauTe references are non-nullable. Only the outer joins in the query handle IDs
            // that have no matching tblHauTe row.
            row["isNullable"] = "False";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "HauTe_ID_2";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            return dsTableDefintion;
        }

        /// <summary>
        /// No Ref rows are built for this table, although its query joins tblHauTe and tblStkLs.
        /// The other classes list exactly the RefTableName values of their Ref rows.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "" };
        /// <summary>
        /// The query text embeds this name, so changing it changes the parameter the caller has to
        /// bind.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Both description fields start as null here and in every other class.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }

    /// <summary>
    /// Describes tblDraft, which refers to tblAuftrGwerk, tblDraftKateg and tblDraftPrfil.
    /// </summary>
    public static class chk_tblDraft
    {
        /// <summary>
        /// Selects the eight defined columns of tblDraft with no join and no filter, so every row
        /// of the table is returned.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSqlQuery = "";
            System.Data.DataSet dsTableDef = fktGetTableDef();

            List<string> lstColumnNamesPreDefinedList = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                lstColumnNamesPreDefinedList = new List<string>();
                for (int iRow = 0; iRow < dsTableDef.Tables["Col"].Rows.Count; iRow++)
                {
                    string strColumn = dsTableDef.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    if (!lstColumnNamesPreDefinedList.Contains(strColumn))
                        lstColumnNamesPreDefinedList.Add(strColumn);
                }
            }

            // With the eight Col rows this gives "Select tblDraft.ID_Draft, tblDraft.AufGw_ID,
            // tblDraft.Name, tblDraft.Width, tblDraft.Height, tblDraft.DrfKa_ID,
            // tblDraft.SqlQuery, tblDraft.DrfPr_ID from tblDraft ".
            strSqlQuery = "Select tblDraft." + (String.Join(", tblDraft.", lstColumnNamesPreDefinedList) ?? "");

            strSqlQuery += " from tblDraft ";
                    
            strSqlQuery = strSqlQuery ?? ""; 

            return strSqlQuery;
        }

        /// <summary>
        /// Builds the same unfiltered statement as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSqlQuery = "";
            System.Data.DataSet dsTableDef = fktGetTableDef();

            List<string> lstColumnNamesPreDefinedList = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                lstColumnNamesPreDefinedList = new List<string>();
                for (int iRow = 0; iRow < dsTableDef.Tables["Col"].Rows.Count; iRow++)
                {
                    string strColumn = dsTableDef.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    if (!lstColumnNamesPreDefinedList.Contains(strColumn))
                        lstColumnNamesPreDefinedList.Add(strColumn);
                }
            }

            strSqlQuery = "Select tblDraft." + (String.Join(", tblDraft.", lstColumnNamesPreDefinedList) ?? "");

            strSqlQuery += " from tblDraft ";

            strSqlQuery = strSqlQuery ?? "";

            return strSqlQuery;
        }

        /// <summary>
        /// Defines eight columns and three foreign keys. Each Ref row links a local column to a
        /// column of another table and carries the same Tables_ID as the Col rows.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet dsTableDefintion = new zClassDsEmptyTableDef();
            DataRow rowTables = dsTableDefintion.Tables["Tab"].NewRow();
            rowTables["TableName"] = "tblDraft";
            dsTableDefintion.Tables["Tab"].Rows.Add(rowTables);

            DataRow row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "ID_Draft";
            row["isPK"] = "True";
            row["PKname"] = "PK_tblDraft";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            // The key column is recorded with auto-increment start 91000000 and step 1;
            // tblDraftKateg and tblDraftField record 92000000 and 93000000.
            row["AutoIncStart"] = 91000000;
            row["AutoInc"] = 1;
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "AufGw_ID";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 10;
            // AufGw_ID is nullable, so a draft can exist without a tblAuftrGwerk row, even though
            // a foreign key is defined for it below.
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "Name";
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 50;
            // Name is the only column besides the key that is marked non-nullable.
            row["isNullable"] = "False";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "Width";
            row["ColumnType"] = "FLOAT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            // FLOAT columns carry length 0 here, unlike the INT columns with 10.
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "Height";
            row["ColumnType"] = "FLOAT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "DrfKa_ID";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "SqlQuery";
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "DrfPr_ID";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            // The first of three Ref rows; each names the constraint, the local column, and the
            // referenced table and column.
            System.Data.DataRow rF = dsTableDefintion.Tables["Ref"].NewRow();
            rF["Tables_ID"] = rowTables["ID_Tables"];
            rF["ConstraintName"] = "FK_tblDraft_tblAuftrGwerk";
            rF["ColumnName"] = "AufGw_ID";
            rF["RefTableName"] = "tblAuftrGwerk";
            rF["RefColumnName"] = "ID_AufGw";
            dsTableDefintion.Tables["Ref"].Rows.Add(rF);

            rF = dsTableDefintion.Tables["Ref"].NewRow();
            rF["Tables_ID"] = rowTables["ID_Tables"];
            // tblDraftKateg in turn refers to tblDraft through Draft_ID_Std, so the two tables
            // refer to each other.
            rF["ConstraintName"] = "FK_tblDraft_tblDraftKateg";
            rF["ColumnName"] = "DrfKa_ID";
            rF["RefTableName"] = "tblDraftKateg";
            rF["RefColumnName"] = "ID_DrfKa";
            dsTableDefintion.Tables["Ref"].Rows.Add(rF);

            rF = dsTableDefintion.Tables["Ref"].NewRow();
            rF["Tables_ID"] = rowTables["ID_Tables"];
            rF["ConstraintName"] = "FK_tblDraft_tblDraftPrfil";
            rF["ColumnName"] = "DrfPr_ID";
            rF["RefTableName"] = "tblDraftPrfil";
            rF["RefColumnName"] = "ID_DrfPr";
            dsTableDefintion.Tables["Ref"].Rows.Add(rF);

            return dsTableDefintion;
        }

        /// <summary>
        /// The names match the RefTableName values of the three Ref rows, in the same order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk", "tblDraftKateg", "tblDraftPrfil" };
        /// <summary>
        /// The text is the same as in the other classes, but the tblDraft query does not use it.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }

    /// <summary>
    /// Describes tblDraftFavrt, a table keyed by a pair of IDs that point at tblDraft and tblPerso.
    /// </summary>
    public static class chk_tblDraftFavrt
    {
        /// <summary>
        /// Selects both key columns of tblDraftFavrt with no filter.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSqlQuery = "";
            System.Data.DataSet dsTableDef = fktGetTableDef();

            List<string> lstColumnNamesPreDefinedList = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                lstColumnNamesPreDefinedList = new List<string>();
                for (int iRow = 0; iRow < dsTableDef.Tables["Col"].Rows.Count; iRow++)
                {
                    string strColumn = dsTableDef.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    if (!lstColumnNamesPreDefinedList.Contains(strColumn))
                        lstColumnNamesPreDefinedList.Add(strColumn);
                }
            }

            // With Draft_ID and Perso_ID this gives "Select tblDraftFavrt.Draft_ID,
            // tblDraftFavrt.Perso_ID from tblDraftFavrt ".
            strSqlQuery = "Select tblDraftFavrt." + (String.Join(", tblDraftFavrt.", lstColumnNamesPreDefinedList) ?? "");

            strSqlQuery += " from tblDraftFavrt ";
                    
            strSqlQuery = strSqlQuery ?? ""; 

            return strSqlQuery;
        }

        /// <summary>
        /// Produces the same two-column statement as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSqlQuery = "";
            System.Data.DataSet dsTableDef = fktGetTableDef();

            List<string> lstColumnNamesPreDefinedList = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                lstColumnNamesPreDefinedList = new List<string>();
                for (int iRow = 0; iRow < dsTableDef.Tables["Col"].Rows.Count; iRow++)
                {
                    string strColumn = dsTableDef.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    if (!lstColumnNamesPreDefinedList.Contains(strColumn))
                        lstColumnNamesPreDefinedList.Add(strColumn);
                }
            }

            strSqlQuery = "Select tblDraftFavrt." + (String.Join(", tblDraftFavrt.", lstColumnNamesPreDefinedList) ?? "");

            strSqlQuery += " from tblDraftFavrt ";

            strSqlQuery = strSqlQuery ?? "";

            return strSqlQuery;
        }

        /// <summary>
        /// The key is composite: both column rows are flagged isPK under the same PKname, and
        /// neither has auto-increment values, so both IDs come from the referenced rows.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet dsTableDefintion = new zClassDsEmptyTableDef();
            DataRow rowTables = dsTableDefintion.Tables["Tab"].NewRow();
            rowTables["TableName"] = "tblDraftFavrt";
            dsTableDefintion.Tables["Tab"].Rows.Add(rowTables);

            DataRow row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "Draft_ID";
            row["isPK"] = "True";
            row["PKname"] = "PK_tblDraftFavrt";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "Perso_ID";
            // Sharing PKname with Draft_ID makes this the second column of one key, not a second
            // key.
            row["isPK"] = "True";
            row["PKname"] = "PK_tblDraftFavrt";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            // Each key column is also a foreign key, one to tblDraft.ID_Draft and one to
            // tblPerso.ID_Perso.
            System.Data.DataRow rF = dsTableDefintion.Tables["Ref"].NewRow();
            rF["Tables_ID"] = rowTables["ID_Tables"];
            rF["ConstraintName"] = "FK_tblDraftFavrt_tblDraft";
            rF["ColumnName"] = "Draft_ID";
            rF["RefTableName"] = "tblDraft";
            rF["RefColumnName"] = "ID_Draft";
            dsTableDefintion.Tables["Ref"].Rows.Add(rF);

            rF = dsTableDefintion.Tables["Ref"].NewRow();
            rF["Tables_ID"] = rowTables["ID_Tables"];
            rF["ConstraintName"] = "FK_tblDraftFavrt_tblPerso";
            rF["ColumnName"] = "Perso_ID";
            rF["RefTableName"] = "tblPerso";
            rF["RefColumnName"] = "ID_Perso";
            dsTableDefintion.Tables["Ref"].Rows.Add(rF);

            return dsTableDefintion;
        }

        /// <summary>
        /// The list matches the two Ref rows below, in order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblDraft", "tblPerso"};
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }

    /// <summary>
    /// Describes tblDraftField, which holds positioned items that each belong to one tblDraft row.
    /// </summary>
    public static class chk_tblDraftField
    {
        /// <summary>
        /// Selects all eighteen defined columns of tblDraftField with no filter; the list runs from
        /// ID_DrfFi to VerticalAlignment in definition order.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSqlQuery = "";
            System.Data.DataSet dsTableDef = fktGetTableDef();

            List<string> lstColumnNamesPreDefinedList = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                lstColumnNamesPreDefinedList = new List<string>();
                for (int iRow = 0; iRow < dsTableDef.Tables["Col"].Rows.Count; iRow++)
                {
                    string strColumn = dsTableDef.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    if (!lstColumnNamesPreDefinedList.Contains(strColumn))
                        lstColumnNamesPreDefinedList.Add(strColumn);
                }
            }

            // Starts as "Select tblDraftField.ID_DrfFi, tblDraftField.Draft_ID,
            // tblDraftField.PosX, ..." and ends with " from tblDraftField ".
            strSqlQuery = "Select tblDraftField." + (String.Join(", tblDraftField.", lstColumnNamesPreDefinedList) ?? "");

            strSqlQuery += " from tblDraftField ";
                    
            strSqlQuery = strSqlQuery ?? ""; 

            return strSqlQuery;
        }

        /// <summary>
        /// Returns the same statement as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSqlQuery = "";
            System.Data.DataSet dsTableDef = fktGetTableDef();

            List<string> lstColumnNamesPreDefinedList = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                lstColumnNamesPreDefinedList = new List<string>();
                for (int iRow = 0; iRow < dsTableDef.Tables["Col"].Rows.Count; iRow++)
                {
                    string strColumn = dsTableDef.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    if (!lstColumnNamesPreDefinedList.Contains(strColumn))
                        lstColumnNamesPreDefinedList.Add(strColumn);
                }
            }

            strSqlQuery = "Select tblDraftField." + (String.Join(", tblDraftField.", lstColumnNamesPreDefinedList) ?? "");

            strSqlQuery += " from tblDraftField ";

            strSqlQuery = strSqlQuery ?? "";

            return strSqlQuery;
        }

        /// <summary>
        /// Defines eighteen columns and one foreign key. The BIT columns are all non-nullable with
        /// a default, while most other columns are nullable.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet dsTableDefintion = new zClassDsEmptyTableDef();
            DataRow rowTables = dsTableDefintion.Tables["Tab"].NewRow();
            rowTables["TableName"] = "tblDraftField";
            dsTableDefintion.Tables["Tab"].Rows.Add(rowTables);

            DataRow row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "ID_DrfFi";
            row["isPK"] = "True";
            row["PKname"] = "PK_tblDraftField";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            // The key column is recorded with auto-increment start 93000000 and step 1.
            row["AutoIncStart"] = 93000000;
            row["AutoInc"] = 1;
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "Draft_ID";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 10;
            // Draft_ID is non-nullable, so every field row must carry a draft ID; the Ref row at
            // the end ties it to tblDraft.ID_Draft.
            row["isNullable"] = "False";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "PosX";
            row["ColumnType"] = "FLOAT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "PosY";
            row["ColumnType"] = "FLOAT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "PosZ";
            row["ColumnType"] = "FLOAT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "Width";
            row["ColumnType"] = "FLOAT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "Height";
            row["ColumnType"] = "FLOAT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "Rotation";
            // SMALLINT and, below, TINYINT columns carry length 0, like the FLOAT columns; only
            // INT and VARCHAR columns get a nonzero length here.
            row["ColumnType"] = "SMALLINT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "isPicture";
            row["ColumnType"] = "BIT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "False";
            // A non-nullable BIT column gets its default as the expression text ((0)); Bold,
            // Italic and Underline repeat this pattern.
            row["DefaultValue"] = "((0))";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "Text";
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = rowTables["ID_Tables"];
            // Text allows 5000 characters and Path 2000, the two longest VARCHAR lengths in these
            // definitions.
            row["ColumnLength"] = 5000;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "Path";
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 2000;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "Font";
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 250;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "FontHeight";
            row["ColumnType"] = "TINYINT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "Bold";
            row["ColumnType"] = "BIT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "False";
            row["DefaultValue"] = "((0))";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "Italic";
            row["ColumnType"] = "BIT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "False";
            row["DefaultValue"] = "((0))";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "Underline";
            row["ColumnType"] = "BIT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 0;
            row["isNullable"] = "False";
            row["DefaultValue"] = "((0))";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "HorizontalAlignment";
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 50;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "VerticalAlignment";
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 50;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            // The only Ref row for this table links Draft_ID to tblDraft.ID_Draft.
            System.Data.DataRow rF = dsTableDefintion.Tables["Ref"].NewRow();
            rF["Tables_ID"] = rowTables["ID_Tables"];
            rF["ConstraintName"] = "FK_tblDraftField_tblDraft";
            rF["ColumnName"] = "Draft_ID";
            rF["RefTableName"] = "tblDraft";
            rF["RefColumnName"] = "ID_Draft";
            dsTableDefintion.Tables["Ref"].Rows.Add(rF);

            return dsTableDefintion;
        }

        /// <summary>
        /// The list matches the single Ref row.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblDraft"};
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }

    /// <summary>
    /// Describes tblDraftKateg, which refers to tblDraft through Draft_ID_Std and to tblBarPx
    /// through BarPx_ID.
    /// </summary>
    public static class chk_tblDraftKateg
    {
        /// <summary>
        /// Selects the four defined columns of tblDraftKateg with no filter.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSqlQuery = "";
            System.Data.DataSet dsTableDef = fktGetTableDef();

            List<string> lstColumnNamesPreDefinedList = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                lstColumnNamesPreDefinedList = new List<string>();
                for (int iRow = 0; iRow < dsTableDef.Tables["Col"].Rows.Count; iRow++)
                {
                    string strColumn = dsTableDef.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    if (!lstColumnNamesPreDefinedList.Contains(strColumn))
                        lstColumnNamesPreDefinedList.Add(strColumn);
                }
            }

            // With the four Col rows this gives "Select tblDraftKateg.ID_DrfKa,
            // tblDraftKateg.Name, tblDraftKateg.Draft_ID_Std, tblDraftKateg.BarPx_ID from
            // tblDraftKateg ".
            strSqlQuery = "Select tblDraftKateg." + (String.Join(", tblDraftKateg.", lstColumnNamesPreDefinedList) ?? "");

            strSqlQuery += " from tblDraftKateg ";
                    
            strSqlQuery = strSqlQuery ?? ""; 

            return strSqlQuery;
        }

        /// <summary>
        /// Returns the same statement as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strSqlQuery = "";
            System.Data.DataSet dsTableDef = fktGetTableDef();

            List<string> lstColumnNamesPreDefinedList = new List<string>() { "*" };
            if (dsTableDef.Tables.Contains("Col"))
            {
                lstColumnNamesPreDefinedList = new List<string>();
                for (int iRow = 0; iRow < dsTableDef.Tables["Col"].Rows.Count; iRow++)
                {
                    string strColumn = dsTableDef.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    if (!lstColumnNamesPreDefinedList.Contains(strColumn))
                        lstColumnNamesPreDefinedList.Add(strColumn);
                }
            }

            strSqlQuery = "Select tblDraftKateg." + (String.Join(", tblDraftKateg.", lstColumnNamesPreDefinedList) ?? "");

            strSqlQuery += " from tblDraftKateg ";

            strSqlQuery = strSqlQuery ?? "";

            return strSqlQuery;
        }

        /// <summary>
        /// Defines four columns and two foreign keys; both reference columns are nullable, so a
        /// category row can exist without either link.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet dsTableDefintion = new zClassDsEmptyTableDef();
            DataRow rowTables = dsTableDefintion.Tables["Tab"].NewRow();
            rowTables["TableName"] = "tblDraftKateg";
            dsTableDefintion.Tables["Tab"].Rows.Add(rowTables);

            DataRow row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "ID_DrfKa";
            row["isPK"] = "True";
            row["PKname"] = "PK_tblDraftKateg";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "False";
            // The key column is recorded with auto-increment start 92000000 and step 1.
            row["AutoIncStart"] = 92000000;
            row["AutoInc"] = 1;
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "Name";
            row["ColumnType"] = "VARCHAR";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 50;
            row["isNullable"] = "False";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            // This nullable column points back at tblDraft, while tblDraft.DrfKa_ID points here.
            row["ColumnName"] = "Draft_ID_Std";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            row = dsTableDefintion.Tables["Col"].NewRow();
            row["ColumnName"] = "BarPx_ID";
            row["ColumnType"] = "INT";
            row["Tables_ID"] = rowTables["ID_Tables"];
            row["ColumnLength"] = 10;
            row["isNullable"] = "True";
            dsTableDefintion.Tables["Col"].Rows.Add(row);

            // Links Draft_ID_Std to tblDraft.ID_Draft.
            System.Data.DataRow rF = dsTableDefintion.Tables["Ref"].NewRow();
            rF["Tables_ID"] = rowTables["ID_Tables"];
            rF["ConstraintName"] = "FK_tblDraftKateg_tblDraft";
            rF["ColumnName"] = "Draft_ID_Std";
            rF["RefTableName"] = "tblDraft";
            rF["RefColumnName"] = "ID_Draft";
            dsTableDefintion.Tables["Ref"].Rows.Add(rF);

            // Links BarPx_ID to tblBarPx.ID_BarPx.
            rF = dsTableDefintion.Tables["Ref"].NewRow();
            rF["Tables_ID"] = rowTables["ID_Tables"];
            rF["ConstraintName"] = "FK_tblDraftKateg_tblBarPx";
            rF["ColumnName"] = "BarPx_ID";
            rF["RefTableName"] = "tblBarPx";
            rF["RefColumnName"] = "ID_BarPx";
            dsTableDefintion.Tables["Ref"].Rows.Add(rF);

            return dsTableDefintion;
        }

        /// <summary>
        /// The list matches the two Ref rows, in order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblDraft", "tblBarPx"};
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
