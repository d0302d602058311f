/*
 * Describes the ts_counter table in memory and turns that description into a SELECT statement.
 * fktGetTableDef fills a fresh zClassDsEmptyTableDef with one Tab row, three Col rows (id, ts,
 * val) and one Ref row that ties id to datapoints.id. Each query method calls fktGetTableDef on
 * every call, reads the column names from its Col table in row order and joins them into a column
 * list qualified by the table name. The static fields are public and writable, so a change made by
 * one caller is seen by all.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_ts_counter
    {
        /// <summary>
        /// Names the single referenced table, matching the RefTableName that fktGetTableDef writes
        /// into the Ref row.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "datapoints" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// For the three defined columns the result is "Select ts_counter.id, ts_counter.ts,
        /// ts_counter.val from ts_counter ", ending in a space so more text can be appended
        /// directly.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strQuery = "";

            var ds = fktGetTableDef();
            var TabCol = new List<string> { "*" };

            // Only when the data set has no Col table does the query keep the "*" entry and select
            // ts_counter.*; otherwise the real column names replace it.
            if (ds.Tables.Contains("Col"))
            {
                TabCol = new List<string>();

                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colNam = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    // A column name that appears twice is listed once, and the first-seen order is
                    // kept.
                    if (!TabCol.Contains(colNam))
                    {
                        TabCol.Add(colNam);
                    }
                }
            }

            strQuery = "Select ts_counter." + string.Join(", ts_counter.", TabCol);

            strQuery = strQuery ?? "";
            strQuery += " from ts_counter ";
            strQuery = strQuery ?? "";



            return strQuery;

        }


        /// <summary>
        /// Builds the same string as fktGetSqlQuery, by the same steps.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strQuery = "";

            var ds = fktGetTableDef();
            var TabCol = new List<string> { "*" };

            if (ds.Tables.Contains("Col"))
            {
                TabCol = new List<string>();

                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colNam = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    if (!TabCol.Contains(colNam))
                    {
                        TabCol.Add(colNam);
                    }
                }
            }

            strQuery = "Select ts_counter." + string.Join(", ts_counter.", TabCol);

            strQuery = strQuery ?? "";
            strQuery += " from ts_counter ";
            strQuery = strQuery ?? "";



            return strQuery;

        }



        /// <summary>
        /// Builds a new data set on each call, so a caller that edits the returned rows does not
        /// affect later calls.
        /// </summary>
        public static DataSet fktGetTableDef()
        {

            DataSet dsSql = new zClassDsEmptyTableDef();

            DataRow drTab = dsSql.Tables["Tab"].NewRow();

            drTab["TableName"] = "ts_counter";

            dsSql.Tables["Tab"].Rows.Add(drTab);



            // Tables_ID is read from drTab after that row has been added to Tab, so every column
            // row and the reference row carry the same ID_Tables value.
            DataRow drCol = dsSql.Tables["Col"].NewRow();
            drCol["ColumnName"] = "id";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsSql.Tables["Col"].Rows.Add(drCol);


            drCol = dsSql.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ts";
            drCol["ColumnType"] = "BIGINT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsSql.Tables["Col"].Rows.Add(drCol);


            drCol = dsSql.Tables["Col"].NewRow();
            drCol["ColumnName"] = "val";
            drCol["ColumnType"] = "REAL";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsSql.Tables["Col"].Rows.Add(drCol);





            // referenc
            var drRef = dsSql.Tables["Ref"].NewRow();

            // Records that ts_counter.id refers to datapoints.id, under the constraint name
            // FK_ts_counter_datapoints.
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_ts_counter_datapoints";
            drRef["ColumnName"] = "id";
            drRef["RefTableName"] = "datapoints";
            drRef["RefColumnName"] = "id";
            dsSql.Tables["Ref"].Rows.Add(drRef);



            return dsSql;
        }



    }




}
