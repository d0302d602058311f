/*
 * Shows per-day work, pause, project and absence times from a web API in two grids, either for all
 * staff of one company or for one selected person. When the control first becomes visible, a
 * worker thread loads users, projects and each user's month data. The results then fill the staff
 * and company combo boxes on the UI thread, and the date and selection handlers are attached.
 * GetUserAway refills every UserData with the picked month's absence, work and overtime entries.
 * GetFirmaZeiten and GetPersonZeiten filter those lists to the picked day and turn them into row
 * objects for the grids. Every HTTP call goes through GetResponse, which puts a date-based token
 * into the URL.
 */
using KostenberechnungWPF.Controls;
using static KostenberechnungWPF.Globals;
using KostenberechnungWPF.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using zClassPlanNr;

namespace KostenberechnungWPF.Dashboards
{
    /// <summary>
    /// Interaction logic for Zeiterfassung.xaml
    /// </summary>
    public partial class Zeiterfassung : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Guards the one-time setup in the visibility handler, so showing the control again does
        /// not add handlers or combo box items a second time.
        /// </summary>
        private bool Init = false;
        /// <summary>
        /// Replaced by the visible instance during first setup, so the static field then refers to
        /// the control on screen.
        /// </summary>
        public static Zeiterfassung zeiterfassung = new Zeiterfassung();
        /// <summary>
        /// Filled by GetUsers; each entry also carries the month data that GetUserAway loads into
        /// it.
        /// </summary>
        public List<UserData> ListeUserData = new List<UserData>();
        public List<ProjectData> ListeProjects = new List<ProjectData>();
        /// <summary>
        /// Holds the export dialog only while it is open; it is set back to null once ShowDialog
        /// returns.
        /// </summary>
        public static ExportZeiterfassung zeitExport;
        /// <summary>
        /// Column set for the work time grid; each column is bound to the TableArbeitszeit property
        /// of the same name through nameof.
        /// </summary>
        private List<ColumnData> listecolumns = new()
        {
            new ColumnData(nameof(TableArbeitszeit.Beginn), nameof(TableArbeitszeit.Beginn), DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false),
            new ColumnData(nameof(TableArbeitszeit.Ende),nameof(TableArbeitszeit.Ende), DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false),
            new ColumnData(nameof(TableArbeitszeit.Typ), nameof(TableArbeitszeit.Typ), DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false),
            new ColumnData(nameof(TableArbeitszeit.Bezeichnung), nameof(TableArbeitszeit.Bezeichnung), DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false),
            new ColumnData(nameof(TableArbeitszeit.Dauer),nameof(TableArbeitszeit.Dauer), DataGridContentStyle.DataContent_DataGrid_Left, 0, false,false)
        };

        /// <summary>
        /// Column set for the project grid, keyed to TableProjektZeit property names in the same
        /// way.
        /// </summary>
        private List<ColumnData> listeColsProjekt = new ()
        {
            new ColumnData(nameof(TableProjektZeit.Beginn), nameof(TableProjektZeit.Beginn), DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false),
            new ColumnData(nameof(TableProjektZeit.Ende),nameof(TableProjektZeit.Ende), DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false),
            new ColumnData(nameof(TableProjektZeit.Projekt), nameof(TableProjektZeit.Projekt), DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false),
            new ColumnData(nameof(TableProjektZeit.Tätigkeit), nameof(TableProjektZeit.Tätigkeit), DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false),
        };

        /// <summary>
        /// GetResponse replaces %TOK%, and callers append the action name and any query parameters
        /// after get=.
        /// </summary>
        private string WebUrl = "https://timetracking.example/api.php?token=%TOK%&get=";

