/*
 * Drives a WPF page for a project's bills of quantities: a table of the project's LVs, a tree of
 * the positions of the chosen LV, edit fields for the LV header, its contract and the clicked
 * position, and grids of that position's quantities and main parts. When the page becomes visible
 * it loads the lookup lists and the LV table. Selecting an LV row calls ReloadSetupTree, which
 * rebuilds the tree from flat database rows and loads the numbering pattern into bqLevelPattern;
 * clicking a node fills the position fields and loads its grids on a worker thread. Dragging a
 * node renumbers the siblings at its new place and their descendants, and after a parent change
 * also the siblings left behind; the UPDATE statements run only after the user confirms. Save and
 * delete buttons read control values on the UI thread, run database calls on background threads,
 * and then reload the tree or close the loading screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ExtensionMethods;
using KostenberechnungWPF.Controls;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaktionslogik für Leistungsverzeichnis_ProjektLV.xaml
    /// </summary>
    public partial class Leistungsverzeichnis_ProjektLV : UserControl
    {
        /// <summary>
        /// Holds the most recently constructed instance. The constructor overwrites it with this,
        /// so after the static initializer it points at the initializer's own object until another
        /// instance is created.
        /// </summary>
        public static Leistungsverzeichnis_ProjektLV leistungsverzeichnis_ProjektLV = new Leistungsverzeichnis_ProjektLV();

        /// <summary>
        /// Tree data of the node shown in the position fields. TreeLV_OnTreeClicked compares
        /// against it to skip reloading the same node, and the position save button writes to this
        /// node. It stays null until the first click, and while it is null that save button returns
        /// at once.
        /// </summary>
        private KostenberechnungWPF.Controls.CustomTreeView.TreePart lastSelectedTreepart;
        /// <summary>
        /// Visual part of that same node, passed to the tree's colour setters when the position is
        /// saved.
        /// </summary>
        private Controls.CustomTreeViewPart treePartView;

        /// <summary>
        /// Choices for cbxPosStat. IntID -1 stands for a position without LvPSt_ID, because the
        /// click handler and ResetTexte map an empty status to -1 before looking the item up by
        /// IntID. The other IntIDs must equal the LvPSt_ID values stored with positions, otherwise
        /// the lookup yields null and nothing is selected.
        /// </summary>
        private List<CustomCombobox.ComboBoxItemClass> posStatus = new List<CustomCombobox.ComboBoxItemClass>() {
                    new CustomCombobox.ComboBoxItemClass( "", "", -1 ){ IntID = -1, Name = "Keinen" },
                    new CustomCombobox.ComboBoxItemClass( "", "", -1 ){ IntID = 1991000000, Name = "Angelegt" },
                    new CustomCombobox.ComboBoxItemClass( "", "", -1 ){ IntID = 1991000001, Name = "Bearbeitet" },
                    new CustomCombobox.ComboBoxItemClass( "", "", -1 ){ IntID = 1991000002, Name = "Abgeschlossen" },
                    new CustomCombobox.ComboBoxItemClass( "", "", -1 ){ IntID = 1991000003, Name = "Ungültig" },
                    new CustomCombobox.ComboBoxItemClass( "", "", -1 ){ IntID = 1991000004, Name = "Fertig" }
                };

        /// <summary>
        /// Starts empty and gets one entry per public static property of System.Drawing.Color in
        /// the constructor. Entries are matched by Name against a position's statusColor, and the
        /// chosen ColorName is what the position save passes on.
        /// </summary>
        private List<CustomComboboxItem> colorState = new List<CustomComboboxItem>()
        {
                    
                };
        /// <summary>
        /// Columns of tblProjLV. The binders equal the property names of GridRowPrjLvPos, because
        /// ReloadLV feeds that table with those objects serialized to JSON.
        /// </summary>
        private List<Globals.ColumnData> KG1Columns = new List<Globals.ColumnData>()
                {
                    new Globals.ColumnData("Bezeichnung", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left),
                    new Globals.ColumnData("Projekt Phase", "ProjektPhase", DataGridContentStyle.DataContent_DataGrid_Left)
                };
        /// <summary>
        /// Columns of the quantity grid. In the click handler each Binder also serves as the column
        /// name read from the quantity rows, so a renamed Binder must still exist as a column of
        /// that query result.
        /// </summary>
        private List<Globals.ColumnData> KG2Columns = new List<Globals.ColumnData>()
                {
                    new Globals.ColumnData("AllplanID", "AllplanID", DataGridContentStyle.DataContent_DataGrid_Left),
                    new Globals.ColumnData("AllplanSchicht", "AllplanSchicht", DataGridContentStyle.DataContent_DataGrid_Left),
                    new Globals.ColumnData("AlllanNr", "AllplanTlNr", DataGridContentStyle.DataContent_DataGrid_Left),
                    new Globals.ColumnData("AllplanTopo", "AllplanTopologie", DataGridContentStyle.DataContent_DataGrid_Left),
                    new Globals.ColumnData("AllplanEinheit", "AllplanEinheit", DataGridContentStyle.DataContent_DataGrid_Left),
                    new Globals.ColumnData("AllplanMenge", "AllplanMenge", DataGridContentStyle.DataContent_DataGrid_Left),
                    new Globals.ColumnData("AllplanAbmessung", "AllplanAbmessung", DataGridContentStyle.DataContent_DataGrid_Left ),
                    new Globals.ColumnData("LvMenge", "LvMenge", DataGridContentStyle.DataContent_DataGrid_Left),
                    new Globals.ColumnData("MengenKategorie", "HobCodeText", DataGridContentStyle.DataContent_DataGrid_Left),
                    new Globals.ColumnData("MengeImportDate", "MengeImportDate", DataGridContentStyle.DataContent_DataGrid_Left),
                    new Globals.ColumnData("AllplanMengeFile", "AllplanMengeFile", DataGridContentStyle.DataContent_DataGrid_Left)
                };
        /// <summary>
        /// Columns of the main-part grid, used the same way: each Binder is read as a column of the
        /// main-part rows.
        /// </summary>
        private List<Globals.ColumnData> KG3Columns = new List<Globals.ColumnData>()
                {
                    new Globals.ColumnData("TeileNr", "TeileNr", DataGridContentStyle.DataContent_DataGrid_Left, 120),
                    new Globals.ColumnData("Bezeichnung", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left) { },
                    new Globals.ColumnData("Menge", "Menge", DataGridContentStyle.DataContent_DataGrid_Left, 120),
                };
        /// <summary>
        /// Columns of the numbering pattern table. The keys name, typ, Sort and length are also
        /// read from the pattern rows by the detail fields and by the renumbering code.
        /// </summary>
        private List<Globals.ColumnData> KG4Columns = new List<Globals.ColumnData>()
                {
                    new Globals.ColumnData("Name", "name", DataGridContentStyle.DataContent_DataGrid_Left, 120),
                    new Globals.ColumnData("Typ", "typ", DataGridContentStyle.DataContent_DataGrid_Left) { },
                    new Globals.ColumnData("Sortierung", "Sort", DataGridContentStyle.DataContent_DataGrid_Left, 120),
                    new Globals.ColumnData("Länge", "length", DataGridContentStyle.DataContent_DataGrid_Left, 120),
                };
        /// <summary>
        /// Numbering pattern of the current LV, replaced by ReloadSetupTree. The renumbering
        /// methods look rows up by typ (Lot, BoQLevel, Item) or by Sort (0, 1, 2) and read length,
        /// startLevel/stepLevel and startItem/stepItem from them. While the list is empty, the drag
        /// handler returns before any renumbering.
        /// </summary>
        private List<Newtonsoft.Json.Linq.JObject> bqLevelPattern = new List<Newtonsoft.Json.Linq.JObject>();


        /// <summary>
        /// Fills the colour list, binds the fixed choice lists, wires the control events and shows
        /// the numbering pattern table empty until an LV is chosen.
        /// </summary>
        public Leistungsverzeichnis_ProjektLV()
        {
            InitializeComponent();
            leistungsverzeichnis_ProjektLV = this;
            // Each public static property of System.Drawing.Color is a named colour; FromName
            // turns the property name back into that colour, and the result of ToMediaColor is
            // stored as the entry's Color. Proj_ID numbers the entries from 0 in reflection order.
            var props = (typeof(System.Drawing.Color)).GetProperties(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            int i = 0;
            foreach (var prop in props)
            {
                Controls.CustomComboboxItem nn = new Controls.CustomComboboxItem();
                nn.Proj_ID = i;
                nn.Name = prop.Name;
                nn.Color = System.Drawing.Color.FromName( prop.Name ).ToMediaColor();
                nn.ColorName = prop.Name;
                colorState.Add(nn);
                i++;
            }
            // Both choice lists are displayed through their Name property.
            cbxColorState.SetItemsWithBinding(colorState, "Name");
            cbxPosStat.SetItemsWithBinding(posStatus, "Name");

            // The visibility handler does the data loading, so nothing is read from the database
            // until the page is shown.
            this.IsVisibleChanged += Leistungsverzeichnis_ProjektLV_IsVisibleChanged;
            tblProjLV.OnSelectedCell += TblProjLV_OnSelectedCell;
            treeLV.OnTreeClicked += TreeLV_OnTreeClicked;
            // Choosing the creating firm reloads its contact persons into cbxAnsprech.
            cbxErstFirma.SelectionChanged += CbxErstFirma_SelectionChanged;
            treeLV.OnTreepartDragged += TreeLV_OnTreepartDragged;

            tblLvStruktur.OnSelectedCell += TblLvStruktur_OnSelectedCell;

            tblLvStruktur.SetupData(null, KG4Columns);
        }

        /// <summary>
        /// Copies the selected pattern row into the detail text boxes. Every key read here must
        /// exist in the row, since a missing key gives null from the JObject indexer and ToString
        /// then throws.
        /// </summary>
        private void TblLvStruktur_OnSelectedCell(object sender, Controls.CustomTable.SelectedCell e)
        {
            if (tblLvStruktur.GetSelectedRow == null)
                return;

            Newtonsoft.Json.Linq.JObject currentLvLevel = tblLvStruktur.GetSelectedRow;
            lvStrName.Text = currentLvLevel["name"].ToString();
            lvStrSort.Text = currentLvLevel["Sort"].ToString();
            lvStrLen.Text = currentLvLevel["length"].ToString();
            lvStrStartLv.Text = currentLvLevel["startLevel"].ToString();
            lvStrStartIt.Text = currentLvLevel["startItem"].ToString();
            lvStrTyp.Text = currentLvLevel["typ"].ToString();
            lvStrNum.Text = currentLvLevel["num"].ToString();
            lvStrStepLv.Text = currentLvLevel["stepLevel"].ToString();
            lvStrStepIt.Text = currentLvLevel["stepItem"].ToString();
        }

        /// <summary>
        /// Runs on both show and hide. The work happens only when the page becomes visible, and the
        /// designer check keeps the database calls from running at design time.
        /// </summary>
        private void Leistungsverzeichnis_ProjektLV_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // NewValue is the boxed bool, whose text in lower case is "false" when the page was
            // hidden.
            if (e.NewValue.ToString().ToLower() == "false")
                return;


            // Firms taking part in the current order (Globals.auftragSettings.AufGw_ID). A firm
            // that occurs in several rows is added once, with the Name of its first row.
            DataTable dtFirm = DatabaseHandler.GetLeistungsVerzeichnisBeteiligteFirmen(Globals.auftragSettings.AufGw_ID.ToString());
            List<CustomCombobox.ComboBoxItemClass> firsts = new List<CustomCombobox.ComboBoxItemClass>();
            foreach(DataRow row in dtFirm.Rows)
            {
                int firmaid = row.RowIntByColumnName("ID_Firma");
                CustomCombobox.ComboBoxItemClass gthis = firsts.Find(x => x.IntID == firmaid);
                if (gthis == null)
                {
                    CustomCombobox.ComboBoxItemClass cbxItem = new CustomCombobox.ComboBoxItemClass("", "", -1);
                    cbxItem.IntID = firmaid;
                    cbxItem.Name = row.RowStringByColumnName("Name");
                    firsts.Add(cbxItem);
                }
            }
            // The same list object backs the three firm comboboxes, so they offer identical
            // choices; ReloadSetupTree later selects each of them by IntID.
            cbxErstFirma.SetItemsWithBinding(firsts, "Name");
            cbxPrüfFirma.SetItemsWithBinding(firsts, "Name");
            cbxAusfFirma.SetItemsWithBinding(firsts, "Name");

            // Position types. The click handler selects an entry by comparing Name with the
            // position's Typ text, so these names must match the stored Typ values exactly.
            cbxPosTyp.SetItemsWithBinding(new List<CustomCombobox.ComboBoxItemClass>()
            {
                new CustomCombobox.ComboBoxItemClass("", "", -1){ Name = "Base", IntID = 0 },
                new CustomCombobox.ComboBoxItemClass("", "", -1){ Name = "Level", IntID = 1 },
                new CustomCombobox.ComboBoxItemClass("", "", -1){ Name = "Position", IntID = 2 },
                new CustomCombobox.ComboBoxItemClass("", "", -1){ Name = "Text", IntID = 3 }
            }, "Name");
            DataTable dtGewerk = DatabaseHandler.GetAllGewerkeLV();
            List<CustomCombobox.ComboBoxItemClass> item2 = new List<CustomCombobox.ComboBoxItemClass>();
            foreach (DataRow row in dtGewerk.Rows)
            {
                CustomCombobox.ComboBoxItemClass cbxItem = new CustomCombobox.ComboBoxItemClass("", "", -1);
                cbxItem.IntID = row.RowIntByColumnName("ID_BGwrk");
                // Display text is the Gewerk ID passed through Globals.FillupStringFrontTo with
                // length 3 and filler "0", then " - " and the Gewerk name. IntID keeps the raw ID
                // that positions store in BGwrk_ID.
                cbxItem.Name = Globals.FillupStringFrontTo(row["ID_BGwrk"].ToString(), 3, "0") + " - " + row["Gewerk"].ToString();
                item2.Add(cbxItem);
            }
            cbxGewerk.SetItemsWithBinding(item2, "Name");
            // Called on every show, so the LV table and the tree are rebuilt from the database
            // each time the page appears.
            ReloadLV();
        }

        /// <summary>
        /// Fills cbxAnsprech with the contact persons of the chosen creating firm within the
        /// current order. The guard skips the event raised when the selection is cleared. The event
        /// also fires synchronously when ReloadSetupTree sets cbxErstFirma, which lets that method
        /// select the first contact right afterwards.
        /// </summary>
        private void CbxErstFirma_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxErstFirma.SelectedIndex < 0)
                return;
            CustomCombobox.ComboBoxItemClass i = cbxErstFirma.SelectedItem as CustomCombobox.ComboBoxItemClass;
            List<CustomCombobox.ComboBoxItemClass> second;
            DataTable dtAnsprech = DatabaseHandler.GetAnsprechPartnerFirma(Globals.auftragSettings.AufGw_ID.ToString(), i.IntID.ToString());
            second = new List<CustomCombobox.ComboBoxItemClass>();
            foreach (DataRow row in dtAnsprech.Rows)
            {
                int persoid = row.RowIntByColumnName("Perso_ID");
                // A person who occurs in several rows is added once, with the Ansprech text of
                // their first row.
                CustomCombobox.ComboBoxItemClass gthis = second.Find(x => x.IntID == persoid);
                if (gthis == null)
                {
                    CustomCombobox.ComboBoxItemClass cbxItem = new CustomCombobox.ComboBoxItemClass("", "", -1);
                    cbxItem.IntID = persoid;
                    cbxItem.Name = row.RowStringByColumnName("Ansprech");
                    second.Add(cbxItem);
                }
            }
            cbxAnsprech.SetItemsWithBinding(second, "Name");
        }

        /// <summary>
        /// Loads the clicked node into the position fields. Clicking the node that is already shown
        /// returns at once (reference comparison), so edits in the fields survive a repeated click.
        /// </summary>
        private void TreeLV_OnTreeClicked(object sender, KostenberechnungWPF.Controls.CustomTreeView.ClickedTreePart e)
        {
            var tv = e.SelectedTree;
            if (lastSelectedTreepart != null)
            {
                if (lastSelectedTreepart == tv)
                    return;
            }
            lastSelectedTreepart = tv;
            treePartView = e.SelectedTreePart;
            // btnHtName and delMng are enabled for Level and Position nodes, delPos only for Level
            // nodes; every other type disables all three.
            if (tv.type == "Position" || tv.type == "Level" )
            {
                btnHtName.SetEnabled = true;
                delPos.SetEnabled = tv.type == "Position" ? false : true;
                delMng.SetEnabled = true;
            }
            else
            {
                btnHtName.SetEnabled = false;
                delPos.SetEnabled = false;
                delMng.SetEnabled = false;
            }
            List<Newtonsoft.Json.Linq.JObject> einheiten = DatabaseHandler.GetAllEinheitenVzProj();
            // Row 0 of this result is read without a check below, so the node's ID must match an
            // existing position row.
            DataTable tabs = DatabaseHandler.GetVzProjektPosition(tv.ID);
            // Both grids are emptied first, so the previous node's rows are not shown while the
            // worker thread loads the new ones.
            prjLvPosMengen.SetupData(null, KG2Columns);
            prjHauptteile.SetupData(null, KG3Columns);
            // An empty Typ clears the type selection; a Typ not among the four names also ends
            // with no selection, because Find returns null.
            string typed = tabs.Rows[0].RowStringByColumnName("Typ");
            if (typed.Length > 0)
            {
                cbxPosTyp.SelectedItem = (cbxPosTyp.ItemsSource as List<CustomCombobox.ComboBoxItemClass>).Find(x => x.Name == typed);
            }
            else
            {
                cbxPosTyp.SelectedItem = null;
            }
            // An empty LvPSt_ID becomes -1, which selects the "Keinen" entry of posStatus; a
            // number that is not in posStatus leaves cbxPosStat with no selection.
            int stat = tabs.Rows[0].RowStringByColumnName( "LvPSt_ID" ).Length < 1 ? -1 : tabs.Rows[0].RowIntByColumnName("LvPSt_ID") ;
            string statColor = tabs.Rows[0].RowStringByColumnName("statusColor");
            // statusColor holds a colour name as written by the position save. Unknown or empty
            // names clear the selection with index -1.
            if (colorState.Find(x => x.Name == statColor) != null)
            {
                cbxColorState.SelectedItem = colorState.Find(x => x.Name == statColor);
            }
            else
            {
                cbxColorState.SelectedIndex = -1;
            }

            posNr.Text = tabs.Rows[0].RowStringByColumnName("PosNr");
            posTL.Text = tabs.Rows[0].RowStringByColumnName("TeilleistungsNr");
            posPhase.Text = tabs.Rows[0].RowStringByColumnName("ProjektPhase");
            posBauw.Text = tabs.Rows[0].RowStringByColumnName("Bauwerksstruktur");
            posTeilb.Text = tabs.Rows[0].RowStringByColumnName("Teilbild");
            // The unit price is shown through Globals.DecimalToMask; the position save converts
            // the text back with Globals.DecimaltoDB.
            posEinhpreis.Text = Globals.DecimalToMask(tabs.Rows[0].RowStringByColumnName("Einheitspreis"), true);
            posEinheit.Text = tabs.Rows[0].RowStringByColumnName("Einheit");
            // Known units are offered as suggestions for the unit field.
            posEinheit.SetSuggestion(einheiten, "Einheit");
            posMenge.Text = tabs.Rows[0].RowStringByColumnName("Menge");
            posKurzb.Text = tabs.Rows[0].RowStringByColumnName("Kurzbezeichnung");
            posBesc.Text = tabs.Rows[0].RowStringByColumnName("Beschreibung");
            // The error mark on the total is cleared here. The worker sets it again only if some
            // quantity fails to parse.
            posMengeGes.IsError = false;

            cbxPosStat.SelectedItem = posStatus.Find(x => x.IntID == stat);

            // A BGwrk_ID that is not in the Gewerk list leaves cbxGewerk without a selection.
            int gew = tabs.Rows[0].RowIntByColumnName("BGwrk_ID");
            var cbxi = (cbxGewerk.ItemsSource as List<CustomCombobox.ComboBoxItemClass>).Find(x => x.IntID == gew);
            if (cbxi == null)
                cbxGewerk.SelectedItem = null;
            else
                cbxGewerk.SelectedItem = cbxi;

            // Boolean columns are read as text, so a box is checked only when the value reads
            // exactly "True".
            chxBedarfs.IsChecked = tabs.Rows[0].RowStringByColumnName( "istBedarf" ) == "True";
            chxBedarfsGes.IsChecked = tabs.Rows[0].RowStringByColumnName( "BedarfZuGesamt" ) == "True";
            chxAltern.IsChecked = tabs.Rows[0].RowStringByColumnName( "istAlternativ" ) == "True";

            // The loading screen opened here is closed inside the dispatcher callback at the end
            // of the worker.
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            // The worker only reads from the database and builds plain lists; every control access
            // is sent back through MainWindow.MainView.Dispatcher.
            Thread thread = new Thread(() => {
                string id = tabs.Rows[0].RowStringByColumnName("ID_LvPPo");
                DataTable tablePos = DatabaseHandler.GetVzProjektPositionMengen(id);
                DataTable tableHaum = DatabaseHandler.GetHauteFromLvPos(id);
                double menge = 0;
                bool fail = false;
                List<Newtonsoft.Json.Linq.JObject> listePos = new List<Newtonsoft.Json.Linq.JObject>();
                foreach (DataRow row in tablePos.Rows)
                {
                    double s = 0;
                    // Every "." becomes "," before parsing with the current culture, so under a
                    // culture with comma decimals "12.5" parses as 12.5. A value that fails marks
                    // the total as an error and is left out of the sum, but its row is still
                    // listed. For example, "2,5", "abc" and "3" give a total of 5.5 with the error
                    // mark.
                    if (!double.TryParse(row.RowStringByColumnName("LvMenge").Replace(".", ","), out s))
                    {
                        fail = true;
                    }
                    else
                    {
                        menge += s;
                    }
                    Newtonsoft.Json.Linq.JObject lpos = new Newtonsoft.Json.Linq.JObject();
                    // Each row becomes a JObject keyed by the grid's binders, with every value
                    // kept as text.
                    foreach (Globals.ColumnData cp in KG2Columns)
                    {
                        lpos.Add(cp.Binder, row.RowStringByColumnName(cp.Binder));
                    }
                    listePos.Add(lpos);
                    
                }
                List<Newtonsoft.Json.Linq.JObject> listeHaute = new List<Newtonsoft.Json.Linq.JObject>();
                foreach (DataRow row in tableHaum.Rows)
                {
                    Newtonsoft.Json.Linq.JObject lpos = new Newtonsoft.Json.Linq.JObject();
                    foreach (Globals.ColumnData cp in KG3Columns)
                    {
                        lpos.Add(cp.Binder, row.RowStringByColumnName(cp.Binder));
                    }
                    listeHaute.Add(lpos);
                }
                MainWindow.MainView.Dispatcher.Invoke(() => {
                    posMengeGes.Text = menge.ToString();
                    if (fail)
                        posMengeGes.IsError = true;

                    prjLvPosMengen.SetupData(listePos, KG2Columns);
                    prjHauptteile.SetupData(listeHaute, KG3Columns);

                    Globals.LoadingScreen(false, 0, 0, "", 0, 0);
                });
            });
            thread.Start();
        }

        /// <summary>
        /// Blanks the position fields and the contract sums and unselects their comboboxes; stat -1
        /// selects the "Keinen" status. ReloadSetupTree calls this first, so an LV without a
        /// contract does not keep the previous LV's Netto, Nachlass and Skonto values.
        /// </summary>
        private void ResetTexte()
        {
            cbxPosTyp.SelectedItem = null;
            int stat = -1;
            cbxColorState.SelectedIndex = -1;
            posNr.Text = "";
            posTL.Text = "";
            posPhase.Text = "";
            posBauw.Text = "";
            posTeilb.Text ="";
            posEinhpreis.Text ="";
            posEinheit.Text ="";
            posMenge.Text ="";
            posKurzb.Text ="";
            posBesc.Text ="";
            posMengeGes.IsError =false;
            posMengeGes.Text = "";
            posMenge.Text = "";

            cbxPosStat.SelectedItem = posStatus.Find(x => x.IntID == stat);
            cbxGewerk.SelectedItem = null;
            chxBedarfs.IsChecked = false;
            chxBedarfsGes.IsChecked = false;
            chxAltern.IsChecked = false;

            verNetto.Text = "";
            verNach.Text = "";
            verNachAbs.Text = "";
            verSko.Text = "";
            verSkoProz.Text = "";
        }

        /// <summary>
        /// Loads the tree for the chosen LV row. The "Alle LV" row built in ReloadLV carries
        /// ID_LvPLv 0, so choosing it passes "0" as the LV id.
        /// </summary>
        private void TblProjLV_OnSelectedCell(object sender, Controls.CustomTable.SelectedCell e)
        {
            if (tblProjLV.GetSelectedRow == null)
                return;

            string lvid = (tblProjLV.GetSelectedRow["ID_LvPLv"]).ToString();
            ReloadSetupTree(lvid);

        }

        /// <summary>
        /// Rebuilds everything that depends on one LV. It clears the fields; reads the positions,
        /// LV header, contract and numbering pattern; fills the header and contract fields; and
        /// builds the tree. If lastID is 0 or more, it then reselects the node whose int_ID equals
        /// lastID; -1 means no reselection.
        /// </summary>
        private void ReloadSetupTree(string lvpos, int lastID = -1 )
        {
            ResetTexte();

            DataTable tabsP = DatabaseHandler.GetVzProjektPositionen(lvpos);
            DataTable tabs = DatabaseHandler.GetVzPrjektLv(lvpos);

            Newtonsoft.Json.Linq.JObject vertrag = DatabaseHandler.GetVertragFromLV(lvpos);
            // The pattern is replaced before the new tree is built, so drags in that tree are
            // renumbered with this LV's pattern.
            bqLevelPattern = DatabaseHandler.GetStrukturDatenLVOZ(lvpos);

            tblLvStruktur.SetData(bqLevelPattern, true);

            if (tabs.Rows.Count > 0)
            {
                lvBez.Text = tabs.Rows[0].RowStringByColumnName("Bezeichnung");
                lvProPhase.Text = tabs.Rows[0].RowStringByColumnName("ProjektPhase");
                lvNummer.Text = tabs.Rows[0].RowStringByColumnName("LvNr");
                int firmErst = tabs.Rows[0].RowIntByColumnName("Firma_ID_Erst");
                // Setting cbxErstFirma fires its SelectionChanged handler right away, which
                // refills cbxAnsprech, and the first contact is selected just below. An ID that is
                // not in the list gives null and no selection.
                cbxErstFirma.SelectedItem = (cbxErstFirma.ItemsSource as List<CustomCombobox.ComboBoxItemClass>).Find((entry) => entry.IntID == firmErst);
                int prüffirma = tabs.Rows[0].RowIntByColumnName("Firma_ID_Pruef");
                cbxPrüfFirma.SelectedItem = (cbxPrüfFirma.ItemsSource as List<CustomCombobox.ComboBoxItemClass>).Find((entry) => entry.IntID == prüffirma);
                int ausfFirma = tabs.Rows[0].RowIntByColumnName("Firma_ID");
                cbxAusfFirma.SelectedItem = (cbxAusfFirma.ItemsSource as List<CustomCombobox.ComboBoxItemClass>).Find((entry) => entry.IntID == ausfFirma);
                datAuftrag.Text = tabs.Rows[0].RowStringByColumnName("ContrDate");
                if (cbxAnsprech.Items.Count > 0)
                    cbxAnsprech.SelectedIndex = 0;

                // Only the address with the LV's ID_Adres is loaded, and it is then selected by
                // that same ID.
                List<Newtonsoft.Json.Linq.JObject> adrs = DatabaseHandler.GetAdressFromID(tabs.Rows[0].RowStringByColumnName("ID_Adres"));
                cbxAbgAdresse.SetItemsWithBinding(adrs, "Zweigstellenname", false);
                cbxAbgAdresse.SetSelectedItem(tabs.Rows[0].RowStringByColumnName("ID_Adres"), false);

                datAbgabe.Text = tabs.Rows[0].RowStringByColumnName("AbgabeDatum");
                datBinde.Text = tabs.Rows[0].RowStringByColumnName("WarrEnd");
                if (vertrag != null)
                {
                    verNetto.Text = vertrag["SummeNetto"].ToString();
                    verNach.Text = vertrag["Nachlass"].ToString();
                    // Nachlass is treated as a percentage of the net sum: Nachlass 5 and
                    // SummeNetto 2000 give 5 / 100 * 2000 = 100 as the absolute discount.
                    verNachAbs.Text = ((verNach.GetDecimal / 100) * verNetto.GetDecimal).ToString();
                    verSko.Text = vertrag["Scontofrist"].ToString();
                    verSkoProz.Text = vertrag["Skonto"].ToString();
                    verDat.Text = vertrag["Vertragsdatum"].ToString();
                }
            }

            List<Newtonsoft.Json.Linq.JObject> tableList = tabsP.toListJObject();

            // The first row without a parent is moved to the front, so the top node exists before
            // its children look for it. Only that one row is moved.
            var first = tableList.Find(x => x["LvPPo_par_ID"].ToString() == "");
            if (first != null)
            {
                tableList.RemoveAt(tableList.IndexOf(first));
                tableList.Insert(0, first);
            }

            // Rows are attached in list order, so a child can be placed only if its parent row
            // came earlier. A row whose parent is not yet in the tree is found nowhere by
            // SetChildKaskade and does not appear.
            List<KostenberechnungWPF.Controls.CustomTreeView.TreePart> nester = new List<Controls.CustomTreeView.TreePart>();
            foreach (Newtonsoft.Json.Linq.JObject row in tableList)
            {
                string parId = row.RowStringByColumnName("LvPPo_par_ID");
                KostenberechnungWPF.Controls.CustomTreeView.TreePart tr = new Controls.CustomTreeView.TreePart();
                tr.type = row.RowStringByColumnName("Typ");
                tr.ID = row.RowStringByColumnName("ID_LvPPo");
                tr.Name = row.RowStringByColumnName("Kurzbezeichnung");
                tr.posnr = row.RowStringByColumnName("PosNr");
                tr.Referenz = parId;
                tr.dir = row.RowStringByColumnName("PosNr");
                // An empty status becomes -1, as in the click handler; any other value must be an
                // integer for int.Parse.
                tr.stat1 = row.RowStringByColumnName("LvPSt_ID").Length < 1 ? -1 : int.Parse(row["LvPSt_ID"].ToString());
                tr.statCol = row.RowStringByColumnName("statusColor");
                tr.useColorRects = true;
                // The raw row stays attached to the node as obj.
                tr.obj = row;

                if (parId == "")
                    nester.Add(tr);
                else
                    SetChildKaskade(nester, tr, parId);

            }
            treeLV.SetupTreeView(nester);

            // Reselecting by int_ID restores the selection after a rebuild, as the drag handler
            // does when the user declines the renumbering.
            if (lastID >= 0)
                treeLV.SetSelectedByInternID(lastID);
        }

        /// <summary>
        /// Attaches part below the node whose ID equals parent. It checks the given level first
        /// and, if the parent is not there, recurses into the Childs of every node on that level,
        /// so the whole tree is searched depth-first. Example: tree [A with child B], part C with
        /// parent B: B is not on the top level, the recursion into A's Childs finds it, and C is
        /// added to B.Childs. If no node matches, part is not added anywhere.
        /// </summary>
        private void SetChildKaskade(List<KostenberechnungWPF.Controls.CustomTreeView.TreePart> tree, KostenberechnungWPF.Controls.CustomTreeView.TreePart part, string parent)
        {
            KostenberechnungWPF.Controls.CustomTreeView.TreePart gtp = tree.Find(x => x.ID == parent);
            if (gtp != null)
            {
                gtp.Childs.Add(part);
            }
            else
            {
               tree.ForEach(x => SetChildKaskade(x.Childs, part, parent));
            }
        }

        /// <summary>
        /// Fills the LV table for the current project. The table and the tree are emptied first, so
        /// when the order has no AufGw_ID the message leaves both empty.
        /// </summary>
        private void ReloadLV()
        {
            tblProjLV.SetupData(null, KG1Columns);
            treeLV.SetupTreeView(new List<KostenberechnungWPF.Controls.CustomTreeView.TreePart>());
            if (Globals.auftragSettings.AufGw_ID <= 0)
            {
                MessageBox.Show("Das Gewählte Projekt besitzt noch keine AufGW_ID. Diese erhalten Sie wenn Sie das Projekt zuordnen.", "Keine AufGW_ID");
                return;
            }
            
            DataTable prjlv = DatabaseHandler.GetVzProjektLv(Globals.projektSettings.Proje_ID);
            List<GridRowPrjLvPos> leist = new List<GridRowPrjLvPos>();
            // A synthetic first row with ID_LvPLv 0, "Gesamt" and "Alle LV" comes before the
            // project's own LVs.
            GridRowPrjLvPos allPos = new GridRowPrjLvPos();
            allPos.ID_LvPLv = 0;
            allPos.ProjektPhase = "Gesamt";
            allPos.Bezeichnung = "Alle LV";
            leist.Add(allPos);
            foreach (DataRow row in prjlv.Rows)
            {
                GridRowPrjLvPos n = new GridRowPrjLvPos();
                n.ID_LvPLv = row.RowIntByColumnName("ID_LvPLv");
                n.ProjektPhase = row.RowStringByColumnName("ProjektPhase");
                n.Bezeichnung = row.RowStringByColumnName("Bezeichnung");
                leist.Add(n);
            }
            tblProjLV.SetupData(GridRowPrjLvPos.ToJtokenList(leist), KG1Columns);
        }


        /// <summary>
        /// After a node is dropped, renumbers the nodes in the StackPanel that now holds it, and
        /// their descendants, from bqLevelPattern. New numbers are collected in dict (ID to new
        /// PosNr and 1-based Sort) for the SQL, and in dic (node to new PosNr) for the tree
        /// headers. If the parent changed, the parent link and Typ are updated and the old siblings
        /// are renumbered too. Nothing reaches the database before the user answers Yes.
        /// </summary>
        private void TreeLV_OnTreepartDragged(object sender, KostenberechnungWPF.Controls.CustomTreeView.DraggedTreePart e)
        {
            if (bqLevelPattern.Count == 0)
                return;
            // step stays -1 until the first Level or Position sibling sets it from the pattern.
            // That sibling's type then fixes start, step and length for all following siblings.
            int step = -1;
            int startingWith = 0;
            int pLzaeng = 0;
            Dictionary<string, List<string>> dict = new Dictionary<string, List<string>>();
            // parID starts as the dragged node's old parent ID (Referenz) and becomes the new
            // parent's ID when the node was dropped under a different parent. Comparing the two
            // later tells whether the parent changed.
            string parID = e.SelectedTree.Referenz;
            if (e.NewTreePartParent.ID != parID)
            {
                parID = e.NewTreePartParent.ID;
                Console.WriteLine("Need reqise parent ID");
            }
            Dictionary<KostenberechnungWPF.Controls.CustomTreeView.TreePart, string> dic = new Dictionary<KostenberechnungWPF.Controls.CustomTreeView.TreePart, string>();
            // Walks the visual rows of the panel that holds the dragged part, in displayed order;
            // each row's Tag must be its TreePart.
            foreach (Controls.CustomTreeViewPart part in (e.SelectedTreePart.Parent as StackPanel).Children)
            {

                KostenberechnungWPF.Controls.CustomTreeView.TreePart tp = part.Tag as KostenberechnungWPF.Controls.CustomTreeView.TreePart;
                _ = tp.Name;
                // The old number is split at the dots so its leading segments can be kept.
                string[] posnrPart = tp.posnr.Split('.');
                string newnr = "";
                
                if (step == -1)
                {
                    Newtonsoft.Json.Linq.JObject vz = new Newtonsoft.Json.Linq.JObject();
                    switch (tp.type)
                    {
                        case "Base":
                            // Base rows use the Lot pattern and leave step at -1; types not listed
                            // here use the pattern row with Sort "0".
                            vz = bqLevelPattern.Find(x => x["typ"].ToString() == "Lot");
                            break;
                        case "Level":
                            vz = bqLevelPattern.Find(x => x["typ"].ToString() == "BoQLevel");
                            step = int.Parse(vz["stepLevel"].ToString());
                            startingWith = int.Parse(vz["startLevel"].ToString());
                            break;
                        case "Position":
                            vz = bqLevelPattern.Find(x => x["typ"].ToString() == "Item");
                            step = int.Parse(vz["stepItem"].ToString());
                            startingWith = int.Parse(vz["startItem"].ToString());
                            break;
                        default:
                            vz = bqLevelPattern.Find(x => x["Sort"].ToString() == "0");
                            break;
                    }
                    // An empty length in the pattern counts as 1.
                    pLzaeng = int.Parse(vz["length"].ToString().Length > 0 ? vz["length"].ToString() : "1");
                }
                
                // For Level nodes, a one-segment number is replaced by the counter alone, and a
                // longer number keeps its first segment. Example: with startLevel 1 and stepLevel
                // 1, siblings "3" and "1" get the formatted values of 1 and 2 in panel order.
                if (tp.type == "Level")
                {
                    if (posnrPart.Length == 1)
                    {
                        newnr = Globals.FillupStringFrontTo(startingWith.ToString(), pLzaeng, "0");
                    }
                    else
                    {
                        newnr = posnrPart[0] + "." + Globals.FillupStringFrontTo(startingWith.ToString(), pLzaeng, "0");
                    }
                }

                // Position numbers keep one leading segment when the old number has two segments,
                // otherwise two. Example with startItem 10 and stepItem 10: "01.0050" and
                // "01.0010" become "01." plus the formatted 10 and 20 in panel order, while
                // "01.02.0007" keeps "01.02." in front.
                if (tp.type == "Position")
                {
                    if (posnrPart.Length == 2)
                    {
                        newnr = posnrPart[0] + "." + Globals.FillupStringFrontTo(startingWith.ToString(), pLzaeng, "0");
                    }
                    else
                    {
                        newnr = posnrPart[0] + "." + posnrPart[1] + "." + Globals.FillupStringFrontTo(startingWith.ToString(), pLzaeng, "0");
                    }
                }
                
                // The counter advances after each sibling.
                startingWith += step;
                // Sort is the row's 1-based place in the panel. The first entry for an ID wins, so
                // later passes cannot overwrite it.
                if (!dict.ContainsKey(tp.ID))
                {
                    dict.Add(tp.ID, new List<string>() { newnr, ((e.SelectedTreePart.Parent as StackPanel).Children.IndexOf(part) + 1).ToString() });
                }

                if (!dic.ContainsKey(tp))
                {
                    dic.Add(tp, newnr);
                }
                
                // Descendants are numbered below the new number; ChangePosChilds already changes
                // their posnr in memory.
                if (tp.Childs.Count > 0)
                {
                    ChangePosChilds(dict, tp.Childs, newnr, dic);
                }
            }
            string usql = "";
            // A changed parent adds one statement that moves the node and sets its Typ from the
            // new parent's type: under Base it becomes Level, under Level it becomes Position, and
            // under other types Typ stays as it is.
            if (parID != e.SelectedTree.Referenz)
            {
                string typSet = "";
                if (e.NewTreePartParent.type == "Base")
                {
                    typSet = ", Typ ='Level' ";
                }
                if (e.NewTreePartParent.type == "Level")
                {
                    typSet = ", Typ ='Position' ";
                }
                usql = usql + "UPDATE tblLstVzPLPos SET LvPPo_par_ID = '" + SqlText(parID) + "' " + typSet+ " where ID_LvPPo = '" + SqlText(e.SelectedTree.ID) + "'; " + Environment.NewLine;
                // Renumbers the siblings left behind in the old parent's panel; entries already in
                // dict or dic keep their values.
                ReorderOldParentsChilds("", dic, dict, e.OldParentStack);
            }
            // One UPDATE per collected ID sets PosNr and Sort, whether or not the number changed.
            foreach(string key in dict.Keys)
            {
                usql = usql + "UPDATE tblLstVzPLPos SET PosNr = '" + SqlText(dict[key][0]) + "', Sort = '" + SqlText(dict[key][1]) + "' where ID_LvPPo = '" + SqlText(key) + "'; " + Environment.NewLine;
            }
            // Counts the statements by their closing semicolons: three renumbered siblings without
            // a parent change give 3.
            int count = usql.Split(';').Length - 1;
            if (count > 0)
            {
                MessageBoxResult updateq = MessageBox.Show("Es wurden " + count.ToString() + " Änderungen an der Nummerrierung gefunden. Sollen diese nun gespeichert werden?", "Nummerrierung ändern", MessageBoxButton.YesNoCancel);
                if (updateq ==MessageBoxResult.Yes)
                {
                    // On Yes the new numbers are copied to the nodes and to the visible headers as
                    // "posnr - name".
                    foreach (var parti in dic.Keys)
                    {
                        string partName = parti.Name;
                        parti.posnr = dic[parti];
                        if (parti.viewPart != null)
                        {
                            parti.viewPart.TreeHeader.Text = parti.posnr + " - " + partName;
                        }
                    }
                    if (parID != e.SelectedTree.Referenz)
                    {
                        e.SelectedTree.Referenz = parID;
                    }

                    // sortPos is the dragged part's 1-based Sort, turned back into a 0-based insert
                    // index. If the part has no entry, it stays -1 and the part is appended.
                    int sortPos = -1;
                    if (dict.ContainsKey(e.SelectedTree.ID))
                    {
                        sortPos = int.Parse(dict[e.SelectedTree.ID][1]);
                    }
                    // The tree model is changed to match the drop: the node leaves its old
                    // parent's Childs and goes into the new parent's Childs at its Sort place, so
                    // Sort "2" inserts at index 1.
                    e.OldParentTreePart.Childs.Remove(e.SelectedTree);
                    if (sortPos >= 0)
                        e.NewTreePartParent.Childs.Insert(sortPos - 1, e.SelectedTree);
                    else
                        e.NewTreePartParent.Childs.Add(e.SelectedTree);

                    // All collected statements are sent together in one call.
                    DatabaseHandler.sqlClass.zFktSetData(usql);

                    // Header weight: bold under Base; under Level, bold only when the dragged node
                    // has children.
                    if (e.NewTreePartParent.type == "Base")
                    {
                        e.SelectedTreePart.TreeHeader.FontWeight = FontWeights.Bold;
                    }
                    if (e.NewTreePartParent.type == "Level" && e.SelectedTree.Childs.Count == 0)
                    {
                        e.SelectedTreePart.TreeHeader.FontWeight = FontWeights.Normal;
                    }
                    if (e.NewTreePartParent.type == "Level" && e.SelectedTree.Childs.Count > 0)
                    {
                        e.SelectedTreePart.TreeHeader.FontWeight = FontWeights.Bold;
                    }
                }
                else
                {
                    // On No or Cancel the tree is rebuilt from the database and the dragged node
                    // is reselected by its int_ID, which discards the number changes made in
                    // memory. Without a selected LV row nothing is rebuilt.
                    int posi = e.SelectedTree.int_ID;
                    if (tblProjLV.GetSelectedRow == null)
                        return;

                    string lvid = (tblProjLV.GetSelectedRow["ID_LvPLv"]).ToString();
                    ReloadSetupTree(lvid, posi);
                }
            }
        }

        /// <summary>
        /// Renumbers the nodes still in the old parent's panel after a node has left it. It uses
        /// the same counter scheme as the drag handler, but looks up pattern rows by Sort 0, 1 and
        /// 2. Level numbers become the counter alone, and Position numbers keep the first segment
        /// of their own old number. Results go into the caller's dictionaries, and posnr is set on
        /// each node at once.
        /// </summary>
        private void ReorderOldParentsChilds(string posNumPattern, Dictionary<KostenberechnungWPF.Controls.CustomTreeView.TreePart, string> dic, Dictionary<string, List<string>> dictNewposNr, StackPanel parentS)
        {
            int step = -1;
            int startingWith = 0;
            int pLzaeng = 0;
            foreach (Controls.CustomTreeViewPart part in parentS.Children)
            {
                KostenberechnungWPF.Controls.CustomTreeView.TreePart tp = part.Tag as KostenberechnungWPF.Controls.CustomTreeView.TreePart;
                _ = tp.Name;
                string[] posnrPart = tp.posnr.Split('.');
                string neuPosnr = "";

                // As in the drag handler, the first Level or Position node fixes start, step and
                // length for the rest of the panel.
                if (step < 0)
                {
                    Newtonsoft.Json.Linq.JObject vz = new Newtonsoft.Json.Linq.JObject();
                    switch (tp.type)
                    {
                        case "Base":
                            vz = bqLevelPattern.Find(x => x["Sort"].ToString() == "0");
                            break;
                        case "Level":
                            vz = bqLevelPattern.Find(x => x["Sort"].ToString() == "1");
                            step = int.Parse(vz["stepLevel"].ToString());
                            startingWith = int.Parse(vz["startLevel"].ToString());
                            break;
                        case "Position":
                            vz = bqLevelPattern.Find(x => x["Sort"].ToString() == "2");
                            step = int.Parse(vz["stepItem"].ToString());
                            startingWith = int.Parse(vz["startItem"].ToString());
                            break;
                        default:
                            vz = bqLevelPattern.Find(x => x["Sort"].ToString() == "0");
                            break;
                    }
                    pLzaeng = int.Parse(vz["length"].ToString().Length > 0 ? vz["length"].ToString() : "1");
                }

                if (tp.type == "Level")
                {
                    neuPosnr = Globals.FillupStringFrontTo(startingWith.ToString(), pLzaeng, "0");
                }

                if (tp.type == "Position")
                {
                    neuPosnr = posnrPart[0] + "." + Globals.FillupStringFrontTo(startingWith.ToString(), pLzaeng, "0");
                }

                startingWith += step;
                // Only IDs not yet collected are added, so numbers already computed for the new
                // location take precedence.
                if (!dictNewposNr.ContainsKey(tp.ID))
                {
                    dictNewposNr.Add(tp.ID, new List<string>() { neuPosnr, (parentS.Children.IndexOf(part) + 1).ToString() });
                }

                if (!dic.ContainsKey(tp))
                {
                    dic.Add(tp, neuPosnr);
                }

                tp.posnr = neuPosnr;

                if (tp.Childs.Count > 0)
                {
                    ChangePosChilds(dictNewposNr, tp.Childs, neuPosnr, dic);
                }
            }
            
        }

        /// <summary>
        /// Renumbers child nodes below a parent whose new number is parentPosnr, then recurses into
        /// their children. Children with an empty posnr are skipped. A Level child gets the counter
        /// alone; a Position child gets the first segment of parentPosnr plus the counter. So a
        /// parent "02" with startItem 1 and stepItem 1 gives its positions "02." plus the formatted
        /// 1, 2 and so on. Sort is the child's 1-based index in childs.
        /// </summary>
        private void ChangePosChilds(Dictionary<string, List<string>> dict, List<KostenberechnungWPF.Controls.CustomTreeView.TreePart> childs, string parentPosnr, Dictionary<KostenberechnungWPF.Controls.CustomTreeView.TreePart, string> dic)
        {
                int step = -1;
            int startingWith = 0;
            int pLzaeng = 0;
            foreach (KostenberechnungWPF.Controls.CustomTreeView.TreePart child in childs)
                {
                _ = child.Name;
                if (child.posnr.Length >= 1)
                {
                    string[] posnrPart = parentPosnr.Split('.');
                    string neuPosnr = "";
                    // The first Level or Position child fixes start, step and length for the other
                    // children of this list. Each recursion starts a fresh counter.
                    if (step < 0)
                    {
                        Newtonsoft.Json.Linq.JObject vz = new Newtonsoft.Json.Linq.JObject();
                        switch (child.type)
                        {
                            case "Base":
                                vz = bqLevelPattern.Find(x => x["Sort"].ToString() == "0");
                                break;
                            case "Level":
                                vz = bqLevelPattern.Find(x => x["Sort"].ToString() == "1");
                                step = int.Parse(vz["stepLevel"].ToString());
                                startingWith = int.Parse(vz["startLevel"].ToString());
                                break;
                            case "Position":
                                vz = bqLevelPattern.Find(x => x["Sort"].ToString() == "2");
                                step = int.Parse(vz["stepItem"].ToString());
                                startingWith = int.Parse(vz["startItem"].ToString());
                                break;
                            default:
                                vz = bqLevelPattern.Find(x => x["Sort"].ToString() == "0");
                                break;
                        }
                        pLzaeng = int.Parse(vz["length"].ToString().Length > 0 ? vz["length"].ToString() : "1");
                    }

                    if (child.type == "Level")
                    {
                        neuPosnr = Globals.FillupStringFrontTo(startingWith.ToString(), pLzaeng, "0");
                    }

                    if (child.type == "Position")
                    {

                        neuPosnr = posnrPart[0] + "." + Globals.FillupStringFrontTo(startingWith.ToString(), pLzaeng, "0");
                    }

                    startingWith += step;
                    if (!dict.ContainsKey(child.ID))
                    {
                        dict.Add(child.ID, new List<string>() { neuPosnr, (childs.IndexOf(child) + 1).ToString() });
                    }
                    // posnr changes right away, before the user answers. The drag handler drops
                    // these changes by rebuilding the tree on No or Cancel.
                    child.posnr = neuPosnr;
                    if (!dic.ContainsKey(child))
                    {
                        dic.Add(child, neuPosnr);
                    }
                    if (child.Childs.Count > 0)
                    {
                        ChangePosChilds(dict, child.Childs, neuPosnr, dic);
                    }

                }
            }
        }

        /// <summary>
        /// Returns the Childs list that directly contains nestedele, searching depth-first below
        /// the given level. If nestedele sits in nestedlist itself or nowhere, the result is an
        /// empty list.
        /// </summary>
        private List<KostenberechnungWPF.Controls.CustomTreeView.TreePart> findNested(List<KostenberechnungWPF.Controls.CustomTreeView.TreePart> nestedlist, KostenberechnungWPF.Controls.CustomTreeView.TreePart nestedele)
        {
            
            List<KostenberechnungWPF.Controls.CustomTreeView.TreePart> empty = new List<Controls.CustomTreeView.TreePart>();

            foreach (var item in nestedlist)
            {
                if(item.Childs.Count > 0)
                {
                    if(item.Childs.Find(x => x == nestedele) != null)
                    {
                        return item.Childs;
                    }
                    foreach (var child in item.Childs)
                    {
                        List<Controls.CustomTreeView.TreePart> da = findNested(item.Childs, nestedele);
                        if (da.Count > 0)
                            return da;
                    }
                }
            }
            return empty;
        }

        /// <summary>
        /// Saves the LV header fields and, after confirmation, changed contract values. All control
        /// values are read here on the UI thread, because the worker thread only receives plain
        /// values.
        /// </summary>
        private void SaveLvDaten(object sender, MouseButtonEventArgs e)
        {
            if (tblProjLV.GetSelectedRow == null)
                return;
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            Newtonsoft.Json.Linq.JObject row = tblProjLV.GetSelectedRow;
            string idlv = row["ID_LvPLv"].ToString();

            CustomCombobox.ComboBoxItemClass firma = cbxErstFirma.SelectedItem as CustomCombobox.ComboBoxItemClass;
            string lvn = lvNummer.Text;
            string lvb = lvBez.Text;
            string proph = lvProPhase.Text;

            int ansprech = -1;
            if (cbxAnsprech.SelectedIndex >= 0)
            {
                ansprech = (cbxAnsprech.SelectedItem as CustomCombobox.ComboBoxItemClass).IntID;
            }

            // The stored contract is read again and compared field by field with the edit fields;
            // any difference triggers the question.
            Newtonsoft.Json.Linq.JObject vertrag = DatabaseHandler.GetVertragFromLV(idlv);
            bool updateV = false;
            if(vertrag != null)
            {
                // The net sum is compared as text, with the decimal's "." turned into "," to match
                // the stored text. The date is also compared as text, in dd.MM.yyyy HH:mm:ss.
                if (verNetto.GetDecimal.ToString().Replace(".", ",") != vertrag["SummeNetto"].ToString())
                {
                    updateV = true;
                }
                if (verNach.GetDecimal != vertrag.GetDecimal("Nachlass"))
                {
                    updateV = true;
                }
                if (verSko.GetDecimal != vertrag.GetDecimal("Scontofrist"))
                {
                    updateV = true;
                }
                if (verSkoProz.GetDecimal != vertrag.GetDecimal("Skonto"))
                {
                    updateV = true;
                }
                if (verDat.GetDate.ToString("dd.MM.yyyy HH:mm:ss") != vertrag["Vertragsdatum"].ToString())
                {
                    updateV = true;
                }
            }
            if (updateV)
            {
                if (MessageBox.Show("Es wurden Änderungen am Vertrag vorgenommen, diese gelten nicht nur für diese Anzeige. Sollen diese gespeichert werden?", "Vertrag Änderung", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // Contract fields that have no edit control here are written back with their
                    // stored values.
                    DatabaseHandler.UpdateVertrag(vertrag["NummerIntern"].ToString(), vertrag["WeSta_ID"].ToString(), vertrag["Perso_ID_Verant"].ToString(),
                        verDat.Text, vertrag["Bemerkung"].ToString(), Globals.DecimaltoDB(verNetto.GetDecimal), vertrag["SummeBrutto"].ToString(), vertrag["MwSt"].ToString(),
                        Globals.DecimaltoDB(verNach.GetDecimal), verSkoProz.Text, vertrag["KumRn"].ToString() == "True", vertrag["Prueffrist"].ToString(), verSko.Text, vertrag["ID_Vrtrg"].ToString(),
                        vertrag["werktage"].ToString() == "True", vertrag["arbeitstage"].ToString() == "True");
                }
            }
            

            // Without a creating firm the header is not saved and the loading screen is closed
            // here. A contract update confirmed above has already been written by this point.
            if (firma == null)
            {
                Globals.LoadingScreen(false, 0, 0, "", 0, 0);
                return;
            }
            Thread thread = new Thread(() => {
                // ansprech is -1 when no contact is selected.
                DatabaseHandler.UpdateProjektLVInfo(idlv, proph, lvb, lvn, firma.IntID, ansprech);

                Globals.LoadingScreen(false, 0, 0, "", 0, 0);
            });
            thread.Start();
        }

        /// <summary>
        /// Saves the fields of the position last clicked. It returns without saving when no node
        /// was clicked or no Gewerk is chosen. The status colour is applied to the node and the
        /// tree before the short-text check, so a rejected save still changes the displayed colour.
        /// </summary>
        private void CustomIconButton_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            if (lastSelectedTreepart == null)
                return;
            string einheit = posEinheit.Text;
            string idlvppo = lastSelectedTreepart.ID;
            string tlnummer = posTL.Text;
            string posphase = posPhase.Text;
            string teilbil = posTeilb.Text;
            string bauwe = posBauw.Text;
            if (cbxGewerk.SelectedItem == null)
                return;
            int gewerk = (cbxGewerk.SelectedItem as CustomCombobox.ComboBoxItemClass).IntID;
            string preis = Globals.DecimaltoDB(posEinhpreis.Text);
            string typ = cbxPosTyp.Text;
            string lvmengeHand = posMenge.Text;
            bool? beda = chxBedarfs.IsChecked;
            bool? bedaGes = chxBedarfsGes.IsChecked;
            bool? alterb = chxAltern.IsChecked;
            bool? bauteile = chxLvPosBaut.IsChecked;
            string kurzt = posKurzb.Text;
            string langte = posBesc.Text;
            int status = (cbxPosStat.SelectedItem as CustomCombobox.ComboBoxItemClass).IntID;
            // When no colour is selected, an empty name is saved.
            string col = cbxColorState.SelectedIndex >=0 ? (cbxColorState.SelectedItem as CustomComboboxItem).ColorName : "";
            lastSelectedTreepart.statCol = col;

            treeLV.SetStatusColorByID(status, treePartView );
            treeLV.SetStatusColorByString(col, treePartView );
            // Kurzbezeichnung needs at least 3 characters: "AB" marks the field as an error and
            // stops here.
            posKurzb.IsError = kurzt.Length < 3;
            if(kurzt.Length < 3)
            {
                return;
            }
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            Thread thread = new Thread(() => {
                DatabaseHandler.UpdateProjektLVPos(idlvppo, tlnummer, posphase, teilbil, bauwe, gewerk, status, col, preis, einheit, lvmengeHand,
                    (bool)beda, (bool)bedaGes, (bool)alterb, (bool)bauteile, kurzt, langte, typ);
                Globals.LoadingScreen(false, 0, 0, "", 0, 0);
            });
            thread.Start();
        }

        /// <summary>
        /// Opens the position entry window modally for the selected LV. ShowDialog blocks until the
        /// window closes, and the tree is then reloaded to show its changes.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (tblProjLV.GetSelectedRow == null)
                return;

            string lvid = (tblProjLV.GetSelectedRow["ID_LvPLv"]).ToString();

            KostenberechnungWPF.Windows.LeistungsverzeichnisPosEintrag ppos = new KostenberechnungWPF.Windows.LeistungsverzeichnisPosEintrag();
            ppos.ReloadSetupTree(lvid);
            ppos.ShowDialog();
            ReloadSetupTree(lvid);
        }

        /// <summary>
        /// Looks for main parts whose Bezeichnung differs from their Kurzbezeichnung, for the
        /// selected node and its direct children but not deeper, and offers to update them. Rows
        /// without ID_HauTe are ignored. The collected map from ID_HauTe to Kurzbezeichnung is what
        /// UpdateHauteBezeichnungLvPos receives.
        /// </summary>
        private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            if (treeLV.CurrentSelect == null)
                return;

            var tvObj = treeLV.CurrentSelect;
            Globals.LoadingScreen(true, 0, 0, "Trage Daten zusammen, einen Moment bitte...", 0, 0);
            Thread thread = new Thread(() => {
                string lvid = tvObj.ID;
                bool childz = tvObj.Childs.Count > 0;
                DataTable shouldTable = DatabaseHandler.CheckHauteBezeichnungLvPos(lvid);
                Dictionary<int, string> dic = new Dictionary<int, string>();
                //fügen in die Liste die ungleichen Bezeichnungen ein
                foreach (DataRow row in shouldTable.Rows)
                {
                    if (row.RowStringByColumnName("ID_HauTe") != "")
                    {
                        string bez = row.RowStringByColumnName("Bezeichnung");
                        string kbez = row.RowStringByColumnName("Kurzbezeichnung");
                        if (bez != kbez)
                        {
                            dic.Add(row.RowIntByColumnName("ID_HauTe"), kbez);
                        }
                    }
                }
                if (childz)
                {
                    foreach(var childn in tvObj.Childs)
                    {
                        DataTable shouldTableChild = DatabaseHandler.CheckHauteBezeichnungLvPos(childn.ID);
                        foreach (DataRow row in shouldTableChild.Rows)
                        {
                            if (row.RowStringByColumnName("ID_HauTe") != "")
                            {
                                string bez = row.RowStringByColumnName("Bezeichnung");
                                string kbez = row.RowStringByColumnName("Kurzbezeichnung");
                                if (bez != kbez)
                                {
                                    dic.Add(row.RowIntByColumnName("ID_HauTe"), kbez);
                                }
                            }
                        }
                    }
                }
                if (dic.Count > 0)
                {
                    

                    if (MessageBox.Show("Es wurden " + dic.Count.ToString() + " Unstimmigkeiten im Namen der Hauptteile gefunden, sollen diese nun geupdated werden?", "Hauptteil Namen", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    { 
                        DatabaseHandler.UpdateHauteBezeichnungLvPos(dic);
                    }
                }
                else
                {
                    MessageBox.Show("Keine Unstimmigkeiten gefunden.", "OK");
                }
                Globals.LoadingScreen(false, 0, 0, "", 0, 0);
            });
            thread.Start();
        }


        private void CustomButton_MouseDown_2(object sender, MouseButtonEventArgs e)
        {
        }

        #region btns Hauptteile

        /// <summary>
        /// Starts a BackgroundWorker that adds quantity rows for positions of the current order
        /// that have none. The order ID travels as the worker argument, and the number of added
        /// rows comes back as Result.
        /// </summary>
        private void CustomButton_MouseDown_3(object sender, MouseButtonEventArgs e)
        {
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += DefWork_DoWork;
            worker.RunWorkerCompleted += DefWork_RunWorkerCompleted;
            worker.RunWorkerAsync(Globals.auftragSettings.AufGw_ID);
        }

        private void DefWork_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Globals.LoadingScreen(false, 0, 0, "", 0, 0);
            // Result is the int set by DefWork_DoWork, 0 when nothing was found.
            int res = (int)e.Result;
            MessageBox.Show("Es wurden " + res.ToString() + " Zeilen hinzugefügt.", "LvMengen eintragen");
        }

        /// <summary>
        /// Doubles every single quote so the text can sit inside a quoted SQL literal, and turns
        /// null into an empty string: "O'Neil" becomes "O''Neil".
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void DefWork_DoWork(object sender, DoWorkEventArgs e)
        {
            int aufgid = (int)e.Argument;
            // Selects positions of the order given by aufgid whose Typ is 'Position' and that have
            // no row in tblLstVzMenge, since the left join then leaves ID_LvMng null. The temp
            // tables are dropped first if they exist, so the batch can run again in the same
            // session.
            string eisql = string.Format(@"IF OBJECT_ID(N'tempdb..#vzPos', N'U') IS NOT NULL drop table #vzPos;
                IF OBJECT_ID(N'tempdb..#vzMenge', N'U') IS NOT NULL drop table #vzMenge;
                IF OBJECT_ID(N'tempdb..#vzPrj', N'U') IS NOT NULL drop table #vzPrj;
                select tmp.ID_LvPPo,
                tmp.LvPLv_ID,tmp.Typ,tmp.Einheit,tmp.Kurzbezeichnung,tmp.LvMenge,tmp.Einheitspreis,tmp.PosNr into #vzPos
                from ( 
                SELECT tblLstVzPLPos.ID_LvPPo,
                tblLstVzPLPos.LvPLv_ID,tblLstVzPLPos.Typ,tblLstVzPLPos.Einheit,tblLstVzPLPos.Kurzbezeichnung,tblLstVzPLPos.LvMenge,tblLstVzPLPos.Einheitspreis,tblLstVzPLPos.PosNr
                from tblLstVzPLPos) tmp

                select tmp2.ID_LvMng, tmp2.LvPPo_ID into #vzMenge
                from(
                SELECT  tblLstVzMenge.ID_LvMng, tblLstVzMenge.LvPPo_ID from tblLstVzMenge
                ) tmp2

                select tmp3.AufGw_ID,tmp3.ID_LvPLv  into #vzPrj 
                from (
                SELECT AufGw_ID, ID_LvPLv from tblLstVzPrjLv
                ) tmp3

                SELECT #vzPos.ID_LvPPo,
                #vzPos.LvPLv_ID,#vzPos.Typ,#vzPos.Einheit,#vzPos.Kurzbezeichnung,#vzPos.LvMenge,#vzPos.Einheitspreis,#vzPos.PosNr
                from #vzPos
                left join #vzMenge on ID_LvPPo = LvPPo_ID
                left join #vzPrj  on ID_LvPLv = LvPLv_ID
                WHERE #vzPrj.AufGw_ID = {0} and Typ = 'Position'  and ID_LvMng is null
            ", aufgid);
            // The query result becomes one JObject per row.
            List<Newtonsoft.Json.Linq.JObject> res = DatabaseHandler.sqlClass.zFktGetDataFromSQL(eisql).toListJObject();

            
            if (res.Count == 0)
            {
                e.Result = 0;
                return;
            }
            int i = 0;
            string eisqln = "";
            foreach (Newtonsoft.Json.Linq.JObject row in res)
            {
                i++;
                // Progress in percent uses integer division: the 3rd of 12 rows gives 3 * 100 / 12
                // = 25.
                int perc = i * 100 / res.Count;
                Globals.LoadingScreen(true, i, perc, "Erfrage Positionen ohne Mengen", 0, 0);
                string idlvppo = row["ID_LvPPo"].ToString();
                string lvid = row["LvPLv_ID"].ToString();
                string einh = row["Einheit"].ToString();
                string kurzb = row["Kurzbezeichnung"].ToString();
                string posnr = row["PosNr"].ToString();
                string mng = row["LvMenge"].ToString();
                string posnrAll = posnr;
                // Numbers with more than three dot segments lose their first segment, so
                // "01.02.03.0010" becomes "02.03.0010"; shorter numbers are kept as they are.
                if(posnr.Split('.').Length > 3)
                {
                    posnrAll = "";
                    string[] prts = posnr.Split('.');
                    for(int g = 1; g< prts.Length; g++)
                    {
                        posnrAll += prts[g] + ".";
                    }
                    posnrAll = posnrAll.Remove(posnrAll.Length - 1, 1);
                }
                eisqln += "INSERT INTO tblLstVzMenge (LvPPo_ID,LvPLv_ID,AllplanID,AllplanTlNr,AllplanEinheit,AllplanMenge,LvMenge,istAktiv,LvMengeIstFix,AllplanMengeFile,FixMenge,IstMassDef,MengeImportDate,Perso_Id_MengeImport,IstRevBaute) VALUES (";
                eisqln += "'" + SqlText(idlvppo) + "' ,'" + SqlText(lvid) + "','" + SqlText(posnrAll) + "','" + SqlText(kurzb) + "','" + SqlText(einh) + "','" + SqlText(mng.Replace(",", ".")) + "','" + SqlText(mng.Replace(",", ".")) + "',1,0,'manuelleMenge','" + SqlText(mng.Replace(",", ".")) + "',0,GetDate(),50000000,0); " + Environment.NewLine;

            }
            // All inserts are sent as one batch after the loop, so no row is written before every
            // statement has been built.
            DatabaseHandler.sqlClass.zFktSetData(eisqln);
            e.Result = res.Count;
        }


        /// <summary>
        /// Deletes the positions below the selected node after the timed confirmation dialog, then
        /// rebuilds the tree on the UI thread. A failed delete shows a message, but the tree is
        /// still rebuilt.
        /// </summary>
        private void LVPositionenLöschen(object sender, MouseButtonEventArgs e)
        {
            if (treeLV.CurrentSelect == null)
                return;

            var tvObj = treeLV.CurrentSelect;
            KostenberechnungWPF.Windows.MessageBoxTimer w = new KostenberechnungWPF.Windows.MessageBoxTimer("LV Positionen Löschen", "Möchten Sie wirklich alle LV Positionen zur diesem Level löschen?", "Warning", "Ja", "Nein", 5);
            w.ShowDialog();
            if (!w.Result)
                return;

            Globals.LoadingScreen(true, 0, 2, "Trage Daten zusammen, einen Moment bitte...", 0, 0);
            Thread thread = new Thread(() => {
                bool success = DatabaseHandler.DeleteGaebPosition(tvObj.ID);
                if (!success)
                {
                    MessageBox.Show("Fehler beim löschen der Positionen!", "Fehler");
                }
                this.Dispatcher.Invoke(() => {
                    // The LV selection is read inside the dispatcher call, because the table is a
                    // control.
                    string lvid = (tblProjLV.GetSelectedRow["ID_LvPLv"]).ToString();
                    ReloadSetupTree(lvid);
                });

                Globals.LoadingScreen(false, 0, 0, "", 0, 0);
            });
            thread.Start();
        }

        /// <summary>
        /// Deletes quantities after confirmation: for a Position node through SetDeleteLvMenge, for
        /// any other type through DeleteGaebPosMengen, whose false result is reported. The node and
        /// its type are captured on the UI thread before the worker starts.
        /// </summary>
        private void MengenLöschen(object sender, MouseButtonEventArgs e)
        {
            if (treeLV.CurrentSelect == null)
                return;

            var tvObj = treeLV.CurrentSelect;
            string typed = tvObj.type;
            KostenberechnungWPF.Windows.MessageBoxTimer w = new KostenberechnungWPF.Windows.MessageBoxTimer("Mengen Löschen", "Möchten Sie wirklich alle Mengen zu dieser Position Löschen?", "Warning", "Ja", "Nein", 5);
            w.ShowDialog();
            if (!w.Result)
                return;

            Globals.LoadingScreen(true, 0, 2, "Trage Daten zusammen, einen Moment bitte...", 0, 0);
            Thread thread = new Thread(() => {
                if (typed == "Position")
                {
                    DatabaseHandler.SetDeleteLvMenge(tvObj.ID);
                }
                else
                {
                    bool success = DatabaseHandler.DeleteGaebPosMengen(tvObj.ID);
                    if (!success)
                    {
                        MessageBox.Show("Fehler beim löschen der Mengen!", "Fehler");
                    }
                }
                this.Dispatcher.Invoke(() => {
                    string lvid = (tblProjLV.GetSelectedRow["ID_LvPLv"]).ToString();
                    ReloadSetupTree(lvid);
                });

                Globals.LoadingScreen(false, 0, 0, "", 0, 0);
            });
            thread.Start();
        }


        #endregion

        /// <summary>
        /// Row model of the LV table. ToJtokenList serializes each object to JSON and parses it
        /// back, so the property names become the JObject keys that KG1Columns binds to and that
        /// TblProjLV_OnSelectedCell reads. The synthetic row becomes
        /// {"ID_LvPLv":0,"ProjektPhase":"Gesamt","Bezeichnung":"Alle LV"}.
        /// </summary>
        private class GridRowPrjLvPos
        {
            public int ID_LvPLv { get; set; }
            public string ProjektPhase { get; set; }
            public string Bezeichnung { get; set; }
            public static List<Newtonsoft.Json.Linq.JObject> ToJtokenList(List<GridRowPrjLvPos> list)
            {
                List<Newtonsoft.Json.Linq.JObject> result = new List<Newtonsoft.Json.Linq.JObject>();
                foreach (var entry in list)
                {
                    Newtonsoft.Json.Linq.JObject jToAdd = Newtonsoft.Json.Linq.JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(entry));
                    result.Add(jToAdd);
                }
                return result;
            }
        }
    }
}
