/*
 * Describes the tblAMSGroup table in code and turns that description into SELECT text.
 * fktGetTableDef fills a zClassDsEmptyTableDef with one Tab row, one Col row per column and one
 * Ref row per foreign key. Both query builders call it afresh and use only its Col rows to build
 * the select list. fktGetSqlQuery joins tblGroup to add the group's description and name, and can
 * limit rows with an @AufGwID parameter that the caller binds. fktGetAlternateSqlQuery joins
 * tblFoldrGroup to add Foldr_ID instead.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;


namespace renviNo
{
    public static class chk_tblAMSGroup
    {
        /// <summary>
        /// Names the same tables as the RefTableName values of the Ref rows built in
        /// fktGetTableDef, so a foreign key added there belongs here too.
        /// </summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblGroup", "tblAMsgS" };
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;



        /// <summary>
        /// Returns tblAMSGroup's own columns plus tblGroup.Beschreibung and tblGroup.Gruppe. The
        /// inner join drops any tblAMSGroup row whose Group_ID has no tblGroup match, and the
        /// optional filter on tblGroup.AufGw_ID then keeps only the groups of one AufGw.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";
            DataSet dsDefTab = fktGetTableDef();
            // Falls back to "*" if the definition carries no Col table, which yields "Select
            // tblAMSGroup.*".
            List<string> listColumns = new List<string> { "*" };
            if (dsDefTab.Tables.Contains("Col"))
            {
                listColumns = new List<string>();
                for (int p = 0; p < dsDefTab.Tables["Col"].Rows.Count; p++)
                {
                    string columnName = dsDefTab.Tables["Col"].Rows[p]["ColumnName"].ToString();
                    // Skips a repeated column name, so the select list never names the same column
                    // twice.
                    if (!listColumns.Contains(columnName)) listColumns.Add(columnName);
                }
            }
            // Join places the table prefix between names, and the literal supplies the first
            // prefix: ID_AMSGr, AMsgS_ID and Group_ID become "Select tblAMSGroup.ID_AMSGr,
            // tblAMSGroup.AMsgS_ID, tblAMSGroup.Group_ID".
            sqlQuery = "Select tblAMSGroup." + string.Join(", tblAMSGroup.", listColumns);
            sqlQuery += "  ,tblGroup.Beschreibung as Beschreibung  " 
                      + ", tblGroup.Gruppe as Gruppe  " ;
            sqlQuery += " from tblAMSGroup ";
            sqlQuery += @" JOIN tblGroup on tblAMSGroup.Group_ID = tblGroup.ID_Group ";

            // With addAufGwWhere false, the query returns rows for every AufGw.
            if (addAufGwWhere) sqlQuery += " where tblGroup.AufGw_ID = " + eeAufGwPlaceholder;
            return sqlQuery;
        }

        /// <summary>
        /// Builds the same column list, but joins tblFoldrGroup on Group_ID. A group linked to
        /// several folders therefore yields one row per folder, a group linked to none yields no
        /// row, and no where clause is appended.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";
            DataSet dsDefTab = fktGetTableDef();
            List<string> listColumns = new List<string> { "*" };
            if (dsDefTab.Tables.Contains("Col"))
            {
                listColumns = new List<string>();
                for (int p = 0; p < dsDefTab.Tables["Col"].Rows.Count; p++)
                {
                    string columnName = dsDefTab.Tables["Col"].Rows[p]["ColumnName"].ToString();
                    if (!listColumns.Contains(columnName)) listColumns.Add(columnName);
                }
            }
            sqlQuery = "Select tblAMSGroup." + string.Join(", tblAMSGroup.", listColumns);
            // Foldr_ID is unqualified, so it binds to tblFoldrGroup as long as tblAMSGroup has no
            // column of that name.
            sqlQuery += " ,Foldr_ID ";
            sqlQuery += " from tblAMSGroup ";
            sqlQuery += @" join tblFoldrGroup on tblFoldrGroup.Group_ID = tblAMSGroup.Group_ID ";

            return sqlQuery;
        }

        /// <summary>
        /// Builds a new DataSet on each call, so a caller can change the result without affecting
        /// later calls. The Col and Ref rows copy ID_Tables from the Tab row after that row has
        /// been added, which ties them to this table.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsDefTab = new zClassDsEmptyTableDef();
            DataRow drTab= dsDefTab.Tables["Tab"].NewRow();
            drTab["TableName"] = "tblAMSGroup"; dsDefTab.Tables["Tab"].Rows.Add(drTab);

            DataRow drCol = dsDefTab.Tables["Col"].NewRow();
            // ID_AMSGr is the single-column primary key and the only auto-increment column here,
            // starting at 163000000 with step 1.
            drCol["ColumnName"] = "ID_AMSGr"; drCol["isPK"] = "TRUE"; drCol["PKname"] = "PK_tblAMSGroup"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; drCol["AutoIncStart"] = 163000000; drCol["AutoInc"] = 1; dsDefTab.Tables["Col"].Rows.Add(drCol);
            drCol = dsDefTab.Tables["Col"].NewRow();
            drCol["ColumnName"] = "AMsgS_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; dsDefTab.Tables["Col"].Rows.Add(drCol);
            drCol = dsDefTab.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Group_ID"; drCol["ColumnType"] = "INT"; drCol["Tables_ID"] = drTab["ID_Tables"]; drCol["ColumnLength"] = 10; drCol["isNullable"] = "FALSE"; dsDefTab.Tables["Col"].Rows.Add(drCol);

            // The Group_ID row describes the same link that fktGetSqlQuery joins on,
            // tblGroup.ID_Group.
            DataRow drRef = dsDefTab.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblGroup_tblAMSGroup"; drRef["ColumnName"] = "Group_ID"; drRef["RefTableName"] = "tblGroup"; drRef["RefColumnName"] = "ID_Group"; dsDefTab.Tables["Ref"].Rows.Add(drRef);
            drRef = dsDefTab.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblAMSGroup_tblAMsgS"; drRef["ColumnName"] = "AMsgS_ID"; drRef["RefTableName"] = "tblAMsgS"; drRef["RefColumnName"] = "ID_AMsgS"; dsDefTab.Tables["Ref"].Rows.Add(drRef);
            return dsDefTab;
        }


    }
}
