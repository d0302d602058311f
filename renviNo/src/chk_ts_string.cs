/*
 * Holds an in-memory description of the ts_string table and builds a column-qualified SELECT from
 * it. fktGetTableDef starts from an empty zClassDsEmptyTableDef and adds one Tab row, six Col rows
 * (id, ts, val, ack, _from, q) and one Ref row that joins id to datapoints.id. The two query
 * methods each call fktGetTableDef, gather the distinct ColumnName values in order and join them
 * with ", ts_string.". The static fields are public and mutable and are shared across all callers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_ts_string
    {
        /// <summary>
        /// Contains datapoints, the table that the Ref row from fktGetTableDef points to.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "datapoints" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// For the six defined columns this gives "Select ts_string.id, ts_string.ts,
        /// ts_string.val, ts_string.ack, ts_string._from, ts_string.q from ts_string ", with a
        /// trailing space for appended text.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strQuery = "";

            var ds = fktGetTableDef();
            var TabCol = new List<string> { "*" };

            // If the data set lacks a Col table the "*" entry stays and the query reads "Select
            // ts_string.* from ts_string "; otherwise the listed columns are used.
            if (ds.Tables.Contains("Col"))
            {
                TabCol = new List<string>();

                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colNam = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    // Adds each column name only once, keeping the order in which the Col rows
                    // first give it.
                    if (!TabCol.Contains(colNam))
                    {
                        TabCol.Add(colNam);
                    }
                }
            }

            strQuery = "Select ts_string." + string.Join(", ts_string.", TabCol);

            strQuery = strQuery ?? "";
            strQuery += " from ts_string ";
            strQuery = strQuery ?? "";



            return strQuery;

        }

        /// <summary>
        /// Produces the same string as fktGetSqlQuery, by the same steps.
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

            strQuery = "Select ts_string." + string.Join(", ts_string.", TabCol);

            strQuery = strQuery ?? "";
            strQuery += " from ts_string ";
            strQuery = strQuery ?? "";



            return strQuery;

        }


        /// <summary>
        /// A new data set is created per call, so edits by one caller are not seen by the next.
        /// </summary>
        public static DataSet fktGetTableDef()
        {

            DataSet dsSql = new zClassDsEmptyTableDef();

            DataRow drTab = dsSql.Tables["Tab"].NewRow();

            drTab["TableName"] = "ts_string";

            dsSql.Tables["Tab"].Rows.Add(drTab);



            // Tables_ID is taken from drTab after it was added to Tab, so all six columns and the
            // reference share one ID_Tables value.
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


            // val is stored as VARCHAR with ColumnLength 0, unlike the numeric val columns of
            // ts_counter and ts_number.
            drCol = dsSql.Tables["Col"].NewRow();
            drCol["ColumnName"] = "val";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsSql.Tables["Col"].Rows.Add(drCol);


            // ack is BIT with ColumnLength 0, and _from and q that follow are INT with length 10,
            // the same as in ts_number.
            drCol = dsSql.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ack";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsSql.Tables["Col"].Rows.Add(drCol);


            drCol = dsSql.Tables["Col"].NewRow();
            drCol["ColumnName"] = "_from";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsSql.Tables["Col"].Rows.Add(drCol);


            drCol = dsSql.Tables["Col"].NewRow();
            drCol["ColumnName"] = "q";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsSql.Tables["Col"].Rows.Add(drCol);



            // referenc
            var drRef = dsSql.Tables["Ref"].NewRow();

            // Records that ts_string.id refers to datapoints.id, under the constraint name
            // FK_ts_string_datapoints.
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_ts_string_datapoints";
            drRef["ColumnName"] = "id";
            drRef["RefTableName"] = "datapoints";
            drRef["RefColumnName"] = "id";
            dsSql.Tables["Ref"].Rows.Add(drRef);

            return dsSql;
        }



    }




}
