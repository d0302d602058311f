/*
 * Describes tblDccN1AufGw, whose three columns are a key and two foreign keys to tblAuftrGwerk and
 * tblDccN1, and builds SELECT text from that description. fktGetTableDef fills one Tab row, three
 * Col rows and two Ref rows; both query builders rebuild that dataset on each call and select its
 * column names prefixed with the table name. Although the table has an AufGw_ID column, neither
 * builder adds a where clause, so addAufGwWhere does not change the text and both return every
 * row.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblDccN1AufGw
    {
        /// <summary>
        /// Lists the two tables named as RefTableName in the Ref rows of fktGetTableDef, in the
        /// same order.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>{ "tblAuftrGwerk"
                                                                       , "tblDccN1"
                                                                       };

        #region sqlQuery
        public static string fktGetSqlQuery(
                Boolean addAufGwWhere = true
              , sqlQueryParameter param = null
              )
        {
            string sqlQueryStr = "";
            DataSet dt = fktGetTableDef();
            List<string> eleList = new List<string> { "*" };
            // With a Col table present, the list becomes each distinct ColumnName in Col row
            // order, here ID_DN1Ag, DccN1_ID, AufGw_ID.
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
            // The literal prefixes the first name and Join's separator the rest: 'Select
            // tblDccN1AufGw.ID_DN1Ag, tblDccN1AufGw.DccN1_ID, tblDccN1AufGw.AufGw_ID from
            // tblDccN1AufGw '.
            sqlQueryStr = "Select tblDccN1AufGw." + string.Join(", tblDccN1AufGw.", eleList);
            if (sqlQueryStr != null)
                sqlQueryStr = sqlQueryStr + "";
            sqlQueryStr += " from tblDccN1AufGw ";
            if (sqlQueryStr != null)
                sqlQueryStr = sqlQueryStr + "";

            return sqlQueryStr;
        }
        #endregion sqlQuery

        #region AlternateSqlQuery
        /// <summary>
        /// Builds the same text as fktGetSqlQuery by the same steps, so edits to one need mirroring
        /// in the other.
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
            sqlQueryStr = "Select tblDccN1AufGw." + string.Join(", tblDccN1AufGw.", eleList);
            if (sqlQueryStr != null)
                sqlQueryStr = sqlQueryStr + "";
            sqlQueryStr += " from tblDccN1AufGw ";
            if (sqlQueryStr != null)
                sqlQueryStr = sqlQueryStr + "";

            return sqlQueryStr;
        }
        #endregion AlternateSqlQuery

        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static DataSet fktGetTableDef()
        {
            DataSet dt = new zClassDsEmptyTableDef();
            // Col and Ref rows copy ID_Tables from this Tab row after it is added, which links
            // them to it.
            DataRow dr = dt.Tables["Tab"].NewRow();
            dr["TableName"] = "tblDccN1AufGw";
            dt.Tables["Tab"].Rows.Add(dr);

            // Only the key row sets isPK, PKname, AutoIncStart and AutoInc; both foreign-key
            // columns are INT, length 10, and not nullable.
            DataRow drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_DN1Ag";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblDccN1AufGw";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "DccN1_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            dt.Tables["Col"].Rows.Add(drCol);

            // Constraint names here put the referenced table first, as in
            // FK_tblAuftrGwerk_tblDccN1AufGw, while ColumnName and RefColumnName give the local
            // and referenced columns.
            DataRow drRef = dt.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAuftrGwerk_tblDccN1AufGw";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            dt.Tables["Ref"].Rows.Add(drRef);

            drRef = dt.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = dr["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDccN1_tblDccN1AufGw";
            drRef["ColumnName"] = "DccN1_ID";
            drRef["RefTableName"] = "tblDccN1";
            drRef["RefColumnName"] = "ID_DccN1";
            dt.Tables["Ref"].Rows.Add(drRef);

            return dt;
        }
    }
}