        public Zeiterfassung()
        {
            InitializeComponent();
            // All further setup is deferred to the first time the control becomes visible.
            this.IsVisibleChanged += Zeiterfassung_IsVisibleChanged;
        }
        /// <summary>
        /// Month (MM.yyyy) whose data is currently held in ListeUserData; GetPersonZeiten compares
        /// it with the picker to decide whether to reload.
        /// </summary>
        string lastDate = "";
        private void Zeiterfassung_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // NewValue is a boxed bool, so its string form is "True" when the control turns
            // visible.
            if (e.NewValue.ToString() == "True" && !Init)
            {
                // Records the month that the load below fetches, so GetPersonZeiten does not
                // reload it.
                lastDate = DatePicker.currentDate.ToString("MM.yyyy");

                Globals.LoadingScreen(true, 0, 0, "");

                // The three loads run in this order because GetUserAway walks the list that
                // GetUsers fills. Any exception only hides the loading screen and leaves the combo
                // boxes empty.
                Thread thread = new Thread(() =>
                {
                    try
                    {
                        GetUsers();
                        GetProjects();
                        GetUserAway();
                    }
                    catch (Exception)
                    {
                        Globals.LoadingScreen(false);
                        return;
                    }
                    // Combo box items can only be added on the UI thread, hence the dispatcher.
                    MainWindow.MainView.Dispatcher.Invoke(() =>
                    {
                        foreach (UserData user in ListeUserData)
                        {
                            // This "vorname name" text is what GetPersonZeiten later uses to find
                            // the user again.
                            cbxMitarbeiter.Items.Add(user.vorname + " " + user.name);

                            bool found = false;
                            // Each company is added once; for example, users from firms A, B, A
                            // yield the items A and B.
                            foreach (var firm in cbxFirma.Items)
                            {
                                if (firm.ToString() == user.firma) { found = true; }
                            }
                            if (!found) { cbxFirma.Items.Add(user.firma); }
                        }
                    });
                    Globals.LoadingScreen(false);
                });
                thread.Start();


                DatePicker.OnDateSelectionChanged += DatePicker_OnDateSelectionChanged;

                zeiterfassung = this;

                // Both grids start empty with their column sets; data arrives later through
                // SetData.
                dataArbeitszeit.SetupData(null, listecolumns, false);
                dataProjektzeit.SetupData(null, listeColsProjekt, false);
                cbxMitarbeiter.SelectionChanged += CbxMitarbeiter_SelectionChanged;
                cbxFirma.SelectionChanged += CbxFirma_SelectionChanged;

                Init = true;
            }
        }

        /// <summary>
        /// The response is a JSON object, and the value of its first property is deserialized as
        /// the user list.
        /// </summary>
        public void GetUsers()
        {
            JObject projAccess = JsonConvert.DeserializeObject<JObject>(GetResponse(WebUrl+"getUser"));

            ListeUserData = JsonConvert.DeserializeObject<List<UserData>>(projAccess.First.First.ToString());
        }

        /// <summary>
        /// Same pattern as GetUsers, but the value is read as the project list.
        /// </summary>
        public void GetProjects()
        {
            JObject projAccess = JsonConvert.DeserializeObject<JObject>(GetResponse(WebUrl + "getProject"));

            ListeProjects = JsonConvert.DeserializeObject<List<ProjectData>>(projAccess.First.First.ToString());
        }

        /// <summary>
        /// For each user this sends three requests: absences for the picked year, work entries for
        /// the picked month and overtime for the year. The lists are cleared first, so a reload for
        /// another month does not mix in old entries.
        /// </summary>
        public void GetUserAway()
        {
            foreach (var dt in ListeUserData)
            {
                dt.listeAway.Clear();
                dt.listeArbeitszeit.Clear();
                dt.listeÜberstunden.Clear();
                JObject projAccessz = JsonConvert.DeserializeObject<JObject>(GetResponse(WebUrl + "getAway&user=" + dt.id_user.ToString() + "&year=" + DatePicker.currentDate.Year.ToString()));
                dt.listeAway = JsonConvert.DeserializeObject<List<UserData.AwayData>>(projAccessz.First.First.ToString());

                // Number of days in the picked month, used to build the last date of the month.
                int myDays = DateTime.DaysInMonth(DatePicker.currentDate.Year, DatePicker.currentDate.Month);

                // The digits in these format strings are copied literally. For February 2024,
                // from=01.02.2024, myDays is 29, so 29.02.2024 is parsed and one day added, giving
                // to=01.03.2024, which covers the whole month.
                string[] url =
                {
                    WebUrl ,
                    "getUserData&user=" ,
                    dt.id_user.ToString() ,
                    "&from=" ,
                    DatePicker.currentDate.ToString("01.MM.yyyy"),
                    "&to=" ,
                    DateTime.Parse(DatePicker.currentDate.ToString(myDays.ToString() + ".MM.yyyy")).AddDays(1).ToString("dd.MM.yyyy")
                };
                projAccessz = JsonConvert.DeserializeObject<JObject>(GetResponse(url[0] + url[1] + url[2] + url[3] + url[4] + url[5] + url[6]));
                // Entries are appended to the list that was cleared above.
                JsonConvert.DeserializeObject<List<UserData.ArbeitsZeit>>(projAccessz.First.First.ToString()).ForEach(x => { dt.listeArbeitszeit.Add(x); });


                // Read as dynamic: each item under data supplies monat and stunden.
                // GetPersonZeiten reads the entry with monat 0 as the yearly figure.
                dynamic Data0excl = JsonConvert.DeserializeObject<dynamic>(GetResponse(WebUrl + "getOverTime&user=" + dt.id_user.ToString() + "&year=" + DatePicker.currentDate.Year.ToString()));

                foreach (dynamic obj in Data0excl.data) 
                {
                    UserData.Überstunden ob = new() { monat = obj.monat, stunden = obj.stunden };
                    dt.listeÜberstunden.Add(ob);
                }

            }
        }

        /// <summary>
        /// The token is Globals.SHA1StringHash of today's date joined with a fixed suffix, so it
        /// changes each day. The request sends the current Windows credentials, and the body is
        /// read as UTF-8. HttpWebRequest throws on error statuses, and the callers' catch blocks
        /// handle that.
        /// </summary>
        public string GetResponse(string urls)
        {
            string date = Globals.SHA1StringHash(DateTime.Now.ToString("dd.MM.yyyy") + "TOKEN_SALT_PLACEHOLDER");

            urls = urls.Replace("%TOK%", date);
            string Response = "";

            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(urls);

            httpWebRequest.MaximumAutomaticRedirections = 4;
            httpWebRequest.MaximumResponseHeadersLength = 4;
            httpWebRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;

            HttpWebResponse httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
            StreamReader streamReader = new StreamReader(httpResponse.GetResponseStream(), System.Text.Encoding.UTF8);
            Response = streamReader.ReadToEnd();

            httpResponse.Close();
            streamReader.Close();

            return Response;
        }

        /// <summary>
        /// API user record plus three lists that GetUserAway refills for the picked month.
        /// </summary>
        public class UserData
        {
            public int id_user { get; set; }
            public string name { get; set; }
            public string vorname { get; set; }
            public string firma { get; set; }

            public List<AwayData> listeAway = new List<AwayData>();
            public List<ArbeitsZeit> listeArbeitszeit = new();
            public List<Überstunden> listeÜberstunden = new();
            public class AwayData
            {
                public string Name { get; set; }
                public string Datum { get; set; }
                public string Abwesend { get; set; }
            }
            /// <summary>
            /// One entry from getUserData. Its begin and end strings hold date and time, and the
            /// views match them against the day string. Several entries can share ID_Arbeit.
            /// </summary>
            public class ArbeitsZeit
            {
                public int ID_Arbeit { get; set; }

                public string ArbeitsZeitBeginn { get; set; }
                public string ArbeitsZeitEnde { get; set; }
                /// <summary>
                /// Treated as seconds: TableArbeitszeit passes it to FromSeconds, and
                /// GetPersonZeiten divides it by 3600 to get hours.
                /// </summary>
                public string ArbeitsZeitMinuten { get; set; }

                public string Projekt { get; set; }
                public string ProjektBeginn { get; set; }
                public string ProjektEnde { get; set; }
                public string ProjektMinute { get; set; }

                public string Taetigkeit { get; set; }

                public string PauseBeginn { get; set; }
                public string PauseEnde { get; set; }
                public string PauseMinuten { get; set; }


            }

            /// <summary>
            /// One overtime figure for a month number, filled from the dynamic getOverTime result.
            /// </summary>
            public class Überstunden
            {
                public int monat { get; set; }
                public float stunden { get; set; }
            }
        }

        public class ProjectData
        {
            public int id_project { get; set; }
            public string name { get; set; }
        }

        public class TableArbeitszeit
        {
            /// <summary>
            /// Each row is serialized and parsed back into a JObject, so its property names become
            /// the keys that the grid columns are bound to.
            /// </summary>
            public static List<JObject> ToJtokenList(List<TableArbeitszeit> list)
            {
                List<JObject> listeJtokens = new();
                foreach (TableArbeitszeit tbl in list)
                {
                    JObject obj = JObject.Parse(JsonConvert.SerializeObject(tbl));
                    listeJtokens.Add(obj);
                }
                return listeJtokens;
            }

            /// <summary>
            /// da is a duration in seconds as text and is shown as hours:minutes, with seconds
            /// dropped. For example, "5430" becomes 1:30. ts.Hours is only the hour part (0 to 23).
            /// </summary>
            public TableArbeitszeit(int id, string beg, string end, string typ, string bez, string da)
            {
                arbeitsid = id;
                Beginn = beg;
                Ende = end;
                Typ = typ;
                Bezeichnung = bez;
                if (da != null)
                {
                    TimeSpan ts = TimeSpan.FromSeconds(double.Parse(da));
                    Dauer = ts.Hours.ToString() + ":" + (ts.Minutes < 10 ? "0" + ts.Minutes.ToString() : ts.Minutes.ToString());
                }
                else
                {
                    // A null duration, as passed for absence rows, is shown as "-".
                    Dauer = "-";
                }
            }

            public int arbeitsid { get; set; }
            public string Beginn { get; set; }
            public string Ende { get; set; }
            public string Typ { get; set; }
            public string Bezeichnung { get; set; }
            public string Dauer { get; set; }
        }

        public class TableProjektZeit
        {
            public static List<JObject> ToJtokenList(List<TableProjektZeit> list)
            {
                List<JObject> listeJtokens = new();
                foreach (TableProjektZeit tbl in list)
                {
                    JObject obj = JObject.Parse(JsonConvert.SerializeObject(tbl));
                    listeJtokens.Add(obj);
                }
                return listeJtokens;
            }

            /// <summary>
            /// typ is stored in Projekt and bez in Tätigkeit.
            /// </summary>
            public TableProjektZeit(int id, string beg, string end, string typ, string bez)
            {
                arbeitsid = id;
                Beginn = beg;
                Ende = end;
                Projekt = typ;
                Tätigkeit = bez;
            }

            public int arbeitsid { get; set; }
            public string Beginn { get; set; }
            public string Ende { get; set; }
            public string Projekt { get; set; }
            public string Tätigkeit { get; set; }
        }

        /// <summary>
        /// A date change refreshes whichever view is active; the company view is used when no staff
        /// member is selected.
        /// </summary>
        private void DatePicker_OnDateSelectionChanged(object sender, CustomDatePicker.NewDateSelected e)
        {
            if (cbxMitarbeiter.SelectedIndex < 0)
            {
                GetFirmaZeiten();
            } else
            {
                GetPersonZeiten();
            }
        }

        private void CbxFirma_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetFirmaZeiten();
        }

        /// <summary>
        /// Clearing the staff selection raises its SelectionChanged event, but GetPersonZeiten then
        /// returns at once because the index is -1. Unlike the person view, this always reloads
        /// month data before filtering.
        /// </summary>
        private void GetFirmaZeiten()
        {
            if (cbxFirma.SelectedIndex < 0) { return; }
            string firma = cbxFirma.SelectedItem.ToString();
            cbxMitarbeiter.SelectedIndex = -1;
            Globals.LoadingScreen(true, 0, 0, "");
            
            Thread thread = new Thread(() =>
            {
                try
                {
                    GetUserAway();
                }
                catch (Exception)
                {
                    Globals.LoadingScreen(false);
                    return;
                }

                // The day as dd.MM.yyyy; Contains keeps entries whose begin text holds it, and
                // Replace then leaves only the time part for display.
                string currentDate = DatePicker.currentDate.ToString("dd.MM.yyyy");


                List<TableArbeitszeit> tblData = new();
                foreach (var user in ListeUserData)
                {
                    if (user.firma != firma) { continue; }
                    foreach (var zeit in user.listeArbeitszeit)
                    {
                        // Only the first entry per ID_Arbeit is shown, across all users of the
                        // company.
                        if (zeit.ArbeitsZeitBeginn.Contains(currentDate) && tblData.Find(x => x.arbeitsid == zeit.ID_Arbeit) == null)
                        {
                            // Taetigkeit fills the Typ column, and Projekt fills Bezeichnung.
                            tblData.Add(new TableArbeitszeit( zeit.ID_Arbeit, zeit.ArbeitsZeitBeginn.Replace(currentDate, ""), zeit.ArbeitsZeitEnde.Replace(currentDate, ""), zeit.Taetigkeit, zeit.Projekt, zeit.ArbeitsZeitMinuten));
                        }
                    }
                }

                MainWindow.MainView.Dispatcher.Invoke(() =>
                {
                    dataArbeitszeit.SetData(TableArbeitszeit.ToJtokenList(tblData), true);
                });
                Globals.LoadingScreen(false);
            });
            thread.Start();
        }

        private void CbxMitarbeiter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GetPersonZeiten();
        }

        /// <summary>
        /// If the picked month differs from lastDate, the data is reloaded on a worker thread and
        /// this method is called again through the dispatcher. lastDate then matches, so the second
        /// call builds the tables. Clearing the company selection fires its handler, which returns
        /// at index -1.
        /// </summary>
        private void GetPersonZeiten()
        {
            if (cbxMitarbeiter.SelectedIndex < 0) { return; }
            cbxFirma.SelectedIndex = -1;
            if (lastDate != DatePicker.currentDate.ToString("MM.yyyy"))
            {
                lastDate = DatePicker.currentDate.ToString("MM.yyyy");

                Globals.LoadingScreen(true, 0, 0, "");

                Thread thread = new Thread(() =>
                {
                    try
                    {
                        GetUserAway();
                    }
                    catch (Exception)
                    {
                        Globals.LoadingScreen(false);
                        return;
                    }
                    MainWindow.MainView.Dispatcher.Invoke(() =>
                    {
                        GetPersonZeiten();
                    });
                    
                });
                thread.Start();
                return;
            }


            // Hides the loading screen that the reload path leaves open.
            Globals.LoadingScreen(false);
            // Matches the combo box text built in the visibility handler; the first user with that
            // full name wins.
            UserData user = ListeUserData.Find(x => (x.vorname + " " + x.name) == cbxMitarbeiter.SelectedItem.ToString());
            if (user == null) { return; }

            string currentDate = DatePicker.currentDate.ToString("dd.MM.yyyy");


            List<TableArbeitszeit> tblData = new();
            List<TableProjektZeit> tblData2 = new();

            double projectTime = 0;
            double realeTime = 0;

            // The first entry per ID_Arbeit on the day adds a work row and its seconds, in hours,
            // to realeTime. All of the day's entries are then scanned for pauses. A PauseBeginn
            // equal to the previous one added is skipped, so only adjacent repeats are dropped.
            foreach (var zeit in user.listeArbeitszeit)
            {
                if (zeit.ArbeitsZeitBeginn.Contains(currentDate) && tblData.Find(x => x.arbeitsid == zeit.ID_Arbeit) == null)
                {
                    tblData.Add(new TableArbeitszeit( zeit.ID_Arbeit, zeit.ArbeitsZeitBeginn.Replace(currentDate, ""), zeit.ArbeitsZeitEnde.Replace(currentDate, ""), zeit.Taetigkeit, zeit.Projekt, zeit.ArbeitsZeitMinuten));
                    realeTime += double.Parse(zeit.ArbeitsZeitMinuten) / 60 / 60;
                    string letzterPauseBeginn = "";
                    foreach (UserData.ArbeitsZeit userData in user.listeArbeitszeit)
                    {
                        if ( userData.ArbeitsZeitBeginn.Contains(currentDate) ) 
                        {
                            if (userData.PauseBeginn != null && letzterPauseBeginn != userData.PauseBeginn)
                            {
                                // The pause duration in seconds is the difference of the parsed
                                // end and begin strings, formatted by TableArbeitszeit.
                                tblData.Add(new TableArbeitszeit(zeit.ID_Arbeit, userData.PauseBeginn.Replace(currentDate, ""), userData.PauseEnde.Replace(currentDate, ""), "Pause", "-", (DateTime.Parse(userData.PauseEnde) - DateTime.Parse(userData.PauseBeginn)).TotalSeconds.ToString()));
                                letzterPauseBeginn = userData.PauseBeginn;
                            }
                        } 
                    }
                }
                // Project rows are not deduplicated; every entry of the day with a project adds a
                // row and its seconds to projectTime.
                if (zeit.ArbeitsZeitBeginn.Contains(currentDate) && zeit.Projekt != null)
                {
                    tblData2.Add(new TableProjektZeit(zeit.ID_Arbeit, zeit.ProjektBeginn.Replace(currentDate, ""), zeit.ProjektEnde.Replace(currentDate, ""), zeit.Projekt, zeit.Taetigkeit));
                    TimeSpan zeit2 = DateTime.Parse(zeit.ProjektEnde) - DateTime.Parse(zeit.ProjektBeginn);

                    projectTime += zeit2.TotalSeconds;
                }
            }

            bool isPaid = false;

            // Absences are listed only when the day has no work rows. Urlaub or Sonderurlaub marks
            // the day as paid, which sets the target to 0.
            if (tblData.Count <= 0)
            {
                //Abwesenheit laden
                foreach (var away in user.listeAway)
                {
                    if (away.Datum.Contains(currentDate))
                    {
                        tblData.Add(new TableArbeitszeit(0, away.Datum, "-", away.Abwesend, "", null));
                        if (away.Abwesend == "Urlaub" || away.Abwesend == "Sonderurlaub") { isPaid = true; }
                    }
                }
            }

            // The current month's entry and the monat 0 entry give the month and year overtime;
            // either falls back to 0 when missing.
            var monthTime = user.listeÜberstunden.Count > 0 ? user.listeÜberstunden.Find(x => x.monat == DatePicker.currentDate.Month)?.stunden ?? 0 : 0;
            var yearTime = user.listeÜberstunden.Count > 0 ? user.listeÜberstunden.Find(x => x.monat == 0)?.stunden ?? 0 : 0;

            zÜberJahr.Text = yearTime.ToString();
            zÜberMonat.Text = monthTime.ToString();

            double muster = 0;
            double betrag = Math.Round(realeTime, 2);

            // Break deduction on rounded hours. For 9.5 h, 0.5 is taken off, giving 9.0, which is
            // not over 9, so the day balance is 1.0. For 10 h the result is 9.25, so the balance
            // is 1.25.
            if (betrag > 6) { betrag -= 0.5; }
            if(betrag > 9) { betrag -= 0.25; }

            muster = betrag - 8;

            // For today's date the day balance field is left empty.
            if (currentDate == DateTime.Now.ToString("dd.MM.yyyy"))
            {
                zÜberTag.Text = "";
            } else
            {
                // The decimal point is replaced by a comma for display.
                zÜberTag.Text = muster.ToString().Replace(".", ",");
            }
            

            // Target is 8 hours, or 0 on a paid absence day; the day balance above always
            // subtracts 8.
            zSoll.Text = isPaid ? "0,0" : "8,0";
            zArbeitszeit.Text = betrag.ToString().Replace(".",",");
            // Project seconds are converted to hours rounded to two places before being passed to
            // Globals.KommataStunden.
            zProjektzeit.Text = Globals.KommataStunden(Math.Round(projectTime/60/60, 2)).ToString().Replace(".", ",");

            dataArbeitszeit.SetData(TableArbeitszeit.ToJtokenList(tblData), true);
            dataProjektzeit.SetData(TableProjektZeit.ToJtokenList(tblData2), true);
        }

        /// <summary>
        /// Opens the export dialog modally with the loaded users and the month text from the date
        /// picker. The users carry the data of the month last loaded.
        /// </summary>
        private void CustomIconButton_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            zeitExport = new ExportZeiterfassung();
            zeitExport.SetUserData(ListeUserData, DatePicker.DateMonth.Text);
            zeitExport.ShowDialog();
            
            zeitExport = null;
        }
    }
}
