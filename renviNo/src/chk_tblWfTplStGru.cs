/*
 * Describes the table tblWfTplStGru as rows in a DataSet and turns that description into a SELECT
 * statement. fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row and one Col row per
 * column. Both query methods call it afresh on every call and read only the ColumnName values from
 * Col, so the order of the Col rows sets the order of the select list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;



namespace renviNo
{
    public static class chk_tblWfTplStGru
    {

        /// <summary>
        /// Collects the Col names in row order and skips any name already taken. When the DataSet
        /// has no Col table it falls back to "*". Example: the three Col rows give "Select
        /// tblWfTplStGru.ID_WtSGr, tblWfTplStGru.Schritt, tblWfTplStGru.Beschreibung from
        /// tblWfTplStGru ", ending in a space.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string tmp = "";
            DataSet dsxml = fktGetTableDef();

            List<string> listCols = new List<string>() { "*" };
            if (dsxml.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                for (int i = 0; i < dsxml.Tables["Col"].Rows.Count; i++)
                {
                    string currCol = dsxml.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listCols.Contains(currCol))
                        listCols.Add(currCol);
                }
            }

            // Names go in unquoted, each behind the table prefix; the "*" fallback becomes
            // tblWfTplStGru.*.
            tmp = "Select tblWfTplStGru." + string.Join(", tblWfTplStGru.", listCols); ;
            tmp = tmp ?? "";
            tmp = tmp + " from tblWfTplStGru ";
            tmp = tmp ?? "";
            return tmp;
        }

        /// <summary>
        /// Returns the same text as fktGetSqlQuery for this table.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string tmp = "";
            DataSet dsxml = fktGetTableDef();

            List<string> listCols = new List<string>() { "*" };
            if (dsxml.Tables.Contains("Col"))
            {
                listCols = new List<string>();
                for (int i = 0; i < dsxml.Tables["Col"].Rows.Count; i++)
                {
                    string currCol = dsxml.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listCols.Contains(currCol))
                        listCols.Add(currCol);
                }
            }

            tmp = "Select tblWfTplStGru." + string.Join(", tblWfTplStGru.", listCols); ;
            tmp = tmp ?? "";
            tmp = tmp + " from tblWfTplStGru ";
            tmp = tmp ?? "";
            return tmp;
        }

        /// <summary>
        /// Ermittelt die Definition der Tabelle </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsEmptyStructur = new zClassDsEmptyTableDef();
            DataRow dr1;

            // The single Tab row names the table; each Col row below copies its ID_Tables value
            // into Tables_ID to tie the column to it.
            dr1 = dsEmptyStructur.Tables["Tab"].NewRow();
            dr1["TableName"] = "tblWfTplStGru";
            dsEmptyStructur.Tables["Tab"].Rows.Add(dr1);

            DataRow dr;
            // Primary key PK_tblWfTplStGru, not nullable, with AutoIncStart 54000000 and AutoInc
            // 1. The flags are stored as the strings "True" and "False", not as booleans.
            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_WtSGr";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblWfTplStGru";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dr["AutoIncStart"] = 54000000;
            dr["AutoInc"] = 1;
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "Schritt";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "Beschreibung";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 500;
            dr["isNullable"] = "True";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);





            return dsEmptyStructur;
        }

        /// <summary>
        /// Public, static and writable, so all callers share one list. This table gets no Ref rows,
        /// yet the list is not empty: it holds a single entry.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "" };
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;



    }
}
