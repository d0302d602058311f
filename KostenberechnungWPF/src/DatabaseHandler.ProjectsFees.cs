/*
 * Reads and writes projects, person positions, fee tables, special services and billing entries in
 * SQL Server by building SQL text, with every quoted value passed through EscapeSql, and running
 * it through sqlClass. Project reads serialize a Globals.ProjektSettings object to JSON, overwrite
 * each property that has a non-empty column of the same name, and deserialize it again. Fee-table
 * and special-service inserts take their column lists from the JSON property names of the
 * in-memory objects. Shared state is Globals.HonorarTafelListe, Globals.HonorarTafelListeTGA,
 * Globals.auftragSettings and the ActualUser visibility filter. Some calls build on others:
 * InsertNewProject reads its row back through GetProject, and UpdateBesondereLeistungen hands
 * unsaved entries to CreateBesondereLeistungen.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using RenbeZa.norviRia;
using System.Windows;
using RenbeZa;
using ExtensionMethods;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Xml.Linq;

namespace KostenberechnungWPF
{
    public static partial class DatabaseHandler
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, so it's
        /// becomes it''s. A null value gives null, and concatenation or interpolation turns that
        /// into an empty literal ''.
        /// </summary>
        private static string EscapeSql(object value)
        {
            return value?.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Produces the string written into a JSON property from a database value. String values
        /// pass through unchanged unless the property being replaced already holds a Float or
        /// Integer token. Any other value, and any string headed for a numeric property, has its
        /// commas turned into points, so 1,25 becomes 1.25.
        /// </summary>
        private static string DbValueToJson(object value, JToken current)
        {
            string text = value.ToString();
            if (value is string && current.Type != JTokenType.Float && current.Type != JTokenType.Integer)
                return text;
            return text.Replace(",", ".");
        }

        /// <summary>
        /// Attaches a person to a position for the current Globals.auftragSettings.AufGw_ID. The
        /// position is found by its Bez text and created first if it does not exist. tblPersoPosit
        /// keeps at most one row per Perso_ID and AufGw_ID pair, so a second call replaces the
        /// position, remark, contact flag and rank.
        /// </summary>
        public static void SetPersoPos(string position, string bemerkung, string perso, bool ansprechpartner, int rang)
        {
            string query = "SELECT * from tblposit where Bez = '" + EscapeSql(position) + "'";
            var json = sqlClass.zFktGetDataFromSQL(query).toListJObject(); 
            int posid = 0;
            // An unknown position is inserted with Indexintern one above the current maximum and
            // appSelect 0. posid is passed by ref and read afterwards as the id of the new row.
            if(json.Count == 0)
            {
                query = "INSERT INTO Tblposit (Bez,Indexintern,appSelect) VALUES ('" + EscapeSql(position) + "',(SELECT max(indexintern) as maxi from tblPosit)+1,0)";
                sqlClass.zFktSetData(query, "", ref posid, 1000);
            }
            else
            {
                // If several positions share the same Bez, the first returned row supplies the id.
                posid = (int)json[0]["ID_Posit"];
            }
            // posid stays 0 when the insert reports no id, and then the person's assignment is not
            // written at all.
            if(posid <= 0)
            {
                return;
            }
            // The IF NOT EXISTS batch performs insert-or-update in a single round trip. The bool
            // ansprechpartner is interpolated as 'True' or 'False', text that SQL Server converts
            // to a bit value.
            string querybau = $@"         IF NOT EXISTS(SELECT Posit_ID FROM tblPersoPosit
                                                       WHERE Perso_ID = '{EscapeSql(perso)}' AND AufGw_ID = '{Globals.auftragSettings.AufGw_ID}')                                                     
                                           BEGIN
                                              INSERT INTO tblPersoPosit(Perso_ID, AufGw_ID, Posit_ID,Bemerkung,ProjAnspPart,Rang) VALUES('{EscapeSql(perso)}', '{Globals.auftragSettings.AufGw_ID}',
                                                '{posid}','{EscapeSql(bemerkung)}', '{ansprechpartner}','{rang}')
                                           END
                                       ELSE
                                            BEGIN
                                                UPDATE tblPersoPosit SET Posit_ID = '{posid}', Bemerkung = '{EscapeSql(bemerkung)}', ProjAnspPart = '{ansprechpartner}', Rang = '{rang}'
                                                WHERE AufGw_ID = '{Globals.auftragSettings.AufGw_ID}' AND Perso_ID = '{EscapeSql(perso)}'
                                            END ";
            sqlClass.zFktSetData(querybau);
        }


        /// <summary>
        /// Returns one JObject per person and position among the companies attached to the given
        /// AufGw. Each row carries company data, category, phone numbers and the person's emails
        /// joined by ", ".
        /// </summary>
        public static List<JObject> GetProjectBeteiligte(string aufgw)
        {
            // Companies without a category get ID_FiKat 99, 'ohne Kategorie' and IndexIntern 99.
            // The "or ... is null" clauses keep rows where a left join found nothing. Locked
            // logins, categories with IndexIntern 9 and persons that are not real, are blanko
            // cards or are test copies are filtered out. The outer "Position is Not null" filter
            // then drops anyone without a position row for this AufGw, including companies that
            // have no persons. STUFF with FOR XML PATH concatenates the email addresses and strips
            // the leading ", ".
            string query = $@"
                        SELECT * from (

                             select distinct tblFirma.ID_Firma, tblFirma.Name FirmaName, tblFirma.FirmaKuerzel FirmaKuerzel, 
                                     case when tblFiKat.ID_FiKat is null then 99 else tblFiKat.ID_FiKat end ID_FiKat, 
                                     case when tblFiKat.Bezeichnung is null then 'ohne Kategorie' else tblFiKat.Bezeichnung end Kategorie, 
                                     case when tblFiKat.IndexIntern is null then 99 else tblFiKat.IndexIntern end IndexIntern, 
                                     tblPerso.ID_Perso, tblPerso.Vorname + ' ' + tblPerso.Name PersonName, tblPerso.Kürzel, tblPerso.Telefon1, tblPerso.Telefon2, 
                                     tblPosit.ID_Posit, tblPosit.Bez Position, tblPersoPosit.Rang, tblPersoPosit.Bemerkung, 
                                     case when tblPersoPosit.ProjAnspPart is null then '0' else tblPersoPosit.ProjAnspPart end Ansprechpartner, 
                                     (select STUFF((select ', ' + Email from tblPersoEmail where tblPersoEmail.Perso_ID = tblPerso.ID_Perso FOR XML PATH('')),1,2,'')) Email 
                             from tblProje 
                             join tblAuftr on tblAuftr.Proje_ID = tblProje.ID_Proje 
                             join tblAuftrGwerk on tblAuftrGwerk.Auftr_ID = tblAuftr.ID_Auftr 
                             join tblFirmaAufGw on tblFirmaAufGw.AufGw_ID = tblAuftrGwerk.ID_AufGw 
                             join tblFirma on tblFirma.ID_Firma = tblFirmaAufGw.Firma_ID 
                             left join tblFirmaFiKat on tblFirmaFiKat.Firma_ID = tblFirma.ID_Firma 
                             left join tblFiKat on tblFiKat.ID_FiKat = tblFirmaFiKat.FiKat_ID 
                             left join tblPerso on tblPerso.Firma_ID = tblFirma.ID_Firma 
                             left join tblPersoAufGw on tblPersoAufGw.Perso_ID = tblPerso.ID_Perso 
                             left join tblPersoPosit on tblPersoPosit.Perso_ID = tblPerso.ID_Perso 
                             left join tblPosit on tblPosit.ID_Posit = tblPersoPosit.Posit_ID 
                             left join tblLogin on tblLogin.Perso_ID = tblPerso.ID_Perso 
                             where tblAuftrGwerk.ID_AufGw =  '{EscapeSql(aufgw)}' 
                               and (tblLogin.gesperrt = 0 or tblLogin.gesperrt is null)
                               and (tblPersoAufGw.AufGw_ID =  '{EscapeSql(aufgw)}' or tblPersoAufGw.AufGw_ID is null)
                               and (tblPersoPosit.AufGw_ID = '{EscapeSql(aufgw)}' or tblPersoPosit.AufGw_ID is null)
                               and (tblFirmaFiKat.AufGw_ID =  '{EscapeSql(aufgw)}' or tblFirmaFiKat.AufGw_ID is null)          
				              -- and tblAuftr.ID_Auftr = 20000011
                              -- and tblProje.ID_Proje =10000002
                               and ((tblPerso.Name != 'unknown' and tblPerso.isRealPerso = 1 and tblPerso.BlankoCard = 0 and tblPerso.Perso_ID_Test is null) or tblPerso.ID_Perso is null) 
                               and (tblFiKat.IndexIntern != 9 or tblFiKat.IndexIntern is null)  
                             )tmp where Position is Not null 
                             order by  FirmaName, Rang, PersonName;
                        
            ";
            return sqlClass.zFktGetDataFromSQL(query).toListJObject();
        }

        /// <summary>
        /// Lists project names together with their AufGw id. When a calculation order links the
        /// project to an AufGw, the Vorhaben name is shown instead of the project name.
        /// </summary>
        public static DataTable HoleDBProjekte()
        {
            string query = @"Select distinct (case when tblCalAuftr.AufGw_ID is null then Projekt else Vorhaben end) as Projekt,tblCalAuftr.AufGw_ID as ID_AufGw from tblcalProje   
                            left join tblCalAuftr on tblCalAuftr.CProj_ID = ID_CProj
                            left join tblAuftrGwerk on tblAuftrGwerk.ID_AufGw = tblCalAuftr.AufGw_ID
                              LEFT join tblAuftr on Auftr_ID = ID_Auftr			
                              ";
            // Users who are not admins and whose idfirma is not 30000000 see only AufGw rows they
            // are assigned to through tblPersoAufGw. That excludes projects without a linked
            // AufGw. The join can be appended here because the base query ends without a WHERE
            // clause.
            if (!ActualUser.IsAdmin && ActualUser.idfirma != 30000000)
            {
                query += $@"
                      left join tblPersoAufGw on ID_AufGw = tblPersoAufGw.AufGw_ID 
                      where Perso_ID = {ActualUser.persoid} and tblCalAuftr.AufGw_ID is not null
                    ";
            }
            return sqlClass.zFktGetDataFromSQL(query);
        }
        /// <summary>
        /// Lists every AufGw id with its Vorhaben. DISTINCT collapses the extra rows that the join
        /// to tblPersoAufGw produces for admins.
        /// </summary>
        public static DataTable HolAktiveDBProjekte()
        {
            string query = @"
                      SELECT Distinct ID_AufGw, Vorhaben from tblAuftrGwerk
                      LEFT join tblAuftr on Auftr_ID = ID_Auftr								
                      left join tblPersoAufGw on ID_AufGw = tblPersoAufGw.AufGw_ID                     
                            ";
            // Restricts the result to AufGw entries where the current person appears in
            // tblPersoAufGw.
            if (!ActualUser.IsAdmin && ActualUser.idfirma != 30000000)
            {
                query += $@"                    
                      where Perso_ID = {ActualUser.persoid} 
                    ";
            }
            return sqlClass.zFktGetDataFromSQL(query);
        }
        /// <summary>
        /// Returns only the project names from tblcalProje, with the same user restriction built
        /// from joins plus a WHERE clause.
        /// </summary>
        public static List<string> GetAllProjects()
        {
            string query = "Select distinct Projekt from tblcalProje";
            if (!ActualUser.IsAdmin && ActualUser.idfirma != 30000000)
            {
                query += $@"  left join tblCalAuftr on tblCalAuftr.CProj_ID = ID_CProj
                      left join tblAuftrGwerk on ID_AufGw = tblCalAuftr.AufGw_ID
                      left join tblPersoAufGw on ID_AufGw = tblPersoAufGw.AufGw_ID 
                      where Perso_ID = {ActualUser.persoid}
                    ";
            }
            List<string> proje = new List<string>();
            // If the query fails, a message box is shown and the list is returned empty.
            try
            {
                var tble = sqlClass.zFktGetDataFromSQL(query);

                foreach (DataRow t in tble.Rows)
                {
                    proje.Add(t["Projekt"].ToString()); 
                }

            }
            catch (Exception e)
            {
                MessageBox.Show("Probleme bei Verbindung mit DB \n" + e.Message, "Fehler DB");
            }
            return proje;
        }
        /// <summary>
        /// Refreshes every passed project object from tblcalProje in one query and returns the same
        /// list with its entries replaced.
        /// </summary>
        public static List<Globals.ProjektSettings> GetAllProjectsDB(List<Globals.ProjektSettings> proje)
        {
            // An empty list is returned at once, because it would produce the invalid SQL "IN ()".
            if(proje.Count == 0)
            {
                return proje;
            }
            string pstr = "";
            // Builds the quoted IN list, so the projects A and B give 'A','B', with a comma only
            // between items.
            foreach (var p in proje)
            {
                if (proje.IndexOf(p) < proje.Count - 1)
                    pstr += "'" + EscapeSql(p.Projekt) + "',";
                else
                    pstr += "'" + EscapeSql(p.Projekt) + "'";
            }
            string query = $@"Select * from tblcalProje 
                WHERE Projekt in ({pstr});";
            var dt = sqlClass.zFktGetDataFromSQL(query);
            foreach (DataRow row in dt.Rows)
            {
                var named = row["Projekt"].ToString();
                // Rows are matched to objects by project name. A row whose name matches no object
                // is logged and skipped. If several rows share a name, each one overwrites the
                // same list entry, so the last row wins.
                Globals.ProjektSettings ps = proje.Find(x => x.Projekt == named);
                if(ps == null)
                {
                    Console.WriteLine("Projekt " + named + " Ist in DB vorhanden, wird jedoch nicht erkannt?");
                    continue;
                }
                int index = proje.IndexOf(ps);
                // The object is round-tripped through JSON. Any property whose column is DBNull or
                // empty keeps its current value, because DBNull prints as an empty string. Every
                // serialized property must exist as a column, since row[key] throws for unknown
                // columns and this method does not catch it.
                var jsonob = JObject.Parse(JsonConvert.SerializeObject(ps));
                var enu = jsonob.GetEnumerator();
                for (int i = 0; i < jsonob.Count; i++)
                {
                    enu.MoveNext();
                    string key = enu.Current.Key.ToString();
                    if (row[key] != null && row[key].ToString().Length > 0)
                    {
                        // Decimal commas are turned into points so the string parses into the
                        // numeric properties; text columns such as names or addresses keep their
                        // commas.
                        jsonob[key] = DbValueToJson(row[key], jsonob[key]);
                    }
                }
                // The list slot receives a new object, so other references to the old settings
                // object do not see the refreshed values.
                proje[index] = jsonob.ToObject<Globals.ProjektSettings>();
            }
            return proje;
        }
        /// <summary>
        /// Fills one project object from the first tblcalProje row with the same Projekt name,
        /// using the same JSON round trip as GetAllProjectsDB.
        /// </summary>
        public static Globals.ProjektSettings GetProject(Globals.ProjektSettings proje)
        {
            string query = $@"Select * from tblcalProje 
                WHERE Projekt = '{EscapeSql(proje.Projekt)}' ";
            try
            {
                var dt = sqlClass.zFktGetDataFromSQL(query);
                var jsonob = JObject.Parse(JsonConvert.SerializeObject(proje));
                var enu = jsonob.GetEnumerator();
                for (int i = 0; i < jsonob.Count; i++)
                {
                    enu.MoveNext();
                    string key = enu.Current.Key.ToString();
                    // With no matching row, Rows[0] throws; the catch shows the message and the
                    // method returns the object unchanged.
                    if(dt.Rows[0][key] != null && dt.Rows[0][key].ToString().Length > 0)
                    {
                        jsonob[key] = DbValueToJson(dt.Rows[0][key], jsonob[key]);
                    }
                    
                }
                proje = jsonob.ToObject<Globals.ProjektSettings>();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
            return proje;
        }
        /// <summary>
        /// Writes every editable project field to the row identified by ID_CProj. Errors are shown
        /// in a message box and not passed on to the caller.
        /// </summary>
        public static void UpdateProject(Globals.ProjektSettings proje)
        {
            string query = @"UPDATE tblcalProje SET [Projekt] = '" + EscapeSql(proje.Projekt) + @"'
                      ,[ProjektKz] =   '" + EscapeSql(proje.ProjektKz) + @"'
                      ,[ProjektNr] =  '" + EscapeSql(proje.ProjektNr) + @"'
                      ,[ProjektNr_NSIG] = '" + EscapeSql(proje.ProjektNr_NSIG) + @"'
                      ,[Bauherr_Name] = '" + EscapeSql(proje.Bauherr_Name) + @"'
                      ,[Bauherr_Straße] =  '" + EscapeSql(proje.Bauherr_Straße) + @"'
                      ,[Bauherr_Nummer] =  '" + EscapeSql(proje.Bauherr_Nummer) + @"'
                      ,[Bauherr_Ort] =  '" + EscapeSql(proje.Bauherr_Ort) + @"'
                      ,[Bauherr_PLZ] =  '" + EscapeSql(proje.Bauherr_PLZ) + @"'
                      ,[Bauherr_Ansprechpartner] =  '" + EscapeSql(proje.Bauherr_Ansprechpartner) + @"'
                      ,[Bauherr_Position] = '" + EscapeSql(proje.Bauherr_Position) + @"'
                      ,[Gebäude_Art] =  '" + EscapeSql(proje.Gebäude_Art) + @"'
                      ,[Gebäude_Standart] =   '" + EscapeSql(proje.Gebäude_Standart) + @"'
                      ,[BPI_Quartal] = '" + EscapeSql(Globals.DecimaltoDB(proje.BPI_Quartal)) + @"'
                      ,[BPI_Aktuell] = '" + EscapeSql(Globals.DecimaltoDB(proje.BPI_Aktuell)) + @"'
                      ,[RegionalFaktor] =  '" + EscapeSql(Globals.DecimaltoDB(proje.RegionalFaktor)) + @"'
                      ,[ZahlungsZiel] = '" + EscapeSql(proje.ZahlungsZiel) + @"' 
                      ,[ZahlungTyp] = '" + EscapeSql(proje.ZahlungTyp) + @"' 
                      ,[ZahlungSkonto] = '" + EscapeSql(proje.ZahlungSkonto) + @"' 
                      ,[ZahlungSkontoZiel] = '" + EscapeSql(proje.ZahlungSkontoZiel) + @"' 
                      ,[BPISave] = '" + EscapeSql(proje.BPISave) + @"' 

                        WHERE [ID_CProj] = '" + EscapeSql(proje.ID_CProj) + @"'";
            try
            {
                sqlClass.zFktSetData(query);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Inserts a new tblcalProje row without an ID_CProj value and returns the object as read
        /// back by name. The returned object therefore carries the stored values, including the id.
        /// </summary>
        public static Globals.ProjektSettings InsertNewProject(Globals.ProjektSettings proje)
        {
            string query = @"Insert into tblcalProje ([Projekt]
                      ,[ProjektKz]
                      ,[ProjektNr]
                      ,[ProjektNr_NSIG]
                      ,[Bauherr_Name]
                      ,[Bauherr_Straße]
                      ,[Bauherr_Nummer]
                      ,[Bauherr_Ort]
                      ,[Bauherr_PLZ]
                      ,[Bauherr_Ansprechpartner]
                      ,[Bauherr_Position]
                      ,[Gebäude_Art]
                      ,[Gebäude_Standart]
                      ,[BPI_Quartal]
                      ,[BPI_Aktuell]
                      ,[RegionalFaktor]
                      ,[BPISave]
                      ,[ZahlungsZiel]
                    ,[ZahlungTyp]
                    ,[ZahlungSkonto]
                    ,[ZahlungSkontoZiel] ) VALUES ( 
                    '" + EscapeSql(proje.Projekt) + @"',
                    '" + EscapeSql(proje.ProjektKz) + @"',
                    '" + EscapeSql(proje.ProjektNr) + @"',
                    '" + EscapeSql(proje.ProjektNr_NSIG) + @"',
                    '" + EscapeSql(proje.Bauherr_Name) + @"',
                    '" + EscapeSql(proje.Bauherr_Straße) + @"',
                    '" + EscapeSql(proje.Bauherr_Nummer) + @"',
                    '" + EscapeSql(proje.Bauherr_Ort) + @"',
                    '" + EscapeSql(proje.Bauherr_PLZ) + @"',
                    '" + EscapeSql(proje.Bauherr_Ansprechpartner) + @"',
                    '" + EscapeSql(proje.Bauherr_Position) + @"',
                    '" + EscapeSql(proje.Gebäude_Art) + @"',
                    '" + EscapeSql(proje.Gebäude_Standart) + @"',
                    '" + EscapeSql(Globals.DecimaltoDB(proje.BPI_Quartal)) + @"',
                    '" + EscapeSql(Globals.DecimaltoDB(proje.BPI_Aktuell)) + @"',
                    '" + EscapeSql(Globals.DecimaltoDB(proje.RegionalFaktor)) + @"',
                    '" + EscapeSql(proje.BPISave) + @"',
                     '" + EscapeSql(proje.ZahlungsZiel) + @"',
                     '" + EscapeSql(proje.ZahlungTyp) + @"',
                     '" + EscapeSql(proje.ZahlungSkonto) + @"',
                     '" + EscapeSql(proje.ZahlungSkontoZiel) + @"'
                )";
            try
            {
                sqlClass.zFktSetData(query);
                // If the insert throws, the message is shown and the lookup at the return still
                // runs. In that case it returns an existing row of the same name if there is one,
                // or otherwise the object unchanged.
                proje = GetProject(proje);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
            return GetProject(proje);
        }
        /// <summary>
        /// A project counts as existing only when both Projekt and ProjektKz match. Errors show a
        /// message and yield false.
        /// </summary>
        public static bool ExistsProject(Globals.ProjektSettings proj)
        {
            string query = $@"Select * from tblcalProje 
                WHERE Projekt = '{EscapeSql(proj.Projekt)}'  AND [ProjektKz] = '{EscapeSql(proj.ProjektKz)}'";

            try
            {
                return sqlClass.zFktGetDataFromSQL(query).Rows.Count > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Checks whether any fee-table row exists for the order and TGA flag. Because the WHERE
        /// clause tests ID_CAftr, the left join only matches rows with an order. IsTGA is compared
        /// against 'True' or 'False'.
        /// </summary>
        public static bool ExistsHonorarTafel(int ID_CAuftr, bool TGA = false)
        {
            string query = $@"Select top 1 tblCalHonor.* from tblCalHonor left join tblCalAuftr on ID_CAftr = CAftr_ID WHERE ID_CAftr = {ID_CAuftr.ToString()} AND IsTGA = '{TGA.ToString()}'";

            try
            {
                return sqlClass.zFktGetDataFromSQL(query).Rows.Count > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Writes every entry of the in-memory fee table, the TGA list or the normal list depending
        /// on the flag, as one INSERT each. All the INSERTs are sent in a single batch.
        /// </summary>
        public static void CreateHonorartafel(int ID_CAuftr, bool TGA = false)
        {
            List<Globals.HonorarTafel> honor = TGA ? Globals.HonorarTafelListeTGA : Globals.HonorarTafelListe;
            string tquery = "";
            foreach (var p in honor)
            {
                string query = "INSERT INTO tblCalHonor (";
                string columns = "";
                var jsonob = JObject.Parse(JsonConvert.SerializeObject(p));
                var enu = jsonob.GetEnumerator();
                for (int i = 0; i < jsonob.Count; i++)
                {
                    enu.MoveNext();
                    string key = enu.Current.Key.ToString();
                    // Array properties and the ID_CHono key are left out. For example, an entry
                    // serializing to ID_CHono, CAftr_ID and Zone1von becomes INSERT INTO
                    // tblCalHonor (CAftr_ID,Zone1von) VALUES ('<order id>','<Zone1von>').
                    if (jsonob[key].GetType().Name == "JArray" || key == "ID_CHono")
                    {
                        continue;
                    }
                    query += key;
                    query += ",";
                    

                    // IsTGA and CAftr_ID come from the parameters rather than from the entry, so
                    // the same template list can be stored for any order.
                    if (key == "IsTGA")
                    {
                        columns += "'" + TGA.ToString() + "',";
                    }
                    else if (key == "CAftr_ID")
                    {
                        columns += "'" + ID_CAuftr.ToString() + "',";
                    }
                    else if(key == "DatumErstellt")
                    {
                        // The creation date is stored as dd.MM.yyyy text, the same form
                        // GetBesondereLeistungen produces for its dates.
                        columns += "'" + DateTime.Now.ToString("dd.MM.yyyy") + "',";

                    }
                    else
                    {
                       columns += "'" + EscapeSql(Globals.DecimaltoDB(jsonob[key].ToString())) + "',";
                    }
                }
                // Removes the trailing comma and opens the VALUES list, and the next block closes
                // it.
                if (query.EndsWith(","))
                {
                    query = query.Remove(query.Length - 1, 1);
                    query += ") VALUES (";
                }
                if (columns.EndsWith(","))
                {
                    columns = columns.Remove(columns.Length - 1, 1);
                    columns += ")";
                }
                query += columns;
                // Each statement goes on its own line with a terminating semicolon, so one
                // zFktSetData call runs them all.
                tquery += "\n" + query + ";";
            }
            try
            {
                sqlClass.zFktSetData(tquery);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Loads the fee-table rows for an order into the global list chosen by TGA. Rows are
        /// appended to what the list already holds, so a caller that wants only the stored rows
        /// must clear the list first.
        /// </summary>
        public static void GetHonorarTafel(int ID_CAuftr, bool TGA = false)
        {
            string query = $@"Select tblCalHonor.* from tblCalHonor left join tblCalAuftr on ID_CAftr = CAftr_ID WHERE ID_CAftr = {ID_CAuftr.ToString()} AND IsTGA = '{TGA.ToString()}'";

            try
            {
                foreach (DataRow dt in sqlClass.zFktGetDataFromSQL(query).Rows)
                {
                    Globals.HonorarTafel h = new Globals.HonorarTafel();

                    h.ID_CHono = Globals.DBToInt(dt["ID_CHono"]);
                    h.CAftr_ID = Globals.DBToInt(dt["CAftr_ID"]);
                    h.AnrechenbareKosten = Globals.DBToDecimal(dt["AnrechenbareKosten"]);
                    h.Zone1von = Globals.DBToDecimal(dt["Zone1von"]);
                    h.Zone1bis = Globals.DBToDecimal(dt["Zone1bis"]);
                    h.Zone2von = Globals.DBToDecimal(dt["Zone2von"]);
                    h.Zone2bis = Globals.DBToDecimal(dt["Zone2bis"]);
                    h.Zone3von = Globals.DBToDecimal(dt["Zone3von"]);
                    h.Zone3bis = Globals.DBToDecimal(dt["Zone3bis"]);
                    h.Zone4von = Globals.DBToDecimal(dt["Zone4von"]);
                    h.Zone4bis = Globals.DBToDecimal(dt["Zone4bis"]);
                    h.Zone5von = Globals.DBToDecimal(dt["Zone5von"]);
                    h.Zone5bis = Globals.DBToDecimal(dt["Zone5bis"]);
                    // IsTGA goes through DBToBool and DatumErstellt stays as the column's text,
                    // while ids and zone limits use DBToInt and DBToDecimal.
                    h.IsTGA = Globals.DBToBool(dt["IsTGA"]);
                    h.DatumErstellt = dt["DatumErstellt"].ToString();

                    if (TGA)
                    {
                        Globals.HonorarTafelListeTGA.Add(h);
                    }
                    else
                    {
                        Globals.HonorarTafelListe.Add(h);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Checks whether the order already has a special service with the given Nr.
        /// </summary>
        public static bool ExistsBesondereLeistungen(int ID_CAuftr, string Nr)
        {
            string query = $@"Select top 1 tblCalBeLei.* from tblCalBeLei left join tblCalAuftr on ID_CAftr = CAftr_ID WHERE ID_CAftr = {ID_CAuftr.ToString()} AND Nr = '{EscapeSql(Nr)}'";

            try
            {
                return sqlClass.zFktGetDataFromSQL(query).Rows.Count > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Inserts one special service for the order and then stores the new id and the order id on
        /// the passed object.
        /// </summary>
        public static void CreateBesondereLeistungen(Globals.AuftragSettings.BesondereLeistungenZahlung bes, int ID_CAuftr)
        {
            var jsonob = JObject.Parse(JsonConvert.SerializeObject(bes));
            var enu = jsonob.GetEnumerator();
            string query = "INSERT INTO tblCalBeLei (";
            string columns = "";
            for (int i = 0; i < jsonob.Count; i++)
            {
                enu.MoveNext();
                string key = enu.Current.Key.ToString();
                // Array properties and ID_CBeLe are not written; the column names come straight
                // from the JSON property names.
                if (jsonob[key].GetType().Name == "JArray" || key == "ID_CBeLe")
                {
                    continue;
                }
                query += key;
                query += ",";

                // Nr, Datum, Info and Beschreibung are stored as text; every other property is run
                // through DecimaltoDB as a number.
                if (key == "Nr" || key == "Datum" || key == "Info" || key == "Beschreibung")
                {
                    columns += "'" + EscapeSql(jsonob[key].ToString()) + "',";

                }
                else if (key == "CAftr_ID")
                {
                    columns += "'" + ID_CAuftr.ToString() + "',";
                }
                else
                {
                    columns += "'" + EscapeSql(Globals.DecimaltoDB(jsonob[key].ToString())) + "',";
                }
            }
            if (query.EndsWith(","))
            {
                query = query.Remove(query.Length - 1, 1);
                query += ") VALUES (";
            }
            if (columns.EndsWith(","))
            {
                columns = columns.Remove(columns.Length - 1, 1);
                columns += ")";
            }
            query += columns;

            try
            {
                int newid = -1;
                // newid is read after the call as the new row's id. A negative value throws,
                // carrying the query text, into the catch below, which shows it and skips the sort
                // update.
                sqlClass.zFktSetData(query, "" ,ref newid, 3000);
                if(newid < 0)
                {
                    throw new Exception(query);
                }
                // Sortierung becomes the number of non-null Sortierung values for the order,
                // including the new row. With two existing entries, the new one gets 3, which
                // places it last when GetBesondereLeistungen orders by Sortierung. The object's
                // own Sortierung property is not updated.
                string querysort = $@"UPDATE tblCalBeLei set Sortierung = (SELECT Count(Sortierung) from tblCalBeLei WHERE CAftr_ID = '{ID_CAuftr}') WHERE ID_CBeLe = '{newid}'";
                sqlClass.zFktSetData(querysort);
                bes.ID_CBeLe = newid;
                bes.CAftr_ID = ID_CAuftr;
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Deletes a special service only when the lookup finds it under the given order. If it is
        /// not found, a message is shown and nothing is deleted.
        /// </summary>
        public static void DeleteBesondereLeistungen(Globals.AuftragSettings.BesondereLeistungenZahlung zahlung, int ID_CAuftr)
        {
            string query = $@"Select top 1 tblCalBeLei.* from tblCalBeLei left join tblCalAuftr on ID_CAftr = CAftr_ID WHERE ID_CAftr = {ID_CAuftr.ToString()} AND ID_CBeLe = '{zahlung.ID_CBeLe.ToString()}'";

            try
            {
                if(sqlClass.zFktGetDataFromSQL(query).Rows.Count == 1)
                {
                    string delete = $@"DELETE from tblCalBeLei WHERE CAftr_ID = {ID_CAuftr} AND ID_CBeLe = '{zahlung.ID_CBeLe}'";
                    sqlClass.zFktSetData(delete);
                }
                else
                {
                    MessageBox.Show("Es wurde mehr als ein Eintrag festgestellt. Fehler bei der Löschung!");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Saves all special services of an order. Entries with an ID_CBeLe of 0 or less are
        /// inserted at once through CreateBesondereLeistungen, using aftrg when it is positive and
        /// auftr.ID_CAftr otherwise. All other entries are collected into one UPDATE batch.
        /// </summary>
        public static void UpdateBesondereLeistungen(Globals.AuftragSettings auftr, int aftrg = 0)
        {
            string query = "";
            foreach (var p in auftr.besondereLeistungen)
            {                
                if(p.ID_CBeLe <= 0)
                {
                    if(aftrg <=0)
                    {
                        CreateBesondereLeistungen(p, auftr.ID_CAftr);
                    }
                    else
                    {
                        CreateBesondereLeistungen(p, aftrg);
                    }
                    continue;
                }
                
                var jsonob = JObject.Parse(JsonConvert.SerializeObject(p));
                var enu = jsonob.GetEnumerator();
                string update = "UPDATE tblCalBeLei SET ";
                for (int i = 0; i < jsonob.Count; i++)
                {
                    enu.MoveNext();
                    string key = enu.Current.Key.ToString();
                    // The key columns ID_CBeLe and CAftr_ID are never changed by an update, and
                    // arrays are skipped as on insert.
                    if (jsonob[key].GetType().Name == "JArray" || key == "ID_CBeLe" || key == "CAftr_ID")
                        continue;
                    if(key == "Nr" || key == "Datum" || key == "Info" || key == "Beschreibung")
                    {
                        update += " " + key + "='" + EscapeSql(jsonob[key]?.ToString()) + "',";
                    }
                    else
                    {
                        update += " " + key + "='" + EscapeSql(Globals.DecimaltoDB(jsonob[key].ToString())) + "',";
                    }
                  
                }
                if (update.EndsWith(","))
                    update = update.Remove(update.Length - 1, 1);
                // Each UPDATE targets its row by ID_CBeLe alone.
                update += " WHERE ID_CBeLe = '" + p.ID_CBeLe.ToString() + "';";
                query += "\n" + update;
            }
            try
            {
                // When every entry was new, no UPDATE text was built and nothing more is sent.
                if (query.Length <=0)
                {
                    return;
                }
                sqlClass.zFktSetData(query);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Appends the order's special services to auftr.besondereLeistungen, sorted by Sortierung,
        /// without clearing entries already in the list.
        /// </summary>
        public static void GetBesondereLeistungen(int ID_CAuftr, Globals.AuftragSettings auftr)
        {
            string query = $@"Select tblCalBeLei.* from tblCalBeLei left join tblCalAuftr on ID_CAftr = CAftr_ID WHERE CAftr_ID = '{ID_CAuftr.ToString()}' order by Sortierung";

            try
            {
                foreach (DataRow dt in sqlClass.zFktGetDataFromSQL(query).Rows)
                {

                    Globals.AuftragSettings.BesondereLeistungenZahlung h = new Globals.AuftragSettings.BesondereLeistungenZahlung();

                    h.ID_CBeLe = Globals.DBToInt(dt["ID_CBeLe"]);
                    h.CAftr_ID = Globals.DBToInt(dt["CAftr_ID"]);
                    // Datum is parsed with the current culture and reformatted as dd.MM.yyyy. An
                    // empty or unparsable value throws, and the catch then stops the loop: rows
                    // read before the failure stay in the list.
                    h.Datum = DateTime.Parse(dt["Datum"].ToString()).ToString("dd.MM.yyyy");
                    h.Nr = dt["Nr"].ToString();
                    h.Beschreibung = dt["Beschreibung"].ToString();
                    h.Netto = Globals.DecimalToMask(dt["Netto"].ToString(), true);
                    // Bit columns print as "True" or "False", and DBNull prints as an empty
                    // string, so a null flag reads as false.
                    h.Info = dt["Info"].ToString() == "True";
                    h.Fett = dt["Fett"].ToString() == "True";
                    h.Kursiv = dt["Kursiv"].ToString() == "True";
                    h.Umbruch = dt["Umbruch"].ToString() == "True";
                    h.Unterstrich = dt["Unterstrich"].ToString() == "True";
                    h.Sortierung = Globals.DBToInt(dt["Sortierung"]);
                    auftr.besondereLeistungen.Add(h);

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Overload without Nr that checks whether the order has any special service at all.
        /// </summary>
        public static bool ExistsBesondereLeistungen(int ID_Aftr)
        {
            string query = $@"Select top 1 tblCalBeLei.* from tblCalBeLei left join tblCalAuftr on ID_CAftr = CAftr_ID WHERE ID_CAftr = {ID_Aftr.ToString()}";

            try
            {
                return sqlClass.zFktGetDataFromSQL(query).Rows.Count > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return false;
        }
        /// <summary>
        /// Inserts or updates the billing entry keyed by order and AR, storing the date, the nine
        /// LPH values and BesondereLeistungen as quoted text.
        /// </summary>
        public static bool UpdateRechnungsObjekt(Globals.AuftragSettings.AbrechnungsObjekt re, int auftrag)
        {
            string query = $@"
                               IF NOT EXISTS(SELECT* FROM tblCalRechg
                                               WHERE CAftr_ID = '{auftrag}'
                                               AND AR = '{EscapeSql(re.AR)}' )                                             
                                   BEGIN
                                       INSERT INTO tblCalRechg(CAftr_ID, AR, Datum,LPH1,LPH2,LPH3,LPH4,LPH5,LPH6,LPH7,LPH8,LPH9,BesondereLeistungen)
                                       VALUES( '{auftrag}', '{EscapeSql(re.AR)}', '{EscapeSql(re.Datum)}', '{EscapeSql(re.LPH1)}', '{EscapeSql(re.LPH2)}', '{EscapeSql(re.LPH3)}', '{EscapeSql(re.LPH4)}', '{EscapeSql(re.LPH5)}', '{EscapeSql(re.LPH6)}', '{EscapeSql(re.LPH7)}', '{EscapeSql(re.LPH8)}', '{EscapeSql(re.LPH9)}', '{EscapeSql(re.BesondereLeistungen)}');
                                   END
                                ELSE
                                    BEGIN
                                       UPDATE tblCalRechg SET LPH1 ='{EscapeSql(re.LPH1)}', LPH2 ='{EscapeSql(re.LPH2)}', LPH3 ='{EscapeSql(re.LPH3)}', LPH4 ='{EscapeSql(re.LPH4)}', LPH5 ='{EscapeSql(re.LPH5)}', LPH6 ='{EscapeSql(re.LPH6)}', LPH7 ='{EscapeSql(re.LPH7)}', LPH8 ='{EscapeSql(re.LPH8)}', LPH9 ='{EscapeSql(re.LPH9)}', 
                                                            Datum ='{EscapeSql(re.Datum)}', BesondereLeistungen ='{EscapeSql(re.BesondereLeistungen)}' WHERE CAftr_ID = '{auftrag}' AND AR = '{EscapeSql(re.AR)}';                                     
                                   END
                            ";

            // Returns true when the batch ran without an exception. Failures are written to the
            // log rather than shown in a message box, and the method returns false.
            try
            {
                sqlClass.zFktSetData(query);
                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "UpdateRechnungsObjekt");
                return false;
            }
        }
    }
}
