using System;
using System.Collections.Generic;
using System.Data;
//###### ADDITIONAL IMPORTS ######
//###### END SECTION ######

namespace renviNo
{

    /// <summary>
    /// Hier werden die Einträge im Bericht gespeichert<br />/// ID_RBEnt<br />/// RpBer_ID<br />/// Nummer<br />/// Bezeichnung<br />/// toIndex<br />/// RBEnt_ID_parent<br />/// isActiv<br />/// Sort<br />
    /// </summary>
    public static class chk_tblRpBerEntry
    {
        ///<summary>Liste mit Namen der Tabellen, mit denen der Tabellen-Dataset hilfreichen erweitert werden kann. Gilt vor allem für parent- und child-Tabellen.</summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblRprtsBeric" };

        ///<summary>Platzhalter für AufGwID in Stored Procedures - _zAufgabenRechnungParameter2</summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        ///Gibt wieder wie der TableName in der Anzeige für die Benutzer umbenannt werden kann
        /// </summary>
        public static string eeTableNameUserDescription = null;
        ///<summary>Could be implemented if there will be problems with how the columnames are created and user desriptions are added</summary>
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Diese Query holt den Unterdatensatz, der zum ausgewählten Datensatz in der Tabelle chkTab_tblRpBerEntry gehört.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Define Variables
            string strSqlQuery = "";

            // Get TableDefinition
            DataSet dsTable = fktGetTableDef();
            // The "*" fallback applies only without a "Col" table, which fktGetTableDef always
            // creates.
            List<string> listSelections = new List<string>() { "*" };

            // Create SQL Selection if TableDefinition is availeble
            if (dsTable.Tables.Contains("Col"))
            {
                // Cleared before filling so "*" is never mixed with explicit column names.
                listSelections = new List<string>();
                // Select order follows the order of Col rows in fktGetTableDef.
                for (int i = 0; i < dsTable.Tables["Col"].Rows.Count; i++)
                {
                    var strColName = dsTable.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Duplicate column names are skipped, so each column appears once in the
                    // select list.
                    if (!listSelections.Contains(strColName))
                        listSelections.Add(strColName);
                }
            }

            // Build SQL Query
            strSqlQuery = "Select tblRpBerEntry." + string.Join(", tblRpBerEntry.", listSelections);

            // ADD CUSTOM COLUMN SELECTION
            strSqlQuery = strSqlQuery ?? "";

            // ADD FROM
            strSqlQuery += " from tblRpBerEntry ";

            // ADD JOINS
            strSqlQuery += " left outer join tblRprtsBeric on ID_RpBer = RpBer_ID ";
            //###### ADDITIONAL - ALWAYS FIRST ADD PARENT AND THEN CHILD TABLES -TO AVOID SQL ERRORS ######
            //###### END SECTION ######

            // ADD AufGw_ID PARAMETER
            if (addAufGwWhere)
                strSqlQuery += " where AufGw_ID = @AufGwID ";

            // RETURN VALUE
            return strSqlQuery;
        }

        static public string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Define Variables
            string strSqlQuery = "";

            // Get TableDefinition
            DataSet dsTable = fktGetTableDef();
            // Replaced by explicit names whenever the definition has a "Col" table.
            List<string> listSelections = new List<string>() { "*" };

            // Create SQL Selection if TableDefinition is availeble
            if (dsTable.Tables.Contains("Col"))
            {
                // Emptied so the select list holds only named columns.
                listSelections = new List<string>();
                for (int i = 0; i < dsTable.Tables["Col"].Rows.Count; i++)
                {
                    var strColName = dsTable.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // Prevents the same column being selected twice.
                    if (!listSelections.Contains(strColName))
                        listSelections.Add(strColName);
                }
            }

            // Build SQL Query
            strSqlQuery = "Select tblRpBerEntry." + string.Join(", tblRpBerEntry.", listSelections);

