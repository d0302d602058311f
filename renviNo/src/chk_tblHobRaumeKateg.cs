/*
 * Describes the tblHobRaumeKateg table in code and builds SELECT text for it. fktGetTableDef fills
 * a fresh DataSet with one table row, one row per column and one foreign-key row. Both query
 * methods call it and turn the column rows into a select list qualified with the table name,
 * optionally adding a filter on AufGw_ID. The filter uses the text of the static
 * eeAufGwPlaceholder field rather than a real value. That field is read each time a query is
 * built, so a changed value appears in all later queries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
   // create by createClassChkNSDatabase
	public static class chk_tblHobRaumeKateg
	{
        /// <summary>
        /// Builds the SELECT from the column rows of fktGetTableDef, so adding a column there adds
        /// it here with no other change; with addAufGwWhere left at true the result is filtered by
        /// AufGw_ID.
        /// </summary>
        public static string fktGetSqlQuery( Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";
            // The definition is rebuilt on every call; nothing is cached between calls.
            DataSet dsTabDef = fktGetTableDef();
            // "*" survives only if the definition has no Col table, giving "Select
            // tblHobRaumeKateg.*".
            List<string> listColumns = new List<string> { "*" };

            if (dsTabDef.Tables.Contains("Col"))
            {
                // The list is emptied first so that "*" is not mixed into the named columns.
                listColumns = new List<string>();
                for (int i = 0; i < dsTabDef.Tables["Col"].Rows.Count; i++)
                {
                    DataRow dr = dsTabDef.Tables["Col"].Rows[i];
                    string stringAdd = dr["ColumnName"].ToString();
                    // A repeated column name is skipped, and names stay in the order they were
                    // defined, so ID_HRaKa comes first.
                    if (!listColumns.Contains(stringAdd)) listColumns.Add(stringAdd);
                }
            }

            // With columns ID_HRaKa and Name this gives "Select tblHobRaumeKateg.ID_HRaKa,
            // tblHobRaumeKateg.Name". Names are not bracketed, so FunktionKüche goes into the text
            // exactly as defined.
            sql = "Select tblHobRaumeKateg." + string.Join(", tblHobRaumeKateg.", listColumns);

            // The trailing space keeps a later " where" clause apart from the table name.
            sql += " from tblHobRaumeKateg ";

            // Adds the placeholder text, not a number, so the caller must substitute or bind it
            // before running the query. The result ends "from tblHobRaumeKateg  where AufGw_ID =
            // @AufGwID", with two spaces. With false there is no filter and every row is selected.
            if (addAufGwWhere)   sql = sql + " where AufGw_ID = " + eeAufGwPlaceholder;

            return sql ;
        }
        
        /// <summary>
        /// Uses the same steps as fktGetSqlQuery and currently returns identical text for the same
        /// arguments, so a caller gets the same columns and filter from either one.
        /// </summary>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            // This starts as an empty string and is fully overwritten at the select step below.
            string sql = "";
            DataSet dsTabDef = fktGetTableDef();
            List<string> listColumns = new List<string> { "*" };

            // This is the same fallback check as in fktGetSqlQuery: "*" is used only when no Col
            // table exists.
            if (dsTabDef.Tables.Contains("Col"))
            {
                listColumns = new List<string>();
                for (int i = 0; i < dsTabDef.Tables["Col"].Rows.Count; i++)
                {
                    DataRow dr = dsTabDef.Tables["Col"].Rows[i];
                    string stringAdd = dr["ColumnName"].ToString();
                    if (!listColumns.Contains(stringAdd)) listColumns.Add(stringAdd);
                }
            }

            sql = "Select tblHobRaumeKateg." + string.Join(", tblHobRaumeKateg.", listColumns);

            sql += " from tblHobRaumeKateg ";

            // Both query builders depend on the same placeholder field, so changing it changes
            // both results.
            if (addAufGwWhere)   sql = sql + " where AufGw_ID = " + eeAufGwPlaceholder;

            return sql ;
        }
        

        /// <summary>
        /// Returns a new DataSet on every call, with one Tab row, twenty Col rows and one Ref row.
        /// Callers may change the returned set without affecting later calls.
        /// </summary>
        public static DataSet fktGetTableDef()
        // This function returns the Table Structure
        {
            // The "Tab", "Col" and "Ref" tables are indexed by name below, so this DataSet type
            // must provide all three.
            DataSet TabDef_ds = new zClassDsEmptyTableDef();
            DataRow TabDef_Tables_dr;
            DataRow TabDef_Cols_dr;
            DataRow TabDef_Refs_dr;
            // The table row is added before any column row is built, so each later read of
            // ID_Tables sees the row as it stands once it has been added.
            TabDef_Tables_dr = TabDef_ds.Tables["Tab"].NewRow();
            string sss = "tblHobRaumeKateg";
            TabDef_Tables_dr["TableName"] = sss;
            TabDef_ds.Tables["Tab"].Rows.Add(TabDef_Tables_dr);
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();
            
            //Index
            TabDef_Cols_dr["ColumnName"] = "ID_HRaKa";
            // Flags are stored as the strings "True" and "False", not as booleans; the other
            // definitions in this document use "TRUE" and "FALSE", so any comparison on them must
            // ignore case.
            TabDef_Cols_dr["isPK"] = "True";
            TabDef_Cols_dr["PKname"] = "PK_tblHobRaumeKateg";
            TabDef_Cols_dr["ColumnType"] = "INT";
            // Tables_ID copies the table row's ID_Tables, which links each column row to this
            // table; every column row below repeats this.
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 10;
            TabDef_Cols_dr["isNullable"] = "False";
            // The key column records a start of 125000000 and a step of 1, so the first two
            // generated keys would be 125000000 and 125000001.
            TabDef_Cols_dr["AutoIncStart"] = 125000000;
            TabDef_Cols_dr["AutoInc"] = 1;
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            // Each column needs a fresh NewRow, because a row that has already been added cannot
            // be added a second time; the variable is reused for that reason.
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "Name";
            TabDef_Cols_dr["ColumnType"] = "VARCHAR";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 50;
            TabDef_Cols_dr["isNullable"] = "False";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr); 
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            // This is the column used by the query filter and by the foreign-key row at the end of
            // this method.
            TabDef_Cols_dr["ColumnName"] = "AufGw_ID";
            TabDef_Cols_dr["ColumnType"] = "INT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 10;
            TabDef_Cols_dr["isNullable"] = "False";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);
            
            // The Funktion columns are BIT with length 0 and the default text "((0))", so a new
            // row starts with every flag cleared.
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "FunktionBad";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "False";
			TabDef_Cols_dr["DefaultValue"] = "((0))";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            // The name keeps its umlaut, and the query builders copy it unquoted into the select
            // list.
            TabDef_Cols_dr["ColumnName"] = "FunktionKüche";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "False";
			TabDef_Cols_dr["DefaultValue"] = "((0))";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "FunktionWohnen";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "False";
			TabDef_Cols_dr["DefaultValue"] = "((0))";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "FunktionKind";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "False";
			TabDef_Cols_dr["DefaultValue"] = "((0))";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "FunktionFlur";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "False";
			TabDef_Cols_dr["DefaultValue"] = "((0))";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "FunktionTreppenhaus";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "False";
			TabDef_Cols_dr["DefaultValue"] = "((0))";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "FunktionGarage";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "False";
			TabDef_Cols_dr["DefaultValue"] = "((0))";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "FunktionAbstellraum";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "False";
			TabDef_Cols_dr["DefaultValue"] = "((0))";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "FunktionTechnikraum";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "False";
			TabDef_Cols_dr["DefaultValue"] = "((0))";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            
			// From FunktionSchlafen to FunktionAußenbereich, isNullable is "True", while the
			// earlier Funktion columns are "False". Both groups keep the "((0))" default.
			TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "FunktionSchlafen";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "True";
			TabDef_Cols_dr["DefaultValue"] = "((0))";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "FunktionKeller";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "True";
			TabDef_Cols_dr["DefaultValue"] = "((0))";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "FunktionTrockenraum";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "True";
			TabDef_Cols_dr["DefaultValue"] = "((0))";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "FunktionEingang";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "True";
			TabDef_Cols_dr["DefaultValue"] = "((0))";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "FunktionBüro";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "True";
			TabDef_Cols_dr["DefaultValue"] = "((0))";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "FunktionHausmeister";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "True";
			TabDef_Cols_dr["DefaultValue"] = "((0))";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "FunktionWerkstatt";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "True";
			TabDef_Cols_dr["DefaultValue"] = "((0))";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            // This is the last column row, so it is the last name in the generated select list.
            TabDef_Cols_dr["ColumnName"] = "FunktionAußenbereich";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "True";
			TabDef_Cols_dr["DefaultValue"] = "((0))";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            // One reference row links AufGw_ID to tblAuftrGwerk.ID_AufGw, and it uses the same
            // Tables_ID link as the column rows.
            TabDef_Refs_dr = TabDef_ds.Tables["Ref"].NewRow();
            TabDef_Refs_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Refs_dr["ConstraintName"] = "FK_tblHobRaumeKateg_tblAuftrGwerk"; //Keine Leerzeichen!
            TabDef_Refs_dr["ColumnName"] = "AufGw_ID";
            TabDef_Refs_dr["RefTableName"] = "tblAuftrGwerk";
            TabDef_Refs_dr["RefColumnName"] = "ID_AufGw";
            TabDef_ds.Tables["Ref"].Rows.Add(TabDef_Refs_dr);
            // The DataSet holds only definition rows; no data is read from a database here.
            return TabDef_ds;
        }

        /// <summary>
        /// This names the same table as the Ref row built in fktGetTableDef. A new reference added
        /// there would need a matching entry here for the two to agree.
        /// </summary>
        public static List<String> eeListReferenceTables = new List<String>(){"tblAuftrGwerk"}; // Tabellen, die diese Tabelle referenziert, erzeugen Abh. im Tab-Kleid                                                                                                                        
        /// <summary>
        /// The query builders append this text after "AufGw_ID = ", so it must stay a form the
        /// caller can replace or bind.
        /// </summary>
        public static String eeAufGwPlaceholder = "@AufGwID"; // wichtig WENN in sql/sqlAlternate Verwendung findet
                                                                        // INFO: ist für die Anzeige in den Kleidern 
                                                                        // Anlage/Bewertung die falsche "Adresse" in diesem
                                                                        // Feld wird "unterwegs" ersetzt - durch die Korrekte
        public static string eeTableNameUserDescription = null; 
        // INFO zum Hintergrund: für Benutzer ist die Bezeichnung von SQL Tabellen nicht gut 
        // lesbar. Diese Vorschriften hier definieren, wie/mit welchem Text die Tabelle dargestellt wird
        // Ist das Select-Statement im zielKleid ein join mehrerer Tabellen, dann kann der Benutzer evtl.
        // mit der Standardanzeige des Tabellennamens nichts anfangen. Daher dieser hier definierbare Text.
        // Beispiel: "Raumstempel" statt "tblHobRaumeKateg"
        // wenn text ungleich leer wird er im kleid angezeigt
        public static string eeColumnDefinition = null; 
        // INFO: typ String. Mapped...
        // INFO: steht hier ein text, dann wird für jede inkludierte Spalte geprüft, ob eine Zeile mit eeBeginn am Anfang 
        // 'matched. Falls ja, wird die Definition aus fort der Kommazeichen als regulärer Ausdruck interpretiert
        // und wenn der 'Wert' darunter fällt, dann wird eeColumnTitle angezeigt
        // ist kein Eintrag gematched wird eine einfache Standardreplace in CONT vorgenommen, die 
        // immer aufschlägt (Joins etc.) 

    }

}
