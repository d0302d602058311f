using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
   // create by createClassChkNSDatabase
	public static class chk_tblItmEt
	{
        /// <summary>
        /// Both parameters are ignored, and there is no AufGw filter on this table.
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

            // Each column name is placed in square brackets. This is needed because the table has
            // a column named Order, a reserved word in SQL. Without the brackets the select would
            // fail. Column names here are not prefixed with the table name.
            sql = "Select [" + string.Join("], [", listColumns) + "]";

            sql += " from tblItmEt "; 

            return sql ;
        }
        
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

            // This is the same select as fktGetSqlQuery, but it quotes names with backticks
            // instead of square brackets. The two forms are not interchangeable, and each suits a
            // different SQL dialect.
            sql = "Select `" + string.Join("`, `", listColumns) + "`";

            sql += " from tblItmEt "; 

            return sql ;
        }
        

        public static DataSet fktGetTableDef()
        // This function returns the Table Structure
        {
            DataSet TabDef_ds = new zClassDsEmptyTableDef();
            DataRow TabDef_Tables_dr;
            DataRow TabDef_Cols_dr;
            DataRow TabDef_Refs_dr;
            TabDef_Tables_dr = TabDef_ds.Tables["Tab"].NewRow();
            string sss = "tblItmEt";
            TabDef_Tables_dr["TableName"] = sss;
            TabDef_ds.Tables["Tab"].Rows.Add(TabDef_Tables_dr);
            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();
            //Index
            TabDef_Cols_dr["ColumnName"] = "ID_ItmEt";
            TabDef_Cols_dr["isPK"] = "True";
            TabDef_Cols_dr["PKname"] = "PK_tblItmEt";
            TabDef_Cols_dr["ColumnType"] = "INT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 10;
            TabDef_Cols_dr["isNullable"] = "FALSE";
			      // Key values for this table start at 4000000 and rise by 1.
			      TabDef_Cols_dr["AutoIncStart"] = 4000000;
            TabDef_Cols_dr["AutoInc"] = 1;
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "Bezeichnung";
            TabDef_Cols_dr["ColumnType"] = "VARCHAR";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 200;
            TabDef_Cols_dr["isNullable"] = "FALSE";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "RptIt_ID";
            TabDef_Cols_dr["ColumnType"] = "INT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 10;        
            TabDef_Cols_dr["isNullable"] = "FALSE"; 
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            // ItmEtVor_ID points back into this same table, as the first key below shows. It is
            // nullable, so an entry may have no predecessor.
            TabDef_Cols_dr["ColumnName"] = "ItmEtVor_ID";
            TabDef_Cols_dr["ColumnType"] = "INT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 10;        
            TabDef_Cols_dr["isNullable"] = "TRUE"; 
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "CtlTyp";
            TabDef_Cols_dr["ColumnType"] = "VARCHAR";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 500;
            TabDef_Cols_dr["isNullable"] = "TRUE";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "CtlStart";
            TabDef_Cols_dr["ColumnType"] = "VARCHAR";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            // A length of -1 is used here as the length of a VARCHAR column. Code that builds the
            // column type from this value has to handle it, since it is not a real character
            // count.
            TabDef_Cols_dr["ColumnLength"] = -1;
            TabDef_Cols_dr["isNullable"] = "TRUE";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "CtlEnd";
            TabDef_Cols_dr["ColumnType"] = "VARCHAR";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 2000;
            TabDef_Cols_dr["isNullable"] = "TRUE";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            // Order is a reserved word in SQL, which is why the query builders above quote every
            // column name.
            TabDef_Cols_dr["ColumnName"] = "Order";
            TabDef_Cols_dr["ColumnType"] = "INT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            // This is an INT column but carries -1 as its length, while the other INT columns
            // carry 10.
            TabDef_Cols_dr["ColumnLength"] = -1;
            TabDef_Cols_dr["isNullable"] = "TRUE";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Refs_dr = TabDef_ds.Tables["Ref"].NewRow();
            TabDef_Refs_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            // A foreign key from this table back to itself. Because of it, tblItmEt is also listed
            // in eeListReferenceTables.
            TabDef_Refs_dr["ConstraintName"] = "FK_tblItmEt_tblItmEt"; //Keine Leerzeichen!
            TabDef_Refs_dr["ColumnName"] = "ItmEtVor_ID";
            TabDef_Refs_dr["RefTableName"] = "tblItmEt";
            TabDef_Refs_dr["RefColumnName"] = "ID_ItmEt";
            TabDef_ds.Tables["Ref"].Rows.Add(TabDef_Refs_dr);
            
            TabDef_Refs_dr = TabDef_ds.Tables["Ref"].NewRow();
            TabDef_Refs_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Refs_dr["ConstraintName"] = "FK_tblRptIt_tblItmEt"; //Keine Leerzeichen!
            TabDef_Refs_dr["ColumnName"] = "RptIt_ID";
            TabDef_Refs_dr["RefTableName"] = "tblRptIt";
            TabDef_Refs_dr["RefColumnName"] = "ID_RptIt";
            TabDef_ds.Tables["Ref"].Rows.Add(TabDef_Refs_dr);
            return TabDef_ds;
        }

        public static List<String> eeListReferenceTables = new List<String>(){"tblItmEt","tblRptIt"}; // Tabellen, die diese Tabelle referenziert, erzeugen Abh. im Tab-Kleid                                                                                                                        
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
