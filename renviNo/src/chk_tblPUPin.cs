/*
 * Describes the tblPUPin table and builds the SELECT text for its rows. Only rows whose chain of
 * tblProUp, tblProHp and tblProto rows exists are returned. fktGetTableDef returns a fresh
 * definition with one Tab row, four Col rows and three Ref rows. The query builders list those Col
 * names as qualified columns and, by default, filter on the AufGw_ID of the related tblProto row.
 * Only tblPUPin's own columns are selected; the joined tables serve to restrict and filter the
 * rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblPUPin
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true,
           sqlQueryParameter param = null)
        {
            string msMyReturn = "";
            System.Data.DataSet ds_local = fktGetTableDef();
            // Ohne Tabellendefinition soll ein Select * zurückgegeben werden.
            List<string> ls_columns = new List<string>() { "*" };
            // The * fallback applies only when no Col table exists. A name that appears twice in
            // the Col rows is added once.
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
            // In Col row order this gives "Select tblPUPin.ID_PUPin, tblPUPin.ProUp_ID,
            // tblPUPin.PUpPr_ID, tblPUPin.Perso_ID".
            msMyReturn = "Select tblPUPin." + string.Join(", tblPUPin.", ls_columns);


            msMyReturn += " from tblPUPin ";
            // Plain joins are inner joins. A tblPUPin row is left out when its ProUp_ID, or a key
            // further along the chain, finds no match, and this holds even with addAufGwWhere
            // false. ProHp_ID and Proto_ID come from tables joined earlier, so the joins must keep
            // this order.
            msMyReturn += " join tblProUp on ID_ProUp = ProUp_ID "
                +" join tblProHp on ID_ProHp = ProHp_ID "
                 +" join tblProto on ID_Proto = Proto_ID "
                  ;

            // The value for the filter is not in the text. The caller binds it under the name held
            // in eeAufGwPlaceholder, by default @AufGwID.
            if (addAufGwWhere)
                msMyReturn += " where tblProto.AufGw_ID = " + eeAufGwPlaceholder;
            return msMyReturn;

        }
        
        /// <summary>
        /// Gives the same text as fktGetSqlQuery, and param is not used.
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
            msMyReturn = "Select tblPUPin." + string.Join(", tblPUPin.", ls_columns);


            msMyReturn += " from tblPUPin ";
            msMyReturn += " join tblProUp on ID_ProUp = ProUp_ID "
                + " join tblProHp on ID_ProHp = ProHp_ID "
                 + " join tblProto on ID_Proto = Proto_ID "
                  ;

            if (addAufGwWhere)
                msMyReturn += " where tblProto.AufGw_ID = " + eeAufGwPlaceholder;
            return msMyReturn;

        }


        public static DataSet fktGetTableDef()
        {
            // Rows are added to the empty tables of a new zClassDsEmptyTableDef, so each call
            // returns an independent definition.
            DataSet dsMytDef = new zClassDsEmptyTableDef();

            // tblPUPin
            DataRow drMyTabDef = dsMytDef.Tables["Tab"].NewRow();
            drMyTabDef["TableName"] = "tblPUPin";
            dsMytDef.Tables["Tab"].Rows.Add(drMyTabDef);
            // tblPUPin.ID_PUPin
            DataRow drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "ID_PUPin";
            drMyColDef["isPK"] = "True";
            drMyColDef["PKname"] = "PK_tblPUPin";
            drMyColDef["ColumnType"] = "INT";
            // Tables_ID takes the ID_Tables value of the Tab row added above, tying every Col and
            // Ref row to tblPUPin.
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            drMyColDef["isNullable"] = "False";
            // The primary key is an identity that starts at 1 and steps by 1.
            drMyColDef["AutoIncStart"] = 1;
            drMyColDef["AutoInc"] = 1;
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);
            // tblPUPin.ProUp_ID
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "ProUp_ID";
            drMyColDef["ColumnType"] = "INT";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            drMyColDef["isNullable"] = "False";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);

            // tblPUPin.PUpPr_ID
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            // PUpPr_ID may be NULL. The query does not join tblPUpPr, so NULL values there never
            // remove rows.
            drMyColDef["ColumnName"] = "PUpPr_ID";
            drMyColDef["ColumnType"] = "INT";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            drMyColDef["isNullable"] = "True";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);

            // tblPUPin.Perso_ID
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "Perso_ID";
            drMyColDef["ColumnType"] = "INT";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            drMyColDef["isNullable"] = "False";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);

            //Foreign-Keys
            DataRow drMyRefDef = dsMytDef.Tables["Ref"].NewRow();
            drMyRefDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyRefDef["ConstraintName"] = "FK_tblPUPin_tblProUp";
            drMyRefDef["ColumnName"] = "ProUp_ID";
            drMyRefDef["RefTableName"] = "tblProUp";
            drMyRefDef["RefColumnName"] = "ID_ProUp";
            dsMytDef.Tables["Ref"].Rows.Add(drMyRefDef);

            drMyRefDef = dsMytDef.Tables["Ref"].NewRow();
            drMyRefDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyRefDef["ConstraintName"] = "FK_tblPUPin_tblPerso";
            drMyRefDef["ColumnName"] = "Perso_ID";
            drMyRefDef["RefTableName"] = "tblPerso";
            drMyRefDef["RefColumnName"] = "ID_Perso";
            dsMytDef.Tables["Ref"].Rows.Add(drMyRefDef);

            drMyRefDef = dsMytDef.Tables["Ref"].NewRow();
            drMyRefDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyRefDef["ConstraintName"] = "FK_tblPUPin_tblPUpPr";
            drMyRefDef["ColumnName"] = "PUpPr_ID";
            drMyRefDef["RefTableName"] = "tblPUpPr";
            drMyRefDef["RefColumnName"] = "ID_PUpPr";
            dsMytDef.Tables["Ref"].Rows.Add(drMyRefDef);
            return dsMytDef;
        }

        /// <summary>
        /// These are the tables that tblPUPin references, given as names for callers.
        /// </summary>
        public static List<string> eeListReferenceTables
            = new List<string>() {"tblProUp","tblPUpPr","tblPerso" };
        /// <summary>
        /// A readable label for the table, set here instead of left null.
        /// </summary>
        public static string eeTableNameUserDescription = "Von Personen angepinnte Protokollunterpunkte";
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeColumnDefinition = null;
    }
}
