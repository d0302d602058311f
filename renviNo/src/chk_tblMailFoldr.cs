/*
 * Holds an in-memory schema of the mail folder table, whose rows have a name, a MaFol_ID value, an
 * optional owner Perso_ID and an aktiv flag, and builds the SELECT used to read folders. Both
 * query builders take their column list from fktGetTableDef. When a person is given,
 * fktGetSqlQuery narrows the result to active folders that have no owner or belong to that person.
 * fktGetAlternateSqlQuery returns every folder with no filter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Data.SqlClient;
namespace renviNo
{
    public static class chk_tblMailFoldr
    {
        public static List<string> eeListReferenceTables = new List<string>() { "tblPerso" }; // Nur die FK auflisten

        public static String eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            String strReturn = "";
            // Starts as a boxed int 0, which means no person. It is replaced only by a non-null,
            // non-blank Perso_ID, so whitespace-only input also leaves the query unfiltered.
            Object mPerso_ID = 0;
            if(param !=null)
            {
                if (param.Perso_ID != null && param.Perso_ID.ToString().Trim() != "") mPerso_ID = param.Perso_ID;
            }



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

            strReturn = "Select tblMailFoldr." + String.Join(", tblMailFoldr.", lCol) + "";
            strReturn += " from tblMailFoldr ";

            //WHERE
            if (!mPerso_ID.Equals(0))
            {
                // Equals on the boxed value also compares types. The filter is therefore skipped
                // for the default and for an int 0 passed in, but a string "0" still adds
                // "Perso_ID = 0".
                long mPersoNr;
                // Unowned folders are included alongside the person's own, so person 7 gets active
                // folders where Perso_ID is null or 7. An unparsable value becomes "Perso_ID =
                // NULL", which is never true, and leaves only unowned active folders.
                strReturn += " where aktiv = 1 and (Perso_ID is null or Perso_ID = " + (long.TryParse(mPerso_ID.ToString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out mPersoNr) ? mPersoNr.ToString(CultureInfo.InvariantCulture) : "NULL") + ")";
            }
            
            return strReturn;
        }
        /// <summary>
        /// Returns every column of every folder row, active or not, with no owner filter.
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

            strReturn = "Select tblMailFoldr." + String.Join(", tblMailFoldr.", lCol) + "";
            strReturn += " from tblMailFoldr ";
            return strReturn;
        }

        public static DataSet fktGetTableDef()
        {
            // Builds a new schema dataset on each call; the key column ID_MaFol starts its
            // identity at 300000000 and steps by 1.
            DataSet myScheme = new zClassDsEmptyTableDef();
            System.Data.DataRow drTab = myScheme.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblMailFoldr";
            myScheme.Tables["Tab"].Rows.Add(drTab);

            System.Data.DataRow drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_MaFol";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblMailFoldr";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            drCol["AutoIncStart"] = 300000000;
            drCol["AutoInc"] = 1;
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Name";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 25;
            drCol["isNullable"] = "False";
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MaFol_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "aktiv";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            // aktiv defaults to 1, so folders inserted without a value pass the active-only filter
            // in fktGetSqlQuery.
            drCol["DefaultValue"] = "((1))";
            myScheme.Tables["Col"].Rows.Add(drCol);



            // The only foreign key, matching the single entry in eeListReferenceTables.
            System.Data.DataRow drRef = myScheme.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblMailFoldr_tblPerso";
            drRef["ColumnName"] = "Perso_ID";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            myScheme.Tables["Ref"].Rows.Add(drRef);




            return myScheme;
        }

    }
}
