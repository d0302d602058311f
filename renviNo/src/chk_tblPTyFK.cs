/*
 * Describes the tblPTyFK table in memory and builds the SELECT text that reads its rows.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row, one Col row per column and
 * one Ref row per foreign key. Both query builders call it on every call and turn its Col rows
 * into a qualified column list. They then add the Bezeichnung of the joined tblProTy and tblFiKat
 * rows and, by default, a filter on AufGw_ID. The static ee fields hold that filter's parameter
 * name and the names of the tables this one points to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblPTyFK
    {
        /// <summary>
        /// With addAufGwWhere the query filters on AufGw_ID through eeAufGwPlaceholder; param has no
        /// effect here.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true,
           sqlQueryParameter param = null)
        {
            string msMyReturn = "";
            // A new definition DataSet is built on every call and nothing is cached, so a change
            // in fktGetTableDef shows up in the next query text.
            System.Data.DataSet ds_local = fktGetTableDef();
            // Ohne Tabellendefinition soll ein Select * zurückgegeben werden.
            List<string> ls_columns = new List<string>() { "*" };
            // The * fallback is replaced only when a Col table exists. A name that appears twice
            // among the Col rows is added once, so no column is selected twice.
            if (ds_local.Tables.Contains("Col"))
            {
                ls_columns = new List<string>();
                for (int i= 0; i < ds_local.Tables["Col"].Rows.Count; i++)
                {
                    string ls_ColumnName = ds_local.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!ls_columns.Contains(ls_ColumnName))
                        ls_columns.Add(ls_ColumnName);
                }
            }

            // The column names keep their Col row order. Here that gives "Select
            // tblPTyFK.ID_PTyFK, tblPTyFK.ProTy_ID, tblPTyFK.FiKat_ID, tblPTyFK.AufGw_ID".
            msMyReturn = "Select tblPTyFK." + string.Join(", tblPTyFK.", ls_columns);

            // Both lookup tables have a Bezeichnung column, so they are renamed Typ and Kategorie
            // to keep them apart in the result.
            msMyReturn += ", tblProTy.Bezeichnung as Typ, tblFiKat.Bezeichnung as Kategorie ";

            msMyReturn += " from tblPTyFK ";

            // Left outer joins keep every tblPTyFK row. Where no tblProTy or tblFiKat row matches,
            // Typ or Kategorie comes back NULL.
            msMyReturn += " left outer join tblProTy on ID_ProTy = ProTy_ID "
                 +" left outer join tblFiKat on ID_FiKat = FiKat_ID "
                  ;

            // Only the parameter name is inserted, not a value, so the caller must bind a
            // parameter with that name (by default @AufGwID) on the command. With addAufGwWhere
            // false, rows of all AufGw_ID values are returned.
            if (addAufGwWhere)
                msMyReturn += " where tblPTyFK.AufGw_ID = " + eeAufGwPlaceholder + " ";

            return msMyReturn;

        }
        
        /// <summary>
        /// Builds exactly the same text as fktGetSqlQuery, including the optional filter. param is
        /// not read here either.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true,
            sqlQueryParameter param = null)
        {
            string msMyReturn = "";
            System.Data.DataSet ds_local = fktGetTableDef();
            // Ohne Tabellendefinition soll ein Select * zurückgegeben werden.
            List<string> ls_columns = new List<string>() { "*" };
            if (ds_local.Tables.Contains("Col"))
            {
                ls_columns = new List<string>();
                for (int i = 0; i < ds_local.Tables["Col"].Rows.Count; i++)
                {
                    string ls_ColumnName = ds_local.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!ls_columns.Contains(ls_ColumnName))
                        ls_columns.Add(ls_ColumnName);
                }
            }
            msMyReturn = "Select tblPTyFK." + string.Join(", tblPTyFK.", ls_columns);

            msMyReturn += ", tblProTy.Bezeichnung as Typ, tblFiKat.Bezeichnung as Kategorie ";

            msMyReturn += " from tblPTyFK ";

            msMyReturn += " left outer join tblProTy on ID_ProTy = ProTy_ID "
                + " left outer join tblFiKat on ID_FiKat = FiKat_ID "
                ;

            if (addAufGwWhere)
                msMyReturn += " where tblPTyFK.AufGw_ID = " + eeAufGwPlaceholder + " ";


            return msMyReturn;

        }


        public static DataSet fktGetTableDef()
        {
            // The Tab, Col and Ref tables come from zClassDsEmptyTableDef. This method only adds
            // rows, so each call returns its own independent DataSet.
            DataSet dsMytDef = new zClassDsEmptyTableDef();

            // tblPTyFK
            DataRow drMyTabDef = dsMytDef.Tables["Tab"].NewRow();
            drMyTabDef["TableName"] = "tblPTyFK";
            dsMytDef.Tables["Tab"].Rows.Add(drMyTabDef);
            // tblPTyFK.ID_PTyFK
            DataRow drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "ID_PTyFK";
            drMyColDef["isPK"] = "TRUE";
            drMyColDef["PKname"] = "PK_tblPTyFK";
            drMyColDef["ColumnType"] = "INT";
            // ID_Tables is read from the Tab row after that row was added. Every Col and Ref row
            // copies this same value into Tables_ID, which ties it to tblPTyFK.
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            drMyColDef["isNullable"] = "FALSE";
            // The primary key is defined as an identity that starts at 1 and steps by 1.
            drMyColDef["AutoIncStart"] = 1;
            drMyColDef["AutoInc"] = 1;
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);
            // tblPTyFK.ProTy_ID
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "ProTy_ID";
            drMyColDef["ColumnType"] = "INT";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            drMyColDef["isNullable"] = "FALSE";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);

            // tblPTyFK.FiKat_ID
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "FiKat_ID";
            drMyColDef["ColumnType"] = "INT";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            drMyColDef["isNullable"] = "FALSE";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);

            // tblPTyFK.AufGw_ID
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "AufGw_ID";
            drMyColDef["ColumnType"] = "INT";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            drMyColDef["isNullable"] = "FALSE";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);

            //Foreign-Keys
            DataRow drMyRefDef = dsMytDef.Tables["Ref"].NewRow();
            drMyRefDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyRefDef["ConstraintName"] = "FK_tblAuftrGwerk_tblPTyFK";
            drMyRefDef["ColumnName"] = "AufGw_ID";
            drMyRefDef["RefTableName"] = "tblAuftrGwerk";
            drMyRefDef["RefColumnName"] = "ID_AufGw";
            dsMytDef.Tables["Ref"].Rows.Add(drMyRefDef);

            drMyRefDef = dsMytDef.Tables["Ref"].NewRow();
            drMyRefDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyRefDef["ConstraintName"] = "FK_tblFiKat_tblPTyFK";
            drMyRefDef["ColumnName"] = "FiKat_ID";
            drMyRefDef["RefTableName"] = "tblFiKat";
            drMyRefDef["RefColumnName"] = "ID_FiKat";
            dsMytDef.Tables["Ref"].Rows.Add(drMyRefDef);

            drMyRefDef = dsMytDef.Tables["Ref"].NewRow();
            drMyRefDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyRefDef["ConstraintName"] = "FK_tblProTy_tblPTyFK";
            drMyRefDef["ColumnName"] = "ProTy_ID";
            drMyRefDef["RefTableName"] = "tblProTy";
            drMyRefDef["RefColumnName"] = "ID_ProTy";
            dsMytDef.Tables["Ref"].Rows.Add(drMyRefDef);

            return dsMytDef;
        }

        /// <summary>
        /// These are the tables that tblPTyFK references through its foreign keys, given as plain
        /// names for callers.
        /// </summary>
        public static List<string> eeListReferenceTables
            = new List<string>() {"tblAuftrGwerk","tblFiKat","tblProTy" };

        /// <summary>
        /// This name is spliced into the WHERE text. It is a public, writable static, so
        /// reassigning it changes every later query and the parameter name the caller must bind.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
