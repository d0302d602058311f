/*
 * Builds T-SQL text by interpolating parameters passed through SqlText, runs reads with
 * sqlClass.zFktGetDataFromSQL (turned into JObject lists) and writes with sqlClass.zFktSetData.
 * One group of methods keeps a location hierarchy of tblHobBaute, tblHobBaAbs, tblHobEtage,
 * tblHobRaume and tblHobFlche rows and links parts into it. Each Create method first runs an IF
 * NOT EXISTS insert and, when that yields no new ID, selects the matching row instead, so calls
 * with the same keys return the same ID. GetGebäudeStruktur reads the hierarchy back as one flat,
 * ordered row set for an aufgw value. A second group reads tblVrtrg contracts and reads, inserts,
 * updates and deletes their tblVrtrgAbs rows, plus the matching tblWebStatu entries.
 */
using RenbeZa.norviRia;
using ExtensionMethods;
using KostenberechnungWPF;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace KostenberechnungWPF
{
    public static partial class DatabaseHandler
    {
        /// <summary>
        /// Returns one flat row per hierarchy position and linked part for the given aufgw,
        /// combining three UNION branches: usage-unit rooms, rooms linked to an Etage through
        /// tblHobEtageRaume, and tblHobFlche areas. Levels without a match appear as null columns,
        /// so a building with no parts still yields a row.
        /// </summary>
        public static List<JObject> GetGebäudeStruktur(string aufgw, bool codeTextOrder = false)
        {
            // The value is passed through SqlText once here, and the result is reused in every
            // quoted filter below.
            aufgw = SqlText(aufgw);
            // Column names come from the first branch, so later branches must keep the same column
            // count and order; e.g. tblHobBaute.Barcode in branches two and three lands in
            // GebBarcode. In branch two the Nutzungseinheit columns are null, and branch three
            // nulls both the Nutzungseinheit and Raum columns. Each tmp derived table unions parts
            // from tblHauTe via tblBarCoHauTe with parts from tblAnbTe via tblBarCoAnbTe; only the
            // first kind gets ZeitwertSoll, taken from the newest aktuell = 1 history entry by
            // DatumErstellung. Plain UNION drops identical rows. With codeTextOrder the sort
            // becomes Nutzungseinheit,Raumcode,Raum,FlächeCodetext,Fläche,GewerkeID; without it,
            // Nutzungseinheit,Raum,Fläche,GewerkeID.
            string sql = $@"
select tblHobBaute.ID_Hbaut, tblHobBaute.Bez Gebaeude, tblHobBaute.Barcode GebBarcode, tblHobBaute.Codetext as GebCode, tblHobBaute.Nr  GebNr,
						 tblHobBaAbs.ID_HBaAb, tblHobBaAbs.Bez Bauabschnitt,  tblHobBaAbs.Codetext as BabCode, tblHobBaAbs.Nr BauNr,
                         tblHobEtage.ID_HEtag, tblHobEtage.Bez Etage, tblHobEtage.Barcode EtaBarcode,  tblHobEtage.Codetext as EtaCode,tblHobEtage.Nr EtaNr,
                         tblHobNutzE.ID_HNutz, tblHobNutzE.Bez Nutzungseinheit, tblHobNutzE.Barcode NutBarcode, tblHobNutzE.Nr NutNr,
                         tblHobRaume.ID_HRaum, tblHobRaume.Bez Raum, tblHobRaume.Nr RaumNr, tblHobRaume.Codetext Raumcode, tblHobRaume.Barcode RauBarcode, tblHobRaume.Nr HRauNr,
                         null ID_HFlch, null Fläche,null FlächeCodetext, null FlaBarcode, null HFlchNr,
                         tmp.ID_EinTe, tmp.LfdNr, tmp.ID_BarCo, tmp.Barcode, tmp.ID, tmp.TeileNr, tmp.Typ, tmp.ID_StkLs, tmp.StkLsNr, 
                         tmp.ZeitwertSoll, tmp.StkLsIndex, tmp.ID_BGwrk GewerkeID, tmp.Bezeichnung GewerkeName
                         from tblAuftrGwerk
                         join tblHobBaute on tblHobBaute.AufGw_ID = tblAuftrGwerk.ID_AufGw
                         left
                         join tblHobBaAbs on tblHobBaAbs.Hbaut_ID = tblHobBaute.ID_Hbaut

                    left
                         join tblHobEtage on tblHobEtage.HBaAb_ID = tblHobBaAbs.ID_HBaAb

                    left
                         join tblHobNutzE on tblHobNutzE.HEtag_ID = tblHobEtage.ID_HEtag

                    left
                         join tblHobRaume on tblHobRaume.HNutz_ID = tblHobNutzE.ID_HNutz

                    left
                         join tblHobRaumeEinTe on tblHobRaumeEinTe.HRaum_ID = tblHobRaume.ID_HRaum

                    left
                         join ( select tblEinTe.ID_EinTe, tblEinTe.LfdNr, tblBarCo.ID_BarCo, tblBarCo.Barcode, tblHauTe.ID_HauTe ID,
                    tblHauTe.TeileNr, tblHauTe.Typ, tblStkLs.ID_StkLs, tblStkLs.StkLsNr, tblStkLs.StkLsIndex, 
                         tblBimGwerk.ID_BGwrk, tblBimGwerk.Bezeichnung, (
                         select top 1 ZeitwertSoll
                         from tblTrmin
                         join tblTrminHstry on tblTrminHstry.Trmin_ID = tblTrmin.ID_Trmin
                         where tblTrmin.HauTe_ID = tblHauTe.ID_HauTe and tblTrmin.AufGw_ID = tblEinTe.AufGw_ID and tblTrminHstry.aktuell = 1 order by tblTrminHstry.DatumErstellung desc
                         ) ZeitwertSoll
                         from tblEinTe
                         join tblBarCo on tblBarCo.EinTe_ID = tblEinTe.ID_EinTe
                         join tblBarCoHauTe on tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo
                         join tblHauTe on tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID
                         join tblStkLs on tblStkLs.ID_StkLs = tblHauTe.StkLs_ID
                         join tblBimGwerk on tblBimGwerk.ID_BGwrk = tblHauTe.BGwrk_ID
                         where tblEinTe.AufGw_ID = '{aufgw}'

                         union

                         select tblEinTe.ID_EinTe, tblEinTe.LfdNr, tblBarCo.ID_BarCo, tblBarCo.Barcode, tblAnbTe.ID_AnbTe ID,
                         tblAnbTe.TeileNr, tblAnbTe.Typ, tblStkLs.ID_StkLs, tblStkLs.StkLsNr, tblStkLs.StkLsIndex, tblBimGwerk.ID_BGwrk, 
                         tblBimGwerk.Bezeichnung, null
                         from tblEinTe
                         join tblBarCo on tblBarCo.EinTe_ID = tblEinTe.ID_EinTe
                         join tblBarCoAnbTe on tblBarCoAnbTe.BarCo_ID = tblBarCo.ID_BarCo
                         join tblAnbTe on tblAnbTe.ID_AnbTe = tblBarCoAnbTe.AnbTe_ID
                         join tblStkLs on tblStkLs.ID_StkLs = tblAnbTe.StkLs_ID
                         join tblBimGwerk on tblBimGwerk.ID_BGwrk = tblAnbTe.BGwrk_ID
                         where tblEinTe.AufGw_ID = '{aufgw}'
                         ) tmp on tblHobRaumeEinTe.EinTe_ID = tmp.ID_EinTe
                         where tblHobBaute.AufGw_ID = '{aufgw}'

                         union

                         select tblHobBaute.ID_Hbaut, tblHobBaute.Bez Gebaeude, tblHobBaute.Barcode, tblHobBaute.Codetext as GebCode,  tblHobBaute.Nr GebNr,
                         tblHobBaAbs.ID_HBaAb, tblHobBaAbs.Bez Bauabschnitt, tblHobBaAbs.Codetext as BabCode,tblHobBaAbs.Nr BauNr,
                         tblHobEtage.ID_HEtag, tblHobEtage.Bez Etage, tblHobEtage.Barcode,  tblHobEtage.Codetext as EtaCode,tblHobEtage.Nr EtaNr,
                         null, null, null, null,
                         tblHobRaume.ID_HRaum, tblHobRaume.Bez Raum, tblHobRaume.Nr RaumNr, tblHobRaume.Codetext, tblHobRaume.Barcode, tblHobRaume.Nr HRauNr,
                         null, null, null, null,null,
                         tmp.ID_EinTe, tmp.LfdNr, tmp.ID_BarCo, tmp.Barcode, tmp.ID, tmp.TeileNr, tmp.Typ, tmp.ID_StkLs, tmp.StkLsNr, 
                         tmp.ZeitwertSoll, tmp.StkLsIndex, tmp.ID_BGwrk GewerkeID, tmp.Bezeichnung GewerkeName
                         from tblAuftrGwerk
                         join tblHobBaute on tblHobBaute.AufGw_ID = tblAuftrGwerk.ID_AufGw
                         left
                         join tblHobBaAbs on tblHobBaAbs.Hbaut_ID = tblHobBaute.ID_Hbaut

                    left
                         join tblHobEtage on tblHobEtage.HBaAb_ID = tblHobBaAbs.ID_HBaAb

                    left
                         join tblHobEtageRaume on tblHobEtageRaume.HEtag_ID = tblHobEtage.ID_HEtag

                    right
                         join tblHobRaume on tblHobRaume.ID_HRaum = tblHobEtageRaume.HRaum_ID

                   left
                         join tblHobRaumeEinTe on tblHobRaumeEinTe.HRaum_ID = tblHobRaume.ID_HRaum

                    left
                         join ( select tblEinTe.ID_EinTe, tblEinTe.LfdNr, tblBarCo.ID_BarCo, tblBarCo.Barcode, tblHauTe.ID_HauTe ID, tblHauTe.TeileNr, 
                         tblHauTe.Typ, tblStkLs.ID_StkLs, tblStkLs.StkLsNr, tblStkLs.StkLsIndex, tblBimGwerk.ID_BGwrk, tblBimGwerk.Bezeichnung, 
                         (select top 1 ZeitwertSoll
                         from tblTrmin
                         join tblTrminHstry on tblTrminHstry.Trmin_ID = tblTrmin.ID_Trmin
                         where tblTrmin.HauTe_ID = tblHauTe.ID_HauTe and tblTrmin.AufGw_ID = tblEinTe.AufGw_ID and tblTrminHstry.aktuell = 1 order by tblTrminHstry.DatumErstellung desc
                         ) ZeitwertSoll
                         from tblEinTe
                         join tblBarCo on tblBarCo.EinTe_ID = tblEinTe.ID_EinTe
                         join tblBarCoHauTe on tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo
                         join tblHauTe on tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID
                         join tblStkLs on tblStkLs.ID_StkLs = tblHauTe.StkLs_ID
                         join tblBimGwerk on tblBimGwerk.ID_BGwrk = tblHauTe.BGwrk_ID
                         left join tblTrmin on tblTrmin.HauTe_ID = tblHauTe.ID_HauTe and tblTrmin.AufGw_ID = tblEinTe.AufGw_ID
                         left join tblTrminHstry on tblTrminHstry.Trmin_ID = tblTrmin.ID_Trmin
                         where tblEinTe.AufGw_ID = '{aufgw}'

                         union

                         select tblEinTe.ID_EinTe, tblEinTe.LfdNr, tblBarCo.ID_BarCo, tblBarCo.Barcode, tblAnbTe.ID_AnbTe ID, tblAnbTe.TeileNr, 
                         tblAnbTe.Typ, tblStkLs.ID_StkLs, tblStkLs.StkLsNr, tblStkLs.StkLsIndex, tblBimGwerk.ID_BGwrk, tblBimGwerk.Bezeichnung, null
                         from tblEinTe
                         join tblBarCo on tblBarCo.EinTe_ID = tblEinTe.ID_EinTe
                         join tblBarCoAnbTe on tblBarCoAnbTe.BarCo_ID = tblBarCo.ID_BarCo
                         join tblAnbTe on tblAnbTe.ID_AnbTe = tblBarCoAnbTe.AnbTe_ID
                         join tblStkLs on tblStkLs.ID_StkLs = tblAnbTe.StkLs_ID
                         join tblBimGwerk on tblBimGwerk.ID_BGwrk = tblAnbTe.BGwrk_ID
                         where tblEinTe.AufGw_ID = '{aufgw}'
                         ) tmp on tblHobRaumeEinTe.EinTe_ID = tmp.ID_EinTe
                         where tblHobBaute.AufGw_ID = '{aufgw}'
                         union
                         select tblHobBaute.ID_Hbaut, tblHobBaute.Bez Gebaeude, tblHobBaute.Barcode,  tblHobBaute.Codetext as GebCode, tblHobBaute.Nr GebNr,
                         tblHobBaAbs.ID_HBaAb, tblHobBaAbs.Bez Bauabschnitt, tblHobBaAbs.Codetext as BabCode,tblHobBaAbs.Nr BauNr,
                         tblHobEtage.ID_HEtag, tblHobEtage.Bez Etage, tblHobEtage.Barcode,  tblHobEtage.Codetext as EtaCode,tblHobEtage.Nr EtaNr,
                         null, null, null,null, null,
                         null, null, null, null,null,
                         tblHobFlche.ID_HFlch, tblHobFlche.Bez,tblHobFlche.Codetext FlächeCodetext, tblHobFlche.Barcode, null,
                         tmp.ID_EinTe, tmp.LfdNr, tmp.ID_BarCo, tmp.Barcode, tmp.ID, tmp.TeileNr, tmp.Typ, tmp.ID_StkLs, tmp.StkLsNr, 
                         tmp.ZeitwertSoll, tmp.StkLsIndex, tmp.ID_BGwrk GewerkeID, tmp.Bezeichnung GewerkeName
                         from tblAuftrGwerk
                         join tblHobBaute on tblHobBaute.AufGw_ID = tblAuftrGwerk.ID_AufGw
                         left
                         join tblHobBaAbs on tblHobBaAbs.Hbaut_ID = tblHobBaute.ID_Hbaut

                    left
                         join tblHobEtage on tblHobEtage.HBaAb_ID = tblHobBaAbs.ID_HBaAb

                    left
                         join tblHobFlche on tblHobFlche.HEtag_ID = tblHobEtage.ID_HEtag

                    left
                         join tblHobFlcheEinTe on tblHobFlcheEinTe.HFlch_ID = tblHobFlche.ID_HFlch

                    left
                         join ( select tblEinTe.ID_EinTe, tblEinTe.LfdNr, tblBarCo.ID_BarCo, tblBarCo.Barcode, tblHauTe.ID_HauTe ID, tblHauTe.TeileNr, 
                         tblHauTe.Typ, tblStkLs.ID_StkLs, tblStkLs.StkLsNr, tblStkLs.StkLsIndex, tblBimGwerk.ID_BGwrk, tblBimGwerk.Bezeichnung, 
                         (select top 1 ZeitwertSoll
                         from tblTrmin
                         join tblTrminHstry on tblTrminHstry.Trmin_ID = tblTrmin.ID_Trmin
                         where tblTrmin.HauTe_ID = tblHauTe.ID_HauTe and tblTrmin.AufGw_ID = tblEinTe.AufGw_ID and tblTrminHstry.aktuell = 1 order by tblTrminHstry.DatumErstellung desc
                         ) ZeitwertSoll
                         from tblEinTe
                         join tblBarCo on tblBarCo.EinTe_ID = tblEinTe.ID_EinTe
                         join tblBarCoHauTe on tblBarCoHauTe.BarCo_ID = tblBarCo.ID_BarCo
                         join tblHauTe on tblHauTe.ID_HauTe = tblBarCoHauTe.HauTe_ID
                         join tblStkLs on tblStkLs.ID_StkLs = tblHauTe.StkLs_ID
                         join tblBimGwerk on tblBimGwerk.ID_BGwrk = tblHauTe.BGwrk_ID
                         left join tblTrmin on tblTrmin.HauTe_ID = tblHauTe.ID_HauTe and tblTrmin.AufGw_ID = tblEinTe.AufGw_ID
                         left join tblTrminHstry on tblTrminHstry.Trmin_ID = tblTrmin.ID_Trmin
                         where tblEinTe.AufGw_ID = '{aufgw}'
                         union
                         select tblEinTe.ID_EinTe, tblEinTe.LfdNr, tblBarCo.ID_BarCo, tblBarCo.Barcode, tblAnbTe.ID_AnbTe ID, tblAnbTe.TeileNr, 
                         tblAnbTe.Typ, tblStkLs.ID_StkLs, tblStkLs.StkLsNr, tblStkLs.StkLsIndex, tblBimGwerk.ID_BGwrk, tblBimGwerk.Bezeichnung, null
                         from tblEinTe
                         join tblBarCo on tblBarCo.EinTe_ID = tblEinTe.ID_EinTe
                         join tblBarCoAnbTe on tblBarCoAnbTe.BarCo_ID = tblBarCo.ID_BarCo
                         join tblAnbTe on tblAnbTe.ID_AnbTe = tblBarCoAnbTe.AnbTe_ID
                         join tblStkLs on tblStkLs.ID_StkLs = tblAnbTe.StkLs_ID
                         join tblBimGwerk on tblBimGwerk.ID_BGwrk = tblAnbTe.BGwrk_ID
                         where tblEinTe.AufGw_ID = '{aufgw}'
                         ) tmp on tblHobFlcheEinTe.EinTe_ID = tmp.ID_EinTe
                         where tblHobBaute.AufGw_ID = '{aufgw}'
                         order by Gebaeude,Bauabschnitt,Etage,Nutzungseinheit{(codeTextOrder ? ",Raumcode" : "")},Raum {(codeTextOrder ? ",FlächeCodetext" : "")},Fläche,GewerkeID";
            // The whole row set is converted at once; an aufgw with no tblHobBaute rows yields an
            // empty list.
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Returns the tblHauTe ID for the key Bezeichnung, Bemerkung, StkLs_ID and TeileNr. Only
        /// when that row is newly inserted does it also create a tblEinte row, a tblBarCo barcode
        /// and the links. Calling it again with the same key returns the existing ID and creates
        /// nothing more.
        /// </summary>
        public static int CreateHaute(string nummer, string bez, string typ, int zahl, string bemerkung, string aufgw, string hraumID = "", string stklst = "1000007270")
        {
            //Teileliste SAMT Einzelteil erstellen (Einzelteil nr=1)
            int ID_HauTe = -1;
            // The existence test and the insert use the same four values, so a differing Typ or
            // AnzahlSoll alone does not cause a new insert.
            var unsql = $@" IF NOT EXISTS(SELECT Bezeichnung FROM tblHauTe
                                                       WHERE Bezeichnung ='{SqlText(bez)}' AND Bemerkung = '{SqlText(bemerkung)}' and StkLs_ID = '{SqlText(stklst)}' and TeileNr = '{SqlText(nummer)}')                                                     
                                           BEGIN
                                              INSERT INTO tblHauTe (StkLs_ID,TeileNr,Bezeichnung,Typ,AnzahlSoll, Bemerkung) VALUES ('{SqlText(stklst)}','{SqlText(nummer)}','{SqlText(bez)}','{SqlText(typ)}',{zahl},'{SqlText(bemerkung)}')
                                           END
                                ";

            // The code treats a positive ID_HauTe after this call as "a row was inserted";
            // otherwise it stays -1 and the else branch looks the row up.
            sqlClass.zFktSetData(unsql, "", ref ID_HauTe, 30);
            // Barcode, Einzelteil and room links are made only for a new tblHauTe row, never for
            // an existing one.
            if (ID_HauTe > 0)
            {
                // Each new tblHauTe row gets its own new tblEinte row, which the barcode and room
                // link below both point to.
                int ID_EinTe = CreateEinte(aufgw);
                // The barcode text comes from Globals and is stored as given.
                var barc = Globals.CreateBarcodeTeile();

                //Barcode machen
                int ID_BarC = -1;
                // The barcode row ties the new tblEinte ID to the aufgw value; its own ID comes
                // back in ID_BarC.
                unsql = $"INSERT INTO tblBarCo (Barcode,EinTe_ID,AufGw_ID) VALUES ('{SqlText(barc)}','{ID_EinTe}','{SqlText(aufgw)}') ";
                // If this insert yields no positive ID, the tblBarCoHaute link is skipped, but the
                // room link below is still written.
                sqlClass.zFktSetData(unsql, "", ref ID_BarC, 30);

                //Link Einteil - Barcode
                if (ID_BarC > 0)
                {
                    // This link is what GetGebäudeStruktur follows (tblBarCoHauTe) to reach the
                    // part from a barcode.
                    unsql = $"INSERT INTO tblBarCoHaute (BarCo_ID,HauTe_ID) VALUES ('{ID_BarC}','{ID_HauTe}') ";
                    sqlClass.zFktSetData(unsql);
                }

                //Raum-Einzelteil Link
                if (hraumID.Length > 0)
                {
                    // hraumID defaults to an empty string, which skips this link; the
                    // tblHobRaumeEinTe row places the part under that room in GetGebäudeStruktur.
                    unsql = $"INSERT INTO tblHobRaumeEinTe (HRaum_ID,EinTe_ID) VALUES ('{SqlText(hraumID)}','{ID_EinTe}') ";
                    sqlClass.zFktSetData(unsql);
                }
            }
            else
            {
                // Same four-column key as the IF NOT EXISTS test, so it finds the row that blocked
                // the insert.
                unsql = "SELECT * FROM tblHauTe WHERE Bezeichnung ='" + SqlText(bez) + "' AND Bemerkung = '" + SqlText(bemerkung) + "' and StkLs_ID = '" + SqlText(stklst) + "' and TeileNr = '" + SqlText(nummer) + "' ";
                // Takes the first matching row; if none matches, indexing the empty list throws.
                ID_HauTe = int.Parse(sqlClass.zFktGetDataFromSQL(unsql).toListJObject()[0]["ID_HauTe"].ToString());
            }

            return ID_HauTe;

        }

        /// <summary>
        /// Inserts one tblEinte row for the aufgw value and returns the ID that zFktSetData puts
        /// into the ref argument, or -1 if it sets none.
        /// </summary>
        public static int CreateEinte(string aufgw)
        {
            int ID_EinTe = -1;
            // The {0} and {1} are interpolation holes holding the int literals, so the values
            // written are the quoted texts '0' and '1', not placeholders.
            var unsql = $"INSERT INTO tblEinte (Sammelteil,LfdNr,AufGw_ID) VALUES ('{0}','{1}','{SqlText(aufgw)}')";
            sqlClass.zFktSetData(unsql, "", ref ID_EinTe, 30);

            return ID_EinTe;
        }

        /// <summary>
        /// Finds a room by aufgw and CodeText only; the floor is not part of the filter, so with
        /// several matches the first returned row wins. Returns -1 when nothing matches.
        /// </summary>
        public static int GetRaumFromCodeText(string aufgw, string Codetext, string bez)
        {
            int ID_Raum = -1;
            // The left join keeps rooms that have no tblHobEtageRaume link; a room linked to
            // several floors can appear once per link.
            var unsql = @"SELECT  * 
              FROM [tblHobRaume]
              left join tblHobEtageRaume on ID_HRaum = HRaum_ID
              where AufGw_ID = '" + SqlText(aufgw) + "' and CodeText = '" + SqlText(Codetext) + "' ";
            // The explicit int cast on ds[0]["ID_HRaum"] expects a numeric JSON value in that
            // column.
            var ds = sqlClass.zFktGetDataFromSQL(unsql).toListJObject();
            if (ds.Count > 0)
            {
                ID_Raum = (int)ds[0]["ID_HRaum"];
            }
            else
            {
                Console.WriteLine("");
            }

            return ID_Raum;
        }

        /// <summary>
        /// Returns the tblHobBaute ID for the pair Bez and AufGw_ID, creating the building first if
        /// that pair is new. A new building also gets one tblHobBaAbs row named 'Abschnitt 1'.
        /// </summary>
        public static int CreateGeb(string Name, string AufGw, string Nr, string CodeText)
        {
            // The barcode is made before the existence test, so for an existing building it is
            // generated but not stored.
            string barc = Globals.CreateBarcodeGeb();
            int ID_HBau = -1;
            //Gebäude erstellen
            var unsql = @" IF NOT EXISTS(SELECT Bez FROM tblHobBaute
                                                       WHERE Bez ='" + SqlText(Name) + "' AND AufGw_ID = '" + SqlText(AufGw) + "')                                                     \r\n" +
                                           @"BEGIN
                                              INSERT INTO tblHobBaute(Bez,AufGw_ID,Barcode,Nr,CodeText) VALUES ('" + SqlText(Name) + "','" + SqlText(AufGw) + "','" + SqlText(barc) + "','" + SqlText(Nr) + "','" + SqlText(CodeText) + "')\r\n" +
                                          @"END
                                        ";

            // A positive ID_HBau afterwards marks a new insert; otherwise it stays -1 and is
            // looked up below.
            sqlClass.zFktSetData(unsql, "", ref ID_HBau, 30);
            if (ID_HBau > 0)
            {
                // The section reuses the building's Nr and CodeText, and it is created only for
                // new buildings; GetGebAbschnitt depends on at least one section existing.
                unsql = $" INSERT INTO tblHobBaAbs(Bez,Hbaut_ID,Nr,CodeText) VALUES ('Abschnitt 1','{ID_HBau}','{SqlText(Nr)}','{SqlText(CodeText)}')";
                sqlClass.zFktSetData(unsql);
            }
            else
            {
                // Same Bez and AufGw_ID pair as the existence test, so it returns the row that
                // blocked the insert.
                unsql = @"SELECT ID_Hbaut FROM tblHobBaute
                                                       WHERE Bez ='" + SqlText(Name) + "' AND AufGw_ID = '" + SqlText(AufGw) + "'";
                // The first row is used; an empty result makes the index throw.
                ID_HBau = int.Parse(sqlClass.zFktGetDataFromSQL(unsql).toListJObject()[0]["ID_Hbaut"].ToString());
            }
            return ID_HBau;
        }

        /// <summary>
        /// Returns the ID of the first tblHobBaAbs row for the building, e.g. the 'Abschnitt 1' row
        /// made by CreateGeb. With several sections, the row order the server returns decides,
        /// since no ORDER BY is given.
        /// </summary>
        public static int GetGebAbschnitt(string IDGeb)
        {
            // IDGeb is a string here and is compared as quoted text, like the other IDs in this
            // file.
            var unsql = $@"SELECT * from tblHobBaAbs WHERE (Hbaut_ID = '{SqlText(IDGeb)}')";

            // A building with no section gives an empty list, and the index throws.
            return int.Parse(sqlClass.zFktGetDataFromSQL(unsql).toListJObject()[0]["ID_HBaAb"].ToString());
        }

        /// <summary>
        /// Returns the tblHobEtage ID for Bez within the given section, inserting a new floor with
        /// a fresh barcode when that name is new there.
        /// </summary>
        public static int CreateEtage(string IdAbschn, string Name, string Nr, string CodeText)
        {
            // Generated on every call; it is discarded when the floor already exists.
            string barc = Globals.CreateBarcodeEtag();
            int ID_Etage = -1;
            //Etage erstellen
            var unsql = @" IF NOT EXISTS(SELECT Bez FROM tblHobEtage
                                                       WHERE Bez ='" + SqlText(Name) + "' AND HbaAb_ID = '" + SqlText(IdAbschn) + "')                                                     \r\n" +
                                           @"BEGIN
                                              INSERT INTO tblHobEtage(Bez,HBaAb_ID,Barcode,Nr,CodeText) VALUES ('" + SqlText(Name) + "','" + SqlText(IdAbschn) + "','" + SqlText(barc) + "','" + SqlText(Nr) + "','" + SqlText(CodeText) + "')\r\n" +
                                          @"END
                                        ";

            // Unlike CreateGeb and CreateHaute, the test below is for a negative ID, so only an ID
            // left at -1 triggers the lookup.
            sqlClass.zFktSetData(unsql, "", ref ID_Etage, 30);
            // The ID is still negative, so the insert was skipped; the existing floor is read with
            // the same Bez and HbaAb_ID filter.
            if (ID_Etage < 0)
            {
                // Uses SELECT * and then reads only ID_HEtag from the first row.
                unsql = @"SELECT * FROM tblHobEtage
                                                        WHERE Bez ='" + SqlText(Name) + "' AND HbaAb_ID = '" + SqlText(IdAbschn) + "' ";
                ID_Etage = int.Parse(sqlClass.zFktGetDataFromSQL(unsql).toListJObject()[0]["ID_HEtag"].ToString());

            }
            else
            {
                // Console output reports only newly inserted floors.
                Console.WriteLine("NEue Etage: " + ID_Etage.ToString());
            }
            return ID_Etage;
        }

        /// <summary>
        /// Returns the room ID for the CodeText within the given Etage and AufGw; Name is not part
        /// of the existence test. A new room is written in two steps: the tblHobRaume row, then its
        /// tblHobEtageRaume floor link.
        /// </summary>
        public static int CreateRaum(string AufGw, string Etage, string Name, string Nr, string CodeText)
        {
            int ID_Raum = -1;
            // Generated before the existence test, so for an existing room this barcode is not
            // stored.
            string barc = Globals.CreateBarcodeRaum();
            //Raum erstellen
            var unsql = @" IF NOT EXISTS(SELECT Bez FROM tblHobRaume
                                                 left join tblHobEtageRaume on ID_HRaum = HRaum_ID
                                                 WHERE HEtag_ID = '" + SqlText(Etage) + "' and AufGw_ID = '" + SqlText(AufGw) + "' and CodeText = '" + SqlText(CodeText) + "')                                                     \r\n" +
                                           @"BEGIN
                                              INSERT INTO tblHobRaume(Bez,AufGW_ID,Barcode,Nr,CodeText) VALUES ('" + SqlText(Name) + "','" + SqlText(AufGw) + "','" + SqlText(barc) + "','" + SqlText(Nr) + "','" + SqlText(CodeText) + "')\r\n" +
                                          @"END
                                        ";

            // A room counts as existing only when it is joined to this Etage through
            // tblHobEtageRaume, so the link written below is what lets later calls find it.
            sqlClass.zFktSetData(unsql, "", ref ID_Raum, 30);

            // The ID is still -1, so a room with this floor, AufGw and CodeText already exists and
            // is read back.
            if (ID_Raum < 0)
            {
                unsql = @"SELECT * FROM tblHobRaume
                                                 left join tblHobEtageRaume on ID_HRaum = HRaum_ID
                                                 WHERE HEtag_ID = '" + SqlText(Etage) + "' and AufGw_ID = '" + SqlText(AufGw) + "' and CodeText = '" + SqlText(CodeText) + "'";
                // The first matching row's ID_HRaum is returned; an empty result makes the index
                // throw.
                ID_Raum = int.Parse(sqlClass.zFktGetDataFromSQL(unsql).toListJObject()[0]["ID_HRaum"].ToString());

            }
            else
            {

                // Without this link row the new room would not match the existence test next time,
                // and a call with the same values would insert a duplicate.
                unsql = $@"INSERT INTO tblHobEtageRaume(HEtag_ID,HRaum_ID) VALUES ('{SqlText(Etage)}','{ID_Raum}')";
                sqlClass.zFktSetData(unsql);
            }

            return ID_Raum;
        }

        /// <summary>
        /// Returns true when no tblBarCo row carries this barcode, i.e. true means the value is
        /// free.
        /// </summary>
        public static bool CheckForBarcodeTeile(string BC)
        {
            var unsql = "Select * from tblBarCo WHERE Barcode ='" + SqlText(BC) + "' ";
            return sqlClass.zFktGetDataFromSQL(unsql).Rows.Count == 0;
        }

        /// <summary>
        /// Returns true when no tblHobBaute row carries this barcode.
        /// </summary>
        public static bool CheckForBarcodeGeb(string BC)
        {
            var unsql = "Select * from tblHobBaute WHERE Barcode ='" + SqlText(BC) + "' ";
            return sqlClass.zFktGetDataFromSQL(unsql).Rows.Count == 0;
        }

        /// <summary>
        /// Returns true when no tblHobEtage row carries this barcode.
        /// </summary>
        public static bool CheckForBarcodeEtage(string BC)
        {
            var unsql = "Select * from tblHobEtage WHERE Barcode ='" + SqlText(BC) + "' ";
            return sqlClass.zFktGetDataFromSQL(unsql).Rows.Count == 0;
        }

        /// <summary>
        /// Returns true when no tblHobRaume row carries this barcode.
        /// </summary>
        public static bool CheckForBarcodeRaum(string BC)
        {
            var unsql = "Select * from tblHobRaume WHERE Barcode ='" + SqlText(BC) + "' ";
            return sqlClass.zFktGetDataFromSQL(unsql).Rows.Count == 0;
        }

        /// <summary>
        /// Returns the top-level contract (Vrtrg_ID_Parent is null) for the LvPLv_ID value, or null
        /// when there are zero or more than one such rows.
        /// </summary>
        public static JObject GetVertragFromLV(string lv)
        {
            string sql = "SELECT * from tblVrtrg WHERE LvPLv_ID = '" + SqlText(lv) + "' and Vrtrg_ID_Parent is null";
            JObject retVal = null;
            var ds = sqlClass.zFktGetDataFromSQL(sql).toListJObject();
            // Exactly one match is required; two top-level contracts for the same value give null,
            // just as none does.
            if (ds.Count == 1)
            {
                retVal = ds[0];
            }
            return retVal;
        }

        /// <summary>
        /// Returns every tblVrtrg row for the aufgw value with display names added from the joined
        /// tables; left joins keep contracts whose firm or person IDs have no match, with those
        /// names null.
        /// </summary>
        public static List<JObject> GetAllVertragAufgw(string aufgw)
        {
            // AG and AN both come from tblFirma, the second through the alias An.
            // Verwantwortlicher is Name + ' ' + Vorname; under SQL Server's default null handling,
            // a null in either part makes the whole value null.
            var sql = @"SELECT [ID_Vrtrg]
                  ,[WeSta_ID_Typ]
                  ,[WeSta_ID_Kateg]
                  ,[Nummer]
                  ,[NummerIntern]
                  ,[WeSta_ID]
                  ,[Vrtrg_ID_Parent]
                  ,[LvPLv_ID]
                  ,[Perso_ID]
                  ,[Perso_ID_Verant]
                  ,[Firma_ID_AG]
                  ,[Firma_ID_AN]
                  ,[Vertragsdatum]
                  ,[Datum]
                  ,[Bemerkung]
                  ,[SummeNetto]
                  ,[SummeBrutto]
                  ,[MwSt]
                  ,[Nachlass]
                  ,[Skonto]
                  ,[AufGw_ID]
                  ,[KumRn]
                  ,[Prueffrist]
                  ,[Scontofrist]
	              ,tblFirma.Name as AG
	              ,An.Name as AN
                  ,pers.Name + ' ' + pers.Vorname as Verwantwortlicher	  
                  
              FROM [tblVrtrg]
              left join tblFirma on tblFirma.ID_Firma = Firma_ID_AG
              left join tblFirma as An on An.ID_Firma = Firma_ID_AN 
              left join tblPerso as pers on Perso_ID_Verant = ID_Perso
              WHERE Aufgw_ID= '" + SqlText(aufgw) + "'";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Returns the first tblVrtrg row with this ID; an unknown ID gives an empty list, and
        /// indexing it throws.
        /// </summary>
        public static JObject GetVertragFromID(int idVertg)
        {
            string sql = $"SELECT * from tblVrtrg WHERE ID_Vrtrg = '{idVertg}' ";
            // The int ID is quoted in the SQL text and compared as a string literal.
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject()[0];
        }

        /// <summary>
        /// Returns all tblVrtrgAbs rows of the contract sorted by Bezeichnung; an unknown contract
        /// gives an empty list.
        /// </summary>
        public static List<JObject> GetVertragAbschläge(string id)
        {
            var sql = "SELECT * from [tblVrtrgAbs] WHERE [Vrtrg_ID] = '" + SqlText(id) + "' order by Bezeichnung ";
            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }

        /// <summary>
        /// Inserts one tblVrtrgAbs row and returns the ID that zFktSetData writes to the ref
        /// argument, or -1 if it sets none.
        /// </summary>
        public static int InsertVertragAbschlag(string vertrag, string bez, string netto, string prozent, bool aufschlag)
        {
            // netto and prozent are inserted as quoted text exactly as given, and the bool is
            // written as 'True' or 'False'.
            string sql = $"insert into tblVrtrgAbs (Vrtrg_ID,Bezeichnung,WertNetto,ProzentWert,istAufschlag) VALUES ('{SqlText(vertrag)}','{SqlText(bez)}','{SqlText(netto)}','{SqlText(prozent)}','{aufschlag}');";

            int retVal = -1;
            // The fourth argument here is 3000 where the other inserts pass 30.
            sqlClass.zFktSetData(sql, "", ref retVal, 3000);
            return retVal;
        }

        /// <summary>
        /// Deletes a tblVrtrgAbs row only when both the contract and the row ID match. Returns
        /// false only when zFktSetData throws; true does not mean that a row was actually removed.
        /// </summary>
        public static bool DeleteVertragAbschlag(string vertrag, string id)
        {
            // Requiring Vrtrg_ID as well means an ID belonging to another contract matches
            // nothing.
            string sql = @"DELETE from tblVrtrgAbs where Vrtrg_ID = '" + SqlText(vertrag) + @"' AND ID_VrtAb ='" + SqlText(id) + "'";
            try
            {
                sqlClass.zFktSetData(sql);
                return true;
            }
            catch (Exception exc)
            {
                // The exception is logged with the method name and not rethrown, so callers see
                // only false.
                Globals.WriteToLog(exc, "DeleteVertragAbschlag");
                return false;
            }
        }

        /// <summary>
        /// Saves one tblVrtrgAbs row: inserts a new one when id is empty, null or not positive,
        /// otherwise updates the row with that ID under the contract. Returns false only when the
        /// SQL call throws.
        /// </summary>
        public static bool UpdateVertragAbschlag(string vertrag, string id, string bez, string netto, string prozent, bool aufschlag)
        {
            string sql = "";
            // int.Parse runs before the try block, so a non-numeric id throws to the caller
            // instead of returning false; for example, "0" or "-1" takes the insert path.
            if(id.IsEmptyOrNull() || int.Parse(id) <= 0)
            {
                // The same insert text as InsertVertragAbschlag, but the new ID is not returned
                // here.
                sql = $"insert into tblVrtrgAbs (Vrtrg_ID,Bezeichnung,WertNetto,ProzentWert,istAufschlag) VALUES ('{SqlText(vertrag)}','{SqlText(bez)}','{SqlText(netto)}','{SqlText(prozent)}','{aufschlag}');";
            }
            else
            {
                // The WHERE clause matches both contract and ID, so an ID from another contract
                // updates no row and still returns true.
                sql = $"UPDATE tblVrtrgAbs Set Bezeichnung = '{SqlText(bez)}', WertNetto = '{SqlText(netto)}', ProzentWert = '{SqlText(prozent)}', istAufschlag = '{aufschlag}' WHERE Vrtrg_ID = '{SqlText(vertrag)}' AND ID_VrtAb = '{SqlText(id)}'";
            }
            // Only the database call is guarded; building the SQL text above happens outside it.
            try
            {
                sqlClass.zFktSetData(sql);
                return true;
            }
            catch (Exception exc)
            {
                Globals.WriteToLog(exc, "UpdateVertragAbschlag");
                return false;
            }
        }

        /// <summary>
        /// Returns the tblWebStatu rows for the aufgw value whose category row in tblWebStatuKateg
        /// has IndexIntern equal to 44.
        /// </summary>
        public static List<JObject> GetVertragStatusse(string aufgw)
        {
            // The inner join drops statuses with no matching category, so only statuses in a
            // category with that IndexIntern are listed.
            var sql = @"SELECT [ID_WeSta]
                      ,[WSKat_ID]
                      ,[Text]
                      ,[Nr]
                      ,[AufGw_ID]      
                      ,[Farbe]
                      ,[WsFlg_ID]
                  FROM [tblWebStatu]
                  join tblWebStatuKateg on WSKat_ID = ID_WSKat AND tblWebStatuKateg.IndexIntern = 44
                  where  AufGw_ID = '" + SqlText(aufgw) + "'";

            return sqlClass.zFktGetDataFromSQL(sql).toListJObject();
        }
    }
}
