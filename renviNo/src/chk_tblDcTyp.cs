/*
 * Describes tblDcTyp as an in-memory DataSet and turns that description into a SELECT statement.
 * fktGetTableDef adds one Tab row, five Col rows and no Ref rows; both query builders read the Col
 * names from it on each call and list them, prefixed with tblDcTyp, in Col row order. Neither
 * builder appends a where clause, so the two methods return the same string whatever addAufGwWhere
 * is.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblDcTyp
    {
        public static List<string> eeListReferenceTables = new List<string>{ ""
                                                                       };

        #region sqlQuery
        public static string fktGetSqlQuery(
                Boolean addAufGwWhere = true
              , sqlQueryParameter param = null
              )
        {
            string sqlQueryStr = "";
            DataSet dt = fktGetTableDef();
            // '*' remains only when the dataset has no Col table; otherwise the distinct column
            // names replace it.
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
            // Yields 'Select tblDcTyp.ID_DcTyp, tblDcTyp.Typ, tblDcTyp.rowguid,
            // tblDcTyp.Sortierung, tblDcTyp.isContTyp' followed by ' from tblDcTyp '.
            sqlQueryStr = "Select tblDcTyp." + string.Join(", tblDcTyp.", eleList);
            if (sqlQueryStr != null)
                sqlQueryStr = sqlQueryStr + "";
            sqlQueryStr += " from tblDcTyp ";
            if (sqlQueryStr != null)
                sqlQueryStr = sqlQueryStr + "";

            return sqlQueryStr;
        }
        #endregion sqlQuery

        #region AlternateSqlQuery
        /// <summary>
        /// Repeats fktGetSqlQuery step for step, so a change to how the column list is built has to
        /// be made in both.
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
            sqlQueryStr = "Select tblDcTyp." + string.Join(", tblDcTyp.", eleList);
            if (sqlQueryStr != null)
                sqlQueryStr = sqlQueryStr + "";
            sqlQueryStr += " from tblDcTyp ";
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
            // Col rows copy ID_Tables from this row after it has been added.
            DataRow dr = dt.Tables["Tab"].NewRow();
            dr["TableName"] = "tblDcTyp";
            dt.Tables["Tab"].Rows.Add(dr);

            DataRow drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_DcTyp";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblDcTyp";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            // Only this Col row sets isPK, PKname, AutoIncStart and AutoInc; the other columns
            // leave them unset.
            drCol["AutoIncStart"] = 390000000;
            drCol["AutoInc"] = 1;
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Typ";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "False";
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "rowguid";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = dr["ID_Tables"];
            // Fixed-size types here (UNIQUEIDENTIFIER, TINYINT, BIT) get ColumnLength 0, while the
            // INT key carries 10 and Typ 50.
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            // DefaultValue holds SQL expression text, parentheses included; rowguid and isContTyp
            // are the only columns that set one.
            drCol["DefaultValue"] = "(newsequentialid())";
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Sortierung";
            drCol["ColumnType"] = "TINYINT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "True";
            dt.Tables["Col"].Rows.Add(drCol);

            drCol = dt.Tables["Col"].NewRow();
            drCol["ColumnName"] = "isContTyp";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = dr["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            drCol["DefaultValue"] = "(0)";
            dt.Tables["Col"].Rows.Add(drCol);

            return dt;
        }
    }
}
