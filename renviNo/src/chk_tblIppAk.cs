using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
   // create by createClassChkNSDatabase
	public static class chk_tblIppAk
	{
        /// <summary>
        /// Both parameters are ignored. This table has no AufGw column, and the query always
        /// returns every row.
        /// </summary>
        public static string fktGetSqlQuery( Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            
            string sql = "";
            DataSet dsTabDef = fktGetTableDef();
            List<string> listColumns = new List<string> { "*" };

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

            sql = "Select tblIppAk." + string.Join(", tblIppAk.", listColumns);
            sql += " from tblIppAk ";
            
            return sql ;
        }
        
        /// <summary>
        /// Builds the same text as fktGetSqlQuery, so a change to one has to be made in the other.
        /// </summary>
        public static string fktGetAlternateSqlQuery(Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            string sql = "";
            DataSet dsTabDef = fktGetTableDef();
            List<string> listColumns = new List<string> { "*" };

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

            sql = "Select tblIppAk." + string.Join(", tblIppAk.", listColumns);

            sql += " from tblIppAk ";
            

            return sql ;
        }

        /// <summary>
        /// This table declares no foreign keys, so the "Ref" table of the returned DataSet stays
        /// empty.
        /// </summary>
        public static DataSet fktGetTableDef()
        // This function returns the Table Structure
        {
            DataSet TabDef_ds = new zClassDsEmptyTableDef();
            DataRow TabDef_Tables_dr;
            DataRow TabDef_Cols_dr;
            TabDef_Tables_dr = TabDef_ds.Tables["Tab"].NewRow();
            string sss = "tblIppAk";
            TabDef_Tables_dr["TableName"] = sss;
            TabDef_ds.Tables["Tab"].Rows.Add(TabDef_Tables_dr);
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();
            //Index
            TabDef_Cols_dr["ColumnName"] = "ID_IppAk";
            TabDef_Cols_dr["isPK"] = "True";
            TabDef_Cols_dr["PKname"] = "PK_tblIppAk";
            // The primary key is a VARCHAR of up to 10 characters and has no auto increment. Every
            // insert must therefore supply the key itself.
            TabDef_Cols_dr["ColumnType"] = "VARCHAR";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 10;
            TabDef_Cols_dr["isNullable"] = "False";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();     
            TabDef_Cols_dr["ColumnName"] = "Status";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "False";
			      TabDef_Cols_dr["DefaultValue"] = "((0))";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();     
            TabDef_Cols_dr["ColumnName"] = "Dokument";
            TabDef_Cols_dr["ColumnType"] = "BIT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "False";
			      TabDef_Cols_dr["DefaultValue"] = "((0))";            
TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();     
            TabDef_Cols_dr["ColumnName"] = "Beschreibung";
            TabDef_Cols_dr["ColumnType"] = "VARCHAR";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 500;
            TabDef_Cols_dr["isNullable"] = "True";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            return TabDef_ds;
        }
        
        /// <summary>
        /// The list holds one empty string rather than no entries. Any code that walks it will see
        /// one entry that names no table.
        /// </summary>
        public static List<String> eeListReferenceTables = new List<String>(){""}; // Tabellen, die diese Tabelle referenziert, erzeugen Abh. im Tab-Kleid                                                                                                                        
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
        // INFO: steht hier ein text, dann wird für jede inkludierte Spalte geprüft, ob eine Zeile mit eeBeginn am Anfang 'matched. Falls ja, wird die Definition aus fort der Kommazeichen als regulärer Ausdruck interpretiert
        // INFO: und wenn der 'Wert' darunter fällt, dann wird eeColumnTitle angezeigt
        // INFO: ist kein Eintrag gematched wird eine einfache Standardreplace in CONT vorgenommen, die immer aufschlägt (Joins etc.) 
    
    }
    
}
