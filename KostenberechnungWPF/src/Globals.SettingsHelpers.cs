using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ExcelDataReader;
using KostenberechnungWPF.Controls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace KostenberechnungWPF
{
    /// <summary>
    /// Die gemeinsamen Werte und Hilfen, die das ganze Programm über Globals anspricht.
    /// </summary>
    public static partial class Globals
    {
        #region Werte

        /// <summary>
        /// Programmordner, endet mit einem Trennzeichen (Pfade werden mit + gebildet).
        /// </summary>
        public static string MainDir = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// These instances are filled in place by their ReadSettings, so references to them held
        /// elsewhere stay current.
        /// </summary>
        public static ProjektSettings projektSettings = new ProjektSettings();
        public static AuftragSettings auftragSettings = new AuftragSettings();
        public static ProfileSettings profileSettings = new ProfileSettings();
        /// <summary>
        /// Replaced as a whole by ReadAllProjekte.
        /// </summary>
        public static List<ProjektSettings> AlleProjekte = new List<ProjektSettings>();

        public static List<HonorarTafel> HonorarTafelListe = new List<HonorarTafel>();
        public static List<HonorarTafel> HonorarTafelListeTGA = new List<HonorarTafel>();
        public static List<Kostenliste> KostenListe = new List<Kostenliste>();
        public static List<GruppenName> GruppenNamen = new List<GruppenName>();

        public static List<OfficeSites> OfficeSitesLicensed = new List<OfficeSites>();
        /// <summary>
        /// Registerkarten, die ein Projekt ohne Zuordnung im WEB (AufGw_ID 0) nutzen darf: die Honorarberechnung.
        /// </summary>
        public static List<string> StandardRightsVirtuellProjects = new List<string>() { "TabHOAIRechner", "TabBesondereLeistungen", "TabAbschlagszahlungen", "TabRechnungsgrundlage", "TabPlanungskennwerte", "TabTGAKennwerte", "TabTagessatz" };

        public static RechnungsExcelWriteObject StaticRechnungsObjct;
        public static List<PostverwaltungObjekt> ListePost = new List<PostverwaltungObjekt>();
        public static List<ZahlungObjekt> ListeZahlungen = new List<ZahlungObjekt>();
        public static List<ImagesPDF> ListImagesPDF = new List<ImagesPDF>();
        public static List<BimGwerk> listeGewerke = new List<BimGwerk>();
        public static List<Normen> listeNormen = new List<Normen>();
        public static List<NormenTypenListe> listeNormenTypen = new List<NormenTypenListe>();

        public static Grid LoadingGrid;
        public static Label SavedLabel;
        public static Point ScreeenSize;
        public static event OnFileDialogEvent OnFileDialogEnter;

        public static SendToServerClass ser = new SendToServerClass();
        private static bool running = false;
        private static ConverterFFMPEG currentConverterFile = new ConverterFFMPEG();
        private static zClassPlanNr.ClassPlanNumber clPlannumer;
        private static Dictionary<string, Stopwatch> measureTimes = new Dictionary<string, Stopwatch>();

        #endregion

        #region Einstellungen

        /// <summary>
        /// Projekt (tblCalProje). Die JSON-Namen sind die Spalten der Tabelle.
        /// </summary>
        public class ProjektSettings
        {
            public int ID_CProj { get; set; }
            public int Proje_ID { get; set; }
            public string Projekt { get; set; } = "";
            public string ProjektKz { get; set; } = "";
            public string ProjektNr { get; set; } = "";
            public string ProjektNr_NSIG { get; set; } = "";
            public string Bauherr_Name { get; set; } = "";
            public string Bauherr_Straße { get; set; } = "";
            public string Bauherr_Nummer { get; set; } = "";
            public string Bauherr_Ort { get; set; } = "";
            public string Bauherr_PLZ { get; set; } = "";
            public string Bauherr_Ansprechpartner { get; set; } = "";
            public string Bauherr_Position { get; set; } = "";
            public string Gebäude_Art { get; set; } = "";
            public string Gebäude_Standart { get; set; } = "";
            public decimal BPI_Quartal { get; set; }
            public decimal BPI_Aktuell { get; set; }
            public decimal RegionalFaktor { get; set; }
            public bool BPISave { get; set; }
            public int ZahlungsZiel { get; set; }
            public int ZahlungTyp { get; set; }
            public bool ZahlungSkonto { get; set; }
            public int ZahlungSkontoZiel { get; set; }

            /// <summary>
            /// Liest das Projekt dieses Namens aus der Datenbank.
            /// </summary>
            public void ReadSettings(string projekt)
            {
                Projekt = projekt;
                // Projekt is set first because GetProject receives this object. PopulateObject
                // copies every property of the result onto this instance instead of replacing it,
                // so Globals.projektSettings keeps its identity.
                JsonConvert.PopulateObject(JsonConvert.SerializeObject(DatabaseHandler.GetProject(this)), this);
            }

            /// <summary>
            /// Schreibt das Projekt unter diesem Namen: ein vorhandenes wird geändert, ein neues angelegt.
            /// </summary>
            public void WriteDownSettings(string projekt)
            {
                Projekt = projekt;
                if (DatabaseHandler.ExistsProject(this))
                {
                    DatabaseHandler.UpdateProject(this);
                }
                else
                {
                    // Copies the inserted row back, so the new project carries its ID_CProj
                    // afterwards.
                    JsonConvert.PopulateObject(JsonConvert.SerializeObject(DatabaseHandler.InsertNewProject(this)), this);
                }
            }
        }

        /// <summary>
        /// Auftrag eines Projekts (tblCalAuftr). Die JSON-Namen der Werte sind die Spalten der Tabelle,
        /// die Listen stehen in tblCalLePhT, tblCalZahlg, tblCalRechg und tblCalBeLei.
        /// </summary>
        public class AuftragSettings
        {
            public int ID_CAftr { get; set; }
            public int CProj_ID { get; set; }
            public int AufGw_ID { get; set; }
            public int Geschosse { get; set; }
            public bool Tiefgarage { get; set; }
            public bool Untergeschoss { get; set; }
            public decimal SummeBruttoRaum { get; set; }
            public decimal SummeBruttoGeschoss { get; set; }
            public decimal SummeNutztungsfläche { get; set; }
            public decimal SummeWohnfläche { get; set; }
            public decimal BRI { get; set; }
            public decimal BGF { get; set; }
            public decimal NUF { get; set; }
            public decimal NW_WF { get; set; }
            public decimal BRI_PLAN { get; set; }
            public decimal BGF_PLAN { get; set; }
            public decimal NUF_PLAN { get; set; }
            public decimal NW_WF_PLAN { get; set; }
            public decimal BF { get; set; }
            public decimal FBG { get; set; }
            public decimal UBF { get; set; }
            public decimal TF { get; set; }
            public decimal VF { get; set; }
            public decimal NGF { get; set; }
            public decimal KGF { get; set; }
            public decimal NRI { get; set; }
            public decimal KRI { get; set; }
            public decimal ANRECHENBARE_KOSTEN_KONSTANT { get; set; }
            public decimal KG300_KONSTANT { get; set; }
            public decimal KG400_KONSTANT { get; set; }
            public decimal zBerMittNet { get; set; }
            public decimal zKg300 { get; set; }
            public decimal zKg400 { get; set; }
            public decimal Kg300RohPerc { get; set; }
            public decimal Kg300AusPerc { get; set; }
            public decimal Kg400Perc { get; set; }
            public string HonoSatz { get; set; } = "";
            public string HonoZone { get; set; } = "";
            public decimal Zuschlag { get; set; }
            public decimal Zeithonorar { get; set; }
            public decimal BesondereLeistungen { get; set; }
            public decimal ZusätzlicheLeistungen { get; set; }
            public decimal Nebenkosten { get; set; }
            public decimal Mehrwertsteuer { get; set; }
            public decimal zLeiPh1Pro { get; set; }
            public decimal zLeiPh2Pro { get; set; }
            public decimal zLeiPh3Pro { get; set; }
            public decimal zLeiPh4Pro { get; set; }
            public decimal zLeiPh5Pro { get; set; }
            public decimal zLeiPh6Pro { get; set; }
            public decimal zLeiPh7Pro { get; set; }
            public decimal zLeiPh8Pro { get; set; }
            public decimal zLeiPh9Pro { get; set; }
            public decimal zNach1 { get; set; }
            public decimal zNach2 { get; set; }
            public decimal zNach3 { get; set; }
            public decimal zNach4 { get; set; }
            public decimal zNach5 { get; set; }
            public decimal zNach6 { get; set; }
            public decimal zNach7 { get; set; }
            public decimal zNach8 { get; set; }
            public decimal zNach9 { get; set; }
            public decimal GesamtNachlass { get; set; }

            public List<LeistungsphasenAufteilung> zLPH1Auf { get; set; } = new List<LeistungsphasenAufteilung>();
            public List<LeistungsphasenAufteilung> zLPH2Auf { get; set; } = new List<LeistungsphasenAufteilung>();
            public List<LeistungsphasenAufteilung> zLPH3Auf { get; set; } = new List<LeistungsphasenAufteilung>();
            public List<LeistungsphasenAufteilung> zLPH4Auf { get; set; } = new List<LeistungsphasenAufteilung>();
            public List<LeistungsphasenAufteilung> zLPH5Auf { get; set; } = new List<LeistungsphasenAufteilung>();
            public List<LeistungsphasenAufteilung> zLPH6Auf { get; set; } = new List<LeistungsphasenAufteilung>();
            public List<LeistungsphasenAufteilung> zLPH7Auf { get; set; } = new List<LeistungsphasenAufteilung>();
            public List<LeistungsphasenAufteilung> zLPH8Auf { get; set; } = new List<LeistungsphasenAufteilung>();
            public List<LeistungsphasenAufteilung> zLPH9Auf { get; set; } = new List<LeistungsphasenAufteilung>();
            public List<Abschlagszahlungen> abschlagszahlungen { get; set; } = new List<Abschlagszahlungen>();
            public List<AbrechnungsObjekt> abrechnungsliste { get; set; } = new List<AbrechnungsObjekt>();
            public List<BesondereLeistungenZahlung> besondereLeistungen { get; set; } = new List<BesondereLeistungenZahlung>();

            /// <summary>
            /// Liest den Auftrag des Projekts dieses Namens; gibt es noch keinen, wird er angelegt.
            /// </summary>
            public void ReadSettings(string projekt)
            {
                // A name not in AlleProjekte falls back to the current projektSettings.
                ProjektSettings proj = AlleProjekte.Find(x => x.Projekt == projekt) ?? projektSettings;
                AuftragSettings read = DatabaseHandler.ExistsAuftragsetting(proj)
                    ? DatabaseHandler.GetAuftragSettings(proj.ID_CProj)
                    : DatabaseHandler.CreateAuftragSettings(proj.ID_CProj, new AuftragSettings());
                // Replace makes Json.NET build new lists. With its default reuse it would append
                // the read entries to the lists already held, doubling them on every read.
                JsonConvert.PopulateObject(JsonConvert.SerializeObject(read), this, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
            }

            /// <summary>
            /// Schreibt den Auftrag (neu angelegt, wenn er noch keine ID hat) mit Abschlägen, Abrechnungen und besonderen Leistungen in die Datenbank.
            /// </summary>
            public void WriteDownSettings(string projekt)
            {
                // A new Auftrag is created first so the updates below, including the child lists,
                // have an ID_CAftr to refer to.
                if (ID_CAftr <= 0)
                {
                    ProjektSettings proj = AlleProjekte.Find(x => x.Projekt == projekt) ?? projektSettings;
                    ID_CAftr = DatabaseHandler.CreateAuftragSettings(proj.ID_CProj, this).ID_CAftr;
                }
                DatabaseHandler.UpdateAuftragsettings(this);
                DatabaseHandler.UpdateAbschlag(this);
                DatabaseHandler.UpdateAbrechnungsObjekt(this);
                DatabaseHandler.UpdateBesondereLeistungen(this);
            }

            public void DeleteBesondereLeitungen(BesondereLeistungenZahlung zahlung)
            {
                // The database row goes first; if that throws, the entry stays in the list.
                DatabaseHandler.DeleteBesondereLeistungen(zahlung, ID_CAftr);
                besondereLeistungen.Remove(zahlung);
            }

            /// <summary>
            /// Anteil einer Teilleistung an einer Leistungsphase (tblCalLePhT).
            /// </summary>
            public class LeistungsphasenAufteilung
            {
                public int ID_CLPhT { get; set; }
                public int CAftr_ID { get; set; }
                public int LPhIndex { get; set; }
                public decimal Percent { get; set; }
                public bool IsChecked { get; set; }
            }

            /// <summary>
            /// Abschlagszahlung (tblCalZahlg); Beträge als Maske.
            /// </summary>
            public class Abschlagszahlungen
            {
                public int ID_CZahl { get; set; }
                public int CAftr_ID { get; set; }
                public string AZ { get; set; } = "";
                public string RechnungNr { get; set; } = "";
                public string Datum { get; set; } = "";
                public string Netto { get; set; } = "";
                public string Mehrwertsteuer { get; set; } = "";
                public string Brutto { get; set; } = "";
                public string Skonto { get; set; } = "";
                public string SkontoBrutto { get; set; } = "";
                public string ZahlSkonto { get; set; } = "";
                public bool SkontoBool { get; set; }

                /// <summary>
                /// One JObject per entry with the property names as keys, the shape
                /// ExcelExportClass.ExportExcel takes as rows.
                /// </summary>
                public static List<JObject> ToJtokenList(List<Abschlagszahlungen> list)
                {
                    return list.Select(x => JObject.Parse(JsonConvert.SerializeObject(x))).ToList();
                }
            }

            /// <summary>
            /// Abrechnung der Leistungsphasen (tblCalRechg).
            /// </summary>
            public class AbrechnungsObjekt
            {
                public int ID_CRech { get; set; }
                public int CAftr_ID { get; set; }
                public string AR { get; set; } = "";
                /// <summary>
                /// Set when the object is built, as dd.MM.yyyy text.
                /// </summary>
                public string Datum { get; set; } = DateTime.Now.ToString("dd.MM.yyyy");
                public string LPH1 { get; set; } = "";
                public string LPH2 { get; set; } = "";
                public string LPH3 { get; set; } = "";
                public string LPH4 { get; set; } = "";
                public string LPH5 { get; set; } = "";
                public string LPH6 { get; set; } = "";
                public string LPH7 { get; set; } = "";
                public string LPH8 { get; set; } = "";
                public string LPH9 { get; set; } = "";
                public string BesondereLeistungen { get; set; } = "";

                /// <summary>
                /// Nächste freie Nummer im Auftrag, z. B. "AR03" als dritte Abrechnung.
                /// </summary>
                public string getArnummer()
                {
                    // Starts at count + 1 and skips taken numbers: with AR01 and AR03 present, 3
                    // is taken, so the result is AR04. It reads the global auftragSettings, not
                    // the list this object sits in. From 100 on the number has three digits, as
                    // the padding only lengthens.
                    int nr = auftragSettings.abrechnungsliste.Count + 1;
                    while (auftragSettings.abrechnungsliste.Exists(x => x.AR == "AR" + FillupStringFrontTo(nr.ToString(), 2, "0")))
                    {
                        nr++;
                    }
                    return "AR" + FillupStringFrontTo(nr.ToString(), 2, "0");
                }

                public static List<JObject> ToJtokenList(List<AbrechnungsObjekt> list)
                {
                    return list.Select(x => JObject.Parse(JsonConvert.SerializeObject(x))).ToList();
                }
            }

            /// <summary>
            /// Besondere Leistung (tblCalBeLei).
            /// </summary>
            public class BesondereLeistungenZahlung
            {
                public int ID_CBeLe { get; set; }
                public int CAftr_ID { get; set; }
                public string Nr { get; set; } = "";
                public string Datum { get; set; } = DateTime.Now.ToString("dd.MM.yyyy");
                public string Beschreibung { get; set; } = "";
                public string Netto { get; set; } = "";
                public bool Info { get; set; }
                public bool Fett { get; set; }
                public bool Kursiv { get; set; }
                public bool Umbruch { get; set; }
                public bool Unterstrich { get; set; }
                public int Sortierung { get; set; }

                public static List<JObject> ToJtokenList(List<BesondereLeistungenZahlung> list)
                {
                    return list.Select(x => JObject.Parse(JsonConvert.SerializeObject(x))).ToList();
                }
            }
        }

        /// <summary>
        /// Einstellungen des Benutzers auf diesem Rechner (Profiles/Profil.set).
        /// </summary>
        public class ProfileSettings
        {
            public bool BPISave { get; set; }

            public void ReadSettings()
            {
                string file = Path.Combine(MainDir, "Profiles", "Profil.set");
                if (!File.Exists(file))
                {
                    // A missing file is created with the defaults, so the next start reads it.
                    WriteDownSettings();
                    return;
                }
                // Properties absent from the file keep their current values.
                JsonConvert.PopulateObject(File.ReadAllText(file), this);
            }

            public void WriteDownSettings()
            {
                // CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory(Path.Combine(MainDir, "Profiles"));
                File.WriteAllText(Path.Combine(MainDir, "Profiles", "Profil.set"), JsonConvert.SerializeObject(this));
            }
        }

        /// <summary>
        /// Zeile der Honorartafel (tblCalHonor); ohne ID_CHono sind die JSON-Namen die Spalten.
        /// </summary>
        public class HonorarTafel
        {
            public int ID_CHono { get; set; }
            public int CAftr_ID { get; set; }
            public decimal AnrechenbareKosten { get; set; }
            public decimal Zone1von { get; set; }
            public decimal Zone1bis { get; set; }
            public decimal Zone2von { get; set; }
            public decimal Zone2bis { get; set; }
            public decimal Zone3von { get; set; }
            public decimal Zone3bis { get; set; }
            public decimal Zone4von { get; set; }
            public decimal Zone4bis { get; set; }
            public decimal Zone5von { get; set; }
            public decimal Zone5bis { get; set; }
            /// <summary>
            /// TGA rows fill only zones 1 to 3; zones 4 and 5 stay 0.
            /// </summary>
            public bool IsTGA { get; set; }
            public string DatumErstellt { get; set; } = "";
        }

        /// <summary>
        /// Position der Kostenliste (Excel-Import der Planungskennwerte, Profiles/&lt;Projekt&gt;/KostenListe.json).
        /// </summary>
        public class Kostenliste
        {
            public string Norm { get; set; }
            public string Gewerk { get; set; }
            public string Pos { get; set; }
            public string Bezeichnung { get; set; }
            public decimal Menge { get; set; }
            public string Einheit { get; set; }
            public decimal EP { get; set; }
            public decimal GP { get; set; }
            public bool istAlternativ { get; set; }
            public bool istBedarf { get; set; }
            public string Alternative { get; set; }
            public string Typ { get; set; }
        }

        /// <summary>
        /// Name einer Kostengruppe (Excel/Kostengruppen.xlsx).
        /// </summary>
        public class GruppenName
        {
            public int Norm { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Zeile einer Rechnung; die Reihenfolge ist die der Spalten der Rechnungsvorlage.
        /// </summary>
        public class RechnungAuflistung
        {
            public string Pos { get; set; } = "";
            public string Anzahl { get; set; } = "";
            public string ME { get; set; } = "";
            public string Bezeichnung { get; set; } = "";
            public string EPreis { get; set; } = "";
            public string Gesamt { get; set; } = "";

            public static List<JObject> ToJtokenList(List<RechnungAuflistung> list)
            {
                return list.Select(x => JObject.Parse(JsonConvert.SerializeObject(x))).ToList();
            }
        }

        /// <summary>
        /// Spalte einer CustomTable: Überschrift, gebundene Eigenschaft, Zellstil (Ressource gleichen
        /// Namens), Breite (0 = Rest), Filter im Kopf, Kontrollkästchen.
        /// </summary>
        public class ColumnData
        {
            public string Header { get; set; }
            public string Binder { get; set; }
            public DataGridContentStyle StyleName { get; set; }
            public float ColW { get; set; }
            public bool Filter { get; set; }
            public bool IsCheckbox { get; set; }

            public ColumnData(string header, string binder, DataGridContentStyle styleName = DataGridContentStyle.None, float colW = 0, bool filter = false, bool isCheckbox = false)
            {
                Header = header;
                Binder = binder;
                StyleName = styleName;
                ColW = colW;
                Filter = filter;
                IsCheckbox = isCheckbox;
            }
        }

        /// <summary>
        /// Liest alle Projekte, die der angemeldete Benutzer sehen darf, mit ihren Werten aus tblCalProje.
        /// </summary>
        public static void ReadAllProjekte()
        {
            // Names first; GetAllProjectsDB then fills the values for these names.
            List<ProjektSettings> liste = DatabaseHandler.GetAllProjects().Select(x => new ProjektSettings { Projekt = x }).ToList();
            AlleProjekte = DatabaseHandler.GetAllProjectsDB(liste);
        }

        #endregion

        #region Anzeige

        /// <summary>
        /// Zeigt oder verbirgt die Ladeanzeige des Hauptfensters; ruft sich aus anderen Threads über den Dispatcher auf.
        /// </summary>
        public static void LoadingScreen(bool show = true, int getAnz = 0, int getMax = 0, string text = "", int getChildAnz = 0, int getChildMax = 0)
        {
            if (LoadingGrid == null) return;
            // Called from another thread, the call is queued for the UI thread and returns before
            // the display changes.
            if (!LoadingGrid.Dispatcher.CheckAccess())
            {
                LoadingGrid.Dispatcher.BeginInvoke(new Action(() => LoadingScreen(show, getAnz, getMax, text, getChildAnz, getChildMax)));
                return;
            }
            LoadingGrid.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
            MainWindow.MainView.LoadingText.Text = text;
            // getMax 0 or below shows a running bar. Maximum stays at least 1 and Value is capped,
            // e.g. getAnz 5 with getMax 3 shows 3 of 3.
            MainWindow.MainView.LoadingBar.IsIndeterminate = getMax <= 0;
            MainWindow.MainView.LoadingBar.Maximum = Math.Max(getMax, 1);
            MainWindow.MainView.LoadingBar.Value = Math.Min(getAnz, Math.Max(getMax, 1));
            // The second bar shows only when getChildMax is positive.
            MainWindow.MainView.LoadingChildBar.Visibility = getChildMax > 0 ? Visibility.Visible : Visibility.Collapsed;
            MainWindow.MainView.LoadingChildBar.Maximum = Math.Max(getChildMax, 1);
            MainWindow.MainView.LoadingChildBar.Value = Math.Min(getChildAnz, Math.Max(getChildMax, 1));
        }

        /// <summary>
        /// Zeigt zwei Sekunden lang "Gespeichert".
        /// </summary>
        public static void SavedScreen()
        {
            if (SavedLabel == null) return;
            // Each call starts its own timer, so a timer from an earlier call can hide the label
            // before a later call's two seconds are over.
            SavedLabel.Dispatcher.BeginInvoke(new Action(() =>
            {
                SavedLabel.Visibility = Visibility.Visible;
                System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer { Interval = TimeSpan.FromSeconds(2) };
                timer.Tick += (s, e) => { timer.Stop(); SavedLabel.Visibility = Visibility.Collapsed; };
                timer.Start();
            }));
        }

        public static void GetScreenSize()
        {
            // Primary screen only, in WPF device-independent units.
            ScreeenSize = new Point(SystemParameters.PrimaryScreenWidth, SystemParameters.PrimaryScreenHeight);
        }

        /// <summary>
        /// Öffnet den Speichern-Dialog auf dem UI-Thread (auch wenn ein Arbeitsthread ruft, wie barcodes) und meldet die Wahl über
        /// OnFileDialogEnter auf dem aufrufenden Thread.
        /// </summary>
        public static void CreateFileDialogEvent(string filter, string ext, string fileName)
        {
            Microsoft.Win32.SaveFileDialog dialog = null;
            bool ok = false;
            // Invoke waits for the dialog, so dialog and ok are set when the event is raised; on
            // cancel ok is false.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                dialog = new Microsoft.Win32.SaveFileDialog { Filter = filter, DefaultExt = ext, FileName = fileName };
                ok = dialog.ShowDialog() == true;
            });
            OnFileDialogEnter?.Invoke(new FileDialogEvent(dialog.FileName, ok));
        }

        #endregion

        #region Protokoll

        public static void WriteToLog(string text)
        {
            // Logging never throws: write errors, e.g. a locked log.txt, are swallowed.
            try
            {
                Console.WriteLine(text);
                // One line per call, stamped dd.MM.yyyy HH:mm:ss in local time.
                File.AppendAllText(Path.Combine(MainDir, "log.txt"), DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss") + " " + text + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }

        public static void WriteToLog(Exception ex, string wo)
        {
            WriteToLog(wo + ": " + ex);
        }

        /// <summary>
        /// Erster Aufruf mit einem Namen startet die Uhr, der zweite schreibt die Dauer und setzt sie zurück.
        /// </summary>
        public static void MeasureTimeFromString(string name)
        {
            // The lock keeps concurrent calls from changing the dictionary at once. A third call
            // with the same name starts a new measurement.
            lock (measureTimes)
            {
                if (measureTimes.TryGetValue(name, out Stopwatch sw))
                {
                    Console.WriteLine(name + ": " + sw.ElapsedMilliseconds + " ms");
                    measureTimes.Remove(name);
                }
                else
                {
                    measureTimes[name] = Stopwatch.StartNew();
                }
            }
        }

        #endregion

        #region Zahlen und Texte

        /// <summary>
        /// Betrag als Text mit zwei Nachkommastellen, z. B. 1.234,50 oder mit euro 1.234,50 €.
        /// </summary>
        public static string DecimalToMask(decimal value, bool euro = false)
        {
            // Uses the current culture; the separators in the example above are those of German
            // settings.
            return value.ToString("N2", CultureInfo.CurrentCulture) + (euro ? " €" : "");
        }

        public static string DecimalToMask(string value, bool euro = false)
        {
            // The text is read with DBToDecimal first, so unreadable text shows as zero.
            return DecimalToMask(DBToDecimal(value), euro);
        }

        /// <summary>
        /// Zahl aus Datenbank oder Maske; leer oder nicht lesbar gibt 0.
        /// </summary>
        public static decimal DBToDecimal(object value)
        {
            if (value == null || value == DBNull.Value) return 0;
            // Numeric types convert directly, without any culture.
            if (value is decimal || value is double || value is float || value is int || value is long) return Convert.ToDecimal(value);
            string text = value.ToString().Replace("€", "").Replace("%", "").Trim();
            // Invariant first, so a single dot is always a decimal point and "1.234" gives 1.234,
            // not 1234. Text with a thousands separator, such as "1.234,50 €", fails here and is
            // read by the current culture below (1234.50 under German settings). "19 %" gives 19.
            if (decimal.TryParse(text, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out decimal d)) return d;
            if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out d)) return d;
            return 0;
        }

        public static int DBToInt(object value)
        {
            if (value == null || value == DBNull.Value) return 0;
            // Anything that is not a whole number, e.g. "2,5" or "abc", gives 0.
            int.TryParse(value.ToString(), out int i);
            return i;
        }

        public static bool DBToBool(object value)
        {
            if (value == null || value == DBNull.Value) return false;
            string text = value.ToString();
            // Only "1" and "true" in any case give true; "-1", "yes" and "0" give false.
            return text == "1" || text.Equals("True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Zahl für die Datenbank mit Punkt, z. B. "1.234,50 €" wird "1234.50". Anderer Text bleibt.
        /// </summary>
        public static string DecimaltoDB(string value)
        {
            if (value == null) return "";
            NumberFormatInfo nf = CultureInfo.CurrentCulture.NumberFormat;
            string text = value.Replace("€", "").Trim();
            // Matches only numbers whose group separators split off exactly three digits, e.g.
            // "1.234,5" or "1234,5" under German settings, both giving "1234.5". Anything else is
            // returned as passed in, € sign included.
            if (Regex.IsMatch(text, @"^-?\d+(" + Regex.Escape(nf.NumberGroupSeparator) + @"\d{3})*(" + Regex.Escape(nf.NumberDecimalSeparator) + @"\d+)?$"))
            {
                return decimal.Parse(text, NumberStyles.Number, nf).ToString(CultureInfo.InvariantCulture);
            }
            return value;
        }

        public static string DecimaltoDB(decimal value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Punkt als "X;Y", wie ihn die PDF-Vorlagen lesen.
        /// </summary>
        public static string PointToStringDB(Point p)
        {
            // X and Y use the current culture, so under German settings a fraction is written with
            // a comma, e.g. "1,5;2".
            return p.X.ToString() + ";" + p.Y.ToString();
        }

        /// <summary>
        /// Kürzt auf length Zeichen und hängt dann ende an.
        /// </summary>
        public static string CutstringByInt(string text, int length, string ende = "")
        {
            // ende is added only when the text was cut; null comes back as null.
            if (text == null || text.Length <= length) return text;
            return text.Substring(0, length) + ende;
        }

        /// <summary>
        /// Füllt vorne mit fill auf length Zeichen auf, z. B. "3" mit "0" auf 2 wird "03".
        /// </summary>
        public static string FillupStringFrontTo(string text, int length, string fill)
        {
            text = text ?? "";
            // An empty fill would never lengthen the text, so it ends the loop. A fill longer than
            // one character can overshoot: "3" with "ab" to 4 gives "abab3".
            while (text.Length < length && fill.Length > 0)
            {
                text = fill + text;
            }
            return text;
        }

        public static string FillupString(string text, int length, string fill)
        {
            // Pads at the front, exactly like FillupStringFrontTo.
            return FillupStringFrontTo(text, length, fill);
        }

        public static int GetPersonAge(DateTime geburt)
        {
            int alter = DateTime.Today.Year - geburt.Year;
            // Takes one year off while this year's birthday is still ahead. Someone born on 29
            // February counts a year older on 1 March in non-leap years.
            if (geburt.Date > DateTime.Today.AddYears(-alter)) alter--;
            return alter;
        }

        /// <summary>
        /// Stunden mit zwei Nachkommastellen.
        /// </summary>
        public static double KommataStunden(double stunden)
        {
            // Math.Round rounds halves to the even digit, so 1.125 gives 1.12, not 1.13.
            return Math.Round(stunden, 2);
        }

        /// <summary>
        /// SHA1 als Hex-Text (Kleinbuchstaben) des ASCII-Texts.
        /// </summary>
        public static string SHA1StringHash(string text)
        {
            // Characters outside ASCII become '?' before hashing, so "ä" and "?" give the same
            // hash.
            return string.Concat(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.ASCII.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        /// <summary>
        /// Anschrift (Hauptsitz) der Firma mit diesem Kürzel für den Rechnungskopf; "" wenn es keine gibt.
        /// </summary>
        public static string GetFirmaAdresseFromKürzel(string kürzel)
        {
            // The kürzel is passed as a parameter. Ordering by Hauptsitz desc puts the main seat
            // first when a firm has several addresses; a firm without an address still gives its
            // name, with empty address lines.
            DataTable dt = DatabaseHandler.SqlWithParams(@"SELECT TOP 1 tblFirma.Name, Strasse, PLZ, Ort from tblFirma
                left join tblAdres on tblAdres.Firma_ID = ID_Firma WHERE FirmaKuerzel = @p0 order by Hauptsitz desc", kürzel);
            if (dt.Rows.Count == 0) return "";
            DataRow r = dt.Rows[0];
            // DBNull fields become empty text when concatenated.
            return r["Name"] + Environment.NewLine + r["Strasse"] + Environment.NewLine + r["PLZ"] + " " + r["Ort"];
        }

        #endregion

        #region Termine (Zahlungsverkehr)

        /// <summary>
        /// Compares the calendar day only, ignoring the time.
        /// </summary>
        public static bool IsCurrentDate(DateTime date, DateTime current)
        {
            return date.Date == current.Date;
        }

        /// <summary>
        /// Ob date in den Kalendermonat month (1 bis 12) fällt, gleich in welchem Jahr.
        /// </summary>
        public static bool IsSameMonth(DateTime date, int month)
        {
            return date.Month == month;
        }

        /// <summary>
        /// Ob ein Termin, der alle months Monate am Tag von date fällt, auf current fällt.
        /// </summary>
        private static bool IsIntervalDate(DateTime date, DateTime current, int months)
        {
            // Whole months between the two months, ignoring days: January to April is 3, and each
            // year end adds 12. A current before date gives a negative diff and false.
            int diff = (current.Year - date.Year) * 12 + current.Month - date.Month;
            // The day must match too, so a start on the 31st never matches a month with fewer
            // days.
            return diff >= 0 && diff % months == 0 && date.Day == current.Day;
        }

        /// <summary>
        /// Ob ein Termin, der alle months Monate fällt, in den Monat von current fällt.
        /// </summary>
        private static bool IsIntervalMonth(DateTime date, DateTime current, int months)
        {
            int diff = (current.Year - date.Year) * 12 + current.Month - date.Month;
            // Same month count as IsIntervalDate, but any day of a matching month counts.
            return diff >= 0 && diff % months == 0;
        }

        public static bool IsMonthlyDate(DateTime date, DateTime current) { return IsIntervalDate(date, current, 1); }
        public static bool Is2MonthlyDate(DateTime date, DateTime current) { return IsIntervalDate(date, current, 2); }
        public static bool Is3MonthlyDate(DateTime date, DateTime current) { return IsIntervalDate(date, current, 3); }
        public static bool Is6MonthlyDate(DateTime date, DateTime current) { return IsIntervalDate(date, current, 6); }
        public static bool IsAnnualDate(DateTime date, DateTime current) { return IsIntervalDate(date, current, 12); }
        public static bool Is2SameMonthlyDate(DateTime date, DateTime current) { return IsIntervalMonth(date, current, 2); }
        public static bool Is3SameMonthlyDate(DateTime date, DateTime current) { return IsIntervalMonth(date, current, 3); }
        public static bool Is6SameMonthlyDate(DateTime date, DateTime current) { return IsIntervalMonth(date, current, 6); }

        /// <summary>
        /// Fälligkeit: Datum plus tage Kalendertage.
        /// </summary>
        public static DateTime GetRechnungDate(string datum, int tage)
        {
            // Parses with the current culture and throws on text it cannot read.
            return DateTime.Parse(datum).AddDays(tage);
        }

        #endregion

        #region Excel-Tabellen

        /// <summary>
        /// Liest die Namen der Kostengruppen: erste Spalte Nummer, zweite Name.
        /// </summary>
        public static void ReadKostenNamen(string file)
        {
            // Replaced before reading, so a failing read leaves an empty list.
            GruppenNamen = new List<GruppenName>();
            foreach (object[] row in ReadExcelRows(file))
            {
                // Rows whose first cell is not a whole number, such as a header, are skipped.
                if (row.Length > 1 && row[0] != null && int.TryParse(row[0].ToString().Trim(), out int nr))
                {
                    GruppenNamen.Add(new GruppenName { Norm = nr, Name = row[1]?.ToString() ?? "" });
                }
            }
        }

        public static void ReadHonorTafelDEP(string file)
        {
            HonorarTafelListe = ReadHonorTafel(file, false);
        }

        public static void ReadHonorTafelTGA(string file)
        {
            HonorarTafelListeTGA = ReadHonorTafel(file, true);
        }

        /// <summary>
        /// Honorartafel: anrechenbare Kosten, dann von/bis der Zonen 1 bis 5 (TGA: der Zonen 1 bis 3, die TGAKennwerteSeite liest);
        /// Zeilen ohne Zahl vorne (Kopf) werden übergangen.
        /// </summary>
        private static List<HonorarTafel> ReadHonorTafel(string file, bool tga)
        {
            List<HonorarTafel> liste = new List<HonorarTafel>();
            // 7 columns for TGA (costs and zones 1 to 3), 11 otherwise; shorter rows are skipped.
            int breite = tga ? 7 : 11;
            foreach (object[] row in ReadExcelRows(file))
            {
                if (row.Length < breite || row[0] == null || !decimal.TryParse(row[0].ToString(), out _)) continue;
                // TGA rows are padded with zeros to 11 values, so Zone4 and Zone5 are 0. Cells
                // that are not numbers become 0.
                decimal[] v = row.Take(breite).Select(x => DBToDecimal(x)).Concat(new decimal[11 - breite]).ToArray();
                liste.Add(new HonorarTafel
                {
                    AnrechenbareKosten = v[0], Zone1von = v[1], Zone1bis = v[2], Zone2von = v[3], Zone2bis = v[4],
                    Zone3von = v[5], Zone3bis = v[6], Zone4von = v[7], Zone4bis = v[8], Zone5von = v[9], Zone5bis = v[10],
                    IsTGA = tga, DatumErstellt = DateTime.Now.ToString("dd.MM.yyyy")
                });
            }
            return liste;
        }

        private static List<object[]> ReadExcelRows(string file)
        {
            List<object[]> rows = new List<object[]>();
            // FileShare.ReadWrite lets the file be read while Excel still has it open.
            using (FileStream stream = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                // Only the first sheet is read.
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    // ExcelDataReader 3.6 does not support GetValues: the cells one by one.
                    for (int i = 0; i < row.Length; i++)
                        row[i] = reader.GetValue(i);
                    rows.Add(row);
                }
            }
            return rows;
        }

        #endregion

        #region Farben und Schriften

        /// <summary>
        /// Alle benannten WPF-Farben als Einträge für die Farbauswahl.
        /// </summary>
        public static List<CustomComboboxItem> GetMediaColorList()
        {
            List<CustomComboboxItem> liste = new List<CustomComboboxItem>();
            foreach (var prop in typeof(Colors).GetProperties())
            {
                // Colors has only static properties, hence GetValue(null).
                liste.Add(new CustomComboboxItem { Name = prop.Name, Color = (Color)prop.GetValue(null), ColorName = prop.Name });
            }
            return liste;
        }

        public static string ARGBToHex(Color color)
        {
            // Gives "#AARRGGBB", e.g. opaque red becomes "#FFFF0000", which HexToARGB reads back.
            return "#" + color.A.ToString("X2") + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }

        public static Color HexToARGB(string hex)
        {
            // Also accepts color names; text it cannot read throws.
            return (Color)ColorConverter.ConvertFromString(hex);
        }

        /// <summary>
        /// Legt die Schriften, die die PDF-Ausgaben laden (arial.ttf), in PDFResources/Fonts ab.
        /// </summary>
        public static void SetupFonts()
        {
            string dir = Path.Combine(MainDir, "PDFResources", "Fonts");
            Directory.CreateDirectory(dir);
            foreach (string font in new[] { "arial.ttf" })
            {
                string system = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), font);
                // An existing copy is never overwritten, and without the system font nothing is
                // copied.
                if (!File.Exists(Path.Combine(dir, font)) && File.Exists(system))
                {
                    File.Copy(system, Path.Combine(dir, font));
                }
            }
        }

        /// <summary>
        /// Inhalt einer Schrift aus PDFResources/Fonts (siehe SetupFonts).
        /// </summary>
        public static byte[] ExtractResource(string name)
        {
            // Throws when the file is missing, e.g. before SetupFonts has copied it.
            return File.ReadAllBytes(Path.Combine(MainDir, "PDFResources", "Fonts", name));
        }

        #endregion
    }
}
