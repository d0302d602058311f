/*
 * Describes the tblAMSMsage table as rows of a table-definition DataSet and builds a select
 * statement from that description. fktGetTableDef fills the Tab, Col and Ref tables of a new
 * zClassDsEmptyTableDef with one table row, five column rows and one foreign key to tblAMsgS. Both
 * query builders call fktGetTableDef and read the column names back out of Col. A column added to
 * the definition therefore shows up in the select list with no other change. The static fields
 * hold the referenced table list and a parameter name.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace renviNo
{
    public static class chk_tblAMSMsage
    {
        /// <summary>
        /// Takes the column rows from fktGetTableDef in the order they were added, qualifies each
        /// name with the table name and appends only a from clause, with no join or where clause.
        /// The result is "Select tblAMSMsage.ID_AMSMs, tblAMSMsage.AMsgS_ID, tblAMSMsage.Daten,
        /// tblAMSMsage.Zeitwert, tblAMSMsage.ZeitwertVersendet from tblAMSMsage ".
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sqlQuery = "";
            DataSet dsTableDef = fktGetTableDef();

            // The * fallback applies only when the definition has no Col table. Otherwise the list
            // is rebuilt from the Col rows. The Join separator repeats the "tblAMSMsage." prefix
            // between names, and the literal before it supplies the prefix for the first name.
            List<string> listColumns = new List<string> { "*" };
            if (dsTableDef.Tables.Contains("Col")) // only test columnnames if table definition set has been created
            {
                listColumns = new List<string>();
                for (int iCol = 0; iCol < dsTableDef.Tables["Col"].Rows.Count; iCol++) // loop all columns
                {
                    string strColumnName = dsTableDef.Tables["Col"].Rows[iCol]["ColumnName"].ToString(); // get column name
                    // Only the first occurrence of a name is kept, so a column defined twice is
                    // selected once and order of first appearance is preserved.
                    if (!listColumns.Contains(strColumnName))
                        listColumns.Add(strColumnName); // add column name to list
                }
            }
            // header for column content
            sqlQuery = "Select tblAMSMsage." + string.Join(", tblAMSMsage.", listColumns);

            sqlQuery = sqlQuery ?? "";
            // The leading space in " from" separates the clause from the last column name.
            sqlQuery += " from tblAMSMsage ";
            sqlQuery = sqlQuery ?? "";
            return sqlQuery;
        }

        /// <summary>
        /// Produces the same text as fktGetSqlQuery: the full column list of tblAMSMsage, then the
        /// from clause, with no joins or filter.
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
            sqlQuery = "Select tblAMSMsage." + string.Join(", tblAMSMsage.", listColumns);

            sqlQuery = sqlQuery ?? "";
            sqlQuery += " from tblAMSMsage ";
            sqlQuery = sqlQuery ?? "";
            return sqlQuery;
        }

        /// <summary>
        /// Creates a new DataSet on every call, so a caller can change the returned copy without
        /// affecting later calls. The order of the Col rows sets the column order of both generated
        /// queries.
        /// </summary>
        public static DataSet fktGetTableDef()
        {
            DataSet dsTableDef = new zClassDsEmptyTableDef();

            // generate new table
            DataRow drTables = dsTableDef.Tables["Tab"].NewRow();
            drTables["TableName"] = "tblAMSMsage";
            dsTableDef.Tables["Tab"].Rows.Add(drTables);

            // add column 'ID_AMSMs' to columns table
            DataRow drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "ID_AMSMs";
            // Flags are written as the strings TRUE and FALSE. Only this first column carries
            // isPK, PKname and the AutoIncStart/AutoInc pair.
            drColumns["isPK"] = "TRUE";
            drColumns["PKname"] = "PK_tblAMSMsage";
            drColumns["ColumnType"] = "INT";
            // Copying the Tab row's ID_Tables into Tables_ID ties each Col and Ref row to this
            // table row; every row below does the same.
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 10;
            drColumns["isNullable"] = "FALSE";
            // The identity starts at 164000000 and steps by 1.
            drColumns["AutoIncStart"] = 164000000;
            drColumns["AutoInc"] = 1;

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'AMsgS_ID' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            // AMsgS_ID is non-nullable and is the column the Ref row below links to
            // tblAMsgS.ID_AMsgS.
            drColumns["ColumnName"] = "AMsgS_ID";
            drColumns["ColumnType"] = "INT";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 10;
            drColumns["isNullable"] = "FALSE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'Daten' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "Daten";
            drColumns["ColumnType"] = "VARCHAR";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = -1;
            drColumns["isNullable"] = "FALSE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'Zeitwert' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "Zeitwert";
            drColumns["ColumnType"] = "smalldatetime";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 0;
            drColumns["isNullable"] = "FALSE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add column 'ZeitwertVersendet' to columns table
            drColumns = dsTableDef.Tables["Col"].NewRow();
            drColumns["ColumnName"] = "ZeitwertVersendet";
            drColumns["ColumnType"] = "smalldatetime";
            drColumns["Tables_ID"] = drTables["ID_Tables"];
            drColumns["ColumnLength"] = 0;
            // ZeitwertVersendet is the only nullable column of this table.
            drColumns["isNullable"] = "TRUE";

            dsTableDef.Tables["Col"].Rows.Add(drColumns);

            // add foreign key constraints to referenced table
            DataRow drConstraints = dsTableDef.Tables["Ref"].NewRow();
            drConstraints["Tables_ID"] = drTables["ID_Tables"];
            drConstraints["ConstraintName"] = "FK_tblAMSMsage_tblAMsgS";
            drConstraints["ColumnName"] = "AMsgS_ID";
            drConstraints["RefTableName"] = "tblAMsgS";
            drConstraints["RefColumnName"] = "ID_AMsgS";
            dsTableDef.Tables["Ref"].Rows.Add(drConstraints);

            return dsTableDef;
        }

        // List of tables that need to be created before this table is created 
        public static List<string> eeListReferenceTables = new List<string> { "tblAMsgS" };

        // Formatting   -----------------------------------------------------------------------------------------------------------
        public static string eeAufGwPlaceholder = "@AufGwID";
        public static string eeTableNameUserDescription = null;
        public static string eeColumnDefinition = null;
    }
}
