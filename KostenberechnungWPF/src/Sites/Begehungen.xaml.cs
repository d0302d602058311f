using ExtensionMethods;
using KostenberechnungWPF.Controls;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using static KostenberechnungWPF.Globals;
using static KostenberechnungWPF.Controls.CustomTreeView;
using Image = System.Drawing.Image;
using Point = System.Windows.Point;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaktionslogik für Begehungen.xaml
    /// </summary>
    public partial class Begehungen : UserControl
    {
        /// <summary>
        /// Set by the constructor to the most recently created instance, so other code can reach
        /// this control through the class.
        /// </summary>
        public static Begehungen begehungen;
        /// <summary>
        /// Turns true on the first visible show, so event subscriptions and lookup lists are set up
        /// only once.
        /// </summary>
        bool init = false;
        /// <summary>
        /// Column layout for the ticket table; the second argument is the JObject property each
        /// column binds to. Several of these keys ("Bilder", "MglStatus", "VerEi", "Typ", "Geb",
        /// "Eta", "Rau", "verfolgen") are overwritten by the save, drop and location handlers, so
        /// edits appear in the grid without a reload.
        /// </summary>
        List<ColumnData> ticketCols = new List<ColumnData>()
        {
            new ColumnData("Bebildert","Bilder",DataGridContentStyle.DataContent_DataGrid_Left, 90, true, true),
            new ColumnData("TicketNr","Kennziffer",DataGridContentStyle.DataContent_DataGrid_Left, 90, true, false),
            new ColumnData("Typ","Typ",DataGridContentStyle.DataContent_DataGrid_Left, 90, true, false),
            new ColumnData("Bezeichnung","MangelBez",DataGridContentStyle.DataContent_DataGrid_Left, 200, true, false),
            new ColumnData("Status","MglStatus",DataGridContentStyle.DataContent_DataGrid_Left, 120, true, false),
            new ColumnData("Kategorie","Kateg",DataGridContentStyle.DataContent_DataGrid_Left, 80, true, false),
            new ColumnData("Vergabe","VerEi",DataGridContentStyle.DataContent_DataGrid_Left, 140, true, false),
            new ColumnData("Gebäude","Geb",DataGridContentStyle.DataContent_DataGrid_Left, 80, true, false),
            new ColumnData("Etage","Eta",DataGridContentStyle.DataContent_DataGrid_Left, 80, true, false),
            new ColumnData("Raum","Rau",DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("Beschreibung","MangelBeschr",DataGridContentStyle.DataContent_DataGrid_Left, -1, true, false),
            new ColumnData("Verfolgen","verfolgen",DataGridContentStyle.DataContent_DataGrid_Left, 90, true, true),
            new ColumnData("Verortung","Verortung",DataGridContentStyle.DataContent_DataImage, 90, true, false)
        };

        /// <summary>
        /// Column layout for the inspection table; "Titel", "ZeitwertStart" and "ZeitwertEnde" are
        /// rewritten by btnBeghSave_MouseUp after a successful update, and "Bilder" by
        /// BegehungGridDrop after an upload.
        /// </summary>
        List<ColumnData> begCols = new List<ColumnData>()
        {
            new ColumnData("Beg. Bilder","Bilder",DataGridContentStyle.DataContent_DataGrid_Left, -1, true, true),
            new ColumnData("Ticket Bilder","Bilder2",DataGridContentStyle.DataContent_DataGrid_Left, -1, true, true),
            new ColumnData("Titel","Titel",DataGridContentStyle.DataContent_DataGrid_Left, 220, true, false),
            new ColumnData("Gestartet","ZeitwertStart",DataGridContentStyle.DataContent_DataGrid_Left, 120, false, false),
            new ColumnData("Beendet","ZeitwertEnde",DataGridContentStyle.DataContent_DataGrid_Left, 120, false, false)
        };

        /// <summary>
        /// Data loading is not done here but on each visibility change, so the lists are fetched
        /// for the project that is current when the control is shown.
        /// </summary>
        public Begehungen()
        {
            InitializeComponent();
            // Registers this instance in the static field; a second instance would replace the
            // first.
            Begehungen.begehungen = this;
            // Every time the control becomes visible the inspection list is reloaded.
            this.IsVisibleChanged += Begehungen_IsVisibleChanged;
        }

        /// <summary>
        /// Runs on each show and hide; only a show reloads data, and only the first show wires
        /// events and fills the lookup comboboxes.
        /// </summary>
        private void Begehungen_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Keeps the designer from running database queries.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            // e.NewValue is the boxed bool IsVisible, so its string is "True" only when the
            // control has just become visible; hiding does nothing.
            if (e.NewValue.ToString() != "True")
                return;

            // Loads the inspections for the current project and rebinds them, dropping any
            // previous selection.
            var beg = DatabaseHandler.GetBegehungenFromAufgw(Globals.auftragSettings.AufGw_ID.ToString());
            tblBeghg.SetupData(beg, begCols);
            // Passing null data with the column list empties the ticket table, since no inspection
            // is selected after the reload.
            tblMngl.SetupData(null, ticketCols);
            // Ticket creation needs a selected inspection; TblBeghg_OnSelectedCell enables the
            // button again once a row is chosen.
            btnCreaTick.SetEnabled = false;
            // Without this guard every show would add another subscription, and each selection
            // would then run its handler several times.
            if (!init)
            {
                tblBeghg.OnSelectedCell += TblBeghg_OnSelectedCell;
                tblMngl.OnSelectedCell += TblMngl_OnSelectedCell;
                init = true;
                // Only the ticket types are loaded up front; statuses and categories depend on the
                // type and are loaded per ticket or per type change.
                var typen = DatabaseHandler.GetTicketTypenFromAufgw(Globals.auftragSettings.AufGw_ID.ToString());
                ticketTyp.SetItemsWithBinding(typen, "Typ");
                // The firm list is converted to List<JObject> before binding, matching the JObject
                // items the save handlers cast SelectedItem to.
                var firmen = DatabaseHandler.GetFirmenZuProjekt(Globals.auftragSettings.AufGw_ID.ToString()).toListJObject();
                ticketErstellFirma.SetItemsWithBinding(firmen, "Name",true);
                var gewerke = DatabaseHandler.GetGewerkeNachAufgw(Globals.auftragSettings.AufGw_ID.ToString());
                ticketGewerk.SetItemsWithBinding(gewerke, "Gewerk",true);
                var vereis = DatabaseHandler.GetVergabeAufgw(Globals.auftragSettings.AufGw_ID.ToString(), true);
                ticketVergabeEinheit.SetItemsWithBinding(vereis, "VergabeName", true);
                var prios = DatabaseHandler.GetTicketPrio(Globals.auftragSettings.AufGw_ID.ToString());
                ticketPrio.SetItemsWithBinding(prios, "Bez", true);

                
                // The two sort checkboxes are wired before the first tree build; each one flips
                // the other and rebuilds the tree.
                chxSortCodeText.OnCheckedChanged += ChxSortCodeText_OnCheckedChanged;
                chxSortName.OnCheckedChanged += ChxSortName_OnCheckedChanged;
                // The building tree is built once here and later rebuilt only when the sort option
                // changes.
                ReloadGebStruktur();
            }

            // Disabled on every show; SetupMangelPictures enables it again when the selected
            // ticket has a plan placement.
            btnVerortung.SetEnabled = false;
        }

        /// <summary>
        /// On each inspection selection the detail fields are cleared first, so a deselection
        /// leaves them empty rather than showing the previous inspection; with a row selected, its
        /// fields, pictures and tickets are loaded.
        /// </summary>
        private void TblBeghg_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            // Ticket creation is possible only while an inspection row is selected.
            btnCreaTick.SetEnabled = tblBeghg.GetSelectedRow != null;

            beghBes.Text = "";
            beghBez.Text = "";
            start.Text = "";
            ende.Text = "";
            if(tblBeghg.GetSelectedRow == null)
                return;

            // The selected row is a JObject, and its ID_Beghg is the key for the picture and
            // ticket queries below.
            var rw = tblBeghg.GetSelectedRow;
            var beghg = rw["ID_Beghg"].ToString();
            // Pictures load synchronously on the UI thread before the text fields are filled.
            SetupBegehungPictures(beghg);
            beghBes.Text = rw["Beschreibung"].ToString();
            beghBez.Text = rw["Titel"].ToString();
            start.Text = rw["ZeitwertStart"].ToString();
            ende.Text = rw["ZeitwertEnde"].ToString();
            // Replaces the ticket table data with the tickets of this inspection within the
            // current project; the ticket editor fields are not reset here.
            var data = DatabaseHandler.GetTicketsFromBegehung(beghg, Globals.auftragSettings.AufGw_ID.ToString());
            tblMngl.SetData(data);
        }
        /// <summary>
        /// Clears every ticket editor field on each ticket selection; for a single selection it
        /// then loads pictures synchronously and the remaining details on a BackgroundWorker. With
        /// several rows selected the fields stay blank, which SaveMultiple relies on to know which
        /// values to overwrite.
        /// </summary>
        private void TblMngl_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            // Index -1 means no selection; the save handlers read -1 as "no value" (null in
            // SaveMultiple, which then skips that field).
            ticketGewerk.SelectedIndex = -1;
            ticketVergabeEinheit.SelectedIndex = -1;
            ticketPrio.SelectedIndex = -1;
            ticketErstellFirma.SelectedIndex = -1;
            ticketErstell.SelectedIndex = -1;
            ticketStatus.SelectedIndex = -1;
            ticketKateg.SelectedIndex = -1;
            // In a multi-selection the type combobox keeps its value, since SaveMultiple refuses
            // to run without a selected type.
            if (!tblMngl.IsMultiSelection)
            {
                ticketTyp.SelectedIndex = -1;
            }
            ticketHaus.Text = "";
            ticketEtage.Text = "";
            ticketRaum.Text = "";
            chxVerfolgen.IsChecked = false;
            // No ticket selected leaves everything cleared.
            if (tblMngl.GetSelectedRow == null)
                return;
            if (!tblMngl.IsMultiSelection)
            {
                var rw = tblMngl.GetSelectedRow;
                // The ticket's pictures are laid out before the worker starts; this also sets the
                // placement button's state.
                SetupMangelPictures(rw["ID_Mngel"].ToString());
                // Turned off at the end of MangelWorker_RunWorkerCompleted.
                LoadingScreen(true);
                BackgroundWorker mangelWorker = new BackgroundWorker();
                mangelWorker.DoWork += MangelWorker_DoWork;
                mangelWorker.RunWorkerCompleted += MangelWorker_RunWorkerCompleted;
                // The selected JObject row is passed as the worker argument; DoWork reads only its
                // ID_Mngel.
                mangelWorker.RunWorkerAsync(tblMngl.GetSelectedRow);
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork and unpacks its object[] by position: 0 statuses, 1
        /// categories, 2 description templates, 3 ticket record, 4 persons of the ticket's firm, 5
        /// to 8 IDs of buildings, sections, floors and rooms, 9 to 12 the matching names in the
        /// same order, 13 linked Kolli rows. These indexes must stay in step with
        /// MangelWorker_DoWork.
        /// </summary>
        private void MangelWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            object[] args = e.Result as object[];
            // Reads the table's current selection for the ticket number shown below.
            var rw = tblMngl.GetSelectedRow;
            var mngl = args[3] as JObject;
            var pers = args[4] as List<JObject>;
            // The tracking flag is read only while an inspection is selected, because its ID is
            // needed for it.
            var beghgID = tblBeghg.GetSelectedRow?["ID_Beghg"].ToString();
            // Status and category lists are rebound for the ticket's type before SetSelectedItem
            // is called on them further down, so the stored IDs can be found among the items.
            ticketStatus.SetItemsWithBinding(args[0] as List<JObject>, "MglStatus");
            ticketKateg.SetItemsWithBinding(args[1] as List<JObject>, "Bez", true);

            // Templates are offered for appending to the description; see
            // ticketBeschVorlage_OnSelectionChanged.
            ticketBeschVorlage.SetItemsWithBinding(args[2] as List<JObject>, "Beschreibung", true);

            if (beghgID != null)
            {
                // The tracking flag is stored per ticket and inspection pair, so both IDs are
                // passed.
                var verfolgen = DatabaseHandler.GetTicketBoolVerfolgen(rw.GetString("ID_Mngel"), beghgID);
                chxVerfolgen.SetChecked(verfolgen);
            }

            // Text fields are set straight from the ticket record fetched by the worker, not from
            // the table row, except the number.
            ticketNummer.Text = rw["Kennziffer"].ToString();
            ticketBezeichnung.Text = mngl["MangelBez"].ToString();
            ticketbeschreibung.Text = mngl["MangelBeschr"].ToString();
            ticketErstellt.Text = mngl["Zeitwert"].ToString();
            var firmid = mngl["Firma_ID"].ToString();
            // Comboboxes are selected by the ID values held in the ticket record.
            ticketErstellFirma.SetSelectedItem(firmid);
            var persoid = mngl["Perso_ID"].ToString();
            // Looks up the creator's display name among the persons of the ticket's firm; if the
            // person is not in that list the combobox is filled but left unselected.
            var persoObj = pers.Find(x => x["ID_Perso"].ToString() == persoid);
            var persoName = persoObj != null ? persoObj["PersoName"].ToString() : null;
            // Items must be bound before a selection is made, so binding comes first and selection
            // follows only when a name was found.
            ticketErstell.SetItemsWithBinding(pers, "PersoName");
            if (persoName != null)
                ticketErstell.SetSelectedItem(persoName);
            ticketGewerk.SetSelectedItem(mngl["BGwrk_ID"].ToString());
            ticketVergabeEinheit.SetSelectedItem(mngl["VerEi_ID"].ToString());
            ticketPrio.SetSelectedItem(mngl["MglPr_ID"].ToString());
            ticketKateg.SetSelectedItem(mngl["MglKa_ID"].ToString());
            ticketTyp.SetSelectedItem(mngl["MglTy_ID"].ToString());
            ticketStatus.SetSelectedItem(mngl["WeSta_ID_Abarbeitung"].ToString());
            ticketLetzterBearbeitung.Text = mngl["bearbeitet"].ToString();
            // The last editor is shown as "Name2 Vorname1" joined by one space, e.g. "Muster Max".
            ticketLetzterBearbeiter.Text = mngl["Name2"].ToString() + " " + mngl["Vorname1"].ToString();
            ticketGbStr.Text = mngl["mangel_loc"].ToString();
            // The tree is reloaded before the ticket's location parts are marked below.
            treeViewGeb.ReloadTree();

            var gebA = args[5] as List<string>;
            var babA = args[6] as List<string>;
            var etaA = args[7] as List<string>;
            var raA = args[8] as List<string>;

            // Name lists for the text boxes, aligned with the ID lists above.
            var hA = args[9] as List<string>;
            var baA = args[10] as List<string>;
            var eA = args[11] as List<string>;
            var rA = args[12] as List<string>;
            // Each loop overwrites the text on every pass, so only the last name remains; a ticket
            // located in rooms "R1" and "R2" shows "R2".
            foreach (var eg in hA)
            {
                ticketHaus.Text = eg;
            }
            foreach (var eg in eA)
            {
                ticketEtage.Text = eg;
            }
            foreach (var eg in rA)
            {
                ticketRaum.Text = eg;
            }
            // Every location ID of every level is looked up in the tree and marked selected, so a
            // ticket with several locations shows several marked nodes.
            foreach (var GebID in gebA)
            {
                var part = treeViewGeb.GetTreePartFromID(GebID);
                treeViewGeb.SetSelected(part, true);
            }
            foreach (var BauabID in babA)
            {
                var part = treeViewGeb.GetTreePartFromID(BauabID);
                treeViewGeb.SetSelected(part, true);
            }
            foreach (var EtaID in etaA)
            {
                var part = treeViewGeb.GetTreePartFromID(EtaID);
                treeViewGeb.SetSelected(part, true);
            }
            foreach (var RaumID in raA)
            {
                var part = treeViewGeb.GetTreePartFromID(RaumID);
                treeViewGeb.SetSelected(part, true);
            }

            // Kolli rows linked to the ticket go to the Kolli table.
            var kollis = args[13] as List<JObject>;
            mnglKolli.SetData(kollis);

            // Hides the loading screen shown in TblMngl_OnSelectedCell.
            LoadingScreen(false);
        }

        /// <summary>
        /// Runs on the worker thread and only queries the database and builds lists, touching no
        /// controls; the result array has 15 slots, of which indexes 0 to 13 are filled.
        /// </summary>
        private void MangelWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] returns = new object[15];
            var rw = e.Argument as JObject;
            // Fetches the full ticket record; its type ID drives the status, category and template
            // queries that follow.
            var mngl = DatabaseHandler.GetMangelFromID(rw["ID_Mngel"].ToString());
            var typ = mngl["MglTy_ID"].ToString();
            var stats = DatabaseHandler.GetTicketStatus(Globals.auftragSettings.AufGw_ID.ToString(), typ);
            returns[0] = stats;
            var kateg = DatabaseHandler.GetTicketKateg(Globals.auftragSettings.AufGw_ID.ToString(), typ);
            returns[1] = kateg;
            var beschVorl = DatabaseHandler.GetTicketVorlagenBeschreibung(typ, Globals.auftragSettings.AufGw_ID.ToString());
            returns[2] = beschVorl;
            returns[3] = mngl;

            // Persons are fetched for the firm stored on the ticket, so the creator combobox lists
            // that firm's people.
            var pers = DatabaseHandler.GetPersoZuFirma(mngl["Firma_ID"].ToString()).toListJObject();
            returns[4] = pers;

            // Each location row can carry IDs for all four levels at once.
            var loc = DatabaseHandler.GetMangelLokationFromID(rw["ID_Mngel"].ToString());
            var kollis = DatabaseHandler.GetKollisFromMangel(rw["ID_Mngel"].ToString());
            // One shared list for de-duplication across all levels, so an ID is kept at most once
            // whatever level it comes from.
            List<string> gebs = new List<string>();
            List<string> gebA = new List<string>();
            List<string> babA = new List<string>();
            List<string> etaA = new List<string>();
            List<string> raA = new List<string>();

            List<string> hA = new List<string>();
            List<string> baA = new List<string>();
            List<string> eA = new List<string>();
            List<string> rA = new List<string>();
            // Worked example: rows (B1, S1, F1, R1) and (B1, S1, F1, R2) give gebA [B1], babA
            // [S1], etaA [F1], raA [R1, R2], with the names collected alongside; empty IDs are
            // skipped.
            foreach (var row in loc)
            {
                var rauID = row["HRaum_ID"].ToString();
                var etagID = row["HEtag_ID"].ToString();
                var bauabID = row["HBaAb_ID"].ToString();
                var gebautID = row["Hbaut_ID"].ToString();
                var geb = row["Geb"].ToString();
                var bau = row["Absc"].ToString();
                var eta = row["Eta"].ToString();
                var ra = row["Raum"].ToString();

                // The ID and its name are added together, so each ID list and its name list stay
                // aligned by index.
                if (gebautID.Length > 0 && !gebs.Contains(gebautID))
                {
                    gebs.Add(gebautID);
                    gebA.Add(gebautID);
                    hA.Add(geb);
                }
                if (bauabID.Length > 0 && !gebs.Contains(bauabID))
                {
                    gebs.Add(bauabID);
                    babA.Add(bauabID);
                    baA.Add(bau);
                }
                if (etagID.Length > 0 && !gebs.Contains(etagID))
                {
                    gebs.Add(etagID);
                    etaA.Add(etagID);
                    eA.Add(eta);
                }
                if (rauID.Length > 0 && !gebs.Contains(rauID))
                {
                    gebs.Add(rauID);
                    raA.Add(rauID);
                    rA.Add(ra);
                }
            }

            // Positions 5 to 12 are read back by the same indexes in
            // MangelWorker_RunWorkerCompleted.
            returns[5] = gebA;
            returns[6] = babA;
            returns[7] = etaA;
            returns[8] = raA;

            returns[9] = hA;
            returns[10] = baA;
            returns[11] = eA;
            returns[12] = rA;
            returns[13] = kollis;
            // Handed to RunWorkerCompleted through e.Result.
            e.Result = returns;
        }

        /// <summary>
        /// Checking this box unchecks the code/text box and vice versa, then the tree is rebuilt
        /// with the new sort flag.
        /// </summary>
        private void ChxSortName_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            chxSortCodeText.IsChecked = !e.IsChecked;
            ReloadGebStruktur();
        }

        /// <summary>
        /// Mirror of ChxSortName_OnCheckedChanged for the other checkbox.
        /// </summary>
        private void ChxSortCodeText_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            chxSortName.IsChecked = !e.IsChecked;
            ReloadGebStruktur();
        }

        /// <summary>
        /// Builds a building, section, floor, room hierarchy of TreePart nodes from flat rows, each
        /// describing one path. At every level the existing child with the same ID is reused, so
        /// shared ancestors merge into one node. Node names are "[code] - name", e.g. code "A" and
        /// name "Haus" give "[A] - Haus", and an empty code gives "[] - Haus".
        /// </summary>
        private void ReloadGebStruktur()
        {
            // The checkbox state is passed to the query as the sort option; nodes are added in row
            // order, so the query's ordering becomes the tree's order.
            var obs = DatabaseHandler.GetGebäudeStruktur(Globals.auftragSettings.AufGw_ID.ToString(), chxSortCodeText.IsChecked);
            var parts = new List<TreePart>();
            foreach (var row in obs)
            {
                var part = new TreePart();
                var gebID = row["ID_Hbaut"].ToString();
                var geb = row["Gebaeude"].ToString();
                var gebCode = row["GebCode"].ToString();
                var bauabID = row["ID_HBaAb"].ToString();
                var bax = row["Bauabschnitt"].ToString();
                var baCode = row["BabCode"].ToString();
                var etaID = row["ID_HEtag"].ToString();
                var eta = row["Etage"].ToString();
                var etaCode = row["EtaCode"].ToString();
                var rauID = row["ID_HRaum"].ToString();
                var ra = row["Raum"].ToString();
                var raCode = row["Raumcode"].ToString();

                // Buildings are found by a linear search over the root list, so each building ID
                // yields a single root node.
                var gebPart = parts.Find(x => x.ID == gebID);

                if (gebPart == null)
                {
                    gebPart = new TreePart();
                    gebPart.ID = gebID;
                    gebPart.Name = "[" + gebCode + "] - " + geb;
                    parts.Add(gebPart);
                }

                // Deeper levels are nested only under a non-empty section ID, so a floor or room
                // whose row has no section is not added to the tree.
                if (bauabID.Length > 0)
                {
                    var bauabPart = gebPart.Childs.Find(x => x.ID == bauabID);
                    if (bauabPart == null)
                    {
                        bauabPart = new TreePart();
                        bauabPart.ID = bauabID;
                        bauabPart.Name = "[" + baCode + "] - " + bax;
                        // Referenz holds the parent's ID on every non-root node.
                        bauabPart.Referenz = gebPart.ID;
                        gebPart.Childs.Add(bauabPart);
                    }
                    if (etaID.Length > 0)
                    {
                        var etaPart = bauabPart.Childs.Find(x => x.ID == etaID);
                        if (etaPart == null)
                        {
                            etaPart = new TreePart();
                            etaPart.ID = etaID;
                            etaPart.Name = "[" + etaCode + "] - " + eta;
                            etaPart.Referenz = bauabPart.ID;
                            bauabPart.Childs.Add(etaPart);
                            bauabPart.Childs.OrderBy(x => x.Name);
                        }
                        if (rauID.Length > 0)
                        {
                            var rauPart = etaPart.Childs.Find(x => x.ID == rauID);
                            if (rauPart == null)
                            {
                                rauPart = new TreePart();
                                rauPart.ID = rauID;
                                rauPart.Name = "[" + raCode + "] - " + ra;
                                rauPart.Referenz = etaPart.ID;
                                etaPart.Childs.Add(rauPart);
                                etaPart.Childs.OrderBy(x => x.Name);
                            }
                        }
                    }
                }
            }
            // Hands the root list to the tree view, replacing the previous tree.
            treeViewGeb.SetupTreeView(parts);
        }

        /// <summary>
        /// Clears the inspection picture grid and adds a CustomPictureControl per picture, four per
        /// row. Worked example: nine pictures fill rows 0 and 1 and put the ninth at column 0 of
        /// row 2, giving three row definitions; exactly eight pictures also give three row
        /// definitions, the last one empty.
        /// </summary>
        private void SetupBegehungPictures(string beghg)
        {
            beghPictureStack.Children.Clear();
            beghPictureStack.RowDefinitions.Clear();
            // The grid starts with one row so the first picture has a row to go into.
            RowDefinition rd = new RowDefinition();
            beghPictureStack.RowDefinitions.Add(rd);
            var pics = DatabaseHandler.GetBegehungPicures(beghg);
            var x = 0;
            var y = 0;
            foreach (var p in pics)
            {
                var uc = new CustomPictureControl();
                uc.DvDok = p["ID_DvDok"].ToString();
                uc.DvCon = p["ID_DvCon"].ToString();
                uc.Title = p["Bezeichnung"].ToString();
                uc.Description = p["Bemerkung"].ToString();
                uc.EinstellDatum = p["DatumErstell"].ToString();
                // Link breaking for inspection pictures is routed to BegehungPicLinkBreak, not to
                // the ticket handler.
                uc.OnLinkBreak += BegehungPicLinkBreak;
                uc.OnFullScreen += PicCtrl_OnFullScreen;
                beghPictureStack.Children.Add(uc);
                Grid.SetColumn(uc, x);
                Grid.SetRow(uc, y);
                x++;
                // After the fourth column the position wraps to column 0 of a newly added row.
                if (x == 4)
                {
                    y++;
                    RowDefinition rdd = new RowDefinition();
                    beghPictureStack.RowDefinitions.Add(rdd);
                    x = 0;
                }
            }
        }

        /// <summary>
        /// Returns for pictures without a DvCon; for the rest it only shows the warning message,
        /// and no link is changed from here.
        /// </summary>
        private void BegehungPicLinkBreak(object sender)
        {
            var ctrl = sender as CustomPictureControl;
            if (ctrl.DvCon.Length < 1)
                return;

            MessageBox.Show("Dieses Bild enthält keine weiteren Zuordnungen. Das zerstören des Links würde bewirken, dass das Bild nicht mehr aufzufinden wäre. \nDas Löschen eines Bildes ist eine andere Sache und sollte nur mit Erfahrung geschehen!", "Link brechen");
        }
        /// <summary>
        /// Same four-per-row layout as SetupBegehungPictures, for the ticket's pictures with
        /// MngelPicLinkBreak as the link-break handler; it also sets the placement button from the
        /// database.
        /// </summary>
        private void SetupMangelPictures(string mngl)
        {
            pictureStack.Children.Clear();
            pictureStack.RowDefinitions.Clear();
            RowDefinition rd = new RowDefinition();
            pictureStack.RowDefinitions.Add(rd);
            var pics = DatabaseHandler.GetMangelPictures(mngl);
            var x = 0;
            var y = 0;
            foreach (var p in pics)
            {
                var uc = new CustomPictureControl();
                uc.DvDok = p["ID_DvDok"].ToString();
                uc.DvCon = p["ID_DvCon"].ToString();
                uc.Title = p["Bezeichnung"].ToString();
                uc.Description = p["Bemerkung"].ToString();
                uc.EinstellDatum = p["DatumErstell"].ToString();
                uc.OnLinkBreak += MngelPicLinkBreak;
                uc.OnFullScreen += PicCtrl_OnFullScreen;
                pictureStack.Children.Add(uc);
                Grid.SetColumn(uc, x);
                Grid.SetRow(uc, y);
                x++;
                if (x == 4)
                {
                    y++;
                    RowDefinition rdd = new RowDefinition();
                    pictureStack.RowDefinitions.Add(rdd);
                    x = 0;
                }
            }

            // Enables the placement button only when the database reports a placement for this
            // ticket.
            btnVerortung.SetEnabled = DatabaseHandler.GetMangelVerortungBool(mngl);
        }
        /// <summary>
        /// Shows the picture in a modal window; the loading screen stays up until the window is
        /// closed.
        /// </summary>
        private void PicCtrl_OnFullScreen(object sender)
        {
            LoadingScreen(true);
            var ctrl = sender as CustomPictureControl;
            Windows.FullScreenPicture full = new Windows.FullScreenPicture();
            // Reuses the image source already loaded in the control, so nothing is fetched again.
            full.SetPicture(ctrl.img.Source);
            full.ShowDialog();
            LoadingScreen(false);
        }
        /// <summary>
        /// Removes a picture's link to the selected ticket; if CanPictureLinkBreak reports that the
        /// link may not be broken, it only warns. Otherwise it asks for confirmation, breaks the
        /// link and reloads the ticket pictures.
        /// </summary>
        private void MngelPicLinkBreak(object sender)
        {
            var ctrl = sender as CustomPictureControl;
            // Pictures without a DvCon have no link to break.
            if (ctrl.DvCon.Length < 1)
                return;
            if (tblMngl.GetSelectedRow == null)
                return;
            var mngl = tblMngl.GetSelectedRow["ID_Mngel"].ToString();

            if (!DatabaseHandler.CanPictureLinkBreak(ctrl.DvCon, mngl))
            {
                MessageBox.Show("Dieses Bild enthält keine weiteren Zuordnungen. Das zerstören des Links würde bewirken, dass das Bild nicht mehr aufzufinden wäre. \nDas Löschen eines Bildes ist eine andere Sache und sollte nur mit Erfahrung geschehen!", "Link brechen");
                return;
            }

            if (MessageBox.Show("Möchten Sie den Link des Bildes wirklich von diesem Ticket entfernen?", "Link brechen", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                DatabaseHandler.BreakPictureLink(ctrl.DvCon, mngl);
                SetupMangelPictures(mngl);
            }
        }
        /// <summary>
        /// Shows the copy cursor for anything dragged over the grid.
        /// </summary>
        private void Grid_DragEnter(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.Copy;
        }
        /// <summary>
        /// Drop pipeline for ticket pictures. A background thread keeps only .jpg, .png and .jpeg
        /// files, copies them into DownloadFiles under the application folder, shrinks large ones,
        /// uploads each with its MD5, marks the row as having pictures and reloads the ticket
        /// pictures on the UI thread.
        /// </summary>
        private void MangelGridDrop(object sender, DragEventArgs e)
        {
            if (tblMngl.GetSelectedRow == null)
                return;
            // The row is captured at drop time, so every upload goes to this ticket even if the
            // selection changes while the thread runs.
            var rw = tblMngl.GetSelectedRow;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // All drops share this folder, so two files with the same name from different
                // places collide there; that is why an existing copy triggers the prompt below.
                var doc = AppDomain.CurrentDomain.BaseDirectory + "/DownloadFiles";
                LoadingScreen(true);

                Thread thr = new Thread(() =>
                {
                    // The dropped paths are read inside the thread from the captured event data.
                    var data = e.Data.GetData(DataFormats.FileDrop) as string[];
                    List<string> filesToUpload = new List<string>();
                    foreach (var file in data.ToList())
                    {
                        FileInfo fi = new FileInfo(file);
                        // The extension check is case-insensitive, e.g. "FOTO.JPG" passes and
                        // "scan.pdf" is skipped.
                        if (fi.Extension.ToLower() != ".jpg" && fi.Extension.ToLower() != ".png" && fi.Extension.ToLower() != ".jpeg")
                            continue;
                        // The index is the file's position in the whole dropped list, skipped
                        // files included, so the progress shows e.g. 3 of 5 when five files were
                        // dropped.
                        var index = data.ToList().IndexOf(file) + 1;
                        LoadingScreen(true, index, data.ToList().Count, "Kopiere Daten...");
                        // Answering "No" skips that file completely, so it is neither copied nor
                        // uploaded.
                        if (System.IO.File.Exists(doc + "/" + fi.Name))
                        {
                            if (MessageBox.Show("Diese Datei existiert bereits, möchten Sie diese ersetzen?", "Kopieren", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                                continue;
                        }
                        try
                        {
                            System.IO.File.Copy(file, doc + "/" + fi.Name, true);
                            // Files larger than 1,024,000 bytes are rewritten from the original's
                            // bytes through ResizeImage2 with 1024; a 2,000,000-byte photo is
                            // replaced by the resized version, while a 500,000-byte one stays as
                            // copied.
                            if (fi.Length > 1024000)
                            {
                                System.IO.File.WriteAllBytes(doc + "/" + fi.Name, Globals.ResizeImage2(System.IO.File.ReadAllBytes(file), 1024));
                            }
                            // Only files that reached this point are uploaded.
                            filesToUpload.Add(doc + "/" + fi.Name);
                        }
                        catch (Exception)
                        {
                            // A locked or unreadable file stops the whole copy loop, but files
                            // already copied are still uploaded below.
                            MessageBox.Show("Auf die Datei " + fi.Name + " kann derzeit nicht zugegriffen werden, bitte schließen Sie diese vorher und kopieren Sie die Dateien erneut.");
                            break;
                        }
                    }
                    // Closes the copy-phase progress before the upload phase starts its own.
                    LoadingScreen(false);
                    var uploaded = new List<string>();

                    LoadingScreen(true, 0, filesToUpload.Count, "Lade Bilder hoch...");
                    foreach (var file in filesToUpload)
                    {
                        var newFile = file.Replace(".MP4", "-skaliert.MP4");
                        // Upload descriptor: the local path and Up flag, then Filename, Ext and
                        // Md5. For ".../DownloadFiles/foto.jpg" it gets Filename "foto" and Ext
                        // "JPG".
                        JObject files = new JObject()
                                {
                                    { "File", newFile},
                                    { "Up", true},
                                };

                        FileInfo fi = new FileInfo(newFile);
                        // Removes "." plus the extension wherever it occurs in the name, so
                        // "foto.jpg" becomes "foto".
                        var fname = fi.Name.Replace("." + fi.Extension.Replace(".", ""), "");
                        files.Add("Filename", fname);
                        var ext = fi.Extension.Replace(".", "").ToUpper();
                        files.Add("Ext", fi.Extension.Replace(".", "").ToUpper());
                        var type = "PD-D-05";
                        if (ext == ".MP4" || ext == ".AVI")
                        {
                            type = "PK-D-01";
                        }
                        // The hash is taken over the local copy, which may be the resized file, so
                        // it matches the bytes actually uploaded.
                        var md5 = Globals.zFktGetMD5(fi.FullName);
                        files.Add("Md5", md5);
                        // The ticket ID goes into the slot that BegehungGridDrop leaves empty, and
                        // the inspection slot gets an empty string, so the file is attached to the
                        // ticket.
                        if (Globals.UploadExternDrohneFile(files, newFile, type, true, Globals.auftragSettings.AufGw_ID.ToString(), null, "", rw["ID_Mngel"].ToString(), "00", "Ticket Bild Anhang"))
                        {
                            // Collects the copied path of each successful upload, so failures show
                            // up as a count difference.
                            uploaded.Add(file);
                        }
                    }

                    // The row's picture flag is set only when at least one upload succeeded.
                    if (uploaded.Count > 0)
                        rw["Bilder"] = true;

                    // Message boxes and the picture grid run on the UI thread.
                    this.Dispatcher.Invoke(() =>
                    {
                        // The count is reported only when some uploads failed; e.g. three of four
                        // succeeding shows 3.
                        if (uploaded.Count != filesToUpload.Count)
                            MessageBox.Show("Es wurden " + uploaded.Count.ToString() + " Bilder in den Mangel integriert.", "Bilder Upload");
                        SetupMangelPictures(rw["ID_Mngel"].ToString());
                        LoadingScreen(false);
                    });
                });
                thr.Start();
            }
        }
        /// <summary>
        /// Applies the editor's non-empty values to every selected ticket and keeps each ticket's
        /// own value wherever a field was left blank. Control values are read on the UI thread
        /// before the thread starts; the thread works only with these captured strings and the row
        /// objects.
        /// </summary>
        private void SaveMultiple()
        {
            // A type is required; without one nothing is saved.
            if (ticketTyp.SelectedItem == null)
            {
                MessageBox.Show("Ein Tickettyp ist notwendig zur Speicherung des Tickets!", "Fehler Speichern");
                return;
            }
            // Becomes false when any single update fails; the loop keeps going, so the remaining
            // tickets are still saved.
            var saved = true;
            List<JObject> js = tblMngl.GetSelecetedRows;
            var bez = ticketBezeichnung.Text;
            var besch = ticketbeschreibung.Text;
            // Each lookup yields null when its combobox index is -1; because
            // TblMngl_OnSelectedCell resets them to -1, any field the user did not touch is
            // skipped.
            var gewerk = ticketGewerk.SelectedIndex >= 0 ? (ticketGewerk.SelectedItem as JObject)["ID_BGwrk"].ToString() : null;
            var verei = ticketVergabeEinheit.SelectedIndex >= 0 ? (ticketVergabeEinheit.SelectedItem as JObject)["ID_VerEi"].ToString() : null;
            var perso = ticketErstell.SelectedIndex >= 0 ? (ticketErstell.SelectedItem as JObject)["ID_Perso"].ToString() : null;
            var firma = ticketErstellFirma.SelectedIndex >= 0 ? (ticketErstellFirma.SelectedItem as JObject)["ID_Firma"].ToString() : null;
            var kateg = ticketKateg.SelectedIndex >= 0 ? (ticketKateg.SelectedItem as JObject)["ID_MglKa"].ToString() : null;
            var prio = ticketPrio.SelectedIndex >= 0 ? (ticketPrio.SelectedItem as JObject)["ID_MglPr"].ToString() : null;
            var westa = ticketStatus.SelectedIndex >= 0 ? (ticketStatus.SelectedItem as JObject)["ID_WeSta"].ToString() : null;
            var typ = ticketTyp.SelectedIndex >= 0 ? (ticketTyp.SelectedItem as JObject)["ID_MglTy"].ToString() : null;
            // Display texts are captured too, so the Status, Vergabe and Typ columns show the new
            // values after saving.
            var westaText = ticketStatus.SelectedIndex >= 0 ? (ticketStatus.SelectedItem as JObject)["MglStatus"].ToString() : null;
            var vereiText = ticketVergabeEinheit.SelectedIndex >= 0 ? (ticketVergabeEinheit.SelectedItem as JObject)["VergabeName"].ToString() : null;
            var typText = ticketTyp.SelectedIndex >= 0 ? (ticketTyp.SelectedItem as JObject)["Typ"].ToString() : null;
            // The tracking flag is saved per ticket for this inspection, so the selected
            // inspection's ID is captured here.
            var beghgID = tblBeghg.GetSelectedRow.GetString("ID_Beghg");
            var verfolgen = chxVerfolgen.IsChecked;
            LoadingScreen(true);
            Thread save = new Thread(() =>
            {
                try
                {
                    foreach (var rw in js)
                    {
                        // Progress per ticket, e.g. the second of five selected rows shows 2 of 5.
                        LoadingScreen(true, js.IndexOf(rw)+1, js.Count);
                        var rwo = (JObject) rw.DeepClone();

                        // An empty name or description text does not wipe each ticket's own text,
                        // because only non-empty values are written.
                        if (!bez.IsEmptyOrNull())
                        {
                            rw["MangelBez"] = bez;
                        }

                        if (!besch.IsEmptyOrNull())
                        {
                            rw["MangelBeschr"] = besch;
                        }

                        if (!gewerk.IsEmptyOrNull())
                        {
                            rw["BGwrk_ID"] = gewerk;
                        }

                        if (!verei.IsEmptyOrNull())
                        {
                            rw["VerEi_ID"] = verei;
                        }

                        if (!perso.IsEmptyOrNull())
                        {
                            rw["Perso_ID"] = perso;
                        }

                        if (!firma.IsEmptyOrNull())
                        {
                            rw["Firma_ID"] = firma;
                        }

                        if (!kateg.IsEmptyOrNull())
                        {
                            rw["MglKa_ID"] = kateg;
                        }

                        if (!prio.IsEmptyOrNull())
                        {
                            rw["MglPr_ID"] = prio;
                        }

                        if (!westa.IsEmptyOrNull())
                        {
                            rw["WeSta_ID_Abarbeitung"] = westa;
                        }
                        if (!typ.IsEmptyOrNull())
                        {
                            rw["MglTy_ID"] = typ;
                        }

                        if (!westaText.IsEmptyOrNull())
                        {
                            rw["MglStatus"] = westaText;
                        }

                        if (!vereiText.IsEmptyOrNull())
                        {
                            rw["VerEi"] = vereiText;
                        }
                        if (!typText.IsEmptyOrNull())
                        {
                            rw["Typ"] = typText;
                        }
                        
                        // The row itself, with its overwritten fields, is sent to the database and
                        // stays modified in the table even if the update fails.
                        if(!DatabaseHandler.UpdateTicket(rw["ID_Mngel"].ToString(), rw))
                        {
                            saved = false;
                        }
                        // The tracking flag is written for every ticket, whatever the update
                        // result, and unlike the other fields it is always applied, so an
                        // unchecked box sets false on every selected ticket.
                        DatabaseHandler.UpdateTicketVerfolgen(rw["ID_Mngel"].ToString(), beghgID, verfolgen);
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
                    // An exception ends the loop, so tickets after the failing one are not saved;
                    // the error is logged before the message.
                    Globals.WriteToLog(ex, "SaveMultiple");
                    MessageBox.Show("Fehler beim speichern der multiplen Werte! Log wurde geschrieben", "Fehler speichern!");
                }
                // Runs on both the success and the exception path, so the loading screen is always
                // hidden.
                LoadingScreen(false);
            });
            save.Start();
        }
        /// <summary>
        /// Saves the edited titles and descriptions of changed ticket pictures; a failed update
        /// marks the outcome but the loop continues with the rest. With no pictures shown nothing
        /// happens and no message appears.
        /// </summary>
        private void btnSavePictures_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (pictureStack.Children.Count > 0)
            {
                var shouldReload = true;
                foreach (var ctrl in pictureStack.Children)
                {
                    // The grid is filled only with CustomPictureControl instances by the setup
                    // methods, which this cast relies on.
                    var con = ctrl as CustomPictureControl;
                    if (con.HasChanged)
                        if (!DatabaseHandler.UpdateTicketImageInfo(con.DvDok, con.Description, con.Title))
                        {
                            shouldReload = false;
                        }
                }
                if (shouldReload)
                {
                    MessageBox.Show("Beschreibungen und Titel wurden übernommen.", "Ticket-Bilder");
                }else
                {
                    MessageBox.Show("Beim schreiben des Updates ist ein Fehler aufgetreten, bitte wenden Sie sich an einen Administrator!", "Fehler Speichern");
                }
            }
        }
        /// <summary>
        /// When the firm changes, the person list is reloaded for that firm and the ticket's stored
        /// person is reselected if they belong to it; otherwise the list stays unselected.
        /// </summary>
        private void ticketErstellFirma_OnSelectionChanged(object sender, CustomCombobox.Selection e)
        {
            if (ticketErstellFirma.SelectedIndex < 0)
                return;
            if (tblMngl.GetSelectedRow == null)
                return;
            var rw = tblMngl.GetSelectedRow;
            var firmid = (ticketErstellFirma.SelectedItem as JObject)["ID_Firma"].ToString();
            // The person is taken from the stored row, not from the combobox, so switching firms
            // back and forth restores the saved person.
            var persoid = rw["Perso_ID"].ToString();
            var pers = DatabaseHandler.GetPersoZuFirma(firmid).toListJObject();
            var persoObj = pers.Find(x => x["ID_Perso"].ToString() == persoid);
            ticketErstell.SetItemsWithBinding(pers, "PersoName");
            if (persoObj != null)
            {
                var persoName = persoObj["PersoName"].ToString();
                ticketErstell.SetSelectedItem(persoName);
            }
        }

        /// <summary>
        /// When the type changes, statuses and categories are reloaded for that type; the first
        /// status is preselected when any exist, while the category is left unselected.
        /// </summary>
        private void ticketTyp_OnSelectionChanged(object sender, CustomCombobox.Selection e)
        {
            if (ticketTyp.SelectedIndex < 0)
                return;
            var typid = (ticketTyp.SelectedItem as JObject)["ID_MglTy"].ToString();
            
            var stats = DatabaseHandler.GetTicketStatus(Globals.auftragSettings.AufGw_ID.ToString(), typid);
            ticketStatus.SetItemsWithBinding(stats, "MglStatus");
            // An empty status list leaves the combobox at no selection.
            if (stats.Count > 0)
                ticketStatus.SelectedIndex = 0;

            var kateg = DatabaseHandler.GetTicketKateg(Globals.auftragSettings.AufGw_ID.ToString(), typid);
            ticketKateg.SetItemsWithBinding(kateg,"Bez");

        }

        /// <summary>
        /// Multi-selection is delegated to SaveMultiple. For one ticket every editor value is
        /// written into the row, the row is sent to UpdateTicket, and only on success is the
        /// tracking flag saved and the saved screen shown.
        /// </summary>
        private void btnSave_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (tblMngl.IsMultiSelection)
            {
                SaveMultiple();
                return;
            }
            if (tblMngl.GetSelectedRow == null)
                return;

            var rw = tblMngl.GetSelectedRow;
            // Deep copy of the row as it was before the edits below.
            var old = (JObject)rw.DeepClone();
            // The tracking flag belongs to the pair of ticket and selected inspection.
            var beghgID = tblBeghg.GetSelectedRow.GetString("ID_Beghg");
            var verfolgen = chxVerfolgen.IsChecked;
            rw["MangelBez"] = ticketBezeichnung.Text;
            rw["MangelBeschr"] = ticketbeschreibung.Text;
            // Unlike SaveMultiple, an unselected combobox writes null here, clearing that field on
            // the ticket.
            rw["BGwrk_ID"] = ticketGewerk.SelectedIndex >= 0 ? (ticketGewerk.SelectedItem as JObject)["ID_BGwrk"] : null;
            rw["VerEi_ID"] = ticketVergabeEinheit.SelectedIndex >= 0 ? (ticketVergabeEinheit.SelectedItem as JObject)["ID_VerEi"] : null;
            rw["Perso_ID"] = ticketErstell.SelectedIndex >= 0 ? (ticketErstell.SelectedItem as JObject)["ID_Perso"] : null;
            rw["Firma_ID"] = ticketErstellFirma.SelectedIndex >= 0 ? (ticketErstellFirma.SelectedItem as JObject)["ID_Firma"] : null;
            rw["MglKa_ID"] = ticketKateg.SelectedIndex >= 0 ? (ticketKateg.SelectedItem as JObject)["ID_MglKa"] : null;
            rw["MglPr_ID"] = ticketPrio.SelectedIndex >= 0 ? (ticketPrio.SelectedItem as JObject)["ID_MglPr"] : null;
            rw["WeSta_ID_Abarbeitung"] = ticketStatus.SelectedIndex >= 0 ? (ticketStatus.SelectedItem as JObject)["ID_WeSta"] : null;
            // Type and its display text are read from the selected type item without the index
            // check used on the other fields.
            rw["MglTy_ID"] = (ticketTyp.SelectedItem as JObject)["ID_MglTy"];
            rw["MglStatus"] = ticketStatus.SelectedIndex >= 0 ? (ticketStatus.SelectedItem as JObject)["MglStatus"].ToString() : null;
            rw["VerEi"] = ticketVergabeEinheit.SelectedIndex >= 0 ? (ticketVergabeEinheit.SelectedItem as JObject)["VergabeName"].ToString() : null;
            rw["Typ"] = (ticketTyp.SelectedItem as JObject)["Typ"];

            // Stored in the row so the Verfolgen column reflects the checkbox.
            rw["verfolgen"] = verfolgen;

            if (DatabaseHandler.UpdateTicket(rw["ID_Mngel"].ToString(), rw))
            {
                // The tracking flag is written only after the ticket update succeeded.
                DatabaseHandler.UpdateTicketVerfolgen(rw["ID_Mngel"].ToString(), beghgID, verfolgen);
                Globals.SavedScreen();
            }
            else
            {
                rw = old;
                // Reports the failure and refers to the log.
                MessageBox.Show("Speichern konnte nicht abgeschlossen werden, bitte Log prüfen!", "Fehler speichern");
            }   
        }
        /// <summary>
        /// Replaces the locations of every selected ticket with one location per selected tree
        /// part. For each part it walks up through the parents and files every ID by its leading
        /// three characters into the matching argument of SetMangelLokation, then refreshes the
        /// row's Geb, Eta and Rau from the stored locations.
        /// </summary>
        private void SaveMultiGebStruct()
        {
            var lst = treeViewGeb.multiSelected;
            var rws = tblMngl.GetSelecetedRows;
            var r = true;
            foreach (var rw in rws)
            {
                var id = rw["ID_Mngel"].ToString();
                // All existing locations are removed first, so saving replaces them instead of
                // adding duplicates.
                DatabaseHandler.ResetMangelLokation(id);
                
                foreach (var part in lst)
                {
                    string geb = "";
                    string baab = "";
                    string eta = "";

                    string mkt_GEb = "";
                    string mkt_BaAb = "";

                    string pla = "";
                    // The ID prefix picks the slot, e.g. a part starting with "113" fills eta, and
                    // the walk below fills its "112" and "111" ancestors; slots with no matching
                    // ID stay "".
                    if (part.ID.StartsWith("111"))
                        geb = part.ID;
                    if (part.ID.StartsWith("112"))
                        baab = part.ID;
                    if (part.ID.StartsWith("113"))
                        eta = part.ID;
                    if (part.ID.StartsWith("123"))
                        pla = part.ID;
                    if (part.ID.StartsWith("114"))
                        mkt_GEb = part.ID;
                    if (part.ID.StartsWith("117"))
                        mkt_BaAb = part.ID;

                    TreePart parent = part;
                    // Walks up until GetParent finds no parent in the tree's part list, so every
                    // ancestor level is collected.
                    while (parent != null)
                    {
                        parent = parent.GetParent(treeViewGeb.ListTreeParts);
                        if (parent != null)
                        {
                            if (parent.ID.StartsWith("111"))
                                geb = parent.ID;
                            if (parent.ID.StartsWith("112"))
                                baab = parent.ID;
                            if (parent.ID.StartsWith("113"))
                                eta = parent.ID;
                            if (parent.ID.StartsWith("123"))
                                pla = parent.ID;
                            if (parent.ID.StartsWith("114"))
                                mkt_GEb = parent.ID;
                            if (parent.ID.StartsWith("117"))
                                mkt_BaAb = parent.ID;
                        }
                    }


                    // One call per selected part, so selecting two rooms stores two locations for
                    // the ticket.
                    DatabaseHandler.SetMangelLokation(id, geb, baab, eta, pla, mkt_GEb, mkt_BaAb);

                    if (r)
                    {
                        // The row's display fields are refreshed from the first location record
                        // returned.
                        var all = DatabaseHandler.GetMangelLokationFromID(id);

                        if (all.Count > 0)
                        {
                            var obj = all[0];
                            // These keys match the Gebäude, Etage and Raum columns of the ticket
                            // table.
                            rw["Geb"] = obj["GebName"];
                            rw["Eta"] = obj["EtaName"];
                            rw["Rau"] = obj["Raum"];
                        }

                    }
                }
                
            }

            if (r)
            {
                Globals.SavedScreen();
            }
            else
            {
                MessageBox.Show("Es gab beim Speichern der Location eines Tickets einen Fehler, bitte prüfen Sie die Eingaben.", "Speichern");
            }
        }

        /// <summary>
        /// Dupliziert den ausgewählten Mangel
        /// </summary>
        private void btnDuplicate_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Needs a selected ticket; the inspection row is captured as well so the copy can be
            // linked to it.
            if (tblMngl.GetSelectedRow == null)
                return;
            var rw = tblMngl.GetSelectedRow;
            var beghg = tblBeghg.GetSelectedRow;
            LoadingScreen(true);
            // The original is reloaded from the database on a background thread, so the copy takes
            // the stored values, not unsaved edits in the editor.
            Thread thr = new Thread(() =>
            {
                var orig = DatabaseHandler.GetMangelFromID(rw["ID_Mngel"].ToString());
                // The copy gets "Duplikat-" before the original title and carries over its
                // description, person, trade, award unit, priority, status, category, type and
                // location string; the original's ID is passed as well.
                var newMangel = DatabaseHandler.CreateTicket(
                    "Duplikat-" + orig["MangelBez"], orig["MangelBeschr"].ToString(), orig.GetInt("Perso_ID"),
                    orig.GetInt("BGwrk_ID"), orig.GetInt("VerEi_ID"), orig.GetInt("MglPr_ID"),
                    orig.GetInt("WeSta_ID_Abarbeitung"), orig.GetInt("MglKa_ID"), orig.GetInt("MglTy_ID"),
                    orig["mangel_loc"].ToString(), orig["ID_Mngel"].ToString(), "");
                this.Dispatcher.Invoke(() =>
                {
                    // Links the new ticket to the inspection captured at click time, with tracking
                    // set to false.
                    DatabaseHandler.SetTicketBegehung(newMangel["ID_Mngel"].ToString(), beghg["ID_Beghg"].ToString(), false);
                    // The new row is added to the filtered list when that list has entries and
                    // lacks it, and to the full item source when that lacks it, and then it is
                    // selected.
                    if (!tblMngl.GetFilteredItems().Contains(newMangel) && tblMngl.GetFilteredItems().Count > 0)
                        tblMngl.GetFilteredItems().Add(newMangel);
                    if (!tblMngl.itemsSource.Contains(newMangel))
                        tblMngl.itemsSource.Add(newMangel);
                    
                    tblMngl.SetSelectedByPropertyName("ID_Mngel", newMangel["ID_Mngel"].ToString());
                    LoadingScreen(false);
                });
            });
            thr.Start();
        }

        /// <summary>
        /// Appends the chosen template text and a line break to the description, then clears the
        /// selection so the same template can be chosen again; the index guard at the top makes
        /// that reset's own selection change a no-op.
        /// </summary>
        private void ticketBeschVorlage_OnSelectionChanged(object sender, CustomCombobox.Selection e)
        {
            if (ticketBeschVorlage.SelectedIndex < 0)
                return;
            var vorlage = (ticketBeschVorlage.SelectedItem as JObject)["Beschreibung"].ToString();
            ticketbeschreibung.Text += vorlage + Environment.NewLine;
            ticketBeschVorlage.SelectedIndex = -1;
        }
        /// <summary>
        /// Same drop pipeline as MangelGridDrop, but the pictures are attached to the selected
        /// inspection and the inspection picture grid is reloaded afterwards.
        /// </summary>
        private void BegehungGridDrop(object sender, DragEventArgs e)
        {
            if (tblBeghg.GetSelectedRow == null)
                return;
            // The inspection row is captured at drop time, so its ID decides where every upload
            // goes.
            var rw = tblBeghg.GetSelectedRow;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var doc = AppDomain.CurrentDomain.BaseDirectory + "/DownloadFiles";
                LoadingScreen(true);

                Thread thr = new Thread(() =>
                {
                    var data = e.Data.GetData(DataFormats.FileDrop) as string[];
                    List<string> filesToUpload = new List<string>();
                    foreach (var file in data.ToList())
                    {
                        FileInfo fi = new FileInfo(file);
                        // As in the ticket drop, only .jpg, .png and .jpeg files continue,
                        // compared case-insensitively.
                        if (fi.Extension.ToLower() != ".jpg" && fi.Extension.ToLower() != ".png" && fi.Extension.ToLower() != ".jpeg")
                            continue;
                        var index = data.ToList().IndexOf(file) + 1;
                        LoadingScreen(true, index, data.ToList().Count, "Kopiere Daten...");
                        if (System.IO.File.Exists(doc + "/" + fi.Name))
                        {
                            if (MessageBox.Show("Diese Datei existiert bereits, möchten Sie diese ersetzen?", "Kopieren", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                                continue;
                        }
                        try
                        {
                            System.IO.File.Copy(file, doc + "/" + fi.Name, true);
                            // The same 1,024,000-byte limit and ResizeImage2 call with 1024 as in
                            // MangelGridDrop.
                            if (fi.Length > 1024000)
                            {
                                System.IO.File.WriteAllBytes(doc + "/" + fi.Name, Globals.ResizeImage2(System.IO.File.ReadAllBytes(file), 1024));
                            }
                            filesToUpload.Add(doc + "/" + fi.Name);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Auf die Datei " + fi.Name + " kann derzeit nicht zugegriffen werden, bitte schließen Sie diese vorher und kopieren Sie die Dateien erneut.");
                            break;
                        }
                    }
                    LoadingScreen(false);

                    var uploaded = new List<string>();
                    LoadingScreen(true, 0, filesToUpload.Count, "Lade Bilder hoch...");
                    foreach (var file in filesToUpload)
                    {
                        var newFile = file.Replace(".MP4", "-skaliert.MP4");
                        JObject files = new JObject()
                                {
                                    { "File", newFile},
                                    { "Up", true},
                                };

                        FileInfo fi = new FileInfo(newFile);
                        var fname = fi.Name.Replace("." + fi.Extension.Replace(".", ""), "");
                        files.Add("Filename", fname);
                        var ext = fi.Extension.Replace(".", "").ToUpper();
                        files.Add("Ext", fi.Extension.Replace(".", "").ToUpper());
                        var type = "PD-D-05";
                        if (ext == ".MP4" || ext == ".AVI")
                        {
                            type = "PK-D-01";
                        }
                        var md5 = Globals.zFktGetMD5(fi.FullName);
                        files.Add("Md5", md5);
                        // The inspection ID goes into the slot the ticket drop leaves empty, and
                        // the ticket slot gets an empty string.
                        if (Globals.UploadExternDrohneFile(files, newFile, type, true, Globals.auftragSettings.AufGw_ID.ToString(), null, rw["ID_Beghg"].ToString(), "", "00", "Begehung Bild Anhang"))
                        {
                            uploaded.Add(file);
                        }
                    }

                    // Sets the inspection row's "Bilder" flag, shown in its "Beg. Bilder" column.
                    if (uploaded.Count > 0)
                        rw["Bilder"] = true;

                    this.Dispatcher.Invoke(() =>
                    {
                        if (uploaded.Count != filesToUpload.Count)
                            MessageBox.Show("Es wurden " + uploaded.Count.ToString() + " Bilder in den Mangel integriert.", "Bilder Upload");
                        // Reloads the inspection's pictures, which also rebinds their link-break
                        // handler to BegehungPicLinkBreak.
                        SetupBegehungPictures(rw["ID_Beghg"].ToString());
                        LoadingScreen(false);
                    });
                });
                thr.Start();
            }
        }
        /// <summary>
        /// Same ticket picture pipeline as MangelGridDrop, except that the grid is reloaded through
        /// SetupPictures, whose controls use PicCtrl_OnLinkBreak.
        /// </summary>
        private void Grid_Drop(object sender, DragEventArgs e)
        {
            if (tblMngl.GetSelectedRow == null)
                return;
            var rw = tblMngl.GetSelectedRow;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                var doc = AppDomain.CurrentDomain.BaseDirectory + "/DownloadFiles";
                LoadingScreen(true);

                Thread thr = new Thread(() =>
                {
                    var data = e.Data.GetData(DataFormats.FileDrop) as string[];
                    List<string> filesToUpload = new List<string>();
                    foreach (var file in data.ToList())
                    {
                        FileInfo fi = new FileInfo(file);
                        if (fi.Extension.ToLower() != ".jpg" && fi.Extension.ToLower() != ".png" && fi.Extension.ToLower() != ".jpeg")
                            continue;
                        var index = data.ToList().IndexOf(file) + 1;
                        LoadingScreen(true, index, data.ToList().Count, "Kopiere Daten...");
                        if (System.IO.File.Exists(doc + "/" + fi.Name))
                        {
                            if (MessageBox.Show("Diese Datei existiert bereits, möchten Sie diese ersetzen?", "Kopieren", MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                                continue;
                        }
                        try
                        {
                            System.IO.File.Copy(file, doc + "/" + fi.Name, true);
                            if (fi.Length > 1024000)
                            {
                                System.IO.File.WriteAllBytes(doc + "/" + fi.Name, Globals.ResizeImage2(System.IO.File.ReadAllBytes(file), 1024));
                            }
                            filesToUpload.Add(doc + "/" + fi.Name);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Auf die Datei " + fi.Name + " kann derzeit nicht zugegriffen werden, bitte schließen Sie diese vorher und kopieren Sie die Dateien erneut.");
                            break;
                        }
                    }
                    LoadingScreen(false);
                    
                    var uploaded = new List<string>();
                    LoadingScreen(true, 0, filesToUpload.Count, "Lade Bilder hoch...");
                    foreach (var file in filesToUpload)
                    {
                        var newFile = file.Replace(".MP4", "-skaliert.MP4");
                        JObject files = new JObject()
                                {
                                    { "File", newFile},
                                    { "Up", true},
                                };

                        FileInfo fi = new FileInfo(newFile);
                        var fname = fi.Name.Replace("." + fi.Extension.Replace(".", ""), "");
                        files.Add("Filename", fname);
                        var ext = fi.Extension.Replace(".", "").ToUpper();
                        files.Add("Ext", fi.Extension.Replace(".", "").ToUpper());
                        var type = "PD-D-05";
                        if (ext == ".MP4" || ext == ".AVI")
                        {
                            type = "PK-D-01";
                        }
                        var md5 = Globals.zFktGetMD5(fi.FullName);
                        files.Add("Md5", md5);
                        // Ticket ID in the ticket slot and an empty inspection slot, as in
                        // MangelGridDrop.
                        if (Globals.UploadExternDrohneFile(files, newFile, type, true, Globals.auftragSettings.AufGw_ID.ToString(),null, "", rw["ID_Mngel"].ToString(),"00","Ticket Bild Anhang"))
                        {
                            uploaded.Add(file);
                        }
                    }

                    if (uploaded.Count > 0)
                        rw["Bilder"] = true;

                    this.Dispatcher.Invoke(() =>
                    {
                        if (uploaded.Count != filesToUpload.Count)
                            MessageBox.Show("Es wurden " + uploaded.Count.ToString() + " Bilder in den Mangel integriert.", "Bilder Upload");
                        // SetupPictures does not touch the placement button, unlike
                        // SetupMangelPictures.
                        SetupPictures(rw["ID_Mngel"].ToString());
                        LoadingScreen(false);
                    });
                });
                thr.Start();
            }
        }

        /// <summary>
        /// Same four-per-row layout of ticket pictures as SetupMangelPictures, but with
        /// PicCtrl_OnLinkBreak as the link-break handler and without changing the placement button.
        /// </summary>
        private void SetupPictures(string mngl)
        {
            pictureStack.Children.Clear();
            pictureStack.RowDefinitions.Clear();
            RowDefinition rd = new RowDefinition();
            pictureStack.RowDefinitions.Add(rd);
            var pics = DatabaseHandler.GetMangelPictures(mngl);
            var x = 0;
            var y = 0;
            foreach (var p in pics)
            {
                var uc = new CustomPictureControl();
                uc.DvDok = p["ID_DvDok"].ToString();
                uc.DvCon = p["ID_DvCon"].ToString();
                uc.Title = p["Bezeichnung"].ToString();
                uc.Description = p["Bemerkung"].ToString();
                uc.EinstellDatum = p["DatumErstell"].ToString();
                uc.OnLinkBreak += PicCtrl_OnLinkBreak;
                uc.OnFullScreen += PicCtrl_OnFullScreen;
                pictureStack.Children.Add(uc);
                Grid.SetColumn(uc, x);
                Grid.SetRow(uc, y);
                x++;
                if (x == 4)
                {
                    y++;
                    RowDefinition rdd = new RowDefinition();
                    pictureStack.RowDefinitions.Add(rdd);
                    x = 0;
                }
            }
        }

        /// <summary>
        /// Breaks a picture's link to the selected ticket. When CanPictureLinkBreak reports that
        /// the link may not be broken, a timed confirmation can still allow it; otherwise a normal
        /// yes/no prompt decides.
        /// </summary>
        private void PicCtrl_OnLinkBreak(object sender)
        {
            var ctrl = sender as CustomPictureControl;
            if (ctrl.DvCon.Length < 1)
                return;
            if (tblMngl.GetSelectedRow == null)
                return;
            var mngl = tblMngl.GetSelectedRow["ID_Mngel"].ToString();
            
            if (!DatabaseHandler.CanPictureLinkBreak(ctrl.DvCon, mngl))
            {
                // MessageBoxTimer shows a delete warning with confirm and cancel buttons, and its
                // Result tells whether the user confirmed.
                Windows.MessageBoxTimer msg = new Windows.MessageBoxTimer("Löschen", 
                    "Wenn sie dieses Bild löschen, kann es nicht mehr aufgefunden werden. Das Bedeutet, das Bild wäre für immer entfernt und kann nicht wiederverwendet werden! Möchten Sie dies wirklich tun?", 
                    "Warning", "Löschen", "Abbrechen", 5);
                msg.ShowDialog();

                if (!msg.Result)
                    return;
                // After confirmation the link is broken even though the check refused it, and the
                // grid is reloaded.
                DatabaseHandler.BreakPictureLink(ctrl.DvCon, mngl);
                SetupPictures(mngl);
                return;
            }

            // The ordinary case: the link is removed only when the user answers Yes.
            if (MessageBox.Show("Möchten Sie den Link des Bildes wirklich von diesem Ticket entfernen?", "Link brechen", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                DatabaseHandler.BreakPictureLink(ctrl.DvCon, mngl);
                SetupPictures(mngl);
            }
        }

        /// <summary>
        /// Saves the inspection's title, description, start and end texts as typed; only after the
        /// database accepts them are they copied into the row so the table shows them.
        /// </summary>
        private void btnBeghSave_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (tblBeghg.GetSelectedRow == null)
                return;

            var beghg = tblBeghg.GetSelectedRow;
            
            if(DatabaseHandler.UpdateBegehung(beghg["ID_Beghg"].ToString(), beghBez.Text, beghBes.Text, start.Text, ende.Text))
            {
                beghg["Titel"] = beghBez.Text;
                beghg["Beschreibung"] = beghBes.Text;
                beghg["ZeitwertStart"] = start.Text;
                beghg["ZeitwertEnde"] = ende.Text;
            }
            else
            {
                MessageBox.Show("Die Änderungen konnten nicht gespeichert werden! Ein Log wurde bereits geschrieben", "Fehler");
            }
        }
        /// <summary>
        /// Delegates report creation for the ticket table to the static TicketManagement instance;
        /// the loading screen is shown after that call returns and is not hidden here.
        /// </summary>
        private void CreateBericht(string vorlage, string bez, string besch, string zsf,  string filename, bool order)
        {
            TicketManagement.ticketManagement.CreateBericht(tblMngl, vorlage, bez, besch, zsf, filename, order);

            LoadingScreen(true);
        }

        /// <summary>
        /// Saves the tree selection as the ticket's location. It returns when nothing in the tree
        /// is selected, and with several tickets selected it delegates to SaveMultiGebStruct.
        /// </summary>
        private void CustomButton_MouseUp_2(object sender, MouseButtonEventArgs e)
        {
            var lst = treeViewGeb.multiSelected;
            if (lst.Count < 1)
                return;
            if (tblMngl.IsMultiSelection)
            {
                SaveMultiGebStruct();
                return;
            }
            var rw = tblMngl.GetSelectedRow;
            if (rw == null)
                return;
            var id = rw["ID_Mngel"].ToString();
            // Existing locations are cleared first, so the tree selection replaces them.
            DatabaseHandler.ResetMangelLokation(id);
            var r = true;

            foreach (var part in lst)
            {
                string geb = "";
                string baab = "";
                string eta = "";
                string mkt_GEb = "";
                string mkt_BaAb = "";
                string pla = "";
                // The ID prefix decides which SetMangelLokation argument the part fills; the
                // parent walk below fills the ancestor levels the same way.
                if (part.ID.StartsWith("111"))
                    geb = part.ID;
                if (part.ID.StartsWith("112"))
                    baab = part.ID;
                if (part.ID.StartsWith("113"))
                    eta = part.ID;
                if (part.ID.StartsWith("123"))
                    pla = part.ID;
                if (part.ID.StartsWith("114"))
                    mkt_GEb = part.ID;
                if (part.ID.StartsWith("117"))
                    mkt_BaAb = part.ID;

                TreePart parent = part;
                while (parent != null)
                {
                    // GetParent searches the tree's part list; the loop ends when a part has no
                    // parent there.
                    parent = parent.GetParent(treeViewGeb.ListTreeParts);
                    if (parent != null)
                    {
                        if (parent.ID.StartsWith("111"))
                            geb = parent.ID;
                        if (parent.ID.StartsWith("112"))
                            baab = parent.ID;
                        if (parent.ID.StartsWith("113"))
                            eta = parent.ID;
                        if (parent.ID.StartsWith("123"))
                            pla = parent.ID;
                        if (parent.ID.StartsWith("114"))
                            mkt_GEb = parent.ID;
                        if (parent.ID.StartsWith("117"))
                            mkt_BaAb = parent.ID;
                    }
                }


                // One location record per selected part.
                DatabaseHandler.SetMangelLokation(id, geb, baab, eta, pla, mkt_GEb, mkt_BaAb);

            }

            if (r)
            {
                Globals.SavedScreen();
                // The row's location columns are refreshed once, from the first location record
                // after all parts have been stored.
                var all = DatabaseHandler.GetMangelLokationFromID(id);

                if (all.Count > 0)
                {
                    var obj = all[0];
                    rw["Geb"] = obj["GebName"];
                    rw["Eta"] = obj["EtaName"];
                    rw["Rau"] = obj["Raum"];
                }
            }
            else
            {
                MessageBox.Show("Es gab beim Speichern der Location des Tickets einen Fehler, bitte prüfen Sie die Eingaben.", "Speichern");
            }
            
        }

        /// <summary>
        /// Forwards export progress, including the nested child progress, to the loading screen.
        /// </summary>
        private void Exp_zOnProgressChanged(object sender, zClassPDFExport.zClassPDFExport.zPdfProgress e)
        {
            LoadingScreen(true, e.ProgressInt, e.ProgressMaxInt, e.ProgressText, e.ChildProgressInt, e.ChildProgressMaxInt);
        }

        /// <summary>
        /// Opens the report dialog only when the ticket table has rows and its filter still shows
        /// at least one; if the dialog does not confirm output, nothing is created.
        /// </summary>
        private void CustomButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (tblMngl.itemsSource == null)
                return;
            if (tblMngl.itemsSource.Count < 1 || tblMngl.GetFilteredItems().Count < 1)
                return;

            Windows.ExportBericht exp = new Windows.ExportBericht();
            exp.ShowDialog();
           
            if (!exp.BerichtAusgabe)
                return;

            // The summary is trimmed before it is passed on; the other dialog values go as they
            // are.
            CreateBericht(exp.VorlageID, exp.BerichtName, exp.BerichtBezeichnung, exp.BerichtZusammenfassung.Trim(), exp.FileName, exp.OrderHausEtRau);
        }

        /// <summary>
        /// Lets the user pick a Kolli for the selected ticket, links it and reloads the ticket's
        /// Kolli table; a failed link only shows a message.
        /// </summary>
        private void tbnMnglKolliAdd_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var rw = tblMngl.GetSelectedRow;
            if (rw == null)
                return;
            Windows.Kolli_Übersicht sr = new Windows.Kolli_Übersicht();
            sr.ShowDialog();
            // Both null and an empty ID count as a cancelled dialog.
            if (sr.SelectedKolliID == null || sr.SelectedKolliID.IsEmptyOrNull())
                return;
            if (DatabaseHandler.LinkKolliMangel(sr.SelectedKolliID, rw["ID_Mngel"].ToString()))
            {
                var kollis = DatabaseHandler.GetKollisFromMangel(rw["ID_Mngel"].ToString());
                mnglKolli.SetData(kollis);
            }
            else
            {
                MessageBox.Show("Etwas lief schief! Bitte versuchen Sie es erneut!", "Fehler");
            }


        }

        /// <summary>
        /// Creates a new ticket for the selected inspection on a background thread, then adds it to
        /// the ticket table and selects it on the UI thread.
        /// </summary>
        private void CustomButton_MouseUp_1(object sender, MouseButtonEventArgs e)
        {
            if (tblBeghg.GetSelectedRow == null)
                return;
            var beghgID = tblBeghg.GetSelectedRow.GetString("ID_Beghg");
            LoadingScreen(true);
            Thread thr = new Thread(() =>
                {
                    var newMngl = DatabaseHandler.CreateTicket("Neues Ticket", Globals.auftragSettings.AufGw_ID.ToString(), beghgID);
                    // A null result means creation failed; the thread ends after the message and
                    // the table is left unchanged.
                    if (newMngl == null)
                    {
                        LoadingScreen(false);
                        MessageBox.Show("Es konnte kein Ticket erstellt werden. Ein Log wurde erstellt und verschickt!", "Fehler");
                        return;
                    }
                    this.Dispatcher.Invoke(() =>
                    {
                        // A table without a data source gets an empty list first, so the new row
                        // can be added.
                        if (tblMngl.itemsSource == null)
                        {
                            List<JObject> src = new List<JObject>();
                            tblMngl.SetData(src);
                        }
                        // Trace: with an empty filtered list the first check fails and the second
                        // adds the row to itemsSource; with entries present the first check adds
                        // it to the filtered list and the second is then false.
                        if (!tblMngl.GetFilteredItems().Contains(newMngl) && tblMngl.GetFilteredItems().Count > 0)
                            tblMngl.GetFilteredItems().Add(newMngl);
                        if (!tblMngl.GetFilteredItems().Contains(newMngl))
                            tblMngl.itemsSource.Add(newMngl);
                        tblMngl.SetSelectedByPropertyName("ID_Mngel", newMngl["ID_Mngel"].ToString());
                        LoadingScreen(false);
                    });
                });
            thr.Start();
        }

        /// <summary>
        /// Creates an inspection synchronously on the UI thread and inserts it with the same list
        /// logic as new tickets, then selects it.
        /// </summary>
        private void btnCreaBegh_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var newBegh = DatabaseHandler.CreateBegehung();
            if (tblBeghg.itemsSource == null)
            {
                List<JObject> src = new List<JObject>();
                tblBeghg.SetData(src);
            }
            // The new inspection is added to the filtered list only when that list has entries,
            // and to the item source only when the filtered list still lacks it.
            if (!tblBeghg.GetFilteredItems().Contains(newBegh) && tblBeghg.GetFilteredItems().Count > 0)
                tblBeghg.GetFilteredItems().Add(newBegh);
            if (!tblBeghg.GetFilteredItems().Contains(newBegh))
                tblBeghg.itemsSource.Add(newBegh);
            tblBeghg.SetSelectedByPropertyName("ID_Beghg", newBegh["ID_Beghg"].ToString());
            LoadingScreen(false);
        }

        /// <summary>
        /// Shows where the selected ticket is placed on a plan. It finds the ticket's overlay row,
        /// loads the plan file's details, then downloads and renders the plan PDF, draws the
        /// overlay and opens a display window, all on a background thread.
        /// </summary>
        private void btnVerortung_MouseUp(object sender, MouseButtonEventArgs e)
        {
            var rw = tblMngl.GetSelectedRow;
            if (rw == null)
                return;
            // Single quotes in the ID are doubled before it is interpolated into the SQL literal,
            // so an ID containing ' stays inside the quoted string.
            var mngelID = rw["ID_Mngel"].ToString().Replace("'", "''");
            // Picks overlay rows of this ticket joined with their document and container records,
            // filtered to rows whose DcOvr_ID is null.
            var sql = $@"select * from tblDvConOverlay 
                            left join tblDvDok on tblDvDok.DvCon_ID = tblDvConOverlay.DvCon_ID
                            left join tblDvCon on ID_DvCon = tblDvDok.DvCon_ID
                            where Mngel_ID = '{mngelID}' and DcOvr_ID is null ";
            var plan = DatabaseHandler.sqlClass.zFktGetDataFromSQL(sql).toListJObject();
            // Without an overlay row nothing is shown; the first row is used when there are
            // several.
            if (plan.Count < 1)
                return;
            var dvcon = plan[0]["DvCon_ID"].ToString();
            var man = DatabaseHandler.GetFileInfoFromCon(dvcon);
            // Without file information for the container nothing is shown either.
            if (man.Count < 1)
                return;
            var DvObject = man[0];
            LoadingScreen(true);
            Thread thr = new Thread(() =>
            {
                try
                {
                    LoadingScreen(true, 0, 1, "Lade Plan herunter...");
                    var planFile = Globals.DownloadPDFPlan(dvcon);
                    // An empty path from the download ends the job and hides the loading screen,
                    // with no message.
                    if (planFile == "")
                    {
                        LoadingScreen(false);
                        return;
                    }
                    LoadingScreen(true, 0, 1, "Plan geladen, erstelle Bild aus Plan...");
                    var r = new zClassPDFExport.zClassPDFExport();
                    // zGetPDFImage is given the plan's bytes together with 2048 and 1; the result
                    // holds the image at index 0 and a Point at index 1, which is passed on to the
                    // overlay drawing.
                    var imgRes = r.zGetPDFImage(System.IO.File.ReadAllBytes(planFile), 2048, 1);
                    Image img = imgRes[0] as Image;

                    LoadingScreen(true, 0, 1, "Bild erstellt, zeichen Overlay...");
                    // The overlay coordinates come from the overlay row as integers; int.Parse
                    // throws on a non-numeric value, which the catch below logs.
                    var x = int.Parse(plan[0]["PosX1"].ToString());
                    var y = int.Parse(plan[0]["PosY1"].ToString());
                    var x1 = int.Parse(plan[0]["PosX2"].ToString());
                    var y1 = int.Parse(plan[0]["PosY2"].ToString());
                    var r2 = (Point) imgRes[1];
                    // System.Windows.Rect(x, y, width, height) receives PosX2 and PosY2 in its
                    // width and height positions.
                    img = Globals.DrawOverlayOnPlanImg(img, plan[0]["Typ"].ToString(), new System.Windows.Rect(x,y,x1,y1), r2, 50);

                    // The bitmap conversion and the window run on the main window's dispatcher,
                    // since WPF objects must be created on the UI thread.
                    MainWindow.MainView.Dispatcher.Invoke(() =>
                    {
                        BitmapImage bmpImg = ConvertToBitmapImage(img);
                        var win = new Windows.Verortung_Anzeige();
                        win.verortungImg.Source = bmpImg;
                        win.PlanName.Text = DvObject["Bemerkung"].ToString();
                        win.PlanBez.Text = DvObject["Bezeichnung"].ToString();
                        win.ShowDialog();
                        LoadingScreen(false);
                    });
                }
                catch (Exception ex)
                {
                    // Errors are only logged and the loading screen hidden; the user sees no
                    // message.
                    Globals.WriteToLog(ex, "btnVerortung_MouseUp");
                    LoadingScreen(false);
                }
                
            });
            thr.Start();
        }

        /// <summary>
        /// Converts a System.Drawing image into a WPF BitmapImage by encoding it as PNG into memory
        /// and loading that stream.
        /// </summary>
        public static BitmapImage ConvertToBitmapImage(Image image)
        {
            using (var memory = new System.IO.MemoryStream())
            {
                image.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                // Rewinds the stream after writing, otherwise the bitmap would start reading at
                // the end and get no data.
                memory.Position = 0;
                var bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = memory;
                // OnLoad decodes the whole image during EndInit, so the bitmap keeps working after
                // the using block disposes the stream.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();

                return bitmapImage;
            }
        }
    }
}
