/*
 * Keeps a register of incoming and outgoing post in a WPF view, backed by the shared list
 * Globals.ListePost. On first becoming visible it fills the combo boxes, wires the table's events
 * and shows the current year. ReloadList filters the shared list by year and in/out direction on a
 * background thread, collects autocomplete values, and then hands the result to the grid on the UI
 * thread. Selecting a row loads that entry into the edit fields, and the buttons either write
 * those fields back into it or append a new entry. An .xls import appends rows from two sheets,
 * numbered in date order.
 */
using ExcelDataReader;
using static KostenberechnungWPF.Globals;
using KostenberechnungWPF.Controls;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace KostenberechnungWPF.Dashboards
{
    /// <summary>
    /// Interaktionslogik für Postverwaltung.xaml
    /// </summary>
    public partial class Postverwaltung : UserControl
    {
        /// <summary>
        /// Holds the most recently built instance, because every constructor run overwrites it with
        /// this.
        /// </summary>
        public static Postverwaltung post = new Postverwaltung();
        /// <summary>
        /// Guards the one-time setup in the visibility handler; without it, every time the view is
        /// shown the combo items would be added again and the table handlers subscribed again.
        /// </summary>
        private bool Init = false;
        /// <summary>
        /// Grid columns; each pairs a header with a second name, so the two columns headed Datum
        /// are distinguished as Datum and DatumWeiter.
        /// </summary>
        List<ColumnData> KG1Columns = new List<ColumnData>
        {
            new ColumnData("Nr", "Nr", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,false),
            new ColumnData("Datum", "Datum", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,false),
            new ColumnData("Absender", "Absender", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,false),
            new ColumnData("Typ", "Typ", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,false),
            new ColumnData("Inhalt", "Inhalt", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,false),
            new ColumnData("Adressat", "Adressat", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,false),
            new ColumnData("Empfänger", "Empfänger", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,false),
            new ColumnData("Weitergabe an", "Weitergabe", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,false),
            new ColumnData("Datum", "DatumWeiter", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,false),
            new ColumnData("Re-Nr.", "ReNr", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,false),
            new ColumnData("Fälligkeit", "Fälligkeit", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,false),
            new ColumnData("Bemerkung", "Bemerkung", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,false),
            new ColumnData("Ersteller", "Ersteller", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,false),
            new ColumnData("Ein-/Ausgang", "Eingang", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,false),
        };
        public List<string> ErledigtListe = new List<string>
        {
            "Nein", "Ja"
        };
        /// <summary>
        /// Position matches EinAusIndex: 0 is Eingang and 1 is Ausgang, which is why the import
        /// gives 0 to the first sheet and 1 to the second.
        /// </summary>
        public List<string> AusListe = new List<string>
        {
            "Eingang", "Ausgang"
        };
        /// <summary>
        /// Type codes stored by position in TypIndex; the import maps cell text with IndexOf, which
        /// is case-sensitive, so P and p are different types and an unknown code gives -1.
        /// </summary>
        public List<string> TypListe = new List<string>
        {
            "",
            "BR",
            "K",
            "P",
            "p",
            "Z"
        };
        /// <summary>
        /// Display labels for zPostTyp, in the same order as TypListe, so the combo's SelectedIndex
        /// can be stored directly as TypIndex.
        /// </summary>
        public List<string> TypListeÜbe = new List<string>
        {
            "",
            "BR - Brief",
            "K - Karte",
            "P - Paket",
            "p - persönlich",
            "Z - Zeitschrift"
        };
        /// <summary>
        /// Replaced on every reload with the entries that passed the year and direction filter.
        /// </summary>
        public List<PostverwaltungObjekt> PostListeFiltered = new List<PostverwaltungObjekt>();
        /// <summary>
        /// Entry from Globals.ListePost that is currently loaded in the edit fields, or null after
        /// ResetEdit; saving writes straight into this shared object.
        /// </summary>
        private PostverwaltungObjekt lastObjSelected = null;
        public Postverwaltung()
        {
            InitializeComponent();
            post = this;
            IsVisibleChanged += Postverwaltung_IsVisibleChanged;

        }

        /// <summary>
        /// WPF passes the new visibility as a boxed bool, so its text is "True" when the view
        /// appears. Setup runs only on the first appearance. The year must be set and the columns
        /// defined before ReloadList, because it reads the year field and fills the grid.
        /// </summary>
        private void Postverwaltung_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue.ToString() == "True" && !this.Init)
            {
                // Pre-fills the creator field with the name of the logged-in user.
                zPostErsteller.Text = DatabaseHandler.ActualUser.GetName();
                Globals.PostverwaltungObjekt.ReadSettings();
                listView2.onRowEditingEnded += ListView2_onRowEditingEnded;
                listView2.OnSelectedCell += ListView2_OnSelectedCell;

                foreach (string dd in this.TypListeÜbe)
                {
                    zPostTyp.Items.Add(dd);
                }
                zEingang.Items.Add("Eingang");
                zEingang.Items.Add("Ausgang");

                zFilterEinausgang.Items.Add("");
                zFilterEinausgang.Items.Add("Eingang");
                zFilterEinausgang.Items.Add("Ausgang");

                PostListeFiltered = Globals.ListePost;
                this.zFilterJahr.Text = DateTime.Now.Year.ToString();
                listView2.SetupData(null, KG1Columns, false);
                ReloadList();
                Init = true;
            }
        }

        /// <summary>
        /// Grid rows are JObjects, so the entry is found again by comparing the text of its Nr with
        /// each list entry's Nr; Find returns the first match.
        /// </summary>
        private void ListView2_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            var rS = e.GridRow;
            var jObj = rS.Item as JObject;
            var Nr = jObj["Nr"].ToString();
            lastObjSelected = Globals.ListePost.Find(x => x.Nr.ToString() == Nr);
            SetEditView();
        }
        /// <summary>
        /// After an edit inside the grid, the panel is cleared, the list is saved and the view is
        /// refiltered, so the grid shows the stored state.
        /// </summary>
        private void ListView2_onRowEditingEnded(object sender, CustomTable.RowEdited e)
        {
            ResetEdit();
            PostverwaltungObjekt.WriteDownSettings();
            ReloadList();
        }

        /// <summary>
        /// The filter values are read here on the UI thread, because WPF controls may only be
        /// touched on their dispatcher thread and the worker below cannot read them. Index 0 of the
        /// direction filter is the empty entry, which turns into "" and means no direction filter.
        /// </summary>
        public void ReloadList()
        {
            Globals.LoadingScreen();
            int jahr = zFilterJahr.GetInt;
            string aus = zFilterEinausgang.SelectedIndex > 0 ? zFilterEinausgang.SelectedItem.ToString() : "";

            Thread th = new Thread(() =>
            {
                List<PostverwaltungObjekt> filtered = new List<PostverwaltungObjekt>();
                List<string> AbsenderAuto = new List<string>();
                List<string> InhaltAuto = new List<string>();
                List<string> AdressatAuto = new List<string>();
                List<string> EmpfängerAuto = new List<string>();
                List<string> WeitergabeAuto = new List<string>();
                List<string> FälligkeitAuto = new List<string>();
                List<string> BemerkungAuto = new List<string>();
                // An entry whose Datum does not parse with the current culture is always left out.
                // Otherwise the year must match, and when a direction is chosen Eingang must equal
                // it; for example, with the filter set to Ausgang, an entry from the right year
                // with Eingang "Eingang" falls through to false.
                foreach (PostverwaltungObjekt obj in Globals.ListePost.FindAll(obj =>
                {
                    if (!DateTime.TryParse(obj.Datum, out DateTime d))
                    {
                        return false;
                    }
                    if (aus.Length > 0)
                    {
                        if (d.Year == jahr && obj.Eingang == aus)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return d.Year == jahr;
                    }
                    return false;
                }))
                {
                    // The entry is added before the autocomplete steps, so if one of them throws
                    // the entry still appears in the grid and only its suggestions are lost.
                    try
                    {
                        filtered.Add(obj);
                        // Each autocomplete list gathers distinct non-empty values in the order
                        // they are first seen.
                        if (obj.Absender != null && obj.Absender.Length > 0 && !AbsenderAuto.Contains(obj.Absender))
                        {
                            AbsenderAuto.Add(obj.Absender);
                        }
                        if (obj.Inhalt != null && obj.Inhalt.Length > 0 && !InhaltAuto.Contains(obj.Inhalt))
                        {
                            InhaltAuto.Add(obj.Inhalt);
                        }
                        if (obj.Adressat != null && obj.Adressat.Length > 0 && !AdressatAuto.Contains(obj.Adressat))
                        {
                            AdressatAuto.Add(obj.Adressat);
                        }
                        if (obj.Empfänger != null && obj.Empfänger.Length > 0 && !EmpfängerAuto.Contains(obj.Empfänger))
                        {
                            EmpfängerAuto.Add(obj.Empfänger);
                        }
                        if (obj.Weitergabe != null && obj.Weitergabe.Length > 0 && !WeitergabeAuto.Contains(obj.Weitergabe))
                        {
                            WeitergabeAuto.Add(obj.Weitergabe);
                        }
                        if (obj.Fälligkeit != null && obj.Fälligkeit.Length > 0 && !FälligkeitAuto.Contains(obj.Fälligkeit))
                        {
                            FälligkeitAuto.Add(obj.Fälligkeit);
                        }
                        if (obj.Bemerkung != null && obj.Bemerkung.Length > 0 && !BemerkungAuto.Contains(obj.Bemerkung))
                        {
                            BemerkungAuto.Add(obj.Bemerkung);
                        }
                    }catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }

                // Invoke blocks this worker until the UI has received the suggestions and the grid
                // data, so the loading screen is closed only after that.
                this.Dispatcher.Invoke(() =>
                {
                    this.zPostAbender.SetAutocomplete(AbsenderAuto);
                    this.zPostInhalt.SetAutocomplete(InhaltAuto);
                    this.zPostAdressat.SetAutocomplete(AdressatAuto);
                    this.zPostEmpf.SetAutocomplete(EmpfängerAuto);
                    this.zPostWeiter.SetAutocomplete(WeitergabeAuto);
                    this.zPostFällig.SetAutocomplete(FälligkeitAuto);
                    this.zPostBemerkung.SetAutocomplete(BemerkungAuto);

                    // Assigned on the UI thread together with the grid update, so the field and
                    // the grid always show the same filter result.
                    PostListeFiltered = filtered;
                    listView2.SetData(PostverwaltungObjekt.ToJtokenList(filtered), true);
                });
                Globals.LoadingScreen(false);
            });
            th.Start();
        }

        /// <summary>
        /// Copies the selected entry into the edit fields; the type and direction are set by index,
        /// and an index of -1 leaves that combo without a selection.
        /// </summary>
        private void SetEditView()
        {
            this.zPostDatum1.Text = lastObjSelected.Datum;
            this.zPostAbender.Text = lastObjSelected.Absender;
            this.zPostTyp.SelectedIndex = lastObjSelected.TypIndex;
            this.zEingang.SelectedIndex = lastObjSelected.EinAusIndex;
            this.zPostEmpf.Text = lastObjSelected.Empfänger;
            this.zPostAdressat.Text = lastObjSelected.Adressat;
            this.zPostInhalt.Text = lastObjSelected.Inhalt;
            this.zPostWeiter.Text = lastObjSelected.Weitergabe;
            this.zPostDatum2.Text = lastObjSelected.DatumWeiter;
            this.zPostReNr.Text = lastObjSelected.ReNr;
            this.zPostFällig.Text = lastObjSelected.Fälligkeit;
            this.zPostBemerkung.Text = lastObjSelected.Bemerkung;
        }

        /// <summary>
        /// Save button. With nothing selected it returns at once. The fields are written into the
        /// shared object before the emptiness check, so when both Datum and Absender are empty the
        /// in-memory entry has already changed, and only saving and reloading are skipped.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (lastObjSelected == null)
            {
                return;
            }
            lastObjSelected.TypListe = TypListe;
            lastObjSelected.EinAusListe = AusListe;
            lastObjSelected.Datum = this.zPostDatum1.Text;
            lastObjSelected.Absender = this.zPostAbender.Text;
            lastObjSelected.TypIndex = this.zPostTyp.SelectedIndex;
            lastObjSelected.EinAusIndex = this.zEingang.SelectedIndex;
            lastObjSelected.Empfänger = this.zPostEmpf.Text;
            lastObjSelected.Adressat = this.zPostAdressat.Text;
            lastObjSelected.Inhalt = this.zPostInhalt.Text;
            lastObjSelected.Weitergabe = this.zPostWeiter.Text;
            lastObjSelected.DatumWeiter = this.zPostDatum2.Text;
            lastObjSelected.ReNr = this.zPostReNr.Text;
            lastObjSelected.Fälligkeit = this.zPostFällig.Text;
            lastObjSelected.Bemerkung = this.zPostBemerkung.Text;
            lastObjSelected.TypListe = TypListe;
            if (lastObjSelected.Datum == "" && lastObjSelected.Absender == "")
            {
                return;
            }

            PostverwaltungObjekt.WriteDownSettings();
            ResetEdit();
            ReloadList();
        }
        /// <summary>
        /// Clearing lastObjSelected first means a later save click does nothing until a row is
        /// chosen again. The creator field is not touched, so it keeps the user name set at
        /// startup.
        /// </summary>
        private void ResetEdit()
        {
            lastObjSelected = null;
            this.zPostDatum1.Text = "";
            this.zPostAbender.Text = "";
            this.zPostTyp.Text = "";
            this.zPostInhalt.Text = "";
            this.zPostWeiter.Text = "";
            this.zPostDatum2.Text = "";
            this.zPostReNr.Text = "";
            this.zPostFällig.Text = "";
            this.zPostBemerkung.Text = "";
            this.zPostTyp.SelectedIndex = -1;
            this.zPostWeiter.Text = "";
            this.zPostAdressat.Text = "";
            this.zEingang.SelectedIndex = -1;
        }
        /// <summary>
        /// Add button: builds a new entry from the fields, but sets Ersteller from the logged-in
        /// user rather than from the field. It needs Datum or Absender to be non-empty; only then
        /// does it take a new number and append to the shared list.
        /// </summary>
        private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            PostverwaltungObjekt obj = new PostverwaltungObjekt();
            obj.TypListe = TypListe;
            obj.EinAusListe = AusListe;
            obj.Datum = this.zPostDatum1.Text;
            obj.Absender = this.zPostAbender.Text;
            obj.TypIndex = this.zPostTyp.SelectedIndex;
            obj.EinAusIndex = this.zEingang.SelectedIndex;
            obj.Empfänger = this.zPostEmpf.Text;
            obj.Adressat = this.zPostAdressat.Text;
            obj.Inhalt = this.zPostInhalt.Text;
            obj.Weitergabe = this.zPostWeiter.Text;
            obj.DatumWeiter = this.zPostDatum2.Text;
            obj.ReNr = this.zPostReNr.Text;
            obj.Fälligkeit = this.zPostFällig.Text;
            obj.Bemerkung = this.zPostBemerkung.Text;
            obj.Ersteller = DatabaseHandler.ActualUser.GetName();
            obj.TypListe = TypListe;
            if (obj.Datum == "" && obj.Absender == "")
            {
                return;
            }
            obj.Nr = PostverwaltungObjekt.GetNewNumber();
            Globals.ListePost.Add(obj);
            ReloadList();
            PostverwaltungObjekt.WriteDownSettings();
            ResetEdit();
        }
        /// <summary>
        /// The import starts from the dialog's FileOk event rather than from the result of
        /// ShowDialog.
        /// </summary>
        private void CustomButton_MouseDown_2(object sender, MouseButtonEventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = "Excel (*.xls)|*.xls",
                DefaultExt = ".xls"
            };
            openFileDialog.FileOk += Dialog_FileOk;
            openFileDialog.ShowDialog();
        }
        /// <summary>
        /// Paths shorter than five characters are ignored, so a bare ".xls" (four characters) stops
        /// here. The import runs on its own thread with a catch around it, because an exception
        /// escaping a thread would end the process.
        /// </summary>
        private void Dialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            OpenFileDialog dd = (sender as OpenFileDialog);
            Console.WriteLine(dd.FileName);
            string sFile = dd.FileName;
            if (sFile.Length < 5) { return; }
            Thread th = new Thread(() =>
            {
                Globals.LoadingScreen();
                try
                {
                    ImportExcelFile(sFile);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                Globals.LoadingScreen(false);
            });
            th.Start();
        }

        /// <summary>
        /// Reads the whole workbook into a DataSet. Sheet 0 holds incoming post and sheet 1
        /// outgoing, and on both the first three rows are skipped. A row counts only if the text in
        /// column 1 has at least five characters. Any row that throws, for example because the
        /// sheet has fewer columns than the indices used, is logged and skipped.
        /// </summary>
        private void ImportExcelFile(string sFile)
        {
           
            List<PostverwaltungObjekt> PostVerwaltung = new List<PostverwaltungObjekt>();
                                                                                                            // Auslesen der Excel Eingangspost datei
            using (var stream = File.Open(sFile, FileMode.Open, FileAccess.Read))
            {
                using (var reader = ExcelReaderFactory.CreateReader(stream))
                {
                    var result = reader.AsDataSet();
                    for(int i = 3; i <= result.Tables[0].Rows.Count - 1; i++)
                    {
                        var row = result.Tables[0].Rows[i];
                        if(row != null)
                        {
                            try
                            {
                                if (row.ItemArray[1].ToString().Length < 5) continue;
                                PostverwaltungObjekt obj = new PostverwaltungObjekt();
                                obj.TypListe = TypListe;
                                obj.EinAusListe = AusListe;
                                // Cell values that carry a time print as date plus time, so only
                                // the part before the first space is kept; for example "15.03.2024
                                // 00:00:00" becomes "15.03.2024".
                                obj.Datum = row.ItemArray[1].ToString().Split(' ')[0];
                                try {
                                    // DatumVerg is set only when the text parses, and it is the
                                    // key used to sort the imported rows.
                                    DateTime d = DateTime.Parse(obj.Datum);
                                    obj.DatumVerg = d;
                                }catch(Exception e)
                                {
                                    Console.WriteLine(e.Message);
                                    Console.WriteLine("Datum konnte nicht ermittelt werden!");
                                }
                                // Incoming columns: 1 date, 3 sender, 4 type code, 5 to 12 the
                                // remaining text fields, 13 creator; column 2 is not read.
                                obj.Absender = row.ItemArray[3].ToString();
                                obj.TypIndex = TypListe.IndexOf(row.ItemArray[4].ToString());
                                obj.Inhalt = row.ItemArray[5].ToString();                     
                                obj.Adressat = row.ItemArray[6].ToString();
                                obj.Empfänger = row.ItemArray[7].ToString();
                                obj.Weitergabe = row.ItemArray[8].ToString();
                                obj.DatumWeiter = row.ItemArray[9].ToString().Split(' ')[0];
                                obj.ReNr = row.ItemArray[10].ToString();
                                obj.Fälligkeit = row.ItemArray[11].ToString();
                                obj.Bemerkung = row.ItemArray[12].ToString();
                                obj.Ersteller = row.ItemArray[13].ToString();
                                obj.EinAusIndex = 0;
                                PostVerwaltung.Add(obj);
                            }catch(Exception e)
                            {
                                Console.WriteLine(e.Message);
                            }
                        }
                    }
                    for (int i = 3; i <= result.Tables[1].Rows.Count - 1; i++)
                    {
                        var row = result.Tables[1].Rows[i];
                        if (row != null)
                        {
                            try
                            {
                                if (row.ItemArray[1].ToString().Length < 5) continue;
                                PostverwaltungObjekt obj = new PostverwaltungObjekt();
                                obj.TypListe = TypListe;
                                obj.EinAusListe = AusListe;
                                obj.Datum = row.ItemArray[1].ToString().Split(' ')[0];
                                try
                                {
                                    DateTime d = DateTime.Parse(obj.Datum);
                                    obj.DatumVerg = d;
                                }
                                catch (Exception e)
                                {
                                    Console.WriteLine(e.Message);
                                    Console.WriteLine("Datum konnte nicht ermittelt werden!");
                                }                               
                                // Outgoing columns: 1 date, 2 recipient, 3 type code, 4 content, 5
                                // addressee, 6 remark; the other fields stay unset.
                                obj.TypIndex = TypListe.IndexOf(row.ItemArray[3].ToString());
                                obj.Empfänger = row.ItemArray[2].ToString();
                                obj.Inhalt = row.ItemArray[4].ToString();
                                obj.Adressat = row.ItemArray[5].ToString();
                                obj.Bemerkung = row.ItemArray[6].ToString();
                                obj.EinAusIndex = 1;
                                PostVerwaltung.Add(obj);
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e.Message);
                            }
                        }
                    }
                }
            }

            // Rows are sorted by date before numbering, so numbers rise with date across both
            // sheets. OrderBy is stable, so on equal dates incoming rows, which were read first,
            // keep their place ahead of outgoing ones.
            PostVerwaltung = PostVerwaltung.OrderBy(x => x.DatumVerg).ToList();
            foreach (PostverwaltungObjekt obj in PostVerwaltung)
            {
                obj.Nr = PostverwaltungObjekt.GetNewNumber();
                Globals.ListePost.Add(obj);
            }
            // This runs on the import thread, and ReloadList reads UI controls, so it is sent to
            // the main window's dispatcher.
            MainWindow.MainView.Dispatcher.Invoke(() =>
            {
                ReloadList();
            });
        }

        /// <summary>
        /// A change of the year value refilters the grid.
        /// </summary>
        private void CustomNumericSlider_OnFullNumericChanged(object sender, CustomNumericSlider.NewValue e)
        {
            ReloadList();
        }

        /// <summary>
        /// A change of the combo's selection refilters the grid with the new direction.
        /// </summary>
        private void CustomCombobox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ReloadList();
        }
    }
}
