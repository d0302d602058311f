/*
 * Describes the tblDcMetaColumn table as an in-memory DataSet and builds SELECT text from that
 * description. fktGetTableDef fills a zClassDsEmptyTableDef with one Tab row for the table, six
 * Col rows for its columns and two Ref rows for its foreign keys. Both query builders call
 * fktGetTableDef on every call, read the ColumnName values from Col and prefix each with the table
 * name, so adding a Col row there adds it to both SELECT lists. fktGetSqlQuery can append a where
 * clause on AufGw_ID using the shared eeAufGwPlaceholder field; fktGetAlternateSqlQuery never
 * filters.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblDcMetaColumn
    {
        /// <summary>
        /// Names the tables targeted by the Ref rows of fktGetTableDef, in the same order; it is a
        /// separate literal, so a new Ref row does not show up here by itself.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>{ "tblAuftrGwerk"
                                                                       , "tblQuery"
                                                                       };

        #region sqlQuery
        /// <summary>
        /// Selects all defined columns, prefixed with tblDcMetaColumn, filtered by AufGw_ID
        /// when addAufGwWhere is true.
        /// </summary>
        public static string fktGetSqlQuery(
                Boolean addAufGwWhere = true
              , sqlQueryParameter param = null
              )
        {
            string sqlQueryStr = "";
            DataSet dt = fktGetTableDef();
            // Starts as '*' and is replaced by the column names only when the dataset has a Col
            // table.
            List<string> eleList = new List<string> { "*" };
            if (dt.Tables.Contains("Col"))
            {
                eleList = new List<string> { };
                for (int i = 0; i < dt.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dt.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Keeps the first occurrence of each name in Col row order, so a repeated
                    // ColumnName would appear once in the SELECT list.
                    if (!eleList.Contains(colName))
                    {
                        eleList.Add(colName);
                    }
                }
            }
            // Join's separator carries the prefix for every name after the first, and the literal
            // supplies it for the first: for ID_DcMeC and AufGw_ID this gives 'Select
            // tblDcMetaColumn.ID_DcMeC, tblDcMetaColumn.AufGw_ID'.
            sqlQueryStr = "Select tblDcMetaColumn." + string.Join(", tblDcMetaColumn.", eleList);
            if (sqlQueryStr != null)
                sqlQueryStr = sqlQueryStr + "";
            sqlQueryStr += " from tblDcMetaColumn ";
            // The placeholder text is written into the SQL, not a value, so whatever runs the
            // query has to supply a parameter by that name; with addAufGwWhere false the query
            // returns rows of every AufGw_ID.
            if (addAufGwWhere)
                sqlQueryStr += " where tblDcMetaColumn.AufGw_ID = " + eeAufGwPlaceholder + " ";
            if (sqlQueryStr != null)
                sqlQueryStr = sqlQueryStr + "";

            return sqlQueryStr;
        }
        #endregion sqlQuery

        #region AlternateSqlQuery
        /// <summary>
        /// Same output as fktGetSqlQuery, but without the order filter.
        /// </summary>
        public static string fktGetAlternateSqlQuery(
                Boolean addAufGwWhere = true
              , sqlQueryParameter param = null
              )
        {
            string sqlQueryStr = "";
            DataSet dt = fktGetTableDef();
            List<string> eleList = new List<string> { "*" };
            if (dt.Tables.Contains("Col"))
            {
                eleList = new List<string> { };
                for (int i = 0; i < dt.Tables["Col"].Rows.Count; i++)
                {
                    string colName = dt.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!eleList.Contains(colName))
                    {
                        eleList.Add(colName);
                    }
                }
            }
            sqlQueryStr = "Select tblDcMetaColumn." + string.Join(", tblDcMetaColumn.", eleList);
            if (sqlQueryStr != null)
                sqlQueryStr = sqlQueryStr + "";
            sqlQueryStr += " from tblDcMetaColumn ";
            if (sqlQueryStr != null)
                sqlQueryStr = sqlQueryStr + "";

            return sqlQueryStr;
        }
        #endregion AlternateSqlQuery

        /// <summary>
        /// Appended by fktGetSqlQuery when addAufGwWhere is true.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Builds a new dataset on each call, so a caller may change the result without affecting
        /// later calls.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dt = new zClassDsEmptyTableDef();
            // The Tab row is added before its ID_Tables is read, so every Col and Ref row copies
            // whatever ID_Tables the added row holds.
            DataRow dr = dt.Tables["Tab"].NewRow();
            dr["TableName"] = "tblDcMetaColumn";
            dt.Tables["Tab"].Rows.Add(dr);

            // Only the key column sets isPK, PKname and the AutoInc pair; later Col rows leave
            // them unset.
            DataRow drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_DcMeC";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblDcMetaColumn";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "DvConMetaColumn";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 20;
            drCol["isNullable"] = "FALSE";
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "CoumnName";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 100;
            drCol["isNullable"] = "FALSE";
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "DbTable";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "TRUE";
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Query_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dt.Tables["Col"].Rows.Add(drCol);

            // Each Ref row ties a local column to a column of another table under the given
            // constraint name: AufGw_ID to tblAuftrGwerk.ID_AufGw here, Query_ID to
            // tblQuery.ID_Query below.
            DataRow drRef = dt.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDcMetaColumn_tblAuftrGwerk";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            dt.Tables["Ref"].Rows.Add(drRef);

            drRef = dt.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDcMetaColumn_tblQuery";
            drRef["ColumnName"] = "Query_ID";
            drRef["RefTableName"] = "tblQuery";
            drRef["RefColumnName"] = "ID_Query";
            dt.Tables["Ref"].Rows.Add(drRef);

            return dt;
        }
    }
}
