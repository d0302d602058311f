using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renviNo
{
   // create by createClassChkNSDatabase
	public static class chk_tblHstry
	{
	
        /// <summary>
        /// The query can be limited in two ways. With param holding a Data_ID and the type "MNG",
        /// it is limited to the history of that one defect. Otherwise, with addAufGwWhere and the
        /// type "MNG", it is limited to the defects of one AufGw. In every other case, including a
        /// null param, it returns all history rows with no filter.
        /// </summary>
        public static string fktGetSqlQuery( Boolean addAufGwWhere = true, sqlQueryParameter param = null)
        {
            object data_ID = null;
            string dataIdTyp = null;
            // Lists the only DataIdTyp values that add a join. Any other type falls through to the
            // query without a filter.
            List<string> ListDataIdTypen = new List<string>() {"MNG"};
            if (param != null) {
                data_ID = param.Data_ID;
                dataIdTyp = param.DataIdTyp;
            }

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

            sql = "Select tblHstry." + string.Join(", tblHstry.", listColumns);
        // Adds a display column in the form "Name, Vorname (FirmaKuerzel)", for example "Meier,
        // Anna (ABC)". In SQL, if any of the three parts is NULL, the whole string becomes NULL.
        sql += " ,tblPerso.Name + ', ' + tblPerso.Vorname + ' ('+tblFirma.FirmaKuerzel+')' as Person ";
            sql += " from tblHstry ";

            // These are left joins. A history row whose Perso_ID is NULL, or has no match in
            // tblPerso or tblFirma, is kept in the result with a NULL Person column.
            sql += " left join tblPerso on ID_Perso = tblHstry.Perso_ID  left join tblFirma on ID_Firma = Firma_ID";

            if (data_ID != null && ListDataIdTypen.Contains(dataIdTyp))
            {
                if (dataIdTyp == "MNG")
                {
                    // Links a history row to a defect through the text columns Tabelle and
                    // Referenz_ID. Only rows written for 'tblMngel' are kept. Referenz_ID is a
                    // VARCHAR, so the match depends on how the database converts between the two
                    // columns.
                    sql += " join tblMngel on Tabelle = 'tblMngel' and ID_Mngel = Referenz_ID ";
                    // The id is written into the ON clause as a quoted literal, with each '
                    // doubled. For example, 12'3 becomes '12''3'. Because this is an inner join,
                    // only the history of that one defect remains.
                    sql = sql + " and tblMngel.ID_Mngel = '" + data_ID.ToString().Replace("'", "''") + "' ";
                }
                else
                {
                    
                }
            }
            else if (addAufGwWhere && ListDataIdTypen.Contains(dataIdTyp))
            {

                if (dataIdTyp == "MNG")
                {
                    sql += " join  tblMngel on Tabelle = 'tblMngel' and ID_Mngel = Referenz_ID ";
                    // Limits the result to the history of defects belonging to the AufGw bound to
                    // the placeholder. Here the column is qualified with tblMngel, because
                    // tblPerso or tblFirma could also carry a column with that name.
                    sql = sql + " where tblMngel.AufGw_ID = " + eeAufGwPlaceholder;
                }
                else
                {
                    
                }
                
            }
            else
            {
                            }

            return sql ;
        }
        
        /// <summary>
        /// Returns only the plain columns of tblHstry, with no Person column, no joins and no
        /// filter. Both parameters are ignored.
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

            sql = "Select tblHstry." + string.Join(", tblHstry.", listColumns);

            sql += " from tblHstry ";
            

            return sql ;
        }
        

        public static DataSet fktGetTableDef()
        {
            DataSet TabDef_ds = new zClassDsEmptyTableDef();
            DataRow TabDef_Tables_dr;
            DataRow TabDef_Cols_dr;
            DataRow TabDef_Refs_dr;

            TabDef_Tables_dr = TabDef_ds.Tables["Tab"].NewRow();
            string sss = "tblHstry";
            TabDef_Tables_dr["TableName"] = sss;
            TabDef_ds.Tables["Tab"].Rows.Add(TabDef_Tables_dr);

            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();
            //Index
            TabDef_Cols_dr["ColumnName"] = "ID_Hstry";
            // The flags of this table use "TRUE"/"FALSE" in upper case, while other tables use
            // "True"/"False". Whoever reads them must compare without regard to case.
            TabDef_Cols_dr["isPK"] = "TRUE";
            TabDef_Cols_dr["PKname"] = "PK_tblHstry";
            TabDef_Cols_dr["ColumnType"] = "INT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 10;
            TabDef_Cols_dr["isNullable"] = "FALSE";
			TabDef_Cols_dr["AutoIncStart"] = 1;
            TabDef_Cols_dr["AutoInc"] = 1;
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "Tabelle";
            TabDef_Cols_dr["ColumnType"] = "VARCHAR";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 50;
            TabDef_Cols_dr["isNullable"] = "TRUE";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "Spalte";
            TabDef_Cols_dr["ColumnType"] = "VARCHAR";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 50;
            TabDef_Cols_dr["isNullable"] = "TRUE";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "WertAlt";
            TabDef_Cols_dr["ColumnType"] = "VARCHAR";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 5000;
            TabDef_Cols_dr["isNullable"] = "TRUE";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "WertNeu";
            TabDef_Cols_dr["ColumnType"] = "VARCHAR";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 5000;
            TabDef_Cols_dr["isNullable"] = "TRUE";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "Perso_ID";
            TabDef_Cols_dr["ColumnType"] = "INT";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 10;
            TabDef_Cols_dr["isNullable"] = "TRUE";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            TabDef_Cols_dr["ColumnName"] = "Datum";
            TabDef_Cols_dr["ColumnType"] = "DATETIME";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 0;
            TabDef_Cols_dr["isNullable"] = "TRUE";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Cols_dr = TabDef_ds.Tables["Col"].NewRow();            
            // This column holds the key of the changed row as text, so keys of any type can be
            // stored. The Tabelle column names the table that key belongs to. No foreign key is
            // declared, because the target table varies from row to row.
            TabDef_Cols_dr["ColumnName"] = "Referenz_ID";
            TabDef_Cols_dr["ColumnType"] = "VARCHAR";
            TabDef_Cols_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Cols_dr["ColumnLength"] = 50;
            TabDef_Cols_dr["isNullable"] = "TRUE";
            TabDef_ds.Tables["Col"].Rows.Add(TabDef_Cols_dr);

            TabDef_Refs_dr = TabDef_ds.Tables["Ref"].NewRow();
            TabDef_Refs_dr["Tables_ID"] = TabDef_Tables_dr["ID_Tables"];
            TabDef_Refs_dr["ConstraintName"] = "FK_tblPerso_tblHstry"; //Keine Leerzeichen!
            TabDef_Refs_dr["ColumnName"] = "Perso_ID";
			TabDef_Refs_dr["RefTableName"] = "tblPerso";
            TabDef_Refs_dr["RefColumnName"] = "ID_Perso";
            TabDef_ds.Tables["Ref"].Rows.Add(TabDef_Refs_dr);
            return TabDef_ds;
        }

        public static List<String> eeListReferenceTables = new List<String>(){"tblPerso"}; // Tabellen, die diese Tabelle referenziert, erzeugen Abh. im Tab-Kleid                                                                                                                        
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
