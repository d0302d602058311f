/*
 * Describes the table tblBauGr as rows of a DataSet and builds two select statements for it, each
 * optionally filtered by AufGw_ID and always sorted by Nr. fktGetTableDef lists eleven columns and
 * four foreign keys, to tblWkstoAusfü, tblKenZi, tblAuftrGwerk and tblPNHir, the same tables named
 * in eeListReferenceTables. fktGetSqlQuery adds a computed label BauGr and a count of matching
 * tblStkLs rows, while fktGetAlternateSqlQuery adds only the label. Both rebuild the definition on
 * each call, so a Col row added there appears in both statements.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace renviNo {
    /// <summary>
    /// Tabellendefinition
    /// </summary>
    public static class chk_tblBauGr {

        /// <summary>
        /// Names the four tables reached through the Ref rows, in the same order those rows are
        /// added.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblWkstoAusfü", "tblKenZi", "tblAuftrGwerk", "tblPNHir" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        /// Set here, while the other definitions in this group leave it null.
        /// </summary>
        public static string eeTableNameUserDescription = "Baugruppen";
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Erstellt eine BasicSelect SQl Abfrage für die Tabelle tblBauGr
        /// </summary>
        /// <param name="addAufGwWhere"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string sql = "";

            DataSet ds = fktGetTableDef();

            List<string> cols = new List<string> { "*" }; // So lange Spalten nicht geladen werden Select *
            if (ds.Tables.Contains("Col")) {
                cols = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++) {
                    string str = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!cols.Contains(str))
                        cols.Add(str);
                }
            }

            // Column order follows fktGetTableDef: ID_BauGr, Nr, Bezeichnung, AufGw_ID, rowguid,
            // HöheVon, HöheBis, Ausfü_ID, KenZi_ID, PNHir_ID, Bereich.
            sql = "Select " + "tblBauGr." + string.Join(", tblBauGr.", cols);

            // Appends two computed columns between the joined list and from, each led by a comma:
            // BauGr, which for Nr "A1" and Bezeichnung "Wand" reads "A1 - Wand", and StkLsCnt, a
            // subquery counting tblStkLs rows whose BauGr_ID equals this row's ID_BauGr, giving 0
            // when none match.
            sql += ", concat( Concat(Nr,' - '),Bezeichnung) as BauGr " +
                  ",  (SELECT COUNT(ID_StkLs) AS id_count FROM tblStkLs where BauGr_ID = ID_BauGr) as StkLsCnt ";

            sql += " from tblBauGr ";

            // The filter must come before ORDER BY; with addAufGwWhere false the statement is
            // unfiltered but still sorted.
            if (addAufGwWhere)
                sql += " where AufGw_ID = " + eeAufGwPlaceholder;

            // Nr is VARCHAR, so the sort is by text: "10" comes before "9".
            sql += " ORDER BY Nr ";

            return sql;
        }

        /// <summary>
        /// Differs from fktGetSqlQuery only by leaving out the StkLsCnt subquery, so no tblStkLs
        /// count is run per returned row.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string sql = "";

            DataSet ds = fktGetTableDef();

            List<string> cols = new List<string> { "*" }; // So lange Spalten nicht geladen werden Select *
            if (ds.Tables.Contains("Col")) {
                cols = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++) {
                    string str = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!cols.Contains(str))
                        cols.Add(str);
                }
            }

            sql = "Select " + "tblBauGr." + string.Join(", tblBauGr.", cols);

            // Same label as the main query; a null Nr gives " - " followed by Bezeichnung, since
            // CONCAT treats null as empty text.
            sql += ", concat( Concat(Nr,' - '),Bezeichnung) as BauGr ";

            sql += " from tblBauGr ";

            if (addAufGwWhere)
                sql += " where AufGw_ID = " + eeAufGwPlaceholder;

            sql += " ORDER BY Nr ";

            return sql;
        }

        /// <summary>
        /// Parameter DataSet Tabellendefinition
        /// 
        /// mit diesem abschnitt wird die Tabelle erstellt
        /// </summary>
        /// <returns></returns>
        public static DataSet fktGetTableDef() {
            // A new instance is filled on each call.
            DataSet dsEmpty = new zClassDsEmptyTableDef();
            DataRow drTabSql;
            DataRow drSql;

            drTabSql = dsEmpty.Tables["Tab"].NewRow();
            drTabSql["TableName"] = "tblBauGr";
            dsEmpty.Tables["Tab"].Rows.Add(drTabSql);

            #region columns
            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "ID_BauGr";
            drSql["isPK"] = "True";
            drSql["PKname"] = "PK_tblBauGr";
            drSql["ColumnType"] = "INT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 10;
            drSql["isNullable"] = "False";
            // Key numbering starts at 310000000 and steps by 1, so the first row gets 310000000.
            drSql["AutoIncStart"] = 310000000;
            drSql["AutoInc"] = 1;
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "Nr";
            drSql["ColumnType"] = "VARCHAR";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 20;
            drSql["isNullable"] = "True";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "Bezeichnung";
            drSql["ColumnType"] = "VARCHAR";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 100;
            drSql["isNullable"] = "True";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "AufGw_ID";
            drSql["ColumnType"] = "INT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 10;
            // AufGw_ID accepts null, and a row with null here never satisfies "AufGw_ID = " plus
            // the placeholder, so the filtered queries skip it.
            drSql["isNullable"] = "True";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "rowguid";
            drSql["ColumnType"] = "UNIQUEIDENTIFIER";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 0;
            drSql["isNullable"] = "False";
            // newsequentialid() lets SQL Server fill rowguid when an insert omits it.
            drSql["DefaultValue"] = "(newsequentialid())";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            // HöheVon and HöheBis are optional FLOAT columns with length 0.
            drSql["ColumnName"] = "HöheVon";
            drSql["ColumnType"] = "FLOAT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 0;
            drSql["isNullable"] = "True";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "HöheBis";
            drSql["ColumnType"] = "FLOAT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 0;
            drSql["isNullable"] = "True";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "Ausfü_ID";
            drSql["ColumnType"] = "INT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 10;
            drSql["isNullable"] = "True";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "KenZi_ID";
            // KenZi_ID is stored as text of up to 10 characters, unlike the other _ID columns,
            // which are INT.
            drSql["ColumnType"] = "VARCHAR";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 10;
            drSql["isNullable"] = "True";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "PNHir_ID";
            drSql["ColumnType"] = "INT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 10;
            drSql["isNullable"] = "True";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "Bereich";
            drSql["ColumnType"] = "VARCHAR";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 100;
            drSql["isNullable"] = "True";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            DataRow drRef;

            // Four Ref rows follow, one per local key column: Ausfü_ID, KenZi_ID, AufGw_ID and
            // PNHir_ID.
            drRef = dsEmpty.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTabSql["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBauGr_tblWkstoAusfü";
            drRef["ColumnName"] = "Ausfü_ID";
            drRef["RefTableName"] = "tblWkstoAusfü";
            drRef["RefColumnName"] = "ID_Ausfü";
            dsEmpty.Tables["Ref"].Rows.Add(drRef);

            drRef = dsEmpty.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTabSql["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBauGr_tblKenZi";
            drRef["ColumnName"] = "KenZi_ID";
            drRef["RefTableName"] = "tblKenZi";
            drRef["RefColumnName"] = "ID_KenZi";
            dsEmpty.Tables["Ref"].Rows.Add(drRef);

            drRef = dsEmpty.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTabSql["ID_Tables"];
            // This key covers AufGw_ID, the column both queries filter on.
            drRef["ConstraintName"] = "FK_tblBauGr_tblAuftrGwerk";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            dsEmpty.Tables["Ref"].Rows.Add(drRef);

            drRef = dsEmpty.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTabSql["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBauGr_tblPNHir";
            drRef["ColumnName"] = "PNHir_ID";
            drRef["RefTableName"] = "tblPNHir";
            drRef["RefColumnName"] = "ID_PNHir";
            dsEmpty.Tables["Ref"].Rows.Add(drRef);

            #endregion columns

            // Returns the filled DataSet with one Tab row, eleven Col rows and four Ref rows.
            return dsEmpty;
        }
    }
}
