/*
 * Describes tblAmsPersoFoldr, which links an optional person and an optional folder with a NoMsg
 * bit, and builds select statements from that description. fktGetTableDef yields four columns and
 * foreign keys to tblFoldr and tblPerso. fktGetSqlQuery lists the table's own columns, then joins
 * through the folder's groups to tblAMSGroup, tblGroup, tblAuftrGwerk and tblAuftr. This adds the
 * folder name, group description, group id and Vorhaben. fktGetAlternateSqlQuery returns only the
 * table's own columns.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblAmsPersoFoldr
    {
        /// <summary>
        /// Every join is an inner join, so rows drop out if Foldr_ID is NULL or the folder lacks
        /// groups, a tblAuftrGwerk row or a tblAuftr row. No DISTINCT is applied. For example, a
        /// folder in 2 groups that each have 3 tblAMSGroup rows gives 6 result rows per
        /// tblAmsPersoFoldr row of that folder.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();

            List<string> listColumns = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col")) // only test columnnames if table definition set has been created
            {
                listColumns = new List<string>();
                for (int iCol = 0; iCol < dsTableDef.Tables["Col"].Rows.Count; iCol++) // loop all columns
                {
                    string strColumnName = dsTableDef.Tables["Col"].Rows[iCol]["ColumnName"].ToString(); // get column name
                    if (!listColumns.Contains(strColumnName))
                        listColumns.Add(strColumnName); // add column name to list
                }
            }
            // header for column content
            sqlQuery = ("Select tblAmsPersoFoldr." + string.Join(", tblAmsPersoFoldr.", listColumns));

            // add columns of referenced tables
            sqlQuery += (" ,tblFoldr.Name as folder ,tblGroup.Beschreibung as [group], tblAMSGroup.Group_ID, tblAuftr.Vorhaben ");
            // The alias [group] in the list above is bracketed because GROUP is an SQL keyword.
            sqlQuery += (" from tblAmsPersoFoldr ");
            // The unqualified ID_Foldr, ID_Group, ID_AufGw, ID_Auftr and Auftr_ID rely on each
            // name being unique among the joined tables. Perso_ID is selected but never joined, so
            // no person data is added.
            sqlQuery += (" join tblFoldrGroup on tblFoldrGroup.Foldr_ID = tblAmsPersoFoldr.Foldr_ID " +
                " join tblFoldr on ID_Foldr = tblFoldrGroup.Foldr_ID " +
                " join tblAMSGroup on tblFoldrGroup.Group_ID = tblAMSGroup.Group_ID " +
                " join tblGroup on ID_Group = tblAMSGroup.Group_ID " +
                " join tblAuftrGwerk on ID_AufGw = tblFoldr.AufGw_ID " +
                " join tblAuftr on ID_Auftr = Auftr_ID ");
            // This filter uses the folder's tblFoldr.AufGw_ID, whereas the other message tables
            // here filter on tblAMsgS.AufGw_ID.
            if (addAufGwWhere) sqlQuery += (" where tblFoldr.AufGw_ID = " + eeAufGwPlaceholder);

            return sqlQuery;
        }
        /// <summary>
        /// Returns the four columns of tblAmsPersoFoldr with a from clause only: no joins and no
        /// filter, so each row appears once.
        /// </summary>
        public static string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();

            List<string> listColumns = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col")) // only test columnnames if table definition set has been created
            {
                listColumns = new List<string>();
                for (int iCol = 0; iCol < dsTableDef.Tables["Col"].Rows.Count; iCol++) // loop all columns
                {
                    string strColumnName = dsTableDef.Tables["Col"].Rows[iCol]["ColumnName"].ToString(); // get column name
                    if (!listColumns.Contains(strColumnName))
                        listColumns.Add(strColumnName); // add column name to list
                }
            }
            // header for column content
            sqlQuery = "Select tblAmsPersoFoldr." + string.Join(", tblAmsPersoFoldr.", listColumns);

            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblAmsPersoFoldr ";
            sqlQuery = sqlQuery ?? "";

            return sqlQuery;
        }
    

        /// <summary>
        /// Builds a new definition per call, with four Col rows and two Ref rows tied to the Tab
        /// row through Tables_ID.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            // generate new table
            DataRow drTables = dsTableDef.Tables["Tab"].NewRow();
            drTables["TableName"] = "tblAmsPersoFoldr";
            dsTableDef.Tables["Tab"].Rows.Add(drTables);

            // add column 'ID_AMSPF' to columns table
            DataRow drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "ID_AMSPF";
            drColumns["isPK"] = "TRUE";
            drColumns["PKname"] = "PK_tblAmsPersoFoldr";
            drColumns["ColumnType"] = "INT";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 10;
            drColumns["isNullable"] = "FALSE";
            // The identity starts at 169000000 and steps by 1.
            drColumns["AutoIncStart"] = 169000000;
            drColumns["AutoInc"] = 1;

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'Perso_ID' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            // Perso_ID and Foldr_ID are nullable here, unlike the foreign key columns of
            // tblAMSPerso.
            drColumns["ColumnName"] = "Perso_ID";
            drColumns["ColumnType"] = "INT";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 10;
            drColumns["isNullable"] = "TRUE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'Foldr_ID' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "Foldr_ID";
            drColumns["ColumnType"] = "INT";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 10;
            drColumns["isNullable"] = "TRUE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'NoMsg' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "NoMsg";
            drColumns["ColumnType"] = "BIT";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            // NoMsg is the only column in these definitions with a DefaultValue, stored as the
            // text (1) with its parentheses.
            drColumns["ColumnLength"] = -1;
            drColumns["isNullable"] = "FALSE";
            drColumns["DefaultValue"] = "(1)";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add foreign key constraints to referenced table
            DataRow drConstraints = dsTableDef.Tables["Ref"].NewRow();
            drConstraints["Tables_ID"] = drTables["ID_Tables"];
            drConstraints["ConstraintName"] = "FK_tblFoldr_tblAmsPersoFoldr";
            drConstraints["ColumnName"] = "Foldr_ID";
            drConstraints["RefTableName"] = "tblFoldr";
            drConstraints["RefColumnName"] = "ID_Foldr";
            dsTableDef.Tables["Ref"].Rows.Add(drConstraints);

            drConstraints = dsTableDef.Tables["Ref"].NewRow();
            drConstraints["Tables_ID"] = drTables["ID_Tables"];
            drConstraints["ConstraintName"] = "FK_tblPerso_tblAmsPersoFoldr";
            drConstraints["ColumnName"] = "Perso_ID";
            drConstraints["RefTableName"] = "tblPerso";
            drConstraints["RefColumnName"] = "ID_Perso";
            dsTableDef.Tables["Ref"].Rows.Add(drConstraints);

            return dsTableDef;
        }

        // List of tables that need to be created before this table is created 
        public static List<string> eeListReferenceTables = new List<string> { "tblFoldr", "tblPerso" };
        
    // Formatting   -----------------------------------------------------------------------------------------------------------
    public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
