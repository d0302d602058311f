namespace KostenberechnungWPF
{
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using Newtonsoft.Json.Linq;
    using ExtensionMethods;
    public static partial class Globals
    {
        public partial class TicketSerializable
        {
            /// <summary>
            /// The text holds '$' where the Beghg_ID of the Begehung goes. The aliases are the
            /// names the rows are read by; the Erledigt column carries tblMngel.Frist.
            /// </summary>
            public static string TicketAbfrageBegehung = @"SELECT ID_Mngel, lfdNr as 'NSB_ID', tblMngelTypen.Typ as Typ, tblWebStatu.Text as Status, tblMngel.MangelBez as Bezeichnung, tblMngel.MangelBeschr as Beschreibung,
                tblMngel.Zeitwert as Aufnahmedatum, tblMngel.Kennziffer as 'Nummer',
                tblHobBaute.Bez as 'Gebäude', tblHobBaAbs.Bez as 'Bauabschnitt', tblHobEtage.Bez as 'Ebene' , tblHobNutzE.Bez as 'Nutzungseinheit', tblHobRaume.Bez as 'Raum', tblHobFlche.Bez as 'Fläche',
                tblMngel.Frist as 'Erledigt', tblPerso.Vorname +' ' +tblPerso.Name as Ersteller, tblGwerk.Beschreibung as 'Gewerk'
                from tblMngel 
                LEFT join tblBeghgMngel on ID_Mngel = Mngel_ID
                LEFT join tblMngelTypen on MglTy_ID = ID_MglTy
                left join tblWebStatu on ID_WeSta = WeSta_ID_Abarbeitung
                left join tblMngelGbStr on ID_Mngel = tblMngelGbStr.Mngel_ID
                left join tblHobBaute on tblMngelGbStr.Hbaut_ID = ID_Hbaut
                left join tblHobBaAbs on tblMngelGbStr.HBaAb_ID = ID_HBaAb
                left join tblHobEtage on tblMngelGbStr.HEtag_ID = ID_HEtag
                left join tblHobNutzE on tblMngelGbStr.HNutz_ID = ID_HNutz
                left join tblHobRaume on tblMngelGbStr.HRaum_ID = ID_HRaum
                left join tblHobFlche on tblMngelGbStr.HFlch_ID = ID_HFlch
                 LEFT join tblPerso on ID_Perso = tblMngel.Perso_ID
                 left join tblGwerk on ID_Gwerk = tblMngel.BGwrk_ID
                where Beghg_ID = '$'";
            /// <summary>
            /// Same columns as TicketAbfrageBegehung plus Vergabe. '$2' takes the AufGw_ID and '$1'
            /// a day as date text without time; the window runs from 00:00:01 to 23:59:59 of that
            /// day.
            /// </summary>
            public static string TicketAbfrageTag = @"SELECT ID_Mngel, lfdNr as 'NSB_ID', tblMngelTypen.Typ as Typ, tblWebStatu.Text as Status, tblMngel.MangelBez as Bezeichnung, tblMngel.MangelBeschr as Beschreibung,
                tblMngel.Zeitwert as Aufnahmedatum, tblMngel.Kennziffer as 'Nummer',
                tblHobBaute.Bez as 'Gebäude', tblHobBaAbs.Bez as 'Bauabschnitt', tblHobEtage.Bez as 'Ebene' , tblHobNutzE.Bez as 'Nutzungseinheit', tblHobRaume.Bez as 'Raum', tblHobFlche.Bez as 'Fläche',
                tblMngel.Frist as 'Erledigt', tblPerso.Vorname +' ' +tblPerso.Name as Ersteller, tblGwerk.Beschreibung as 'Gewerk', tblVerEi.Bezeichnung as 'Vergabe'
                from tblMngel 
                LEFT join tblBeghgMngel on ID_Mngel = Mngel_ID
                LEFT join tblMngelTypen on MglTy_ID = ID_MglTy
                left join tblWebStatu on ID_WeSta = WeSta_ID_Abarbeitung
                left join tblMngelGbStr on ID_Mngel = tblMngelGbStr.Mngel_ID
                left join tblHobBaute on tblMngelGbStr.Hbaut_ID = ID_Hbaut
                left join tblHobBaAbs on tblMngelGbStr.HBaAb_ID = ID_HBaAb
                left join tblHobEtage on tblMngelGbStr.HEtag_ID = ID_HEtag
                left join tblHobNutzE on tblMngelGbStr.HNutz_ID = ID_HNutz
                left join tblHobRaume on tblMngelGbStr.HRaum_ID = ID_HRaum
                left join tblHobFlche on tblMngelGbStr.HFlch_ID = ID_HFlch
                left join tblVerEi on ID_VerEi = tblmngel.VerEi_ID
                 LEFT join tblPerso on ID_Perso = tblMngel.Perso_ID
                 left join tblGwerk on ID_Gwerk = tblMngel.BGwrk_ID
                where  [tblMngel].AufGw_ID = '$2' and tblMngel.Zeitwert between '$1 00:00:01'  and '$1 23:59:59'";
        }
        public class BimGwerk
        {
            public int ID_BGwerk { get; set; }
            public string Bezeichnung { get; set; }
            public string Kürzel { get; set; }


            /// <summary>
            /// One JObject per entry of listeGewerke, keyed by the property names. It is empty
            /// until InitGewerke has loaded something.
            /// </summary>
            public static List<JObject> GetJObjectList()
            {
                List<JObject> res = new List<JObject>();

                foreach (BimGwerk norm in Globals.listeGewerke)
                {
                    JObject Norm = new JObject();
                    Norm.Add("ID_BGwerk", norm.ID_BGwerk);
                    Norm.Add("Bezeichnung", norm.Bezeichnung);
                    Norm.Add("Kürzel", norm.Kürzel);
                    res.Add(Norm);
                }
                return res;
            }

            /// <summary>
            /// Loads only once: while listeGewerke holds entries, the database is not asked again,
            /// so later changes there are not seen until the list is cleared. An empty result
            /// leaves the list empty, and the next call queries again.
            /// </summary>
            public static void InitGewerke()
            {
                if (Globals.listeGewerke.Count > 0)
                    return;

                DataTable dt_Normen = DatabaseHandler.GetAllBimGewerke();
                foreach (DataRow row in dt_Normen.Rows)
                {
                    BimGwerk nr = new BimGwerk();
                    // The column is named ID_BGwrk, unlike the property.
                    nr.ID_BGwerk = row.RowIntByColumnName("ID_BGwrk");
                    nr.Bezeichnung = row.RowStringByColumnName("Bezeichnung", false);
                    nr.Kürzel = row.RowStringByColumnName("Kürzel", false);
                    listeGewerke.Add(nr);
                }
            }
        }
        public class NormenTypenListe
        {
            public int ID_Norm { get; set; }
            public string Nummer { get; set; }
            public string Bezeichnung { get; set; }
            public string Beschreibung { get; set; }

            /// <summary>
            /// One JObject per entry of listeNormenTypen, keyed by the property names.
            /// </summary>
            public static List<JObject> GetJObjectList()
            {
                List<JObject> res = new List<JObject>();

                foreach (NormenTypenListe norm in Globals.listeNormenTypen)
                {
                    JObject Norm = new JObject();
                    Norm.Add("ID_Norm", norm.ID_Norm);
                    Norm.Add("Nummer", norm.Nummer);
                    Norm.Add("Bezeichnung", norm.Bezeichnung);
                    Norm.Add("Beschreibung", norm.Beschreibung);
                    res.Add(Norm);
                }
                return res;
            }

            /// <summary>
            /// Same load-once rule as InitGewerke, for listeNormenTypen.
            /// </summary>
            public static void InitNormen()
            {
                if (Globals.listeNormenTypen.Count > 0)
                    return;
                DataTable dt_Normen = DatabaseHandler.GetAllNormenTypen();
                foreach(DataRow row in dt_Normen.Rows)
                {
                    NormenTypenListe nr = new NormenTypenListe();
                    nr.ID_Norm = row.RowIntByColumnName("ID_Norm");
                    nr.Nummer = row.RowStringByColumnName("Nummer", false);
                    nr.Bezeichnung = row.RowStringByColumnName("Bezeichnung", false);
                    listeNormenTypen.Add(nr);
                }
            }
        }
        public class Normen
        {
            public int ID_NormLi { get; set; }
            public string Norm_ID { get; set; }
            public string Nummer { get; set; }
            public string NormNummer { get; set; }
            public string Kürzel { get; set; }
            public string Bezeichnung { get; set; }
            public string Beschreibung { get; set; }

            /// <summary>
            /// One JObject per entry of listeNormen, keyed by the property names; the list holds
            /// the norms of the list loaded last.
            /// </summary>
            public static List<JObject> GetJObjectList()
            {
                List<JObject> res = new List<JObject>();

                foreach (Normen norm in Globals.listeNormen)
                {
                    JObject Norm = new JObject();
                    Norm.Add("ID_NormLi", norm.ID_NormLi);
                    Norm.Add("Norm_ID", norm.Norm_ID);
                    Norm.Add("Kürzel", norm.Kürzel);
                    Norm.Add("Bezeichnung", norm.Bezeichnung);
                    Norm.Add("Beschreibung", norm.Beschreibung);
                    Norm.Add("Nummer", norm.Nummer);
                    Norm.Add("NormNummer", norm.NormNummer);
                    res.Add(Norm);
                }
                return res;
            }
            /// <summary>
            /// Id of the norm list currently in listeNormen, shared by both loaders. It starts at
            /// 0, so a first call for id 0 returns without loading anything.
            /// </summary>
            static int lastNorm;
            /// <summary>
            /// Loads the norms of the list belonging to this RL position, and the norm types if
            /// they are not loaded yet. Nothing is reloaded when the list id equals the one loaded
            /// last.
            /// </summary>
            public static void InitNormenByRLPosID(int idRLPos)
            {
                int ID = DatabaseHandler.GetNormIDByRLPosID(idRLPos);
                if (ID == lastNorm)
                    return;
                lastNorm = ID;
                Globals.listeNormen.Clear();

                // Fills listeNormenTypen, which loads only once, whatever norm list is chosen.
                Globals.NormenTypenListe.InitNormen();

                DataTable dt_Normen = DatabaseHandler.GetAllNormenFromListe(ID);
                foreach (DataRow row in dt_Normen.Rows)
                {
                    Normen nr = new Normen();
                    // Column ID_NrmLi feeds ID_NormLi.
                    nr.ID_NormLi = row.RowIntByColumnName("ID_NrmLi");
                    nr.Norm_ID = row.RowStringByColumnName("Norm_ID", false);
                    nr.Kürzel = row.RowStringByColumnName("Kürzel", false);
                    nr.Nummer = row.RowStringByColumnName("Nummer", false);
                    nr.NormNummer = row.RowStringByColumnName("NormNummer", false);
                    nr.Bezeichnung = row.RowStringByColumnName("Bezeichnung", false);
                    nr.Beschreibung = row.RowStringByColumnName("Beschreibung", false);
                    Globals.listeNormen.Add(nr);
                }
            }
            /// <summary>
            /// Same as InitNormenByRLPosID, but takes the list id directly and does not load the
            /// norm types.
            /// </summary>
            public static void InitNormen(int idliste)
            {
                if (idliste == lastNorm)
                    return;
                lastNorm = idliste;
                // The query runs before Clear, so listeNormen keeps its old entries if the query
                // throws.
                DataTable dt_Normen =DatabaseHandler.GetAllNormenFromListe(idliste);
                Globals.listeNormen.Clear();
                foreach (DataRow row in dt_Normen.Rows)
                {
                    Normen nr = new Normen();
                    nr.ID_NormLi = row.RowIntByColumnName("ID_NrmLi");
                    nr.Norm_ID = row.RowStringByColumnName("Norm_ID", false);
                    nr.Kürzel = row.RowStringByColumnName("Kürzel", false);
                    nr.Nummer = row.RowStringByColumnName("Nummer", false);
                    nr.NormNummer = row.RowStringByColumnName("NormNummer", false);
                    nr.Bezeichnung = row.RowStringByColumnName("Bezeichnung", false);
                    nr.Beschreibung = row.RowStringByColumnName("Beschreibung", false);
                    Globals.listeNormen.Add(nr);
                }
            }
        }
    }
public static partial class Globals
    {
        /// <summary>
        /// Tag is kept as text; Firmen lists each firm once with its Anzahl.
        /// </summary>
        public class Anwesenheit_Tag
        {
            public string Tag { get; set; }
            public List<Anwesenheit_Firma> Firmen { get; set; }
        }
        /// <summary>
        /// Name and ID are text; Anzahl is the only number.
        /// </summary>
        public class Anwesenheit_Firma
        {
            public string Name { get; set; }
            public string ID { get; set; }
            public int Anzahl { get; set; }
        }
        public partial class RechnungsExcelWriteObject {
            public string ZahlungsZielText;
            public string ZahlungSkontoText;
            public string SkontoZielDatum;
            public string SkontoZielTage;
            public string BRI;
            public string BGF;
            public string NUF;
            public string WF;
            /// <summary>
            /// KG34_ and KG17_ each repeat the four areas BRI, BGF, NUF and WF, once with _ne and
            /// once with _br.
            /// </summary>
            public string KG34_BRI_ne;
            public string KG34_BGF_ne;
            public string KG34_NUF_ne;
            public string KG34_WF_ne;
            public string KG34_BRI_br;
            public string KG34_BGF_br;
            public string KG34_NUF_br;
            public string KG34_WF_br;
            public string KG17_BRI_ne;
            public string KG17_BGF_ne;
            public string KG17_NUF_ne;
            public string KG17_WF_ne;
            public string KG17_BRI_br;
            public string KG17_BGF_br;
            public string KG17_NUF_br;
            public string KG17_WF_br;
            public string BF;
            public string UBF;
            public string FBG;
            public string FBG_Pr_BF;
            public string FBG_Pr_UBF;
            public string FBG_Pr_FBG;
            public string TF;
            public string VF;
            public string NGF;
            public string KGF;
            public string NUF_Pr_NUF;
            public string NUF_Pr_TF;
            public string NUF_Pr_VF;
            public string NUF_Pr_NGF;
            public string NUF_Pr_KGF;
            public string NUF_Pr_BGF;
            public string BGF_Pr_NUF;
            public string BGF_Pr_TF;
            public string BGF_Pr_VF;
            public string BGF_Pr_NGF;
            public string BGF_Pr_KGF;
            public string BGF_Pr_BGF;
            public string NRI;
            public string KRI;
            public string BRI_NUF;
            public string BRI_BGF;
            public string NUF_WF;
            public string BGF_WF;

            public string DatumsText;
            public string DatumsTextUndJahr;
            public string AbschlagsTabelle;
            public string BesLeistungenTabelle;
            public string ZeiterfassungProjektTabelle;
            public string Anwesenheit_Baustelle;
            public string AnwesenheitTabelle;
            public string ZeiterfassungPerson;
            public string ZeiterfassungMonat;
            public string ZeiterfassungJahr;
            public string ZeiterfassungMonatJahr;
            public string ZeiterfassungProjekt;
            public string ZeiterfassungStdGesamt;
            public string ZeiterfassungATGesamt;

            public string Begehung_Titel;
            public string Begehung_Projekt;
            public string Begehung_Ersteller;
            public string Begehung_ZeitwertStart;
            public string Begehung_ZeitwertEnde;
            public string Begehung_Beschreibung;


            public string Firma;
            public string Bauherr;
            public string Ansprechpartner;
            public string Position;
            public string Straße;
            public string PLZ;
            public string Angebotsnummer;
            public string Datum;
            public string Projektname;
            public string Projektkube;
            public string Projektnummer;
            public string Projektnummer2;
            public string Honorarzone;
            public string Honorarsatz;
            public string anrechKost;
            public string PreisSum;
            public string Ang1;
            public string Ang2;
            public string Ang3;
            public string Ang4;
            public string Ang5;
            public string Ang6;
            public string Ang7;
            public string Ang8;
            public string Ang9;
            public string SumAng;
            public string PreisSumAng;
            public string Grundleistungshonorar;
            public string Grundleistungshonorar2;
            public string GrundleistungshonorarZuschlag;
            public string PreisZuschlagBesLei;
            public string PreisBesLeistungen;
            public string PreisBesLeistungen2;
            public string HonorarSumme;
            public string HonorarSumme2;
            public string PreisNebenkosten;
            public string PreisNebenkosten2;
            public string PreisNebenKostBesLei;
            public string Netto;
            public string Netto2;
            public string Nebenkosten;
            public string Mehrwertsteuer;
            public string PreisMWST;
            public string PreisMWST2;
            public string Brutto;
            public string Brutto2;
            public string Datum29;
            public string KG300;
            public string KG400;
            public string Diff1;
            public string Proz25;
            public string Proz50;
            public string niedrigTW;
            public string hochTW;
            public string niedrigBasis;
            public string hochBasis;
            public string niedrigMS;
            public string hochMS;
            public string niedrigOben;
            public string hochOben;
            public string Diff2;
            public string Diff3;
            public string Diff4;
            public string Diff5;
            public string RE1;
            public string RE2;
            public string PreisAng1;
            public string PreisAng2;
            public string PreisAng3;
            public string PreisAng4;
            public string PreisAng5;
            public string PreisAng6;
            public string PreisAng7;
            public string PreisAng8;
            public string PreisAng9;
            public string PreisNK;
            public string PreisSumAngnetto;
            public string PreisAng1brutto;
            public string PreisAng2brutto;
            public string PreisAng3brutto;
            public string PreisAng4brutto;
            public string PreisAng5brutto;
            public string PreisAng6brutto;
            public string PreisAng7brutto;
            public string PreisAng8brutto;
            public string PreisAng9brutto;
            public string PreisSumAngbrutto1;
            public string PreisNKbrutto;
            public string PreisSumAngbrutto2;
            public string LPH1;
            /// <summary>
            /// The nine LPHn and LPHnAufteilung pairs follow the same pattern, one pair per index
            /// from 1 to 9.
            /// </summary>
            public List<AuftragSettings.LeistungsphasenAufteilung> LPH1Aufteilung;
            public string LPH2;
            public List<AuftragSettings.LeistungsphasenAufteilung> LPH2Aufteilung;
            public string LPH3;
            public List<AuftragSettings.LeistungsphasenAufteilung> LPH3Aufteilung;
            public string LPH4;
            public List<AuftragSettings.LeistungsphasenAufteilung> LPH4Aufteilung;
            public string LPH5;
            public List<AuftragSettings.LeistungsphasenAufteilung> LPH5Aufteilung;
            public string LPH6;
            public List<AuftragSettings.LeistungsphasenAufteilung> LPH6Aufteilung;
            public string LPH7;
            public List<AuftragSettings.LeistungsphasenAufteilung> LPH7Aufteilung;
            public string LPH8;
            public List<AuftragSettings.LeistungsphasenAufteilung> LPH8Aufteilung;
            public string LPH9;
            public List<AuftragSettings.LeistungsphasenAufteilung> LPH9Aufteilung;
            public string SumLPH;
            public string NL1;
            public string NL2;
            public string NL3;
            public string NL4;
            public string NL5;
            public string NL6;
            public string NL7;
            public string NL8;
            public string NL9;
            public string Nachlass;
            public string PreisNachlass;
            public string EndPreis;
            public string Zwischensumme;
            public string Erbracht1;
            public string Erbracht2;
            public string Erbracht3;
            public string Erbracht4;
            public string Erbracht5;
            public string Erbracht6;
            public string Erbracht7;
            public string Erbracht8;
            public string Erbracht9;
            public string SumErbracht;
            public string PreisSumErbracht;
            public string SumPreisAZbr;
            public string SumPreisAZne;
            public string SumPreisAZmw;
            public string SumErbrachtAngProz;
            public string SumPreisAZbrListe;
            public string Zahlungbrutto;
            public string Zahlungnetto;
            public string Zahlungmw;
            public string Skonto;
            public string ZahlungSkonto;
            public string Datum30;
            public string PZV;
            public string PZV_abzug_zahlung;
            public string PZV_zahlung_netto;
            public string PZV_zahlung_mwst;
            public string PZV_zahlung_brutto;
            public string Rechnungsnummer;
            public string Zuschlag;
            public string PreisZuschlag;

            public string BerichtName;
            public string BerichtBezeichnung;
            public string Berichtzusammenfassung;
        }
    }
}
