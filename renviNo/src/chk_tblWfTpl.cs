/*
 * Builds select statements and an in-memory schema description for tblWfTpl. fktGetTableDef
 * creates a new DataSet with one Tab row, four Col rows and one Ref row to tblWfTplBding. Both
 * query methods rebuild that DataSet on each call and list the Col names in row order. They
 * produce the same text, 'Select tblWfTpl.ID_WfTpl, ... from tblWfTpl ', with no WHERE or ORDER
 * BY.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblWfTpl
    {
        /// <summary>
        /// Matches the RefTableName of the single Ref row in fktGetTableDef. It is a separate
        /// literal, so the two must be edited together.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblWfTplBding" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /*AUTO-GENERATED-CODE-BEGIN {200E2987-7519-4378-9A92-664739EFC676} */
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //    Select tblWfTpl.ID_WfTpl, tblWfTpl.Bezeichnung, tblWfTpl.Beschreibung, tblWfTpl.WtBdi_ID 
            //    from tblWfTpl

            string strSql = "";
            // A fresh definition is built per call, so the select list follows whatever Col rows
            // fktGetTableDef currently adds.
            DataSet myDef = fktGetTableDef();
            List<String> ListSpaltenCrud = new List<string> { "*" };
            if (myDef.Tables.Contains("Col"))
            {
                // Names are gathered in row order, and a repeated name is kept only at its first
                // position.
                ListSpaltenCrud = new List<string>();
                for (int myIdx = 0; myIdx < myDef.Tables["Col"].Rows.Count; myIdx++)
                {
                    string myItem = myDef.Tables["Col"].Rows[myIdx]["ColumnName"].ToString();
                    if (!ListSpaltenCrud.Contains(myItem)) ListSpaltenCrud.Add(myItem);
                };
            };

            // The four Col rows give 'Select tblWfTpl.ID_WfTpl, tblWfTpl.Bezeichnung,
            // tblWfTpl.Beschreibung, tblWfTpl.WtBdi_ID'. Without a Col table the fallback gives
            // 'Select tblWfTpl.*'.
            strSql = "Select tblWfTpl." + String.Join(", tblWfTpl.", ListSpaltenCrud);
            strSql = (strSql ?? "") + " from tblWfTpl ";
            strSql = (strSql ?? "");
            return strSql;
        }

        /*AUTO-GENERATED-CODE-END {200E2987-7519-4378-9A92-664739EFC676} */

        /*AUTO-GENERATED-CODE-BEGIN {59841B4E-8FA0-4EA6-8157-0497809D4C01} */
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //Select tblWfTpl.ID_WfTpl, tblWfTpl.Bezeichnung, tblWfTpl.Beschreibung, tblWfTpl.WtBdi_ID 
            //from tblWfTpl

            string strChkSql = "";
            DataSet myDef = fktGetTableDef();
            List<String> ListSpaltenCrud = new List<string> { "*" };
            if (myDef.Tables.Contains("Col"))
            {
                ListSpaltenCrud = new List<string>();
                for (int myIdx = 0; myIdx < myDef.Tables["Col"].Rows.Count; myIdx++)
                {
                    string myItem = myDef.Tables["Col"].Rows[myIdx]["ColumnName"].ToString();
                    if (!ListSpaltenCrud.Contains(myItem)) ListSpaltenCrud.Add(myItem);
                };
            };

            // The result is the same text fktGetSqlQuery returns; the arguments do not alter it.
            strChkSql = "Select tblWfTpl." + String.Join(", tblWfTpl.", ListSpaltenCrud);
            strChkSql = (strChkSql ?? "")
                       + " from tblWfTpl ";
            strChkSql = (strChkSql ?? "");
            return strChkSql;
        }

        /*AUTO-GENERATED-CODE-END {59841B4E-8FA0-4EA6-8157-0497809D4C01} */

        /*AUTO-GENERATED-CODE-BEGIN {D46956D5-DE90-4E4B-80B8-305149F305E6} */
        /// <summary>
        /// Definition of Table 
        /// <para>for table "tblWfTpl"</para>
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // New DataSet per call. The named Tab, Col and Ref tables must exist in
            // zClassDsEmptyTableDef before rows can be added.
            DataSet TabDef = new zClassDsEmptyTableDef();
            //#define Tab
            DataRow myTabRoot = TabDef.Tables["Tab"].NewRow();
            myTabRoot["TableName"] = "tblWfTpl";
            TabDef.Tables["Tab"].Rows.Add(myTabRoot);

            //#define Col
            DataRow myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "ID_WfTpl";
            // The only key column. AutoIncStart and AutoInc below are stored as given and set on
            // no other column.
            myColRoot["isPK"] = "True";
            myColRoot["PKname"] = "PK_tblWfTpl";
            myColRoot["ColumnType"] = "INT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 10;
            myColRoot["isNullable"] = "False";
            myColRoot["AutoIncStart"] = 52000000;
            myColRoot["AutoInc"] = 1;
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "Bezeichnung";
            myColRoot["ColumnType"] = "VARCHAR";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 50;
            // Bezeichnung is required with size 50; Beschreibung is optional with size 500.
            myColRoot["isNullable"] = "False";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "Beschreibung";
            myColRoot["ColumnType"] = "VARCHAR";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 500;
            myColRoot["isNullable"] = "True";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "WtBdi_ID";
            myColRoot["ColumnType"] = "INT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 10;
            // WtBdi_ID is nullable, so a row may lack a tblWfTplBding link. It is the column of
            // the Ref row below.
            myColRoot["isNullable"] = "True";
            TabDef.Tables["Col"].Rows.Add(myColRoot);

            //#define Ref
            DataRow myRefRoot = TabDef.Tables["Ref"].NewRow();
            // The Ref row reads the Tab row's ID_Tables after that row was added, like the Col
            // rows.
            myRefRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myRefRoot["ConstraintName"] = "FK_tblWfTpl_tblWfTplBding";
            myRefRoot["ColumnName"] = "WtBdi_ID";
            myRefRoot["RefTableName"] = "tblWfTplBding";
            myRefRoot["RefColumnName"] = "ID_WtBdi";
            TabDef.Tables["Ref"].Rows.Add(myRefRoot);
            return TabDef;
        }
        /*AUTO-GENERATED-CODE-END {D46956D5-DE90-4E4B-80B8-305149F305E6} */
    }
}
