/*
 * Builds the read queries and column and foreign-key descriptions for three tables: tblBimPosPlan,
 * tblBimPosPlBimPos and tblBimRchng. Each static class pairs fktGetTableDef, which fills a fresh
 * DataSet with one Tab row, one Col row per column and one Ref row per foreign key, with two query
 * builders that call it and turn its Col rows into a SELECT column list. Because the column list
 * comes from the Col rows in insertion order, editing a definition changes the generated SQL as
 * well. The queries carry a named parameter placeholder, held in eeAufGwPlaceholder, which the
 * caller must bind before running them.
 */
namespace renviNo {
    /// <summary>
    /// Describes tblBimPosPlan; both queries keep only rows of one AufGw_ID whose isActive is 1 or
    /// NULL.
    /// </summary>
    public static class chk_tblBimPosPlan {
        /// <summary>
        /// Returns bracket-quoted SQL for this table; the WHERE filter is appended whatever
        /// addAufGwWhere holds.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string myValue = "";
            System.Data.DataSet ds = fktGetTableDef();
            // Starts as "*" so a definition without a Col table still yields a column list; it is
            // replaced as soon as Col exists.
            System.Collections.Generic.List<string> listColGetSpalten = new System.Collections.Generic.List<string>() { "*" };
            // Calls fktGetTableDef on every invocation, so each query build works on a newly
            // created DataSet rather than a shared one.
            if (ds.Tables.Contains("Col")) {
                listColGetSpalten = new System.Collections.Generic.List<string>();
                for (int iRow = 0; iRow < ds.Tables["Col"].Rows.Count; iRow++) {
                    string ColumnName = ds.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    // Skips repeated names, so a column defined twice appears once in the SELECT,
                    // at the position of its first row.
                    if (!listColGetSpalten.Contains(ColumnName)) listColGetSpalten.Add(ColumnName);
                }
            }
            // Wraps every name in square brackets so names such as Index, a T-SQL keyword, and
            // Geändert, which holds a non-ASCII letter, parse; for the first two rows this gives
            // "Select [ID_tblBimPosPlan], [PlanNr], ...".
            myValue = "Select " + "[" + string.Join("], [", listColGetSpalten) + "]";
            myValue = myValue ?? "";
            myValue += " from tblBimPosPlan ";
            // Rows with isActive = 0 are excluded, while rows where isActive was never set (NULL)
            // still count as active.
            myValue += @" WHERE (AufGw_ID = " + eeAufGwPlaceholder + @" ) and (isActive = 1 or isActive is null) ";
            return myValue;
        }
        /// <summary>
        /// Same column list and filter as fktGetSqlQuery, but quoted with backticks, the identifier
        /// quoting used by MySQL-style SQL.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string myValue = "";
            System.Data.DataSet ds = fktGetTableDef();
            System.Collections.Generic.List<string> listColGetSpalten = new System.Collections.Generic.List<string>() { "*" };
            if (ds.Tables.Contains("Col")) {
                listColGetSpalten = new System.Collections.Generic.List<string>();
                for (int iRow = 0; iRow < ds.Tables["Col"].Rows.Count; iRow++) {
                    string ColumnName = ds.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    if (!listColGetSpalten.Contains(ColumnName)) listColGetSpalten.Add(ColumnName);
                }
            }
            // With the same rows as above this gives "Select `ID_tblBimPosPlan`, `PlanNr`, ...",
            // so any column added to the definition is quoted here too.
            myValue = "Select " + "`" + string.Join("`, `", listColGetSpalten) + "`";
            myValue = myValue ?? "";
            myValue += " from tblBimPosPlan ";
            // No leading space is needed before WHERE because the FROM fragment already ends with
            // one; the placeholder is "@AufGwId" with a lower-case d, unlike the other two
            // classes.
            myValue += @"WHERE (AufGw_ID = " + eeAufGwPlaceholder + @" ) and (isActive = 1 or isActive is null)";
            return myValue;
        }
        /// <summary>
        /// Builds the schema description: one Tab row naming the table, Col rows whose order fixes
        /// the SELECT column order of both query builders, and Ref rows for the foreign keys.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef() {
            // Relies on zClassDsEmptyTableDef already holding tables named Tab, Col and Ref; the
            // indexers below return null for a missing table name, and the following NewRow call
            // would then throw.
            System.Data.DataSet DSDef = new zClassDsEmptyTableDef();
            // The Tab row is created first because every Col and Ref row copies its ID_Tables
            // value as Tables_ID to link back to this table.
            System.Data.DataRow rowTab = DSDef.Tables["Tab"].NewRow();
            // Tab
            rowTab["TableName"] = "tblBimPosPlan";
            // The Tab row is added before any column row reads its ID_Tables value.
            DSDef.Tables["Tab"].Rows.Add(rowTab);
            // Col
            System.Data.DataRow rowCol;
            rowCol = DSDef.Tables["Col"].NewRow();
            // Primary key column; it is the only row here with isPK, PKname and the AutoIncStart
            // and AutoInc values, which differ between the three classes.
            rowCol["ColumnName"] = "ID_tblBimPosPlan"; rowCol["isPK"] = "True"; rowCol["PKname"] = "PK_tblBimPosPlan"; rowCol["ColumnType"] = "INT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "False"; rowCol["AutoIncStart"] = 925000000; rowCol["AutoInc"] = 1; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            // Flags such as isNullable are stored as the strings "True" or "False" rather than as
            // booleans.
            rowCol["ColumnName"] = "PlanNr"; rowCol["ColumnType"] = "VARCHAR"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 50; rowCol["isNullable"] = "False"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            // DefaultValue holds the SQL default expression as text, here "(NULL)" in the
            // parenthesised form SQL Server reports.
            rowCol["ColumnName"] = "Index"; rowCol["ColumnType"] = "VARCHAR"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "True"; rowCol["DefaultValue"] = "(NULL)"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "DokArt"; rowCol["ColumnType"] = "VARCHAR"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "True"; rowCol["DefaultValue"] = "(NULL)"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Gebaude"; rowCol["ColumnType"] = "VARCHAR"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "True"; rowCol["DefaultValue"] = "(NULL)"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Ebene"; rowCol["ColumnType"] = "VARCHAR"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "True"; rowCol["DefaultValue"] = "(NULL)"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "LstgsPhase"; rowCol["ColumnType"] = "VARCHAR"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "True"; rowCol["DefaultValue"] = "(NULL)"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Planer"; rowCol["ColumnType"] = "VARCHAR"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "True"; rowCol["DefaultValue"] = "(NULL)"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Gewerk"; rowCol["ColumnType"] = "VARCHAR"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "True"; rowCol["DefaultValue"] = "(NULL)"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "VermEinheit"; rowCol["ColumnType"] = "VARCHAR"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "True"; rowCol["DefaultValue"] = "(NULL)"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Raum"; rowCol["ColumnType"] = "VARCHAR"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "True"; rowCol["DefaultValue"] = "(NULL)"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "lfdNr"; rowCol["ColumnType"] = "VARCHAR"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "True"; rowCol["DefaultValue"] = "(NULL)"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            // AufGw_ID is the non-nullable column that the WHERE clause of both query builders
            // filters on.
            rowCol["ColumnName"] = "AufGw_ID"; rowCol["ColumnType"] = "INT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "False"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            // BIT and DATETIME columns are given ColumnLength 0, since their size is fixed by the
            // type.
            rowCol["ColumnName"] = "isActive"; rowCol["ColumnType"] = "BIT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 0; rowCol["isNullable"] = "True"; rowCol["DefaultValue"] = "(NULL)"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "StkLs_ID"; rowCol["ColumnType"] = "INT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "True"; rowCol["DefaultValue"] = "(NULL)"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            // Erstelldatum has no DefaultValue entry, unlike the nullable VARCHAR columns above
            // it.
            rowCol["ColumnName"] = "Erstelldatum"; rowCol["ColumnType"] = "DATETIME"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 0; rowCol["isNullable"] = "True"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "PlanRev"; rowCol["ColumnType"] = "VARCHAR"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "True"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            // Last Col row, so Geändert is the last column in the generated SELECT; new columns
            // appended below it keep the existing order.
            rowCol["ColumnName"] = "Geändert"; rowCol["ColumnType"] = "SMALLDATETIME"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 0; rowCol["isNullable"] = "True"; DSDef.Tables["Col"].Rows.Add(rowCol);
            // Ref
            System.Data.DataRow rowRef = null;
            rowRef = DSDef.Tables["Ref"].NewRow();
            // Ref rows name the constraint, the local column, and the referenced table and column;
            // StkLs_ID points at tblStkLs.ID_StkLs.
            rowRef["Tables_ID"] = rowTab["ID_Tables"]; rowRef["ConstraintName"] = "FK_tblBimPosPlan_tblStkLs"; rowRef["ColumnName"] = "StkLs_ID"; rowRef["RefTableName"] = "tblStkLs"; rowRef["RefColumnName"] = "ID_StkLs"; DSDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = DSDef.Tables["Ref"].NewRow();
            // Links AufGw_ID to tblAuftrGwerk.ID_AufGw, the same key the queries filter on.
            rowRef["Tables_ID"] = rowTab["ID_Tables"]; rowRef["ConstraintName"] = "AufGw_tblBimPosPlan"; rowRef["ColumnName"] = "AufGw_ID"; rowRef["RefTableName"] = "tblAuftrGwerk"; rowRef["RefColumnName"] = "ID_AufGw"; DSDef.Tables["Ref"].Rows.Add(rowRef);
            return DSDef;
        }
        /// <summary>
        /// Filled by hand and not derived from the Ref rows, so adding or removing a Ref row leaves
        /// this list unchanged.
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() { "tblStkLs", "tblAuftrGwerk" };
        /// <summary>
        /// Parameter name concatenated into the SQL text; callers must bind a value under exactly
        /// this name.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwId";
        /// <summary>
        /// Public static fields that start as null; any code can overwrite them, and the change
        /// then holds for the rest of the process.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
    /// <summary>
    /// Describes tblBimPosPlBimPos, which stores pairs of tblBimPosPlan and tblBimPos keys plus a
    /// remark.
    /// </summary>
    public static class chk_tblBimPosPlBimPos {
        /// <summary>
        /// Builds an unfiltered SELECT of every column in this table, with each name prefixed by
        /// the table name.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string myValue = "";
            System.Data.DataSet ds = fktGetTableDef();
            System.Collections.Generic.List<string> listColGetSpalten = new System.Collections.Generic.List<string>() { "*" };
            if (ds.Tables.Contains("Col")) {
                listColGetSpalten = new System.Collections.Generic.List<string>();
                for (int iRow = 0; iRow < ds.Tables["Col"].Rows.Count; iRow++) {
                    string ColumnName = ds.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    if (!listColGetSpalten.Contains(ColumnName)) listColGetSpalten.Add(ColumnName);
                }
            }
            // The prefix is written once and then used as the join separator, so four columns give
            // "Select tblBimPosPlBimPos.ID_tblBimPosPlBimPos, tblBimPosPlBimPos.tblBimPosPlan_ID,
            // ..."; with the "*" fallback this becomes "tblBimPosPlBimPos.*".
            myValue = "Select " + "tblBimPosPlBimPos." + string.Join(", tblBimPosPlBimPos.", listColGetSpalten);
            myValue = myValue ?? "";
            // No WHERE is appended and addAufGwWhere is not read, so every row of the table is
            // returned.
            myValue += " from tblBimPosPlBimPos ";
            myValue = myValue ?? "";
            return myValue;
        }
        /// <summary>
        /// Produces text identical to fktGetSqlQuery above.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string myValue = "";
            System.Data.DataSet ds = fktGetTableDef();
            System.Collections.Generic.List<string> listColGetSpalten = new System.Collections.Generic.List<string>() { "*" };
            if (ds.Tables.Contains("Col")) {
                listColGetSpalten = new System.Collections.Generic.List<string>();
                for (int iRow = 0; iRow < ds.Tables["Col"].Rows.Count; iRow++) {
                    string ColumnName = ds.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    if (!listColGetSpalten.Contains(ColumnName)) listColGetSpalten.Add(ColumnName);
                }
            }
            // Same prefixing as the primary query; no quoting is applied, so column names here
            // must already be valid as bare identifiers.
            myValue = "Select " + "tblBimPosPlBimPos." + string.Join(", tblBimPosPlBimPos.", listColGetSpalten);
            myValue = myValue ?? "";
            myValue += " from tblBimPosPlBimPos ";
            myValue = myValue ?? "";
            return myValue;
        }
        /// <summary>
        /// Four columns and two foreign keys; the table has no AufGw_ID column of its own.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef() {
            System.Data.DataSet DSDef = new zClassDsEmptyTableDef();
            System.Data.DataRow rowTab = DSDef.Tables["Tab"].NewRow();
            // Tab
            rowTab["TableName"] = "tblBimPosPlBimPos";
            DSDef.Tables["Tab"].Rows.Add(rowTab);
            // Col
            System.Data.DataRow rowCol;
            rowCol = DSDef.Tables["Col"].NewRow();
            // Primary key row with its own AutoIncStart value, distinct from those of the other
            // two tables.
            rowCol["ColumnName"] = "ID_tblBimPosPlBimPos"; rowCol["isPK"] = "True"; rowCol["PKname"] = "PK_tblBimPosPlBimPos"; rowCol["ColumnType"] = "INT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "False"; rowCol["AutoIncStart"] = 926000000; rowCol["AutoInc"] = 1; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            // Both link columns are non-nullable, so each row must reference one plan and one
            // position.
            rowCol["ColumnName"] = "tblBimPosPlan_ID"; rowCol["ColumnType"] = "INT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "False"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "tblBimPos_ID"; rowCol["ColumnType"] = "INT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "False"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Bemerkung"; rowCol["ColumnType"] = "VARCHAR"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 500; rowCol["isNullable"] = "True"; DSDef.Tables["Col"].Rows.Add(rowCol);
            // Ref
            System.Data.DataRow rowRef = null;
            rowRef = DSDef.Tables["Ref"].NewRow();
            // tblBimPosPlan_ID refers to the primary key defined by chk_tblBimPosPlan above.
            rowRef["Tables_ID"] = rowTab["ID_Tables"]; rowRef["ConstraintName"] = "tblBimPosPlan_tblBimPosPlBimPos"; rowRef["ColumnName"] = "tblBimPosPlan_ID"; rowRef["RefTableName"] = "tblBimPosPlan"; rowRef["RefColumnName"] = "ID_tblBimPosPlan"; DSDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = DSDef.Tables["Ref"].NewRow();
            // tblBimPos_ID refers to tblBimPos.ID_tblBimPos.
            rowRef["Tables_ID"] = rowTab["ID_Tables"]; rowRef["ConstraintName"] = "tblBimPos_tblBimPosPlBimPos"; rowRef["ColumnName"] = "tblBimPos_ID"; rowRef["RefTableName"] = "tblBimPos"; rowRef["RefColumnName"] = "ID_tblBimPos"; DSDef.Tables["Ref"].Rows.Add(rowRef);
            return DSDef;
        }
        /// <summary>
        /// Lists the two tables that this table's Ref rows point to.
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() { "tblBimPosPlan", "tblBimPos" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
    /// <summary>
    /// Describes tblBimRchng; its queries add firm, service-list and status text through outer
    /// joins and can be restricted to one AufGw_ID.
    /// </summary>
    public static class chk_tblBimRchng {
        /// <summary>
        /// Builds the main listing query: all defined columns, joined display columns, an optional
        /// AufGw filter and a fixed sort order.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string myValue = "";
            System.Data.DataSet ds = fktGetTableDef();
            System.Collections.Generic.List<string> listColGetSpalten = new System.Collections.Generic.List<string>() { "*" };
            if (ds.Tables.Contains("Col")) {
                listColGetSpalten = new System.Collections.Generic.List<string>();
                for (int iRow = 0; iRow < ds.Tables["Col"].Rows.Count; iRow++) {
                    string ColumnName = ds.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    if (!listColGetSpalten.Contains(ColumnName)) listColGetSpalten.Add(ColumnName);
                }
            }
            // Each column is prefixed with tblBimRchng. because the joined tables also take part
            // in the query, and the prefix keeps every name tied to tblBimRchng.
            myValue = "Select " + "tblBimRchng." + string.Join(", tblBimRchng.", listColGetSpalten);
            // Adds display columns after the table's own ones; Status concatenates Nr with " - "
            // and Text, and when Text is NULL the concatenation is NULL, so ISNULL substitutes an
            // empty string and Status is just Nr.
            myValue += " , tblFirma.FirmaKuerzel, tblFirma.Name as Firma " +
                      " ,tblLstVzPrjLv.Bezeichnung as LvBezeichnung " +
                      " ,(tblWebStatu.Nr + ISNULL(' - ' +tblWebStatu.[Text], '')) as [Status] ";
            // FROM must come after the extra select items above and before the joins added next.
            myValue += " from tblBimRchng ";
            // Left joins keep rows whose Firma_ID, LvPLv_ID or WeSta_ID has no match; the joined
            // columns are then NULL. WeSta_ID is qualified here while the other join keys are not.
            myValue += " left outer join tblFirma on ID_Firma = Firma_ID " +
                 " left join tblLstVzPrjLv on ID_LvPLv = LvPLv_ID " +
                 " left join tblWebStatu on ID_WeSta = tblBimRchng.WeSta_ID ";
            // The filter is appended only when addAufGwWhere is true; with false the query lists
            // rows for every AufGw_ID. It is added before ORDER BY, which must stay last.
            if (addAufGwWhere) myValue += @" where tblBimRchng.AufGw_ID = " + eeAufGwPlaceholder;
            // Sorts by firm abbreviation, then newest Datum first within each firm; rows without a
            // firm have a NULL abbreviation and are placed together.
            myValue += " order by tblFirma.FirmaKuerzel, Datum desc ";
            return myValue;
        }
        /// <summary>
        /// Shorter variant of the listing query: table columns plus firm abbreviation and name,
        /// with no status, no service-list text and no ORDER BY.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string myValue = "";
            System.Data.DataSet ds = fktGetTableDef();
            System.Collections.Generic.List<string> listColGetSpalten = new System.Collections.Generic.List<string>() { "*" };
            if (ds.Tables.Contains("Col")) {
                listColGetSpalten = new System.Collections.Generic.List<string>();
                for (int iRow = 0; iRow < ds.Tables["Col"].Rows.Count; iRow++) {
                    string ColumnName = ds.Tables["Col"].Rows[iRow]["ColumnName"].ToString();
                    if (!listColGetSpalten.Contains(ColumnName)) listColGetSpalten.Add(ColumnName);
                }
            }
            // Uses the same prefixed column list as fktGetSqlQuery, so both queries return the
            // definition's columns in the same order.
            myValue = "Select " + "tblBimRchng." + string.Join(", tblBimRchng.", listColGetSpalten);
            myValue += " , tblFirma.FirmaKuerzel, tblFirma.Name as Firma ";
            myValue += " from tblBimRchng ";
            // Only tblFirma is joined here, so the unqualified names in the ON clause are resolved
            // against tblBimRchng and tblFirma alone.
            myValue += " left outer join tblFirma on ID_Firma = Firma_ID ";
            // Unlike the main query, AufGw_ID is unqualified here; the filter is again appended
            // only when addAufGwWhere is true.
            if (addAufGwWhere) myValue += @" where AufGw_ID = " + eeAufGwPlaceholder;
            return myValue;
        }
        /// <summary>
        /// Twenty-three columns and six foreign keys, among them two references to tblFirma and one
        /// back to this table.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef() {
            System.Data.DataSet DSDef = new zClassDsEmptyTableDef();
            System.Data.DataRow rowTab = DSDef.Tables["Tab"].NewRow();
            // Tab
            rowTab["TableName"] = "tblBimRchng";
            DSDef.Tables["Tab"].Rows.Add(rowTab);
            // Col
            System.Data.DataRow rowCol;
            rowCol = DSDef.Tables["Col"].NewRow();
            // Primary key row; ID_tblBimRchng is also the target of the parent reference defined
            // at the end.
            rowCol["ColumnName"] = "ID_tblBimRchng"; rowCol["isPK"] = "True"; rowCol["PKname"] = "PK_tblBimRchng"; rowCol["ColumnType"] = "INT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "False"; rowCol["AutoIncStart"] = 940000000; rowCol["AutoInc"] = 1; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Firma_ID"; rowCol["ColumnType"] = "INT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "False"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            // isNullable is given here as "TRUE" in capitals, while other rows use "True".
            rowCol["ColumnName"] = "Firma_ID_Pruef"; rowCol["ColumnType"] = "INT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "TRUE"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Nummer"; rowCol["ColumnType"] = "VARCHAR"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 100; rowCol["isNullable"] = "False"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "NummerIntern"; rowCol["ColumnType"] = "VARCHAR"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 100; rowCol["isNullable"] = "TRUE"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Datum"; rowCol["ColumnType"] = "DATETIME"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 0; rowCol["isNullable"] = "True"; rowCol["DefaultValue"] = "(NULL)"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Bemerkung"; rowCol["ColumnType"] = "VARCHAR"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 500; rowCol["isNullable"] = "True"; rowCol["DefaultValue"] = "(NULL)"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "AufGw_ID"; rowCol["ColumnType"] = "INT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "False"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            // Non-nullable BIT with DefaultValue "((0))", so a row inserted without this value
            // defaults to 0.
            rowCol["ColumnName"] = "Fertig"; rowCol["ColumnType"] = "BIT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 0; rowCol["isNullable"] = "False"; rowCol["DefaultValue"] = "((0))"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "MwSt"; rowCol["ColumnType"] = "FLOAT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 0; rowCol["isNullable"] = "True"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "Sconto"; rowCol["ColumnType"] = "FLOAT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 0; rowCol["isNullable"] = "True"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "SollMengeBrutto"; rowCol["ColumnType"] = "FLOAT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 0; rowCol["isNullable"] = "True"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "SollMengeNetto"; rowCol["ColumnType"] = "FLOAT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 0; rowCol["isNullable"] = "True"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "SollBetragBrutto"; rowCol["ColumnType"] = "FLOAT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 0; rowCol["isNullable"] = "True"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "SollBetragNetto"; rowCol["ColumnType"] = "FLOAT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 0; rowCol["isNullable"] = "True"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "IstMengeBrutto"; rowCol["ColumnType"] = "FLOAT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 0; rowCol["isNullable"] = "True"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "IstMengeNetto"; rowCol["ColumnType"] = "FLOAT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 0; rowCol["isNullable"] = "True"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "IstBetragBrutto"; rowCol["ColumnType"] = "FLOAT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 0; rowCol["isNullable"] = "True"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "IstBetragNetto"; rowCol["ColumnType"] = "FLOAT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 0; rowCol["isNullable"] = "True"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            // WeSta_ID is the key joined to tblWebStatu to build the Status column in
            // fktGetSqlQuery.
            rowCol["ColumnName"] = "WeSta_ID"; rowCol["ColumnType"] = "INT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "True"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "extern"; rowCol["ColumnType"] = "BIT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 0; rowCol["isNullable"] = "False"; rowCol["DefaultValue"] = "((0))"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "DatumWeSta"; rowCol["ColumnType"] = "DATETIME"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 0; rowCol["isNullable"] = "True"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            rowCol["ColumnName"] = "LvPLv_ID"; rowCol["ColumnType"] = "INT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "True"; DSDef.Tables["Col"].Rows.Add(rowCol);
            rowCol = DSDef.Tables["Col"].NewRow();
            // Last Col row, so tblBimRchng_ID_parent ends the generated column list; being
            // nullable, rows without a parent can store NULL.
            rowCol["ColumnName"] = "tblBimRchng_ID_parent"; rowCol["ColumnType"] = "INT"; rowCol["Tables_ID"] = rowTab["ID_Tables"]; rowCol["ColumnLength"] = 10; rowCol["isNullable"] = "True"; DSDef.Tables["Col"].Rows.Add(rowCol);
            // Ref
            System.Data.DataRow rowRef = null;
            rowRef = DSDef.Tables["Ref"].NewRow();
            // AufGw_ID links to tblAuftrGwerk.ID_AufGw, the column both query builders can filter
            // on.
            rowRef["Tables_ID"] = rowTab["ID_Tables"]; rowRef["ConstraintName"] = "AufGw_tblBimRchng"; rowRef["ColumnName"] = "AufGw_ID"; rowRef["RefTableName"] = "tblAuftrGwerk"; rowRef["RefColumnName"] = "ID_AufGw"; DSDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = DSDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"]; rowRef["ConstraintName"] = "Firma_tblBimRchng"; rowRef["ColumnName"] = "Firma_ID"; rowRef["RefTableName"] = "tblFirma"; rowRef["RefColumnName"] = "ID_Firma"; DSDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = DSDef.Tables["Ref"].NewRow();
            // Firma_ID and Firma_ID_Pruef both reference tblFirma.ID_Firma under separate
            // constraint names; the queries join tblFirma through Firma_ID.
            rowRef["Tables_ID"] = rowTab["ID_Tables"]; rowRef["ConstraintName"] = "FirmaPruef_tblBimRchng"; rowRef["ColumnName"] = "Firma_ID_Pruef"; rowRef["RefTableName"] = "tblFirma"; rowRef["RefColumnName"] = "ID_Firma"; DSDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = DSDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"]; rowRef["ConstraintName"] = "FK_tblBimRchng_tblWebStatu"; rowRef["ColumnName"] = "WeSta_ID"; rowRef["RefTableName"] = "tblWebStatu"; rowRef["RefColumnName"] = "ID_WeSta"; DSDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = DSDef.Tables["Ref"].NewRow();
            rowRef["Tables_ID"] = rowTab["ID_Tables"]; rowRef["ConstraintName"] = "FK_tblBimRchng_tblLstVzPrjLv"; rowRef["ColumnName"] = "LvPLv_ID"; rowRef["RefTableName"] = "tblLstVzPrjLv"; rowRef["RefColumnName"] = "ID_LvPLv"; DSDef.Tables["Ref"].Rows.Add(rowRef);
            rowRef = DSDef.Tables["Ref"].NewRow();
            // Self-reference: a row's tblBimRchng_ID_parent points to another row's ID_tblBimRchng
            // in the same table.
            rowRef["Tables_ID"] = rowTab["ID_Tables"]; rowRef["ConstraintName"] = "FK_tblBimRchng_tblBimRchng"; rowRef["ColumnName"] = "tblBimRchng_ID_parent"; rowRef["RefTableName"] = "tblBimRchng"; rowRef["RefColumnName"] = "ID_tblBimRchng"; DSDef.Tables["Ref"].Rows.Add(rowRef);
            return DSDef;
        }
        /// <summary>
        /// Maintained by hand and not derived from the six Ref rows above, so it has to be updated
        /// separately when references change.
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new System.Collections.Generic.List<string>() { "tblAuftrGwerk", "tblFirma", "tblLstVzPrjLv" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Start as null like in the other two classes; being public, static and not read-only, any
        /// code may assign them.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
