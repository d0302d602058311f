/*
 * Describes the ts_number table as data-set rows and derives a SELECT statement from them.
 * fktGetTableDef creates an empty zClassDsEmptyTableDef, adds one Tab row for ts_number, six Col
 * rows (id, ts, val, ack, _from, q) and one Ref row that links id to datapoints.id. Both query
 * methods rebuild that definition on each call, take the distinct column names in row order and
 * prefix each with "ts_number.". The public static fields can be reassigned by any caller, and the
 * new value is shared by all users of the class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
    public static class chk_ts_number
    {
        /// <summary>
        /// Lists datapoints, the same table named in the Ref row built by fktGetTableDef.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "datapoints" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// With the six defined columns the result is "Select ts_number.id, ts_number.ts,
        /// ts_number.val, ts_number.ack, ts_number._from, ts_number.q from ts_number ", including
        /// the trailing space.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string strQuery = "";

            var ds = fktGetTableDef();
            var TabCol = new List<string> { "*" };

            // The "*" entry survives only if the Col table is absent, which gives "Select
            // ts_number.* from ts_number "; otherwise the list is rebuilt from the Col rows.
            if (ds.Tables.Contains("Col"))
            {
                TabCol = new List<string>();

                for (int i = 0; i < ds.Tables["Col"].Rows.Count; i++)
                {
                    string colNam = ds.Tables["Col"].Rows[i]["ColumnName"].ToString();

                    // Skips a name already in the list, so a duplicated Col row yields one column
                    // in the query.
                    if (!TabCol.Contains(colNam))
                    {
                        TabCol.Add(colNam);
                    }
                }
            }

            strQuery = "Select ts_number." + string.Join(", ts_number.", TabCol);

            strQuery = strQuery ?? "";
            strQuery += " from ts_number ";
            strQuery = strQuery ?? "";



            return strQuery;

        }


        /// <summary>
        /// Yields the same text as fktGetSqlQuery, computed the same way.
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

            strQuery = "Select ts_number." + string.Join(", ts_number.", TabCol);

            strQuery = strQuery ?? "";
            strQuery += " from ts_number ";
            strQuery = strQuery ?? "";



            return strQuery;

        }



        /// <summary>
        /// Each call returns a newly built data set, so callers may change it without affecting
        /// other calls.
        /// </summary>
        public static DataSet fktGetTableDef()
        {

            DataSet dsSql = new zClassDsEmptyTableDef();

            DataRow drTab = dsSql.Tables["Tab"].NewRow();

            drTab["TableName"] = "ts_number";

            dsSql.Tables["Tab"].Rows.Add(drTab);



            // Every Col row copies ID_Tables from the Tab row that was already added, linking all
            // six columns to the one table entry.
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


            // val is typed REAL here, while the other two ts_ tables use this column for different
            // value types.
            drCol = dsSql.Tables["Col"].NewRow();
            drCol["ColumnName"] = "val";
            drCol["ColumnType"] = "REAL";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsSql.Tables["Col"].Rows.Add(drCol);


            // ack is the only column in this table with ColumnLength 0; the other five are given
            // 10.
            drCol = dsSql.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ack";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsSql.Tables["Col"].Rows.Add(drCol);


            drCol = dsSql.Tables["Col"].NewRow();
            // The leading underscore is part of the column name and is copied unchanged into the
            // SELECT list.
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

            // Records that ts_number.id refers to datapoints.id, under the constraint name
            // FK_ts_number_datapoints.
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_ts_number_datapoints";
            drRef["ColumnName"] = "id";
            drRef["RefTableName"] = "datapoints";
            drRef["RefColumnName"] = "id";
            dsSql.Tables["Ref"].Rows.Add(drRef);

            return dsSql;
        }



    }




}
