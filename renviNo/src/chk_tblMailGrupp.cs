/*
 * Holds an in-memory schema of the mail group table, whose rows have a Bezeichnung, an owner
 * Perso_ID and an AufGw_ID link. It also builds a SELECT that adds columns from tblProje, tblAuftr
 * and tblGwerk to each group. Both query builders take the group's own columns from
 * fktGetTableDef, then reach the extra tables through a chain of left outer joins that starts at
 * tblAuftrGwerk. Neither adds a WHERE clause, and both return the same text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
namespace renviNo
{
    public static class chk_tblMailGrupp
    {
        /// <summary>
        /// Matches the RefTableName values of the two Ref rows in fktGetTableDef, tblPerso and
        /// tblAuftrGwerk; keep them in step.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblPerso", "tblAuftrGwerk" }; // Nur die FK auflisten

        public static String eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            String strReturn = "";



            DataSet dsTable = fktGetTableDef();
            List<String> lCol = new List<String>() { "*" };
            if (dsTable.Tables.Contains("Col"))
            {
                lCol = new List<String>();
                for (int iCol = 0; iCol < dsTable.Tables["Col"].Rows.Count; iCol++)
                {
                    String myCol = dsTable.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if (!lCol.Contains(myCol)) lCol.Add(myCol);
                }
            }

            strReturn = "Select " + String.Join(", tblMailGrupp.", lCol) + "";
            // The extra columns are qualified by table and aliased. tblProje.Bezeichnung becomes
            // Projekt so it stays apart from the group's own Bezeichnung, and GewerkeNr and
            // Beschreibung appear as KategorieNr and Kategorie.
            strReturn += " ,tblProje.ProjektNr,tblProje.Bezeichnung as Projekt,tblAuftr.AuftragNr,tblAuftr.Vorhaben,tblGwerk.GewerkeNr as KategorieNr,tblGwerk.Beschreibung as Kategorie ";
            strReturn += " from tblMailGrupp ";

            // Left outer joins keep every group row even when a linked row is missing, and the
            // added columns are then NULL. Auftr_ID, Gwerk_ID and Proje_ID are not defined in this
            // table's schema, so each join has to come after the joined table that supplies its id
            // column.
            strReturn += " left outer join tblAuftrGwerk on ID_AufGw = AufGw_ID "; 
            strReturn += " left outer join tblAuftr on ID_Auftr = Auftr_ID "; 
            strReturn += " left outer join tblGwerk on ID_Gwerk = Gwerk_ID "; 
            strReturn += " left outer join tblProje on ID_Proje = Proje_ID "; 


            return strReturn;
        }
        /// <summary>
        /// Returns the same query text as fktGetSqlQuery, joins and aliases included.
        /// </summary>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {

            String strReturn = "";

            DataSet dsTable = fktGetTableDef();
            List<String> lCol = new List<String>() { "*" };
            if (dsTable.Tables.Contains("Col"))
            {
                lCol = new List<String>();
                for (int iCol = 0; iCol < dsTable.Tables["Col"].Rows.Count; iCol++)
                {
                    String myCol = dsTable.Tables["Col"].Rows[iCol]["ColumnName"].ToString();
                    if (!lCol.Contains(myCol)) lCol.Add(myCol);
                }
            }

            strReturn = "Select " + String.Join(", tblMailGrupp.", lCol) + "";

            strReturn += " ,tblProje.ProjektNr,tblProje.Bezeichnung as Projekt,tblAuftr.AuftragNr,tblAuftr.Vorhaben,tblGwerk.GewerkeNr as KategorieNr,tblGwerk.Beschreibung as Kategorie ";
            strReturn += " from tblMailGrupp ";

            strReturn += " left outer join tblAuftrGwerk on ID_AufGw = AufGw_ID ";
            strReturn += " left outer join tblAuftr on ID_Auftr = Auftr_ID ";
            strReturn += " left outer join tblGwerk on ID_Gwerk = Gwerk_ID ";
            strReturn += " left outer join tblProje on ID_Proje = Proje_ID ";
            return strReturn;
        }

        public static DataSet fktGetTableDef()
        {
            // The key column ID_MaGru starts its identity at 309000000 and steps by 1; Perso_ID
            // and AufGw_ID are both marked non-nullable, so every stored group needs an owner and
            // an AufGw link.
            DataSet myScheme = new zClassDsEmptyTableDef();
            System.Data.DataRow drTab = myScheme.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblMailGrupp";
            myScheme.Tables["Tab"].Rows.Add(drTab);

            System.Data.DataRow drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_MaGru";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblMailGrupp";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            drCol["AutoIncStart"] = 309000000;
            drCol["AutoInc"] = 1;
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 50;
            drCol["isNullable"] = "False";
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AufGw_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            myScheme.Tables["Col"].Rows.Add(drCol);

            // The two Ref rows declare Perso_ID as a reference to tblPerso.ID_Perso and AufGw_ID
            // as a reference to tblAuftrGwerk.ID_AufGw.
            System.Data.DataRow drRef = myScheme.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblMailGrupp_tblPerso";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            myScheme.Tables["Ref"].Rows.Add(drRef);

            drRef = myScheme.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblMailGrupp_tblAuftrGwerk";
            drRef["ColumnName"] = "AufGw_ID";
            drRef["RefTableName"] = "tblAuftrGwerk";
            drRef["RefColumnName"] = "ID_AufGw";
            myScheme.Tables["Ref"].Rows.Add(drRef);


            return myScheme;
        }

    }
}
