/*
 * Describes the database table tblRpBerItem in code and builds the SELECT statements used to read
 * it. fktGetTableDef fills a new definition DataSet with one Tab row, one Col row per column and
 * one Ref row per foreign key. Both query methods call it on every use and turn the Col rows into
 * a column list prefixed with tblRpBerItem. They then add two aliased columns, left-join
 * tblRpBerEntry and then tblRprtsBeric, and end with a filter on AufGw_ID through the @AufGwID
 * placeholder, which the caller must bind. Nothing is kept between calls apart from the static
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
//###### ADDITIONAL IMPORTS ######
//###### END SECTION ######

namespace renviNo
{

    /// <summary>
    /// Hier sind die einzelnen Berichtszeilen gespeichert<br />/// ID_RBItm<br />/// RBEnt_ID<br />/// Sort<br />/// Bezeichnung<br />/// exportBez<br />/// Nummer<br />/// exportNum<br />/// Text<br />/// Placeholder<br />/// Chk1Text<br />/// Chk1Check<br />/// exportChk1<br />/// Chk2Text<br />/// Chk2Check<br />/// exportChk2<br />/// Chk3Text<br />/// Chk3Check<br />/// exportChk3<br />/// Chk4Text<br />/// Chk4Check<br />/// exportChk4<br />/// toIndex<br />/// isActiv<br />/// ItemTyp<br />/// RpTbl_ID<br />/// DvCon_ID<br />/// TabelleBildUnterSchrift<br />/// exportUnterSchrift<br />
    /// </summary>
    public static class chk_tblRpBerItem
    {

        ///<summary>Liste mit Namen der Tabellen, mit denen der Tabellen-Dataset hilfreichen erweitert werden kann. Gilt vor allem für parent- und child-Tabellen.</summary>
        public static List<string> eeListReferenceTables = new List<string> { "tblRpBerEntry", "tblReprtTable", "tblDvCon" };

        ///<summary>Platzhalter für AufGwID in Stored Procedures - _zAufgabenRechnungParameter2</summary>
        public static string eeAufGwPlaceholder = "@AufGwID";
        /// <summary>
        ///Gibt wieder wie der TableName in der Anzeige für die Benutzer umbenannt werden kann
        /// </summary>
        public static string eeTableNameUserDescription = "Berichtseinträge";
        ///<summary>Could be implemented if there will be problems with how the columnames are created and user desriptions are added</summary>
        public static string eeColumnDefinition = null;

        /// <summary>
        /// Diese Query holt den Unterdatensatz, der zum ausgewählten Datensatz in der Tabelle chkTab_tblRpBerItem gehört.
        /// Die Query enthält standardmäßig einen Filter auf den AufGwID, um alle nicht zur aktuell bearbeitende Datei gehörenden Zuordnungen auszufiltern.
        /// </summary>
        public static string fktGetSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Define Variables
            string strSqlQuery = "";

            // Get TableDefinition
            DataSet dsTable = fktGetTableDef();
            // Fallback selection: if the definition had no Col table, the statement would start
            // "Select tblRpBerItem.*", so every column of the table would still be returned.
            List<string> listSelections = new List<string>() { "*" };

            // Create SQL Selection if TableDefinition is availeble
            if (dsTable.Tables.Contains("Col"))
            {
                // Once a Col table exists the "*" fallback is dropped completely; an empty Col
                // table would leave an empty list, and string.Join would then produce "Select
                // tblRpBerItem." with no column name after it.
                listSelections = new List<string>();
                // Rows are read in the order fktGetTableDef added them, so the select list follows
                // that order: tblRpBerItem.ID_RBItm, tblRpBerItem.RBEnt_ID, tblRpBerItem.Sort,
                // tblRpBerItem.Bezeichnung and so on, up to tblRpBerItem.exportUnterSchrift.
                for (int i = 0; i < dsTable.Tables["Col"].Rows.Count; i++)
                {
                    // ToString turns a DBNull column name into an empty string, which would then
                    // be added once like any other name.
                    var strColName = dsTable.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    // The check keeps only the first occurrence of each name and compares
                    // case-sensitively, so a column defined twice appears once in the select list.
                    if (!listSelections.Contains(strColName))
                        listSelections.Add(strColName);
                }
            }

            // Build SQL Query
            strSqlQuery = "Select tblRpBerItem." + string.Join(", tblRpBerItem.", listSelections);

            // ADD CUSTOM COLUMN SELECTION
            strSqlQuery += " ,tblRpBerItem.RpTbl_ID as Tabelle, tblRpBerItem.DvCon_ID as Bild ";

            // ADD FROM
            strSqlQuery += " from tblRpBerItem ";

            // ADD JOINS
            strSqlQuery += " left outer join tblRpBerEntry on ID_RBEnt = RBEnt_ID " +
                " left outer join tblRprtsBeric on ID_RpBer = RpBer_ID ";
            //###### ADDITIONAL - ALWAYS FIRST ADD PARENT AND THEN CHILD TABLES -TO AVOID SQL ERRORS ######
            //###### END SECTION ######

            // ADD AufGw_ID PARAMETER IF addAufGwWhere IS SET
            if (addAufGwWhere)
                strSqlQuery += " where AufGw_ID = " + eeAufGwPlaceholder;

            // RETURN VALUE
            return strSqlQuery;
        }

        /// <summary>
        /// Builds the same column list, aliases and joins as fktGetSqlQuery, but the AufGw_ID
        /// filter at the end is appended whatever addAufGwWhere holds, so callers of this method
        /// get the filtered form in every case.
        /// </summary>
        static public string fktGetAlternateSqlQuery(bool addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // Define Variables
            string strSqlQuery = "";

            // Get TableDefinition
            DataSet dsTable = fktGetTableDef();
            List<string> listSelections = new List<string>() { "*" };

            // Create SQL Selection if TableDefinition is availeble
            if (dsTable.Tables.Contains("Col"))
            {
                // As in fktGetSqlQuery, the Col rows replace the "*" fallback and repeated names
                // are skipped; the column logic of both methods has to stay in step for their
                // results to match.
                listSelections = new List<string>();
                for (int i = 0; i < dsTable.Tables["Col"].Rows.Count; i++)
                {
                    var strColName = dsTable.Tables["Col"].Rows[i]["ColumnName"].ToString();
                    if (!listSelections.Contains(strColName))
                        listSelections.Add(strColName);
                }
            }

            // Build SQL Query
            strSqlQuery = "Select tblRpBerItem." + string.Join(", tblRpBerItem.", listSelections);

            // ADD CUSTOM COLUMN SELECTION
            strSqlQuery += " ,tblRpBerItem.RpTbl_ID as Tabelle, tblRpBerItem.DvCon_ID as Bild ";

            // ADD FROM
            strSqlQuery += " from tblRpBerItem ";

            // ADD JOINS
            strSqlQuery += "left outer join tblRpBerEntry on ID_RBEnt = RBEnt_ID " +
                " left outer join tblRprtsBeric on ID_RpBer = RpBer_ID ";
            //###### ADDITIONAL - ALWAYS FIRST ADD PARENT AND THEN CHILD TABLES -TO AVOID SQL ERRORS ######
            //###### END SECTION ######

            // ADD AufGw_ID PARAMETER
            strSqlQuery += " where AufGw_ID = @AufGwID ";

            // RETURN VALUE
            return strSqlQuery;
        } //End of fktGetAlternateSqlQuery - AltDB

        /// <summary>
        /// Returns a newly built DataSet on each call, so a caller may change it without affecting
        /// later queries. Its Tab, Col and Ref tables come from zClassDsEmptyTableDef. The Col rows
        /// drive the select lists above, and the Ref rows list the three foreign keys, whose target
        /// tables match eeListReferenceTables.
        /// </summary>
        static public DataSet fktGetTableDef()
        {
            // Create Definition DataSet
            DataSet dsTable = new zClassDsEmptyTableDef();

            // Create 'Tab' Table Definition
            DataRow drTab = dsTable.Tables["Tab"].NewRow();
            // The queries spell the table name out themselves as prefix and FROM target, so
            // renaming the table means changing it there as well as here.
            drTab["TableName"] = "tblRpBerItem";
            // The Tab row is added before any Col or Ref row copies its ID_Tables value into
            // Tables_ID, so every column and key row points at this one table entry.
            dsTable.Tables["Tab"].Rows.Add(drTab);

            // Create 'Col' Table Definition
            DataRow drCol = dsTable.Tables["Col"].NewRow();
            // Primary key column, the only Col row marked isPK and not nullable. Its recorded
            // start value is 9200000 with step 1, so numbering would run 9200000, 9200001,
            // 9200002; the entry table uses 9100000 and the report-table value table 383000000,
            // which keeps the key ranges apart.
            drCol["ColumnName"] = "ID_RBItm";
            drCol["isPK"] = "True";
            drCol["PKname"] = "PK_tblRpBerItem";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            // Flags such as isNullable and isPK are stored as text ("TRUE", "FALSE", "True")
            // rather than as booleans, and the casing differs between rows.
            drCol["isNullable"] = "FALSE";
            drCol["AutoIncStart"] = 9200000;
            drCol["AutoInc"] = 1;
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "RBEnt_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            // RBEnt_ID is not nullable, so every item belongs to exactly one entry; it is the
            // column used by the FK_tblRpBerEntry_tblRpBerItem reference and by the first join in
            // both queries.
            drCol["isNullable"] = "FALSE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Sort";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Bezeichnung";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            // VARCHAR columns without a fixed size carry ColumnLength -1 here; only ItemTyp (20)
            // and TabelleBildUnterSchrift (200) have explicit lengths.
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            // Each descriptive field is followed by a BIT export flag: Bezeichnung with exportBez,
            // Nummer with exportNum, TabelleBildUnterSchrift with exportUnterSchrift. The flags
            // are not nullable and default to "(0)", so new rows start with them at 0.
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "exportBez";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Nummer";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "exportNum";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Text";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Placeholder";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            // The four check groups each have three columns in the same order: text, check state
            // and export flag, for example Chk1Text, Chk1Check, exportChk1. Adding a fifth group
            // means adding all three rows here.
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Chk1Text";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            // BIT columns use ColumnLength 0; Chk1Check and its siblings are not nullable with
            // default "(0)", so an unset check reads as 0 rather than NULL.
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Chk1Check";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "exportChk1";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Chk2Text";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Chk2Check";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "exportChk2";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Chk3Text";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Chk3Check";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "exportChk3";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Chk4Text";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = -1;
            drCol["isNullable"] = "TRUE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "Chk4Check";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "exportChk4";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dsTable.Tables["Col"].Rows.Add(drCol);

            // toIndex defaults to "(0)" while isActiv below defaults to "(1)", so a newly inserted
            // item gets toIndex 0 and isActiv 1 unless values are given.
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "toIndex";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "isActiv";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(1)";
            dsTable.Tables["Col"].Rows.Add(drCol);

            // ItemTyp is the only VARCHAR column with a default; the default string "'TEXT'"
            // includes its SQL quotes, and the length is limited to 20.
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "ItemTyp";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 20;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "'TEXT'";
            dsTable.Tables["Col"].Rows.Add(drCol);

            // RpTbl_ID is nullable and referenced by FK_tblReprtTable_tblRpBerItem; both query
            // methods select it twice, once in the column list and once aliased as Tabelle.
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "RpTbl_ID";
            drCol["ColumnType"] = "INT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 10;
            drCol["isNullable"] = "TRUE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            // DvCon_ID is the only UNIQUEIDENTIFIER column, with ColumnLength 0. It is also
            // selected a second time as Bild, and its Ref row points at ID_DvCon in tblDvCon.
            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "DvCon_ID";
            drCol["ColumnType"] = "UNIQUEIDENTIFIER";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "TRUE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "TabelleBildUnterSchrift";
            drCol["ColumnType"] = "VARCHAR";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 200;
            drCol["isNullable"] = "TRUE";
            dsTable.Tables["Col"].Rows.Add(drCol);

            drCol = dsTable.Tables["Col"].NewRow();
            drCol["ColumnName"] = "exportUnterSchrift";
            drCol["ColumnType"] = "BIT";
            drCol["Tables_ID"] = drTab["ID_Tables"];
            drCol["ColumnLength"] = 0;
            drCol["isNullable"] = "FALSE";
            drCol["DefaultValue"] = "(0)";
            dsTable.Tables["Col"].Rows.Add(drCol);

            // Create 'Ref' Table Definition
            DataRow drRef = dsTable.Tables["Ref"].NewRow();
            // Each Ref row names the local column, the target table and its key column; for
            // example RBEnt_ID refers to ID_RBEnt in tblRpBerEntry. The three target tables are
            // the same three names, in the same order, as eeListReferenceTables.
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblRpBerEntry_tblRpBerItem";
            drRef["ColumnName"] = "RBEnt_ID";
            drRef["RefTableName"] = "tblRpBerEntry";
            drRef["RefColumnName"] = "ID_RBEnt";
            dsTable.Tables["Ref"].Rows.Add(drRef);

            drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblReprtTable_tblRpBerItem";
            drRef["ColumnName"] = "RpTbl_ID";
            drRef["RefTableName"] = "tblReprtTable";
            drRef["RefColumnName"] = "ID_RpTbl";
            dsTable.Tables["Ref"].Rows.Add(drRef);

            drRef = dsTable.Tables["Ref"].NewRow();
            drRef["Tables_ID"] = drTab["ID_Tables"];
            drRef["ConstraintName"] = "FK_tblDvCon_tblRpBerItem";
            drRef["ColumnName"] = "DvCon_ID";
            drRef["RefTableName"] = "tblDvCon";
            drRef["RefColumnName"] = "ID_DvCon";
            dsTable.Tables["Ref"].Rows.Add(drRef);

            // Return 
            return dsTable;
        }
    }  //End of Class chk_tblRpBerItem
} //End of Namespace
