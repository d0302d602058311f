using System;
using System.Collections.Generic;
using System.Data;
//###### ADDITIONAL IMPORTS ######
//###### END SECTION ######

namespace renviNo
{

    /// <summary>
    /// Diese Tabelle enthält die Werte (Inhalt) einer Reporttabelle.<br />/// ID<br />/// RpTbl_ID<br />/// RpTbC_ID<br />/// RowNum<br />/// Value<br />
    /// </summary>
    public static class chk_tblReprtTblVl
    {
        ///<summary>Liste mit Namen der Tabellen, mit denen der Tabellen-Dataset hilfreichen erweiter werden kann. Gilt vor allem für parent- und child-Tabellen.</summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblReprtTblCl", "tblReprtTable" };

        ///<summary>Platzhalter für AufGwID in Stored Procedures - _zAufgabenRechnungParameter2</summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        ///Gibt wieder wie der TableName in der Anzeige für die Benutzer umbenannt werden kann
        /// </summary>
        public static string eeTableNameUserDescription = "Werte zu Reporttabellen";
        ///<summary>Could be implemented if there will be problems with how the columnames are created and user desriptions are added</summary>
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Diese Query holt den Unterdatensatz, der zum ausgewählten Datensatz in der Tabelle chkTab_tblReprtTblVl gehört.
        /// Die Query enthält immer einen Filter auf den AufGwID, um alle nicht zur aktuell bearbeitende Datei gehörenden Zuordnungen auszufiltern.
        /// ID<br />/// RpTbl_ID<br />/// RpTbC_ID<br />/// RowNum<br />/// Value<br />
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Define Variables
            string strSqlQuery = "";

            // Get TableDefinition
            DataSet dsTable = fktGetTableDef();
            // The "*" fallback is used only when the definition DataSet has no "Col" table;
            // fktGetTableDef always fills one, so in practice the explicit column list wins.
            List<string> listSelections = new List<string>() { "*" };

            // Create SQL Selection if TableDefinition is availeble
            if (dsTable.Tables.Contains("Col"))
            {
                // The fallback list is replaced, not appended to, so "*" never ends up next to
                // named columns in the select list.
                listSelections = new List<string>();
                // Columns are selected in the order they were added in fktGetTableDef, so
                // reordering the definition reorders the select list.
                for (int i = 0; i < dsTable.Tables["Col"].Rows.Count; i++)
                {
                    var strColName = dsTable.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // A repeated ColumnName is selected once, which keeps the joined select list
                    // free of duplicate names.
                    if (!listSelections.Contains(strColName))
                        listSelections.Add(strColName);
                }
            }

            // Build SQL Query
            strSqlQuery = "Select tblReprtTblVl." + string.Join(", tblReprtTblVl.", listSelections);

            // ADD CUSTOM COLUMN SELECTION
            strSqlQuery += " ,AufGw_ID, ColumnName, Sort ";

            // ADD FROM
            strSqlQuery += " from tblReprtTblVl ";

            // ADD JOINS
            strSqlQuery += " left outer join tblReprtTable on ID_RpTbl = RpTbl_ID ";
            // ColumnName and Sort in the select list carry no table prefix and come from these
            // joins, so they must stay unique across the joined tables or the query becomes
            // ambiguous.
            strSqlQuery += " left outer join tblReprtTblCl on ID_RpTbC = RpTbC_ID ";
            //###### ADDITIONAL - ALWAYS FIRST ADD PARENT AND THEN CHILD TABLES -TO AVOID SQL ERRORS ######
            //###### END SECTION ######

            // ADD AufGw_ID PARAMETER
            strSqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

            // RETURN VALUE
            return strSqlQuery;
        }

        /// <summary>
        /// Builds the same text as fktGetSqlQuery; the addAufGwWhere and param arguments are not
        /// read, so the AufGw_ID filter is always present.
        /// </summary>
        static public string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Define Variables
            string strSqlQuery = "";

            // Get TableDefinition
            DataSet dsTable = fktGetTableDef();
            // As in fktGetSqlQuery, "*" survives only if the definition has no "Col" table.
            List<string> listSelections = new List<string>() { "*" };

