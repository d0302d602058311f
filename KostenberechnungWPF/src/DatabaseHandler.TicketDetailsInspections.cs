/*
 * Builds SQL text by string interpolation for tickets in tblMngel, their categories, priorities,
 * statuses and location rows, their picture links, tblBeghg records with their ticket links, and
 * tblKolli records, and runs it through sqlClass. Read methods turn the result into a list of
 * JObject keyed by the selected column names, and most write methods wrap zFktSetData in
 * try/catch, log through Globals.WriteToLog and return a bool. Most queries are scoped by an
 * AufGw_ID passed in, while CreateBegehung, UpdateTicket and GetKollis read it or the user id from
 * Globals.auftragSettings and ActualUser. SetMangelLokation only inserts and ResetMangelLokation
 * deletes every location row of a ticket, so replacing a ticket's locations takes both calls in
 * that order.
 */
using Beldavik = RenbeZa;
using RenbeZa.norviRia;
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using ExtensionMethods;
using System.Windows.Documents;
using System.Windows.Media.Converters;
using System.Data;
using System.Windows.Ink;
using Microsoft.Win32;
using System.Windows;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Globalization;

namespace KostenberechnungWPF
{
    public static partial class DatabaseHandler
    {
        /// <summary>
        /// Returns the ticket rows of one AufGw_ID, with display columns joined in. A type of zero
        /// or less adds no type filter, and an empty mangelID adds no id filter. A null mangelID
        /// throws a NullReferenceException on Length.
        /// </summary>
        public static List<JObject> GetTicketFromType(string aufgw, int type = 0, string mangelID = "")
        {
            // DISTINCT does not merge a ticket linked to two tblBeghg rows, because those rows
            // differ in Begehung. Each STUFF(... FOR XML PATH('')) joins the distinct location
            // values with ", " and drops the first two characters. For rooms "A - Flur" and "B -
            // Bad" the inner text is ", A - Flur, B - Bad" and Rau becomes "A - Flur, B - Bad".
            // Bilder is the string 'True' or 'False', and Verortung is 'poi' or NULL.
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
                        ) then 'True' else 'False' end as Bilder, tblBeghg.Titel as Begehung,
                         case when Exists(
                            select top 1 tblDvConOverlay.ID_DcOvr from tblDvConOverlay 					          
				            WHERE tblDvConOverlay.Mngel_ID = ID_Mngel and  tblDvConOverlay.Typ != 'ST'
                        ) then 'poi' else null end as Verortung
                        from tblMngel 
                        left join tblMngelTypen on ID_MglTy = MglTy_ID
                        left join tblWebStatu on ID_WeSta = WeSta_ID_Abarbeitung
                        left join tblMngelKateg on ID_MglKa = MglKa_ID                                     
                        left join tblVerEi on ID_VerEi = VerEi_ID
                        left join tblBeghgMngel on ID_Mngel = tblBeghgMngel.Mngel_ID
						left join tblBeghg on ID_Beghg = tblBeghgMngel.Beghg_ID                        
                        where tblMngel.AufGw_ID = '{EscapeSqlLiteral(aufgw)}'  { (type > 0 ? string.Format(" and tblMngel.MglTy_ID = '{0}'", type) : "") } { (mangelID.Length > 0 ? " and tblMngel.ID_Mngel = '" + EscapeSqlLiteral(mangelID) + "' " : "") } 
                       ";

            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Lists every category row that belongs to both the given AufGw_ID and the given ticket
        /// type.
        /// </summary>
        public static List<JObject> GetTicketKateg(string aufgw, string typ)
        {
            var sql = $@"SELECT * from tblMngelKateg
                        where AufGw_ID = '{EscapeSqlLiteral(aufgw)}' and MglTy_ID = '{EscapeSqlLiteral(typ)}'";

            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Renames one category. Quotes in the text are doubled inline, and a null text is
        /// interpolated as an empty string, so Bez becomes ''. A true result only means zFktSetData
        /// threw no exception.
        /// </summary>
        public static bool UpdateTicketKateg(string idMglKa, string text)
        {
            string sql = $@"UPDATE tblMngelKateg Set Bez = '{text?.Replace("'", "''")}' WHERE ID_MglKa = '{EscapeSqlLiteral(idMglKa)}'";
            try
            {
                sqlClass.zFktSetData(sql);
                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "UpdateTicketKateg");
                return false;
            }
        }

