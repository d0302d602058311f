/*
 * Describes tblBAuPosLnk, whose rows refer to one tblBAuPoKaLnk row and two tblBimAuBauTe rows,
 * and builds an unfiltered select over its columns. fktGetTableDef puts one Tab row, four Col rows
 * and three Ref rows into a new DataSet. Both query builders rebuild that definition on each call
 * and join its ColumnName values into a qualified list, so changing a Col row changes both
 * statements.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace renviNo {
    /// <summary>
    /// Tabellendefinition (Fremdtabelle)
    /// </summary>
    public static class chk_tblBAuPosLnk {

        /// <summary>
        /// Each name appears as a RefTableName below; tblBimAuBauTe is listed once although two
        /// keys reference it.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblBAuPoKaLnk", "tblBimAuBauTe"};
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null; 

        /// <summary>
        /// Erstellt eine BasicSelect SQl Abfrage für die Tabelle tblBAuPosLnk
        /// </summary>
        /// <param name="addAufGwWhere"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string sql = "";

            DataSet ds = fktGetTableDef();

            // Falls back to tblBAuPosLnk.* only when the DataSet has no Col table.
            List<string> cols = new List<string> { "*" }; // So lange Spalten nicht geladen werden Select *
            if (ds.Tables.Contains("Col")) {
                cols = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++) {
                    string str = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Keeps the first occurrence of a name and drops later repeats, preserving
                    // definition order.
                    if (!cols.Contains(str))
                        cols.Add(str);
                }
            }

            // Yields "Select tblBAuPosLnk.ID_BAPLn, tblBAuPosLnk.BAKLn_ID,
            // tblBAuPosLnk.tblBimAuBauTe_ID_1, tblBAuPosLnk.tblBimAuBauTe_ID_2".
            sql = "Select " + "tblBAuPosLnk." + string.Join(", tblBAuPosLnk.", cols);

            sql += " from tblBAuPosLnk ";

            return sql;
        }

        /// <summary>
        /// Same output as fktGetSqlQuery for this table.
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

            sql = "Select " + "tblBAuPosLnk." + string.Join(", tblBAuPosLnk.", cols);

            sql += " from tblBAuPosLnk ";

            return sql;
        }

        /// <summary>
        /// Parameter DataSet Tabellendefinition
        /// 
        /// mit diesem abschnitt wird die Tabelle erstellt
        /// </summary>
        /// <returns></returns>
        public static DataSet fktGetTableDef() {
            // Each call fills a new instance, so callers receive independent rows.
            DataSet dsEmpty = new zClassDsEmptyTableDef();
            DataRow drTabSql;
            DataRow drSql;

            // The Tab row comes first because every Col and Ref row below copies its ID_Tables
            // value into Tables_ID.
            drTabSql = dsEmpty.Tables["Tab"].NewRow();
            drTabSql["TableName"] = "tblBAuPosLnk";
            dsEmpty.Tables["Tab"].Rows.Add(drTabSql);

            #region columns
            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "ID_BAPLn";
            drSql["isPK"] = "True";
            drSql["PKname"] = "PK_tblBAuPosLnk"; 
            drSql["ColumnType"] = "INT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 10;
            drSql["isNullable"] = "False";
            // Key numbering starts at 1 with step 1.
            drSql["AutoIncStart"] = 1; 
            drSql["AutoInc"] = 1;           
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            // Holds an ID_BAKLn value of tblBAuPoKaLnk, per the first Ref row.
            drSql["ColumnName"] = "BAKLn_ID";
            drSql["ColumnType"] = "INT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 10;
            drSql["isNullable"] = "False";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "tblBimAuBauTe_ID_1";
            drSql["ColumnType"] = "INT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 10;
            // Both tblBimAuBauTe columns are non-nullable, so a row cannot be stored without two
            // references.
            drSql["isNullable"] = "False";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "tblBimAuBauTe_ID_2";
            drSql["ColumnType"] = "INT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 10;
            drSql["isNullable"] = "False";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            DataRow drRef;

            // Ref rows pair each local column with the key column it points to.
            drRef = dsEmpty.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTabSql["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBAuPosLnk_tblBAuPoKaLnk";
            drRef["ColumnName"] = "BAKLn_ID";
            drRef["RefTableName"] = "tblBAuPoKaLnk";
            drRef["RefColumnName"] = "ID_BAKLn";
            dsEmpty.Tables["Ref"].Rows.Add(drRef);

            drRef = dsEmpty.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTabSql["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblBAuPosLnk_tblBimAuBauTe";
            drRef["ColumnName"] = "tblBimAuBauTe_ID_1";
            drRef["RefTableName"] = "tblBimAuBauTe";
            drRef["RefColumnName"] = "ID_tblBimAuBauTe";
            dsEmpty.Tables["Ref"].Rows.Add(drRef);

            drRef = dsEmpty.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTabSql["ID_Tables"];
            // Second key to tblBimAuBauTe; it differs from the previous one by column and by the
            // trailing 1 in the constraint name.
            drRef["ConstraintName"] = "FK_tblBAuPosLnk_tblBimAuBauTe1";
            drRef["ColumnName"] = "tblBimAuBauTe_ID_2";
            drRef["RefTableName"] = "tblBimAuBauTe";
            drRef["RefColumnName"] = "ID_tblBimAuBauTe";
            dsEmpty.Tables["Ref"].Rows.Add(drRef);

            #endregion columns

            return dsEmpty;
        }
    }
}
