/*
 * Holds the data classes that are saved as JSON with Newtonsoft.Json or turned into JObject lists,
 * plus SQL text templates for daily site reports. Invoices and business-cost profiles are written
 * one file each under MainDir. The mail log and the payment lists live in shared Globals lists
 * that ReadSettings loads from, and WriteDownSettings saves to, a single file each under Profiles.
 * The ToJtokenList helpers serialize each item and parse it back, so callers get JObject values
 * holding the public properties and fields. Index properties on PostverwaltungObjekt keep a text
 * field in step with a chosen list position, and the report classes carry query strings with
 * $-tokens alongside the fields their result rows fill.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace KostenberechnungWPF
{
    public static partial class Globals
    {
        /// <summary>
        /// Invoice record; its properties and the Auflistung field are what WriteDown turns into
        /// JSON text and what Read fills back in.
        /// </summary>
        [Serializable]
        public class RechnungObj
        {
            /// <summary>
            /// Saves one invoice as MainDir/Rechnungen/&lt;RENR&gt;.re and overwrites any file with
            /// that number; when verschlüsseln is true the JSON text goes through EncryptString
            /// before writing. Example: RENR "R17" gives the file R17.re.
            /// </summary>
            public static void WriteDown(RechnungObj ges, bool verschlüsseln = false)
            {
                // The folder is created first because File.WriteAllText does not create missing
                // directories and would throw DirectoryNotFoundException.
                if (!Directory.Exists(MainDir + "/Rechnungen/"))
                {
                    Directory.CreateDirectory(MainDir + "/Rechnungen/");
                }

                string stringStream = Newtonsoft.Json.JsonConvert.SerializeObject(ges);
                var newString = verschlüsseln ? EncryptString(stringStream) : stringStream;
                File.WriteAllText(Path.Combine(MainDir, "Rechnungen", ges.RENR + ".re"), newString);
            }

            /// <summary>
            /// Returns null when the path does not exist; otherwise it parses the file text
            /// directly as JSON into a new invoice.
            /// </summary>
            public static RechnungObj Read(string fileN)
            {
                // This instance is never handed out: the method either returns null or replaces it
                // with the deserialized object.
                RechnungObj ges = new RechnungObj();
                if (!File.Exists(fileN))
                {
                    return null;
                }
                var readText = File.ReadAllText(fileN);
                ges = Newtonsoft.Json.JsonConvert.DeserializeObject<RechnungObj>(readText);
                return ges;
            }

            public string Firma { get; set; }
            public string Empfänger { get; set; }
            public string Ansprechpartner { get; set; }
            public string Adresse { get; set; }
            public string Ort { get; set; }
            public string PLZ { get; set; }
            public string RENR { get; set; }
            public DateTime Datum { get; set; }
            public string Projekt { get; set; }
            public string Leistung { get; set; }
            public string Leistungszeitraum { get; set; }
            public string Beschreibung { get; set; }
            /// <summary>
            /// This is a public field, not a property; Json.NET includes public fields by default,
            /// so the item list is still written and read with the invoice.
            /// </summary>
            public List<RechnungAuflistung> Auflistung = new List<RechnungAuflistung>();
            public string Ersteller { get; set; }

            /// <summary>
            /// Turns each invoice into a JObject by serializing it to JSON text and parsing that
            /// text again. The output has one object per input item, in the same order, and an
            /// empty list gives an empty list.
            /// </summary>
            public static List<Newtonsoft.Json.Linq.JObject> ToJtokenList(List<RechnungObj> list)
            {
                return list.Select(x => Newtonsoft.Json.Linq.JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(x))).ToList();
            }
            public string Zusatztext { get; set; }
            public string Signatur { get; set; }
       }


        /// <summary>
        /// Row of the employee table stored inside a Geschäftskosten profile; every value is kept
        /// as text, including dates and salaries.
        /// </summary>
        public class MitarbeiterGridItems
        {
            /// <summary>
            /// Same round trip as the other ToJtokenList helpers: each row is serialized, parsed
            /// into a JObject and appended, so the input order is kept.
            /// </summary>
            public static List<Newtonsoft.Json.Linq.JObject> ToJtokenList(List<MitarbeiterGridItems> list)
            {
                List<Newtonsoft.Json.Linq.JObject> liste = new List<Newtonsoft.Json.Linq.JObject>();
                foreach (var item in list)
                {
                    
                    var obj = Newtonsoft.Json.Linq.JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(item));
                    liste.Add(obj);
                }
                return liste;
            }
            public string Firma { get; set; }

            public string Name { get; set; }
            public string Vorname { get; set; }
            public string Position { get; set; }
            public string Beschäftigungsverhältnis { get; set; }
            public string Geburtsdatum { get; set; }
            /// <summary>
            /// Geschäftskosten.Read recomputes this from Geburtsdatum on every load, so a stored
            /// value does not survive a read.
            /// </summary>
            public string Alter { get; set; }
            public string Einstieg { get; set; }
            public string Betriegszugehörigkeit { get; set; }
            public string Einstiegsgehalt { get; set; }
            public string LetztesGehalt { get; set; }
            public string AktuellesGehalt { get; set; }
            public string AGGehalt { get; set; }
            public string AGFaktor { get; set; }
            public string Datum { get; set; }
        }

        /// <summary>
        /// Business-cost profile of one company, saved whole as one .GeschKo file; all its values
        /// are public fields, which Json.NET includes in the JSON.
        /// </summary>
        [Serializable]
        public class Geschäftskosten
        {
            /// <summary>
            /// Writes the profile as MainDir/Profiles/&lt;deckName&gt;.GeschKo, with encryption on
            /// by default. Unlike the invoice writer it does not create the Profiles folder, so
            /// that folder has to exist already.
            /// </summary>
            public static void WriteDown(Geschäftskosten ges, bool verschlüsseln = true)
            {
                string stringStream = Newtonsoft.Json.JsonConvert.SerializeObject(ges);
                var newString = verschlüsseln ? EncryptString(stringStream) : stringStream;
                File.WriteAllText(Path.Combine(MainDir, "Profiles", ges.deckName + ".GeschKo"), newString);
            }

            /// <summary>
            /// Loads a profile or creates one. If fileN is missing, a blank profile named firmaName
            /// is saved with encryption on and returned. The new file's path comes from deckName,
            /// not from fileN, so the two only match when the caller builds fileN the same way.
            /// </summary>
            public static Geschäftskosten Read(string fileN, string firmaName, bool verschlüsseln = true)
            {
                Geschäftskosten ges = new Geschäftskosten();
                if (!File.Exists(fileN))
                {
                    ges.deckName = firmaName;
                    Geschäftskosten.WriteDown(ges, true);
                    return ges;
                }
                var readText = File.ReadAllText(fileN);
                // verschlüsseln has to match how the file was written: encrypted text is passed
                // through DecryptStringFromBytes first, while plain text is parsed as it is.
                ges = Newtonsoft.Json.JsonConvert.DeserializeObject<Geschäftskosten>(verschlüsseln ? DecryptStringFromBytes(readText) : readText);
                
                    // Ages are recalculated on each load. A Geburtsdatum longer than one character
                    // is parsed and passed to GetPersonAge, and the result is stored as text in
                    // Alter; an empty or one-character value leaves Alter empty.
                    foreach (var item in ges.MitarbeiterListe)
                    {
                        item.Alter = "";
                        if (item.Geburtsdatum.Length > 1)
                        {
                            // DateTime.Parse uses the current culture, so the stored text must be
                            // in a format that culture accepts; otherwise a FormatException ends
                            // the load.
                            DateTime dat = DateTime.Parse(item.Geburtsdatum);
                            item.Alter = GetPersonAge(dat).ToString();
                        }
                    }
                
                return ges;
            }

            /// <summary>
            /// Profile name and also the file name used by WriteDown, so two profiles with the same
            /// deckName share one file.
            /// </summary>
            public string deckName = "";
            public string Firma = "";
            public string Geschäftsführer = "";
            public string Rechtsform = "";
            public string Hauptsitz = "";
            public string Niederlassung = "";
            public string DUNS_NummerHS = "";
            public string DUNS_NummerNL = "";
            public string HR_Nummer = "";
            public string Steuernummer = "";
            public string UsStNr = "";

            /// <summary>
            /// Cost figures are kept as decimal, which avoids binary floating-point rounding in
            /// money sums; a new profile starts with all of them at zero.
            /// </summary>
            public Decimal AGehalt = 0.0m;
            public Decimal Jährlich = 0.0m;
            public Decimal Monatlich = 0.0m;
            public Decimal ProMit = 0.0m;
            public Decimal KostenPKW = 0.0m;
            public Decimal VersicherungenPKW = 0.0m;
            public Decimal KFZSteuer = 0.0m;
            public Decimal Fuhrpark = 0.0m;
            public Decimal Datenverarbeitung = 0.0m;
            public Decimal Gehaltsneben = 0.0m;
            public Decimal Mietkosten = 0.0m;
            public Decimal Leasing = 0.0m;
            public Decimal Buchhaltung = 0.0m;
            public Decimal Betriebskosten = 0.0m;
            public Decimal Kosten = 0.0m;
            public Decimal Öffentliche = 0.0m;
            public Decimal Haftpflicht = 0.0m;
            public Decimal Mitgliedsbeiträge = 0.0m;
            public Decimal Steuerberater = 0.0m;
            public Decimal Spesen = 0.0m;
            public Decimal Sonstige = 0.0m;
            public Decimal Geschenkartikel = 0.0m;
            public Decimal Rechtsfragen = 0.0m;
            public Decimal Zinszahlungen = 0.0m;
            public Decimal Entwicklungskosten = 0.0m;

            /// <summary>
            /// Employee rows saved inside the profile file; Read refreshes their Alter values.
            /// </summary>
            public List<MitarbeiterGridItems> MitarbeiterListe = new List<MitarbeiterGridItems>();

            public int AnzahlBesch = 0;
            public int Fahrzeuge = 0;
        }
        /// <summary>
        /// One entry of the mail log held in Globals.ListePost; the whole list is saved and loaded
        /// together as Post.set. Each choice list is paired with an index property, and setting the
        /// index fills Typ, Erledigt or Eingang.
        /// </summary>
        public class PostverwaltungObjekt
        {
            /// <summary>
            /// Same serialize-and-parse round trip as the other helpers, giving one JObject per
            /// entry in list order.
            /// </summary>
            public static List<Newtonsoft.Json.Linq.JObject> ToJtokenList(List<PostverwaltungObjekt> list)
            {
                List<Newtonsoft.Json.Linq.JObject> liste = new List<Newtonsoft.Json.Linq.JObject>();
                foreach (var item in list)
                {
                    
                    var obj = Newtonsoft.Json.Linq.JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(item));
                    liste.Add(obj);
                }
                return liste;
            }

            /// <summary>
            /// The next entry number is the largest Nr in Globals.ListePost plus one, or 1 for an
            /// empty list. Example: numbers 3, 7 and 5 sort to 3, 5, 7, so the result is 8; gaps
            /// left by removed entries are not reused.
            /// </summary>
            public static int GetNewNumber()
            {
                // OrderBy is deferred, so the sort only runs when Last() is called, after the
                // count check has ruled out an empty list.
                var liste =Globals.ListePost.OrderBy(x => x.Nr);
                if(Globals.ListePost.Count > 0)
                {
                   return liste.Last().Nr +1;
                }
                return 1;
            }

            public System.Windows.FontWeight NormFontWeight { get; set; }
            public System.Windows.TextAlignment NormTextAlignment { get; set; }
            public int Nr { get; set; }
            public string Datum { get; set; }
            public string Absender { get; set; }
            public string Adressat { get; set; }
            /// <summary>
            /// Choice list for Typ. It has to be set before TypIndex, because the setter skips the
            /// lookup while this list is null.
            /// </summary>
            public List<string> TypListe { get; set; }
            private int _typIndex = 0;
            public int TypIndex
            {
                get
                {
                    return _typIndex;
                }
                // Negative values are clamped to 0, and then Typ is copied from that position.
                // Example: setting -3 stores 0 and copies TypListe[0] into Typ. A value must stay
                // below TypListe.Count when the list is present, or the indexer throws
                // ArgumentOutOfRangeException.
                set
                {
                    if (value < 0)
                    {
                        _typIndex = 0;
                    }
                    else
                    {
                        _typIndex = value;
                    }
                    if(TypListe != null)
                    {
                        Typ = TypListe[_typIndex];
                    }
                    
                }
            }
            public string Typ { get; set; }
            public string Inhalt { get; set; }
            public string Weitergabe { get; set; }
            public string DatumWeiter { get; set; }
            public string ReNr { get; set; }
            public string Fälligkeit { get; set; }
            public string Empfänger { get; set; }
            public string Bemerkung { get; set; }
            public string Ersteller { get; set; }
            public bool Erledigt { get; set; }
            public List<string> ErledigtListe { get; set; }
            private int _erledigt = 0;
            public int ErledigtIndex
            {
                get
                {
                    return _erledigt;
                }
                // Only index 1 marks the entry as done: 1 sets Erledigt to true, while 0, 2 or any
                // other value sets it to false. The bool is recomputed on each assignment, so it
                // follows the last index set.
                set
                {
                    _erledigt = value;
                    if (_erledigt == 1)
                    {
                        Erledigt = true;
                    }
                    else
                    {
                        Erledigt = false;
                    }
                }
            }
            public List<string> EinAusListe { get; set; }
            /// <summary>
            /// Starts at -1, and the getter returns -1 until an index is assigned.
            /// </summary>
            private int _eingang = -1;
            public int EinAusIndex
            {
                get
                {
                    return _eingang;
                }
                // The value is stored without a range check and then used to copy EinAusListe's
                // text into Eingang. It therefore has to be a valid position, from 0 to Count - 1,
                // whenever the list is set.
                set
                {
                    _eingang = value;
                    if (EinAusListe != null)
                    {
                        Eingang = EinAusListe[_eingang];
                    }
                }
            }
            public string Eingang { get; set; }
            /// <summary>
            /// Set to the current time when the object is constructed; Json.NET overwrites it with
            /// the stored value when the JSON contains one.
            /// </summary>
            public DateTime DatumVerg = DateTime.Now;

            /// <summary>
            /// Saves the entire Globals.ListePost as one JSON array in Profiles/Post.set, creating
            /// the folder if needed and replacing the previous file. The text is written without
            /// the EncryptString step.
            /// </summary>
            public static void WriteDownSettings()
            {
                string stringStream = Newtonsoft.Json.JsonConvert.SerializeObject(Globals.ListePost);
                if (!Directory.Exists(Path.Combine(Globals.MainDir, "Profiles")))
                {
                    Directory.CreateDirectory(Path.Combine(Globals.MainDir, "Profiles"));
                }
                File.WriteAllText(Path.Combine(Globals.MainDir, "Profiles", "Post.set"), stringStream);
            }

            /// <summary>
            /// Loads Globals.ListePost from Post.set, replacing the list object. When no file
            /// exists, it writes the current in-memory list to create the file and leaves the list
            /// unchanged.
            /// </summary>
            public static void ReadSettings()
            {
                if (!File.Exists(Path.Combine(Globals.MainDir, "Profiles",  "Post.set")))
                {
                    WriteDownSettings();
                    return;
                }
                var readJson = File.ReadAllText(Path.Combine(Globals.MainDir, "Profiles", "Post.set"));
                Globals.ListePost = Newtonsoft.Json.JsonConvert.DeserializeObject<List<PostverwaltungObjekt>>(readJson);
            }
        }

        /// <summary>
        /// Payment group for one company, held in Globals.ListeZahlungen and saved as a whole in
        /// zahlungen.set, using the same write and read pattern as the mail log.
        /// </summary>
        public class ZahlungObjekt
        {
            public string Firma { get; set; }
            public string date { get; set; }
            public List<ZahlungListObjekt> zahlungen { get; set; }

            public static void WriteDownSettings()
            {
                string stringStream = Newtonsoft.Json.JsonConvert.SerializeObject(ListeZahlungen);
                if (!Directory.Exists(Path.Combine(Globals.MainDir, "Profiles")))
                {
                    Directory.CreateDirectory(Path.Combine(Globals.MainDir, "Profiles"));
                }
                File.WriteAllText(Path.Combine(Globals.MainDir, "Profiles", "zahlungen.set"), stringStream);
            }

            /// <summary>
            /// If zahlungen.set is missing, the current Globals.ListeZahlungen is written to create
            /// it and is left as it is; otherwise the list object is replaced by the file's
            /// contents.
            /// </summary>
            public static void ReadSettings()
            {
                if (!File.Exists(Path.Combine(Globals.MainDir, "Profiles", "zahlungen.set")))
                {
                    WriteDownSettings();
                    return;
                }
                var readJson = File.ReadAllText(Path.Combine(Globals.MainDir, "Profiles", "zahlungen.set"));
                Globals.ListeZahlungen = Newtonsoft.Json.JsonConvert.DeserializeObject<List<ZahlungObjekt>>(readJson);
            }
        }

        /// <summary>
        /// Single payment entry inside ZahlungObjekt.zahlungen: a decimal amount, a bool Eingang
        /// flag, an end date kept as text and a ZahlungObjektIntervall value.
        /// </summary>
        public class ZahlungListObjekt
        {
            public decimal Val { get; set; }
            public bool Eingang { get; set; }
            public string Name { get; set; }
            public string dateEnd { get; set; }
            public ZahlungObjektIntervall intervall { get; set; }
        }

        /// <summary>
        /// Plain pair of a name and a path string.
        /// </summary>
        public class ImagesPDF
        {
            public string Name { get; set; }
            public string Pfad { get; set; }
        }

        /// <summary>
        /// The WPF bitmap in bindImg is left out of the JSON, so the picture is carried as BmpBytes
        /// and can be rebuilt into bindImg with ToImage.
        /// </summary>
        public class TintedImage
        {
            public string Named { get; set; }
            public System.Drawing.Color TintColor { get; set; }
            [Newtonsoft.Json.JsonIgnore]
            public System.Windows.Media.Imaging.BitmapImage bindImg { get; set; }

            /// <summary>
            /// Encodes the bitmap as JPEG into a byte array and returns null for a null input. JPEG
            /// is lossy and has no alpha channel, so repeated save-and-load cycles can degrade the
            /// picture and drop any transparency.
            /// </summary>
            public byte[] BitmapImage2Byte(System.Windows.Media.Imaging.BitmapImage bitmapImage)
            {
                if (bitmapImage == null)
                {
                    return null;
                }
                byte[] data;
                System.Windows.Media.Imaging.JpegBitmapEncoder encoder = new System.Windows.Media.Imaging.JpegBitmapEncoder();
                encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmapImage));
                using (var ms = new MemoryStream())
                {
                    encoder.Save(ms);
                    data = ms.ToArray();
                }
                return data;
            }

            /// <summary>
            /// Decodes the bytes into a new BitmapImage and stores it in bindImg, replacing any
            /// earlier image. WPF detects the format from the data, so bytes from BitmapImage2Byte
            /// load as JPEG.
            /// </summary>
            public void ToImage(byte[] array)
            {
                System.Windows.Media.Imaging.BitmapImage image = new System.Windows.Media.Imaging.BitmapImage();
                image.BeginInit();
                image.StreamSource = new MemoryStream(array);
                image.EndInit();
                bindImg = image;
            }

            public byte[] BmpBytes { get; set; }
        }

        #region TICKETS
        /// <summary>
        /// Daily site report with header text, weather rows, ticket counts per type and per status,
        /// and ticket details. TagesberichtAbfrage returns Baustelle and Auftraggeber for the work
        /// package whose ID stands in place of the $1 token.
        /// </summary>
        public class Tagesbericht
        {
            public static string TagesberichtAbfrage = @" SELECT Vorhaben as Baustelle, tblFirma.Name as Auftraggeber 
                    from tblAuftr
                  left join tblFirma on ID_Firma = Firma_ID
                  left join tblAuftrGwerk on Auftr_ID = ID_Auftr
                  WHERE ID_AufGw = '$1'";

            public string Datum { get; set; }
            public string Baustelle { get; set; }
            public string Auftraggeber { get; set; }

            public string TagesberichtErsteller { get; set; }
            public string ErstellerFirma { get; set; }

            public List<Wetter> WetterListe = new List<Wetter>();
            public List<TicketTagSerializable> TicketsTagAnzahl = new List<TicketTagSerializable>();
            public List<TicketTagSerializable> TicketsTagStatus = new List<TicketTagSerializable>();
            public List<TicketSerializable> TicketListe = new List<TicketSerializable>();
        }

        public class TicketTagSerializable
        {
            /// <summary>
            /// Counts tickets per Typ for the work package in $2. A ticket is counted if the
            /// company of person $1 is linked to it through tblMngelVerant, or if it was created by
            /// anyone from that company.
            /// </summary>
            public static string Abfrage = @"select  tblMngelTypen.Typ, COUNT(ID_Mngel) AS AnzahlTickets
                    from tblMngel INNER JOIN tblMngelTypen ON tblMngel.MglTy_ID = tblMngelTypen.ID_MglTy
                    LEFT outer Join tblMngelVerant ON tblMngel.ID_Mngel = tblMngelVerant.Mngel_ID
                    WHERE (tblMngelVerant.Firma_ID = (SELECT Firma_ID from tblPerso WHERE ID_Perso = $1) 
                    OR tblMngel.Perso_ID 
	                    in( SELECT ID_Perso from tblPerso WHERE Firma_ID = (SELECT Firma_ID from tblPerso WHERE ID_Perso = $1))
                    ) AND tblMngel.AufGw_ID = $2 
                    GROUP BY tblMngelTypen.Typ
                    ";

            /// <summary>
            /// Returns up to three Status and Anzahl rows. Geschlossen counts tickets in a finished
            /// state dated on the day in $1, Offen counts unfinished tickets dated before that day,
            /// and Neu counts every ticket dated that day, whatever its state. Only the tokens $1
            /// and $3 appear, with $3 as the work package.
            /// </summary>
            public static string AbfrageStatus = @"select 'Geschlossen' AS Status, COUNT(*) AS Anzahl from tblMngel 
                    INNER JOIN tblWebStatu ON tblMngel.WeSta_ID_Abarbeitung = tblWebStatu.ID_WeSta
                    LEFT OUTER JOIN tblWebStatuFolge ON tblWebStatu.WsFlg_ID = tblWebStatuFolge.ID_WsFlg
                    LEFT outer Join tblMngelVerant ON tblMngel.ID_Mngel = tblMngelVerant.Mngel_ID
                    WHERE (tblWebStatuFolge.InternId IN (200,710) OR tblWebStatu.Text IN ('Erledigt','Geschlossen')
                    ) AND CONVERT(DATE,tblMngel.Zeitwert) = CONVERT(DATE,'$1 00:00:01') AND tblMngel.AufGw_ID = $3 
                    UNION

                    select 'Offen' AS Status, COUNT(*) AS Anzahl from tblMngel 
                    INNER JOIN tblWebStatu ON tblMngel.WeSta_ID_Abarbeitung = tblWebStatu.ID_WeSta
                    LEFT OUTER JOIN tblWebStatuFolge ON tblWebStatu.WsFlg_ID = tblWebStatuFolge.ID_WsFlg
                    LEFT outer Join tblMngelVerant ON tblMngel.ID_Mngel = tblMngelVerant.Mngel_ID
                    WHERE ((tblWebStatuFolge.InternId IS NULL OR tblWebStatuFolge.InternId NOT IN (200,710)) AND tblWebStatu.Text NOT IN ('Erledigt','Geschlossen')
                    ) AND CONVERT(DATE,tblMngel.Zeitwert) < CONVERT(DATE,'$1  00:00:01') AND  tblMngel.AufGw_ID = $3 
                    UNION

                    select 'Neu' AS Status, COUNT(*) AS Anzahl from tblMngel 
                    INNER JOIN tblWebStatu ON tblMngel.WeSta_ID_Abarbeitung = tblWebStatu.ID_WeSta
                    LEFT OUTER JOIN tblWebStatuFolge ON tblWebStatu.WsFlg_ID = tblWebStatuFolge.ID_WsFlg
                    LEFT outer Join tblMngelVerant ON tblMngel.ID_Mngel = tblMngelVerant.Mngel_ID
                    WHERE CONVERT(DATE,tblMngel.Zeitwert) = CONVERT(DATE,'$1  00:00:01') AND tblMngel.AufGw_ID = $3 
                    ";
            /// <summary>
            /// One class serves both queries: Geschlossen, Neu and Offen hold status counts, while
            /// Typ with Anzahl holds a per-type count.
            /// </summary>
            public int Geschlossen { get; set; }
            public int Neu { get; set; }
            public int Offen { get; set; }
            public int Anzahl { get; set; }
            public string Typ { get; set; }
        }

        public class Wetter
        {

            public static string WetterAbfrage = @"SELECT Temperatur, Zeitwert,Beschreibung, tblWebStatu.Nr + 'd@2x.png' as Imagestring, Regenmenge
              FROM [tblWettr]
              left join tblWebStatu on ID_WeSta = Westa_ID_WeTyp
               WHERE [tblWettr].AufGw_ID = $1 and Zeitwert between '$2' and '$3'";

            public string Beschreibung { get; set; }
            public string Imagestring { get; set; }
            public string Temperatur { get; set; }
            public string Zeitwert { get; set; }
            private string _regenmenge = "0.0";
            public string Regenmenge
            {
                get
                {
                    return _regenmenge;
                }
                // A null value becomes "0.0", an empty string is ignored so the previous value
                // stays, and any other text is stored as given. Example: starting from "0.0",
                // setting "" keeps "0.0" and setting "3.5" stores "3.5".
                set
                {
                    if (value == null)
                    {
                        _regenmenge = "0.0";
                    }
                    else if (value.Length > 0)
                    {
                        _regenmenge = value;
                    }
                }
            }
            /// <summary>
            /// Loads an icon from the application's WeatherIcons resources by appending the file
            /// name to the pack URI of that folder.
            /// </summary>
            public static System.Windows.Media.Imaging.BitmapImage StringToImage(string _img)
            {
                System.Windows.Media.Imaging.BitmapImage img = new System.Windows.Media.Imaging.BitmapImage();
                img.BeginInit();
                img.UriSource = new Uri("pack://application:,,,/WeatherIcons/" + _img, UriKind.RelativeOrAbsolute);
                img.EndInit();

                return img;
            }

            /// <summary>
            /// Returns the raw bytes of the resource file behind UriSource, without re-encoding
            /// them. This only works for images built from an application resource URI, such as
            /// those from StringToImage, because GetResourceStream needs such a URI.
            /// </summary>
            public static byte[] BitmapImage2Byte(System.Windows.Media.Imaging.BitmapImage bitmapImage)
            {
                var resourceStream = System.Windows.Application.GetResourceStream(bitmapImage.UriSource);
                MemoryStream stream = new MemoryStream();
                resourceStream.Stream.CopyTo(stream);

                return stream.ToArray();
            }
        }

        public class BegehungSerializable
        {
            /// <summary>
            /// Selects site walks that start on the day given in $1, between 00:00:01 and 23:59:59,
            /// for work package $2. The join to tblBeghgPerso can repeat a walk, and DISTINCT folds
            /// those repeats back into one row.
            /// </summary>
            public static string BegehungAbfrage = @"Select Distinct ID_Beghg , tblBeghg.ID_Beghg, tblBeghg.Titel,tblBeghg.ZeitwertStart,tblBeghg.ZeitwertEnde, tblBeghg.Beschreibung,
                    (tblPerso.Vorname + ' ' + tblPerso.Name) as Ersteller
                    from tblBeghg
                    LEFT join tblPerso on ID_Perso = tblBeghg.Perso_ID
                    LEFT JOIN tblBeghgPerso on ID_Beghg = tblBeghgPerso.Beghg_ID
                    WHERE (ZeitwertStart between '$1 00:00:01' and '$1 23:59:59')  AND AufGw_ID = '$2'";

            public string ID_Beghg { get; set; }
            public string Titel { get; set; }
            public string ZeitwertStart { get; set; }
            public string ZeitwertEnde { get; set; }
            public string Beschreibung { get; set; }
            public string Ersteller { get; set; }
            public List<Anwesende> AnwesendeListe = new List<Anwesende>();
            public List<TicketSerializable> ListeTickets = new List<TicketSerializable>();
            public List<BilderSerializable> ListeBilder = new List<BilderSerializable>();
            /// <summary>
            /// Attendee entry with name and time range; AnwesendeAbfrage lists attendees and their
            /// times for the walk whose ID stands in place of the single $ token.
            /// </summary>
            public class Anwesende
            {
                public static string AnwesendeAbfrage = @"Select 
                    (tblPerso.Vorname +' '+ tblPerso.Name) as Anwesender, tblBeghgPersoZeitn.ZeitwertVon as ZeitwertStart, tblBeghgPersoZeitn.ZeitwertBis as ZeitwertEnde
                    from tblBeghg 
                    LEFT JOIN tblBeghgPerso on ID_Beghg = tblBeghgPerso.Beghg_ID
                    LEFT join tblPerso on ID_Perso = tblBeghgPerso.Perso_ID
                    LEFT JOIN tblBeghgPersoZeitn on tblBeghgPersoZeitn.ID_BePeZ = tblBeghgPerso.ID_BegPe
                    WHERE tblBeghg.ID_Beghg = '$'";
                public string Name { get; set; }
                public string ZeitwertStart { get; set; }
                public string ZeitwertEnde { get; set; }
            }
        }
        public class BilderSerializable
        {
            /// <summary>
            /// Lists the active documents attached to the ticket given by $, reading Planausschnitt
            /// as 'False' when it is null.
            /// </summary>
            public static string BilderAbfrage = @"SELECT tblDvCon.Bezeichnung,tblDvCon.Bemerkung, ID_DvDok, ( ISNULL(Planausschnitt,'False')  ) as Planausschnitt,tblDvDok.Einstelldatum from tblDvConMngel 
                LEFT join tblMngel on ID_Mngel = Mngel_ID
                left join tblDvDok on tblDvConMngel.DvCon_ID = tblDvDok.DvCon_ID
                left join tblDvCon on tblDvCon.ID_DvCon = tblDvConMngel.DvCon_ID
                WHERE ID_Mngel = '$'  and AktivCont = 1";
            /// <summary>
            /// Lists the active documents of the walk given by $ that are not also attached to a
            /// ticket, because the IS NULL test drops any row with a tblDvConMngel match.
            /// </summary>
            public static string BilderAbfrageBegehung = @"SELECT tblDvCon.Bezeichnung,tblDvCon.Bemerkung, ID_DvDok, ( ISNULL(Planausschnitt,'False')  ) as Planausschnitt from tblDvConBeghg                 
                left join tblDvDok on tblDvConBeghg.DvCon_ID = tblDvDok.DvCon_ID
                left join tblDvCon on tblDvCon.ID_DvCon = tblDvConBeghg.DvCon_ID
                left join tblDvConMngel on tblDvConMngel.DvCon_ID = tblDvConBeghg.DvCon_ID
                WHERE Beghg_ID = '$'  and AktivCont = 1   and tblDvConMngel.Mngel_ID is null";
            public bool Planausschnitt { get; set; }
            public string ID_DvDok { get; set; }
            public string Bezeichnung { get; set; }
            public string Bemerkung { get; set; }
            public string B64 { get; set; }
            public bool isVertical { get; set; }
            public string Einstelldatum { get; set; }
        }

        /// <summary>
        /// Plain holder of three text values.
        /// </summary>
        public class Kolli
        {
            public string KolliNr { get; set; }
            public string LagerKlasse { get; set; }
            public string Verpackungseinheit { get; set; }
        }
        public partial class TicketSerializable
        {
            public string ID_Mngel { get; set; }
            public string Bezeichnung { get; set; }
            public string Beschreibung { get; set; }
            public string NSB_ID { get; set; }
            public string Typ { get; set; }
            public string Status { get; set; }
            public string Aufnahmedatum { get; set; }
            public string Nummer { get; set; }
            public string Gebäude { get; set; }
            public string Bauabschnitt { get; set; }
            public string Ebene { get; set; }
            public string Nutzungseinheit { get; set; }
            public string Raum { get; set; }
            public string Fläche { get; set; }
            public string Erledigt { get; set; }
            public string Ersteller { get; set; }
            public string Gewerk { get; set; }
            public string Prio { get; set; }
            public string Verantwortlich { get; set; }
            public string Vergabe { get; set; }
            public string Kategorie { get; set; }
            /// <summary>
            /// Pictures for this ticket, initialised empty so items can be appended without a null
            /// check.
            /// </summary>
            public List<BilderSerializable> ListeBilder = new List<BilderSerializable>();
        }
        #endregion

    }
}
