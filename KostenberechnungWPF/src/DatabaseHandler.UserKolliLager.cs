/*
 * Static data-access helpers for storage units (Kolli), tickets (Mngel), warehouses and storage
 * places, storage classes, award units (Vergabeeinheiten) and their people, and positions, plus
 * shared version, user and connection state. Each method builds one SQL string with caller values
 * passed through SqlText. It then reads the result via sqlClass.zFktGetDataFromSQL and
 * toListJObject, or writes it via sqlClass.zFktSetData. Several inserts are wrapped in IF NOT
 * EXISTS, so calling them twice with the same pair adds no second row. Writes that catch errors
 * log them via Globals.WriteToLog and report failure through the return value instead of throwing.
 */
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Security.Cryptography;
using System.Data.SqlClient;
using ExtensionMethods;
using System.Security.Principal;
using System.Net.Mail;

namespace KostenberechnungWPF
{
    public static partial class DatabaseHandler
    {
        #region Versioning
        /// <summary>
        /// Three-part version number; GetVersion joins the parts with dots, so a fresh instance
        /// yields "1.0.0" because Sub and Fix start at 0.
        /// </summary>
        public class Versioning
        {
            public int Main = 1;
            public int Sub;
            public int Fix;

            public string GetVersion()
            {
                return Main.ToString() + "." + Sub.ToString() + "." + Fix.ToString();
            }
        }
        /// <summary>
        /// Shared, mutable version instance; every reader sees changes made to it.
        /// </summary>
        public static Versioning CurrentVersion = new Versioning();

        /// <summary>
        /// XML File welches die Updates verwaltet
        /// </summary>
        private static string changesXML = "changes.xml";
        /// <summary>
        /// FTP Server für das Updatemanagement
        /// </summary>
        private static string server = "ftp://files.example/nsdoffice/download/";
        private static string ftpuser = "<FTP_USER>";
        private static string ftppw = "<FTP_PASSWORD>";

        /// <summary>
        /// Holds one update's version parts as text plus a headline and a list of change entries.
        /// </summary>
        public class Update
        {
            public string main = "";
            public string sec = "";
            public string fix = "";

            public Changed changedThings = new Changed();

            public class Changed
            {
                public string Head = "";
                public List<string> entry = new List<string>();
            }
        }

        #endregion


        #region !-------------Communication DB-------------------!

        #region User handling

        /// <summary>
        /// Logged-in person's data; GetName joins first and last name with a space, so an empty
        /// part leaves a leading or trailing space.
        /// </summary>
        public class User
        {
            public string login = "";
            public string name = "";
            public string nachname = "";
            public string firma = "";
            public string email = "";

            public int idfirma;
            public int persoid;

            public string md5 = "";
            public bool IsAdmin;

            public string GetName()
            {
                return name + " " + nachname;
            }
        }
        /// <summary>
        /// Process-wide current user; CreateVergabeEinheit reads idfirma from it to link new award
        /// units to the user's company.
        /// </summary>
        public static User ActualUser = new User();
        #endregion

        #region Connection

        /// <summary>
        /// BaseDirectory normally ends with a separator, so GetDirectoryName returns that directory
        /// itself and the file is expected beside the executable.
        /// </summary>
        public static string mStrConnectPath = Path.Combine(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory), "connect.cyribex");
        public static bool SQLConntection = false;
        #endregion

        #region Updates Prüfen


        private static System.Windows.Threading.DispatcherTimer Updatetimer = new System.Windows.Threading.DispatcherTimer();
        private static bool UpdateCheckerOpen = false;

        #endregion
        #endregion


