/*
 * Describes the ts_bool table as metadata rows and builds an unfiltered SELECT over its columns.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, six Col rows and one Ref row;
 * both query builders read the Col names from it in order and return the same text. Neither
 * builder appends a where clause or reads its arguments.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Data;
using System.Linq;

using System.Data.SqlClient;

namespace renviNo
{
    using sReferenceStringList = System.Collections.Generic.List<string>;

    public static class chk_ts_bool
    {
        /// <summary>
        /// Always returns "Select ts_bool.id, ts_bool.ts, ts_bool.val, ts_bool.ack, ts_bool._from,
        /// ts_bool.q from ts_bool ", whatever addAufGwWhere and param hold, so the query has no
        /// parameters to bind.
        /// </summary>
        public static string fktGetSqlQuery(
            bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {
            string returnSel = "";

            System.Data.DataSet ds = fktGetTableDef();

            // Spaltenliste zusammenstellen
            List<string> listTableNames = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                listTableNames = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string curName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Skips a repeated name, keeping the first occurrence and its position.
                    if (!listTableNames.Contains(curName))
                        listTableNames.Add(curName);
                }
            }
            returnSel = "Select " + "ts_bool." + string.Join(", ts_bool.", listTableNames);
            returnSel = returnSel ?? "";
            returnSel += " from ts_bool ";


            returnSel = returnSel ?? "";

            return returnSel;
        }
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
        /// <summary>
        /// Holds the single table named in the Ref row below.
        /// </summary>
        public static sReferenceStringList eeListReferenceTables = new sReferenceStringList { "datapoints" };

        /// <summary>
        /// Gives the same text as fktGetSqlQuery; the arguments are accepted and ignored.
        /// </summary>
        public static string fktGetAlternateSqlQuery(
            bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {
            string returnSel = "";

            System.Data.DataSet ds = fktGetTableDef();

            // Spaltenliste zusammenstellen
            List<string> listTableNames = new List<string>() { "*" };
            if (ds.Tables.Contains("Col"))
            {
                listTableNames = new List<string>();
                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string curName = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listTableNames.Contains(curName))
                        listTableNames.Add(curName);
                }
            }
            returnSel = "Select " + "ts_bool." + string.Join(", ts_bool.", listTableNames);
            returnSel = returnSel ?? "";
            returnSel += " from ts_bool ";


            returnSel = returnSel ?? "";

            return returnSel;
        }
        /// <summary>
        /// Returns a new set on each call. No Col row here sets isPK, PKname, AutoIncStart or
        /// AutoInc, and every column is marked nullable with the uppercase string "TRUE".
        /// </summary>
        public static System.Data.DataSet fktGetTableDef()
        {
            System.Data.DataSet returnds = new zClassDsEmptyTableDef();

            System.Data.DataRow drCurrentTable = returnds.Tables["Tab"].NewRow();

            drCurrentTable["TableName"] = "ts_bool";
            returnds.Tables["Tab"].Rows.Add(drCurrentTable);

            System.Data.DataRow drCurrentColumn;

            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "id";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "TRUE";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "ts";
            // ts is BIGINT yet carries a ColumnLength of 10, the same as the INT columns.
            drCurrentColumn["ColumnType"] = "BIGINT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "TRUE";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "val";
            drCurrentColumn["ColumnType"] = "BIT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 0;
            drCurrentColumn["isNullable"] = "TRUE";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "ack";
            drCurrentColumn["ColumnType"] = "BIT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 0;
            drCurrentColumn["isNullable"] = "TRUE";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            // The leading underscore stays in the select text, which yields "ts_bool._from".
            drCurrentColumn["ColumnName"] = "_from";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "TRUE";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);
            drCurrentColumn = returnds.Tables["Col"].NewRow();
            drCurrentColumn["ColumnName"] = "q";
            drCurrentColumn["ColumnType"] = "INT";
            drCurrentColumn["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentColumn["ColumnLength"] = 10;
            drCurrentColumn["isNullable"] = "TRUE";
            returnds.Tables["Col"].Rows.Add(drCurrentColumn);

            System.Data.DataRow drCurrentReferences;
            // The id column doubles as the foreign key to datapoints.id.
            drCurrentReferences = returnds.Tables["Ref"].NewRow();
            drCurrentReferences["Tables_ID"] = drCurrentTable["ID_Tables"];
            drCurrentReferences["ConstraintName"] = "FK_ts_bool_datapoints";
            drCurrentReferences["ColumnName"] = "id";
            drCurrentReferences["RefTableName"] = "datapoints";
            drCurrentReferences["RefColumnName"] = "id";
            returnds.Tables["Ref"].Rows.Add(drCurrentReferences);

            return returnds;
        }
    }
}