            // ADD CUSTOM COLUMN SELECTION
            strSqlQuery = strSqlQuery ?? "";

            // ADD FROM
            strSqlQuery += " from tblRpBerEntry ";

            // ADD JOINS
            strSqlQuery += "left outer join tblRprtsBeric on ID_RpBer = RpBer_ID ";
            //###### ADDITIONAL - ALWAYS FIRST ADD PARENT AND THEN CHILD TABLES -TO AVOID SQL ERRORS ######
            //###### END SECTION ######

            // ADD AufGw_ID PARAMETER
            if (addAufGwWhere)
                strSqlQuery += " where AufGw_ID = @AufGwID ";

            // RETURN VALUE
            return strSqlQuery;
        } //End of fktGetAlternateSqlQuery - AltDB

        /// <summary>
        /// Builds the tblRpBerEntry schema: one Tab row, eight Col rows and two Ref rows, all tied
        /// to the Tab row through ID_Tables.
        /// </summary>
        static public DataSet fktGetTableDef()
        {
            // Create Definition DataSet
            DataSet dsTable = new zClassDsEmptyTableDef();

            // Create 'Tab' Table Definition
            DataRow drTab = dsTable.Tables["Tab"].NewRow();
            // Create this row first; later rows read its ID_Tables value.
            drTab["TableName"] = "tblRpBerEntry";
            dsTable.Tables["Tab"].Rows.Add(drTab);

            // Create 'Col' Table Definition
            DataRow drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ID_RBEnt";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblRpBerEntry";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            // Entry keys start at 9100000 and increment by 1.
            drCol["AutoIncStart"] = 9100000;
            drCol["AutoInc"] = 1;
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            // Required link to the report in tblRprtsBeric; not nullable, so every entry belongs
            // to exactly one report.
            drCol["ColumnName"] = "RpBer_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Nummer";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = -1;
            // Bezeichnung is required for entries, unlike the nullable Nummer above.
            drCol["isNullable"] = "FALSE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "toIndex";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            // Defaults are stored as SQL default expressions such as "(0)", not as typed values.
            drCol["DefaultValue"] = "(0)";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            // Nullable self reference; null marks a top-level entry, and
            // FK_tblRpBerEntry_tblRpBerEntry ties it to ID_RBEnt of the same table.
            drCol["ColumnName"] = "RBEnt_ID_parent";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            // Written "True" here while other rows use "TRUE"; both are kept as given.
            drCol["isNullable"] = "True";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "isActiv";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            // New entries are active unless set otherwise.
            drCol["DefaultValue"] = "(1)";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Sort";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            // Row is added on the same line as the nullable flag; it still goes into the Col table
            // like the others.
            drCol["isNullable"] = "TRUE"; dsTable.Tables["Col"].Rows.Add(drCol);


            // Create 'Ref' Table Definition
            DataRow drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            // FK naming follows FK_parent_child, here parent tblRprtsBeric and child
            // tblRpBerEntry.
            drRef["ConstraintName"] = "FK_tblRprtsBeric_tblRpBerEntry";
            drRef["ColumnName"] = "RpBer_ID";
            drRef["RefTableName"] = "tblRprtsBeric";
            drRef["RefColumnName"] = "ID_RpBer";
            dsTable.Tables["Ref"].Rows.Add(drRef);

            drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            // Self reference; rows in the database need their parent entry to exist before a child
            // entry pointing to it can be stored.
            drRef["ConstraintName"] = "FK_tblRpBerEntry_tblRpBerEntry";
            drRef["ColumnName"] = "RBEnt_ID_parent";
            drRef["RefTableName"] = "tblRpBerEntry";
            drRef["RefColumnName"] = "ID_RBEnt";
            dsTable.Tables["Ref"].Rows.Add(drRef);

            // Return 
            return dsTable;
        }
    }  //End of Class chk_tblRpBerEntry
} //End of Namespace