        /// <summary>
        /// Adds a category. The subquery numbers it one past the highest Nr of the same AufGw_ID
        /// and type, and COALESCE starts at 1 when there is none. Existing numbers 1, 2 and 5 give
        /// 6.
        /// </summary>
        public static bool InsertTicketKateg(string aufgw, string text, string mglTy)
        {

            string sql = $@"INSERT INTO tblMngelKateg(Nr,Bez,AufGw_ID,MglTy_ID) VALUES ((SELECT COALESCE(MAX(Nr) + 1, 1) as neueNr from tblMngelKateg WHERE AufGw_ID = '{EscapeSqlLiteral(aufgw)}' and MglTy_ID = '{EscapeSqlLiteral(mglTy)}'),
                        '{text?.Replace("'", "''")}','{EscapeSqlLiteral(aufgw)}','{EscapeSqlLiteral(mglTy)}')";

            try
            {
                sqlClass.zFktSetData(sql);
                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "InsertTicketKateg");
                return false;
            }
        }


        /// <summary>
        /// Returns all priority rows of one AufGw_ID, unordered.
        /// </summary>
        public static List<JObject> GetTicketPrio(string aufgw)
        {
            string sql = $@"SELECT * from tblMngelPrior
                        where AufGw_ID = '{EscapeSqlLiteral(aufgw)}' ";

            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Renames one priority by ID_MglPr. Quotes are doubled inline, and a null text writes an
        /// empty Bez.
        /// </summary>
        public static bool UpdateTicketPrio(string idpr, string text)
        {
            string sql = $@"UPDATE tblMngelPrior SET Bez = '{text?.Replace("'", "''")}' WHERE ID_MglPr = '{EscapeSqlLiteral(idpr)}'";
            try
            {
                sqlClass.zFktSetData(sql);
                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "UpdateTicketPrio");
                return false;
            }
        }

        /// <summary>
        /// Numbering runs per AufGw_ID only, unlike categories, which are also numbered per type.
        /// An empty table gives Nr 1.
        /// </summary>
        public static bool InsertTicketPrio(string aufgw, string text)
        {

            string sql = $@"INSERT INTO tblMngelPrior (Nr, Bez, Aufgw_ID) VALUES ((SELECT COALESCE(MAX(Nr) + 1, 1) as neueNr from tblMngelPrior WHERE AufGw_ID = '{EscapeSqlLiteral(aufgw)}'), '{text?.Replace("'", "''")}','{EscapeSqlLiteral(aufgw)}')";

