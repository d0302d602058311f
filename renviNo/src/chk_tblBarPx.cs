/*
 * Describes tblBarPx as rows of a DataSet and builds an unfiltered select over its seven columns.
 * fktGetTableDef creates one Tab row and seven Col rows but no Ref row, so no foreign key is
 * declared for this table. Both query builders call it each time and join the ColumnName values
 * into a table-qualified list.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;

namespace renviNo {
    /// <summary>
    /// Tabellendefinition (Fremdtabelle)
    /// </summary>
    public static class chk_tblBarPx {

        public static List<string> eeListReferenceTables = new List<string>() { "" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null; 

        /// <summary>
        /// Erstellt eine BasicSelect SQl Abfrage für die Tabelle tblBarPx
        /// </summary>
        /// <param name="addAufGwWhere"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null) {
            string sql = "";

            DataSet ds = fktGetTableDef();

            // If the definition had no Col table the statement would be "Select tblBarPx.* from
            // tblBarPx ".
            List<string> cols = new List<string> { "*" }; // So lange Spalten nicht geladen werden Select *
            if (ds.Tables.Contains("Col")) {
                cols = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++) {
                    string str = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skips a name already collected so no column is selected twice.
                    if (!cols.Contains(str))
                        cols.Add(str);
                }
            }

            // Gives "Select tblBarPx.ID_BarPx, tblBarPx.Präfix, tblBarPx.Tabelle, tblBarPx.Spalte,
            // tblBarPx.Beschreibung, tblBarPx.ID, tblBarPx.rowguid".
            sql = "Select " + "tblBarPx." + string.Join(", tblBarPx.", cols);

            sql += " from tblBarPx ";


            return sql;
        }

        /// <summary>
        /// Builds the same text as fktGetSqlQuery for this table.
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

            sql = "Select " + "tblBarPx." + string.Join(", tblBarPx.", cols);

            sql += " from tblBarPx ";


            return sql;
        }

        /// <summary>
        /// Parameter DataSet Tabellendefinition
        /// 
        /// mit diesem abschnitt wird die Tabelle erstellt
        /// </summary>
        /// <returns></returns>
        public static DataSet fktGetTableDef() {
            // A new instance is filled on each call, so no rows are shared between callers.
            DataSet dsEmpty = new zClassDsEmptyTableDef();
            DataRow drTabSql;
            DataRow drSql;

            // The Tab row is added first; its ID_Tables value is copied into Tables_ID of each Col
            // row.
            drTabSql = dsEmpty.Tables["Tab"].NewRow();
            drTabSql["TableName"] = "tblBarPx";
            dsEmpty.Tables["Tab"].Rows.Add(drTabSql);

            #region columns
            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "ID_BarPx";
            drSql["isPK"] = "True";
            drSql["PKname"] = "PK_tblBarPx"; 
            drSql["ColumnType"] = "INT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 10;
            drSql["isNullable"] = "False";
            // Key numbering starts at 230000000 and steps by 1, so the first row gets 230000000
            // and the next 230000001.
            drSql["AutoIncStart"] = 230000000; 
            drSql["AutoInc"] = 1;           
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            // Präfix is the only required text column; Tabelle, Spalte and Beschreibung accept
            // null.
            drSql["ColumnName"] = "Präfix";
            drSql["ColumnType"] = "VARCHAR";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 10;
            drSql["isNullable"] = "False";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "Tabelle";
            drSql["ColumnType"] = "VARCHAR";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 50;
            drSql["isNullable"] = "True";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "Spalte";
            drSql["ColumnType"] = "VARCHAR";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 50;
            drSql["isNullable"] = "True";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "Beschreibung";
            drSql["ColumnType"] = "VARCHAR";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 250;
            drSql["isNullable"] = "True";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            // ID is a required integer separate from the key ID_BarPx, and no Ref row ties it to
            // another table.
            drSql["ColumnName"] = "ID";
            drSql["ColumnType"] = "INT";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 10;
            drSql["isNullable"] = "False";
            dsEmpty.Tables["Col"].Rows.Add(drSql);

            drSql = dsEmpty.Tables["Col"].NewRow();
            drSql["ColumnName"] = "rowguid";
            drSql["ColumnType"] = "UNIQUEIDENTIFIER";
            drSql["Tables_ID"] = drTabSql["ID_Tables"];
            drSql["ColumnLength"] = 0;
            drSql["isNullable"] = "False";
            // newsequentialid() is a SQL Server function that generates GUIDs, so an insert need
            // not supply rowguid.
            drSql["DefaultValue"] = "(newsequentialid())";
            dsEmpty.Tables["Col"].Rows.Add(drSql);
            #endregion columns

            // Returned with no Ref rows added for this table.
            return dsEmpty;
        }
    }
}
