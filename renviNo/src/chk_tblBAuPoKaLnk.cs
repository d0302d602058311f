/*
 * Describes the table tblBAuPoKaLnk as rows of a DataSet and builds a plain select statement from
 * that description. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, five Col
 * rows and three Ref rows. Both query builders call it on every invocation and read only the
 * ColumnName values of its Col rows to form a table-qualified column list, so the select text
 * always follows the definition. eeListReferenceTables names the two tables that the Ref rows
 * point to.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace renviNo {
    /// <summary>
    /// Tabellendefinition (Fremdtabelle)
    /// </summary>
    public static class chk_tblBAuPoKaLnk {

        /// <summary>
        /// Holds each distinct RefTableName of the Ref rows below; tblBAuPosKateg appears once
        /// although two foreign keys point to it.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblBAuPosKateg", "tblBimAu" };
        /// <summary>
        /// Public and not readonly, so an assignment anywhere changes the value seen by every later
        /// reader of this field.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null; 

        /// <summary>
        /// Erstellt eine BasicSelect SQl Abfrage für die Tabelle tblBAuPoKaLnk
        /// </summary>
        /// <param name="addAufGwWhere"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string sql = "";

            DataSet ds = fktGetTableDef();

            // With no Col table the list stays as the single entry *, giving "Select
            // tblBAuPoKaLnk.* from tblBAuPoKaLnk ".
            List<string> cols = new List<string> { "*" }; // So lange Spalten nicht geladen werden Select *
            if (ds.Tables.Contains("Col")) {
                cols = new List<string>();
                // Rows are read in the order fktGetTableDef added them, so the list is ID_BAKLn,
                // Bezeichnung, BAPKa_ID, BimAu_ID, BAPKa_ID_Source.
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++) {
                    string str = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Keeps the first occurrence of a name so a repeated Col row cannot put the
                    // same column twice into the select list.
                    if (!cols.Contains(str))
                        cols.Add(str);
                }
            }

            // The prefix qualifies the first column and the separator qualifies each later one;
            // names a and b give "Select tblBAuPoKaLnk.a, tblBAuPoKaLnk.b".
            sql = "Select " + "tblBAuPoKaLnk." + string.Join(", tblBAuPoKaLnk.", cols);

            sql += " from tblBAuPoKaLnk ";

            return sql;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery for this table.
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

            sql = "Select " + "tblBAuPoKaLnk." + string.Join(", tblBAuPoKaLnk.", cols);

            sql += " from tblBAuPoKaLnk ";

            return sql;
        }

        /// <summary>
        /// Parameter DataSet Tabellendefinition
        /// 
        /// mit diesem abschnitt wird die Tabelle erstellt
        /// </summary>
        /// <returns></returns>
        public static DataSet fktGetTableDef() {
            // Each call fills a new instance, so no definition rows are shared between calls.
            DataSet dsEmpty = new zClassDsEmptyTableDef();
            DataRow drTabSql;
            DataRow drSql;

            // The Tab row is added first; every Col and Ref row below copies its ID_Tables value
            // into Tables_ID to tie itself to this table.
            drTabSql = dsEmpty.Tables["Tab"].NewRow();
            drTabSql["TableName"] = "tblBAuPoKaLnk";
            dsEmpty.Tables["Tab"].Rows.Add(drTabSql);

            #region columns
            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "ID_BAKLn";
            // Flags are stored as the strings "True" and "False", not as booleans.
            drSql["isPK"] = "True";
            drSql["PKname"] = "PK_tblBAuPoKaLnk"; 
            drSql["ColumnType"] = "INT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 10;
            drSql["isNullable"] = "False";
            // Automatic numbering for the key starts at 1 and steps by 1.
            drSql["AutoIncStart"] = 1; 
            drSql["AutoInc"] = 1;           
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "Bezeichnung";
            drSql["ColumnType"] = "VARCHAR";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 100;
            drSql["isNullable"] = "False";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "BAPKa_ID";
            drSql["ColumnType"] = "INT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 10;
            drSql["isNullable"] = "False";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "BimAu_ID";
            drSql["ColumnType"] = "INT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 10;
            drSql["isNullable"] = "False";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "BAPKa_ID_Source";
            drSql["ColumnType"] = "INT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 10;
            // BAPKa_ID_Source is the only nullable column of this table and the second column that
            // refers to tblBAuPosKateg.
            drSql["isNullable"] = "True";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            DataRow drRef;

            // Each Ref row maps a local column to a column of another table under a constraint
            // name.
            drRef = dsEmpty.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTabSql["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBAuPoKaLnk_tblBAuPosKateg";
            drRef["ColumnName"] = "BAPKa_ID";
            drRef["RefTableName"] = "tblBAuPosKateg";
            drRef["RefColumnName"] = "ID_BAPKa";
            dsEmpty.Tables["Ref"].Rows.Add(drRef);

            drRef = dsEmpty.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTabSql["ID_Tables"];
            // Two keys to the same table need different constraint names, so this one carries the
            // suffix 1.
            drRef["ConstraintName"] = "FK_tblBAuPoKaLnk_tblBAuPosKateg1";
            drRef["ColumnName"] = "BAPKa_ID_Source";
            drRef["RefTableName"] = "tblBAuPosKateg";
            drRef["RefColumnName"] = "ID_BAPKa";
            dsEmpty.Tables["Ref"].Rows.Add(drRef);

            drRef = dsEmpty.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTabSql["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBAuPoKaLnk_tblBimAu";
            drRef["ColumnName"] = "BimAu_ID";
            drRef["RefTableName"] = "tblBimAu";
            drRef["RefColumnName"] = "ID_tblBimAu";
            dsEmpty.Tables["Ref"].Rows.Add(drRef);

            #endregion columns

            return dsEmpty;
        }
    }
}
