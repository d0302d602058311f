/*
 * Holds an in-memory schema of the mail recipient table, whose rows hold a message reference, an
 * optional recipient person or e-mail address, and CC and BCC flags. Both query builders take
 * their column list from fktGetTableDef and join tblMailMsges. They filter on the message owner
 * taken from the parameter object and can add an AufGw_ID condition. That condition's value is
 * left as the @AufGwID placeholder for the caller to bind. fktGetTableDef also records the two
 * foreign keys named in eeListReferenceTables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Data.SqlClient;
namespace renviNo
{
    public static class chk_tblMailEmpfa
    {
        /// <summary>
        /// Holds the RefTableName values of the two Ref rows in fktGetTableDef; change both places
        /// together.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>() { "tblMailMsges", "tblPerso" }; // Nur die FK auflisten

        /// <summary>
        /// Appended to the SQL as literal text rather than as a value, so the returned query must
        /// be run with a parameter of this name whenever addAufGwWhere is true.
        /// </summary>
        public static String eeAufGwPlaceholder = "@AufGwID";

        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Always adds a WHERE on Perso_ID_Besitz. A missing param therefore yields
        /// "Perso_ID_Besitz = NULL", which matches no rows.
        /// </summary>
        public static string fktGetSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            
            // A null param, or a param whose Perso_ID is null, leaves mPerso_ID null, and the
            // owner filter then compares against the literal NULL.
            Object mPerso_ID = (param !=null ? param.Perso_ID : null);
                        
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

            strReturn = "Select tblMailEmpfa." + String.Join(", tblMailEmpfa.", lCol) + "";
            strReturn += " from tblMailEmpfa ";

            // The join supplies the message columns the WHERE clause relies on; Perso_ID_Besitz
            // and AufGw_ID are not among the columns defined for this table.
            strReturn += " left outer join tblMailMsges on ID_MaMsg = MaMsg_ID ";

            long mPersoNr;
            // The trimmed text is parsed as an invariant-culture integer and written back out, so
            // only an integer with an optional sign, or the word NULL, enters the SQL. For
            // example, " 42 " gives "where Perso_ID_Besitz = 42", while "abc" gives "= NULL".
            strReturn += " where Perso_ID_Besitz = " + (mPerso_ID != null ? (long.TryParse(mPerso_ID.ToString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out mPersoNr) ? mPersoNr.ToString(CultureInfo.InvariantCulture) : "NULL") : "NULL") + " ";

                //WHERE
                if (addAufGwWhere) strReturn += " and AufGw_ID = " + eeAufGwPlaceholder;

            // When addAufGwWhere is true the text ends with " and AufGw_ID = @AufGwID", which
            // depends on the WHERE clause already appended above.
            return strReturn;
        }

        /// <summary>
        /// Returns the same SQL as fktGetSqlQuery for the same arguments, including the owner
        /// filter and the optional AufGw_ID condition.
        /// </summary>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {

            Object mPerso_ID = (param != null ? param.Perso_ID : null);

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

            strReturn = "Select tblMailEmpfa." + String.Join(", tblMailEmpfa.", lCol) + "";
            strReturn += " from tblMailEmpfa ";

            strReturn += " left outer join tblMailMsges on ID_MaMsg = MaMsg_ID ";

            long mPersoNr;
            // Uses the same parse-and-format step as fktGetSqlQuery: a missing or unparsable owner
            // becomes NULL.
            strReturn += " where Perso_ID_Besitz = " + (mPerso_ID != null ? (long.TryParse(mPerso_ID.ToString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out mPersoNr) ? mPersoNr.ToString(CultureInfo.InvariantCulture) : "NULL") : "NULL") + " ";

            //WHERE
            if (addAufGwWhere) strReturn += " and AufGw_ID = " + eeAufGwPlaceholder;

            return strReturn;
        }

        /// <summary>
        /// Beinhaltet gesamte Tabellen-Struktur.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            // AutoIncStart and AutoInc are written only on the key column ID_MaEmp, with the
            // values 1800000000 and 1; MaMsg_ID, SendCC and SendBCC are the columns that do not
            // allow nulls.
            DataSet myScheme = new zClassDsEmptyTableDef();
            System.Data.DataRow drTab = myScheme.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblMailEmpfa";
            myScheme.Tables["Tab"].Rows.Add(drTab);

            System.Data.DataRow drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_MaEmp";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblMailEmpfa";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            drCol["AutoIncStart"] = 1800000000;
            drCol["AutoInc"] = 1;
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MaMsg_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "False";
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Perso_ID_Empf";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "True";
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Email";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 150;
            drCol["isNullable"] = "True";
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "SendCC";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "((0))";
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "SendBCC";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "False";
            drCol["DefaultValue"] = "((0))";
            myScheme.Tables["Col"].Rows.Add(drCol);


            // Each Ref row names the constraint, the local column and the referenced table and
            // column, and it carries the same Tables_ID as the column rows.
            System.Data.DataRow drRef = myScheme.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblMailEmpfa_tblMailMsges";
            drRef["ColumnName"] = "MaMsg_ID";
            drRef["RefTableName"] = "tblMailMsges";
            drRef["RefColumnName"] = "ID_MaMsg";
            myScheme.Tables["Ref"].Rows.Add(drRef);

            drRef = myScheme.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblMailEmpfa_tblPerso";
            drRef["ColumnName"] = "Perso_ID_Empf";
            drRef["RefTableName"] = "tblPerso";
            drRef["RefColumnName"] = "ID_Perso";
            myScheme.Tables["Ref"].Rows.Add(drRef);




            return myScheme;
        }

    }
}
