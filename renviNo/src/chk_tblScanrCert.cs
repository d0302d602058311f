/*
 * Describes tblScanrCert, a table keyed by Scanr_ID that holds further per-row data for tblScanr,
 * and builds table-qualified SELECT statements from that description. fktGetTableDef returns a new
 * DataSet with the table row, fifteen column rows and one foreign key row. Both query builders
 * rebuild it on each call and join the column names in definition order. No where clause is added,
 * so the queries return every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.XPath;
using System.Data;
using System.Data.Sql;

namespace renviNo
{
    public static class chk_tblScanrCert
    {
        /// <summary>
        /// The resulting column list runs from tblScanrCert.Scanr_ID to tblScanrCert.SwVersion,
        /// fifteen names in all, followed by from tblScanrCert and a trailing space.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string result = "";
            DataSet structDs = fktGetTableDef();
            List<string> eeListTables = new List<string>() { "*" };
            if (structDs.Tables.Contains("Col"))
            {
                // Repeated names are skipped while definition order is kept, so each column is
                // selected once.
                eeListTables = new List<string>();
                for (int i = 0; i < structDs.Tables["Col"].Rows.Count; i++)
                {
                    string sColumnName = structDs.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (eeListTables.Contains(sColumnName) == false)
                    {
                        eeListTables.Add(sColumnName);
                    }
                }
            }
            result = (result + "Select tblScanrCert." + string.Join(", tblScanrCert.", eeListTables));


            result = (result ?? "") + " from tblScanrCert ";
            result = (result ?? "");//pro forma
            return result;
        }
        /// <summary>
        /// Returns the same text as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string result = "";
            DataSet structDs = fktGetTableDef();
            List<string> eeListTables = new List<string>() { "*" };
            if (structDs.Tables.Contains("Col"))
            {
                eeListTables = new List<string>();
                for (int i = 0; i < structDs.Tables["Col"].Rows.Count; i++)
                {
                    string sColumnName = structDs.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (eeListTables.Contains(sColumnName) == false)
                    {
                        eeListTables.Add(sColumnName);
                    }
                }
            }
            result = (result + "Select tblScanrCert." + string.Join(", tblScanrCert.", eeListTables));


            result = (result ?? "") + " from tblScanrCert ";
            result = (result ?? "");//pro forma
            return result;
        }
        public static DataSet fktGetTableDef()
        {
            DataSet structDs = new zClassDsEmptyTableDef();
            DataRow dr = structDs.Tables["Tab"].NewRow();
            dr["TableName"] = "tblScanrCert";
            structDs.Tables["Tab"].Rows.Add(dr);
            DataRow drCol;
            drCol = structDs.Tables["Col"].NewRow();
            // Scanr_ID is the whole primary key and has no auto-increment values. Since the Ref
            // row below also ties it to tblScanr.ID_Scanr, each tblScanr row can have at most one
            // row here, and that row takes its ID from there.
            drCol["ColumnName"] = "Scanr_ID";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblScanrCert";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            // Every VARCHAR and DATE column from here on is nullable. A row can therefore exist
            // with only Scanr_ID set, while the two non-nullable BIT columns fall back to their
            // defaults.
            drCol["ColumnName"] = "FingerPrint";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "True";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            // WinUser and WinPassword are nullable VARCHAR columns of length 50, and both query
            // builders select them like any other column.
            drCol["ColumnName"] = "WinUser";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "WinPassword";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            // Ablaufdatum is the only DATE column, and because it is nullable a row may have no
            // value for it.
            drCol["ColumnName"] = "Ablaufdatum";
            drCol["ColumnType"] = "DATE";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "CompactDBPasswd";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "True";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            // ConstrNormal and ConstrRepl allow 500 characters, the widest columns in this table;
            // the Repl columns after them allow 100 or 50.
            drCol["ColumnName"] = "ConstrNormal";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 500;
            drCol["isNullable"] = "True";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ConstrRepl";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 500;
            drCol["isNullable"] = "True";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ReplUrl";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "True";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ReplSvrPublisher";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ReplDb";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ReplPublication";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            // Aktiv and FernDel are non-nullable BIT columns whose default ((0)) is SQL Server's
            // doubly parenthesised form of 0, so an insert that omits them stores 0.
            drCol["ColumnName"] = "Aktiv";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "((0))";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "FernDel";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "((0))";
            structDs.Tables["Col"].Rows.Add(drCol);
            drCol = structDs.Tables["Col"].NewRow();
            drCol["ColumnName"] = "SwVersion";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "True";
            structDs.Tables["Col"].Rows.Add(drCol);

            DataRow drRef;
            // This is the only Ref row, and it matches the single entry in eeListReferenceTables.
            drRef = structDs.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblScanrCert_tblScanr";
            drRef["ColumnName"] = "Scanr_ID";
            drRef["RefTableName"] = "tblScanr";
            drRef["RefColumnName"] = "ID_Scanr";
            structDs.Tables["Ref"].Rows.Add(drRef);









































            return structDs;
        }
        /// <summary>
        /// Kept in step by hand with the RefTableName of the Ref row above; a new foreign key would
        /// need its table added here as well.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblScanr" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
