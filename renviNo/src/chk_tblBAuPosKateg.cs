/*
 * Describes the table tblBAuPosKateg as rows of a DataSet and builds a select over its columns,
 * optionally limited to one AufGw_ID. fktGetTableDef creates five Col rows and one Ref row to
 * tblAuftrGwerk. Both query builders call it, collect the ColumnName values into a table-qualified
 * list and, when addAufGwWhere is true, append a comparison of AufGw_ID with the text of
 * eeAufGwPlaceholder.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace renviNo {
    /// <summary>
    /// Tabellendefinition (Fremdtabelle)
    /// </summary>
    public static class chk_tblBAuPosKateg {

        /// <summary>
        /// Matches the single Ref row below, whose RefTableName is tblAuftrGwerk.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblAuftrGwerk" };
        /// <summary>
        /// Inserted verbatim after "AufGw_ID = ", so the parameter name a caller binds must match
        /// this text, which ends in "Id" here.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwId";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null; 

        /// <summary>
        /// Erstellt eine BasicSelect SQl Abfrage für die Tabelle tblBAuPosKateg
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

            // Columns come out in definition order: ID_BAPKa, Bezeichnung, AufGw_ID, aktiv,
            // collect.
            sql = "Select " + "tblBAuPosKateg." + string.Join(", tblBAuPosKateg.", cols);

            sql += " from tblBAuPosKateg ";

            // The project filter is added only when addAufGwWhere is true; callers then
            // supply a value for the placeholder.
            if (addAufGwWhere)
                sql += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sql;
        }

        /// <summary>
        /// Returns the same text as fktGetSqlQuery, including the optional filter.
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

            sql = "Select " + "tblBAuPosKateg." + string.Join(", tblBAuPosKateg.", cols);

            sql += " from tblBAuPosKateg ";

            // The unqualified AufGw_ID is unambiguous because only tblBAuPosKateg appears in the
            // from clause.
            if (addAufGwWhere)
                sql += " where AufGw_ID = " + eeAufGwPlaceholder;

            return sql;
        }

        /// <summary>
        /// Parameter DataSet Tabellendefinition
        /// 
        /// mit diesem abschnitt wird die Tabelle erstellt
        /// </summary>
        /// <returns></returns>
        public static DataSet fktGetTableDef() {
            // A new instance per call; nothing is cached between calls.
            DataSet dsEmpty = new zClassDsEmptyTableDef();
            DataRow drTabSql;
            DataRow drSql;

            drTabSql = dsEmpty.Tables["Tab"].NewRow();
            drTabSql["TableName"] = "tblBAuPosKateg";
            dsEmpty.Tables["Tab"].Rows.Add(drTabSql);

            #region columns
            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "ID_BAPKa";
            drSql["isPK"] = "True";
            drSql["PKname"] = "PK_tblBAuPosKateg"; 
            drSql["ColumnType"] = "INT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 10;
            drSql["isNullable"] = "False";
            // Key numbering starts at 1 with step 1.
            drSql["AutoIncStart"] = 1; 
            drSql["AutoInc"] = 1;           
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "Bezeichnung";
            drSql["ColumnType"] = "VARCHAR";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            // Bezeichnung is limited to 50 characters here, against 100 in tblBAuPoKaLnk.
            drSql["ColumnLength"] = 50;
            drSql["isNullable"] = "False";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "AufGw_ID";
            drSql["ColumnType"] = "INT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 10;
            // AufGw_ID is required and is the column the optional where clause compares.
            drSql["isNullable"] = "False";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "aktiv";
            drSql["ColumnType"] = "BIT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 0;
            drSql["isNullable"] = "False";
            // DefaultValue holds SQL expression text, here 0 in double parentheses, so a new row
            // given no value gets aktiv = 0.
            drSql["DefaultValue"] = "((0))";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            // collect follows the same pattern: a required BIT with default 0.
            drSql["ColumnName"] = "collect";
            drSql["ColumnType"] = "BIT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 0;
            drSql["isNullable"] = "False";
            drSql["DefaultValue"] = "((0))";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            DataRow drRef;

            // The only Ref row; it ties AufGw_ID to ID_AufGw in tblAuftrGwerk.
            drRef = dsEmpty.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTabSql["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBAuPosKateg_tblAuftrGwerk";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            dsEmpty.Tables["Ref"].Rows.Add(drRef);

            #endregion columns

            return dsEmpty;
        }
    }
}
