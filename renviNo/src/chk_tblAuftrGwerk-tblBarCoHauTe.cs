/*
 * Describes four related database tables, tblAuftrGwerk, tblBarCo, tblBarCoAnbTe and
 * tblBarCoHauTe, each in its own static class of the same shape. In each class, fktGetTableDef
 * fills a fresh definition DataSet with one "Tab" row for the table, one "Col" row per column and
 * one "Ref" row per foreign key. The two query builders call fktGetTableDef, read the column names
 * back out of "Col", and join them into SELECT text for that table. The tables chain together:
 * tblBarCo points at tblAuftrGwerk through AufGw_ID, and tblBarCoAnbTe and tblBarCoHauTe each
 * point at tblBarCo through BarCo_ID. Where a query adds a filter, it holds the placeholder text
 * from eeAufGwPlaceholder, so the caller must bind a value under that name before running it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
    /// <summary>
    /// Tabelle: tblAuftrGwerk
    /// </summary>
    public static class chk_tblAuftrGwerk
    {
        #region zEingabeFelder
        /// <summary>
        /// Liste der Tabellen, die über "...ref_ID" eine Referenz zu anderen Tabellen haben.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblGwerk", "tblAuftr", "tblMailConfig", }; 

        /// <summary>
        /// als Platzhalter für tabellenspez. Sql Queries
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;
        #endregion

        #region zSqlFunctions
        /// <summary>
        /// erstellen der SQLquery zum öffnen dieser Tabelle
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // The result starts empty and is overwritten in full at the first query line below, so
            // no earlier text can leak into it.
            string s = "";

            #region InitZielTabellenDefinition
            // Every call builds a new definition DataSet, so the column list always matches what
            // fktGetTableDef currently declares and nothing is cached between calls.
            System.Data.DataSet dsTables = fktGetTableDef();
            // If the definition has no "Col" table, this single "*" survives and the query becomes
            // "Select tblAuftrGwerk.*", so all columns are still selected.
            List<string> lstColumns = new List<string> { "*" };
            if (dsTables.Tables.Contains("Col"))
            {
                lstColumns = new List<string>();
                // Reads the "Col" rows in the order fktGetTableDef added them, so the SELECT list
                // follows declaration order, with ID_AufGw first and LängeEinheit last.
                for (int i = 0; i < dsTables.Tables["Col"].Rows.Count; i++)
                {
                    string sColName = dsTables.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A column name is kept only once, at its first position, so a repeated "Col"
                    // row cannot produce a duplicate column in the SELECT list.
                    if (!lstColumns.Contains(sColName))
                        lstColumns.Add(sColName);
                }
            }
            #endregion

            #region InitVariablesDefault
            #endregion

            #region Init_Sql_Query
            // Each name gets the table prefix from the join separator, for example ID_AufGw,
            // Auftr_ID and Gwerk_ID become "Select tblAuftrGwerk.ID_AufGw, tblAuftrGwerk.Auftr_ID,
            // tblAuftrGwerk.Gwerk_ID, ...", and so on through all twenty declared columns.
            s = "Select tblAuftrGwerk." + string.Join(", tblAuftrGwerk.", lstColumns);
            // Adds two columns from the joined tblGwerk after the own columns; every fragment
            // begins with a space, so the pieces stay separated once they are concatenated.
            s += " , tblGwerk.Beschreibung, tblGwerk.GewerkeNr ";
            s += " from tblAuftrGwerk ";
            // A left outer join keeps every tblAuftrGwerk row; where no tblGwerk row has a
            // matching ID_Gwerk, Beschreibung and GewerkeNr come back as NULL. This query adds no
            // WHERE clause, so it returns all rows of the table.
            s += " left outer join tblGwerk on tblGwerk.ID_Gwerk = tblAuftrGwerk.Gwerk_ID ";
            #endregion

            return s;
        }
        /// <summary>
        /// erstellen der SQLquery zum öffnen dieser Tabelle
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string s = "";

            #region InitZielTabellenDefinition
            // The steps below match fktGetSqlQuery line for line, so for the same definition both
            // methods return the same string; an edit to one has to be made in the other to keep
            // them equal.
            System.Data.DataSet dsTables = fktGetTableDef();
            List<string> lstColumns = new List<string> { "*" };
            if (dsTables.Tables.Contains("Col"))
            {
                lstColumns = new List<string>();
                for (int i = 0; i < dsTables.Tables["Col"].Rows.Count; i++)
                {
                    string sColName = dsTables.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstColumns.Contains(sColName))
                        lstColumns.Add(sColName);
                }
            }
            #endregion

            #region InitVariablesDefault
            #endregion

            #region Init_Sql_Query
            // Same column prefixing as the main query, for example "Select tblAuftrGwerk.ID_AufGw,
            // tblAuftrGwerk.Auftr_ID, ...".
            s = "Select tblAuftrGwerk." + string.Join(", tblAuftrGwerk.", lstColumns);
            s += " , tblGwerk.Beschreibung, tblGwerk.GewerkeNr ";
            s += " from tblAuftrGwerk ";
            // Same left outer join to tblGwerk as the main query, so unmatched Gwerk_ID values
            // still return a row, with NULL description columns.
            s += " left outer join tblGwerk on tblGwerk.ID_Gwerk = tblAuftrGwerk.Gwerk_ID ";
            #endregion

            return s;
        }
        #endregion

        #region zDatabaseDesign
        public static System.Data.DataSet fktGetTableDef()
        {
            // zClassDsEmptyTableDef must provide the tables "Tab", "Col" and "Ref"; the DataSet
            // table indexer returns null for an unknown name, so a missing table would fail at the
            // first NewRow call on it.
            System.Data.DataSet dsDef = new zClassDsEmptyTableDef();
            DataRow dRow;
            #region tblAuftrGwerk
            // Exactly one "Tab" row is created, and every "Col" and "Ref" row below copies its
            // ID_Tables value into Tables_ID, which ties those rows to this table.
            System.Data.DataRow stbl = dsDef.Tables["Tab"].NewRow();
            stbl["TableName"] = "tblAuftrGwerk";
            dsDef.Tables["Tab"].Rows.Add(stbl);

            // ID_AufGw is the single primary-key column under the name PK_tblAuftrGwerk, with an
            // auto-increment start of 350000000 and step 1. INT ends at 2147483647, so 1797483648
            // ids remain from that start.
            DataRow dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_AufGw";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblAuftrGwerk";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            // INT columns in these definitions carry a length of 10, fixed-size types such as BIT,
            // TINYINT and UNIQUEIDENTIFIER carry 0, and VARCHAR columns carry their character
            // length.
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dr["AutoIncStart"] = 350000000;
            dr["AutoInc"] = 1;
            dsDef.Tables["Col"].Rows.Add(dr);

            // Auftr_ID and Gwerk_ID are both declared not nullable; each is also the source column
            // of one "Ref" row further down.
            dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "Auftr_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "Gwerk_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            // The rowguid default is stored as SQL Server default text, "(newsequentialid())", so
            // the database fills the value when an insert leaves it out.
            dr["ColumnName"] = "rowguid";
            dr["ColumnType"] = "UNIQUEIDENTIFIER";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "(newsequentialid())";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            // A TINYINT holds 0 to 255; ProjektGewicht is nullable and defaults to 4, with the
            // value written in the doubled-parenthesis form "((4))".
            dr["ColumnName"] = "ProjektGewicht";
            dr["ColumnType"] = "TINYINT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "((4))";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            // A VARCHAR length of 1 allows a single character in KksGKürzel.
            dr["ColumnName"] = "KksGKürzel";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 1;
            dr["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            // The BIT columns declared not nullable all default to "((0))", so an insert that
            // omits them stores 0.
            dr["ColumnName"] = "KksF0vorhanden";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "IndexIntern";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "KKS";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 50;
            dr["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            // IppEinladungsfrist and IppUmfangStichprob are nullable TINYINT columns with defaults
            // of 10 and 5.
            dr["ColumnName"] = "IppEinladungsfrist";
            dr["ColumnType"] = "TINYINT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "((10))";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "IppUmfangStichprob";
            dr["ColumnType"] = "TINYINT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "((5))";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "useDccColAsExtPN";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            // The five reduceDCC columns, A1, A2, A3, N1 and A4, share one shape: non-nullable BIT
            // with a default of 0; their order here is also their order in the SELECT list.
            dr["ColumnName"] = "reduceDCCA1";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "reduceDCCA2";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "reduceDCCA3";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "reduceDCCN1";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "reduceDCCA4";
            dr["ColumnType"] = "BIT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "((0))";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            // MailConfig_ID is nullable, unlike the other two reference columns, so a row may have
            // no mail configuration; it is the source column of the tblMailConfig "Ref" row.
            dr["ColumnName"] = "MailConfig_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            // The default text keeps its SQL quotes, 'kg', because it is stored as a SQL
            // expression; the same holds for 'cm' on LängeEinheit. Both columns allow up to 5
            // characters.
            dr["ColumnName"] = "GewichtEinheit";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 5;
            dr["isNullable"] = "FALSE";
            dr["DefaultValue"] = "'kg'";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "LängeEinheit";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 5;
            dr["isNullable"] = "FALSE";
            dr["DefaultValue"] = "'cm'";
            dsDef.Tables["Col"].Rows.Add(dr);

            // Each "Ref" row records one foreign key: the constraint name, the local column, and
            // the referenced table and column. The three rows here name the same tables as
            // eeListReferenceTables, so adding a reference means changing both places.
            dRow = dsDef.Tables["Ref"].NewRow();
            dRow["Tables_ID"] = stbl["ID_Tables"];
            dRow["ConstraintName"] = "FK_tblAuftrGwerk_tblGwerk";
            dRow["ColumnName"] = "Gwerk_ID";
            dRow["RefTableName"] = "tblGwerk";
            dRow["RefColumnName"] = "ID_Gwerk";
            dsDef.Tables["Ref"].Rows.Add(dRow);

            dRow = dsDef.Tables["Ref"].NewRow();
            dRow["Tables_ID"] = stbl["ID_Tables"];
            dRow["ConstraintName"] = "FK_tblAuftrGwerk_tblAuftr";
            dRow["ColumnName"] = "Auftr_ID";
            dRow["RefTableName"] = "tblAuftr";
            dRow["RefColumnName"] = "ID_Auftr";
            dsDef.Tables["Ref"].Rows.Add(dRow);

            dRow = dsDef.Tables["Ref"].NewRow();
            dRow["Tables_ID"] = stbl["ID_Tables"];
            dRow["ConstraintName"] = "FK_tblAuftrGwerk_tblMailConfig";
            dRow["ColumnName"] = "MailConfig_ID";
            dRow["RefTableName"] = "tblMailConfig";
            dRow["RefColumnName"] = "ID_MailConfig";
            dsDef.Tables["Ref"].Rows.Add(dRow);
            #endregion
            // The returned DataSet is new on every call, so a caller may change it without
            // affecting later calls.
            return dsDef;
        }
        #endregion
    }

    /// <summary>
    /// Tabelle: tblBarCo
    /// </summary>
    public static class chk_tblBarCo
    {
        #region zEingabeFelder
        /// <summary>
        /// Liste der Tabellen, die über "...ref_ID" eine Referenz zu anderen Tabellen haben.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblEinTe", "tblAuftrGwerk", }; 

        /// <summary>
        /// als Platzhalter für tabellenspez. Sql Queries
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;
        #endregion

        #region zSqlFunctions
        /// <summary>
        /// erstellen der SQLquery zum öffnen dieser Tabelle
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Same build pattern as tblAuftrGwerk, but here addAufGwWhere decides whether a filter
            // is appended.
            string s = "";

            #region InitZielTabellenDefinition
            // Fresh definition per call; the six tblBarCo columns become the SELECT list.
            System.Data.DataSet dsTables = fktGetTableDef();
            // If "Col" were missing, the query would fall back to "Select tblBarCo.*".
            List<string> lstColumns = new List<string> { "*" };
            if (dsTables.Tables.Contains("Col"))
            {
                lstColumns = new List<string>();
                // Columns are collected in declaration order, and a repeated name is kept once.
                for (int i = 0; i < dsTables.Tables["Col"].Rows.Count; i++)
                {
                    string sColName = dsTables.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstColumns.Contains(sColName))
                        lstColumns.Add(sColName);
                }
            }
            #endregion

            #region InitVariablesDefault
            #endregion

            #region Init_Sql_Query
            // With the declared columns this yields "Select tblBarCo.ID_BarCo, tblBarCo.Barcode,
            // tblBarCo.EinTe_ID, tblBarCo.AnzahlGedruckt, tblBarCo.rowguid, tblBarCo.AufGw_ID".
            s = "Select tblBarCo." + string.Join(", tblBarCo.", lstColumns);
            s = s ?? "";
            s += " from tblBarCo ";
            s = s ?? "";
            // With the default true, the text ends in " where AufGw_ID = @AufGwID", a named
            // parameter the caller must bind before running the command; with false, every
            // tblBarCo row is returned.
            if (addAufGwWhere) s +=  " where AufGw_ID = " + eeAufGwPlaceholder;
            #endregion

            return s;
        }
        /// <summary>
        /// erstellen der SQLquery zum öffnen dieser Tabelle
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string s = "";

            #region InitZielTabellenDefinition
            // Mirrors fktGetSqlQuery step for step, so both return the same string for the same
            // addAufGwWhere value.
            System.Data.DataSet dsTables = fktGetTableDef();
            List<string> lstColumns = new List<string> { "*" };
            if (dsTables.Tables.Contains("Col"))
            {
                lstColumns = new List<string>();
                for (int i = 0; i < dsTables.Tables["Col"].Rows.Count; i++)
                {
                    string sColName = dsTables.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstColumns.Contains(sColName))
                        lstColumns.Add(sColName);
                }
            }
            #endregion

            #region InitVariablesDefault
            #endregion

            #region Init_Sql_Query
            s = "Select tblBarCo." + string.Join(", tblBarCo.", lstColumns);
            s = s ?? "";
            s += " from tblBarCo ";
            s = s ?? "";
            // As in the main query, the filter holds the current eeAufGwPlaceholder text; changing
            // that static field changes the parameter name in every query this class builds
            // afterwards.
            if (addAufGwWhere) s +=  " where AufGw_ID = " + eeAufGwPlaceholder;
            #endregion

            return s;
        }
        #endregion

        #region zDatabaseDesign
        public static System.Data.DataSet fktGetTableDef()
        {
            // Requires the same "Tab", "Col" and "Ref" tables as the other definitions.
            System.Data.DataSet dsDef = new zClassDsEmptyTableDef();
            DataRow dRow;
            #region tblBarCo
            System.Data.DataRow stbl = dsDef.Tables["Tab"].NewRow();
            stbl["TableName"] = "tblBarCo";
            dsDef.Tables["Tab"].Rows.Add(stbl);

            // ID_BarCo starts its auto-increment at 1900000000 with step 1; 247483648 INT values
            // remain up to 2147483647.
            DataRow dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_BarCo";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblBarCo";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dr["AutoIncStart"] = 1900000000;
            dr["AutoInc"] = 1;
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            // Barcode is a required VARCHAR of up to 50 characters.
            dr["ColumnName"] = "Barcode";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 50;
            dr["isNullable"] = "False";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "EinTe_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsDef.Tables["Col"].Rows.Add(dr);

            // AnzahlGedruckt is a nullable TINYINT without a default, so an omitted value stays
            // NULL and the range is 0 to 255.
            dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "AnzahlGedruckt";
            dr["ColumnType"] = "TINYINT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "rowguid";
            dr["ColumnType"] = "UNIQUEIDENTIFIER";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "(newsequentialid())";
            dsDef.Tables["Col"].Rows.Add(dr);

            // AufGw_ID is nullable; a row with NULL here never satisfies "AufGw_ID = @AufGwID",
            // because a SQL comparison with NULL is not true, so the filtered query leaves such
            // rows out.
            dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "AufGw_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "True";
            dsDef.Tables["Col"].Rows.Add(dr);

            // Two foreign keys, EinTe_ID to tblEinTe.ID_EinTe and AufGw_ID to
            // tblAuftrGwerk.ID_AufGw, match the two names in eeListReferenceTables.
            dRow = dsDef.Tables["Ref"].NewRow();
            dRow["Tables_ID"] = stbl["ID_Tables"];
            dRow["ConstraintName"] = "FK_tblBarCo_tblEinTe";
            dRow["ColumnName"] = "EinTe_ID";
            dRow["RefTableName"] = "tblEinTe";
            dRow["RefColumnName"] = "ID_EinTe";
            dsDef.Tables["Ref"].Rows.Add(dRow);

            dRow = dsDef.Tables["Ref"].NewRow();
            dRow["Tables_ID"] = stbl["ID_Tables"];
            dRow["ConstraintName"] = "FK_tblBarCo_tblAuftrGwerk";
            dRow["ColumnName"] = "AufGw_ID";
            dRow["RefTableName"] = "tblAuftrGwerk";
            dRow["RefColumnName"] = "ID_AufGw";
            dsDef.Tables["Ref"].Rows.Add(dRow);
            #endregion
            return dsDef;
        }
        #endregion
    }

    /// <summary>
    /// Tabelle: tblBarCoAnbTe
    /// eine 1:1-Unterteilung von tblBarCo um die TopAnb - Konfigurationsinformationen vollständig erfassen zu können
    /// </summary>
    public static class chk_tblBarCoAnbTe
    {
        #region zEingabeFelder
        /// <summary>
        /// Liste der Tabellen, die über "...ref_ID" eine Referenz zu anderen Tabellen haben.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAnbTe", "tblBarCo", }; 

        /// <summary>
        /// als Platzhalter für tabellenspez. Sql Queries
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;
        #endregion

        #region zSqlFunctions
        /// <summary>
        /// erstellen der SQLquery zum öffnen dieser Tabelle
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Built like the tblBarCo query, but the filter reaches the order through two joined
            // tables instead of a local column.
            string s = "";

            #region InitZielTabellenDefinition
            // The three declared columns, BarCo_ID, AnbTe_ID and rowguid, become the SELECT list,
            // each prefixed with tblBarCoAnbTe.
            System.Data.DataSet dsTables = fktGetTableDef();
            List<string> lstColumns = new List<string> { "*" };
            if (dsTables.Tables.Contains("Col"))
            {
                lstColumns = new List<string>();
                for (int i = 0; i < dsTables.Tables["Col"].Rows.Count; i++)
                {
                    string sColName = dsTables.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstColumns.Contains(sColName))
                        lstColumns.Add(sColName);
                }
            }
            #endregion

            #region InitVariablesDefault
            #endregion

            #region Init_Sql_Query
            // Yields "Select tblBarCoAnbTe.BarCo_ID, tblBarCoAnbTe.AnbTe_ID,
            // tblBarCoAnbTe.rowguid"; if "Col" were missing, it would be "tblBarCoAnbTe.*".
            s = "Select tblBarCoAnbTe." + string.Join(", tblBarCoAnbTe.", lstColumns);
            s = s ?? "";
            s += " from tblBarCoAnbTe ";
            // First joins tblAnbTe by AnbTe_ID, then tblStkLs by StkLs_ID; StkLs_ID is not among
            // this table's declared columns, so that join depends on a column reached through
            // tblAnbTe.
            s += " left outer join tblAnbTe on ID_AnbTe = AnbTe_ID  left outer join tblStkLs on StkLs_ID = ID_StkLs ";
            // Filtering on tblStkLs.AufGw_ID drops every row whose joins found no tblStkLs match,
            // since its AufGw_ID is NULL, so with the filter the left joins act like inner joins.
            if (addAufGwWhere) s +=  " where tblStkLs.AufGw_ID = " + eeAufGwPlaceholder;
            #endregion

            return s;
        }
        /// <summary>
        /// erstellen der SQLquery zum öffnen dieser Tabelle
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string s = "";

            #region InitZielTabellenDefinition
            // Same steps as fktGetSqlQuery, so both methods return equal text for equal arguments.
            System.Data.DataSet dsTables = fktGetTableDef();
            List<string> lstColumns = new List<string> { "*" };
            if (dsTables.Tables.Contains("Col"))
            {
                lstColumns = new List<string>();
                for (int i = 0; i < dsTables.Tables["Col"].Rows.Count; i++)
                {
                    string sColName = dsTables.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstColumns.Contains(sColName))
                        lstColumns.Add(sColName);
                }
            }
            #endregion

            #region InitVariablesDefault
            #endregion

            #region Init_Sql_Query
            s = "Select tblBarCoAnbTe." + string.Join(", tblBarCoAnbTe.", lstColumns);
            s = s ?? "";
            s += " from tblBarCoAnbTe ";
            // Same join chain as the main query; the joined tables add no columns to the SELECT
            // list, they serve only the optional filter.
            s += " left outer join tblAnbTe on ID_AnbTe = AnbTe_ID  left outer join tblStkLs on StkLs_ID = ID_StkLs ";
            if (addAufGwWhere) s +=  " where tblStkLs.AufGw_ID = " + eeAufGwPlaceholder;
            #endregion

            return s;
        }
        #endregion

        #region zDatabaseDesign
        public static System.Data.DataSet fktGetTableDef()
        {
            // Requires the "Tab", "Col" and "Ref" tables from zClassDsEmptyTableDef.
            System.Data.DataSet dsDef = new zClassDsEmptyTableDef();
            DataRow dRow;
            #region tblBarCoAnbTe
            System.Data.DataRow stbl = dsDef.Tables["Tab"].NewRow();
            stbl["TableName"] = "tblBarCoAnbTe";
            dsDef.Tables["Tab"].Rows.Add(stbl);

            // BarCo_ID and AnbTe_ID both carry isPK under the same name, PK_tblBarCoAnbTe, so
            // together they form one composite key: each pair of barcode and tblAnbTe row can
            // appear only once. Neither column has an auto-increment.
            DataRow dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "BarCo_ID";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblBarCoAnbTe";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "AnbTe_ID";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblBarCoAnbTe";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            // rowguid is the only non-key column; it is required and filled by the sequential-id
            // default when an insert omits it.
            dr["ColumnName"] = "rowguid";
            dr["ColumnType"] = "UNIQUEIDENTIFIER";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "(newsequentialid())";
            dsDef.Tables["Col"].Rows.Add(dr);

            // Each key column is also a foreign key, AnbTe_ID to tblAnbTe.ID_AnbTe and BarCo_ID to
            // tblBarCo.ID_BarCo, matching eeListReferenceTables.
            dRow = dsDef.Tables["Ref"].NewRow();
            dRow["Tables_ID"] = stbl["ID_Tables"];
            dRow["ConstraintName"] = "FK_tblBarCoAnbTe_tblAnbTe";
            dRow["ColumnName"] = "AnbTe_ID";
            dRow["RefTableName"] = "tblAnbTe";
            dRow["RefColumnName"] = "ID_AnbTe";
            dsDef.Tables["Ref"].Rows.Add(dRow);

            dRow = dsDef.Tables["Ref"].NewRow();
            dRow["Tables_ID"] = stbl["ID_Tables"];
            dRow["ConstraintName"] = "FK_tblBarCoAnbTe_tblBarCo";
            dRow["ColumnName"] = "BarCo_ID";
            dRow["RefTableName"] = "tblBarCo";
            dRow["RefColumnName"] = "ID_BarCo";
            dsDef.Tables["Ref"].Rows.Add(dRow);
            #endregion
            return dsDef;
        }
        #endregion
    }

    /// <summary>
    /// Tabelle: tblBarCoHauTe
    /// eine 1:1-Unterteilung von tblBarCo um die TopHau - Konfigurationsinformationen vollständig erfassen zu können
    /// </summary>
    public static class chk_tblBarCoHauTe
    {
        #region zEingabeFelder
        /// <summary>
        /// Liste der Tabellen, die über "...ref_ID" eine Referenz zu anderen Tabellen haben.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblHauTe", "tblBarCo", }; 

        /// <summary>
        /// als Platzhalter für tabellenspez. Sql Queries
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;

        public static string eeColumnDefinition = null;
        #endregion

        #region zSqlFunctions
        /// <summary>
        /// erstellen der SQLquery zum öffnen dieser Tabelle
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Follows the tblBarCoAnbTe pattern with one extra join and one extra output column.
            string s = "";

            #region InitZielTabellenDefinition
            // The declared columns, BarCo_ID, HauTe_ID and rowguid, are read back in order for the
            // SELECT list.
            System.Data.DataSet dsTables = fktGetTableDef();
            List<string> lstColumns = new List<string> { "*" };
            if (dsTables.Tables.Contains("Col"))
            {
                lstColumns = new List<string>();
                for (int i = 0; i < dsTables.Tables["Col"].Rows.Count; i++)
                {
                    string sColName = dsTables.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstColumns.Contains(sColName))
                        lstColumns.Add(sColName);
                }
            }
            #endregion

            #region InitVariablesDefault
            #endregion

            #region Init_Sql_Query
            // Yields "Select tblBarCoHauTe.BarCo_ID, tblBarCoHauTe.HauTe_ID,
            // tblBarCoHauTe.rowguid" before the extra column is appended.
            s = "Select tblBarCoHauTe." + string.Join(", tblBarCoHauTe.", lstColumns);
            // EinTe_ID is unqualified; tblBarCo's definition here lists EinTe_ID while
            // tblBarCoHauTe's does not, and the tblBarCo join below is what supplies it.
            s += " , EinTe_ID";
            s += " from tblBarCoHauTe ";
            // The joins run in order: the HauTe row by HauTe_ID, its StkLs row by StkLs_ID, then
            // the tblBarCo row by BarCo_ID. Each is a left outer join, so a missing partner gives
            // NULLs, not a lost row, until the filter is applied.
            s += " left outer join tblHaute on ID_HauTe = HauTe_ID  left outer join tblStkLs on StkLs_ID = ID_StkLs  left outer join tblBarCo on ID_BarCo = BarCo_ID ";
            // As with tblBarCoAnbTe, rows with no tblStkLs match have a NULL AufGw_ID and are
            // removed when the filter is on.
            if (addAufGwWhere) s +=  " where tblStkLs.AufGw_ID = " + eeAufGwPlaceholder;
            #endregion

            return s;
        }
        /// <summary>
        /// erstellen der SQLquery zum öffnen dieser Tabelle
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string s = "";

            #region InitZielTabellenDefinition
            // Identical steps to fktGetSqlQuery, including the extra EinTe_ID column and the three
            // joins.
            System.Data.DataSet dsTables = fktGetTableDef();
            List<string> lstColumns = new List<string> { "*" };
            if (dsTables.Tables.Contains("Col"))
            {
                lstColumns = new List<string>();
                for (int i = 0; i < dsTables.Tables["Col"].Rows.Count; i++)
                {
                    string sColName = dsTables.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!lstColumns.Contains(sColName))
                        lstColumns.Add(sColName);
                }
            }
            #endregion

            #region InitVariablesDefault
            #endregion

            #region Init_Sql_Query
            s = "Select tblBarCoHauTe." + string.Join(", tblBarCoHauTe.", lstColumns);
            s += " , EinTe_ID";
            s += " from tblBarCoHauTe ";
            s += " left outer join tblHaute on ID_HauTe = HauTe_ID  left outer join tblStkLs on StkLs_ID = ID_StkLs  left outer join tblBarCo on ID_BarCo = BarCo_ID ";
            // The optional filter, like the main query's, uses the placeholder name; the caller
            // binds its value.
            if (addAufGwWhere) s +=  " where tblStkLs.AufGw_ID = " + eeAufGwPlaceholder;
            #endregion

            return s;
        }
        #endregion

        #region zDatabaseDesign
        public static System.Data.DataSet fktGetTableDef()
        {
            // Requires the "Tab", "Col" and "Ref" tables from zClassDsEmptyTableDef.
            System.Data.DataSet dsDef = new zClassDsEmptyTableDef();
            DataRow dRow;
            #region tblBarCoHauTe
            System.Data.DataRow stbl = dsDef.Tables["Tab"].NewRow();
            stbl["TableName"] = "tblBarCoHauTe";
            dsDef.Tables["Tab"].Rows.Add(stbl);

            // BarCo_ID and HauTe_ID share the key name PK_tblBarCoHauTe, making a composite
            // primary key, so each barcode and tblHauTe pair is stored at most once.
            DataRow dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "BarCo_ID";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblBarCoHauTe";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            dr["ColumnName"] = "HauTe_ID";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblBarCoHauTe";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsDef.Tables["Col"].Rows.Add(dr);

            dr = dsDef.Tables["Col"].NewRow();
            // rowguid is required and gets its value from the sequential-id default when omitted.
            dr["ColumnName"] = "rowguid";
            dr["ColumnType"] = "UNIQUEIDENTIFIER";
            dr["Tables_ID"] = stbl["ID_Tables"];
            dr["ColumnLength"] = 0;
            dr["isNullable"] = "False";
            dr["DefaultValue"] = "(newsequentialid())";
            dsDef.Tables["Col"].Rows.Add(dr);

            // HauTe_ID references tblHauTe.ID_HauTe and BarCo_ID references tblBarCo.ID_BarCo; the
            // two rows match the names in eeListReferenceTables.
            dRow = dsDef.Tables["Ref"].NewRow();
            dRow["Tables_ID"] = stbl["ID_Tables"];
            dRow["ConstraintName"] = "FK_tblBarCoHauTe_tblHauTe";
            dRow["ColumnName"] = "HauTe_ID";
            dRow["RefTableName"] = "tblHauTe";
            dRow["RefColumnName"] = "ID_HauTe";
            dsDef.Tables["Ref"].Rows.Add(dRow);

            dRow = dsDef.Tables["Ref"].NewRow();
            dRow["Tables_ID"] = stbl["ID_Tables"];
            dRow["ConstraintName"] = "FK_tblBarCoHauTe_tblBarCo";
            dRow["ColumnName"] = "BarCo_ID";
            dRow["RefTableName"] = "tblBarCo";
            dRow["RefColumnName"] = "ID_BarCo";
            dsDef.Tables["Ref"].Rows.Add(dRow);
            #endregion
            // Returns a newly built definition, independent of earlier calls.
            return dsDef;
        }
        #endregion
    }
}