            // Create SQL Selection if TableDefinition is availeble
            if (dsTable.Tables.Contains("Col"))
            {
                listSelections = new List<string>();
                for (int i = 0; i < dsTable.Tables["Col"].Rows.Count; i++)
                {
                    var strColName = dsTable.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listSelections.Contains(strColName))
                        listSelections.Add(strColName);
                }
            }

            // Build SQL Query
            strSqlQuery = "Select tblReprtTblVl." + string.Join(", tblReprtTblVl.", listSelections);

            // ADD CUSTOM COLUMN SELECTION
            strSqlQuery += " ,AufGw_ID, ColumnName, Sort ";

            // ADD FROM
            strSqlQuery += " from tblReprtTblVl ";

            // ADD JOINS
            strSqlQuery += " left outer join tblReprtTable on ID_RpTbl = RpTbl_ID ";
            // Both joins are left outer, so value rows whose table or column reference is null are
            // still returned, but with null AufGw_ID they fail the where filter below.
            strSqlQuery += " left outer join tblReprtTblCl on ID_RpTbC = RpTbC_ID ";
            //###### ADDITIONAL - ALWAYS FIRST ADD PARENT AND THEN CHILD TABLES -TO AVOID SQL ERRORS ######
            //###### END SECTION ######

            // ADD AufGw_ID PARAMETER
            strSqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

            // RETURN VALUE
            return strSqlQuery;
        } //End of fktGetAlternateSqlQuery - AltDB

        /// <summary>
        /// Returns the schema of tblReprtTblVl as Tab, Col and Ref rows in a fresh
        /// zClassDsEmptyTableDef; every call builds a new DataSet.
        /// </summary>
        static public DataSet fktGetTableDef()
        {
            // Create Definition DataSet
            DataSet dsTable = new zClassDsEmptyTableDef();

            // Create 'Tab' Table Definition
            DataRow drTab = dsTable.Tables["Tab"].NewRow();
            // Every Col and Ref row copies ID_Tables from this row, so the Tab row must exist
            // before any of them is created.
            drTab["TableName"] = "tblReprtTblVl";
            dsTable.Tables["Tab"].Rows.Add(drTab);

            // Create 'Col' Table Definition
            DataRow drCol = dsTable.Tables["Col"].NewRow();
            // Primary key numbering starts at 383000000 and grows by 1, keeping these IDs in a
            // separate range from other tables.
            drCol["ColumnName"] = "ID_RpTbV";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblReprtTblVl";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 383000000;
            drCol["AutoInc"] = 1;
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            // Nullable reference to tblReprtTable.ID_RpTbl, declared by
            // FK_tblReprtTable_tblReprtTblVl below.
            drCol["ColumnName"] = "RpTbl_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            // Nullable reference to tblReprtTblCl.ID_RpTbC, declared by
            // FK_tblReprtTblCl_tblReprtTblVl below.
            drCol["ColumnName"] = "RpTbC_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            // Row position of the value inside its report table; nullable and without default.
            drCol["ColumnName"] = "RowNum";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Value";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            // Length -1 marks an unbounded VARCHAR here, the same convention used for the other
            // free-text columns.
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";
            dsTable.Tables["Col"].Rows.Add(drCol);


            // Create 'Ref' Table Definition
            DataRow drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            // Each Ref row names a column of this table and the parent column it points to; the
            // referenced tables are the same ones listed in eeListReferenceTables.
            drRef["ConstraintName"] = "FK_tblReprtTblCl_tblReprtTblVl";
            drRef["ColumnName"] = "RpTbC_ID";
            drRef["RefTableName"] = "tblReprtTblCl";
            drRef["RefColumnName"] = "ID_RpTbC";
            dsTable.Tables["Ref"].Rows.Add(drRef);

            drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblReprtTable_tblReprtTblVl";
            drRef["ColumnName"] = "RpTbl_ID";
            drRef["RefTableName"] = "tblReprtTable";
            drRef["RefColumnName"] = "ID_RpTbl";
            dsTable.Tables["Ref"].Rows.Add(drRef);

            // Return 
            return dsTable;
        }
    }  //End of Class chk_tblReprtTblVl
} //End of Namespace
