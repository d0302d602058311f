/*
 * Describes the tblPUPer table and builds the SELECT text that reads its rows together with the
 * firm and person they point to. fktGetTableDef returns a new definition with one Tab row, six Col
 * rows and three Ref rows. The query builders take the column names from it and add display
 * columns from tblFirma and tblPerso. They also join through tblProUp and tblProHp to tblProto, so
 * rows can be filtered by that table's AufGw_ID. eeTableNameUserDescription holds a readable
 * description of the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;

namespace renviNo
{
    public static class chk_tblPUPer
    {
        public static string fktGetSqlQuery(bool addAufGwWhere = true,
           sqlQueryParameter param = null)
        {
            string msMyReturn = "";
            System.Data.DataSet ds_local = fktGetTableDef();
            // Ohne Tabellendefinition soll ein Select * zurückgegeben werden.
            List<string> ls_columns = new List<string>() { "*" };
            // The * fallback is used only without a Col table. A name that is listed twice is
            // added only once.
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

            // Following Col row order, this yields "Select tblPUPer.ID_PUPer, tblPUPer.ProUp_ID,
            // tblPUPer.Firma_ID, tblPUPer.Perso_ID, tblPUPer.Beschreibung, tblPUPer.Datum".
            msMyReturn = "Select tblPUPer." + string.Join(", tblPUPer.", ls_columns);
            // Person is built as "Name, Vorname". Under SQL Server's default handling of NULL in +
            // concatenation, a missing tblPerso row or a NULL name part makes the whole Person
            // value NULL. A comma leads into FirmaKuerzel, and no comma follows PersoKürzel,
            // because the FROM clause comes next.
            msMyReturn += " ,tblFirma.Name as Firma,"
                 +"tblPerso.Name + ', ' + tblPerso.Vorname as Person "
                +" ,tblFirma.FirmaKuerzel ,"
                +"tblPerso.Kürzel as PersoKürzel"
                  ;
            msMyReturn += " from tblPUPer ";
            // ProHp_ID and Proto_ID are not tblPUPer columns, so they must come from tables joined
            // earlier in this chain. Moving a join ahead of the one that provides its key would
            // break the statement. tblProUp, tblProHp and tblProto add no selected columns; they
            // serve the filter.
            msMyReturn += " left outer join tblFirma on ID_Firma = Firma_ID "
                +" left outer join tblPerso on ID_Perso = Perso_ID "
                +" left outer join tblProUp on ID_ProUp = ProUp_ID "
                 +" left outer join tblProHp on ID_ProHp = ProHp_ID "
                 +" left outer join tblProto on ID_Proto = Proto_ID "
                  ;

            // The joins are left outer, but the filter tests tblProto. A row whose chain reaches
            // no tblProto row has a NULL AufGw_ID and is dropped while the filter is on. With
            // addAufGwWhere false, such rows stay in the result.
            if (addAufGwWhere)
                msMyReturn += " where tblProto.AufGw_ID = " + eeAufGwPlaceholder;
            return msMyReturn;

        }
        
        /// <summary>
        /// Returns the same text as fktGetSqlQuery, with param unused.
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

            msMyReturn = "Select tblPUPer." + string.Join(", tblPUPer.", ls_columns);
            msMyReturn += " ,tblFirma.Name as Firma,"
                 +"tblPerso.Name + ', ' + tblPerso.Vorname as Person "
                + " ,tblFirma.FirmaKuerzel ,"
                + "tblPerso.Kürzel as PersoKürzel"
                  ;
            msMyReturn += " from tblPUPer ";
            msMyReturn += " left outer join tblFirma on ID_Firma = Firma_ID "
                 + " left outer join tblPerso on ID_Perso = Perso_ID "
                 + " left outer join tblProUp on ID_ProUp = ProUp_ID "
                 + " left outer join tblProHp on ID_ProHp = ProHp_ID "
                 + " left outer join tblProto on ID_Proto = Proto_ID "
                  ;

            if (addAufGwWhere)
                msMyReturn += " where tblProto.AufGw_ID = " + eeAufGwPlaceholder;
            return msMyReturn;

        }


        public static DataSet fktGetTableDef()
        {
            // A fresh DataSet is filled on every call, so the query builders and any other caller
            // never share rows.
            DataSet dsMytDef = new zClassDsEmptyTableDef();

            // tblPUPer
            DataRow drMyTabDef = dsMytDef.Tables["Tab"].NewRow();
            drMyTabDef["TableName"] = "tblPUPer";
            dsMytDef.Tables["Tab"].Rows.Add(drMyTabDef);
            // tblPUPer.ID_PUPer
            DataRow drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "ID_PUPer";
            drMyColDef["isPK"] = "True";
            drMyColDef["PKname"] = "PK_tblPUPer";
            drMyColDef["ColumnType"] = "INT";
            // Tables_ID copies the ID_Tables value of the Tab row added above. This links each Col
            // and Ref row to tblPUPer.
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            drMyColDef["isNullable"] = "False";
            // The identity for ID_PUPer is defined to start at 126000000 with step 1, where the
            // other tables shown here start at 1.
            drMyColDef["AutoIncStart"] = 126000000;
            drMyColDef["AutoInc"] = 1;
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);
            // tblPUPer.ProUp_ID
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "ProUp_ID";
            drMyColDef["ColumnType"] = "INT";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            drMyColDef["isNullable"] = "False";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);

            // tblPUPer.Firma_ID
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "Firma_ID";
            drMyColDef["ColumnType"] = "INT";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            drMyColDef["isNullable"] = "False";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);
            // tblPUPer.Perso_ID
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "Perso_ID";
            drMyColDef["ColumnType"] = "INT";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 10;
            // Perso_ID may be NULL, so a row can exist without a person. The left join then
            // returns NULL for Person and PersoKürzel.
            drMyColDef["isNullable"] = "True";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);
            // tblPUPer.Beschreibung
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "Beschreibung";
            drMyColDef["ColumnType"] = "VARCHAR";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 0;
            drMyColDef["isNullable"] = "True";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);
            // tblPUPer.Datum
            drMyColDef = dsMytDef.Tables["Col"].NewRow();
            drMyColDef["ColumnName"] = "Datum";
            drMyColDef["ColumnType"] = "SMALLDATETIME";
            drMyColDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyColDef["ColumnLength"] = 0;
            drMyColDef["isNullable"] = "False";
            dsMytDef.Tables["Col"].Rows.Add(drMyColDef);

            //Foreign-Keys
            DataRow drMyRefDef = dsMytDef.Tables["Ref"].NewRow();
            drMyRefDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyRefDef["ConstraintName"] = "FK_tblPUPer_tblProUp";
            drMyRefDef["ColumnName"] = "ProUp_ID";
            drMyRefDef["RefTableName"] = "tblProUp";
            drMyRefDef["RefColumnName"] = "ID_ProUp";
            dsMytDef.Tables["Ref"].Rows.Add(drMyRefDef);

            drMyRefDef = dsMytDef.Tables["Ref"].NewRow();
            drMyRefDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyRefDef["ConstraintName"] = "FK_tblPUPer_tblPerso";
            drMyRefDef["ColumnName"] = "Perso_ID";
            drMyRefDef["RefTableName"] = "tblPerso";
            drMyRefDef["RefColumnName"] = "ID_Perso";
            dsMytDef.Tables["Ref"].Rows.Add(drMyRefDef);

            drMyRefDef = dsMytDef.Tables["Ref"].NewRow();
            drMyRefDef["Tables_ID"] = drMyTabDef["ID_Tables"];
            drMyRefDef["ConstraintName"] = "FK_tblPUPer_tblFirma";
            drMyRefDef["ColumnName"] = "Firma_ID";
            drMyRefDef["RefTableName"] = "tblFirma";
            drMyRefDef["RefColumnName"] = "ID_Firma";
            dsMytDef.Tables["Ref"].Rows.Add(drMyRefDef);
            return dsMytDef;
        }

        public static List<string> eeListReferenceTables
            = new List<string> { "tblProUp", "tblPerso" };

        /// <summary>
        /// A readable label for the table. It is set here, while tblPTyFK and tblPUKat leave theirs
        /// null.
        /// </summary>
        public static string eeTableNameUserDescription = "Personen zu ProtokollUnterpunkt";
        /// <summary>
        /// This name is spliced into the WHERE text, and the caller must bind a parameter under the
        /// same name.
        /// </summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeColumnDefinition = null;
    }
}
