/*
 * Builds metadata for the tblTrmin table and a SELECT statement over it. fktGetTableDef fills a
 * zClassDsEmptyTableDef DataSet with one "Tab" row, one "Col" row per column and one "Ref" row per
 * foreign key. fktGetSqlQuery and fktGetAlternateSqlQuery each call fktGetTableDef and turn its
 * "Col" rows into a qualified column list. The query can be limited to one AufGw_ID through the
 * @AufGwID placeholder, whose value the caller must bind. Every call builds a new DataSet, so
 * nothing is cached between calls, and the only shared state is the public static fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Diagnostics.CodeAnalysis;

namespace renviNo {
    /// <summary>
    /// Static holder for the table's schema description and query text; callers read its public
    /// static fields and call its methods without creating an instance.
    /// </summary>
    public static class chk_tblTrmin {

        /// <summary>
        /// Parameter name put into the WHERE clause; the caller must bind a value under this exact
        /// name before running the statement, and changing the field changes the text of every
        /// query built afterwards.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Returns SQL text only and runs nothing. Its column list comes from fktGetTableDef, so
        /// columns added there show up in the SELECT without any change here. param does not affect
        /// the text this method builds.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {

            System.String sqlStat;
            sqlStat = "";

            // determine column list
            System.Data.DataSet tableDef = fktGetTableDef();
            // If the definition has no "Col" table, this fallback gives "Select tblTrmin.*", so
            // the query still returns every column.
            List<string> listCols = new List<string>() { "*" };
            // The fallback list is replaced as soon as a "Col" table exists, even an empty one;
            // with zero rows string.Join yields "", and the text becomes "Select tblTrmin. from
            // tblTrmin".
            if (tableDef.Tables.Contains("Col")) {
                listCols = new List<string>();
                for (int i=0; i< tableDef.Tables["Col"].Rows.Count;i++) {
                    System.String colName = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate names are dropped, so each column appears once in the SELECT, in
                    // the order of its first "Col" row; the comparison is case-sensitive.
                    if (!listCols.Contains(colName))
                        listCols.Add(colName);
                }
            }

            // Every name after the first gets its prefix from the separator. Example: ID_Trmin and
            // TrArt_ID give "Select tblTrmin.ID_Trmin, tblTrmin.TrArt_ID".
            sqlStat = "Select tblTrmin." + string.Join(", tblTrmin.", listCols);
            sqlStat = sqlStat ?? "";
	
            sqlStat += " from tblTrmin ";

            sqlStat = sqlStat ?? "";

            // With the default true, the result ends in "from tblTrmin  where AufGw_ID =
            // @AufGwID", so it fails to run unless @AufGwID is bound. Pass false to get every row
            // with no placeholder.
            if (addAufGwWhere)
                sqlStat = sqlStat + " where AufGw_ID = " + eeAufGwPlaceholder;

            return sqlStat;
        }

        /// <summary>
        /// Produces exactly the same string as fktGetSqlQuery for the same arguments; the steps and
        /// branches match one for one.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {

            System.String sqlStat;
            sqlStat = "";

            // determine column list
            System.Data.DataSet tableDef = fktGetTableDef();
            List<string> listCols = new List<string>() { "*" };
            if (tableDef.Tables.Contains("Col")) {
                listCols = new List<string>();
                for (int i=0; i< tableDef.Tables["Col"].Rows.Count;i++) {
                    System.String colName = tableDef.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listCols.Contains(colName))
                        listCols.Add(colName);
                }
            }

            sqlStat = "Select tblTrmin." + string.Join(", tblTrmin.", listCols);
            sqlStat = sqlStat ?? "";
	
            sqlStat += " from tblTrmin ";

            sqlStat = sqlStat ?? "";

            if (addAufGwWhere)
                sqlStat = sqlStat + " where AufGw_ID = " + eeAufGwPlaceholder;

            return sqlStat;
        }

        /// <summary>
        /// Holds the same 24 table names as the RefTableName values of the "Ref" rows below,
        /// including tblTrmin itself for its self-reference, but the order differs near the end.
        /// The list is public, static and mutable, so a change made by one caller is seen by all.
        /// </summary>
        public static System.Collections.Generic.List<string> eeListReferenceTables = new List<string>() { "tblBimAuBauTe", "tblBimAuBauTeBimPos", "tblHobBaAbs", "tblHobBaute", "tblHobEtage", "tblHobNutzE", "tblHobRaume", "tblAuftrGwerk", "tblTrmin", "tblHobFlche", "tblEinTe", "tblTrminArten", "tblCuben", "tblBauGr", "tblHauTe", "tblStkLs", "tblBimGwerk", "tblHobInStu", "tblBimAu", "tblProUp", "tblPerso", "tblFirma", "tblProLi", "tblMngel" };

        /// <summary>
        /// Both description fields are left null here and nothing in this class sets or reads them.
        /// </summary>
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Builds the full definition from literals every time it is called: 1 "Tab" row, 26 "Col"
        /// rows and 24 "Ref" rows. Callers get their own DataSet, so changing it does not affect
        /// later calls.
        /// </summary>
        public static System.Data.DataSet fktGetTableDef() {
            // The table layout (Tab, Col and Ref tables and their columns) comes from
            // zClassDsEmptyTableDef. Each column name assigned below must exist in that layout, or
            // the DataRow indexer throws.
            System.Data.DataSet ds = new zClassDsEmptyTableDef();
            DataRow row;

            //---Table

            row = ds.Tables["Tab"].NewRow();
            // Verbatim string literal; this name must stay equal to the "tblTrmin." prefix and the
            // FROM table used in the query methods.
            row["TableName"] = @"tblTrmin";
            ds.Tables["Tab"].Rows.Add(row);


            //Columns

            System.Data.DataRow col = ds.Tables["Col"].NewRow();
            // The only primary-key column. Flags are stored as the strings "True"/"False" rather
            // than booleans, and every column row below follows the same convention.
            col["ColumnName"] = "ID_Trmin";
            col["isPK"] = "True";
            col["PKname"] = "PK_tblTrmin";
            col["ColumnType"] = "INT";
            // Copies the ID_Tables value of the "Tab" row, read after that row was added, so every
            // "Col" and "Ref" row points back to the same table row.
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "False";
            // Records identity seed 580000000 and increment 1 as metadata; only this column
            // carries AutoInc values.
            col["AutoIncStart"] = 580000000;
            col["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "TrArt_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "BauGr_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "Cuben_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "StkLs_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "HauTe_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "EinTe_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            // The column name contains a non-ASCII "ä", so source encoding and database collation
            // must keep it intact. The "Ref" row FK_tblTrmin_tblTrmin links it back to ID_Trmin of
            // the same table.
            col["ColumnName"] = "Trmin_ID_Vorgänger";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            // This is the column the query methods filter on with @AufGwID. It is nullable, so
            // rows with NULL here never match that WHERE clause.
            col["ColumnName"] = "AufGw_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "Hbaut_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "HBaAb_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "HEtag_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "HNutz_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "HRaum_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "tblBimAuBauTeBimPos_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "tblBimAuBauTe_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "tblBimAu_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "HFlch_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "HInSt_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "BGwrk_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "ProUp_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "ProLi_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "Perso_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            col["ColumnName"] = "Firma_ID";
            col["ColumnType"] = "INT";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 10;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            // Not nullable, but it has a default, so an insert may leave it out and let the
            // database fill it.
            col["ColumnName"] = "rowguid";
            col["ColumnType"] = "UNIQUEIDENTIFIER";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 0;
            col["isNullable"] = "False";
            // newsequentialid() is the SQL Server function that generates GUIDs in increasing
            // order; the text is stored verbatim, parentheses included.
            col["DefaultValue"] = @"(newsequentialid())";
            ds.Tables["Col"].Rows.Add(col);

            col = ds.Tables["Col"].NewRow();
            // Unlike every other foreign-key column here, which is INT, this one is a GUID. It has
            // ColumnLength 0 like rowguid, and its "Ref" row (FK_tblTrmin_tblMngel) is the last
            // one added.
            col["ColumnName"] = "Mngel_ID";
            col["ColumnType"] = "UNIQUEIDENTIFIER";
            col["Tables_ID"] = row["ID_Tables"];
            col["ColumnLength"] = 0;
            col["isNullable"] = "True";
            ds.Tables["Col"].Rows.Add(col);

            //References

            System.Data.DataRow refRow2 = ds.Tables["Ref"].NewRow();
            // Each "Ref" row pairs a local ColumnName with RefTableName.RefColumnName under a
            // constraint name; ColumnName must match a "Col" row added above.
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblBimAuBauTe";
            refRow2["ColumnName"] = "tblBimAuBauTe_ID";
            refRow2["RefTableName"] = "tblBimAuBauTe";
            refRow2["RefColumnName"] = "ID_tblBimAuBauTe";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblBimAuBauTeBimPos";
            refRow2["ColumnName"] = "tblBimAuBauTeBimPos_ID";
            refRow2["RefTableName"] = "tblBimAuBauTeBimPos";
            refRow2["RefColumnName"] = "ID_tblBimAuBauTeBimPos";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblHobBaAbs";
            refRow2["ColumnName"] = "HBaAb_ID";
            refRow2["RefTableName"] = "tblHobBaAbs";
            refRow2["RefColumnName"] = "ID_HBaAb";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblHobBaute";
            refRow2["ColumnName"] = "Hbaut_ID";
            refRow2["RefTableName"] = "tblHobBaute";
            refRow2["RefColumnName"] = "ID_Hbaut";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblHobEtage";
            refRow2["ColumnName"] = "HEtag_ID";
            refRow2["RefTableName"] = "tblHobEtage";
            refRow2["RefColumnName"] = "ID_HEtag";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblHobNutzE";
            refRow2["ColumnName"] = "HNutz_ID";
            refRow2["RefTableName"] = "tblHobNutzE";
            refRow2["RefColumnName"] = "ID_HNutz";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblHobRaume";
            refRow2["ColumnName"] = "HRaum_ID";
            refRow2["RefTableName"] = "tblHobRaume";
            refRow2["RefColumnName"] = "ID_HRaum";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblAuftrGwerk";
            // Links the filter column AufGw_ID to tblAuftrGwerk.ID_AufGw.
            refRow2["ColumnName"] = "AufGw_ID";
            refRow2["RefTableName"] = "tblAuftrGwerk";
            refRow2["RefColumnName"] = "ID_AufGw";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            // Self-reference: RefTableName is this same table, so a row can point to another
            // tblTrmin row through Trmin_ID_Vorgänger.
            refRow2["ConstraintName"] = "FK_tblTrmin_tblTrmin";
            refRow2["ColumnName"] = "Trmin_ID_Vorgänger";
            refRow2["RefTableName"] = "tblTrmin";
            refRow2["RefColumnName"] = "ID_Trmin";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblHobFlche";
            refRow2["ColumnName"] = "HFlch_ID";
            refRow2["RefTableName"] = "tblHobFlche";
            refRow2["RefColumnName"] = "ID_HFlch";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblEinTe";
            refRow2["ColumnName"] = "EinTe_ID";
            refRow2["RefTableName"] = "tblEinTe";
            refRow2["RefColumnName"] = "ID_EinTe";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblTrminArten";
            refRow2["ColumnName"] = "TrArt_ID";
            refRow2["RefTableName"] = "tblTrminArten";
            refRow2["RefColumnName"] = "ID_TrArt";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblCuben";
            refRow2["ColumnName"] = "Cuben_ID";
            refRow2["RefTableName"] = "tblCuben";
            refRow2["RefColumnName"] = "ID_Cuben";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblBauGr";
            refRow2["ColumnName"] = "BauGr_ID";
            refRow2["RefTableName"] = "tblBauGr";
            refRow2["RefColumnName"] = "ID_BauGr";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblHauTe";
            refRow2["ColumnName"] = "HauTe_ID";
            refRow2["RefTableName"] = "tblHauTe";
            refRow2["RefColumnName"] = "ID_HauTe";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblStkLs";
            refRow2["ColumnName"] = "StkLs_ID";
            refRow2["RefTableName"] = "tblStkLs";
            refRow2["RefColumnName"] = "ID_StkLs";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblBimGwerk";
            refRow2["ColumnName"] = "BGwrk_ID";
            refRow2["RefTableName"] = "tblBimGwerk";
            refRow2["RefColumnName"] = "ID_BGwrk";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblHobInStu";
            refRow2["ColumnName"] = "HInSt_ID";
            refRow2["RefTableName"] = "tblHobInStu";
            refRow2["RefColumnName"] = "ID_HInSt";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblBimAu";
            refRow2["ColumnName"] = "tblBimAu_ID";
            refRow2["RefTableName"] = "tblBimAu";
            refRow2["RefColumnName"] = "ID_tblBimAu";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblProUp";
            refRow2["ColumnName"] = "ProUp_ID";
            refRow2["RefTableName"] = "tblProUp";
            refRow2["RefColumnName"] = "ID_ProUp";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblProLi";
            refRow2["ColumnName"] = "ProLi_ID";
            refRow2["RefTableName"] = "tblProLi";
            refRow2["RefColumnName"] = "ID_ProLi";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblPerso";
            refRow2["ColumnName"] = "Perso_ID";
            refRow2["RefTableName"] = "tblPerso";
            refRow2["RefColumnName"] = "ID_Perso";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblFirma";
            refRow2["ColumnName"] = "Firma_ID";
            refRow2["RefTableName"] = "tblFirma";
            refRow2["RefColumnName"] = "ID_Firma";
            ds.Tables["Ref"].Rows.Add(refRow2);

            refRow2 = ds.Tables["Ref"].NewRow();
            refRow2["Tables_ID"] = row["ID_Tables"];
            refRow2["ConstraintName"] = "FK_tblTrmin_tblMngel";
            refRow2["ColumnName"] = "Mngel_ID";
            refRow2["RefTableName"] = "tblMngel";
            refRow2["RefColumnName"] = "ID_Mngel";
            ds.Tables["Ref"].Rows.Add(refRow2);

            // The caller owns the returned DataSet. Every column except ID_Trmin and rowguid has
            // exactly one "Ref" row.
            return ds;
        }
    }
}