        /// <summary>
        /// Doubles every single quote so a value can sit inside a '...' SQL literal, e.g. O'Neil
        /// becomes O''Neil. A null value gives null, which string concatenation, interpolation and
        /// string.Format all insert as empty text, producing ''.
        /// </summary>
        private static string SqlText(object value)
        {
            return value?.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Returns the storage units linked to one ticket, each extended with a Lagerplatz
        /// property. This costs one extra query per unit.
        /// </summary>
        public static List<JObject> GetKollisFromMangel(string mngl) {
            //*der eigentliche SQL Befehl
            var sSql = $@"SELECT * from tblMngelKolli 
                        left join tblKolli on ID_Kolli = Kolli_ID
                        where Mngel_ID = '{SqlText(mngl)}'";
            List<JObject> al = sqlClass.zFktGetDataFromSQL(sSql).toListJObject();
            foreach (var item in al)
            {
                // Defaults to empty text so units with no storage place still carry the property.
                item.Add("Lagerplatz", "");
                sSql = string.Format("SELECT Bezeichnung from tblLagPl \r\n" +
                    "                        left join tblLagPlInhal on ID_LagPl = LagPl_ID\r\n" +
                    "                        WHERE tblLagPlInhal.Kolli_ID = '{0}'", SqlText(item["Kolli_ID"]));
                var lp = sqlClass.zFktGetDataFromSQL(sSql).toListJObject();
                if (lp.Count() > 0)
                {
                    var st = "";
                    foreach (var lpitem in lp)
                    {
                        st += lpitem["Bezeichnung"].ToString()+", ";
                    }
                    // Strips the trailing ", " left by the loop, e.g. places A and B build "A, B,
                    // " and end as "A, B"; the Count check above keeps this from running on an
                    // empty string.
                    st = st.Remove(st.Length - 2, 2);
                    item["Lagerplatz"] = st;
                }
                
            }
            return al;

        }

        /// <summary>
        /// Returns the tickets of the current order (Globals.auftragSettings.AufGw_ID) that are
        /// linked to the given unit, joined with type, status, award unit, building, floor, room
        /// and category texts, ordered by room code. Bilder is the text 'True' or 'False',
        /// depending on whether an active document container of the given key is linked to the
        /// ticket.
        /// </summary>
        public static List<JObject> GetMangelFromKolli(string kolli) {
            var sSql = string.Format(@"SELECT tblMngel.*,tblMngelTypen.*, tblWebStatu.Nr + ' - ' + tblWebStatu.Text MglStatus, tblVerEi.VeNr +'-'+ tblVerEi.Bezeichnung as VerEi,
                        Geb.Bez as Geb, Eta.Bez as Eta, Rau.Codetext + '-' + Rau.Bez as Rau, tblMngelKateg.Bez as Kateg 
                        ,case when Exists(
                            select top 1 tbldvconMngel.DvCon_ID from tbldvconMngel 
					            left join tblDvCon on ID_DvCon = tblDvConMngel.DvCon_ID
                                left join tblDvDok on tblDvDok.DvCon_ID = ID_DvCon
					            WHERE tbldvconMngel.Mngel_ID = ID_Mngel  and KenZi_ID = 'PD-D-05' and AktivCont = 1
                        ) then 'True' else 'False' end as Bilder 
                        from tblMngel 
                        left join tblMngelTypen on ID_MglTy = MglTy_ID
                        left join tblWebStatu on ID_WeSta = WeSta_ID_Abarbeitung
                        left join tblMngelKateg on ID_MglKa = MglKa_ID
                        left join tblMngelGbStr GebStr on ID_Mngel = GebStr.Mngel_ID
						left join tblHobBaute Geb on ID_Hbaut = GebStr.Hbaut_ID
						left join tblHobEtage Eta on ID_HEtag = GebStr.HEtag_ID
						left join tblHobRaume Rau on ID_HRaum = GebStr.HRaum_ID
                        
                        left join tblVerEi on ID_VerEi = VerEi_ID
                        where tblMngel.AufGw_ID = '{0}' and ID_Mngel in(SELECT Mngel_ID from tblMngelKolli WHERE Kolli_ID = '{1}')
                        order by rau.CodeText", SqlText(Globals.auftragSettings.AufGw_ID), SqlText(kolli));

            return sqlClass.zFktGetDataFromSQL(sSql).toListJObject();
        }
        /// <summary>
        /// Removes only the link row between ticket and unit; the unit and ticket themselves stay.
        /// </summary>
        public static void DeleteTicketFromKolli(string mngel, string kolli) {
            var sSql = "DELETE from tblMngelKolli WHERE Kolli_ID = '"+SqlText(kolli)+"' AND Mngel_ID = '"+SqlText(mngel)+"'";

            sqlClass.zFktSetData(sSql);

        }
        /// <summary>
        /// The primary key is a GUID made here, so the caller gets the new id without reading it
        /// back. On a failed insert the error is logged and "" is returned, so callers must treat
        /// an empty string as failure.
        /// </summary>
        public static string CreateKolli(string aufgw,string barcode,string kollinr) {
            var guid = Guid.NewGuid().ToString();
            // Scanr_ID and Perso_ID are fixed literals, not taken from ActualUser; the timestamp
            // comes from the database clock.
            var sSql = "INSERT INTO tblKolli (ID_Kolli, Scanr_ID,Perso_ID,Aufgw_ID,Barcode,Zeitwert,Kollinr) VALUES " +
                "('"+guid+"','140000035','50000192','"+SqlText(aufgw)+"','"+SqlText(barcode)+"',GETDATE(),'"+SqlText(kollinr)+"')";
            try
            {
                sqlClass.zFktSetData(sSql);
            }
            catch (Exception e)
            {
                Globals.WriteToLog(e, "CreateKolli");
                return "";
            }
            
            return guid;
        
        
        }
        /// <summary>
        /// Puts a unit into a shipment; the NOT EXISTS guard makes repeated calls for the same pair
        /// a no-op. Errors are not caught here.
        /// </summary>
        public static void SetKolliVerls(string kolli, string verls) {
            var sSql = $@"if not exists(SELECT kolli_ID from tblVerlsInhal WHERE Kolli_ID ='{SqlText(kolli)}' AND Verls_ID = '{SqlText(verls)}') 
                            BEGIN
                                Insert into tblVerlsInhal (Scanr_ID, Perso_ID,Verls_ID,Kolli_ID,ZeitwertAdd) VALUES ('140000035','50000192','{SqlText(verls)}','{SqlText(kolli)}',GETDATE()) 
                            END";

            
            sqlClass.zFktSetData(sSql);
        }
        /// <summary>
        /// Returns true both when a link is inserted and when it already existed; false only when
        /// the statement throws.
        /// </summary>
        public static bool LinkKolliMangel(string kolliID, string mngelID) {
            var guid = Guid.NewGuid().ToString();

            var sSql = $@"
                    IF NOT EXISTS(SELECT ID_MngKo FROM tblMngelKolli
                                                       WHERE Mngel_ID ='{SqlText(mngelID)}' AND Kolli_ID = '{SqlText(kolliID)}')                                                     
                                           BEGIN
                                              INSERT INTO tblMngelKolli (ID_MngKo,Mngel_ID,Kolli_ID ) VALUES ('{guid}','{SqlText(mngelID)}','{SqlText(kolliID)}')
                                           END
                                    ";

            try
            {
                sqlClass.zFktSetData(sSql);

                return true;
            }
            catch (Exception e)
            {
                Globals.WriteToLog(e , "LinkKolliMangel");
                return false;
            }
            
        }




        /// <summary>
        /// Returns the warehouses of companies on the order. Because the WHERE also filters
        /// tblLagerAufGw.AufGw_ID, rows without a link from the warehouse to this same order are
        /// dropped despite the left join.
        /// </summary>
        public static List<JObject> GetLager(string aufgw) {
            var sSql = $@"SELECT * from tblFirmaAufGw 
                left join tblFirma on ID_Firma = tblFirmaAufGw.Firma_ID
                left join tblLager on ID_Firma = tbllager.Firma_ID
                left join tblLagerAufGw on ID_Lager = tblLagerAufGw.Lager_ID
                where tblFirmaAufGw.AufGw_ID = '{SqlText(aufgw)}' and tblLagerAufGw.AufGw_ID = '{SqlText(aufgw)}'";
            return sqlClass.zFktGetDataFromSQL(sSql).toListJObject();
        }
        /// <summary>
        /// Lists the storage places of one warehouse; Lagerklasse combines number and name as
        /// "Nummer-Bezeichnung", which is NULL when the place has no class.
        /// </summary>
        public static List<JObject> GetLagerPlätze(string lager) {
            var sSql = $@"SELECT [ID_LagPl]
                  ,[Lager_ID]
                  ,[Barcode]
                  ,[tblLagPl].[Bezeichnung]
                  ,[Nutzfläche]
                  ,[tblLagPl].[rowguid]
                  ,[LagKl_ID]
	              ,(tblLagerKlasse.Nummer + '-' + tblLagerKlasse.Bezeichnung ) as Lagerklasse
              FROM [tblLagPl]
              left join tblLagerKlasse on ID_LagKl = LagKl_ID 
                WHERE Lager_ID = '{SqlText(lager)}'";

            return sqlClass.zFktGetDataFromSQL(sSql).toListJObject();
        }
        /// <summary>
        /// Returns the highest storage class number as text, or "01" only when the query returns no
        /// row at all.
        /// </summary>
        public static string GetMaxNumberLagerKlasse() {
            var sSql = "SELECT  MAX(Nummer) as Number from tblLagerKlasse";
            var al = sqlClass.zFktGetDataFromSQL(sSql).toListJObject();

            if (al.Count == 0)
            {
                return "01";
            }
            else {
                return al[0]["Number"].ToString();
            }
        }

        /// <summary>
        /// Returns false after logging if the insert fails; Globals.SavedScreen is called only
        /// after a successful write.
        /// </summary>
        public static bool InsertNewLagerKlasse(string nummer, string bez) {
            var sSql = "Insert into tblLagerKlasse (Nummer, Bezeichnung) VALUES ('"+SqlText(nummer)+"','"+SqlText(bez)+"') ";

            try
            {
                sqlClass.zFktSetData(sSql);
                Globals.SavedScreen();
                return true;
            }
            catch (Exception e)
            {
                Globals.WriteToLog(e, "InsertNewLagerKlasse");
                return false;
            }
        }
        public static List<JObject> GetLagerPlatzKlasse() {
            var sSql = "SELECT ID_LagKl, Nummer, Bezeichnung, (Nummer +'-' + Bezeichnung) as Lagerklasse from [tblLagerKlasse]";


            return sqlClass.zFktGetDataFromSQL(sSql).toListJObject();
        }
        /// <summary>
        /// Assigns a class to one storage place (lagerID is matched against ID_LagPl). Success and
        /// failure are handled like InsertNewLagerKlasse.
        /// </summary>
        public static bool SetLagerPlatzKlasse(string ID_LagKl,string lagerID) {
            try
            {


                var sSql = "Update tblLagPl SET LagKl_ID = '" + SqlText(ID_LagKl) + "' WHERE ID_LagPl = '" + SqlText(lagerID) + "'";
                sqlClass.zFktSetData(sSql);
                Globals.SavedScreen();
                return true;
            }
            catch (Exception e)
            {
                Globals.WriteToLog(e, "SetLagerPlatzKlasse");
                return false;
            }

        }
        /// <summary>
        /// Returns current contents of one storage place, skipping rows marked deleted via
        /// ZeitwertDel at both the place and the unit-content level. The join chain goes unit to
        /// content to built-in part to barcode to main part to parts list to assembly group. A unit
        /// therefore yields one row per matching chain, and a unit with several contents appears
        /// several times.
        /// </summary>
        public static List<JObject> GetLagerPlatzInhalt(string idPlatz) {
            var sSql = @" SELECT * from tblLagPlInhal 
                  left join tblKolli on ID_Kolli = tblLagPlInhal.Kolli_ID
                  left join tblKolliInhal on ID_Kolli = tblKolliInhal.Kolli_ID and tblKolliInhal.ZeitwertDel is null
                  left join tblEinTe on ID_EinTe = tblKolliInhal.EinTe_ID
                  left join tblBarCo on tblBarCo.EinTe_ID = tblEinTe.ID_EinTe
                  left join tblBarCoHauTe on ID_BarCo = tblBarCoHauTe.BarCo_ID
                  left join tblHauTe on ID_HauTe = tblBarCoHauTe.HauTe_ID
                  left join tblStkLs on ID_StkLs = tblHauTe.StkLs_ID 
                  left join tblBauGr on ID_BauGr = tblStkLs.BauGr_ID
                WHERE LagPl_ID = '" + SqlText(idPlatz) + "' and tblLagPlInhal.zeitwertDel is null";

            return sqlClass.zFktGetDataFromSQL(sSql).toListJObject();
        }

        /// <summary>
        /// Creates an award unit and returns its id; 0 means it was not created, and nothing else
        /// is then written. The zFktSetData overload with ref id is expected to set id, and only a
        /// positive id leads to the company link and the optional general entry.
        /// </summary>
        public static int CreateVergabeEinheit(string bez,string venr,string beschreibung,string veintern,bool info, bool funkt,bool allgemein, string aufgw) {
            int id = 0;
            // info and funkt are bools, so string.Format writes them as 'True' or 'False' text
            // into Info and funktional.
            var sSql = string.Format(@"INSERT INTO [tblVerEi] (AufGw_ID,VeNr,Bezeichnung,Beschreibung,gesperrt,VeNrIntern,Info,funktional) 
                VALUES ('{0}','{1}','{2}','{3}',0,'{4}','{5}','{6}') ", SqlText(aufgw), SqlText(venr), SqlText(bez), SqlText(beschreibung), SqlText(veintern), info, funkt);
            sqlClass.zFktSetData(sSql,"", ref id, 2000);

            if (id > 0)
            {
                sSql = string.Format(@"INSERT INTO [tblVerEiFirma] (VerEi_ID,Firma_ID) VALUES ('{0}','{1}') ",id,ActualUser.idfirma);
                sqlClass.zFktSetData(sSql);
                if (allgemein)
                {
                    // Derives the general entry's number from the part before the first dot, e.g.
                    // "12.345" gives "12.XXX"; a number without a dot gets ".XXX" appended as a
                    // whole.
                    var vesplit = venr;
                    vesplit = vesplit.Split('.')[0];
                    vesplit += ".XXX";
                    var allid = 0;
                    // The general entry always has Info = 1, and "-allgemein" is appended to its
                    // name. Its id is not returned, only linked to the user's company.
                    sSql = string.Format(@"INSERT INTO [tblVerEi] (AufGw_ID,VeNr,Bezeichnung,Beschreibung,gesperrt,VeNrIntern,Info,funktional) 
                            VALUES ('{0}','{1}','{2}','{3}',0,'{4}',1,'{5}') ", SqlText(aufgw), SqlText(vesplit), SqlText(bez+"-allgemein"), SqlText(beschreibung), SqlText(veintern), funkt);
                    sqlClass.zFktSetData(sSql, "", ref allid, 2000);
                    if (allid > 0)
                    {
                        sSql = string.Format(@"INSERT INTO [tblVerEiFirma] (VerEi_ID,Firma_ID) VALUES ('{0}','{1}') ", allid, ActualUser.idfirma);
                        sqlClass.zFktSetData(sSql);
                    }
                }
            }


            return id;
        }
        /// <summary>
        /// Returns all role flags of the people on one award unit, plus company name, last name and
        /// first name.
        /// </summary>
        public static List<JObject> GetPersoVergabeEinheit(string idVergabe) {
            var sSql = @"SELECT [ID_VEPer]
                      ,[VerEi_ID]
                      ,[Perso_ID]
                      ,[Funktion]
                      ,[Email]
                      ,[istKern]
                      ,[istPruefer]
                      ,[Sortierung]
                      ,[neuAngbtBnch]
                      ,[neuAusschrBnch]
                      ,[neuFrageBnch]
                      ,[FehlerBnch]
                      ,[RechngPruef]
                      ,[NachtrPruef]
                      ,[BaultrAN]
                      ,[SiGeKo]
                      ,[ProjltrAN]
                      ,[ProjStr]
                      ,[MitarbAG]
                      ,[FachplWM]
                      ,[BauUeb]
	                  ,tblFirma.Name as Firmaname
	                  ,tblPerso.Name as Nachname
	                  ,tblPerso.Vorname as Vorname
                  FROM [cyribexDbProd01].[dbo].[tblVerEiPerso]
                  left join tblPerso on ID_Perso = Perso_ID
                  left join tblFirma on ID_Firma = Firma_ID WHERE VerEi_ID = '"+SqlText(idVergabe)+"'";
            return sqlClass.zFktGetDataFromSQL(sSql).toListJObject();
        }
        
        /// <summary>
        /// Adds a person once per award unit with Funktion '-'. Sortierung is the current count of
        /// people on that unit, so the first gets 0 and the second 1. A person already present is
        /// left unchanged, including the email.
        /// </summary>
        public static void AddPersoVergabeEinheit(string idperso, string idVergabe,string mail) {
            var sSql = @" IF NOT EXISTS(
                                SELECT VerEi_ID FROM tblVerEiPerso where VerEi_ID = '" + SqlText(idVergabe) + "' and Perso_ID ='" + SqlText(idperso) + "')"+
                                    "BEGIN "+
                                        "INSERT INTO tblVerEiPerso (VerEi_ID,Perso_ID,Email,Funktion,Sortierung) VALUES ('" + SqlText(idVergabe) + "','" + SqlText(idperso) + "','"+SqlText(mail)+"','-',(" +
                    @" SELECT count(Perso_ID) from [tblVerEiPerso] " +
                    @" where VerEi_ID = '" + SqlText(idVergabe) + "')); END;";

            sqlClass.zFktSetData(sSql);
        }

        /// <summary>
        /// Reads every flag and the email from jobj by column name. A missing key gives a null
        /// token, which SqlText turns into an empty '' value, so jobj should carry all sixteen
        /// keys.
        /// </summary>
        public static void UpdatePersoVergabeEinheit(string idperso, string idvergabe, JObject jobj)
        {
            var sSql = string.Format(@"UPDATE tblVerEiPerso SET Email = '{0}', istKern = '{1}',istPruefer='{2}',neuAngbtBnch='{3}'
                ,neuAusschrBnch='{4}',neuFrageBnch='{5}',FehlerBnch='{6}'
                ,RechngPruef='{7}'  ,NachtrPruef='{8}',BaultrAN='{9}',SiGeKo='{10}'
                ,ProjltrAN='{11}',ProjStr='{12}',MitarbAG='{13}',FachplWM='{14}',BauUeb='{15}'
                WHERE Perso_ID = '{16}' and VerEi_ID = '{17}'
            ", SqlText(jobj["Email"]), SqlText(jobj["istKern"]), SqlText(jobj["istPruefer"]), SqlText(jobj["neuAngbtBnch"]), SqlText(jobj["neuAusschrBnch"])
            , SqlText(jobj["neuFrageBnch"]), SqlText(jobj["FehlerBnch"]), SqlText(jobj["RechngPruef"])
            , SqlText(jobj["NachtrPruef"]), SqlText(jobj["BaultrAN"]), SqlText(jobj["SiGeKo"]), SqlText(jobj["ProjltrAN"])
            , SqlText(jobj["ProjStr"]), SqlText(jobj["MitarbAG"]), SqlText(jobj["FachplWM"]), SqlText(jobj["BauUeb"]), SqlText(idperso), SqlText(idvergabe));

            sqlClass.zFktSetData(sSql);
        }
        public static void DeletePersoFromVergabe(string idperso,string idvergabe) {
            string sSql = "DELETE from tblVerEiPerso WHERE Perso_ID = '" + SqlText(idperso) + "' AND VerEi_ID = '" + SqlText(idvergabe) + "'";

            sqlClass.zFktSetData(sSql);
        }

        /// <summary>
        /// True when at least one document container row references the award unit.
        /// </summary>
        public static bool HasVergabeDvCon(string verei)
        {
            string sSql = "SELECT * from tblDvConVerEi WHERE VerEi_ID = '" + SqlText(verei) + "'";

            return sqlClass.zFktGetDataFromSQL(sSql).Rows.Count > 0;
        }
        

        public static List<JObject> GetAllPosition()
        {
            string sSql = "SELECT * from tblPosit ";

            return sqlClass.zFktGetDataFromSQL(sSql).toListJObject();
        }
        /// <summary>
        /// The Bemerkung condition sits in the join, not in WHERE, so positions without a remark
        /// still appear with empty person columns. DISTINCT drops fully identical rows.
        /// </summary>
        public static List<JObject> GetAllPositionBemerkung()
        {
            string sSql = @"SELECT distinct * from tblPosit 
                left join tblPersoPosit on ID_Posit = Posit_ID and Bemerkung is not null ";

            return sqlClass.zFktGetDataFromSQL(sSql).toListJObject();
        }

    }
}
