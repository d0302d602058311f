/*
 * Describes the link table tblWinClAppliMTabs, keyed by the pair WcApp_ID and WcTab_ID, and turns
 * that description into SELECT statements in two quoting styles. fktGetTableDef fills a new
 * zClassDsEmptyTableDef with one Tab row, four Col rows and three Ref rows. The two query methods
 * each call it and read only the column names. fktGetSqlQuery wraps names in square brackets, as
 * SQL Server does, and fktGetAlternateSqlQuery uses backticks, as MySQL does. Either form lets the
 * column named Order, an SQL keyword, be selected.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Linq;
using System.Net.NetworkInformation;



namespace renviNo
{
    public static class chk_tblWinClAppliMTabs
    {

        /// <summary>
        /// Gathers distinct Col names in row order, or "*" when there is no Col table, and wraps
        /// each in brackets behind the table prefix.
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

            // Example result: "Select tblWinClAppliMTabs.[WcApp_ID],
            // tblWinClAppliMTabs.[WcTab_ID], tblWinClAppliMTabs.[Order],
            // tblWinClAppliMTabs.[Perso_ID]  from tblWinClAppliMTabs ". There are two spaces
            // before from, because both pieces add one.
            tmp = "Select tblWinClAppliMTabs.[" + string.Join("], tblWinClAppliMTabs.[", listCols) + "] "; ;
            tmp = tmp ?? "";
            tmp = tmp + " from tblWinClAppliMTabs ";
            tmp = tmp ?? "";
            return tmp;
        }

        /// <summary>
        /// Same column gathering as fktGetSqlQuery; only the quote character differs.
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

            // Backtick form, for example tblWinClAppliMTabs.`Order`, again with a double space
            // before from.
            tmp = "Select tblWinClAppliMTabs.`" + string.Join("`, tblWinClAppliMTabs.`", listCols) + "` "; ;
            tmp = tmp ?? "";
            tmp = tmp + " from tblWinClAppliMTabs ";
            tmp = tmp ?? "";
            return tmp;
        }

        /// <summary>
        /// Ermittelt die Definition der Tabelle </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsEmptyStructur = new zClassDsEmptyTableDef();
            DataRow dr1;

            dr1 = dsEmptyStructur.Tables["Tab"].NewRow();
            dr1["TableName"] = "tblWinClAppliMTabs";
            dsEmptyStructur.Tables["Tab"].Rows.Add(dr1);

            DataRow dr;
            // WcApp_ID and WcTab_ID both set isPK with the same PKname, so together they form one
            // composite primary key. Neither sets AutoIncStart or AutoInc, unlike the single keys
            // of the other two tables.
            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "WcApp_ID";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblWinClAppliMTabs";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "WcTab_ID";
            dr["isPK"] = "True";
            dr["PKname"] = "PK_tblWinClAppliMTabs";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "False";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            // DefaultValue holds the literal string "(NULL)"; this is the only column here that
            // sets a default.
            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "Order";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "True";
            dr["DefaultValue"] = "(NULL)";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);

            dr = dsEmptyStructur.Tables["Col"].NewRow();
            dr["ColumnName"] = "Perso_ID";
            dr["ColumnType"] = "INT";
            dr["Tables_ID"] = dr1["ID_Tables"];
            dr["ColumnLength"] = 10;
            dr["isNullable"] = "True";
            dsEmptyStructur.Tables["Col"].Rows.Add(dr);





            DataRow dr2;

            // Both key columns are also foreign keys, to tblWinClAppli and tblWinClMTabs, and
            // Perso_ID links to tblPerso.
            dr2 = dsEmptyStructur.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "FK_tblWinClAppliMTabs_tblWinClAppli";
            dr2["ColumnName"] = "WcApp_ID";
            dr2["RefTableName"] = "tblWinClAppli";
            dr2["RefColumnName"] = "ID_WcApp";
            dsEmptyStructur.Tables["Ref"].Rows.Add(dr2);

            dr2 = dsEmptyStructur.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "FK_tblWinClAppliMTabs_tblWinClMTabs";
            dr2["ColumnName"] = "WcTab_ID";
            dr2["RefTableName"] = "tblWinClMTabs";
            dr2["RefColumnName"] = "ID_WcTab";
            dsEmptyStructur.Tables["Ref"].Rows.Add(dr2);

            dr2 = dsEmptyStructur.Tables["Ref"].NewRow();
            dr2["Tables_ID"] = dr1["ID_Tables"];
            dr2["ConstraintName"] = "FK_tblWinClAppliMTabs_tblPerso";
            dr2["ColumnName"] = "Perso_ID";
            dr2["RefTableName"] = "tblPerso";
            dr2["RefColumnName"] = "ID_Perso";
            dsEmptyStructur.Tables["Ref"].Rows.Add(dr2);


            return dsEmptyStructur;
        }

        /// <summary>
        /// Lists the same three tables as the Ref rows, in the same order. It is kept by hand and
        /// not derived from them.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblWinClAppli", "tblWinClMTabs", "tblPerso" };
        public static string eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;



    }
}
