/*
 * Reads and writes construction-defect tickets (tblMngel) for the Auftrag held in
 * Globals.auftragSettings, by building SQL text with interpolated values and running it through
 * sqlClass. CreateTicket inserts a ticket whose number comes from a stored SQL fragment, may copy
 * another ticket's locations and picture links, then reloads and formats the new row. Other
 * methods attach tickets to a Begehung, switch ticket types on or off per Auftrag, and list
 * tickets by building part, room or a combined filter. Text values pass through EscapeSql before
 * they are placed between quotes, while int values are inserted directly.
 */
using RenbeZa.norviRia;
using ExtensionMethods;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace KostenberechnungWPF
{
    public static partial class DatabaseHandler
    {

        private static string EscapeSql(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal, e.g.
            // O'Brien becomes O''Brien; a null value gives null back through the ?. operator,
            // which string interpolation then turns into an empty string.
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Maps a ticket type id to the Namespace value under which tblQuery keeps the numbering
        /// query for that type; CreateTicket needs a matching tblQuery row because it reads Rows[0]
        /// of the result.
        /// </summary>
        private static string GetTicketTypeMangelNr(int id)
        {
            // The enum members are cast to int so the plain int id from callers can be switched on
            // directly.
            switch (id)
            {
                case (int)TicketTypeEnum.Mangel:
                    return "MangelData";
                case (int)TicketTypeEnum.BSK:
                    return "BSKData";
                case (int)TicketTypeEnum.Hinweis:
                    return "HinweisData";
                case (int)TicketTypeEnum.Abnahmen:
                    return "AbnahmenData";
                case (int)TicketTypeEnum.Bautenstand:
                    return "BautenstandData";
                case (int)TicketTypeEnum.Bedenken:
                    return "BedenkenData";
                case (int)TicketTypeEnum.Anordnungen:
                    return "Anordnungen/WeisungenData";
                case (int)TicketTypeEnum.Änderungen:
                    return "ÄnderungData";
                case (int)TicketTypeEnum.Equipment:
                    return "EquipmentData";
                case (int)TicketTypeEnum.Dokumentation:
                    return "DokumentationData";
                case (int)TicketTypeEnum.Wetter:
                    return "WetterData";
                case (int)TicketTypeEnum.Notiz:
                    return "NotizData";
                case (int)TicketTypeEnum.Restarbeit:
                    return "RestarbeitData";
                case (int)TicketTypeEnum.Auflage:
                    return "AuflageData";
                case (int)TicketTypeEnum.Unfall:
                    return "UnfallData";
                case (int)TicketTypeEnum.Schaden:
                    return "SchadenData";
                default:
                    // Ids with no case give an empty Namespace, so the tblQuery lookup depends on
                    // a row stored under that empty value.
                    return "";
            }
        }
            /// <summary>
            /// creates a new Ticket; when a ticket id to duplicate is given, its locations and pictures are copied to the new ticket
            /// </summary>
            /// <param name="title">the title (Mangel Bezeichnung)</param>
            /// <param name="beschreibung">the full text description</param>
            /// <param name="ersteller">the person which created it -> PersoID</param>
            /// <param name="gewerk">the gewerk id</param>
            /// <param name="vergabe">the vergabe id</param>
            /// <param name="prio">the prio id</param>
            /// <param name="status">the status id</param>
            /// <param name="kategorie">the kategory id</param>
            /// <param name="tickettyp">the id of the tickettype</param>
            /// <param name="mangel_loc">the location of the ticket</param>
            /// <param name="mangelDuplikat">the ticket id to be replicated</param>
            /// <param name="BC">barcode</param>
            /// <returns>Json Object representing the Ticket which was created</returns>
        public static JObject CreateTicket(string title, string beschreibung, int ersteller, int gewerk, int vergabe, int prio, int status, int kategorie, int tickettyp, string mangel_loc,
            string mangelDuplikat = "", string BC = "" )
        {
            // Fetches the stored SQL fragment (column Abfrage) named tblMngelNr for this ticket
            // type; it is later embedded as a subquery, so the database works out MangelNr while
            // inserting.
            string query = $"SELECT Abfrage\r\n                                  FROM[tblQuery]\r\n                                 WHERE Name = 'tblMngelNr' AND Namespace = '{GetTicketTypeMangelNr(tickettyp)}'";
            // Puts the current Auftrag id in place of the #AufGwId# placeholder and stores the
            // result in the shared static mangelNrSql before the insert below uses it.
            mangelNrSql = sqlClass.zFktGetDataFromSQL(query).Rows[0]["Abfrage"].ToString().Replace("#AufGwId#", Globals.auftragSettings.AufGw_ID.ToString());

            // Only passed by ref to zFktSetData; its value is not read again in this method.
            object records = new object();
            // The new Guid becomes ID_Mngel and is the key for the copied location and picture
            // rows and for reloading the ticket at the end.
            string key = Guid.NewGuid().ToString();
            string kennziffer = CreateKennziffer();
            // The 18 VALUES must stay in the same order as the column list. Optional ints become
            // NULL when they are 0 or less, and optional strings become NULL when empty. Zeitwert
            // and bearbeitet both get the server time, and the editor is ActualUser.persoid, not
            // ersteller. mangel_loc must not be null because its Length is read.
            string sql = $@"INSERT INTO tblmngel (ID_Mngel, MangelNr, Zeitwert, Perso_ID, Mangel_Loc, MglKa_ID, AufGw_ID,WeSta_ID_Abarbeitung,
                                                MangelBez,MangelBeschr,MglTy_ID, bearbeitet, Perso_ID_Bearbeiter, VerEi_ID,MglPr_ID, Kennziffer,BGwrk_ID, Barcode) 
                            VALUES ('{key}',({mangelNrSql}),GETDATE(), '{ersteller}' 
                            {((mangel_loc.Length > 0) ? ", '" + EscapeSql(mangel_loc) + "'" : ",  NULL ")}
                            {((kategorie > 0) ? ", '" + kategorie.ToString() + "'" : ",  NULL ")}
                            ,'{Globals.auftragSettings.AufGw_ID}'
                            {((status > 0) ? ", '" + status.ToString() + "'" : ",  NULL ")}
                            ,'{EscapeSql(title)}','{EscapeSql(beschreibung)}','{tickettyp}',
                            getdate(),'{ActualUser.persoid}'
                            {((vergabe > 0) ? ", '" + vergabe.ToString() + "'" : ", NULL ")}  
                            {((prio > 0) ? ", '" + prio.ToString() + "'" : ",  NULL ")}
                            ,'{kennziffer}'
                            {((gewerk > 0) ? ", '" + gewerk.ToString() + "'" : ",  NULL ")} 
                            {((!BC.IsEmptyOrNull()) ? ", '" + EscapeSql(BC) + "'" : ",  NULL ")} 
                            )";


            sqlClass.zFktSetData(sql, "", ref records, 10);



            System.Console.WriteLine(key);
            // Copying runs only after the insert, because the copied rows point to the new key.
            if (mangelDuplikat.Length > 0)
            {
                // Each location row of the source ticket is inserted again under a new ID_MglGs
                // for the new ticket, and an empty id field becomes NULL.
                foreach (JObject stockObject in GetMangelLokationFromID(mangelDuplikat))
                {
                    string gbStrKey = Guid.NewGuid().ToString();
                    sql = $@"INSERT INTO tblMngelGbStr (ID_MglGs,Mngel_ID,Hbaut_ID,HBaab_ID,HEtag_ID,Hraum_ID) VALUES ('{gbStrKey}','{key}',{(stockObject["Hbaut_ID"].ToString().Length > 0 ? " '" + EscapeSql(stockObject["Hbaut_ID"].ToString()) + "'" : " NULL ")},
                        {(stockObject["HBaAb_ID"].ToString().Length > 0 ? " '" + EscapeSql(stockObject["HBaAb_ID"].ToString()) + "'" : " NULL ")},{(stockObject["HEtag_ID"].ToString().Length > 0 ? " '" + EscapeSql(stockObject["HEtag_ID"].ToString()) + "'" : " NULL ")},
                            {(stockObject["HRaum_ID"].ToString().Length > 0 ? " '" + EscapeSql(stockObject["HRaum_ID"].ToString()) + "'" : " NULL ")})";
                    sqlClass.zFktSetData(sql);
                }

                // Only link rows are added, so the new ticket refers to the same DvCon picture
                // entries as the source ticket.
                foreach (JObject stockObject in GetMangelPictures(mangelDuplikat))
                {
                    sql = string.Format(@"INSERT INTO tblDvConMngel (DvCon_ID,Mngel_ID) VALUES ('{0}','{1}')", EscapeSql(stockObject["DvCon_ID"]?.ToString()), key);
                    sqlClass.zFktSetData(sql);
                }
            }
            // Reloads the new ticket through GetTicketFromType by its key, so the returned object
            // has the joined display columns and not just the inserted values.
            var s = GetTicketFromType(Globals.auftragSettings.AufGw_ID.ToString(), tickettyp, key);

            foreach (var s1 in s)
            {
                // Nr is the 1-based position in the list; IndexOf finds the element's own index.
                s1.Add("Nr", s.IndexOf(s1) + 1);
                // Prefixes the code with the type's Kuerzel, e.g. Kuerzel "M" and Kennziffer
                // "K7Q2ZA" give "M-K7Q2ZA".
                s1["Kennziffer"] = s1["Kuerzel"].ToString() + "-" + s1["Kennziffer"]?.ToString();
                // Removes line feeds and shortens the description for display with CutstringByInt,
                // using 25 and "..." as its length and suffix arguments.
                s1["MangelBeschr"] = Globals.CutstringByInt(s1["MangelBeschr"].ToString().Replace("\n", "").Replace("\n\r", ""), 25, "...");
            }
            // Reads the first element, so the reload must have returned at least one row.
            return s[0];
        }

        /// <summary>
        /// handles the object tblBeghgMngel --> which Begehung a Mangel belongs to; existing assignments of the ticket are removed first
        /// </summary>
        /// <param name="tick">ID of the ticket -> returned by CreateTicket </param>
        /// <param name="beghg">the ID of the begehung</param>
        /// <param name="verf">value stored as Verfolgen</param>
        /// <returns>true if the assignment was saved</returns>
        public static bool SetTicketBegehung(string tick, string beghg, bool verf)
        {
            // Removes every existing Begehung assignment of the ticket, so after this call the
            // ticket is linked only to beghg. This delete runs outside the try block, so an error
            // here goes to the caller instead of producing false.
            string sql = $@"DELETE from tblBeghgMngel where Mngel_ID = '{EscapeSql(tick)}'";
            sqlClass.zFktSetData(sql);
            // The exists guard keeps one row per Begehung and ticket pair. The bool verf is
            // written as the text 'True' or 'False'.
            sql = $@"if not exists(SELECT * from tblBeghgMngel WHERE Beghg_ID = '{EscapeSql(beghg)}' and Mngel_ID = '{EscapeSql(tick)}') 
                            BEGIN
                               INSERT INTO tblBeghgMngel (Beghg_ID,Mngel_ID,ID_BegMn,Verfolgen) VALUES ('{EscapeSql(beghg)}','{EscapeSql(tick)}',NEWID(), '{verf}')
                            END";
            // Only the insert is guarded; a failure is logged under the method name and reported
            // as false.
            try
            {
                sqlClass.zFktSetData(sql);
                return true;

            }catch (Exception ex)
            {
                Globals.WriteToLog(ex, "SetTicketBegehung");
                return false;
            }
        }
        /// <summary>
        /// creates a kennziffer of 6 characters: each character is the sum of a group of 5 characters of a Guid modulo 36
        /// </summary>
        /// <returns>short code for tickets</returns>
        public static string CreateKennziffer()
        {
            // An uppercase Guid without dashes has 32 hexadecimal characters.
            string s = Guid.NewGuid().ToString().ToUpper().Replace("-", "");
            string kzf = "";
            // 36 symbols, so indexes 0 to 35 stand for 0-9 and then A-Z.
            List<string> kennziffers = new List<string>() { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B",
            "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
            // i takes 0, 5, 10, 15, 20 and 25 because the loop stops before 30, which gives six
            // groups of five and a six-character code; the last two Guid characters are not used.
            for (int i = 0; i < s.Length - 2; i += 5)
            {
                int sum = 0;
                for (int k = 0; k <= 4; k++)
                {
                    // Adds character codes, e.g. group "0A1B2" gives 48+65+49+66+50 = 278, and 278
                    // % 36 = 26 picks "Q".
                    sum += s[i + k];
                }
                int code = sum % 36;
                kzf += kennziffers[code];
            }
            return kzf;
        }
        /// <summary>
        /// retuns a list of JObject containting the rows from tabel tblDvConOverlay of the ticket
        /// </summary>
        /// <returns>list of jsonobject containing the data of tblDvConOverlay</returns>
        /// <param name="mngel">Id of the ticket</param>
        public static List<JObject> GetTicketVerortung(string mngel)
        {
            // Returns every overlay row stored for the ticket, with no filter on type or Auftrag.
            string sql = $@"SELECT * from tblDvConOverlay WHERE Mngel_ID = '{EscapeSql(mngel)}'";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }
            /// <summary>
            /// retuns a list of tickets of the current Auftrag located in the given room
            /// </summary>
            /// <returns>list of jsonobject containting the data of the ticket</returns>
            /// <param name="raumID">the ID of the room in which u wanted to look for tickets</param>
        public static List<JObject> GetTicketFromRaum(string raumID)
        {
            // The left join on tblMngelGbStr returns one row per location record, so a ticket with
            // two location rows in this room appears twice. Bilder is the text 'True' when any
            // picture link exists. Only tickets of the current Auftrag are included.
            string sql = $@"SELECT tblMngel.*,tblMngelTypen.*, tblWebStatu.Nr + ' - ' + tblWebStatu.Text MglStatus, tblVerEi.VeNr +'-'+ tblVerEi.Bezeichnung as VerEi,
                        Geb.Bez as Geb, Eta.Bez as Eta, Rau.Codetext + '-' + Rau.Bez as Rau, tblMngelKateg.Bez as Kateg 
                        ,case when Exists(select top 1 DvCon_ID from tbldvconMngel WHERE tbldvconMngel.Mngel_ID = ID_Mngel ) then 'True' else 'False' end as Bilder 
                         from tblMngel 
                        left join tblMngelTypen on ID_MglTy = MglTy_ID
                        left join tblWebStatu on ID_WeSta = WeSta_ID_Abarbeitung
                        left join tblMngelKateg on ID_MglKa = MglKa_ID
                        left join tblMngelGbStr GebStr on ID_Mngel = GebStr.Mngel_ID
						left join tblHobBaute Geb on ID_Hbaut = GebStr.Hbaut_ID
						left join tblHobEtage Eta on ID_HEtag = GebStr.HEtag_ID
						left join tblHobRaume Rau on ID_HRaum = GebStr.HRaum_ID
                        left join tblVerEi on ID_VerEi = VerEi_ID
                            WHERE GebStr.Hraum_ID = '{EscapeSql(raumID)}' and tblMngel.AufGw_ID = '{Globals.auftragSettings.AufGw_ID}' ";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }
        /// <summary>
        /// Same query as the one-argument overload but without the Bilder column; the type filter
        /// is added only when typeID is non-empty, and typeID must not be null.
        /// </summary>
        public static List<JObject> GetTicketFromRaum(string raumID, string typeID)
        {
            string sql = $@"SELECT tblMngel.*,tblMngelTypen.*, tblWebStatu.Nr + ' - ' + tblWebStatu.Text MglStatus, tblVerEi.VeNr +'-'+ tblVerEi.Bezeichnung as VerEi,
                        Geb.Bez as Geb, Eta.Bez as Eta, Rau.Codetext + '-' + Rau.Bez as Rau, tblMngelKateg.Bez as Kateg   from tblMngel 
                        left join tblMngelTypen on ID_MglTy = MglTy_ID
                        left join tblWebStatu on ID_WeSta = WeSta_ID_Abarbeitung
                        left join tblMngelKateg on ID_MglKa = MglKa_ID
                        left join tblMngelGbStr GebStr on ID_Mngel = GebStr.Mngel_ID
						left join tblHobBaute Geb on ID_Hbaut = GebStr.Hbaut_ID
						left join tblHobEtage Eta on ID_HEtag = GebStr.HEtag_ID
						left join tblHobRaume Rau on ID_HRaum = GebStr.HRaum_ID
                        left join tblVerEi on ID_VerEi = VerEi_ID
                            WHERE GebStr.Hraum_ID = '{EscapeSql(raumID)}' and tblMngel.AufGw_ID = '{Globals.auftragSettings.AufGw_ID}' { (typeID.Length > 0 ? " and tblMngel.MglTy_ID = '" + EscapeSql(typeID) + "'" : "")}";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }
        /// <summary>
        /// Same shape as GetTicketFromRaum, but selects location rows by HNutz_ID; an empty typeID
        /// means all types.
        /// </summary>
        public static List<JObject> GetTicketFromNutz(string nutz, string typeID)
        {
            string sql = $@"SELECT tblMngel.*,tblMngelTypen.*, tblWebStatu.Nr + ' - ' + tblWebStatu.Text MglStatus, tblVerEi.VeNr +'-'+ tblVerEi.Bezeichnung as VerEi,
                        Geb.Bez as Geb, Eta.Bez as Eta, Rau.Codetext + '-' + Rau.Bez as Rau, tblMngelKateg.Bez as Kateg   from tblMngel 
                        left join tblMngelTypen on ID_MglTy = MglTy_ID
                        left join tblWebStatu on ID_WeSta = WeSta_ID_Abarbeitung
                        left join tblMngelKateg on ID_MglKa = MglKa_ID
                        left join tblMngelGbStr GebStr on ID_Mngel = GebStr.Mngel_ID
						left join tblHobBaute Geb on ID_Hbaut = GebStr.Hbaut_ID
						left join tblHobEtage Eta on ID_HEtag = GebStr.HEtag_ID
						left join tblHobRaume Rau on ID_HRaum = GebStr.HRaum_ID
                        left join tblVerEi on ID_VerEi = VerEi_ID
                            WHERE GebStr.HNutz_ID = '{EscapeSql(nutz)}' and tblMngel.AufGw_ID = '{Globals.auftragSettings.AufGw_ID}' { (typeID.Length > 0 ? " and tblMngel.MglTy_ID = '" + EscapeSql(typeID) + "'" : "")}";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }
        /// <summary>
        /// Same query selecting location rows by HFlch_ID; an empty typeID means all types.
        /// </summary>
        public static List<JObject> GetTicketFromFläche(string fläche, string typeID)
        {
            string sql = $@"SELECT tblMngel.*,tblMngelTypen.*, tblWebStatu.Nr + ' - ' + tblWebStatu.Text MglStatus, tblVerEi.VeNr +'-'+ tblVerEi.Bezeichnung as VerEi,
                        Geb.Bez as Geb, Eta.Bez as Eta, Rau.Codetext + '-' + Rau.Bez as Rau, tblMngelKateg.Bez as Kateg   from tblMngel 
                        left join tblMngelTypen on ID_MglTy = MglTy_ID
                        left join tblWebStatu on ID_WeSta = WeSta_ID_Abarbeitung
                        left join tblMngelKateg on ID_MglKa = MglKa_ID
                        left join tblMngelGbStr GebStr on ID_Mngel = GebStr.Mngel_ID
						left join tblHobBaute Geb on ID_Hbaut = GebStr.Hbaut_ID
						left join tblHobEtage Eta on ID_HEtag = GebStr.HEtag_ID
						left join tblHobRaume Rau on ID_HRaum = GebStr.HRaum_ID
                        left join tblVerEi on ID_VerEi = VerEi_ID
                            WHERE GebStr.HFlch_ID = '{EscapeSql(fläche)}' and tblMngel.AufGw_ID = '{Globals.auftragSettings.AufGw_ID}' { (typeID.Length > 0 ? " and tblMngel.MglTy_ID = '" + EscapeSql(typeID) + "'" : "")}";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }
        /// <summary>
        /// Same query selecting location rows by HEtag_ID; the floor name Eta is joined from that
        /// same location row.
        /// </summary>
        public static List<JObject> GetTicketFromEtage(string etage, string typeID)
        {
            string sql = $@"SELECT tblMngel.*,tblMngelTypen.*, tblWebStatu.Nr + ' - ' + tblWebStatu.Text MglStatus, tblVerEi.VeNr +'-'+ tblVerEi.Bezeichnung as VerEi,
                        Geb.Bez as Geb, Eta.Bez as Eta, Rau.Codetext + '-' + Rau.Bez as Rau, tblMngelKateg.Bez as Kateg   from tblMngel 
                        left join tblMngelTypen on ID_MglTy = MglTy_ID
                        left join tblWebStatu on ID_WeSta = WeSta_ID_Abarbeitung
                        left join tblMngelKateg on ID_MglKa = MglKa_ID
                        left join tblMngelGbStr GebStr on ID_Mngel = GebStr.Mngel_ID
						left join tblHobBaute Geb on ID_Hbaut = GebStr.Hbaut_ID
						left join tblHobEtage Eta on ID_HEtag = GebStr.HEtag_ID
						left join tblHobRaume Rau on ID_HRaum = GebStr.HRaum_ID
                        left join tblVerEi on ID_VerEi = VerEi_ID
                            WHERE GebStr.HEtag_ID = '{EscapeSql(etage)}' and tblMngel.AufGw_ID = '{Globals.auftragSettings.AufGw_ID}' { (typeID.Length > 0 ? " and tblMngel.MglTy_ID = '" + EscapeSql(typeID) + "'" : "")}";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }
        /// <summary>
        /// Same query selecting location rows by HBaAb_ID; an empty typeID means all types.
        /// </summary>
        public static List<JObject> GetTicketFromAbschnitt(string absch, string typeID)
        {
            string sql = $@"SELECT tblMngel.*,tblMngelTypen.*, tblWebStatu.Nr + ' - ' + tblWebStatu.Text MglStatus, tblVerEi.VeNr +'-'+ tblVerEi.Bezeichnung as VerEi,
                        Geb.Bez as Geb, Eta.Bez as Eta, Rau.Codetext + '-' + Rau.Bez as Rau, tblMngelKateg.Bez as Kateg   from tblMngel 
                        left join tblMngelTypen on ID_MglTy = MglTy_ID
                        left join tblWebStatu on ID_WeSta = WeSta_ID_Abarbeitung
                        left join tblMngelKateg on ID_MglKa = MglKa_ID
                        left join tblMngelGbStr GebStr on ID_Mngel = GebStr.Mngel_ID
						left join tblHobBaute Geb on ID_Hbaut = GebStr.Hbaut_ID
						left join tblHobEtage Eta on ID_HEtag = GebStr.HEtag_ID
						left join tblHobRaume Rau on ID_HRaum = GebStr.HRaum_ID
                        left join tblVerEi on ID_VerEi = VerEi_ID
                            WHERE GebStr.HBaAb_ID = '{EscapeSql(absch)}' and tblMngel.AufGw_ID = '{Globals.auftragSettings.AufGw_ID}' { (typeID.Length > 0 ? " and tblMngel.MglTy_ID = '" + EscapeSql(typeID) + "'" : "")}";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }
        /// <summary>
        /// Same query selecting location rows by HBaut_ID; typeID defaults to "", so callers can
        /// leave it out to get every type.
        /// </summary>
        public static List<JObject> GetTicketFromGebäude(string baute, string typeID = "")
        {
            string sql = $@"SELECT tblMngel.*,tblMngelTypen.*, tblWebStatu.Nr + ' - ' + tblWebStatu.Text MglStatus, tblVerEi.VeNr +'-'+ tblVerEi.Bezeichnung as VerEi,
                        Geb.Bez as Geb, Eta.Bez as Eta, Rau.Codetext + '-' + Rau.Bez as Rau, tblMngelKateg.Bez as Kateg   from tblMngel 
                        left join tblMngelTypen on ID_MglTy = MglTy_ID
                        left join tblWebStatu on ID_WeSta = WeSta_ID_Abarbeitung
                        left join tblMngelKateg on ID_MglKa = MglKa_ID
                        left join tblMngelGbStr GebStr on ID_Mngel = GebStr.Mngel_ID
						left join tblHobBaute Geb on ID_Hbaut = GebStr.Hbaut_ID
						left join tblHobEtage Eta on ID_HEtag = GebStr.HEtag_ID
						left join tblHobRaume Rau on ID_HRaum = GebStr.HRaum_ID
                        left join tblVerEi on ID_VerEi = VerEi_ID
                            WHERE GebStr.HBaut_ID = '{EscapeSql(baute)}' and tblMngel.AufGw_ID = '{Globals.auftragSettings.AufGw_ID}' {(typeID.Length > 0 ? " and tblMngel.MglTy_ID = '" + EscapeSql(typeID) + "'" : "")}";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// takes an id and marks a tickettype as inaktiv for the current Auftrag by deleting its entry, unless tickets of this type exist
        /// </summary>
        /// <returns>saved or not</returns>
        /// <param name="idMglTyp"> the ID of the mangel type</param>
        public static bool SetTicketTypeInAktiv(string idMglTyp)
        {           
            // Any ticket of this type in the current Auftrag blocks deactivation.
            string sql = string.Format(@"SELECT * from tblMngel where MglTy_ID = '{0}' and AufGw_ID = '{1}'", EscapeSql(idMglTyp), Globals.auftragSettings.AufGw_ID);           
            if (sqlClass.zFktGetDataFromSQL(sql).Rows.Count > 0)
            {
                
                    // Returns false without changing anything, the same result a failed delete
                    // gives.
                    return false;

            }
            // Removing the link row for the type and Auftrag is what marks the type as inactive;
            // GetTicketTypen then reports Aktiv as 'False'.
            sql = string.Format(@"DELETE from  tblMngelTypenAufGw WHERE MngTy_ID ='{0}' AND AufGw_ID = '{1}'", EscapeSql(idMglTyp),Globals.auftragSettings.AufGw_ID);
            try {
                sqlClass.zFktSetData(sql);
                // Called only after the delete succeeded.
                Globals.SavedScreen();
                return true;
            } catch (Exception ex)
            {
                Globals.WriteToLog(ex, "SetTicketTypeInAktiv");
                return false;
            }
        }
        /// <summary>
        /// marks a tickettype as aktiv for the current Auftrag, inserting its entry unless it already exists
        /// </summary>
        /// <returns>true or false if the operatuion was sucessfull</returns>
        /// <param name="idMglTyp">ID of the tickettype, u wanted to set as active</param>
        public static bool SetTicketTypeAktiv(string idMglTyp)
        {
            // The four format arguments repeat the same two values for the check and the insert.
            // The guard keeps at most one link row per type and Auftrag, so calling this again for
            // an active type changes nothing and still returns true.
            string sql = string.Format(@"if not exists(SELECT * from tblMngelTypenAufGw WHERE MngTy_ID ='{0}' AND AufGw_ID = '{1}') 
                            BEGIN
                                Insert into tblMngelTypenAufGw (MngTy_ID, AufGw_ID) VALUES ('{2}','{3}') 
                            END", EscapeSql(idMglTyp), Globals.auftragSettings.AufGw_ID, EscapeSql(idMglTyp), Globals.auftragSettings.AufGw_ID);
            try
            {
                sqlClass.zFktSetData(sql);
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "SetTicketTypeAktiv");
                return false;
            }
            // Reached only when the statement did not throw.
            Globals.SavedScreen();
            return true;
        }

        /// <summary>
        /// retuns a list of JObject containig the rows from tblMngelTypen with a flag whether the type is aktiv for the current Auftrag
        /// </summary>
        /// <returns>list of jsonobject</returns>
        public static List<JObject> GetTicketTypen()
        {
            // The Auftrag condition sits in the ON clause, so every type is returned and types
            // without a link row get Aktiv 'False'; putting it in WHERE would drop them.
            string query = $@"SELECT tblMngelTypen.*, (case when (tblMngelTypenAufGw.ID_MTyAG is null) then 'False' else 'True' end) as Aktiv from tblMngelTypen 
                left join tblMngelTypenAufGw on ID_MglTy = tblMngelTypenAufGw.MngTy_ID and AufGw_ID = '{Globals.auftragSettings.AufGw_ID}'
                order by ID_MglTy ";
            return sqlClass.zFktGetDataFromSQL(query).toListJObject();
        }

        /// <summary>
        /// retuns a list of JObject containig the rows from tblMngelTypen assigned to the Auftraggeber
        /// </summary>
        /// <returns>list of jsonobject</returns>
        /// <param name="aufgw">ID of Auftraggeber</param>
        public static List<JObject> GetTicketTypenFromAufgw(string aufgw)
        {
            // Here the Auftrag test is in WHERE, so only linked types are returned, and SELECT *
            // also brings the link table's columns.
            string query = @"SELECT * from tblMngelTypen 
               left join tblMngelTypenAufGw on ID_MglTy = tblMngelTypenAufGw.MngTy_ID
                where aufgw_ID = '" + EscapeSql(aufgw) + "' order by ID_MglTy ";
            return sqlClass.zFktGetDataFromSQL(query).toListJObject();
        }


        /// <summary>
        ///          <b>builds up a query consisting of the basic sql query of selecting the mangel columns and join logic,
        ///         followed by a WHERE statement based on the parameters provided</b>
        /// </summary>
        /// <param name="aufgw"></param>
        /// <param name="baute"></param>
        /// <param name="absch"></param>
        /// <param name="etage"></param>
        /// <param name="fläche"></param>
        /// <param name="nutz"></param>
        /// <param name="raumID"></param>
        /// <param name="type">type of ticket </param>
        /// <param name="kateg">category of ticket</param>
        /// <param name="status"></param>
        /// <param name="prio"></param>
        /// <param name="vergabe"></param>
        /// <param name="gewerk"></param>
        /// <returns>returns a list of the Tickets found after execution of the query</returns>
        public static List<JObject> GetTicketFromFilter(string aufgw, int baute, int absch, int etage, int fläche, int nutz, int raumID, int
            type, string kateg, string status, string prio, string vergabe,string gewerk)
        {
            // distinct removes rows repeated by the location and Begehung joins. Rau, Geb and Eta
            // each collect the distinct names across all location rows of a ticket with FOR XML
            // PATH, and STUFF removes the leading ", ", e.g. ", 101 - Flur, 102 - Bad" becomes
            // "101 - Flur, 102 - Bad". Bilder counts only active documents with the given
            // KenZi_ID. Verortung is 'poi' when an overlay with Typ other than 'ST' exists. Int
            // filters apply when above 0 and string filters when non-empty, so string arguments
            // must not be null. A ticket in several Begehungen yields one row per title.
            string sql = $@"SELECT distinct tblMngel.*,tblMngelTypen.*, tblWebStatu.Nr + ' - ' + tblWebStatu.Text MglStatus, tblVerEi.VeNr +'-'+ tblVerEi.Bezeichnung as VerEi,
                           STUFF((SELECT distinct ', ' + tblHobRaume.Codetext + ' - ' +  tblHobRaume.Bez
                           FROM tblMngelGbStr g
		                   left join tblHobRaume on ID_HRaum = g.HRaum_ID
                           WHERE g.Mngel_ID = tblMngel.ID_Mngel
                           FOR XML PATH('')), 1, 2, '') AS Rau,

		                    STUFF((SELECT distinct ', ' + tblHobBaute.Bez
                           FROM tblMngelGbStr g
		                   left join tblHobBaute on ID_Hbaut = g.Hbaut_ID
                           WHERE g.Mngel_ID = tblMngel.ID_Mngel
                           FOR XML PATH('')), 1, 2, '') AS Geb,

		                      STUFF((SELECT distinct ', ' + tblHobEtage.Bez
                           FROM tblMngelGbStr g
		                   left join tblHobEtage on ID_HEtag = g.HEtag_ID
                           WHERE g.Mngel_ID = tblMngel.ID_Mngel
                           FOR XML PATH('')), 1, 2, '') AS Eta,  

                            tblMngelKateg.Bez as Kateg                         
                         ,case when Exists(
                            select top 1 tbldvconMngel.DvCon_ID from tbldvconMngel 
			                left join tblDvCon on ID_DvCon = tblDvConMngel.DvCon_ID
                            left join tblDvDok on tblDvDok.DvCon_ID = ID_DvCon
			                WHERE tbldvconMngel.Mngel_ID = ID_Mngel  and KenZi_ID = 'PD-D-05' and AktivCont = 1
                        ) then 'True' else 'False' end as Bilder , tblBeghg.Titel as Begehung,
                          case when Exists(
                            select top 1 tblDvConOverlay.ID_DcOvr from tblDvConOverlay 					          
			                WHERE tblDvConOverlay.Mngel_ID = ID_Mngel and  tblDvConOverlay.Typ != 'ST'
                        ) then 'poi' else null end as Verortung
                        from tblMngel 
                        left join tblMngelTypen on ID_MglTy = MglTy_ID
                        left join tblWebStatu on ID_WeSta = WeSta_ID_Abarbeitung
                        left join tblMngelKateg on ID_MglKa = MglKa_ID
                        left join tblMngelGbStr GebStr on ID_Mngel = GebStr.Mngel_ID
						left join tblHobBaute Geb on ID_Hbaut = GebStr.Hbaut_ID
						left join tblHobEtage Eta on ID_HEtag = GebStr.HEtag_ID
						left join tblHobRaume Rau on ID_HRaum = GebStr.HRaum_ID
                        left join tblVerEi on ID_VerEi = VerEi_ID
                        left join tblBeghgMngel on ID_Mngel = tblBeghgMngel.Mngel_ID
						left join tblBeghg on ID_Beghg = tblBeghgMngel.Beghg_ID
                        where tblMngel.AufGw_ID = '" + EscapeSql(aufgw) + @"'  
                        " + ((type > 0) ? string.Format(@" and tblMngel.MglTy_ID = '{0}'", type) : "") + @"

                        " + ((baute > 0) ? string.Format(@" and GebStr.HBaut_ID = '{0}'", baute) : "") + @"
                        " + ((absch > 0) ? string.Format(@" and GebStr.HBaAb_ID = '{0}'", absch) : "") + @"
                        " + ((etage > 0) ? string.Format(@" and GebStr.HEtag_ID = '{0}'", etage) : "") + @"
                        " + ((fläche > 0) ? string.Format(@" and GebStr.HFlch_ID = '{0}'", fläche) : "") + @"
                        " + ((nutz > 0) ? string.Format(@" and GebStr.HNutz_ID = '{0}'", nutz) : "") + @"
                        " + ((raumID > 0) ? string.Format(@" and GebStr.Hraum_ID = '{0}'", raumID) : "") + @"
                        
                        " + ((kateg.Length > 0) ? " and MglKa_ID = '" + EscapeSql(kateg) + "'" : "") + @"
                        " + ((status.Length > 0) ? " and WeSta_ID_Abarbeitung = '" + EscapeSql(status) + "'" : "") + @"
                        " + ((prio.Length > 0) ? " and MglPr_ID = '" + EscapeSql(prio) + "'" : "") + @"
                        " + ((vergabe.Length > 0) ? " and VerEi_ID = '" + EscapeSql(vergabe) + "'" : "") + @"
                        " + ((gewerk.Length > 0) ? " and BGwrk_ID = '" + EscapeSql(gewerk) + "'" : "") + @"
";

            // Location filters test single location rows, but the listed Rau, Geb and Eta names
            // still cover every location row of a matching ticket.
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }
     }
}
