/*
 * Builds select statements and an in-memory schema description for tblWfTplMsges. fktGetTableDef
 * returns a new DataSet with one Tab row, four Col rows and two Ref rows, to tblWfTplStFol and
 * tblWrkFlMsKat. Both query methods call it and join the Col names, in row order, into the same
 * 'Select ... from tblWfTplMsges ' text, with no WHERE or ORDER BY.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblWfTplMsges
    {
        /// <summary>
        /// Same tables, in the same order, as the RefTableName values of the two Ref rows. It is
        /// not derived from them, so both places need editing when a foreign key changes.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblWfTplStFol", "tblWrkFlMsKat" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /*AUTO-GENERATED-CODE-BEGIN {2693F761-1533-4F61-9F0E-3BF6613BBCD6} */
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //    Select tblWfTplMsges.ID_WtMsg, tblWfTplMsges.WtSFo_ID, tblWfTplMsges.WMsKa_ID, tblWfTplMsges.Text 
            //    from tblWfTplMsges

            string strSql = "";
            // The definition is rebuilt each call, so the select list tracks the Col rows below.
            DataSet myDef = fktGetTableDef();
            List<String> ListSpaltenCrud = new List<string> { "*" };
            if (myDef.Tables.Contains("Col"))
            {
                // Names are kept in row order, and duplicates after the first are skipped.
                ListSpaltenCrud = new List<string>();
                for (int myIdx = 0; myIdx < myDef.Tables["Col"].Rows.Count; myIdx++)
                {
                    string myItem = myDef.Tables["Col"].Rows[myIdx]["ColumnName"].ToString();
                    if (!ListSpaltenCrud.Contains(myItem)) ListSpaltenCrud.Add(myItem);
                };
            };

            // The four Col rows give 'Select tblWfTplMsges.ID_WtMsg, tblWfTplMsges.WtSFo_ID,
            // tblWfTplMsges.WMsKa_ID, tblWfTplMsges.Text'.
            strSql = "Select tblWfTplMsges." + String.Join(", tblWfTplMsges.", ListSpaltenCrud);
            strSql = (strSql ?? "");
            strSql += " from tblWfTplMsges ";
            strSql = (strSql ?? "");
            return strSql;
        }

        /*AUTO-GENERATED-CODE-END {2693F761-1533-4F61-9F0E-3BF6613BBCD6} */

        /*AUTO-GENERATED-CODE-BEGIN {B5735187-DE53-4928-99E3-95931F5379B5} */
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //Select tblWfTplMsges.ID_WtMsg, tblWfTplMsges.WtSFo_ID, tblWfTplMsges.WMsKa_ID, tblWfTplMsges.Text 
            //from tblWfTplMsges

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

            // Identical to the fktGetSqlQuery result; the parameters have no effect on it.
            strChkSql = "Select tblWfTplMsges." + String.Join(", tblWfTplMsges.", ListSpaltenCrud);
            strChkSql = (strChkSql ?? "");
            strChkSql += " from tblWfTplMsges ";
            strChkSql = (strChkSql ?? "");
            return strChkSql;
        }

        /*AUTO-GENERATED-CODE-END {B5735187-DE53-4928-99E3-95931F5379B5} */

        /*AUTO-GENERATED-CODE-BEGIN {BEF83E0E-A260-475A-9291-735AA8ABB839} */
        /// <summary>
        /// Definition of Table 
        /// <para>for table "tblWfTplMsges"</para>
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // New DataSet per call. Tab, Col and Ref are looked up by name and must exist in
            // zClassDsEmptyTableDef.
            DataSet TabDef = new zClassDsEmptyTableDef();
            //#define Tab
            DataRow myTabRoot = TabDef.Tables["Tab"].NewRow();
            myTabRoot["TableName"] = "tblWfTplMsges";
            TabDef.Tables["Tab"].Rows.Add(myTabRoot);

            //#define Col
            DataRow myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "ID_WtMsg";
            // ID_WtMsg is the only key column, and the only one with AutoIncStart and AutoInc,
            // stored as given.
            myColRoot["isPK"] = "True";
            myColRoot["PKname"] = "PK_tblWfTplMsges";
            myColRoot["ColumnType"] = "INT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 10;
            myColRoot["isNullable"] = "False";
            myColRoot["AutoIncStart"] = 58000000;
            myColRoot["AutoInc"] = 1;
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            // WtSFo_ID and WMsKa_ID are both non-nullable INT columns, and each is backed by a Ref
            // row below.
            myColRoot["ColumnName"] = "WtSFo_ID";
            myColRoot["ColumnType"] = "INT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 10;
            myColRoot["isNullable"] = "False";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "WMsKa_ID";
            myColRoot["ColumnType"] = "INT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 10;
            myColRoot["isNullable"] = "False";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "Text";
            myColRoot["ColumnType"] = "VARCHAR";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            // Text is required, with size 2000, the largest size in these definitions.
            myColRoot["ColumnLength"] = 2000;
            myColRoot["isNullable"] = "False";
            TabDef.Tables["Col"].Rows.Add(myColRoot);

            //#define Ref
            DataRow myRefRoot = TabDef.Tables["Ref"].NewRow();
            // The two Ref rows map WtSFo_ID to tblWfTplStFol.ID_WtSFo and WMsKa_ID to
            // tblWrkFlMsKat.ID_WMsKa. Each copies the Tab row's ID_Tables, read after that row was
            // added.
            myRefRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myRefRoot["ConstraintName"] = "FK_tblWfTplMsges_tblWfTplStFol";
            myRefRoot["ColumnName"] = "WtSFo_ID";
            myRefRoot["RefTableName"] = "tblWfTplStFol";
            myRefRoot["RefColumnName"] = "ID_WtSFo";
            TabDef.Tables["Ref"].Rows.Add(myRefRoot);
            myRefRoot = TabDef.Tables["Ref"].NewRow();
            myRefRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myRefRoot["ConstraintName"] = "FK_tblWfTplMsges_tblWrkFlMsKat";
            myRefRoot["ColumnName"] = "WMsKa_ID";
            myRefRoot["RefTableName"] = "tblWrkFlMsKat";
            myRefRoot["RefColumnName"] = "ID_WMsKa";
            TabDef.Tables["Ref"].Rows.Add(myRefRoot);
            return TabDef;
        }
        /*AUTO-GENERATED-CODE-END {BEF83E0E-A260-475A-9291-735AA8ABB839} */
    }
}
