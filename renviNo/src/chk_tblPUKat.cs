/*
 * Describes the tblPUKat table and builds the SELECT text that reads its rows. fktGetTableDef
 * creates a new zClassDsEmptyTableDef on each call and adds one Tab row, five Col rows and two Ref
 * rows. The query builders read those Col rows back and qualify each column name with tblPUKat. By
 * default they also filter on AufGw_ID. No join is made, so the result holds only the table's own
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblPUKat
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true,
           sqlQueryParameter param = null)
        {
            string msMyReturn = "";
            System.Data.DataSet ds_local = fktGetTableDef();
            // Ohne Tabellendefinition soll ein Select * zurückgegeben werden.
            List<string> ls_columns = new List<string>() { "*" };
            // The Col table here always comes from fktGetTableDef, so the * fallback applies only
            // if that table is missing. A repeated name is added once.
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

            // The columns follow Col row order. That gives "Select tblPUKat.ID_PUKat,
            // tblPUKat.AufGw_ID, tblPUKat.ProTy_ID, tblPUKat.Bezeichnung, tblPUKat.Kuerzel".
            msMyReturn = "Select tblPUKat." + string.Join(", tblPUKat.", ls_columns);
            msMyReturn += " from tblPUKat ";

            // AufGw_ID can stay unqualified because tblPUKat is the only table in the FROM clause.
            // The text ends right after the placeholder, so anything appended later must start
            // with a space. The caller binds the parameter named by eeAufGwPlaceholder.
            if (addAufGwWhere)
                msMyReturn += " where AufGw_ID = " + eeAufGwPlaceholder;
            return msMyReturn;

        }
        
        /// <summary>
        /// Produces the same text as fktGetSqlQuery, and param is ignored.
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
            msMyReturn = "Select tblPUKat." + string.Join(", tblPUKat.", ls_columns);
            msMyReturn += " from tblPUKat ";


            if (addAufGwWhere)
                msMyReturn += " where AufGw_ID = " + eeAufGwPlaceholder;
            return msMyReturn;

        }


        public static DataSet fktGetTableDef()
        {
            // Only rows are added to the empty Tab, Col and Ref tables, so each caller gets a
            // separate DataSet it may change freely.
            DataSet dsMytDef = new zClassDsEmptyTableDef();

            // tblPUKat
            DataRow drMyTabDef = dsMytDef.Tables["Tab"].NewRow();
            drMyTabDef["TableName"] = "tblPUKat";
            dsMytDef.Tables["Tab"].Rows.Add(drMyTabDef);
            // tblPUKat.ID_PUKat
            DataRow drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "ID_PUKat";
            drMyColDef["isPK"] = "TRUE";
            drMyColDef["PKname"] = "PK_tblPUKat";
            drMyColDef["ColumnType"] = "INT";
            // Tables_ID is copied from the Tab row after that row was added, so every Col and Ref
            // row points at the same table entry.
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            drMyColDef["isNullable"] = "FALSE";
            // The primary key is an identity that starts at 1 and steps by 1.
            drMyColDef["AutoIncStart"] = 1;
            drMyColDef["AutoInc"] = 1;
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);
            // tblPUKat.AufGw_ID
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "AufGw_ID";
            drMyColDef["ColumnType"] = "INT";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            drMyColDef["isNullable"] = "FALSE";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);
            // tblPUKat.ProTy_ID
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "ProTy_ID";
            drMyColDef["ColumnType"] = "INT";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            drMyColDef["isNullable"] = "FALSE";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);

            // tblPUKat.Bezeichnung
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            // Bezeichnung is a non-null VARCHAR of length 100, while Kuerzel below is limited to
            // 10.
            drMyColDef["ColumnName"] = "Bezeichnung";
            drMyColDef["ColumnType"] = "VARCHAR";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 100;
            drMyColDef["isNullable"] = "FALSE";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);

            // tblPUKat.Kuerzel
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "Kuerzel";
            drMyColDef["ColumnType"] = "VARCHAR";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            drMyColDef["isNullable"] = "FALSE";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);
            //Foreign-Keys
            DataRow drMyRefDef = dsMytDef.Tables["Ref"].NewRow();
            drMyRefDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyRefDef["ConstraintName"] = "FK_tblPUKat_tblAuftrGwerk";
            drMyRefDef["ColumnName"] = "AufGw_ID";
            drMyRefDef["RefTableName"] = "tblAuftrGwerk";
            drMyRefDef["RefColumnName"] = "ID_AufGw";
            dsMytDef.Tables["Ref"].Rows.Add(drMyRefDef);

            drMyRefDef = dsMytDef.Tables["Ref"].NewRow();
            drMyRefDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyRefDef["ConstraintName"] = "FK_tblPUKat_tblProTy";
            drMyRefDef["ColumnName"] = "ProTy_ID";
            drMyRefDef["RefTableName"] = "tblProTy";
            drMyRefDef["RefColumnName"] = "ID_ProTy";
            dsMytDef.Tables["Ref"].Rows.Add(drMyRefDef);
            return dsMytDef;
        }

        /// <summary>
        /// These are the names of the tables tblPUKat references, exposed for callers as a plain
        /// list.
        /// </summary>
        public static List<string> eeListReferenceTables
            = new List<string>() {"tblAuftrGwerk","tblProTy" };

        /// <summary>
        /// This parameter name is inserted into the WHERE text, and a bound parameter with this
        /// name must supply the value.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
