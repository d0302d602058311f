/*
 * Holds an in-memory schema of the mail configuration table and builds a plain SELECT from it.
 * fktGetTableDef fills a new zClassDsEmptyTableDef with one Tab row and one Col row per column.
 * Both query builders call it on every use to get their column list, so adding a Col row here
 * changes the generated SELECT with no other edit. No Ref rows are written, which matches the
 * empty reference-table list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
namespace renviNo
{
    public static class chk_tblMailConfig
    {
        /// <summary>
        /// Empty because the schema below defines no foreign-key rows; if Ref rows are added, list
        /// their RefTableName values here as well.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string>();

        public static String eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Gets the column names from the Col rows of fktGetTableDef and returns the query with no
        /// WHERE clause; it falls back to "*" only when the dataset has no Col table at all.
        /// </summary>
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
                    // Skips repeated column names, so a duplicated Col row cannot put the same
                    // column twice into the select list.
                    if(!lCol.Contains(myCol)) lCol.Add(myCol);
                }
            }
            
            // The prefix before the first name, together with the join separator, qualifies every
            // column: ID_MailConfig and MailConfigName give "Select tblMailConfig.ID_MailConfig,
            // tblMailConfig.MailConfigName" followed by the remaining columns.
            strReturn = "Select tblMailConfig." + String.Join(", tblMailConfig.", lCol) + "";
            strReturn += " from tblMailConfig ";

            return strReturn;
        }
        /// <summary>
        /// Builds the same table-qualified SELECT as fktGetSqlQuery, with no filter, for callers
        /// that ask for the alternate form.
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

            strReturn = "Select tblMailConfig." + String.Join(", tblMailConfig.", lCol) + "";
            strReturn += " from tblMailConfig ";
            return strReturn;
        }

        /// <summary>
        /// Returns a new dataset on each call, so a caller can change it without affecting later
        /// calls. Each Col row gets a name, type, length and nullability. Only the key column also
        /// carries isPK, PKname and the auto-increment start and step, here 1 and 1.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet myScheme = new zClassDsEmptyTableDef();
            System.Data.DataRow drTab = myScheme.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblMailConfig";
            myScheme.Tables["Tab"].Rows.Add(drTab);

            System.Data.DataRow drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_MailConfig";
            drCol["isPK"] = "TRUE";
            drCol["PKname"] = "PK_tblMailConfig";
            drCol["ColumnType"] = "INT";
            // ID_Tables is read from the Tab row after that row has been added, and it is stored
            // in Tables_ID to tie this column row to the table row.
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 1;
            drCol["AutoInc"] = 1;
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MailConfigName";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "TRUE";
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MailFrom";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "TRUE";
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MailUser";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "TRUE";
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MailPW";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "TRUE";
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MailHost";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "TRUE";
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MailSSL";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            // Kept as the literal default expression text "((0))", parentheses included, so a row
            // inserted without MailSSL gets 0.
            drCol["DefaultValue"] = "((0))";
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MailPort";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            myScheme.Tables["Col"].Rows.Add(drCol);

            drCol = myScheme.Tables["Col"].NewRow();
            drCol["ColumnName"] = "MailSendName";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "TRUE";
            myScheme.Tables["Col"].Rows.Add(drCol);


            return myScheme;
        }
    }
}
