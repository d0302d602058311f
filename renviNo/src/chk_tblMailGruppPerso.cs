/*
 * Holds an in-memory schema of the link table that assigns persons to mail groups. It also builds
 * a SELECT listing each membership with Name and Vorname from tblPerso and Bezeichnung from
 * tblMailGrupp. Each row pairs MaGru_ID with Perso_ID, and both columns form one primary key, so a
 * person can appear in a given group only once. The query builders take the link columns from
 * fktGetTableDef and add the two joins.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
namespace renviNo
{
    public static class chk_tblMailGruppPerso
    {
        /// <summary>
        /// Lists the tables named by the two Ref rows in fktGetTableDef; keep the two in step.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblMailGrupp", "tblPerso" }; // Nur die FK auflisten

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

            strReturn = "Select " + String.Join(", tblMailGruppPerso.", lCol) + "";
            // These columns are not qualified and come from the joined tables, since this table's
            // schema defines none of them.
            strReturn += " , Name, Vorname, Bezeichnung";
            strReturn += " from tblMailGruppPerso ";

            // Left outer joins keep a membership row even when the person or group row is missing,
            // and the added columns are then NULL.
            strReturn += " left outer join tblPerso on ID_Perso = Perso_ID ";
            strReturn += " left outer join tblMailGrupp on ID_MaGru = MaGru_ID ";

            return strReturn;
        }
        /// <summary>
        /// Returns the same query text as fktGetSqlQuery.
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

            strReturn = "Select " + String.Join(", tblMailGruppPerso.", lCol) + "";
            strReturn += " , Name, Vorname, Bezeichnung";
            strReturn += " from tblMailGruppPerso ";
            strReturn += " left outer join tblPerso on ID_Perso = Perso_ID ";
            strReturn += " left outer join tblMailGrupp on ID_MaGru = MaGru_ID ";

            return strReturn;
        }

        public static DataSet fktGetTableDef()
        {
            // No auto-increment is set, because the key is the pair of foreign-key columns rather
            // than a generated id.
            DataSet myScheme = new zClassDsEmptyTableDef();
            System.Data.DataRow drTab = myScheme.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblMailGruppPerso";
            myScheme.Tables["Tab"].Rows.Add(drTab);

            System.Data.DataRow drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MaGru_ID";
            // Both key columns carry the same PKname, PK_tblMailGruppPerso, which marks them as
            // parts of one composite key rather than two separate keys.
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblMailGruppPerso";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblMailGruppPerso";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            myScheme.Tables["Col"].Rows.Add(drCol);

            // Each key column is also a foreign key: MaGru_ID refers to tblMailGrupp.ID_MaGru and
            // Perso_ID refers to tblPerso.ID_Perso.
            System.Data.DataRow drRef = myScheme.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblMailGruppPerso_tblMailGrupp";
            drRef["ColumnName"] = "MaGru_ID";
            drRef["RefTableName"] = "tblMailGrupp";
            drRef["RefColumnName"] = "ID_MaGru";
            myScheme.Tables["Ref"].Rows.Add(drRef);

            drRef = myScheme.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblMailGruppPerso_tblPerso";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            myScheme.Tables["Ref"].Rows.Add(drRef);


            return myScheme;
        }

    }
}