            try
            {
                sqlClass.zFktSetData(sql);
                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "InsertTicketPrio");
                return false;
            }
        }

        /// <summary>
        /// Chains ticket type, its link to the AufGw_ID, status categories of the fixed group
        /// 432000002, and the statuses of that AufGw_ID. It returns ID_WeSta with MglStatus built
        /// as "Nr - Text", ordered by Nr. The list is empty when the type is not linked to the
        /// AufGw_ID.
        /// </summary>
        public static List<JObject> GetTicketStatus(string aufgw, string mgltyp)
        {
            var sql = $@"SELECT tblWebStatu.ID_WeSta, tblWebStatu.Nr + ' - ' + tblWebStatu.Text MglStatus from tblMngelTypen
                join tblMngelTypenAufGw on ID_MglTy = tblMngelTypenAufGw.MngTy_ID
                join tblWebStatuKateg on tblMngelTypen.WSKTy_ID = tblWebStatuKateg.WSKTy_ID and tblWebStatuKateg.WSKGp_ID = 432000002
                join tblWebStatu on tblWebStatuKateg.ID_WSKat = tblWebStatu.WSKat_ID and tblWebStatu.AufGw_ID = '{EscapeSqlLiteral(aufgw)}'
                where tblMngelTypenAufGw.AufGw_ID = '{EscapeSqlLiteral(aufgw)}' and ID_MglTy = '{EscapeSqlLiteral(mgltyp)}' order by Nr";

            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Loads one ticket with its creating person, that person's company and the editing person.
        /// tblPerso is joined twice, with the second join aliased bearbeiter.
        /// </summary>
        public static JObject GetMangelFromID(string idmngl)
        {
            var sql = $@"SELECT * from tblMngel 
                  left join tblPerso on ID_Perso = Perso_ID
                  left join tblFirma on Firma_ID = ID_Firma
                  left join tblPerso bearbeiter on bearbeiter.ID_Perso = Perso_ID_Bearbeiter
                WHERE ID_Mngel = '{EscapeSqlLiteral(idmngl)}'";

            // Indexing [0] throws ArgumentOutOfRangeException when no ticket has this id.
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject()[0];
        }

        /// <summary>
        /// Returns each location row of a ticket. Each level comes both as "Codetext - Bez" and as
        /// the plain Bez. When Codetext or Bez is NULL, SQL '+' makes the combined column NULL.
        /// </summary>
        public static List<JObject> GetMangelLokationFromID(string idmngl)
        {
            var sql = $@"  SELECT tblMngelGbstr.*
              ,ge.Codetext + ' - ' + ge.Bez Geb
              ,ab.Codetext + ' - ' + ab.Bez Absc
              ,et.Codetext + ' - ' + et.Bez Eta
              ,ra.Codetext + ' - ' + ra.Bez Raum

              ,ge.Bez GebName
              ,ab.Bez AbscName
              ,et.Bez EtaName
              ,ra.Bez RaumName

	            from tblMngelGbstr
              left join tblHobRaume ra on ID_HRaum = tblMngelGbstr.HRaum_ID
              left join tblHobEtage et on ID_HEtag = tblMngelGbstr.HEtag_ID
              left join tblHobBaAbs ab on ID_HBaAb = tblMngelGbstr.HBaAb_ID
              left join tblHobBaute ge on ID_Hbaut = tblMngelGbstr.Hbaut_ID
                            WHERE Mngel_ID = '{EscapeSqlLiteral(idmngl)}'";

            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Deletes all location rows of a ticket. Errors are only logged, so the caller cannot tell
        /// whether the delete ran.
        /// </summary>
        public static void ResetMangelLokation(string idmngel)
        {
            try
            {
                var sql = $@"DELETE from tblMngelGbstr WHERE Mngel_ID = '{EscapeSqlLiteral(idmngel)}'";
                sqlClass.zFktSetData(sql);
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "ResetMangelLokation");
            }
        }

        /// <summary>
        /// Inserts one location row with an id from newID(). An empty argument stores NULL for its
        /// column. A null argument throws on Length inside the try, so the error is logged and
        /// false is returned.
        /// </summary>
        public static bool SetMangelLokation(string idmngel, string geb, string absch, string eta, string flch, string nutz, string raum)
        {
            var sql = $@"SELECT  tblMngelGbstr.* from tblMngelGbstr WHERE Mngel_ID = '{EscapeSqlLiteral(idmngel)}'";

            try
            {
                sql = $@"Insert into tblMngelGbstr (ID_MglGs,Mngel_ID, Hbaut_ID,HBaAb_ID, HEtag_ID,HFlch_ID,HNutz_ID,HRaum_ID) VALUES ( newID(), '{EscapeSqlLiteral(idmngel)}',
                        {(geb.Length > 0 ? "'" + EscapeSqlLiteral(geb) + "'" : "NULL")},
                        {(absch.Length > 0 ? "'" + EscapeSqlLiteral(absch) + "'" : "NULL")},
                        {(eta.Length > 0 ? "'" + EscapeSqlLiteral(eta) + "'" : "NULL")},
                        {(flch.Length > 0 ? "'" + EscapeSqlLiteral(flch) + "'" : "NULL")},
                        {(nutz.Length > 0 ? "'" + EscapeSqlLiteral(nutz) + "'" : "NULL")},
                        {(raum.Length > 0 ? "'" + EscapeSqlLiteral(raum) + "'" : "NULL")}
                )";
                sqlClass.zFktSetData(sql);
                return true;

            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "SetMangelLokation");
                return false;
            }
        }

        /// <summary>
        /// Returns the picture links of a ticket, limited to KenZi_ID 'PD-D-05' and AktivCont = 1.
        /// This is the same test behind the Bilder column of the ticket queries.
        /// </summary>
        public static List<JObject> GetMangelPictures(string idmngel)
        {
            var sql = $@"SELECT * from tblDvConMngel 
                left join tblDvCon on ID_DvCon = tblDvConMngel.DvCon_ID
                left join tblDvDok on tblDvDok.DvCon_ID = ID_DvCon
                WHERE Mngel_ID = '{EscapeSqlLiteral(idmngel)}' and KenZi_ID = 'PD-D-05' and AktivCont = 1";

            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Uses the same test as the Verortung column. Typ != 'ST' also drops rows whose Typ is
        /// NULL, under SQL comparison rules.
        /// </summary>
        public static bool GetMangelVerortungBool(string idmngel)
        {
            var sql = $@"SELECT * from tblDvConOverlay 
                WHERE Mngel_ID = '{EscapeSqlLiteral(idmngel)}' and Typ != 'ST' ";

            return sqlClass.zFktGetDataFromSQL(sql).toListJObject().Count > 0;
        }

        /// <summary>
        /// Returns true only when the container has at least two rows in tblDvConMngel. Deleting
        /// one link with BreakPictureLink then still leaves another.
        /// </summary>
        public static bool CanPictureLinkBreak(string dvcon, string mangel)
        {
            var sql = $@"SELECT * from tblDvConMngel WHERE DvCon_ID = '{EscapeSqlLiteral(dvcon)}'";

            return sqlClass.zFktGetDataFromSQL(sql).toListJObject().Count > 1;
        }

        /// <summary>
        /// Deletes only the link between this container and this ticket, not the container or its
        /// document rows. There is no try/catch, so errors reach the caller.
        /// </summary>
        public static void BreakPictureLink(string dvcon, string mangel)
        {
            var sql = $@"DElete from tblDvConMngel WHERE DvCon_ID = '{EscapeSqlLiteral(dvcon)}' and Mngel_ID = '{EscapeSqlLiteral(mangel)}'";
            sqlClass.zFktSetData(sql);
        }

        /// <summary>
        /// Convert turns ID_BGwrk into text before it is joined with the name. The WHERE on
        /// AufGw_ID drops unmatched rows of the left join, so only trades linked to the AufGw_ID
        /// are returned.
        /// </summary>
        public static List<JObject> GetGewerkeNachAufgw(string aufgw)
        {
            var sql = @"SELECT tblBimGwerk.ID_BGwrk, Convert(varchar, ID_BGwrk) + ' - ' + tblBimGwerk.Bezeichnung Gewerk 
                from tblBimGwerk
                left join tblBGwrkAufGw on ID_BGwrk = BGwrk_ID
                where AufGw_ID = '" + EscapeSqlLiteral(aufgw) + "'  \r\n                ";

            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Sets a ticket's status id. On failure it shows the exception message in a MessageBox
        /// instead of logging it, then returns false.
        /// </summary>
        public static bool SetTicketStatus(string mangel, string status)
        {
            try
            {
                string sql = $@"Update tblmngel SET WeSta_ID_Abarbeitung = '{EscapeSqlLiteral(status)}' where ID_Mngel = '{EscapeSqlLiteral(mangel)}' ";
                sqlClass.zFktSetData(sql);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false when no link row exists between the ticket and the tblBeghg row. Otherwise
        /// it reads the first row and is true only when the value read as a string is exactly
        /// "True".
        /// </summary>
        public static bool GetTicketBoolVerfolgen(string tickID, string beghg)
        {
            string sql = $"SELECT * from tblBeghgMngel WHERE Mngel_ID = '{EscapeSqlLiteral(tickID)}' and Beghg_ID = '{EscapeSqlLiteral(beghg)}'";
            List<JObject> beghgMngel = sqlClass.zFktGetDataFromSQL(sql).toListJObject();
            if (beghgMngel.Count == 0)
            {
                return false;
            }
            return beghgMngel[0].GetString("verfolgen") == "True";
        }
        /// <summary>
        /// The bool is interpolated as the C# text 'True' or 'False'. The statement only updates an
        /// existing link row; no row is created when none matches.
        /// </summary>
        public static bool UpdateTicketVerfolgen(string ticketID, string beghg, bool verfolgen)
        {
            string sql = $"Update tblBeghgMngel SET Verfolgen = '{verfolgen}' WHERE Mngel_ID = '{EscapeSqlLiteral(ticketID)}' and Beghg_ID = '{EscapeSqlLiteral(beghg)}'";

            try
            {
                sqlClass.zFktSetData(sql);
                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "UpdateTicketVerfolgen");
                return false;
            }
        }

        /// <summary>
        /// Writes the edited fields of a ticket from a JObject. All keys read here must be present,
        /// because ToString on a missing key throws. The SQL is built before the try, so that
        /// exception reaches the caller.
        /// </summary>
        public static bool UpdateTicket(string mangelID, JObject mngel)
        {
            // An empty value writes NULL for each id column except MglTy_ID, which falls back to
            // 12. The editor is always set to ActualUser.persoid, and bearbeitet to the server
            // time from getdate().
            string sql = $@"Update tblMngel SET MangelBeschr = '{mngel["MangelBeschr"].ToString().Replace("'", "''")}', MangelBez = '{mngel["MangelBez"].ToString().Replace("'", "''")}'
                            {(mngel["WeSta_ID_Abarbeitung"].ToString().Length > 0 ? ", WeSta_ID_Abarbeitung ='" + EscapeSqlLiteral(mngel["WeSta_ID_Abarbeitung"]?.ToString()) + "'" : ", WeSta_ID_Abarbeitung = NULL ")}
                            {(mngel["VerEi_ID"].ToString().Length > 0 ? ", VerEi_ID ='" + EscapeSqlLiteral(mngel["VerEi_ID"]?.ToString()) + "'" : ", VerEi_ID = NULL ")}
                            {(mngel["BGwrk_ID"].ToString().Length > 0 ? ", BGwrk_ID ='" + EscapeSqlLiteral(mngel["BGwrk_ID"]?.ToString()) + "' " : ", BGwrk_ID = NULL ")}
                            {(mngel["MglTy_ID"].ToString().Length > 0 ? ", MglTy_ID ='" + EscapeSqlLiteral(mngel["MglTy_ID"]?.ToString()) + "' " : ", MglTy_ID = 12 ")}
                            {(mngel["Perso_ID"].ToString().Length > 0 ? ", Perso_ID ='" + EscapeSqlLiteral(mngel["Perso_ID"]?.ToString()) + "' " : ", Perso_ID = NULL ")}
                            {(mngel["MglKa_ID"].ToString().Length > 0 ? ", MglKa_ID ='" + EscapeSqlLiteral(mngel["MglKa_ID"]?.ToString()) + "' " : ", MglKa_ID = NULL ")}
                            {(mngel["MglPr_ID"].ToString().Length > 0 ? ", MglPr_ID ='" + EscapeSqlLiteral(mngel["MglPr_ID"]?.ToString()) + "' " : ", MglPr_ID = NULL ")}
                            , perso_Id_bearbeiter ='{ActualUser.persoid}' 
                            , bearbeitet =getdate() 
                            WHERE ID_Mngel = '{EscapeSqlLiteral(mangelID)}';
                ";
            try
            {
                sqlClass.zFktSetData(sql);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Globals.WriteToLog(ex, "UpdateTicket");
                return false;
            }
        }


        /// <summary>
        /// Takes a document id and updates the tbldvcon row that owns it through the subquery.
        /// Every ticket linked to that container sees the change. A null bemerkung or titel throws
        /// before the try.
        /// </summary>
        public static bool UpdateTicketImageInfo(string dvdok, string bemerkung, string titel)
        {
            var sql = $@"Update tbldvcon Set Bemerkung = '{bemerkung.Replace("'", "''")}', Bezeichnung = '{titel.Replace("'", "''")}' WHERE ID_DvCon = (SELECT DvCon_ID from tbldvdok WHERE ID_DvDok = '{EscapeSqlLiteral(dvdok)}') ";
            try
            {
                sqlClass.zFktSetData(sql);
                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "UpdateTicketImageInfo");
                return false;
            }
        }

        /// <summary>
        /// Creates a tblBeghg row and returns it as stored, or null on failure. Its title is built
        /// from the current local time in dd.MM.yyyy HH:mm.
        /// </summary>
        public static JObject CreateBegehung()
        {
            JObject returnBegeh = new JObject();
            // The GUID is made here, not in SQL, so the new row can be read back by this id right
            // after the insert.
            string begGuid = Guid.NewGuid().ToString();
            string sql = $@"INSERT INTO tblBeghg (ID_Beghg, Titel,Beschreibung, AufGw_ID, Perso_ID) VALUES 
                ('{begGuid}','Neue Begehung - {DateTime.Now.ToString("dd.MM.yyyy HH:mm")}','Händisch eingefügte Begehung','{Globals.auftragSettings.AufGw_ID}','{ActualUser.persoid}')";

            try
            {
                sqlClass.zFktSetData(sql);                
                returnBegeh = sqlClass.zFktGetDataFromSQL("SELECT * from tblBeghg WHERE ID_Beghg = '" + begGuid + "'").toListJObject()[0];

            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "CreateBegehung");
                return null;
            }
            return returnBegeh;

        }

        /// <summary>
        /// Returns the pictures linked directly to a tblBeghg row, with the same KenZi_ID and
        /// AktivCont filter used for tickets.
        /// </summary>
        public static List<JObject> GetBegehungPicures(string beghg)
            {
                string sql = $@"SELECT * from tblDvConBeghg 
                left join tblDvCon on ID_DvCon = tblDvConBeghg.DvCon_ID
                left join tblDvDok on tblDvDok.DvCon_ID = ID_DvCon
                WHERE Beghg_ID = '{EscapeSqlLiteral(beghg)}' and KenZi_ID = 'PD-D-05' and AktivCont = 1";

                return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
            }

        /// <summary>
        /// Lists the tblBeghg rows of an AufGw_ID, newest ZeitwertStart first. Bilder tells whether
        /// the row has its own pictures. Bilder2 tells whether any ticket linked to it has
        /// pictures.
        /// </summary>
        public static List<JObject> GetBegehungenFromAufgw(string aufgw)
        {
            string sql = $@"SELECT tblBeghg.*
                     ,case when Exists(
                                                select top 1 tblDvConBeghg.Beghg_ID from tblDvConBeghg 
				                                left join tblDvCon on ID_DvCon = tblDvConBeghg.DvCon_ID
                                                left join tblDvDok on tblDvDok.DvCon_ID = ID_DvCon
				                                WHERE tblDvConBeghg.Beghg_ID = ID_Beghg  and KenZi_ID = 'PD-D-05' and AktivCont = 1
                                            ) then 'True' else 'False' end as Bilder,
                        case when Exists(
                                                    select top 1 tblMngel.ID_Mngel from tblMngel
											                    left join tblBeghgMngel on tblBeghgMngel.Mngel_ID = ID_Mngel
											                    left join tblDvConMngel on tblDvConMngel.Mngel_ID = ID_Mngel
											                    left join tblDvCon on ID_DvCon = tblDvConMngel.DvCon_ID
											                    left join tblDvDok on tblDvDok.DvCon_ID = ID_DvCon
											                    WHERE tblBeghgMngel.Beghg_ID = ID_Beghg and  KenZi_ID = 'PD-D-05' and AktivCont = 1
                                            ) then 'True' else 'False' end as Bilder2
                    from tblBeghg 
                    WHERE AufGw_ID = '{EscapeSqlLiteral(aufgw)}' 	order by ZeitwertStart desc";

            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Runs in two steps: first it collects candidate ticket ids, then it loads full ticket
        /// rows for them. The first step takes tickets linked to this tblBeghg row and tickets
        /// followed (verfolgen = 1) from any tblBeghg row of the same AufGw_ID.
        /// </summary>
        public static List<JObject> GetTicketsFromBegehung(string idbegh, string aufgw)
        {
            // The query starts from tblBeghg with left joins. A tblBeghg row without links still
            // yields one row, whose ID_Mngel is NULL.
            string sql = $@"SELECT distinct tblMngel.*,tblMngelTypen.*, tblWebStatu.Nr + ' - ' + tblWebStatu.Text MglStatus, tblVerEi.VeNr +'-'+ tblVerEi.Bezeichnung as VerEi, tblMngelKateg.Bez as Kateg 
                        ,case when Exists(
                            select top 1 tbldvconMngel.DvCon_ID from tbldvconMngel 
				            left join tblDvCon on ID_DvCon = tblDvConMngel.DvCon_ID
                            left join tblDvDok on tblDvDok.DvCon_ID = ID_DvCon
				            WHERE tbldvconMngel.Mngel_ID = ID_Mngel  and KenZi_ID = 'PD-D-05' and AktivCont = 1
                        ) then 'True' else 'False' end as Bilder , tblBeghgMngel.verfolgen
                        from tblBeghg 
						left join tblBeghgMngel on ID_Beghg = Beghg_ID
						left join tblMngel on ID_Mngel = Mngel_ID
						 left join tblMngelTypen on ID_MglTy = MglTy_ID
                        left join tblWebStatu on ID_WeSta = WeSta_ID_Abarbeitung
                        left join tblMngelKateg on ID_MglKa = MglKa_ID                       
                        left join tblVerEi on ID_VerEi = VerEi_ID

						where ID_Beghg = '{EscapeSqlLiteral(idbegh)}'  or (tblBeghg.AufGw_ID = '{EscapeSqlLiteral(aufgw)}' and tblBeghgMngel.verfolgen = 1)";
            List<JObject> begmnl = sqlClass.zFktGetDataFromSQL(sql).toListJObject();



            // Builds a quoted, comma-separated id list for the IN clause of the second query.
            string mnglIDs = "";
            foreach (JObject mngl in begmnl)
            {
                mnglIDs += $"'{EscapeSqlLiteral(mngl["ID_Mngel"]?.ToString())}',";
            }
            if (mnglIDs.Length > 0)
            {
                // Removes the trailing comma. Ids a and b give "'a','b',", which becomes
                // "'a','b'".
                mnglIDs = mnglIDs.Remove(mnglIDs.Length - 1, 1);
            }
            // Stops when nothing was collected, or when the only collected value is empty. The
            // second query never runs with an empty IN list.
            if (mnglIDs == "" || mnglIDs == "''")
            {
                return new List<JObject>();
            }

            // The second query repeats the column shape of GetTicketFromType, but it is limited to
            // the collected IDs and to this walk's link rows or followed link rows. A ticket that was
            // only followed from another walk is therefore kept through its followed link row.
            String sql2 = $@"SELECT distinct tblMngel.*,tblMngelTypen.*, tblWebStatu.Nr + ' - ' + tblWebStatu.Text MglStatus, tblVerEi.VeNr +'-'+ tblVerEi.Bezeichnung as VerEi,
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
                        ) then 'True' else 'False' end as Bilder, tblBeghg.Titel as Begehung ,
                        case when Exists(
                            select top 1 tblDvConOverlay.ID_DcOvr from tblDvConOverlay 					          
				            WHERE tblDvConOverlay.Mngel_ID = ID_Mngel and  tblDvConOverlay.Typ != 'ST'
                        ) then 'poi' else null end as Verortung, verfolgen
                        from tblMngel 
                        left join tblMngelTypen on ID_MglTy = MglTy_ID
                        left join tblWebStatu on ID_WeSta = WeSta_ID_Abarbeitung
                        left join tblMngelKateg on ID_MglKa = MglKa_ID                                     
                        left join tblVerEi on ID_VerEi = VerEi_ID
                        left join tblBeghgMngel on ID_Mngel = tblBeghgMngel.Mngel_ID
						left join tblBeghg on ID_Beghg = tblBeghgMngel.Beghg_ID
                        where tblMngel.AufGw_ID = '{EscapeSqlLiteral(aufgw)}' and tblMngel.ID_Mngel in ({mnglIDs}) and (ID_Beghg = '{EscapeSqlLiteral(idbegh)}' or (tblBeghgMngel.verfolgen = 1 and not exists (select 1 from tblBeghgMngel bm where bm.Mngel_ID = tblMngel.ID_Mngel and bm.Beghg_ID = '{EscapeSqlLiteral(idbegh)}')))
                       ";

            // A ticket can still occur more than once here, when it has several matching link
            // rows.
            var begMngl = sqlClass.zFktGetDataFromSQL(sql2).toListJObject();

            foreach (JObject mngl in begMngl)
            {
                // Nr is the 1-based position in the result, so the third row gets 3.
                mngl.Add("Nr", begMngl.IndexOf(mngl) + 1);
                // Kennziffer is prefixed with Kuerzel. "AB" and "17" give "AB-17".
                mngl["Kennziffer"] = mngl["Kuerzel"].ToString() + "-" + mngl["Kennziffer"]?.ToString();
                // Line breaks become spaces. "\n" is replaced first, so "a\r\nb" turns into "a\r
                // b" and then into "a  b", with two spaces.
                mngl["MangelBeschr"] = mngl["MangelBeschr"].ToString().Replace("\n", " ").Replace("\n\r", " ").Replace("\r", " ");
            }

            // A single row without an ID_Mngel comes from unmatched left joins and is treated as
            // no tickets.
            if (begMngl.Count == 1 && begMngl[0]["ID_Mngel"].ToString().Length < 1)
            {
                return new List<JObject>();
            }

            return begMngl;
        }

        /// <summary>
        /// Updates title and description. A start or end time is only written when its string is
        /// longer than one character; otherwise that column keeps its value. A null titel or besch
        /// throws before the try.
        /// </summary>
        public static bool UpdateBegehung(string beghgID, string titel, string besch, string zeitstart, string zeitende)
        {
            string sql = $@"Update tblbeghg SET Titel = '{titel.Replace("'", "''")}', Beschreibung = '{besch.Replace("'", "''")}' 
                    {(zeitstart.Length > 1 ? ", ZeitwertStart = '" + EscapeSqlLiteral(zeitstart) + "'" : "")} {(zeitende.Length > 1 ? ", ZeitwertEnde = '" + EscapeSqlLiteral(zeitende) + "'" : "")}
                    WHERE ID_Beghg = '{EscapeSqlLiteral(beghgID)}'";

            try
            {
                sqlClass.zFktSetData(sql);
                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "UpdateBegehung");
                return false;
            }
        }

        /// <summary>
        /// Inserts a link row with a client-made GUID. No check for an existing link is made here,
        /// and Verfolgen is not set by this statement.
        /// </summary>
        public static bool AddTicketBegehung(string beghgID, string Mngl)
        {
            string guid = Guid.NewGuid().ToString();
            string sql = $"INSERT INTO tblBeghgMngel (ID_BegMn,Beghg_ID,Mngel_ID) VALUES ('{guid}','{EscapeSqlLiteral(beghgID)}','{EscapeSqlLiteral(Mngl)}') ";
            Console.WriteLine(guid);
            try
            {
                sqlClass.zFktSetData(sql);
                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "AddTicketBegehung");
                return false;
            }
        }

        /// <summary>
        /// Updates one package by ID_Kolli. A lagkl or verpty of zero or less stores NULL, and a
        /// null kollinr writes an empty KolliNr.
        /// </summary>
        public static bool UpdateKolli(string idKolli, string kollinr, decimal breit, decimal lang, decimal hoch, decimal leergew, int lagkl, int verpty)
        {
            try
            {
                // Decimals are cast to float and formatted with the invariant culture, so 1.5 is
                // written as '1.5' on every machine. Zero or negative values are
                // stored as NULL.
                string sql = $@"UPDATE tblKolli SET KolliNr = '{kollinr?.Replace("'", "''")}' 
                        ,Länge = {(lang > 0 ? "'" + ((float)lang).ToString(CultureInfo.InvariantCulture) + "'" : "NULL")}
                        , Breite = {(breit > 0 ? "'" + ((float)breit).ToString(CultureInfo.InvariantCulture) + "'" : "NULL")}
                        , Höhe = {(hoch > 0 ? "'" + ((float)hoch).ToString(CultureInfo.InvariantCulture) + "'" : "NULL")}
                        , Leergewicht = {(leergew > 0 ? "'" + ((float)leergew).ToString(CultureInfo.InvariantCulture) + "'" : "NULL")}
                        , LagKl_ID = {(lagkl > 0 ? "'" + lagkl.ToString() + "'" : "NULL")}
                        , VerpTyp_ID = {(verpty > 0 ? "'" + verpty.ToString() + "'" : "NULL")}

                    WHERE ID_Kolli = '{EscapeSqlLiteral(idKolli)}';

                        ";
                sqlClass.zFktSetData(sql);
                return true;
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "UpdateKolli");
                return false;
            }
        }

        /// <summary>
        /// Returns every storage class row, without filter or order.
        /// </summary>
        public static List<JObject> GetLagerKlassen()
        {
            string sql = $"SELECT * from tblLagerKlasse ";

            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Bez combines packaging kind and type as "kind - type". When no tblVerpArt row matches,
        /// SQL '+' makes Bez NULL. Rows are ordered by the kind name.
        /// </summary>
        public static List<JObject> GetKolliVerPackungsTypen()
        {

            string sql = $@"
                SELECT ID_VerpTyp, tblVerpArt.Bezeichnung + ' - ' + tblVerpTyp.Bezeichnung as Bez from tblVerpTyp
                left join tblVerpArt on ID_VerpArt = VerpArt_ID
                order by tblVerpArt.Bezeichnung";

            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Returns the packages of the current AufGw_ID from Globals.auftragSettings, with their
        /// storage class and packaging type columns joined in.
        /// </summary>
        public static List<JObject> GetKollis()
        {
            string sql = $@"SELECT * from tblKolli
                left join tblLagerKlasse on ID_LagKl = LagKl_ID
                left join tblVerpTyp on VerpTyp_ID = ID_VerpTyp
                where Aufgw_ID = '{Globals.auftragSettings.AufGw_ID}'
                ";

            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }
    }

}
