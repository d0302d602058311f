/*
 * Hosts the ticket workspace of the current project. When it becomes visible it loads the lookup
 * lists and the building tree. A type choice or the filter dialog then fills the ticket grid, and
 * selecting a row loads that ticket's details, pictures, locations and kolli links into the
 * editor. The grid's selected row or rows are the shared state most buttons act on: saving writes
 * editor values into those JObjects and the database, a drop uploads images to the selected
 * ticket, and the tree buttons replace its locations. Lookups after a selection or type change run
 * in a BackgroundWorker; uploads, bulk saves, ticket creation and the two PDF reports run on plain
 * threads and return to the UI through Dispatcher.Invoke.
 */
using ExtensionMethods;
using KostenberechnungWPF.Controls;
using static KostenberechnungWPF.PDF.PDFCreatorSite;
using KostenberechnungWPF.Windows;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using zClassPDFExport;
using Control = System.Windows.Controls.Control;
using DataFormats = System.Windows.DataFormats;
using Image = System.Drawing.Image;
using Point = System.Windows.Point;
using Window = System.Windows.Window;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaktionslogik für TicketManagement.xaml
    /// </summary>
    public partial class TicketManagement : UserControl
    {
        /// <summary>
        /// Points at the most recently constructed instance. The constructor assigns it, and
        /// nothing in this class clears it.
        /// </summary>
        public static TicketManagement ticketManagement = null;

        /// <summary>
        /// Set on the first show. Column setup and the subscriptions to the grid, the type filter
        /// and the sort checkboxes then happen only once, however often the control is shown and
        /// hidden.
        /// </summary>
        bool Init = false;

        /// <summary>
        /// Column layout for mangelTable, handed over once by SetupData on the first show. The
        /// second value of each entry is a row key that this class also writes: Kennziffer is
        /// rebuilt as prefix plus number, MglStatus and VerEi are set on save, Bilder after an
        /// upload, Geb, Eta and Rau after a location save, and Begehung after linking.
        /// </summary>
        List<Globals.ColumnData> listecolumns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Bebildert", "Bilder", DataGridContentStyle.DataContent_DataGrid_Left, 90f, true,true),
            new Globals.ColumnData("TicketNr", "Kennziffer", DataGridContentStyle.DataContent_DataGrid_Left, 90f, true,false),
            new Globals.ColumnData("Typ", "Typ", DataGridContentStyle.DataContent_DataGrid_Left, 90f, true,false),
            new Globals.ColumnData("Bezeichnung", "MangelBez", DataGridContentStyle.DataContent_DataGrid_Left, 200f, true,false),
            new Globals.ColumnData("Status", "MglStatus", DataGridContentStyle.DataContent_DataGrid_Left, 120f, true,false),
            new Globals.ColumnData("Kategorie", "Kateg", DataGridContentStyle.DataContent_DataGrid_Left, 80f, true,false),
            new Globals.ColumnData("Vergabe", "VerEi", DataGridContentStyle.DataContent_DataGrid_Left, 140f, true,false),
            new Globals.ColumnData("Gebäude", "Geb", DataGridContentStyle.DataContent_DataGrid_Left, 80f, true,false),
            new Globals.ColumnData("Etage", "Eta", DataGridContentStyle.DataContent_DataGrid_Left, 80f, true,false),
            new Globals.ColumnData("Raum", "Rau", DataGridContentStyle.DataContent_DataGrid_Left, 0f, true,false),
            new Globals.ColumnData("Beschreibung", "MangelBeschr", DataGridContentStyle.DataContent_DataGrid_Left, -1f, true,false),
            new Globals.ColumnData("Begehung", "Begehung", DataGridContentStyle.DataContent_DataGrid_Left, -1f, true,false),
            new Globals.ColumnData("Verortung", "Verortung", DataGridContentStyle.DataContent_DataImage, 90f, true,false),
        };

        /// <summary>
        /// Column layout for the mnglKolli grid. That grid is filled from GetKollisFromMangel when
        /// a ticket is selected or a kolli is linked.
        /// </summary>
        List<Globals.ColumnData> listeColKolli = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("KolliNr", "KolliNr", DataGridContentStyle.DataContent_DataGrid_Left, 500f, true,false),
            new Globals.ColumnData("Barcode", "Barcode", DataGridContentStyle.DataContent_DataGrid_Left, 120f, true,false),
            new Globals.ColumnData("Lagerplatz", "Lagerplatz", DataGridContentStyle.DataContent_DataGrid_Left, 120f, true,false),
        };

        /// <summary>
        /// Project shown last. The lookup lists are loaded on the first show and reloaded whenever
        /// the current project differs from this one.
        /// </summary>
        int AufGw = Globals.auftragSettings.AufGw_ID;

        /// <summary>
        /// Stays false until the lookup lists have been loaded once. Together with the AufGw
        /// comparison it decides whether a show triggers a reload.
        /// </summary>
        bool listsLoaded = false;

        /// <summary>
        /// Only the visibility handler is wired here. Grid columns, event subscriptions and
        /// database lookups wait until the control is actually shown, because they depend on the
        /// project that is current at that moment.
        /// </summary>
        public TicketManagement()
        {
            InitializeComponent();
            ticketManagement = this;
            IsVisibleChanged += TicketManagement_IsVisibleChanged;
        }



        /// <summary>
        /// Runs on both show and hide. The size limits are recalculated every time, but data work
        /// only happens when the new value is true.
        /// </summary>
        private void TicketManagement_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Returns early in the designer, so the screen-size and database calls below do not
            // run there.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            Globals.GetScreenSize();
            // Caps the grid to the screen size minus its own margin and a fixed reserve of 220
            // vertical and 100 horizontal units. Example: a screen height of 1080 and a top margin
            // of 60 let the grid grow to 800.
            mangelTable.MaxHeight = Globals.ScreeenSize.Y - mangelTable.Margin.Top - 220;
            mangelTable.MaxWidth = Globals.ScreeenSize.X - mangelTable.Margin.Left - 100;


            // NewValue is a boxed bool, so its string form is "True" on show. The one-time block
            // sets the columns and subscribes the handlers, so repeated shows add no duplicate
            // subscriptions.
            if (e.NewValue.ToString() == "True" && Init == false)
            {
                Init = true;
                mangelTable.SetupData(null, listecolumns);
                mnglKolli.SetupData(null, listeColKolli);
                mangelTable.OnSelectedCell += MangelTable_OnSelectedCell;
                cbxTicketTyp.SelectionChanged += CbxTicketTyp_SelectionChanged;
                chxSortCodeText.OnCheckedChanged += ChxSortCodeText_OnCheckedChanged;
                chxSortName.OnCheckedChanged += ChxSortName_OnCheckedChanged;
            }

            // Reloads the lookups on the first show and whenever the active project differs from
            // the one shown last. A plain re-show of the same project keeps both the lists and the
            // editor contents.
            if (e.NewValue.ToString() == "True" && (Globals.auftragSettings.AufGw_ID != AufGw || listsLoaded == false))
            {
                // No ticket is selected after a reload. The location button is therefore disabled
                // and the grid emptied before the new project's lists arrive.
                btnVerortung.SetEnabled = false;
                mangelTable.SetData(null, true);
                // Ticket types for the editor's type box. The same query runs again below for the
                // filter box, because that list gets an extra entry that must not appear in the
                // editor list.
                List<JObject> results = DatabaseHandler.GetTicketTypenFromAufgw(Globals.auftragSettings.AufGw_ID.ToString());
                ticketTyp.SetItemsWithBinding(results, "Typ", false);


                List<JObject> resultList = DatabaseHandler.GetTicketTypenFromAufgw(Globals.auftragSettings.AufGw_ID.ToString());
                // Pseudo entry at index 0 of the filter box, with ID_MglTy 0. Selecting it sends
                // type 0 to the worker like any other type.
                JObject obj = new JObject();
                obj.Add("Typ", "Alle Tickets");
                obj.Add("ID_MglTy", 0);
                resultList.Insert(0, obj);

                cbxTicketTyp.SetItemsWithBinding(resultList, "Typ", false);

                // Company list of the project. The person list is filled per company later, either
                // by the company selection handler or by the ticket load.
                List<JObject> firmen = DatabaseHandler.GetFirmenZuProjekt(Globals.auftragSettings.AufGw_ID.ToString(), false).toListJObject();
                ticketErstellFirma.SetItemsWithBinding(firmen, "Name", true);

                List<JObject> gewerk = DatabaseHandler.GetGewerkeNachAufgw(Globals.auftragSettings.AufGw_ID.ToString());
                ticketGewerk.SetItemsWithBinding(gewerk, "Gewerk", true);

                List<JObject> verei = DatabaseHandler.GetVergabeAufgw(Globals.auftragSettings.AufGw_ID.ToString(), true);
                ticketVergabeEinheit.SetItemsWithBinding(verei, "VergabeName", true);

                List<JObject> prios = DatabaseHandler.GetTicketPrio(Globals.auftragSettings.AufGw_ID.ToString());
                ticketPrio.SetItemsWithBinding(prios, "Bez", true);

                // Rebuilds the building tree for the new project, using the current sort choice.
                ReloadGebStruktur();

                listsLoaded = true;

                // The editor is cleared only on a real project switch, so no values from the
                // previous project's ticket remain visible. AufGw is updated last, after the
                // comparison above has used its old value.
                if (Globals.auftragSettings.AufGw_ID != AufGw)
                {
                    ticketGewerk.SelectedIndex = -1;
                    ticketVergabeEinheit.SelectedIndex = -1;
                    ticketPrio.SelectedIndex = -1;
                    ticketNummer.Text = "";
                    ticketBezeichnung.Text = "";
                    ticketbeschreibung.Text = "";
                    ticketErstellt.Text = "";

                    ticketErstell.SelectedIndex = -1;
                    ticketErstellFirma.SelectedIndex = -1;
                    ticketErstell.SelectedIndex = -1;

                    ticketGewerk.SelectedIndex = -1;
                    ticketVergabeEinheit.SelectedIndex = -1;
                    ticketKateg.SelectedIndex = -1;

                    ticketStatus.SelectedIndex = -1;
                    ticketLetzterBearbeitung.Text = "";
                    ticketLetzterBearbeiter.Text = "";

                    ticketGbStr.Text = "";

                    // Removes the picture tiles and their rows. SetupPictures rebuilds both when a
                    // ticket is selected.
                    pictureStack.Children.Clear();
                    pictureStack.RowDefinitions.Clear();

                    AufGw = Globals.auftragSettings.AufGw_ID;
                }
            }
        }



        /// <summary>
        /// Last selection returned by the TicketFilter dialog. It is handed back to the next
        /// dialog, so the user starts from the previous filter.
        /// </summary>
        TicketFilter.FilterClass lastFilter;

        /// <summary>
        /// Turns the flat structure rows of the project into a building &gt; section &gt; floor
        /// &gt; room tree. Each row carries the IDs, codes and names of all four levels. At each
        /// level the node is looked up by ID among the parent's children and created only if
        /// missing, so rows that share a building, section or floor merge into one branch. Example:
        /// two rows with the same building, section and floor but rooms R1 and R2 give one path
        /// down to the floor, with two room children.
        /// </summary>
        private void ReloadGebStruktur()
        {
            // The sort checkbox is passed to the query, so the order of the nodes follows the
            // order of the returned rows.
            List<JObject> gbs = DatabaseHandler.GetGebäudeStruktur(Globals.auftragSettings.AufGw_ID.ToString(), chxSortCodeText.IsChecked);

            List<CustomTreeView.TreePart> listeParts = new List<CustomTreeView.TreePart>();

            foreach (var gb in gbs)
            {
                CustomTreeView.TreePart gbPart = new CustomTreeView.TreePart();
                string gebID = gb["ID_Hbaut"].ToString();
                string gebName = gb["Gebaeude"].ToString();
                string gebCode = gb["GebCode"].ToString();

                string bauabID = gb["ID_HBaAb"].ToString();
                string bauabName = gb["Bauabschnitt"].ToString();
                string bauabCode = gb["BabCode"].ToString();

                string etaID = gb["ID_HEtag"].ToString();
                string etaName = gb["Etage"].ToString();
                string etaCode = gb["EtaCode"].ToString();

                string rauID = gb["ID_HRaum"].ToString();
                string rauName = gb["Raum"].ToString();
                string rauCode = gb["Raumcode"].ToString();

                // Find scans the list linearly, so each row costs one search per level. Node names
                // read "[code] - name", and Referenz holds the parent's ID.
                var existingGebID = listeParts.Find(x => x.ID == gebID);
                if (existingGebID == null)
                {
                    existingGebID = new CustomTreeView.TreePart();
                    existingGebID.ID = gebID;
                    existingGebID.Name = "[" + gebCode + "] - " + gebName;
                    listeParts.Add(existingGebID);
                }

                // An empty section ID stops the descent: such a row only contributes its building,
                // and any floor or room in it is not added. In the same way, an empty floor ID
                // drops the room.
                if (bauabID.Length > 0)
                {
                    var exisingbauAbID = existingGebID.Childs.Find(x => x.ID == bauabID);
                    if (exisingbauAbID == null)
                    {
                        exisingbauAbID = new CustomTreeView.TreePart();
                        exisingbauAbID.ID = bauabID;
                        exisingbauAbID.Name = "[" + bauabCode + "] - " + bauabName;
                        exisingbauAbID.Referenz = existingGebID.ID;
                        existingGebID.Childs.Add(exisingbauAbID);
                    }

                    if (etaID.Length > 0)
                    {
                        var existingetaID = exisingbauAbID.Childs.Find(x => x.ID == etaID);
                        if (existingetaID == null)
                        {
                            existingetaID = new CustomTreeView.TreePart();
                            existingetaID.ID = etaID;
                            existingetaID.Name = "[" + etaCode + "] - " + etaName;
                            existingetaID.Referenz = exisingbauAbID.ID;
                            exisingbauAbID.Childs.Add(existingetaID);
                            exisingbauAbID.Childs.OrderBy(x => x.Name);
                        }

                        if (rauID.Length > 0)
                        {
                            var existingrauID = existingetaID.Childs.Find(x => x.ID == rauID);
                            if (existingrauID == null)
                            {
                                existingrauID = new CustomTreeView.TreePart();
                                existingrauID.ID = rauID;
                                existingrauID.Name = "[" + rauCode + "] - " + rauName;
                                existingrauID.Referenz = existingetaID.ID;
                                existingetaID.Childs.Add(existingrauID);
                                existingetaID.Childs.OrderBy(x => x.Name);
                            }
                        }
                    }
                }
            }

            // The tree control receives the complete new list in place of what it showed before.
            treeViewGeb.SetupTreeView(listeParts);

        }

        /// <summary>
        /// The two sort checkboxes act as a pair: checking one unchecks the other. Only
        /// chxSortCodeText is sent to the query, so name order is what remains when it is
        /// unchecked.
        /// </summary>
        private void ChxSortName_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            chxSortCodeText.IsChecked = !e.IsChecked;
            ReloadGebStruktur();
        }

        /// <summary>
        /// Mirror of the handler above. The tree is rebuilt after each change.
        /// </summary>
        private void ChxSortCodeText_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            chxSortName.IsChecked = !e.IsChecked;
            ReloadGebStruktur();
        }

        /// <summary>
        /// Loads the tickets of the chosen type in the background. An index below zero occurs when
        /// the selection is cleared, and it is ignored.
        /// </summary>
        private void CbxTicketTyp_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxTicketTyp.SelectedIndex < 0)
            {
                return;
            }
            Globals.LoadingScreen(true);
            string aufgw = Globals.auftragSettings.AufGw_ID.ToString();
            // The type ID is taken from the bound JObject. For the "Alle Tickets" entry it is 0.
            int typid = (int)(cbxTicketTyp.SelectedItem as JObject)["ID_MglTy"];

            BackgroundWorker ws = new BackgroundWorker();
            ws.DoWork += Worker_DoWork;
            ws.RunWorkerCompleted += Worker_RunWorkerCompleted;
            // Worker_DoWork reads the argument array by position: project ID first, type ID
            // second.
            ws.RunWorkerAsync(new object[] { aufgw, typid });
        }

        /// <summary>
        /// Runs back on the UI thread. The result array is positional, as built in Worker_DoWork:
        /// slot 0 holds the status list of the type and slot 1 the tickets. The local named images
        /// therefore holds the statuses.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            List<JObject> images = ((object[])e.Result)[0] as List<JObject>;
            List<JObject> mangels = ((object[])e.Result)[1] as List<JObject>;

            mangelTable.SetData(mangels, true);
            ticketStatus.SetItemsWithBinding(images, "MglStatus", false);
            Globals.LoadingScreen(false);
        }

        /// <summary>
        /// Runs on a worker thread and only talks to the database. All control updates are left to
        /// the completed handler.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            string aufgw = ((object[])e.Argument)[0].ToString();

            int type = int.Parse(((object[])e.Argument)[1].ToString());

            List<JObject> resultList = DatabaseHandler.GetTicketFromType(aufgw, type, "");

            // Prepares each row for the grid. Nr is the 1-based position, Kennziffer gets the
            // Kuerzel prefix, and line breaks in the description become spaces so it fits a single
            // cell. Example: Kuerzel "M" and Kennziffer "17" give "M-17".
            foreach (var item in resultList)
            {
                item.Add("Nr", resultList.IndexOf(item) + 1);
                item["Kennziffer"] = item["Kuerzel"] + "-" + item["Kennziffer"];
                item["MangelBeschr"] = item["MangelBeschr"].ToString()
                    .Replace("\n", " ")
                    .Replace("\n\r", " ")
                    .Replace("\r", " ");
            }

            // Status list for the selected type, later bound to ticketStatus by the completed
            // handler.
            List<JObject> resultStats = DatabaseHandler.GetTicketStatus(Globals.auftragSettings.AufGw_ID.ToString(), type.ToString());

            object[] result = new object[2];
            result[0] = resultStats;
            result[1] = resultList;

            e.Result = result;
        }

        /// <summary>
        /// Clears the editor before anything else, so the previous ticket's values are not shown
        /// after a failed load or in multi-selection. In multi-selection the type is kept, because
        /// SaveMultiple requires it and applies it to every selected row. The other fields stay
        /// empty, since SaveMultiple only writes fields that hold a value.
        /// </summary>
        private void MangelTable_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            ticketGewerk.SelectedIndex = -1;
            ticketVergabeEinheit.SelectedIndex = -1;
            ticketPrio.SelectedIndex = -1;
            ticketErstellFirma.SelectedIndex = -1;
            ticketKateg.SelectedIndex = -1;
            ticketErstell.SelectedIndex = -1;
            ticketStatus.SelectedIndex = -1;
            if (mangelTable.IsMultiSelection == false)
            {
                ticketTyp.SelectedIndex = -1;
            }
            ticketbeschreibung.Text = "";
            ticketBezeichnung.Text = "";

            ticketHaus.Text = "";
            ticketEtage.Text = "";
            ticketRaum.Text = "";

            // With nothing selected, the editor stays empty.
            if (mangelTable.GetSelectedRow == null)
            {
                return;
            }
            // Only a single selection loads details. SetupPictures runs synchronously here; the
            // remaining lookups run in MangelWorker_DoWork.
            if (mangelTable.IsMultiSelection == false)
            {
                var selectedRow = mangelTable.GetSelectedRow;
                SetupPictures(selectedRow["ID_Mngel"].ToString());
                Globals.LoadingScreen(true);
                BackgroundWorker ws = new BackgroundWorker();
                ws.DoWork += MangelWorker_DoWork;
                ws.RunWorkerCompleted += MangelWorker_RunWorkerCompleted;
                // The selected row JObject itself is the worker's argument. The worker only reads
                // its ID_Mngel.
                ws.RunWorkerAsync(mangelTable.GetSelectedRow);
            }
        }


        /// <summary>
        /// Fills the editor from the positional result of MangelWorker_DoWork. Slot 0 holds
        /// statuses, 1 categories, 2 description templates, 3 the full ticket record and 4 the
        /// persons of the ticket's company. Slots 5 to 8 hold location IDs for building, section,
        /// floor and room, 9 to 12 the matching names, and 13 the linked kollis. The lists are
        /// bound before the matching selections are set below.
        /// </summary>
        private void MangelWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            object[] result = e.Result as object[];

            JObject selectedRow = mangelTable.GetSelectedRow;
            JObject Mangel = result[3] as JObject;
            var personen = result[4] as List<JObject>;

            List<JObject> resultstatus = result[0] as List<JObject>;
            List<JObject> resultKateg = result[1] as List<JObject>;
            List<JObject> resultBeschreibungVorlage = result[2] as List<JObject>;

            ticketStatus.SetItemsWithBinding(resultstatus, "MglStatus", false);
            ticketKateg.SetItemsWithBinding(resultKateg, "Bez", true);
            ticketBeschVorlage.SetItemsWithBinding(resultBeschreibungVorlage, "Beschreibung", true);

            // The number comes from the grid row, where Kennziffer already carries the prefix. All
            // other fields come from the fresh database record.
            ticketNummer.Text = selectedRow["Kennziffer"].ToString();
            ticketBezeichnung.Text = Mangel["MangelBez"].ToString();
            ticketbeschreibung.Text = Mangel["MangelBeschr"].ToString();
            ticketErstellt.Text = Mangel["Zeitwert"].ToString();
            string firma = Mangel["Firma_ID"].ToString();
            ticketErstellFirma.SetSelectedItem(firma, false);
            string persoID = Mangel["Perso_ID"].ToString();

            // The creator's name is looked up by Perso_ID in the company's person list. If the
            // person is not in that list, the null-conditional yields null and the box keeps no
            // selection.
            string persoName = personen.Find(x => x["ID_Perso"].ToString() == persoID)?["PersoName"].ToString();
            ticketErstell.SetItemsWithBinding(personen, "PersoName", false);
            if (persoName != null)
            {
                ticketErstell.SetSelectedItem(persoName, false);
            }

            ticketGewerk.SetSelectedItem(Mangel["BGwrk_ID"].ToString(), false);
            ticketVergabeEinheit.SetSelectedItem(Mangel["VerEi_ID"].ToString(), false);
            ticketPrio.SetSelectedItem(Mangel["MglPr_ID"].ToString(), false);
            ticketKateg.SetSelectedItem(Mangel["MglKa_ID"].ToString(), false);
            ticketTyp.SetSelectedItem(Mangel["MglTy_ID"].ToString(), false);
            ticketStatus.SetSelectedItem(Mangel["WeSta_ID_Abarbeitung"].ToString(), false);

            ticketLetzterBearbeitung.Text = Mangel["bearbeitet"].ToString();
            // The last editor is shown as Name2 and Vorname1 joined by a space.
            ticketLetzterBearbeiter.Text = Mangel["Name2"].ToString() + " " + Mangel["Vorname1"].ToString();

            ticketGbStr.Text = Mangel["mangel_loc"].ToString();
            // The tree is reloaded before the ticket's locations are marked below.
            treeViewGeb.ReloadTree();

            List<string> Gebaeude = result[5] as List<string>;
            List<string> Abschnitte = result[6] as List<string>;
            List<string> Etagen = result[7] as List<string>;
            List<string> Räume = result[8] as List<string>;
            List<string> Geb = result[9] as List<string>;
            List<string> Eta = result[11] as List<string>;
            List<string> Rau = result[12] as List<string>;

            // Each loop overwrites its text box, so the box ends with the last name in the list.
            // With no entries it keeps the empty text set when the selection changed.
            foreach (string s in Geb)
            {
                ticketHaus.Text = s;
            }

            foreach (string s in Eta)
            {
                ticketEtage.Text = s;
            }
            foreach (string s in Rau)
            {
                ticketRaum.Text = s;
            }


            // Marks every linked location node in the tree, level by level. The IDs come from the
            // worker's deduplicated lists.
            foreach (string s in Gebaeude)
            {
                var t = treeViewGeb.GetTreePartFromID(s);
                treeViewGeb.SetSelected(t);
            }


            foreach (string s in Abschnitte)
            {
                var t = treeViewGeb.GetTreePartFromID(s);
                treeViewGeb.SetSelected(t);
            }
            foreach (string s in Etagen)
            {
                var t = treeViewGeb.GetTreePartFromID(s);
                treeViewGeb.SetSelected(t);
            }
            foreach (string s in Räume)
            {
                var t = treeViewGeb.GetTreePartFromID(s);
                treeViewGeb.SetSelected(t);
            }
            // Kollis linked to the ticket are shown in the second grid. The loading screen closes
            // only after everything is filled.
            List<JObject> kolliData = result[13] as List<JObject>;
            mnglKolli.SetData(kolliData, true);
            Globals.LoadingScreen(false);
        }

        /// <summary>
        /// Collects everything the editor needs for one ticket, on a worker thread. The ticket is
        /// read again by ID rather than taken from the grid row, and its type decides which status,
        /// category and template lists apply.
        /// </summary>
        private void MangelWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] result = new object[14];

            JObject selected = e.Argument as JObject;
            var Mangel = DatabaseHandler.GetMangelFromID(selected["ID_Mngel"].ToString());
            string typ = Mangel["MglTy_ID"].ToString();
            List<JObject> resultstatus = DatabaseHandler.GetTicketStatus(Globals.auftragSettings.AufGw_ID.ToString(), typ);
            result[0] = resultstatus;

            List<JObject> resultKateg = DatabaseHandler.GetTicketKateg(Globals.auftragSettings.AufGw_ID.ToString(), typ);
            result[1] = resultKateg;

            List<JObject> resultBeschreibungVorlage = DatabaseHandler.GetTicketVorlagenBeschreibung(typ, Globals.auftragSettings.AufGw_ID.ToString());
            result[2] = resultBeschreibungVorlage;

            result[3] = Mangel;

            // Persons come from the ticket's own company, which matches the company the completed
            // handler selects.
            List<JObject> personen = DatabaseHandler.GetPersoZuFirma(Mangel["Firma_ID"].ToString(), false, false).toListJObject();
            result[4] = personen;

            List<JObject> lokationen = DatabaseHandler.GetMangelLokationFromID(selected["ID_Mngel"].ToString());

            List<JObject> kollis = DatabaseHandler.GetKollisFromMangel(selected["ID_Mngel"].ToString());

            // hab is one seen-set shared by all four levels, so an ID is recorded once even when
            // several location rows repeat it. Each level has an ID list and a name list filled
            // together, keeping index i of both in step. Example: two rows with the same building
            // but rooms 5 and 6 give one building entry and two room entries. Empty IDs are
            // skipped.
            List<string> hab = new List<string>();
            List<string> hbg = new List<string>();
            List<string> hbab = new List<string>();
            List<string> hetag = new List<string>();
            List<string> hraum = new List<string>();

            List<string> geb = new List<string>();
            List<string> bab = new List<string>();
            List<string> eta = new List<string>();
            List<string> raum = new List<string>();
            foreach (var item in lokationen)
            {
                string hraumid = item["HRaum_ID"].ToString();
                string hetagid = item["HEtag_ID"].ToString();
                string hbaabid = item["HBaAb_ID"].ToString();
                string hbautid = item["Hbaut_ID"].ToString();
                string gebname = item["Geb"].ToString();
                string babname = item["Absc"].ToString();
                string etaname = item["Eta"].ToString();
                string raumname = item["Raum"].ToString();



                if (hbautid.Length > 0 && hab.Contains(hbautid) == false)
                {
                    hab.Add(hbautid);
                    hbg.Add(hbautid);
                    geb.Add(gebname);
                }
                if (hbaabid.Length > 0 && hab.Contains(hbaabid) == false)
                {
                    hab.Add(hbaabid);
                    hbab.Add(hbaabid);
                    bab.Add(babname);
                }
                if (hetagid.Length > 0 && hab.Contains(hetagid) == false)
                {
                    hab.Add(hetagid);
                    hetag.Add(hetagid);
                    eta.Add(etaname);
                }
                if (hraumid.Length > 0 && hab.Contains(hraumid) == false)
                {
                    hab.Add(hraumid);
                    hraum.Add(hraumid);
                    raum.Add(raumname);
                }
            }

            // Slots 5 to 13 are the positions that MangelWorker_RunWorkerCompleted reads, so any
            // change here must be made on both sides.
            result[5] = hbg;
            result[6] = hbab;
            result[7] = hetag;
            result[8] = hraum;
            result[9] = geb;
            result[10] = bab;
            result[11] = eta;
            result[12] = raum;
            result[13] = kollis;

            e.Result = result;
        }

        /// <summary>
        /// Rebuilds the picture grid for one ticket, four tiles per row. A new row definition is
        /// added each time a row fills. So 5 pictures sit at columns 0 to 3 of row 0 and column 0
        /// of row 1, with two row definitions, while exactly 4 pictures leave an empty second row.
        /// </summary>
        private void SetupPictures(string mngl)
        {
            pictureStack.Children.Clear();
            pictureStack.RowDefinitions.Clear();
            RowDefinition rowDef = new RowDefinition();
            pictureStack.RowDefinitions.Add(rowDef);
            List<JObject> dvDoks = DatabaseHandler.GetMangelPictures(mngl);
            // The location button follows the database flag of this ticket, so every rebuild also
            // refreshes its state.
            this.btnVerortung.SetEnabled = DatabaseHandler.GetMangelVerortungBool(mngl);
            int Col = 0;
            int Row = 0;
            foreach (JObject dv in dvDoks)
            {
                CustomPictureControl picctrl = new CustomPictureControl();
                picctrl.DvDok = dv["ID_DvDok"].ToString();
                picctrl.DvCon = dv["ID_DvCon"].ToString();
                picctrl.Title = dv["Bezeichnung"].ToString();
                picctrl.Description = dv["Bemerkung"].ToString();
                picctrl.EinstellDatum = dv["DatumErstell"].ToString();
                // Each tile reports link removal and full-screen requests back to this control.
                picctrl.OnLinkBreak += PicCtrl_OnLinkBreak;
                picctrl.OnFullScreen += PicCtrl_OnFullScreen;
                pictureStack.Children.Add(picctrl);
                Grid.SetColumn(picctrl, Col);
                Grid.SetRow(picctrl, Row);
                Col++;
                if (Col == 4)
                {
                    Row++;
                    RowDefinition newrowDef = new RowDefinition();
                    pictureStack.RowDefinitions.Add(newrowDef);
                    Col = 0;
                }
            }
        }

        /// <summary>
        /// Shows the tile's current image source in a modal window. The loading screen stays on
        /// until the dialog closes.
        /// </summary>
        private void PicCtrl_OnFullScreen(object sender)
        {
            Globals.LoadingScreen(true);
            CustomPictureControl ctrl = (CustomPictureControl)sender;
            FullScreenPicture fs = new FullScreenPicture();
            fs.SetPicture(ctrl.img.Source);
            fs.ShowDialog();
            Globals.LoadingScreen(false);
        }

        /// <summary>
        /// Removes a picture from the selected ticket. Tiles without a DvCon are ignored. When
        /// CanPictureLinkBreak returns false, the user gets the stronger warning that the picture
        /// would be gone for good; otherwise a plain yes/no question is asked. Both paths call
        /// BreakPictureLink and then rebuild the tiles from the database.
        /// </summary>
        private void PicCtrl_OnLinkBreak(object sender)
        {

            CustomPictureControl ctrl = (CustomPictureControl)sender;
            if (ctrl.DvCon.Length < 1)
            {
                return;
            }
            if (mangelTable.GetSelectedRow == null)
            {
                return;
            }

            string mangelID = mangelTable.GetSelectedRow["ID_Mngel"].ToString();
            if (DatabaseHandler.CanPictureLinkBreak(ctrl.DvCon, mangelID) == false)
            {
                MessageBoxTimer msg = new MessageBoxTimer("Löschen", "Wenn sie dieses Bild löschen, kann es nicht mehr aufgefunden werden. Das Bedeutet, das Bild wäre für immer entfernt und kann nicht wiederverwendet werden! Möchten Sie dies wirklich tun?", "Warning", "Löschen", "Abbrechen", 5);
                msg.ShowDialog();
                if (msg.Result == false)
                {
                    return;
                }
                DatabaseHandler.BreakPictureLink(ctrl.DvCon, mangelID);
                SetupPictures(mangelID);
                return;
            }


            if (MessageBox.Show("Möchten Sie den Link des Bildes wirklich von diesem Ticket entfernen?", "Link brechen", System.Windows.MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                DatabaseHandler.BreakPictureLink(ctrl.DvCon, mangelID);
                SetupPictures(mangelID);
            }

        }


        /// <summary>
        /// Applies the editor to every selected row at once, and a type is required. Only fields
        /// with a value overwrite the rows, so an empty box keeps each ticket's own value. All
        /// control values are read here on the UI thread, because WPF controls belong to that
        /// thread and the worker below must not touch them.
        /// </summary>
        private void SaveMultiple()
        {
            if (ticketTyp.SelectedItem == null)
            {
                MessageBox.Show("Ein Tickettyp ist notwendig zur Speicherung des Tickets!", "Fehler Speichern");
                return;
            }

            bool saved = true;

            // The returned row objects are edited directly below and passed to UpdateTicket.
            List<JObject> rows = mangelTable.GetSelecetedRows;

            string bez = ticketBezeichnung.Text;
            string besch = ticketbeschreibung.Text;
            // Each lookup yields null when its box has no selection, and the IsEmptyOrNull checks
            // in the loop then skip that field.
            string gewerk = ticketGewerk.SelectedIndex >= 0 ? (ticketGewerk.SelectedItem as JObject)["ID_BGwrk"].ToString() : null;
            string verei = ticketVergabeEinheit.SelectedIndex >= 0 ? (ticketVergabeEinheit.SelectedItem as JObject)["ID_VerEi"].ToString() : null;
            string perso = ticketErstell.SelectedIndex >= 0 ? (ticketErstell.SelectedItem as JObject)["ID_Perso"].ToString() : null;
            string firma = ticketErstellFirma.SelectedIndex >= 0 ? (ticketErstellFirma.SelectedItem as JObject)["ID_Firma"].ToString() : null;
            string kateg = ticketKateg.SelectedIndex >= 0 ? (ticketKateg.SelectedItem as JObject)["ID_MglKa"].ToString() : null;
            string prio = ticketPrio.SelectedIndex >= 0 ? (ticketPrio.SelectedItem as JObject)["ID_MglPr"].ToString() : null;
            string westa = ticketStatus.SelectedIndex >= 0 ? (ticketStatus.SelectedItem as JObject)["ID_WeSta"].ToString() : null;
            string typ = ticketTyp.SelectedIndex >= 0 ? (ticketTyp.SelectedItem as JObject)["ID_MglTy"].ToString() : null;
            // The display texts are written as well, so the MglStatus, VerEi and Typ columns match
            // the new IDs.
            string westaText = ticketStatus.SelectedIndex >= 0 ? (ticketStatus.SelectedItem as JObject)["MglStatus"].ToString() : null;
            string vereiText = ticketVergabeEinheit.SelectedIndex >= 0 ? (ticketVergabeEinheit.SelectedItem as JObject)["VergabeName"].ToString() : null;
            string typText = ticketTyp.SelectedIndex >= 0 ? (ticketTyp.SelectedItem as JObject)["Typ"].ToString() : null;

            Globals.LoadingScreen(true);
            Thread t = new Thread(() =>
            {
                try
                {
                    foreach (var row in rows)
                    {
                        // Progress shows the 1-based position of the current row out of the total.
                        Globals.LoadingScreen(true, rows.IndexOf(row) + 1, rows.Count);
                        JObject mngl = row;
                        if (bez.IsEmptyOrNull() == false)
                        {
                            mngl["MangelBez"] = bez;
                        }

                        if (besch.IsEmptyOrNull() == false)
                        {
                            mngl["MangelBeschr"] = besch;
                        }
                        if (gewerk.IsEmptyOrNull() == false)
                        {
                            mngl["BGwrk_ID"] = gewerk;
                        }

                        if (verei.IsEmptyOrNull() == false)
                        {
                            mngl["VerEi_ID"] = verei;
                        }

                        if (perso.IsEmptyOrNull() == false)
                        {
                            mngl["Perso_ID"] = perso;
                        }

                        if (firma.IsEmptyOrNull() == false)
                        {
                            mngl["Firma_ID"] = firma;
                        }

                        if (kateg.IsEmptyOrNull() == false)
                        {
                            mngl["MglKa_ID"] = kateg;
                        }

                        if (prio.IsEmptyOrNull() == false)
                        {
                            mngl["MglPr_ID"] = prio;
                        }

                        if (westa.IsEmptyOrNull() == false)
                        {
                            mngl["WeSta_ID_Abarbeitung"] = westa;
                        }

                        if (typ.IsEmptyOrNull() == false)
                        {
                            mngl["MglTy_ID"] = typ;
                        }
                        if (westaText.IsEmptyOrNull() == false)
                        {
                            mngl["MglStatus"] = westaText;
                        }
                        if (vereiText.IsEmptyOrNull() == false)
                        {
                            mngl["VerEi"] = vereiText;
                        }
                        if (typText.IsEmptyOrNull() == false)
                        {
                            mngl["Typ"] = typText;
                        }
                        // A failed update only clears the flag. The loop continues with the
                        // remaining rows, and one message sums up the result.
                        if (DatabaseHandler.UpdateTicket(mngl["ID_Mngel"].ToString(), mngl) == false)
                        {
                            saved = false;
                        }
                    }

                    if (saved)
                    {
                        Globals.SavedScreen();
                    }
                    else
                    {
                        MessageBox.Show("Eins oder mehrere Tickets konnten nicht korrekt gespeichert werden!", "Fehler speichern");
                    }
                }
                catch (Exception ex)
                {
                    Globals.WriteToLog(ex, "SaveMultiple");
                    MessageBox.Show("Fehler beim speichern der multiplen Werte! Log wurde geschrieben", "Fehler speichern!");
                }

                // Reached after success, failure and exception alike, so the loading screen closes
                // on each of these paths.
                Globals.LoadingScreen(false);
            });
            t.Start();
        }
        /// <summary>
        /// Saves the editor. With several rows selected it hands over to SaveMultiple. Otherwise
        /// every field is written, and an empty selection sets the field to null, unlike the
        /// multi-row path. A type must be selected here, because MglTy_ID and Typ are read without
        /// an index check.
        /// </summary>
        private void btnSave_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (mangelTable.IsMultiSelection)
            {
                SaveMultiple();
                return;
            }
            if (mangelTable.GetSelectedRow == null)
            {
                return;
            }
            JObject row = mangelTable.GetSelectedRow;
            // Deep copy taken before the row is edited.
            JObject oldRow = (JObject)row.DeepClone();
            // Text boxes are written as they are, including empty text.
            row["MangelBez"] = ticketBezeichnung.Text;
            row["MangelBeschr"] = ticketbeschreibung.Text;
            row["BGwrk_ID"] = ticketGewerk.SelectedIndex >= 0 ? (ticketGewerk.SelectedItem as JObject)["ID_BGwrk"] : null;
            row["VerEi_ID"] = ticketVergabeEinheit.SelectedIndex >= 0 ? (ticketVergabeEinheit.SelectedItem as JObject)["ID_VerEi"] : null;
            row["Perso_ID"] = ticketErstell.SelectedIndex >= 0 ? (ticketErstell.SelectedItem as JObject)["ID_Perso"] : null;
            row["Firma_ID"] = ticketErstellFirma.SelectedIndex >= 0 ? (ticketErstellFirma.SelectedItem as JObject)["ID_Firma"] : null;
            row["MglKa_ID"] = ticketKateg.SelectedIndex >= 0 ? (ticketKateg.SelectedItem as JObject)["ID_MglKa"] : null;
            row["MglPr_ID"] = ticketPrio.SelectedIndex >= 0 ? (ticketPrio.SelectedItem as JObject)["ID_MglPr"] : null;
            row["WeSta_ID_Abarbeitung"] = ticketStatus.SelectedIndex >= 0 ? (ticketStatus.SelectedItem as JObject)["ID_WeSta"] : null;
            row["MglTy_ID"] = (ticketTyp.SelectedItem as JObject)["ID_MglTy"];
            row["MglStatus"] = ticketStatus.SelectedIndex >= 0 ? (ticketStatus.SelectedItem as JObject)["MglStatus"].ToString() : null;
            row["VerEi"] = ticketVergabeEinheit.SelectedIndex >= 0 ? (ticketVergabeEinheit.SelectedItem as JObject)["VergabeName"].ToString() : null;
            row["Typ"] = (ticketTyp.SelectedItem as JObject)["Typ"];

            // The whole edited row object is sent as the update.
            if (DatabaseHandler.UpdateTicket(row["ID_Mngel"].ToString(), row))
            {
                Globals.SavedScreen();
            }
            else
            {
                row = oldRow;
                MessageBox.Show("Speichern konnte nicht abgeschlossen werden, bitte Log prüfen!", "Fehler speichern");
            }
        }

        /// <summary>
        /// Accepts any drag as a copy; the drop handler decides what it uses.
        /// </summary>
        private void Grid_DragEnter(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.Copy;
        }

        /// <summary>
        /// Attaches dropped image files to the selected ticket. A worker thread first copies .jpg,
        /// .jpeg and .png files into DownloadFiles under the application folder; the extension
        /// check ignores case. It then uploads each copy and finally refreshes the picture tiles on
        /// the UI thread.
        /// </summary>
        private void Grid_Drop(object sender, DragEventArgs e)
        {
            if (mangelTable.GetSelectedRow == null)
            {
                return;
            }

            // The row is captured now, so the upload goes to the ticket that was selected at drop
            // time even if the selection changes meanwhile.
            JObject rw = mangelTable.GetSelectedRow;

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string doc = AppDomain.CurrentDomain.BaseDirectory + "/DownloadFiles";
                string[] paths = (string[])e.Data.GetData(DataFormats.FileDrop);
                Globals.LoadingScreen(true);
                Thread t = new Thread(() =>
                {


                    List<string> filesToUpload = new List<string>();

                    foreach (string path in paths.ToList())
                    {
                        FileInfo fi = new FileInfo(path);
                        if (fi.Extension.ToLower() == ".jpg" || fi.Extension.ToLower() == ".png" || fi.Extension.ToLower() == ".jpeg")
                        {
                            int i = paths.ToList().IndexOf(path) + 1;
                            Globals.LoadingScreen(true, i, paths.ToList().Count(), "Kopiere Daten...");
                            // The overwrite question only appears when a file of that name already
                            // exists in DownloadFiles.
                            if (File.Exists(doc + "/" + fi.Name) == false || MessageBox.Show("Diese Datei existiert bereits, möchten Sie diese ersetzen?", "Kopieren", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                            {
                                try
                                {
                                    // Files larger than 1024000 bytes are copied first and then
                                    // overwritten with what ResizeImage2 returns for the original
                                    // bytes.
                                    File.Copy(path, doc + "/" + fi.Name, true);
                                if (fi.Length > 1024000)
                                {
                                    File.WriteAllBytes(doc + "/" + fi.Name, Globals.ResizeImage2(File.ReadAllBytes(path), 1024));
                                }
                                filesToUpload.Add(doc + "/" + fi.Name);
                                }
                                catch (Exception ex)
                                {
                                    // A locked file ends the copy phase. Files copied before it
                                    // are still uploaded.
                                    MessageBox.Show("Auf die Datei " + fi.Name + " kann derzeit nicht zugegriffen werden, bitte schließen Sie diese vorher und kopieren Sie die Dateien erneut.");
                                    break;
                                }
                            }
                        }
                    }
                    Globals.LoadingScreen(false);


                    List<string> uploaded = new List<string>();

                    Globals.LoadingScreen(true, 0, filesToUpload.Count, "Lade Bilder hoch...");
                    foreach (string path in filesToUpload)
                    {
                        string upload = path.Replace(".MP4", "-skaliert.MP4");
                        JObject fileinfo = new JObject();
                        fileinfo.Add("File", upload);
                        fileinfo.Add("Up", true);
                        FileInfo f = new FileInfo(upload);
                        // Filename is the name without its extension, and Ext is the extension in
                        // upper case without the dot. Example: "Foto.jpg" gives "Foto" and "JPG".
                        string filename = f.Name.Replace("." + f.Extension.Replace(".", ""), "");
                        fileinfo.Add("Filename", filename);
                        string ext = f.Extension.Replace(".", "").ToUpper();
                        fileinfo.Add("Ext", f.Extension.Replace(".", "").ToUpper());
                        string dvtyp = "PD-D-05";
                        if (ext == ".MP4" || ext == ".AVI")
                        {
                            dvtyp = "PK-D-01";
                        }
                        // The MD5 of the copied file goes into the upload info together with the
                        // name and extension.
                        string md5 = Globals.zFktGetMD5(f.FullName);
                        fileinfo.Add("Md5", md5);
                        // The upload is tied to the project and to the captured ticket's ID_Mngel.
                        // Only successful uploads are counted.
                        if (Globals.UploadExternDrohneFile(fileinfo, upload, dvtyp, true, Globals.auftragSettings.AufGw_ID.ToString(), null, "", rw["ID_Mngel"].ToString(), "00", "Ticket Bild Anhang"))
                        {
                            uploaded.Add(path);
                        }
                    }


                    // The Bilder column of the row is set once at least one upload succeeded.
                    if (uploaded.Count > 0)
                    {
                        rw["Bilder"] = true;
                    }

                    // Back on the UI thread. A count message appears only when some uploads did
                    // not succeed, and then the tiles are rebuilt from the database.
                    Dispatcher.Invoke(() =>
                    {
                        if (uploaded.Count != filesToUpload.Count)
                        {
                            MessageBox.Show("Es wurden " + uploaded.Count + " Bilder in den Mangel integriert.", "Bilder Upload");
                        }

                        SetupPictures(rw["ID_Mngel"].ToString());
                        Globals.LoadingScreen(false);
                    });
                });
                t.Start();
            }
        }

        /// <summary>
        /// Writes the title and description of edited picture tiles, identified by DvDok. Only
        /// tiles with HasChanged are sent. Every child is a CustomPictureControl because
        /// SetupPictures adds nothing else, and with no tiles nothing happens.
        /// </summary>
        private void btnSavePictures_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (pictureStack.Children.Count > 0)
            {
                bool saved = true;
                foreach (var item in pictureStack.Children)
                {
                    CustomPictureControl ctrl = (CustomPictureControl)item;
                    if (ctrl.HasChanged)
                    {
                        if (DatabaseHandler.UpdateTicketImageInfo(ctrl.DvDok, ctrl.Description, ctrl.Title) == false)
                        {
                            saved = false;
                        }
                    }
                }

                if (saved)
                {
                    Globals.SavedScreen();
                }
                else
                {
                    MessageBox.Show("Beim schreiben des Updates ist ein Fehler aufgetreten, bitte wenden Sie sich an einen Administrator!", "Fehler Speichern");
                }
            }
        }

        /// <summary>
        /// Starts the detailed report. It needs a loaded grid with at least one visible row, which
        /// also gives CreateBericht a non-empty ID list.
        /// </summary>
        private void CustomButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (mangelTable.itemsSource == null)
            {
                return;
            }
            if (mangelTable.itemsSource.Count < 1 || mangelTable.GetFilteredItems().Count < 1)
            {
                return;
            }
            ExportBericht fs = new ExportBericht();
            fs.ShowDialog();

            if (fs.BerichtAusgabe == false)
            {
                return;
            }

            CreateBericht(mangelTable, fs.VorlageID, fs.BerichtName, fs.BerichtBezeichnung, fs.BerichtZusammenfassung.Trim(), fs.FileName, fs.OrderHausEtRau);
        }



        /// <summary>
        /// Builds the detailed PDF report for the visible rows of tbl. On a worker thread it loads
        /// the template and queries one row per ticket with the location names aggregated. It then
        /// attaches plan images and pictures to each row, fills child templates and writes the PDF
        /// to filename. It needs at least one filtered row, which callers check first.
        /// </summary>
        public void CreateBericht(CustomTable tbl, string vorlage, string bez, string besch, string zsf, string filename, bool order)
        {
            Globals.LoadingScreen(true);

            // Mängel-IDs
            string mangelIDs = "";
            // IDs are quoted, inner quotes are doubled for the IN list, and the trailing comma is
            // removed afterwards. Example: IDs 5 and 7 give "'5','7'".
            tbl.GetFilteredItems().ForEach(x => mangelIDs += "'" + x["ID_Mngel"].ToString().Replace("'", "''") + "',");
            mangelIDs = mangelIDs.Remove(mangelIDs.Length - 1, 1);

            // The surrounding catch only covers the setup on the calling thread. The thread body
            // logs its own errors in its own try.
            try
            {
                // The grid's current sort as SQL text. It is used only when the building-order
                // option is off.
                bool needsOrder = tbl.sortedBy.orderingSqlText.Length > 0;
                string ordering = tbl.sortedBy.orderingSqlText;

                // A fresh global report object carries the title, description and summary. Its
                // JSON form, ser, becomes the data root that later receives ListeObjects.
                Globals.StaticRechnungsObjct = new Globals.RechnungsExcelWriteObject();
                Globals.StaticRechnungsObjct.BerichtName = bez;
                Globals.StaticRechnungsObjct.BerichtBezeichnung = besch;
                Globals.StaticRechnungsObjct.Berichtzusammenfassung = zsf;

                bool sort = order;
                JObject ser = JObject.Parse(JsonConvert.SerializeObject(Globals.StaticRechnungsObjct));
                // Cache from DvDok ID to downloaded file path, so a plan shared by several tickets
                // is checked out only once per report.
                Dictionary<string, string> geladenePläne = new Dictionary<string, string>();

                Thread t = new Thread(() =>
                {
                    try
                    {
                    Globals.LoadingScreen(true, 1, 2, "Lade Vorlage");
                    // The template is round-tripped through JSON to turn the database object into
                    // the export library's PDFVorlageJson type.
                    var vor = JsonConvert.DeserializeObject<zClassPDFExport.zClassPDFExport.PDFVorlageJson>(JsonConvert.SerializeObject(DatabaseHandler.GetPDFCreatorVorlageByID(vorlage)));
                    // Each STUFF(... FOR XML PATH('')) block joins the distinct names of one
                    // location level of the ticket into a single string, and STUFF removes the
                    // leading ", ". Example: rooms "A" and "B" give ", A, B" and then "A, B".
                    // Because these are subqueries, the location levels do not multiply the ticket
                    // rows, unlike the direct joins in the simpler report.
                    string sql = string.Format(@"SELECT distinct tblMngelTypen.Typ as Ticket_Typ,
                    tblmngel.ID_Mngel, tblmngelTypen.Kuerzel +'-' + tblMngel.Kennziffer as Ticket_Nummer, tblWebStatu.Text as Ticket_Status, tblMngel.MangelBez as Ticket_Bezeichnung,(ersteller.Name + ', ' + ersteller.Vorname) as Ticket_Ersteller,
                    tblMngel.Zeitwert as Ticket_Aufnahmedatum,tblBimGwerk.Bezeichnung as Ticket_Gewerk,tblVerEi.VeNr+'-'+ tblVerEi.Bezeichnung as Ticket_Vergabe,


					STUFF((SELECT distinct ', ' + tblHobRaume.Codetext + ' - ' +  tblHobRaume.Bez
           FROM tblMngelGbStr g
		   left join tblHobRaume on ID_HRaum = g.HRaum_ID
           WHERE g.Mngel_ID = tblMngel.ID_Mngel
           FOR XML PATH('')), 1, 2, '') AS Ticket_Raum,

		   STUFF((SELECT distinct ', ' + tblHobRaume.Bez
           FROM tblMngelGbStr g
		   left join tblHobRaume on ID_HRaum = g.HRaum_ID
           WHERE g.Mngel_ID = tblMngel.ID_Mngel
           FOR XML PATH('')), 1, 2, '') AS Ticket_RaumBez,

		     STUFF((SELECT distinct ', ' + tblHobRaume.Codetext
           FROM tblMngelGbStr g
		   left join tblHobRaume on ID_HRaum = g.HRaum_ID
           WHERE g.Mngel_ID = tblMngel.ID_Mngel
           FOR XML PATH('')), 1, 2, '') AS Ticket_RaumCode,


		    STUFF((SELECT distinct ', ' + tblHobBaute.Bez
           FROM tblMngelGbStr g
		   left join tblHobBaute on ID_Hbaut = g.Hbaut_ID
           WHERE g.Mngel_ID = tblMngel.ID_Mngel
           FOR XML PATH('')), 1, 2, '') AS Ticket_Gebäude,

		      STUFF((SELECT distinct ', ' + tblHobEtage.Bez
           FROM tblMngelGbStr g
		   left join tblHobEtage on ID_HEtag = g.HEtag_ID
           WHERE g.Mngel_ID = tblMngel.ID_Mngel
           FOR XML PATH('')), 1, 2, '') AS Ticket_Ebene,

		     STUFF((SELECT distinct ', ' + tblHobBaAbs.Bez
           FROM tblMngelGbStr g
		   left join tblHobBaAbs on ID_HBaAb = g.HBaAb_ID
           WHERE g.Mngel_ID = tblMngel.ID_Mngel
           FOR XML PATH('')), 1, 2, '') AS Ticket_Bauabschnitt,

		      STUFF((SELECT distinct ', ' + tblHobNutzE.Bez
           FROM tblMngelGbStr g
		   left join tblHobNutzE on ID_HNutz = g.HNutz_ID
           WHERE g.Mngel_ID = tblMngel.ID_Mngel
           FOR XML PATH('')), 1, 2, '') AS Ticket_Nutzungseinheit,

		     STUFF((SELECT distinct ', ' + tblHobFlche.Bez
           FROM tblMngelGbStr g
		   left join tblHobFlche on ID_HFlch = g.HFlch_ID
           WHERE g.Mngel_ID = tblMngel.ID_Mngel
           FOR XML PATH('')), 1, 2, '') AS Ticket_Fläche,

					tblMngel.MangelBeschr as Ticket_Beschreibung, Prio.Bez as Ticket_Prio, '' as Ticket_Verantwortlich,tblMngelKateg.Bez as Ticket_Kategorie,
                    tblMngel.Barcode as Barcode, tblBeghg.Titel as Begehung
                    from tblMngel 
                    left join tblMngelKateg on ID_MglKa = tblMngel.MglKa_ID 
                    left join tblMngelTypen on ID_MglTy = tblMngel.MglTy_ID
                    left join tblWebStatu on ID_WeSta = tblMngel.WeSta_ID_Abarbeitung
                    left join tblPerso ersteller on ID_Perso = tblMngel.Perso_ID
                    left join tblBimGwerk on ID_BGwrk = tblMngel.BGwrk_ID
                    left join tblVerEi on ID_VerEi = tblMngel.VerEi_ID                   
                    left join tblMngelPrior Prio on ID_MglPr = tblMngel.MglPr_ID 
                    left join tblBeghgMngel on ID_Mngel = tblBeghgMngel.Mngel_ID
					left join tblBeghg on ID_Beghg = tblBeghgMngel.Beghg_ID
                    WHERE tblMngel.AufGw_ID = '{0}' and ID_Mngel in({1}) ", Globals.auftragSettings.AufGw_ID, mangelIDs);
                    // With the order option, rows are sorted by building, floor and room code.
                    // Otherwise the grid's sort text is appended as it is, and nothing is appended
                    // when the grid is unsorted.
                    if (sort)
                    {
                        sql += "order by Ticket_Gebäude,Ticket_Ebene,Ticket_RaumCode";
                    }
                    else if (needsOrder)
                    {
                        sql += ordering;
                    }

                    // Each ticket row is extended in place with plan images and pictures before it
                    // goes into ListeObjects.
                    List<JObject> data = DatabaseHandler.sqlClass.zFktGetDataFromSQL(sql).toListJObject();
                    foreach (var item in data)
                    {
                        Globals.LoadingScreen(true, data.IndexOf(item) + 1, data.Count + 1, "Hole Daten");
                        string mngl = item["ID_Mngel"].ToString();
                        List<JObject> bilder = DatabaseHandler.GetMangelPictures(mngl);
                        List<JObject> bilderb64 = new List<JObject>();

                        // Looks for overlays of this ticket on PDF plans with DcOvr_ID null. Only
                        // the first match is used below.
                        string planSql = @"select * from tblDvConOverlay 
                            left join tblDvDok on tblDvDok.DvCon_ID = tblDvConOverlay.DvCon_ID
                            left join tblDvCon on ID_DvCon = tblDvDok.DvCon_ID
                            left join tblDcTyp on ID_DcTyp = DcTyp_ID
                            where Mngel_ID = '" + mngl.Replace("'", "''") + "' and DcOvr_ID is null  and tblDcTyp.Typ = 'PDF'";

                        List<JObject> verortung = DatabaseHandler.sqlClass.zFktGetDataFromSQL(planSql).toListJObject();
                        if (verortung.Count > 0)
                        {

                            Globals.LoadingScreen(true, data.IndexOf(item) + 1, data.Count + 1, "Lade Dokument für Verortung");
                            

                            // Checks out the plan only if this report has not loaded it yet.
                            if (geladenePläne.ContainsKey((verortung[0]["ID_DvDok"].ToString())) == false)
                            {
                                string path = Globals.DocumentCheckout(DatabaseHandler.ActualUser.persoid, DatabaseHandler.sqlClass, verortung[0]["ID_DvDok"].ToString(), Globals.MainDir + @"/DownloadFiles/");
                                geladenePläne.Add(verortung[0]["ID_DvDok"].ToString(), path);
                            }
                            Globals.LoadingScreen(true, data.IndexOf(item) + 1, data.Count + 1, "Schreibe Plan-Bild");
                            zClassPDFExport.zClassPDFExport ex = new zClassPDFExport.zClassPDFExport();
                            string file = geladenePläne[verortung[0]["ID_DvDok"].ToString()];
                            // zGetPDFImage returns an array: slot 0 is the rendered page image,
                            // and slot 1 is a Point used as the original size when scaling the
                            // stored coordinates.
                            var imgObj = ex.zGetPDFImage(File.ReadAllBytes(file), 2048, 1);

                            Globals.LoadingScreen(true, data.IndexOf(item) + 1, data.Count + 1, "Skaliere POI auf Plan");

                            Image pdfplan = imgObj[0] as Image;
                            string nr = item["Ticket_Nummer"].ToString();
                            int posx1 = int.Parse(verortung[0]["PosX1"].ToString());
                            int posy1 = int.Parse(verortung[0]["PosY1"].ToString());
                            int posx2 = int.Parse(verortung[0]["PosX2"].ToString());
                            int posy2 = int.Parse(verortung[0]["PosY2"].ToString());

                            Point ORiImgSize = (Point)imgObj[1];

                            // Scale from stored coordinates to the rendered image: the longest
                            // rendered side divided by the longest original side. Example: an
                            // original of 4000 x 3000 rendered at 2000 x 1500 gives 0.5.
                            double useSize = ORiImgSize.X > ORiImgSize.Y ? ORiImgSize.X : ORiImgSize.Y;
                            double ScaleFactor = (pdfplan.Height > pdfplan.Width ? pdfplan.Height : pdfplan.Width) / useSize;

                            // For POI, the icon is placed at the centre of the stored box, shifted
                            // up and left by 60, then scaled. Example: a box from 1000,800 to
                            // 1100,900 has its centre at 1050,850. That gives 990,790, and at
                            // scale 0.5 the icon goes to 495,395.
                            if (verortung[0]["Typ"].ToString() == "POI")
                            {
                                Point POIploc = new Point(posx1 + (posx2 - posx1) / 2, posy1 + (posy2 - posy1) / 2);
                                posx1 = posx1 + (posx2 - posx1) / 2 - 60;
                                posy1 = posy1 + (posy2 - posy1) / 2 - 60;

                                posx1 = (int)(posx1 * ScaleFactor);
                                posy1 = (int)(posy1 * ScaleFactor);

                                POIploc.X = posx1;
                                POIploc.Y = posy1;
                                pdfplan = Globals.DrawIconOnImage(pdfplan, "poi", (int)POIploc.X, (int)POIploc.Y, 120);
                            }
                            // For RE, the rectangle's four coordinates are scaled and drawn onto
                            // the full plan.
                            if (verortung[0]["Typ"].ToString() == "RE")
                            {
                                posx1 = (int)(posx1 * ScaleFactor);
                                posx2 = (int)(posx2 * ScaleFactor);
                                posy1 = (int)(posy1 * ScaleFactor);
                                posy2 = (int)(posy2 * ScaleFactor);

                                pdfplan = Globals.DrawRectOnImage(pdfplan, posx1, posy1, posx2, posy2, 6);
                            }
                            pdfplan.Save("Ori.png");

                            // The marked plan is stored in the row as base64 JPEG. The overlay's
                            // Bemerkung becomes Plan_Title and its Bezeichnung1 becomes
                            // Plan_Bemerkung.
                            string s64 = "";
                            using (MemoryStream m = new MemoryStream())
                            {
                                pdfplan.Save(m, ImageFormat.Jpeg);
                                s64 = Convert.ToBase64String(m.ToArray());
                            }
                            item.Add("PlanDv_Overlay", s64);
                            item.Add("Plan_Title", verortung[0]["Bemerkung"].ToString());
                            item.Add("Plan_Bemerkung", verortung[0]["Bezeichnung1"].ToString());

                            Point crpPoint = new Point();

                            // A plan cut-out is generated only when the ticket has no picture
                            // flagged as Planausschnitt. The page is rendered again, so the
                            // cut-out gets its own marker, drawn smaller than on the full plan.
                            if (bilder.Find(x => x["Planausschnitt"].ToString() == "True") == null)
                            {
                                var imgObj2 = ex.zGetPDFImage(File.ReadAllBytes(file), 2048, 1);

                                Image planausschnitt = imgObj2[0] as Image;
                                ORiImgSize = (Point)imgObj2[1];

                                posx1 = int.Parse(verortung[0]["PosX1"].ToString());
                                posy1 = int.Parse(verortung[0]["PosY1"].ToString());
                                posx2 = int.Parse(verortung[0]["PosX2"].ToString());
                                posy2 = int.Parse(verortung[0]["PosY2"].ToString());

                                useSize = ORiImgSize.X > ORiImgSize.Y ? ORiImgSize.X : ORiImgSize.Y;
                                ScaleFactor = (pdfplan.Height > pdfplan.Width ? pdfplan.Height : pdfplan.Width) / useSize;

                                if (verortung[0]["Typ"].ToString() == "POI")
                                {
                                    Point POIploc = new Point(posx1 + (posx2 - posx1) / 2, posy1 + (posy2 - posy1) / 2);
                                    // crpPoint is the scaled centre of the stored box and becomes
                                    // the centre of the crop. The icon offset here is 60 left and
                                    // 120 up, before scaling.
                                    crpPoint = new Point(POIploc.X * ScaleFactor, POIploc.Y * ScaleFactor);
                                    posx1 = posx1 + (posx2 - posx1) / 2 - 60;
                                    posy1 = posy1 + (posy2 - posy1) / 2 - 120;

                                    posx1 = (int)(posx1 * ScaleFactor);
                                    posy1 = (int)(posy1 * ScaleFactor);

                                    POIploc.X = posx1;
                                    POIploc.Y = posy1;
                                    planausschnitt = Globals.DrawIconOnImage(planausschnitt, "poi", (int)POIploc.X, (int)POIploc.Y, 30);
                                }

                                if (verortung[0]["Typ"].ToString() == "RE")
                                {
                                    // For RE, the crop centre is likewise the scaled centre of the
                                    // rectangle.
                                    crpPoint = new Point(posx1 + (posx2 - posx1) / 2, posy1 + (posy2 - posy1) / 2);

                                    crpPoint.X = crpPoint.X * ScaleFactor;
                                    crpPoint.Y = crpPoint.Y * ScaleFactor;
                                    posx1 = (int)(posx1 * ScaleFactor);
                                    posx2 = (int)(posx2 * ScaleFactor);
                                    posy1 = (int)(posy1 * ScaleFactor);
                                    posy2 = (int)(posy2 * ScaleFactor);

                                    planausschnitt = Globals.DrawRectOnImage(planausschnitt, posx1, posy1, posx2, posy2, 4);
                                }

                                // A 300 x 200 crop centred on crpPoint, where only the left and
                                // top edges are clamped at 0. Example: a centre of 525,425 gives a
                                // crop at 375,325, and a centre of 100,50 gives 0,0.
                                System.Drawing.Rectangle crop = new System.Drawing.Rectangle();
                                if (crpPoint.X - 150 < 0)
                                {
                                    crop.X = 0;
                                }
                                else
                                {
                                    crop.X = (int)crpPoint.X - 150;
                                }
                                if (crpPoint.Y - 100 < 0)
                                {
                                    crop.Y = 0;
                                }
                                else
                                {
                                    crop.Y = (int)crpPoint.Y - 100;
                                }
                                crop.Width = 300;
                                crop.Height = 200;
                                planausschnitt = Globals.CropImage(planausschnitt, crop);
                                planausschnitt.Save("Ori-Cropped.png");

                                s64 = "";
                                using (MemoryStream m = new MemoryStream())
                                {
                                    planausschnitt.Save(m, ImageFormat.Jpeg);
                                    s64 = Convert.ToBase64String(m.ToArray());
                                }
                                // The generated cut-out is added with the same keys as a
                                // downloaded picture, so the template can treat it like one. Its
                                // DvDok stays empty.
                                JObject b = new JObject();
                                b.Add("DvDok", "");
                                b.Add("B64", s64);
                                b.Add("Bezeichnung", "Generierter Planausschnitt");
                                b.Add("Beschreibung", "Generierter Planausschnitt");
                                b.Add("Planausschnitt", "True");
                                b.Add("PersonErstell", "System");
                                b.Add("DatumErstell", "-");
                                b.Add("Vertikal", "True");
                                bilderb64.Add(b);
                            }
                            ex = null;
                        }

                        // Downloads each stored picture as base64. Entries without a DvDok, or
                        // whose download yields no data, are skipped.
                        foreach (JObject img in bilder)
                        {
                            string dvd = img["ID_DvDok"].ToString();
                            if (dvd.Length < 1)
                            {
                                continue;
                            }
                            // The child progress counts the pictures of the current ticket.
                            Globals.LoadingScreen(true, data.IndexOf(item), data.Count, "Hole Daten, downloade Bilder", bilder.IndexOf(img) + 1, bilder.Count + 1);
                            Globals.BilderSerializable b64bild = new Globals.BilderSerializable();
                            Globals.DownloadImageDirect(dvd, DatabaseHandler.ActualUser.persoid.ToString(), b64bild, Globals.auftragSettings.AufGw_ID.ToString());
                            if (b64bild.B64 == null)
                            {
                                continue;
                            }
                            if (b64bild.B64.Length == 0)
                            {
                                Console.WriteLine("Nicht gefunden?");
                                continue;
                            }


                            JObject obj = new JObject();
                            obj.Add("DvDok", dvd);
                            obj.Add("B64", b64bild.B64);
                            obj.Add("Bezeichnung", img["Bezeichnung"]);
                            obj.Add("Beschreibung", img["Bemerkung"]);
                            obj.Add("Planausschnitt", img["Planausschnitt"]);
                            obj.Add("PersonErstell", img["PersonErstell"]);
                            obj.Add("DatumErstell", img["DatumErstell"]);
                            obj.Add("Vertikal", b64bild.isVertical);
                            bilderb64.Add(obj);
                        }
                        // The collected pictures, with any generated cut-out first, go into the
                        // row as Bilder.
                        item.Add("Bilder", JArray.FromObject(bilderb64));
                    }

                    // For each ObjektListe element, the project's template named by its Variable
                    // is loaded. If that template has elements, it becomes the child template and
                    // receives the full ticket list as its data.
                    foreach (var item in vor.ListeElements.Where(x => x.EleType == zClassPDFExport.zClassPDFExport.PDFElementType.ObjektListe))
                    {
                        string var = item.Variable;
                        var child = DatabaseHandler.GetPDFCreatorVorlageByAufGW(Globals.auftragSettings.AufGw_ID.ToString(), var);
                        if (child.ListeElements.Count > 0)
                        {
                            var c = JsonConvert.DeserializeObject<zClassPDFExport.zClassPDFExport.PDFVorlageJson>(JsonConvert.SerializeObject(child));
                            item.childVorlageSerializes = data;
                            item.childVorlage = c;
                        }
                    }

                    // ListeObjects is added only now, after every row has its plan and picture
                    // data.
                    ser.Add("ListeObjects", JArray.FromObject(data));
                    Globals.LoadingScreen(true, 0, 1, "Erstelle PDF");
                    // The inner try covers PDF generation and writing only. The outer one covers
                    // loading data and images, and both log the error, tell the user and close the
                    // loading screen.
                    try
                    {
                        var ex = new zClassPDFExport.zClassPDFExport();
                        ex.zOnProgressChanged += Exp_zOnProgressChanged;
                        var f = ex.zGetPDFStream(new zClassPDFExport.zClassPDFExport.GlobalAuftragSetting(), vor, ser, new Point(), null);
                        File.WriteAllBytes(filename, (byte[])f);
                    }
                    catch (Exception ex)
                    {
                        Globals.WriteToLog(ex, "CreateBericht");
                        MessageBox.Show("Es wurde ein Fehler festgestellt, die Ausgabe konnte nicht abgeschlossen werden. Der Fehler wurde protokolliert!", "Fehler Erstellung PDF");
                    }
                    Globals.LoadingScreen(false);
                    Console.WriteLine("Ende");


                    }
                    catch (Exception ex)
                    {
                        Globals.WriteToLog(ex, "CreateBericht");
                        MessageBox.Show("Es wurde ein Fehler festgestellt, die Ausgabe konnte nicht abgeschlossen werden. Der Fehler wurde protokolliert!", "Fehler Erstellung PDF");
                        Globals.LoadingScreen(false);
                    }
                });
                t.Start();
            }
            catch (Exception ex)
            {
                Globals.WriteToLog(ex, "CreateBericht");
                MessageBox.Show(ex.Message, "Cant handle!");
                Globals.LoadingScreen(false);
            }
        }

        /// <summary>
        /// Forwards the export library's progress, including child progress, to the loading screen.
        /// </summary>
        private void Exp_zOnProgressChanged(object sender, zClassPDFExport.zClassPDFExport.zPdfProgress e)
        {
            Globals.LoadingScreen(true, e.ProgressInt, e.ProgressMaxInt, e.ProgressText, e.ChildProgressInt, e.ChildProgressMaxInt);
        }

        /// <summary>
        /// Creates a copy of the selected ticket. The full record is read on a worker thread and
        /// passed to CreateTicket, with "Duplikat-" before the title and the source ID as the last
        /// argument. The new row is then added and selected on the UI thread.
        /// </summary>
        private void btnDuplicate_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (mangelTable.GetSelectedRow == null)
            {
                return;
            }
            // The row is captured before the thread starts, so the copy is made of the ticket
            // selected at the click.
            JObject selected = mangelTable.GetSelectedRow;
            Globals.LoadingScreen(true);
            Thread t = new Thread(() =>
            {
                var oldMangel = DatabaseHandler.GetMangelFromID(selected["ID_Mngel"].ToString());

                var newMangel = DatabaseHandler.CreateTicket("Duplikat-" + oldMangel["MangelBez"].ToString(),
                                                            oldMangel["MangelBeschr"].ToString(),
                                                            oldMangel.GetInt("Perso_ID"),
                                                            oldMangel.GetInt("BGwrk_ID"),
                                                            oldMangel.GetInt("VerEi_ID"),
                                                            oldMangel.GetInt("MglPr_ID"),
                                                            oldMangel.GetInt("WeSta_ID_Abarbeitung"),
                                                            oldMangel.GetInt("MglKa_ID"),
                                                            oldMangel.GetInt("MglTy_ID"),
                                                            oldMangel["mangel_loc"].ToString(),
                                                            oldMangel["ID_Mngel"].ToString());

                Dispatcher.Invoke(() =>
                {
                    // With a non-empty filtered view the copy is added to that list; otherwise it
                    // goes to itemsSource. It is then selected by its new ID.
                    if (mangelTable.GetFilteredItems().Contains(newMangel) == false && mangelTable.GetFilteredItems().Count > 0)
                    {
                        mangelTable.GetFilteredItems().Add(newMangel);
                    }
                    else
                    {
                        mangelTable.itemsSource.Add(newMangel);
                    }
                    mangelTable.SetSelectedByPropertyName("ID_Mngel", newMangel["ID_Mngel"].ToString());
                    Globals.LoadingScreen(false);
                });
            });
            t.Start();
        }

        /// <summary>
        /// Refills the person list for the chosen company. The ticket's person stays selected when
        /// it belongs to that company. Perso_ID is read from the grid row, not from the editor.
        /// </summary>
        private void ticketErstellFirma_OnSelectionChanged(object sender, CustomCombobox.Selection e)
        {
            if (ticketErstellFirma.SelectedIndex < 0)
            {
                return;
            }
            if (mangelTable.GetSelectedRow == null)
            {
                return;
            }
            JObject mangel = mangelTable.GetSelectedRow;

            string firma = (ticketErstellFirma.SelectedItem as JObject)["ID_Firma"].ToString();
            string persoID = mangel["Perso_ID"].ToString();
            var personen = DatabaseHandler.GetPersoZuFirma(firma, false, false).toListJObject();
            var persoResult = personen.Find(x => x["ID_Perso"].ToString() == persoID);
            ticketErstell.SetItemsWithBinding(personen, "PersoName", false);
            if (persoResult != null)
            {
                string personName = persoResult["PersoName"].ToString();
                ticketErstell.SetSelectedItem(personName, false);
            }
        }

        /// <summary>
        /// Opens the filter dialog with the previous filter restored, then loads the matching
        /// tickets on a worker thread. Whatever the dialog returns is stored. A null result
        /// therefore means the next dialog opens without a restored filter, and this call ends
        /// without touching the grid.
        /// </summary>
        private void CustomButton_MouseUp_1(object sender, MouseButtonEventArgs e)
        {
            Globals.LoadingScreen(true);
            TicketFilter geb = new TicketFilter();
            if (lastFilter != null)
            {
                geb.SelectedFilter = lastFilter;
                geb.SetupLastFilter();
            }
            geb.ShowDialog();

            lastFilter = geb.SelectedFilter;

            Globals.LoadingScreen(false);
            if (geb.SelectedFilter == null)
            {
                return;
            }

            Globals.LoadingScreen(true);
            Thread t = new Thread(() =>
            {

                string aufgw = Globals.auftragSettings.AufGw_ID.ToString();
                // Every filter part of the dialog's selection is passed to the query together with
                // the project ID.
                List<JObject> tickets = DatabaseHandler.GetTicketFromFilter(aufgw, geb.SelectedFilter.Geb,
                                                                                        geb.SelectedFilter.Absch,
                                                                                        geb.SelectedFilter.Ebene,
                                                                                        geb.SelectedFilter.Fläche,
                                                                                        geb.SelectedFilter.Nutz,
                                                                                        geb.SelectedFilter.Raum,
                                                                                        geb.SelectedFilter.Typ,
                                                                                        geb.SelectedFilter.Kategorie,
                                                                                        geb.SelectedFilter.Status,
                                                                                        geb.SelectedFilter.Prio,
                                                                                        geb.SelectedFilter.Vergabe,
                                                                                        geb.SelectedFilter.Gewerk);

                // Same row preparation as in Worker_DoWork: a 1-based Nr, the prefixed Kennziffer
                // and a single-line description.
                foreach (var item in tickets)
                {
                    item.Add("Nr", tickets.IndexOf(item) + 1);
                    item["Kennziffer"] = item["Kuerzel"] + "-" + item["Kennziffer"];
                    item["MangelBeschr"] = item["MangelBeschr"].ToString()
                        .Replace("\n", " ")
                        .Replace("\n\r", " ")
                        .Replace("\r", " ");
                }

                Dispatcher.Invoke(() =>
                {
                    mangelTable.SetData(tickets, true);
                    Globals.LoadingScreen(false);
                });
            });
            t.Start();
        }

        /// <summary>
        /// Replaces the locations of every selected ticket with the nodes checked in the tree. For
        /// each ticket the existing locations are reset first, and then each checked node becomes
        /// one location record.
        /// </summary>
        private void SaveMultiGebStruct()
        {
            List<CustomTreeView.TreePart> selectedgeb = treeViewGeb.multiSelected;
            bool saved = true;
            foreach (var row in mangelTable.GetSelecetedRows)
            {
                string mngl = row["ID_Mngel"].ToString();
                DatabaseHandler.ResetMangelLokation(mngl);
                foreach (var part in selectedgeb)
                {
                    string geb = "";
                    string bau = "";
                    string eta = "";
                    string raum = "";
                    string nutz = "";
                    string flae = "";
                    // The first three characters of the ID decide which of the six slots it fills.
                    if (part.ID.StartsWith("111"))
                    {
                        geb = part.ID;
                    }
                    if (part.ID.StartsWith("112"))
                    {
                        bau = part.ID;
                    }
                    if (part.ID.StartsWith("113"))
                    {
                        eta = part.ID;
                    }
                    if (part.ID.StartsWith("123"))
                    {
                        raum = part.ID;
                    }
                    if (part.ID.StartsWith("114"))
                    {
                        nutz = part.ID;
                    }
                    if (part.ID.StartsWith("117"))
                    {
                        flae = part.ID;
                    }

                    // Walks up through all ancestors and fills their slots too, so a checked room
                    // is stored together with its floor, section and building. Example: a room
                    // node below a floor, section and building gives one record with four IDs,
                    // with the usage unit and area slots left empty.
                    var elem = part;
                    while (elem != null)
                    {
                        elem = elem.GetParent(treeViewGeb.ListTreeParts);
                        if (elem != null)
                        {
                            if (elem.ID.StartsWith("111"))
                            {
                                geb = elem.ID;
                            }
                            if (elem.ID.StartsWith("112"))
                            {
                                bau = elem.ID;
                            }
                            if (elem.ID.StartsWith("113"))
                            {
                                eta = elem.ID;
                            }
                            if (elem.ID.StartsWith("123"))
                            {
                                raum = elem.ID;
                            }
                            if (elem.ID.StartsWith("114"))
                            {
                                nutz = elem.ID;
                            }
                            if (elem.ID.StartsWith("117"))
                            {
                                flae = elem.ID;
                            }
                        }
                    }

                    // After each record, the grid columns Geb, Eta and Rau are refreshed from the
                    // first location row the database returns.
                    DatabaseHandler.SetMangelLokation(mngl, geb, bau, eta, raum, nutz, flae);
                    if (saved)
                    {
                        var Mangel = DatabaseHandler.GetMangelLokationFromID(mngl);
                        if (Mangel.Count > 0)
                        {
                            var ers = Mangel[0];
                            row["Geb"] = ers["GebName"];
                            row["Eta"] = ers["EtaName"];
                            row["Rau"] = ers["Raum"];
                        }
                    }
                }
            }
            if (saved)
            {
                Globals.SavedScreen();
            }
            else
            {
                MessageBox.Show("Es gab beim Speichern der Location eines Tickets einen Fehler, bitte prüfen Sie die Eingaben.", "Speichern");
            }
        }
        /// <summary>
        /// Saves the checked tree nodes as the locations of the selected ticket, or of all selected
        /// tickets through SaveMultiGebStruct. At least one node must be checked.
        /// </summary>
        private void CustomButton_MouseUp_2(object sender, MouseButtonEventArgs e)
        {
            List<CustomTreeView.TreePart> selectedgeb = treeViewGeb.multiSelected;
            if (selectedgeb.Count < 1)
            {
                return;
            }
            if (mangelTable.IsMultiSelection)
            {
                SaveMultiGebStruct();
                return;
            }

            JObject rw = mangelTable.GetSelectedRow;
            if (rw == null)
            {
                return;
            }

            string mngl = rw["ID_Mngel"].ToString();
            bool saved = true;

            // Existing locations are removed first, so the checked nodes replace them instead of
            // adding to them.
            DatabaseHandler.ResetMangelLokation(mngl);

            foreach (var part in selectedgeb)
            {
                string geb = "";
                string bau = "";
                string eta = "";
                string raum = "";
                string nutz = "";
                string flae = "";
                // Same prefix classification and ancestor walk as in SaveMultiGebStruct.
                if (part.ID.StartsWith("111"))
                {
                    geb = part.ID;
                }
                if (part.ID.StartsWith("112"))
                {
                    bau = part.ID;
                }
                if (part.ID.StartsWith("113"))
                {
                    eta = part.ID;
                }
                if (part.ID.StartsWith("123"))
                {
                    raum = part.ID;
                }
                if (part.ID.StartsWith("114"))
                {
                    nutz = part.ID;
                }
                if (part.ID.StartsWith("117"))
                {
                    flae = part.ID;
                }

                var elem = part;
                while (elem != null)
                {
                    elem = elem.GetParent(treeViewGeb.ListTreeParts);
                    if (elem != null)
                    {
                        if (elem.ID.StartsWith("111"))
                        {
                            geb = elem.ID;
                        }
                        if (elem.ID.StartsWith("112"))
                        {
                            bau = elem.ID;
                        }
                        if (elem.ID.StartsWith("113"))
                        {
                            eta = elem.ID;
                        }
                        if (elem.ID.StartsWith("123"))
                        {
                            raum = elem.ID;
                        }
                        if (elem.ID.StartsWith("114"))
                        {
                            nutz = elem.ID;
                        }
                        if (elem.ID.StartsWith("117"))
                        {
                            flae = elem.ID;
                        }
                    }
                }

                DatabaseHandler.SetMangelLokation(mngl, geb, bau, eta, raum, nutz, flae);

            }
            // The grid's location columns show the first location row read back from the database.
            if (saved)
            {
                Globals.SavedScreen();
                var Mangel = DatabaseHandler.GetMangelLokationFromID(mngl);
                if (Mangel.Count > 0)
                {
                    var ers = Mangel[0];
                    rw["Geb"] = ers["GebName"];
                    rw["Eta"] = ers["EtaName"];
                    rw["Rau"] = ers["Raum"];
                }
            }
            else
            {
                MessageBox.Show("Es gab beim Speichern der Location des Tickets einen Fehler, bitte prüfen Sie die Eingaben.", "Speichern");
            }

        }

        /// <summary>
        /// A new type brings its own statuses and categories. The first status is preselected when
        /// the type has any.
        /// </summary>
        private void ticketTyp_OnSelectionChanged(object sender, CustomCombobox.Selection e)
        {
            if (ticketTyp.SelectedIndex < 0)
            {
                return;
            }
            string typid = (ticketTyp.SelectedItem as JObject)["ID_MglTy"].ToString();

            List<JObject> resultstatus = DatabaseHandler.GetTicketStatus(Globals.auftragSettings.AufGw_ID.ToString(), typid);
            ticketStatus.SetItemsWithBinding(resultstatus, "MglStatus", false);
            if (resultstatus.Count > 0)
            {
                ticketStatus.SelectedIndex = 0;
            }

            List<JObject> resultKateg = DatabaseHandler.GetTicketKateg(Globals.auftragSettings.AufGw_ID.ToString(), typid);
            ticketKateg.SetItemsWithBinding(resultKateg, "Bez", false);
        }

        /// <summary>
        /// Appends the chosen template text and a line break to the description. The box is then
        /// cleared so the same template can be chosen again, and the index check at the top returns
        /// for that cleared state.
        /// </summary>
        private void ticketBeschVorlage_OnSelectionChanged(object sender, CustomCombobox.Selection e)
        {
            if (ticketBeschVorlage.SelectedIndex < 0)
            {
                return;
            }
            string besch = (ticketBeschVorlage.SelectedItem as JObject)["Beschreibung"].ToString();
            ticketbeschreibung.Text += besch + Environment.NewLine;
            ticketBeschVorlage.SelectedIndex = -1;
        }

        /// <summary>
        /// Creates a blank ticket named "Neues Ticket" on a worker thread and adds it to the grid
        /// on the UI thread. A null result means creation failed; the message is then shown from
        /// the worker thread.
        /// </summary>
        private void CustomButton_MouseUp_3(object sender, MouseButtonEventArgs e)
        {
            Globals.LoadingScreen(true);

            Thread t = new Thread(() =>
            {
                var newMngl = DatabaseHandler.CreateTicket("Neues Ticket",
                                                            Globals.auftragSettings.AufGw_ID.ToString());

                if (newMngl == null)
                {
                    Globals.LoadingScreen(false);
                    MessageBox.Show("Es konnte kein Ticket erstellt werden. Ein Log wurde erstellt und verschickt!", "Fehler");
                    return;
                }
                Dispatcher.Invoke(() =>
                {
                    // An empty grid gets an empty list first, so itemsSource exists before the
                    // ticket is added.
                    if (mangelTable.itemsSource == null)
                    {
                        List<JObject> list = new List<JObject>();
                        mangelTable.SetData(list, true);
                    }


                    // The new ticket goes into the filtered list when that list has rows, and into
                    // itemsSource when it is not in the filtered list. It is then selected by its
                    // ID.
                    if (mangelTable.GetFilteredItems().Contains(newMngl) == false && mangelTable.GetFilteredItems().Count > 0)
                    {
                        mangelTable.GetFilteredItems().Add(newMngl);
                    }
                    if (mangelTable.GetFilteredItems().Contains(newMngl) == false)
                    {
                        mangelTable.itemsSource.Add(newMngl);
                    }
                    mangelTable.SetSelectedByPropertyName("ID_Mngel", newMngl["ID_Mngel"].ToString());
                    Globals.LoadingScreen(false);
                });
            });
            t.Start();

        }

        /// <summary>
        /// Simpler report without pictures or plans. Locations are joined directly, so a ticket
        /// with several location rows appears once per row, sorted by building number, floor number
        /// and room code. The template is loaded on the UI thread; the query and the PDF run on a
        /// worker thread.
        /// </summary>
        private void CustomButton_MouseUp_4(object sender, MouseButtonEventArgs e)
        {
            if (mangelTable.itemsSource == null)
            {
                return;
            }
            if (mangelTable.itemsSource.Count < 1 || mangelTable.GetFilteredItems().Count < 1)
            {
                return;
            }
            ExportBericht fs = new ExportBericht();
            fs.ShowDialog();

            if (fs.BerichtAusgabe == false)
            {
                return;
            }


            // Same quoted and escaped ID list as in CreateBericht. The guards above make sure it
            // is not empty.
            string mangelIDs = "";
            mangelTable.GetFilteredItems().ForEach(x => mangelIDs += "'" + x["ID_Mngel"].ToString().Replace("'", "''") + "',");
            mangelIDs = mangelIDs.Remove(mangelIDs.Length - 1, 1);
            string filename = fs.FileName;
            try
            {
                Globals.StaticRechnungsObjct = new Globals.RechnungsExcelWriteObject();
                JObject ser = JObject.Parse(JsonConvert.SerializeObject(Globals.StaticRechnungsObjct));
                string json = JsonConvert.SerializeObject(DatabaseHandler.GetPDFCreatorVorlageByID(fs.VorlageID));
                var vor = JsonConvert.DeserializeObject<zClassPDFExport.zClassPDFExport.PDFVorlageJson>(json);

                Thread t = new Thread(() =>
                {
                    Globals.LoadingScreen(true, 1, 2, "Lade Vorlage");
                    string sql = string.Format(@"SELECT tblMngelTypen.Typ as Ticket_Typ,
                    tblmngel.ID_Mngel, tblmngelTypen.Kuerzel +'-' + tblMngel.Kennziffer as Ticket_Nummer, tblWebStatu.Text as Ticket_Status, tblMngel.MangelBez as Ticket_Bezeichnung,(ersteller.Name + ', ' + ersteller.Vorname) as Ticket_Ersteller,
                    tblMngel.Zeitwert as Ticket_Aufnahmedatum,tblBimGwerk.Bezeichnung as Ticket_Gewerk,tblVerEi.VeNr+'-'+ tblVerEi.Bezeichnung as Ticket_Vergabe,
                    Geb.Bez as Ticket_Gebäude, Eta.Bez as Ticket_Ebene, Rau.Codetext + '-' + Rau.Bez as Ticket_Raum  , Rau.Bez as Ticket_RaumBez  , Bau.Bez as Ticket_Bauabschnitt, Rau.Codetext as Ticket_RaumCode ,
                    Nut.Bez as Ticket_Nutzungseinheit,  Fla.Bez as Ticket_Fläche, tblMngel.MangelBeschr as Ticket_Beschreibung, Prio.Bez as Ticket_Prio, '' as Ticket_Verantwortlich,tblMngelKateg.Bez as Ticket_Kategorie ,
                    tblMngel.Barcode as Barcode
                    from tblMngel 
                    left join tblMngelKateg on ID_MglKa = tblMngel.MglKa_ID 
                    left join tblMngelTypen on ID_MglTy = tblMngel.MglTy_ID
                    left join tblWebStatu on ID_WeSta = tblMngel.WeSta_ID_Abarbeitung
                    left join tblPerso ersteller on ID_Perso = tblMngel.Perso_ID
                    left join tblBimGwerk on ID_BGwrk = tblMngel.BGwrk_ID
                    left join tblVerEi on ID_VerEi = tblMngel.VerEi_ID
                    left join tblMngelGbStr GebStr on ID_Mngel = GebStr.Mngel_ID
                    left join tblHobBaute Geb on ID_Hbaut = GebStr.Hbaut_ID
                    left join tblHobBaAbs Bau on ID_HBaAb = GebStr.HBaAb_ID
                    left join tblHobEtage Eta on ID_HEtag = GebStr.HEtag_ID
                    left join tblHobRaume Rau on ID_HRaum = GebStr.HRaum_ID
                    left join tblHobNutzE Nut on ID_HNutz = GebStr.HNutz_ID
                    left join tblHobFlche Fla on ID_HFlch = GebStr.HFlch_ID
                    left join tblMngelPrior Prio on ID_MglPr = tblMngel.MglPr_ID 
                    WHERE tblMngel.AufGw_ID = '{0}' and ID_Mngel in({1})
                    order by geb.Nr, eta.Nr, rau.CodeText", Globals.auftragSettings.AufGw_ID, mangelIDs);

                    List<JObject> data = DatabaseHandler.sqlClass.zFktGetDataFromSQL(sql).toListJObject();
                    ser.Add("ListeObjects", JArray.FromObject(data));
                    Globals.LoadingScreen(true, 0, 1, "Erstelle PDF");
                    try
                    {
                        var ex = new zClassPDFExport.zClassPDFExport();
                        ex.zOnProgressChanged += Exp_zOnProgressChanged;
                        var f = ex.zGetPDFStream(new zClassPDFExport.zClassPDFExport.GlobalAuftragSetting(), vor, ser, new Point(), null);
                        File.WriteAllBytes(filename, (byte[])f);
                        // The status text is set after the file is written, and the loading screen
                        // closes right after.
                        Globals.LoadingScreen(true, 0, 1, "Pdf wird nun ins System geladen...");
                    }
                    catch (Exception ex)
                    {
                        Globals.WriteToLog(ex, "CustomButton_MouseUp_4");
                        MessageBox.Show("Es wurde ein Fehler festgestellt, die Ausgabe konnte nicht abgeschlossen werden. Der Fehler wurde protokolliert!", "Fehler Erstellung PDF");
                    }
                    Globals.LoadingScreen(false);
                    Console.WriteLine("Ende");

                });
                t.Start();
            }
            catch (Exception ex)
            {

                Globals.LoadingScreen(false);
                Globals.WriteToLog(ex, "CustomButton_MouseUp_4");
            }
        }

        /// <summary>
        /// Links a kolli chosen in the overview dialog to the selected ticket and reloads the kolli
        /// grid from the database. If the dialog returns no ID, nothing is linked.
        /// </summary>
        private void tbnMnglKolliAdd_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var mngl = mangelTable.GetSelectedRow;
            if (mngl == null)
            {
                return;
            }

            Kolli_Übersicht k = new Kolli_Übersicht();
            k.ShowDialog();

            if (k.SelectedKolliID == null || k.SelectedKolliID.IsEmptyOrNull())
            {
                return;
            }

            if (DatabaseHandler.LinkKolliMangel(k.SelectedKolliID, mngl["ID_Mngel"].ToString()))
            {
                List<JObject> kollis = DatabaseHandler.GetKollisFromMangel(mngl["ID_Mngel"].ToString());
                mnglKolli.SetData(kollis, true);
            }
            else
            {
                MessageBox.Show("Etwas lief schief! Bitte versuchen Sie es erneut!", "Fehler");
            }
        }

        /// <summary>
        /// Shows the selected ticket's location on its plan, using the first overlay with DcOvr_ID
        /// null. That overlay's DvCon provides the file info shown as plan name and title.
        /// Download, rendering and drawing run on a worker thread, and the window opens on the main
        /// window's dispatcher.
        /// </summary>
        private void CustomButton_MouseUp_5(object sender, MouseButtonEventArgs e)
        {
            var mngl = mangelTable.GetSelectedRow;
            if (mngl == null)
            {
                return;
            }

            string sql = string.Format(@"select * from tblDvConOverlay 
                            left join tblDvDok on tblDvDok.DvCon_ID = tblDvConOverlay.DvCon_ID
                            left join tblDvCon on ID_DvCon = tblDvDok.DvCon_ID
                            where Mngel_ID = '{0}' and DcOvr_ID is null ", mngl["ID_Mngel"].ToString().Replace("'", "''"));

            List<JObject> plan = DatabaseHandler.sqlClass.zFktGetDataFromSQL(sql).toListJObject();
            if (plan.Count < 1)
            {
                return;
            }
            string dvcon = plan[0]["DvCon_ID"].ToString();

            List<JObject> dvObj = DatabaseHandler.GetFileInfoFromCon(dvcon);

            if (dvObj.Count < 1)
            {
                return;
            }
            JObject DvObject = dvObj[0];

            Globals.LoadingScreen(true);
            Thread t = new Thread(() =>
            {
                try
                { 
                    Globals.LoadingScreen(true, 0, 1, "Lade Plan herunter...");
                    string path = Globals.DownloadPDFPlan(dvcon);
                    // An empty path means the download gave nothing. The loading screen then
                    // closes and nothing is shown.
                    if (path == "")
                    {
                        Globals.LoadingScreen(false);
                        return;
                    }

                    Globals.LoadingScreen(true, 0, 1, "Plan geladen, erstelle Bild aus Plan...");
                    var returnObject = new zClassPDFExport.zClassPDFExport().zGetPDFImage(File.ReadAllBytes(path), 2048, 1);


                    Image img = returnObject[0] as Image;

                    Globals.LoadingScreen(true, 0, 1, "Bild erstellt, zeichen Overlay...");

                    int px = int.Parse(plan[0]["PosX1"].ToString());
                    int py = int.Parse(plan[0]["PosY1"].ToString());
                    int px2 = int.Parse(plan[0]["PosX2"].ToString());
                    int py2 = int.Parse(plan[0]["PosY2"].ToString());

                    Point ORiImgSize = (Point)returnObject[1];

                    // The overlay type, the stored coordinates and the original page size are
                    // handed to DrawOverlayOnPlanImg, which returns the marked image.
                    img = Globals.DrawOverlayOnPlanImg(img, plan[0]["Typ"].ToString(), new Rect(px, py, px2, py2), ORiImgSize);

                    MainWindow.MainView.Dispatcher.Invoke(() =>
                    {
                        BitmapImage image = ConvertToBitmapImage(img);
                        Verortung_Anzeige anzeige = new Verortung_Anzeige();
                        anzeige.verortungImg.Source = image;
                        anzeige.PlanName.Text = DvObject["Bemerkung"].ToString();
                        anzeige.PlanBez.Text = DvObject["Bezeichnung"].ToString();
                        anzeige.ShowDialog();
                        Globals.LoadingScreen(false);
                    });

                }
                catch (Exception ex)
                {
                    Globals.WriteToLog(ex, "CustomButton_MouseUp_5");
                    Globals.LoadingScreen(false);
                }
            });
            t.Start();
        }


        /// <summary>
        /// Converts a System.Drawing image to a WPF BitmapImage by way of PNG in memory.
        /// CacheOption OnLoad makes EndInit read the whole stream, so the image stays usable after
        /// the using block disposes of the stream.
        /// </summary>
        public static BitmapImage ConvertToBitmapImage(Image image)
        {
            using (var memoryStream = new MemoryStream())
            {
                // Speichere das Bitmap-Bild im MemoryStream
                image.Save(memoryStream, ImageFormat.Png);
                // The stream is rewound so the decoder starts reading at the first byte.
                memoryStream.Position = 0;

                // Erstelle ein BitmapImage aus dem MemoryStream
                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memoryStream;
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();

                return bitmapImage;
            }
        }

        /// <summary>
        /// Links the selected ticket or tickets to a Begehung through the TicketAnBegehung dialog.
        /// In multi-selection all selected rows are passed. After the dialog closes, each row's
        /// Begehung column is set to the dialog's BegehungName, whatever value it holds.
        /// </summary>
        private void btnBeghgAdd_MouseUp(object sender, MouseButtonEventArgs e)
        {
            List<JObject> mngel = new List<JObject>();
            if (mangelTable.IsMultiSelection)
            {
                mangelTable.GetSelecetedRows.ForEach(x => mngel.Add(x));
            }
            else
            {
                if (mangelTable.GetSelectedRow == null)
                {
                    return;
                }
                mngel.Add(mangelTable.GetSelectedRow);
            }

            TicketAnBegehung bg = new TicketAnBegehung(mngel);
            Globals.LoadingScreen(true);


            bg.ShowDialog();

            foreach (var m in mngel)
            {
                m["Begehung"] = bg.BegehungName;
            }

            Globals.LoadingScreen(false);
        }
    }
}
