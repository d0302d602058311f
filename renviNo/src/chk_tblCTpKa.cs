/*
 * Describes the tblCTpKa table as a DataSet schema and builds SELECT statements from it.
 * fktGetTableDef fills one Tab row, three Col rows and two Ref rows. Both query builders call it
 * afresh on every call and read only the ColumnName values of the Col rows, so a column added
 * there appears in both SELECT lists. fktGetSqlQuery also joins tblChkTp and filters on the
 * @AufGwId parameter, which the caller must bind; fktGetAlternateSqlQuery returns the plain table
 * select.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo {
    public static class chk_tblCTpKa {
        #region optionale Eingaben für die Abfrage der Anzeigendaten
        /// <summary>
        /// Names the two tables that the Ref rows in fktGetTableDef point to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblChkTp", "tblChkKa" };
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        #endregion

        static public string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string query = "";

            DataSet ds = fktGetTableDef();
            // Falls back to selecting tblCTpKa.* when the schema has no Col table; otherwise the
            // list is rebuilt from the Col rows in row order, skipping repeated names.
            List<string> colNames = new List<string> { "*" };
            if (ds.Tables.Contains("Col")) {
                colNames = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++) {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colNames.Contains(colName)) colNames.Add(colName);
                };
            };

            // With the three columns below this yields "Select tblCTpKa.ID_CTpKa,
            // tblCTpKa.ChkTp_ID, tblCTpKa.ChkKa_ID". string.Join puts the prefix only between
            // items, so the first prefix is in the literal.
            query = "Select tblCTpKa." + string.Join(", tblCTpKa.", colNames);
            query = query ?? "";

            query = query + " from tblCTpKa ";
            // The join and the filter use unqualified column names, so each name must be unique
            // across tblCTpKa and tblChkTp for the statement to be valid.
            query = query + " left outer join tblChkTp on ID_ChkTp = ChkTp_ID ";
            query = query + " where AufGw_ID = @AufGwId";

            return query;
        }

        static public string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string query = "";

            DataSet ds = fktGetTableDef();
            List<string> colNames = new List<string> { "*" };
            if (ds.Tables.Contains("Col")) {
                colNames = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++) {
                    string colName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!colNames.Contains(colName)) colNames.Add(colName);
                };
            };

            query = "Select tblCTpKa." + string.Join(", tblCTpKa.", colNames);
            query = query ?? "";

            query = query + " from tblCTpKa ";

            query = query ?? "";
            return query;
        }

        public static DataSet fktGetTableDef() {
            // Tab, Col and Ref are read by name, and the DataTableCollection indexer returns null
            // for an absent name, so the empty definition must supply all three.
            DataSet ds = new zClassDsEmptyTableDef();
            #region Tabellenbeschreibung
            DataRow dtr;
            dtr = ds.Tables["Tab"].NewRow();
            dtr["TableName"] = "tblCTpKa";
            ds.Tables["Tab"].Rows.Add(dtr);
            #endregion

            #region Spaltenbeschreibung
            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "ID_CTpKa";
            dtr["isPK"] = "True";
            dtr["PKname"] = "PK_tblCTpKa";
            dtr["ColumnType"] = "INT";
            // Each Col and Ref row takes ID_Tables from the single Tab row, so that row must be
            // added first; Rows[0] throws otherwise.
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 10;
            dtr["isNullable"] = "FALSE";
            // Key numbering starts at 1500000000 with step 1, which leaves room for 647483648 keys
            // up to the INT maximum of 2147483647.
            dtr["AutoIncStart"] = 1500000000;
            dtr["AutoInc"] = 1;
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "ChkTp_ID";
            dtr["ColumnType"] = "INT";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 10;
            dtr["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(dtr);

            dtr = ds.Tables["Col"].NewRow();
            dtr["ColumnName"] = "ChkKa_ID";
            dtr["ColumnType"] = "INT";
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ColumnLength"] = 10;
            dtr["isNullable"] = "FALSE";
            ds.Tables["Col"].Rows.Add(dtr);
            #endregion

            #region Beziehungsbeschreibung
            // The two Ref rows map ChkTp_ID to tblChkTp.ID_ChkTp and ChkKa_ID to
            // tblChkKa.ID_ChkKa; the query joins only the first.
            dtr = ds.Tables["Ref"].NewRow();
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ConstraintName"] = "FK_tblChkTp_tblCTpKa";
            dtr["ColumnName"] = "ChkTp_ID";
            dtr["RefTableName"] = "tblChkTp";
            dtr["RefColumnName"] = "ID_ChkTp";
            ds.Tables["Ref"].Rows.Add(dtr);

            dtr = ds.Tables["Ref"].NewRow();
            dtr["Tables_ID"] = ds.Tables["Tab"].Rows[0]["ID_Tables"];
            dtr["ConstraintName"] = "FK_tblChkKa_tblCTpKa";
            dtr["ColumnName"] = "ChkKa_ID";
            dtr["RefTableName"] = "tblChkKa";
            dtr["RefColumnName"] = "ID_ChkKa";
            ds.Tables["Ref"].Rows.Add(dtr);
            #endregion

            return ds;
        }
    }
}
