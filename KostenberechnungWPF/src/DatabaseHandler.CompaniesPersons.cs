using ExtensionMethods;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace KostenberechnungWPF
{
    /// <summary>
    /// Firmen, Adressen und Personen (tblFirma, tblAdres, tblPerso, tblPersoEmail, tblLogin, ...).
    /// </summary>
    public static partial class DatabaseHandler
    {
        /// <summary>
        /// Führt sql mit den Werten als Parameter @p0, @p1, ... aus und gibt die gelesenen Zeilen zurück
        /// (auch für INSERT/UPDATE/DELETE; ein anschließendes SELECT liefert z. B. die neue ID).
        /// </summary>
        internal static DataTable SqlWithParams(string sql, params object[] values)
        {
            SqlDataAdapter da = new SqlDataAdapter(sql, sqlClass.Connection);
            for (int i = 0; i < values.Length; i++)
            {
                // A C# null is sent as DBNull.Value, because a parameter whose value is null
                // counts as not supplied and the statement fails. Values bind by position, so the
                // i-th argument becomes @pi.
                da.SelectCommand.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            return sqlClass.zFktGetDataFromSQL(ref da, 30, null, false);
        }

        #region Personen

        public static DataTable GetPersonFromID(int perso)
        {
            return SqlWithParams("SELECT * from tblPerso WHERE ID_Perso = @p0", perso);
        }

        /// <summary>
        /// Login der Person; ohne mitGesperrten nur ein nicht gesperrter.
        /// </summary>
        public static DataTable GetPersoLogin(int perso, bool mitGesperrten = true)
        {
            // With mitGesperrten false, rows whose Gesperrt is NULL are excluded as well, since
            // NULL = 0 is not true in SQL.
            return SqlWithParams("SELECT * from tblLogin WHERE Perso_ID = @p0" + (mitGesperrten ? "" : " and Gesperrt = 0"), perso);
        }

        public static void UpdatePersoLogin(int perso, string login)
        {
            SqlWithParams("UPDATE tblLogin SET Login = @p0 WHERE Perso_ID = @p1", login, perso);
        }

        /// <summary>
        /// Telefonnummern und Mailadressen einer Person (Zeilen wie GetCompletePersoInfo: Email, Bezeichnung, SensSysMsg, UseAsSender).
        /// </summary>
        public static void UpdatePerson(int perso, string tele1, string tele2, List<JObject> mails)
        {
            SqlWithParams("UPDATE tblPerso SET Telefon1 = @p0, Telefon2 = @p1 WHERE ID_Perso = @p2", tele1, tele2, perso);
            // Entries without values, or with an empty or missing Email, are skipped. Addresses
            // that are absent from the list are not deleted.
            foreach (JObject m in mails.FindAll(x => x.HasValues && x["Email"]?.ToString().Length > 0))
            {
                // This is an upsert keyed on person and address, so an edited address is inserted
                // as a new row and the old row stays. The flag is read from the key SensSysMsg,
                // which matches the alias in GetCompletePersoInfo. Only the text "True" stores
                // true; a missing key stores false. A missing Bezeichnung falls back to the
                // address.
                SqlWithParams(@"IF EXISTS(SELECT * from tblPersoEmail WHERE Perso_ID = @p0 and Email = @p1)
                        UPDATE tblPersoEmail SET Bezeichnung = @p2, SendSysMsg = @p3, UseAsSender = @p4 WHERE Perso_ID = @p0 and Email = @p1
                    ELSE
                        INSERT INTO tblPersoEmail (Perso_ID, Email, Bezeichnung, SendSysMsg, UseAsSender) VALUES (@p0, @p1, @p2, @p3, @p4)",
                    perso, m["Email"].ToString(), m["Bezeichnung"]?.ToString() ?? m["Email"].ToString(), m["SensSysMsg"]?.ToString() == "True", m["UseAsSender"]?.ToString() == "True");
            }
        }

        public static DataTable GetPersoMails(int perso)
        {
            return SqlWithParams("SELECT * from tblPersoEmail WHERE Perso_ID = @p0", perso);
        }

        public static int InsertPersoMail(int perso, string mail, bool sendSysMsg, bool useAsSender)
        {
            // Bezeichnung starts out as the address itself, since @p1 is used twice.
            // SCOPE_IDENTITY in the same batch returns the ID of this insert.
            DataTable dt = SqlWithParams(@"INSERT INTO tblPersoEmail (Perso_ID, Email, Bezeichnung, SendSysMsg, UseAsSender) VALUES (@p0, @p1, @p1, @p2, @p3);
                SELECT CAST(SCOPE_IDENTITY() as int) as ID_PMail", perso, mail, sendSysMsg, useAsSender);
            return dt.Rows[0].RowIntByColumnName("ID_PMail");
        }

        public static void EditPersoMail(int perso, int idMail, string mail, bool sendSysMsg, bool useAsSender)
        {
            // The label is overwritten with the new address. Because Perso_ID is matched too, the
            // ID of another person's address changes nothing.
            SqlWithParams("UPDATE tblPersoEmail SET Email = @p0, Bezeichnung = @p0, SendSysMsg = @p1, UseAsSender = @p2 WHERE ID_PMail = @p3 and Perso_ID = @p4", mail, sendSysMsg, useAsSender, idMail, perso);
        }

        public static void DeletePersoMail(int perso, int idMail)
        {
            SqlWithParams("DELETE from tblPersoEmail WHERE ID_PMail = @p0 and Perso_ID = @p1", idMail, perso);
        }

        public static DataTable GetPersoBGewerke(int perso)
        {
            return SqlWithParams("SELECT * from tblPersoBimGwerk WHERE Perso_ID = @p0", perso);
        }

        /// <summary>
        /// Die im Haus vergebenen Positionen, für die Vorschläge beim Anlegen einer Person.
        /// </summary>
        public static List<JObject> HolePersoPositionenPerso()
        {
            // NULL and empty positions are excluded, and each remaining position appears once, in
            // sorted order.
            return SqlWithParams("SELECT distinct Position from tblPerso WHERE Position is not null and Position <> '' order by Position").toListJObject();
        }

        /// <summary>
        /// Die Aufträge der Firma der Person; Aktiv, wo die Person zugeordnet ist.
        /// </summary>
        public static List<JObject> GetPersoAufGw(int perso)
        {
            // Only orders linked to the person's company in tblFirmaAufGw are returned, and an
            // unknown person gives no rows. Aktiv is the text 'True' or 'False'. The left join
            // leaves Vorhaben NULL for orders without a tblAuftr row, and those sort first.
            return SqlWithParams(@"SELECT ID_AufGw, Vorhaben,
                    (case when exists(SELECT * from tblPersoAufGw WHERE Perso_ID = @p0 and AufGw_ID = ID_AufGw) then 'True' else 'False' end) as Aktiv
                from tblAuftrGwerk
                left join tblAuftr on ID_Auftr = Auftr_ID
                WHERE ID_AufGw in (SELECT AufGw_ID from tblFirmaAufGw WHERE Firma_ID = (SELECT Firma_ID from tblPerso WHERE ID_Perso = @p0))
                order by Vorhaben", perso).toListJObject();
        }

        /// <summary>
        /// Returns false, after logging, when a statement throws.
        /// </summary>
        public static bool SetPersoAufgw(int perso, string aufgw, bool aktiv)
        {
            try
            {
                if (aktiv)
                {
                    // IF NOT EXISTS keeps a repeated activation from adding a second row, while
                    // deactivation removes every matching row.
                    SqlWithParams("IF NOT EXISTS(SELECT * from tblPersoAufGw WHERE Perso_ID = @p0 and AufGw_ID = @p1) INSERT INTO tblPersoAufGw (Perso_ID, AufGw_ID) VALUES (@p0, @p1)", perso, aufgw);
                }
                else
                {
                    SqlWithParams("DELETE from tblPersoAufGw WHERE Perso_ID = @p0 and AufGw_ID = @p1", perso, aufgw);
                }
                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "SetPersoAufgw");
                return false;
            }
        }

        /// <summary>
        /// Telefon, Position im Auftrag und Mailadressen einer Person, eine Zeile je Adresse.
        /// </summary>
        public static List<JObject> GetCompletePersoInfo(string perso, string aufgw)
        {
            // The left joins give one row per mail address. A person without mail still gives one
            // row with Email NULL, and an unknown person gives none. The position columns are
            // filled only for the given order.
            return SqlWithParams(@"SELECT tblPerso.Telefon1, tblPerso.Telefon2, tblPersoPosit.Rang, tblPosit.Bez, tblPersoPosit.Bemerkung, tblPersoPosit.ProjAnspPart,
                    tblPersoEmail.Email, tblPersoEmail.Bezeichnung, tblPersoEmail.SendSysMsg as SensSysMsg, tblPersoEmail.UseAsSender
                from tblPerso
                left join tblPersoPosit on tblPersoPosit.Perso_ID = ID_Perso and tblPersoPosit.AufGw_ID = @p1
                left join tblPosit on ID_Posit = tblPersoPosit.Posit_ID
                left join tblPersoEmail on tblPersoEmail.Perso_ID = ID_Perso
                WHERE ID_Perso = @p0", perso, aufgw).toListJObject();
        }

        public static List<JObject> GetPersoFromName(string firma, string vorname, string name)
        {
            // Only exact matches are returned. Several persons can share company and name, hence
            // the list.
            return SqlWithParams(@"SELECT tblPerso.* from tblPerso join tblFirma on ID_Firma = Firma_ID
                WHERE tblFirma.Name = @p0 and Vorname = @p1 and tblPerso.Name = @p2", firma, vorname, name).toListJObject();
        }

        /// <summary>
        /// Die Sendelisten, auf denen der Login noch auf den Versand wartet.
        /// </summary>
        public static List<JObject> GetPersoLoginOnSendList(int login)
        {
            // Only entries not yet sent are returned, that is, those with DatumVersendet NULL.
            return SqlWithParams("SELECT * from tblLoginListsPerso WHERE Login_ID = @p0 and DatumVersendet is null", login).toListJObject();
        }

        public static string GetPersoLoginSendListName(int lolst)
        {
            DataTable dt = SqlWithParams("SELECT Name from tblLoginLists WHERE ID_LoLst = @p0", lolst);
            // An unknown ID gives an empty string.
            return dt.Rows.Count > 0 ? dt.Rows[0]["Name"].ToString() : "";
        }

        #endregion

        #region Firmen

        public static DataTable GetFirmaFromID(string firma)
        {
            return SqlWithParams("SELECT * from tblFirma WHERE ID_Firma = @p0", firma);
        }

        public static List<JObject> GetFirmaFromName(string name)
        {
            return SqlWithParams("SELECT * from tblFirma WHERE Name = @p0", name).toListJObject();
        }

        /// <summary>
        /// Legt eine Firma an, mit den angehakten (Aktiv) Kategorien im Auftrag und BIM-Gewerken; gibt ihre ID zurück, -1 bei einem Fehler.
        /// </summary>
        public static int InsertNewFirma(string name, string kuerzel, string aufgw, List<JObject> kategs, List<JObject> bgwerke)
        {
            try
            {
                // Each statement runs on its own. If assigning categories throws, the new tblFirma
                // row remains even though -1 is returned.
                int firma = SqlWithParams("INSERT INTO tblFirma (Name, FirmaKuerzel) VALUES (@p0, @p1); SELECT CAST(SCOPE_IDENTITY() as int) as ID_Firma", name, kuerzel).Rows[0].RowIntByColumnName("ID_Firma");
                SetFirmaKategsBgwerke(firma, aufgw, kategs, bgwerke);
                return firma;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "InsertNewFirma");
                return -1;
            }
        }

        public static bool UpdateFirma(int firma, string name, string kuerzel, string aufgw, List<JObject> kategs, List<JObject> bgwerke)
        {
            try
            {
                SqlWithParams("UPDATE tblFirma SET Name = @p0, FirmaKuerzel = @p1 WHERE ID_Firma = @p2", name, kuerzel, firma);
                SetFirmaKategsBgwerke(firma, aufgw, kategs, bgwerke);
                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "UpdateFirma");
                return false;
            }
        }

        /// <summary>
        /// Setzt die Kategorien (im Auftrag) und BIM-Gewerke der Firma auf die angehakten Zeilen.
        /// </summary>
        private static void SetFirmaKategsBgwerke(int firma, string aufgw, List<JObject> kategs, List<JObject> bgwerke)
        {
            // Categories are cleared only for this order, so assignments in other orders stay.
            // BIM-Gewerke are not tied to an order and are cleared completely. An empty list, or
            // one with nothing ticked, therefore removes everything it covers.
            SqlWithParams("DELETE from tblFirmaFiKat WHERE Firma_ID = @p0 and AufGw_ID = @p1; DELETE from tblFirmaBGwrk WHERE Firma_ID = @p0", firma, aufgw);
            foreach (JObject k in kategs.FindAll(x => x.HasValues && x["Aktiv"]?.ToString() == "True"))
            {
                // Rows must carry the keys ID_FiKat and BGwrk_ID, which is how HoleFirmaKategs and
                // HoleFirmaBgwerke return them.
                SqlWithParams("INSERT INTO tblFirmaFiKat (Firma_ID, FiKat_ID, AufGw_ID) VALUES (@p0, @p1, @p2)", firma, k["ID_FiKat"].ToString(), aufgw);
            }
            foreach (JObject b in bgwerke.FindAll(x => x.HasValues && x["Aktiv"]?.ToString() == "True"))
            {
                SqlWithParams("INSERT INTO tblFirmaBGwrk (Firma_ID, BGwrk_ID) VALUES (@p0, @p1)", firma, b["BGwrk_ID"].ToString());
            }
        }

        /// <summary>
        /// Die Firma mit ihren Adressen, eine Zeile je Adresse.
        /// </summary>
        public static DataTable GetFirmenInfo(string firma)
        {
            // Hauptsitz desc puts the main seat first. A company without addresses still gives one
            // row, with NULL address columns.
            return SqlWithParams("SELECT tblFirma.*, tblAdres.* from tblFirma left join tblAdres on tblAdres.Firma_ID = ID_Firma WHERE ID_Firma = @p0 order by Hauptsitz desc", firma);
        }

        /// <summary>
        /// Alle BIM-Gewerke; Aktiv, wo die Firma (wenn angegeben) sie führt.
        /// </summary>
        public static List<JObject> HoleFirmaBgwerke(int firma = 0)
        {
            // With the default 0, every Aktiv is 'False' unless some tblFirmaBGwrk row has
            // Firma_ID 0. ID_BGwrk is aliased to BGwrk_ID, the key SetFirmaKategsBgwerke reads.
            return SqlWithParams(@"SELECT ID_BGwrk as BGwrk_ID, Bezeichnung,
                    (case when exists(SELECT * from tblFirmaBGwrk WHERE Firma_ID = @p0 and BGwrk_ID = ID_BGwrk) then 'True' else 'False' end) as Aktiv
                from tblBimGwerk order by ID_BGwrk", firma).toListJObject();
        }

        /// <summary>
        /// Alle Firmenkategorien; Aktiv, wo die Firma (wenn angegeben) ihnen im geöffneten Auftrag zugeordnet ist (dort speichert SetFirmaKategsBgwerke).
        /// </summary>
        public static List<JObject> HoleFirmaKategs(int firma = 0)
        {
            // The order comes from Globals, not from a parameter. It must be the same aufgw that
            // SetFirmaKategsBgwerke was given, or saved categories read back as False.
            return SqlWithParams(@"SELECT ID_FiKat, Bezeichnung,
                    (case when exists(SELECT * from tblFirmaFiKat WHERE Firma_ID = @p0 and FiKat_ID = ID_FiKat and AufGw_ID = @p1) then 'True' else 'False' end) as Aktiv
                from tblFiKat order by Bezeichnung", firma, Globals.auftragSettings.AufGw_ID).toListJObject();
        }

        /// <summary>
        /// Die Vergabeeinheiten des Auftrags; ohneGesperrte nur die nicht gesperrten (für die Auswahl an Tickets).
        /// </summary>
        public static List<JObject> GetVergabeAufgw(string aufgw, bool ohneGesperrte = false)
        {
            // Here a NULL gesperrt counts as not locked. Aktiv is always 'False' and is left for
            // the caller to set. Under SQL Server's default concatenation rule, VergabeName is
            // NULL when VeNr or Bezeichnung is NULL.
            return SqlWithParams(@"SELECT ID_VerEi, VeNr, Bezeichnung, VeNr + ' - ' + Bezeichnung as VergabeName, 'False' as Aktiv
                from tblVerEi WHERE AufGw_ID = @p0" + (ohneGesperrte ? " and (gesperrt = 0 or gesperrt is null)" : "") + " order by VeNr", aufgw).toListJObject();
        }

        public static List<JObject> GetVergabeFromFirma(string aufgw, string firma)
        {
            return SqlWithParams("SELECT tblVerEi.* from tblVerEiFirma join tblVerEi on ID_VerEi = VerEi_ID WHERE AufGw_ID = @p0 and Firma_ID = @p1", aufgw, firma).toListJObject();
        }

        #endregion

        #region Adressen

        public static List<JObject> GetAdresseFromName(string firma, string strasse)
        {
            return SqlWithParams("SELECT tblAdres.* from tblAdres join tblFirma on ID_Firma = Firma_ID WHERE tblFirma.Name = @p0 and Strasse = @p1", firma, strasse).toListJObject();
        }

        /// <summary>
        /// Legt eine Adresse der Firma an; gibt ihre ID zurück, -1 bei einem Fehler.
        /// </summary>
        public static int InsertNewFirmaAdress(int firma, string zweigstelle, bool hauptsitz, string strasse, string ort, string plz, string land, string tel, string fax, string mail, string web, string beschreibung, string branche)
        {
            try
            {
                DataTable dt = SqlWithParams(@"INSERT INTO tblAdres (Firma_ID, Zweigstellenname, Hauptsitz, Strasse, Ort, PLZ, Land, Telefon, Telefax, Email, Internet, Beschreibung, Branche)
                    VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12);
                    SELECT CAST(SCOPE_IDENTITY() as int) as ID_Adres", firma, zweigstelle, hauptsitz, strasse, ort, plz, land, tel, fax, mail, web, beschreibung, branche);
                // Returns -1 on an error, after logging.
                return dt.Rows[0].RowIntByColumnName("ID_Adres");
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "InsertNewFirmaAdress");
                return -1;
            }
        }

        public static bool UpdateFirmaAdress(int adresse, int firma, string zweigstelle, bool hauptsitz, string strasse, string ort, string plz, string land, string tel, string fax, string mail, string web, string beschreibung, string branche)
        {
            try
            {
                // Because Firma_ID is matched too, another company's address stays untouched. True
                // is returned even when no row matched.
                SqlWithParams(@"UPDATE tblAdres SET Zweigstellenname = @p2, Hauptsitz = @p3, Strasse = @p4, Ort = @p5, PLZ = @p6, Land = @p7, Telefon = @p8, Telefax = @p9,
                    Email = @p10, Internet = @p11, Beschreibung = @p12, Branche = @p13 WHERE ID_Adres = @p0 and Firma_ID = @p1",
                    adresse, firma, zweigstelle, hauptsitz, strasse, ort, plz, land, tel, fax, mail, web, beschreibung, branche);
                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "UpdateFirmaAdress");
                return false;
            }
        }

        #endregion

        #region Excel-Import (ImportExcelFirma)

        private static object ImportWert(JObject row, string spalte)
        {
            string wert = row.RowStringByColumnName(spalte).Trim();
            // A blank or whitespace-only cell becomes null, so NULL is stored instead of an empty
            // string.
            return wert.Length > 0 ? wert : null;
        }

        private static bool ImportKreuz(JObject row, string spalte)
        {
            // Only "x" or "X" after trimming counts as set; values such as "ja" or "1" count as
            // not set.
            return row.RowStringByColumnName(spalte).Trim().ToUpper() == "X";
        }

        /// <summary>
        /// Die Einträge einer Spalte, durch "," oder ";" getrennt.
        /// </summary>
        private static List<string> ImportListe(JObject row, string spalte)
        {
            // Example: "A, B;;C" gives A, B and C, with the empty entries dropped.
            return row.RowStringByColumnName(spalte).Split(',', ';').Select(x => x.Trim()).Where(x => x.Length > 0).ToList();
        }

        /// <summary>
        /// Die Aufträge der Spalte "Auftrag" (ID_AufGw oder Vorhaben); ist sie leer, der geöffnete Auftrag.
        /// </summary>
        private static List<string> ImportAuftraege(JObject row)
        {
            List<string> auftraege = new List<string>();
            foreach (string auftrag in ImportListe(row, "Auftrag"))
            {
                // A non-numeric entry is looked up with ID 0, which in effect matches by Vorhaben
                // only. One entry can match several orders, for example a shared Vorhaben, or a
                // number that is one order's ID and another order's Vorhaben; all of them are
                // taken. An entry that matches nothing is dropped without notice.
                foreach (DataRow r in SqlWithParams("SELECT ID_AufGw from tblAuftrGwerk left join tblAuftr on ID_Auftr = Auftr_ID WHERE ID_AufGw = @p0 or Vorhaben = @p1", int.TryParse(auftrag, out int id) ? id : 0, auftrag).Rows)
                {
                    auftraege.Add(r["ID_AufGw"].ToString());
                }
            }
            // The open order is used only when the column is empty. A column whose entries all
            // match nothing yields an empty list, and the row is then assigned to no order.
            if (ImportListe(row, "Auftrag").Count == 0)
            {
                auftraege.Add(Globals.auftragSettings.AufGw_ID.ToString());
            }
            return auftraege;
        }

        /// <summary>
        /// Die Optionsspalten des Blatts "Firmen" und ihre Kennung in tblCnfigVario (wie FirmenPersoSeite sie liest).
        /// </summary>
        private static readonly Dictionary<string, string> ImportOptionen = new Dictionary<string, string>()
        {
            { "2Faktor", "projectUse2FactorAuth" },
            { "Nachrichten", "projectUseMessages" },
            { "Toolbox", "projectUseExtMsgCalSystem" },
            { "Anwesende", "projectUseAnwesende" },
            { "ProjektBeteiligte", "projectUseProjektBeteiligte" }
        };

        /// <summary>
        /// Legt die Firmen des Blatts "Firmen" an und ordnet sie ihren Aufträgen zu (Spalte "Auftrag", sonst dem geöffneten), mit
        /// Kategorien (Bezeichnung oder Kuerzel) und Vergabeeinheiten (VeNr) in diesen Aufträgen, BIM-Gewerken (Bezeichnung oder
        /// Kürzel) und den Optionen in tblCnfigVario; gibt die Anzahl zurück.
        /// </summary>
        public static int InsertFirmaBulk(List<JObject> firmen)
        {
            int anzahl = 0;
            foreach (JObject f in firmen)
            {
                // There is no check for an existing name, so every sheet row creates a new
                // company. Flag columns count only when marked with X, and an empty text cell
                // stores NULL.
                int firma = SqlWithParams(@"INSERT INTO tblFirma (Name, FirmaKuerzel, LieferantenNr, hasGlobalSearch, hasKKS, hasDCC, hasChaosCloud, hasDashBoard, hasVE, hasProtocol, hasAnalyse, isAllianceBase)
                    VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11);
                    SELECT CAST(SCOPE_IDENTITY() as int) as ID_Firma",
                    ImportWert(f, "Firma"), ImportWert(f, "FirmaKuerzel"), ImportWert(f, "LieferantenNr"), ImportKreuz(f, "GlobaleSuche"), ImportKreuz(f, "KKS"), ImportKreuz(f, "DCC"),
                    ImportKreuz(f, "Chaos"), ImportKreuz(f, "DashBoard"), ImportKreuz(f, "VE"), ImportKreuz(f, "Protokoll"), ImportKreuz(f, "Analyse"), ImportKreuz(f, "AllianzBasis")).Rows[0].RowIntByColumnName("ID_Firma");
                foreach (string aufgw in ImportAuftraege(f))
                {
                    SetFirmaZuAuftrag(firma.ToString(), aufgw, true);
                    foreach (string kateg in ImportListe(f, "Kategorie"))
                    {
                        // INSERT ... SELECT adds one row per matching category. It adds none when
                        // nothing matches, and several when one category's Bezeichnung equals
                        // another's Kuerzel.
                        SqlWithParams("INSERT INTO tblFirmaFiKat (Firma_ID, FiKat_ID, AufGw_ID) SELECT @p0, ID_FiKat, @p1 from tblFiKat WHERE Bezeichnung = @p2 or Kuerzel = @p2", firma, aufgw, kateg);
                    }
                    foreach (string verei in ImportListe(f, "VergabeEinheiten"))
                    {
                        SqlWithParams("INSERT INTO tblVerEiFirma (VerEi_ID, Firma_ID) SELECT ID_VerEi, @p0 from tblVerEi WHERE AufGw_ID = @p1 and VeNr = @p2", firma, aufgw, verei);
                    }
                }
                // BIM-Gewerke are not tied to an order, so they are set once, outside the order
                // loop.
                foreach (string bgwerk in ImportListe(f, "BIM-Gewerk"))
                {
                    SqlWithParams("INSERT INTO tblFirmaBGwrk (Firma_ID, BGwrk_ID) SELECT @p0, ID_BGwrk from tblBimGwerk WHERE Bezeichnung = @p1 or Kürzel = @p1", firma, bgwerk);
                }
                foreach (KeyValuePair<string, string> option in ImportOptionen)
                {
                    // Every company gets a row for every option, holding "True" or "False" as
                    // text.
                    SqlWithParams("INSERT INTO tblCnfigVario (Kennung, Firma_ID, Value) VALUES (@p0, @p1, @p2)", option.Value, firma, ImportKreuz(f, option.Key) ? "True" : "False");
                }
                // This counts companies, not the rows created for them.
                anzahl++;
            }
            return anzahl;
        }

        /// <summary>
        /// Legt die Adressen des Blatts "Adressen" bei der Firma gleichen Namens an; gibt die Anzahl zurück.
        /// </summary>
        public static int InsertFirmaAdressBulk(List<JObject> adressen)
        {
            int anzahl = 0;
            foreach (JObject a in adressen)
            {
                // TOP 1 picks a single company when several share the name, and no ORDER BY
                // decides which one. Without a match nothing is inserted and @@ROWCOUNT is 0, so
                // the count covers only the addresses actually created.
                anzahl += SqlWithParams(@"INSERT INTO tblAdres (Firma_ID, Zweigstellenname, Hauptsitz, Strasse, Postfach, PLZ, Ort, Land, Telefon, Telefax, Email, Internet)
                    SELECT TOP 1 ID_Firma, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11 from tblFirma WHERE Name = @p0;
                    SELECT @@ROWCOUNT as Anzahl",
                    ImportWert(a, "Firma"), ImportWert(a, "Zweigstellenname"), ImportKreuz(a, "Hauptsitz (X)"), ImportWert(a, "Strasse"), ImportWert(a, "Postfach"), ImportWert(a, "Postleitzahl"),
                    ImportWert(a, "Ort"), ImportWert(a, "Land"), ImportWert(a, "Telefon"), ImportWert(a, "Telefax"), ImportWert(a, "E-Mail"), ImportWert(a, "Internet")).Rows[0].RowIntByColumnName("Anzahl");
            }
            return anzahl;
        }

        /// <summary>
        /// Legt die Personen des Blatts "Personen" bei der Firma gleichen Namens an, mit Mailadresse, ihren
        /// Aufträgen (Spalte "Auftrag", sonst dem geöffneten) und BIM-Gewerken (Bezeichnung oder Kürzel); gibt die Anzahl zurück.
        /// </summary>
        public static int InsertFirmaPersoBulk(List<JObject> personen)
        {
            int anzahl = 0;
            foreach (JObject p in personen)
            {
                // Nothing is inserted when no company has this name, and SCOPE_IDENTITY then has
                // no insert in this batch to report.
                DataTable dt = SqlWithParams(@"INSERT INTO tblPerso (Firma_ID, Name, Vorname, Anrede, Telefon1, Telefon2, Position)
                    SELECT TOP 1 ID_Firma, @p1, @p2, @p3, @p4, @p5, @p6 from tblFirma WHERE Name = @p0;
                    SELECT CAST(SCOPE_IDENTITY() as int) as ID_Perso",
                    ImportWert(p, "Firma"), ImportWert(p, "Name"), ImportWert(p, "Vorname"), ImportWert(p, "Anrede"), ImportWert(p, "Telefon 1"), ImportWert(p, "Telefon 2"), ImportWert(p, "Projektfunktion"));
                int perso = dt.Rows[0].RowIntByColumnName("ID_Perso");
                // A row that yielded no positive ID gets no orders, BIM-Gewerke or mail, and it is
                // not counted.
                if (perso <= 0) continue;
                foreach (string aufgw in ImportAuftraege(p))
                {
                    // This is a plain insert, so an order listed twice in the column gives two
                    // rows.
                    SqlWithParams("INSERT INTO tblPersoAufGw (Perso_ID, AufGw_ID) VALUES (@p0, @p1)", perso, aufgw);
                }
                foreach (string bgwerk in ImportListe(p, "BIM-Gewerk"))
                {
                    SqlWithParams("INSERT INTO tblPersoBimGwerk (Perso_ID, BGwrk_ID) SELECT @p0, ID_BGwrk from tblBimGwerk WHERE Bezeichnung = @p1 or Kürzel = @p1", perso, bgwerk);
                }
                if (ImportWert(p, "E-Mail") != null)
                {
                    // The label falls back to the address. SendSysMsg and UseAsSender are not set
                    // here.
                    SqlWithParams("INSERT INTO tblPersoEmail (Perso_ID, Email, Bezeichnung) VALUES (@p0, @p1, @p2)", perso, ImportWert(p, "E-Mail"), ImportWert(p, "MailBezeichnung") ?? ImportWert(p, "E-Mail"));
                }
                anzahl++;
            }
            return anzahl;
        }

        #endregion
    }
}
