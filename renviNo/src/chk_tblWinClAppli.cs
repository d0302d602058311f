/*
 * Describes table tblWinClAppli as a DataSet with one Tab row and two Col rows, the identity key
 * ID_WcApp and the required AppName, and no Ref rows. Both query methods call fktGetTableDef,
 * gather the column names in insertion order without repeats and join them behind the table name,
 * giving the same two-column select. tblWinClAppliMTabs refers to this table through WcApp_ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;



namespace renviNo
{
    /// <summary>
    /// Static description of table tblWinClAppli: an identity key and a required application name.
    /// </summary>
    public static class chk_tblWinClAppli
    {

        /// <summary>
        /// Returns "Select tblWinClAppli.ID_WcApp, tblWinClAppli.AppName from tblWinClAppli ".
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string tmp = "";
            // The definition is rebuilt on each call, so the select always carries exactly the Col
            // rows defined in fktGetTableDef.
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

            // The separator adds the table prefix only between names, which is why the literal
            // before the join carries the prefix for ID_WcApp.
            tmp = "Select tblWinClAppli." + string.Join(", tblWinClAppli.", listCols); ;
            tmp = tmp ?? "";
            tmp = tmp + " from tblWinClAppli ";
            tmp = tmp ?? "";
            return tmp;
        }

        /// <summary>
        /// Same output as fktGetSqlQuery.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string tmp = "";
            // Reads the same definition, so it stays identical to fktGetSqlQuery as long as both
            // join with the same separator.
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

            tmp = "Select tblWinClAppli." + string.Join(", tblWinClAppli.", listCols); ;
            tmp = tmp ?? "";
            tmp = tmp + " from tblWinClAppli ";
            tmp = tmp ?? "";
            return tmp;
        }

        /// <summary>
        /// Ermittelt die Definition der Tabelle </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsEmptyStructur = new zClassDsEmptyTableDef();
            DataRow dr1;

            // The Tab row is added first; its ID_Tables is copied into both Col rows as Tables_ID.
            dr1 = dsEmptyStructur.Tables["Tab"].NewRow();
            dr1["TableName"] = "tblWinClAppli";
            dsEmptyStructur.Tables["Tab"].Rows.Add(dr1);

            DataRow dr;
            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "ID_WcApp";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblWinClAppli";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            // Identity start 331000000, which stays below the INT maximum of 2147483647.
            dr["AutoIncStart"] = 331000000;
            // With AutoInc 1 as the step from this start, keys run 331000000, 331000001 and on,
            // leaving room for 1816483647 more values before the INT maximum.
            dr["AutoInc"] = 1;
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "AppName";
            dr["ColumnType"] = "VARCHAR";
            dr["Tables_ID"] = dr1["ID_Tables"];
            // AppName is required and at most 100 characters.
            dr["ColumnLength"] = 100;
            dr["isNullable"] = "False";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);





            // No Ref rows are added, which matches the lone empty string in eeListReferenceTables.
            return dsEmptyStructur;
        }

        /// <summary>
        /// No references; this list holds a single empty string.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "" };
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;



    }
}
