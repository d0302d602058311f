/*
 * Defines the table tblAMsgS, each of whose rows belongs to a tblAuftrGwerk row through AufGw_ID,
 * and builds two select statements from that definition. fktGetTableDef fills a new definition
 * DataSet with fourteen columns and one foreign key. fktGetSqlQuery expands each tblAMsgS row into
 * rows per group and group member, adding the member's tblAMSPerso entry where one exists.
 * fktGetAlternateSqlQuery returns the bare table. Both read their column list from the definition
 * and can append the same AufGw_ID filter using the @AufGwID parameter name.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblAMsgS
    {
        /// <summary>
        /// Returns the tblAMsgS columns plus tblAMSGroup.Group_ID, tblAMSPerso.Perso_ID and
        /// tblAMSPerso.NoMsg, de-duplicated with DISTINCT. Only messages that have a group in
        /// tblAMSGroup, whose group has at least one member in tblPersoGroup, produce rows. A
        /// message with no group, or only empty groups, yields nothing.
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
            sqlQuery = "Select distinct tblAMsgS." + string.Join(", tblAMsgS.", listColumns);

            // add columns of referenced tables
            sqlQuery += " , tblAMSGroup.Group_ID, tblAMSPerso.Perso_ID, tblAMSPerso.NoMsg ";
            // In the select list above, Perso_ID and NoMsg come from tblAMSPerso, not
            // tblPersoGroup, so they are NULL for members without an entry. DISTINCT merges those
            // rows. For example, message 5 in group 7 with members 1, 2 and 3, where only member 2
            // has an entry with NoMsg 1, gives (5, 7, 2, 1) and (5, 7, NULL, NULL).
            sqlQuery += " from tblAMsgS ";
            // This string has no leading space and relies on the trailing space of the from
            // clause. The left join must match both the person and the message, so a member's
            // tblAMSPerso entry for a different message is never attached.
            sqlQuery += "JOIN tblAMSGroup on tblAMSGroup.AMsgS_ID = tblAMsgS.ID_AMsgS " +
                         " JOIN tblGroup on tblGroup.ID_Group = tblAMSGroup.Group_ID " +
                         " JOIN tblPersoGroup ON tblPersoGroup.Group_ID = tblGroup.ID_Group " +
                         " left join tblAMSPerso on tblAMSPerso.Perso_ID = tblPersoGroup.Perso_ID " +
                         " and tblAMSPerso.AMsgS_ID = tblAMsgS.ID_AMsgS ";
            // Without the filter, rows for every tblAuftrGwerk are returned.
            if (addAufGwWhere) sqlQuery += " where tblAMsgS.AufGw_ID = " + eeAufGwPlaceholder;
            return sqlQuery;
        }

        /// <summary>
        /// A plain select of the fourteen columns with the optional AufGw_ID filter and no joins,
        /// so each tblAMsgS row appears once.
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
            sqlQuery = "Select tblAMsgS." + string.Join(", tblAMsgS.", listColumns);

            sqlQuery += " from tblAMsgS ";
            if (addAufGwWhere) sqlQuery += " where tblAMsgS.AufGw_ID = " + eeAufGwPlaceholder;
            return sqlQuery;
        }

        /// <summary>
        /// Col rows are added in the order the queries list them: ID_AMsgS first, then Bezeichnung,
        /// AufGw_ID and the rest, down to msgBetreff.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            // generate new table
            DataRow drTables = dsTableDef.Tables["Tab"].NewRow();
            drTables["TableName"] = "tblAMsgS";
            dsTableDef.Tables["Tab"].Rows.Add(drTables);

            // add column 'ID_AMsgS' to columns table
            DataRow drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "ID_AMsgS";
            drColumns["isPK"] = "TRUE";
            drColumns["PKname"] = "PK_tblAMsgS";
            drColumns["ColumnType"] = "INT";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 10;
            drColumns["isNullable"] = "FALSE";
            // The identity starts at 161000000 and steps by 1.
            drColumns["AutoIncStart"] = 161000000;
            drColumns["AutoInc"] = 1;

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'Bezeichnung' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "Bezeichnung";
            drColumns["ColumnType"] = "VARCHAR";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 100;
            drColumns["isNullable"] = "FALSE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'AufGw_ID' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            // AufGw_ID is non-nullable, so every row belongs to a tblAuftrGwerk row. Both query
            // builders filter on this column.
            drColumns["ColumnName"] = "AufGw_ID";
            drColumns["ColumnType"] = "INT";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 10;
            drColumns["isNullable"] = "FALSE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'timeStart' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            // The four smalldatetime columns timeStart, timeEnd, ZeitwertStart and ZeitwertEnd are
            // all nullable and have ColumnLength 0.
            drColumns["ColumnName"] = "timeStart";
            drColumns["ColumnType"] = "smalldatetime";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 0;
            drColumns["isNullable"] = "TRUE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'timeEnd' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "timeEnd";
            drColumns["ColumnType"] = "smalldatetime";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 0;
            drColumns["isNullable"] = "TRUE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'ZeitwertStart' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "ZeitwertStart";
            drColumns["ColumnType"] = "smalldatetime";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 0;
            drColumns["isNullable"] = "TRUE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'ZeitwertEnd' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "ZeitwertEnd";
            drColumns["ColumnType"] = "smalldatetime";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 0;
            drColumns["isNullable"] = "TRUE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'Aktiv' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            // Aktiv is the only non-nullable column apart from ID_AMsgS, Bezeichnung and AufGw_ID.
            drColumns["ColumnName"] = "Aktiv";
            drColumns["ColumnType"] = "BIT";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 0;
            drColumns["isNullable"] = "FALSE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'Intervall' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "Intervall";
            drColumns["ColumnType"] = "INT";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 10;
            drColumns["isNullable"] = "TRUE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'Datenquelle' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "Datenquelle";
            drColumns["ColumnType"] = "VARCHAR";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = -1;
            drColumns["isNullable"] = "TRUE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'MsgVorlage' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "MsgVorlage";
            drColumns["ColumnType"] = "VARCHAR";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = -1;
            drColumns["isNullable"] = "TRUE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'sqlPersoEmpfänger' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            // The name contains ä. Like every other name, it goes into the generated select list
            // without brackets.
            drColumns["ColumnName"] = "sqlPersoEmpfänger";
            drColumns["ColumnType"] = "VARCHAR";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = -1;
            drColumns["isNullable"] = "TRUE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'msgBody' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            // msgBody is given ColumnLength 500 and msgBetreff 100.
            drColumns["ColumnName"] = "msgBody";
            drColumns["ColumnType"] = "VARCHAR";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 500;
            drColumns["isNullable"] = "TRUE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);
            
            // add column 'msgBetreff' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "msgBetreff";
            drColumns["ColumnType"] = "VARCHAR";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 100;
            drColumns["isNullable"] = "TRUE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

       

            // add foreign key constraints to referenced table
            DataRow drConstraints = dsTableDef.Tables["Ref"].NewRow();
            drConstraints["Tables_ID"] = drTables["ID_Tables"];
            drConstraints["ConstraintName"] = "FK_tblAMsgS_tblAuftrGwerk";
            drConstraints["ColumnName"] = "AufGw_ID";
            drConstraints["RefTableName"] = "tblAuftrGwerk";
            drConstraints["RefColumnName"] = "ID_AufGw";
            dsTableDef.Tables["Ref"].Rows.Add(drConstraints);

            
            return dsTableDef;
        }

        // List of tables that need to be created before this table is created 
        public static List<string> eeListReferenceTables = new List<string> { "tblAuftrGwerk" };

        // Formatting   -----------------------------------------------------------------------------------------------------------
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
