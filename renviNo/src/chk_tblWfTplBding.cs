/*
 * Builds select statements and an in-memory schema description for tblWfTplBding. fktGetTableDef
 * returns a new DataSet with one Tab row and ten Col rows but no Ref rows. Both query methods call
 * it each time and turn the Col names, in row order, into 'Select tblWfTplBding.<col>, ... from
 * tblWfTplBding ', so the two always return identical text with no WHERE or ORDER BY.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace renviNo
{
    public static class chk_tblWfTplBding
    {
        /// <summary>
        /// Holds one entry, an empty string, so its Count is 1, although fktGetTableDef adds no Ref
        /// rows. Code looping over the list receives that one value.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /*AUTO-GENERATED-CODE-BEGIN {C5472730-C95F-41E0-859D-1361DEFC4357} */
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //    Select tblWfTplBding.ID_WtBdi, tblWfTplBding.Bezeichnung, tblWfTplBding.Startbedingung, tblWfTplBding.Display, tblWfTplBding.Intervall, tblWfTplBding.KenZi_ID, tblWfTplBding.PrCyribex_ID, tblWfTplBding.IppAktionDokEndbed, tblWfTplBding.IppAktionStatusEndbed, tblWfTplBding.Aktion 
            //    from tblWfTplBding

            string strSql = "";
            // A new definition per call keeps the select list in step with the Col rows below.
            DataSet myDef = fktGetTableDef();
            List<String> ListSpaltenCrud = new List<string> { "*" };
            if (myDef.Tables.Contains("Col"))
            {
                // Collects ColumnName in row order. The Contains check drops a later repeat, so
                // rows A, B, A yield A, B.
                ListSpaltenCrud = new List<string>();
                for (int myIdx = 0; myIdx < myDef.Tables["Col"].Rows.Count; myIdx++)
                {
                    string myItem = myDef.Tables["Col"].Rows[myIdx]["ColumnName"].ToString();
                    if (!ListSpaltenCrud.Contains(myItem)) ListSpaltenCrud.Add(myItem);
                };
            };

            // With the ten Col rows this gives 'Select tblWfTplBding.ID_WtBdi,
            // tblWfTplBding.Bezeichnung, ...' ending in tblWfTplBding.Aktion, matching the
            // commented select above.
            strSql = "Select tblWfTplBding." + String.Join(", tblWfTplBding.", ListSpaltenCrud);
            strSql = (strSql ?? "");
            // The FROM clause is appended with surrounding spaces, so the text ends in a space.
            strSql += " from tblWfTplBding ";
            strSql = (strSql ?? "");
            return strSql;
        }

        /*AUTO-GENERATED-CODE-END {C5472730-C95F-41E0-859D-1361DEFC4357} */

        /*AUTO-GENERATED-CODE-BEGIN {53B1C8CF-182E-4963-844E-7785E06AD5BF} */
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            //Select tblWfTplBding.ID_WtBdi, tblWfTplBding.Bezeichnung, tblWfTplBding.Startbedingung, tblWfTplBding.Display, tblWfTplBding.Intervall, tblWfTplBding.KenZi_ID, tblWfTplBding.PrCyribex_ID, tblWfTplBding.IppAktionDokEndbed, tblWfTplBding.IppAktionStatusEndbed, tblWfTplBding.Aktion 
            //from tblWfTplBding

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

            // Produces the same statement as fktGetSqlQuery; addAufGwWhere and param do not affect
            // it.
            strChkSql = "Select tblWfTplBding." + String.Join(", tblWfTplBding.", ListSpaltenCrud);
            strChkSql = (strChkSql ?? "");
            strChkSql += " from tblWfTplBding ";
            strChkSql = (strChkSql ?? "");
            return strChkSql;
        }

        /*AUTO-GENERATED-CODE-END {53B1C8CF-182E-4963-844E-7785E06AD5BF} */

        /*AUTO-GENERATED-CODE-BEGIN {C4DBF2B8-0C20-456F-93C3-54D2C9F3C6B9} */
        /// <summary>
        /// Definition of Table 
        /// <para>for table "tblWfTplBding"</para>
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // New DataSet per call. The Tab and Col tables are looked up by name and have to exist
            // in zClassDsEmptyTableDef.
            DataSet TabDef = new zClassDsEmptyTableDef();
            //#define Tab
            DataRow myTabRoot = TabDef.Tables["Tab"].NewRow();
            // The Tab row is added before any Col row reads its ID_Tables.
            myTabRoot["TableName"] = "tblWfTplBding";
            TabDef.Tables["Tab"].Rows.Add(myTabRoot);

            //#define Col
            DataRow myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "ID_WtBdi";
            // ID_WtBdi is the only key column and the only one with AutoIncStart and AutoInc,
            // stored as given.
            myColRoot["isPK"] = "True";
            myColRoot["PKname"] = "PK_tblWfTplBding";
            myColRoot["ColumnType"] = "INT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 10;
            myColRoot["isNullable"] = "False";
            myColRoot["AutoIncStart"] = 53000000;
            myColRoot["AutoInc"] = 1;
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "Bezeichnung";
            myColRoot["ColumnType"] = "VARCHAR";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            // Bezeichnung is the only required column besides the key, with size 100.
            myColRoot["ColumnLength"] = 100;
            myColRoot["isNullable"] = "False";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "Startbedingung";
            myColRoot["ColumnType"] = "VARCHAR";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            // Startbedingung, Display, IppAktionDokEndbed, IppAktionStatusEndbed and Aktion are
            // VARCHAR with ColumnLength 0, while Bezeichnung has 100 and KenZi_ID has 10. Code
            // reading ColumnLength for VARCHAR columns has to handle 0.
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "True";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "Display";
            myColRoot["ColumnType"] = "VARCHAR";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "True";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "Intervall";
            // Intervall is a nullable SMALLINT with ColumnLength 0, like the other non-INT numeric
            // and text columns here.
            myColRoot["ColumnType"] = "SMALLINT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "True";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            // KenZi_ID is a VARCHAR of size 10, not an INT. Neither it nor PrCyribex_ID has a Ref
            // row.
            myColRoot["ColumnName"] = "KenZi_ID";
            myColRoot["ColumnType"] = "VARCHAR";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 10;
            myColRoot["isNullable"] = "True";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "PrCyribex_ID";
            myColRoot["ColumnType"] = "INT";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 10;
            myColRoot["isNullable"] = "True";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "IppAktionDokEndbed";
            myColRoot["ColumnType"] = "VARCHAR";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "True";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "IppAktionStatusEndbed";
            myColRoot["ColumnType"] = "VARCHAR";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "True";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            myColRoot = TabDef.Tables["Col"].NewRow();
            myColRoot["ColumnName"] = "Aktion";
            myColRoot["ColumnType"] = "VARCHAR";
            myColRoot["Tables_ID"] = myTabRoot["ID_Tables"];
            myColRoot["ColumnLength"] = 0;
            myColRoot["isNullable"] = "True";
            TabDef.Tables["Col"].Rows.Add(myColRoot);
            // Returns without adding any Ref row, so the Ref table of this definition stays empty.
            return TabDef;
        }
        /*AUTO-GENERATED-CODE-END {C4DBF2B8-0C20-456F-93C3-54D2C9F3C6B9} */
    }
}
