/*
 * Reads a tab-separated .xca or .xcax file into a grid, matches each row's Codetext and
 * restricting columns against assignments stored in the database, and from there creates new
 * assignments and writes quantity rows for a chosen project LV. The flow starts when the control
 * first becomes visible and loads the project LV list. Selecting an LV loads its positions and
 * filters the imported rows, and selecting an imported row loads the matching raw-LV entries and
 * the direct assignments that fit it. ReadinFile fills LastReadFileEntries, the shared in-memory
 * state that showOnlySelectedLVPrj, ProjektLvZuordnen and CheckForMengen later read and change.
 * File reading and database work run on new threads, handing results to the grids mostly through
 * MainWindow.MainView.Dispatcher.Invoke, with Globals.LoadingScreen switched on before and off
 * after most such jobs.
 */
using ExtensionMethods;
using IronXL;
using static KostenberechnungWPF.Globals;
using KostenberechnungWPF.Controls;
using KostenberechnungWPF.Windows;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace KostenberechnungWPF.Sites
{
    public partial class Leistungsverzeichnis_RohLV : UserControl
    {
        /// <summary>
        /// Guards the one-time setup in Leistungsverzeichnis_RohLV_IsVisibleChanged. It is set
        /// before the AufGw_ID check, so the missing-ID warning appears only on the first time this
        /// instance becomes visible.
        /// </summary>
        private bool Init = false;
        /// <summary>
        /// Set in the constructor, so it refers to the most recently constructed instance of this
        /// control.
        /// </summary>
        public static Leistungsverzeichnis_RohLV leistungsverzeichnis_RohLV;
        /// <summary>
        /// Columns of prjLvTable, bound to the GridRowPrjLvPos properties. showOnlySelectedLVPrj
        /// also passes this field to rohlvImportTbl; ReadinFile declares a local list with the same
        /// name, which hides this field inside that method.
        /// </summary>
        private List<ColumnData> KG1Columns = new List<ColumnData>()
        {
            new ColumnData("Projekt Phase", "ProjektPhase", DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false),
            new ColumnData("Bezeichnung" , "Bezeichnung" , DataGridContentStyle.DataContent_DataGrid_Left, 0, false, false)
        };

        /// <summary>
        /// Columns of rohLvZuorTbl; the binding names match the JSON keys produced by
        /// GridRowLvZuordnung.ToJtokenList.
        /// </summary>
        private List<ColumnData> KG2Columns = new List<ColumnData>()
        {
            new ColumnData("LV", "LV", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("Kurzbezeichnung" , "Kurzbezeichnung" , DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("TeilleistungsNr", "TeilleistungsNr", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),            
            new ColumnData("Einheitspreis" , "Einheitspreis" , DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("Einheit", "Einheit", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("Gewerk", "Gewerk", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("Typ" , "Typ" , DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("Beschreibung", "Beschreibung", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false)
        };
        /// <summary>
        /// Columns of prjLvZuorTbl, bound to keys produced by GridRowPrjLvZuordnung.ToJtokenList.
        /// </summary>
        private List<ColumnData> KG3Columns = new List<ColumnData>()
        {
            new ColumnData("PosNr", "PosNr", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("Kurzbezeichnung", "Kurzbezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("TeilleistungsNr", "TeilleistungsNr", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("Einheit", "Einheit", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("Beschreibung", "Beschreibung", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("Bauwerksstruktur", "Bauwerksstruktur", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("Teilbild", "Teilbild", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false)
        };

        /// <summary>
        /// Columns of prjLvDefinierteZu. The five Zuordnung_ columns differ from the rest only in
        /// the last constructor argument; their values are the bools that
        /// PrjLvDefinierteZu_onRowEditingEnded casts back after an edit.
        /// </summary>
        private List<ColumnData> KG4Columns = new List<ColumnData>()
        {
            new ColumnData("PosNr", "PosNr", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("Kurzbezeichnung", "Kurzbezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("TeilleistungsNr", "TeilleistungsNr", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("Einheit", "Einheit", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("Beschreibung", "Beschreibung", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("Bauwerksstruktur", "Bauwerksstruktur", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("Teilbild", "Teilbild", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new ColumnData("Cod", "Zuordnung_Codetext", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,true),
            new ColumnData("Obn", "Zuordnung_Objektname", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,true),
            new ColumnData("Bez", "Zuordnung_Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,true),
            new ColumnData("Kzt", "Zuordnung_Kurztext", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,true),
            new ColumnData("Rau", "Zuordnung_Raum", DataGridContentStyle.DataContent_DataGrid_Left, 0, true,true)
        };

        /// <summary>
        /// One JObject per data line of the last file read. Besides the header columns each holds
        /// ZuOr, Found and three JArrays (ID_LvPLv, ZuOrArr, LvPPo_ID) that grow in step, one
        /// element per matched assignment, so index i in each refers to the same assignment.
        /// ReadinFile replaces the list, ProjektLvZuordnen appends to the arrays,
        /// showOnlySelectedLVPrj rewrites ZuOr, and CheckForMengen reads it.
        /// </summary>
        private List<JObject> LastReadFileEntries = new List<JObject>();

        /// <summary>
        /// File name without directory; CheckForMengen passes it to InsertLvMenge with the imported
        /// rows.
        /// </summary>
        private string lastFileName = "";
        /// <summary>
        /// Full path of the last file read. The reload paths pass it to ReadinFile again; while it
        /// is still empty, ReadinFile rejects it with the wrong-extension message.
        /// </summary>
        private string lastFile = "";
        /// <summary>
        /// Only wires grid events here; no data is loaded until the control first becomes visible.
        /// </summary>
        public Leistungsverzeichnis_RohLV()
        {
            InitializeComponent();
            leistungsverzeichnis_RohLV = this;
            this.IsVisibleChanged += Leistungsverzeichnis_RohLV_IsVisibleChanged;
            rohlvImportTbl.onRowEditingEnded += RohlvImport_RowEditedEnded;
            rohlvImportTbl.OnSelectedCell += RohlvImportTbl_OnSelectedCell;
            prjLvTable.OnSelectedCell += PrjLvTable_OnSelectedCell;
            prjLvZuorTbl.OnSelectedCell += PrjLvZuorTbl_OnSelectedCell;
            rohLvZuorTbl.OnSelectedCell += RohLvZuorTbl_OnSelectedCell;
            prjLvDefinierteZu.onRowEditingEnded += PrjLvDefinierteZu_onRowEditingEnded;

        }

        /// <summary>
        /// Writes the restriction flags of an edited row in the defined-assignments grid back to
        /// the database. The selected imported row and project LV row are read on the UI thread
        /// before the worker starts. An unchecked Codetext flag first asks for confirmation and
        /// then deactivates the whole assignment; a checked one reactivates it. The four column
        /// updates follow in both cases, but only while an imported row is selected, because each
        /// one stores that row's current value for its column.
        /// </summary>
        private void PrjLvDefinierteZu_onRowEditingEnded(object sender, CustomTable.RowEdited e)
        {
            var prjLvdefinierteZuoRow  = e.jObject;
            var roh_LvZuorRow = rohlvImportTbl.GetSelectedRow;
            var idlvpr = prjLvTable.GetSelectedRow["ID_LvPLv"].ToString();

            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            Thread t = new Thread(() =>
            {
                // These casts rely on the row having come from GridRowPrjLvZuordnung.ToJtokenList,
                // whose bool properties serialize as JSON booleans.
                var zuObjektname = (bool)prjLvdefinierteZuoRow["Zuordnung_Objektname"];
                var zuBezeichnung = (bool)prjLvdefinierteZuoRow["Zuordnung_Bezeichnung"];
                var zuKurztext = (bool)prjLvdefinierteZuoRow["Zuordnung_Kurztext"];
                var zuRaum = (bool)prjLvdefinierteZuoRow["Zuordnung_Raum"];
                var AssignId = prjLvdefinierteZuoRow["AssignID"].ToString();
                if (!((bool)prjLvdefinierteZuoRow["Zuordnung_Codetext"]))
                {
                    var result = System.Windows.MessageBox.Show("Wenn der Codetext als Bindeglied entfernt wird, wird die gesamte Zuordnung des Elements deaktiviert. Möchten Sie den Codetext deaktivieren?", "Bindung Deaktivieren", MessageBoxButton.YesNo);
                    // Any answer other than Yes leaves the stored assignment unchanged and ends
                    // the job before any column is touched.
                    if (result != MessageBoxResult.Yes)
                    {
                        Globals.LoadingScreen(false, 0, 0, "", 0, 0);
                        return;
                    }
                    DatabaseHandler.SetZuordnungAktivAssign(AssignId, false);
                }
                else
                {
                    DatabaseHandler.SetZuordnungAktivAssign(AssignId, true);
                }

                if (roh_LvZuorRow == null)
                {
                    Globals.LoadingScreen(false, 0, 0, "", 0, 0);
                    return;
                }

                // The database column names differ from the file's keys: Objectname pairs with
                // Objektname, Brieftext with Kurztext and RaumFunktion with Topologie_Raum.
                // ReadinFile and ProjektLvZuordnen translate them back the same way when matching.
                DatabaseHandler.SetZuordnungAktivAssignAndSpalte(AssignId, "Objectname", zuObjektname, roh_LvZuorRow["Objektname"].ToString(), prjLvdefinierteZuoRow["ID_LvPPo"].ToString());
                DatabaseHandler.SetZuordnungAktivAssignAndSpalte(AssignId, "Bezeichnung", zuBezeichnung, roh_LvZuorRow["Bezeichnung"].ToString(), prjLvdefinierteZuoRow["ID_LvPPo"].ToString());
                DatabaseHandler.SetZuordnungAktivAssignAndSpalte(AssignId, "Brieftext", zuKurztext, roh_LvZuorRow["Kurztext"].ToString(), prjLvdefinierteZuoRow["ID_LvPPo"].ToString());
                DatabaseHandler.SetZuordnungAktivAssignAndSpalte(AssignId, "RaumFunktion", zuRaum, roh_LvZuorRow["Topologie_Raum"].ToString(), prjLvdefinierteZuoRow["ID_LvPPo"].ToString());
                MainWindow.MainView.Dispatcher.Invoke(new Action(()=>
                {
                    // Enables reload so the file can be read again and the changed assignments
                    // shown in the imported rows.
                    btnReload.SetEnabled = true;
                }));
                Globals.LoadingScreen(false, 0, 0, "", 0, 0);
            });
            t.Start();
        }

        /// <summary>
        /// One-time setup on the first change to visible. Hidden transitions and designer mode
        /// return early; e.NewValue is the boxed bool, so its text is compared with "false".
        /// </summary>
        private void Leistungsverzeichnis_RohLV_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            if (e.NewValue.ToString().ToLower() == "false") return;
            if (Init) return;
            Init = true;
            // Without an AufGw_ID the import button is disabled and the tables stay unset. Init is
            // already true, so this instance does not retry on later visibility changes.
            if (Globals.auftragSettings.AufGw_ID <= 0)
            {
                System.Windows.MessageBox.Show("Das Gewählte Projekt besitzt noch keine AufGW_ID. Diese erhalten Sie wenn Sie das Projekt zuordnen.", "Keine AufGW_ID");
                btnImport.IsEnabled = false;
                return;
            }
            btnImport.IsEnabled = true;
            this.Width = MainWindow.MainView.ActualWidth - 20;

            var prjlv = DatabaseHandler.GetVzProjektLv(Globals.projektSettings.Proje_ID);

            List<GridRowPrjLvPos> ls_prsLvPos = new List<GridRowPrjLvPos>();
            // A synthetic first row with ID_LvPLv 0 stands for all LVs; showOnlySelectedLVPrj
            // treats "0" as the show-everything case.
            GridRowPrjLvPos add = new GridRowPrjLvPos();
            add.ID_LvPLv = 0;
            add.ProjektPhase = "Gesamt";
            add.Bezeichnung = "Alle LV";
            ls_prsLvPos.Add(add);
            foreach (DataRow dr in prjlv.Rows)
            {
                GridRowPrjLvPos row = new GridRowPrjLvPos();
                row.ID_LvPLv = dr.RowIntByColumnName("ID_LvPLv");
                row.ProjektPhase = dr.RowStringByColumnName("ProjektPhase");
                row.Bezeichnung = dr.RowStringByColumnName("Bezeichnung");
                ls_prsLvPos.Add(row);
            }

            // Both Gewerk comboboxes receive the same item list; SetGewerkIndex later finds
            // entries in it by IntID, which holds the ID_BGwrk value.
            var gewerke = DatabaseHandler.GetAllGewerkeLV();
            List<CustomCombobox.ComboBoxItemClass> items = new List<CustomCombobox.ComboBoxItemClass>();
            foreach(DataRow dr in gewerke.Rows)
            {
                CustomCombobox.ComboBoxItemClass item = new CustomCombobox.ComboBoxItemClass("","",-1);
                item.IntID = dr.RowIntByColumnName("ID_BGwrk");
                item.Name = dr.RowStringByColumnName("Gewerk");
                items.Add(item);
            }
            prjlvGewerk.SetItemsWithBinding(items, "Name");
            vorhlvGewerk.SetItemsWithBinding(items, "Name");

            prjLvTable.SetupData(GridRowPrjLvPos.ToJtokenList(ls_prsLvPos), KG1Columns);
            // Both assignment grids start with their columns and no rows until a selection fills
            // them.
            rohLvZuorTbl.SetupData(null, KG2Columns);
            prjLvZuorTbl.SetupData(null, KG3Columns);
        }


        /// <summary>
        /// Copies the selected project position into the detail text boxes. Gewerk holds the
        /// BGwrk_ID as text: an empty value becomes -1, which leaves the combobox without a
        /// selection, and any other value is parsed as an int.
        /// </summary>
        private void PrjLvZuorTbl_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            if (prjLvZuorTbl.GetSelectedRow == null) return;

            prjlvZuokbez.Text = prjLvZuorTbl.GetSelectedRow["Kurzbezeichnung"].ToString();
            prjlvZuoposnr.Text = prjLvZuorTbl.GetSelectedRow["PosNr"].ToString();
            prjlvZuotlnu.Text = prjLvZuorTbl.GetSelectedRow["TeilleistungsNr"].ToString();
            prjlvZuolvmng.Text = prjLvZuorTbl.GetSelectedRow["LvMenge"].ToString();
            prjlvZuoeinheit.Text = prjLvZuorTbl.GetSelectedRow["Einheit"].ToString();
            prjlvZuopreis.Text = prjLvZuorTbl.GetSelectedRow["Einheitspreis"].ToString();
            prjlvZuobesch.Text = prjLvZuorTbl.GetSelectedRow["Beschreibung_Lang"].ToString();

            var IntID = prjLvZuorTbl.GetSelectedRow["Gewerk"].ToString().Length > 0 ? int.Parse(prjLvZuorTbl.GetSelectedRow["Gewerk"].ToString()) : -1;
            SetGewerkIndex(prjlvGewerk, IntID);
        }

        /// <summary>
        /// Selects the item whose IntID equals gw, or clears the selection when none matches; for
        /// example gw -1 never matches and sets SelectedIndex to -1. Relies on ItemsSource being a
        /// List&lt;ComboBoxItemClass&gt;, since the as-cast yields null otherwise.
        /// </summary>
        private void SetGewerkIndex(CustomCombobox cbx, int gw)
        {
            var items = (cbx.ItemsSource as List<CustomCombobox.ComboBoxItemClass>);
            var selitem = items.Find(x => x.IntID == gw);
            if(selitem == null)
            {
                cbx.SelectedIndex = -1;
            }
            else
            {
                cbx.SelectedIndex = items.IndexOf(selitem);
            }
            

        }

        /// <summary>
        /// Loads the positions of the selected project LV on a worker thread, shows them in
        /// prjLvZuorTbl, then filters the imported rows to that LV. The loading screen opened here
        /// is closed by showOnlySelectedLVPrj on both of its branches.
        /// </summary>
        private void PrjLvTable_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            if (prjLvTable.GetSelectedRow == null) return;
            var lvpos = prjLvTable.GetSelectedRow["ID_LvPLv"].ToString();

            Globals.LoadingScreen(true, 0, 0, "", 0, 0);
            Thread t = new Thread(() =>
            {
                var projektPositionen = DatabaseHandler.GetProjektLeistungsVerzeichnisZuordnung(lvpos);
                List<GridRowPrjLvZuordnung> listePos = new List<GridRowPrjLvZuordnung>();
                foreach (DataRow dr in projektPositionen.Rows)
                {
                    GridRowPrjLvZuordnung pos = new GridRowPrjLvZuordnung();
                    pos.ID_LvPPo = dr.RowStringByColumnName("ID_LvPPo");
                    pos.LvPLv_ID = dr.RowStringByColumnName("LvPLv_ID");
                    pos.PosNr = dr.RowStringByColumnName("PosNr");
                    pos.Kurzbezeichnung = dr.RowStringByColumnName("Kurzbezeichnung");
                    pos.TeilleistungsNr = dr.RowStringByColumnName("TeilleistungsNr");
                    pos.Einheit = dr.RowStringByColumnName("Einheit");
                    pos.Gewerk = dr.RowStringByColumnName("BGwrk_ID");
                    pos.Typ = dr.RowStringByColumnName("Typ");
                    // Beschreibung and Beschreibung_Lang read the same column; only the extra true
                    // argument to RowStringByColumnName differs.
                    pos.Beschreibung = dr.RowStringByColumnName("Beschreibung",true);
                    pos.Bauwerksstruktur = dr.RowStringByColumnName("Bauwerksstruktur");
                    pos.Teilbild = dr.RowStringByColumnName("Teilbild");
                    pos.LvMenge = dr.RowStringByColumnName("LvMenge");
                    pos.Einheitspreis = dr.RowStringByColumnName("Einheitspreis");
                    pos.Beschreibung_Lang = dr.RowStringByColumnName("Beschreibung");
                    listePos.Add(pos);
                }
                MainWindow.MainView.Dispatcher.Invoke(new Action(() =>
                {
                    prjLvZuorTbl.SetupData(GridRowPrjLvZuordnung.ToJtokenList(listePos), KG3Columns);
                }));
                showOnlySelectedLVPrj(lvpos);
                
            });
            t.Start();
          
        }
        /// <summary>
        /// Chooses which imported rows rohlvImportTbl shows for an LV id and sets each row's ZuOr
        /// for that view. The ZuOr written here replaces the count ReadinFile stored, and because
        /// the rows are shared objects the change persists in LastReadFileEntries.
        /// Dispatcher.Invoke makes the grid update safe to call both from a worker thread and from
        /// the UI thread, where it runs directly.
        /// </summary>
        private void showOnlySelectedLVPrj(string lvpos)
        {

            if (LastReadFileEntries.Count > 0)
            {
                List<JObject> toview = new List<JObject>();
                // The Alle LV row carries id 0 and shows every entry.
                if (lvpos != "0")
                {
                    // Rows with no assignment at all are always listed for a specific LV, marked
                    // with ZuOr "0".
                    toview.AddRange(LastReadFileEntries.FindAll(x => ((JArray)x["ID_LvPLv"]).Count == 0));
                    toview.ForEach(x => x["ZuOr"] = "0");
                    foreach (JObject jo in LastReadFileEntries)
                    {
                        // The row's assignment for this LV is found by position: with ID_LvPLv
                        // ["12","15"], ZuOrArr [1,1] and lvpos "15", Index is 1 and ZuOr becomes
                        // ZuOrArr[1]. Rows assigned only to other LVs are left out.
                        var l = ((JArray)jo["ID_LvPLv"]).ToList();
                        if (l.Contains(lvpos))
                        {
                            int Index = l.IndexOf(lvpos);
                            var l2 = ((JArray)jo["ZuOrArr"]).ToList();
                            jo["ZuOr"] = l2[Index];
                            toview.Add(jo);
                        }
                    }
                }
                else
                {
                    toview.AddRange(LastReadFileEntries);
                    // Every element the code adds to ZuOrArr is 1, so in the all-LV view ZuOr ends
                    // up as 1 for assigned rows and "0" for the rest.
                    toview.ForEach(x => x["ZuOr"] = ((JArray)x["ZuOrArr"]).ToList().Count > 0 ? ((JArray)x["ZuOrArr"]).ToList()[0] : "0");

                }

                MainWindow.MainView.Dispatcher.Invoke(new Action(() =>
                {
                    rohlvImportTbl.SetupData(toview, KG1Columns);
                    // With no rows read yet the grid keeps its current content and only the
                    // loading screen is closed.
                    Globals.LoadingScreen(false, 0, 0, "", 0, 0);
                }));

            }
            else Globals.LoadingScreen(false, 0, 0, "", 0, 0);

        }
        /// <summary>
        /// Copies the selected raw-LV entry into its detail boxes. Here Gewerk comes from the
        /// raw-LV query's Gewerk column and is parsed as an int id the same way as for project
        /// positions.
        /// </summary>
        private void RohLvZuorTbl_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            if (rohLvZuorTbl.GetSelectedRow == null) return;
            vorhlvZuokbez.Text = rohLvZuorTbl.GetSelectedRow["Kurzbezeichnung"].ToString();
            vorhlvZuotlnu.Text = rohLvZuorTbl.GetSelectedRow["TeilleistungsNr"].ToString();
            vorhlvZuoeinheit.Text = rohLvZuorTbl.GetSelectedRow["Einheit"].ToString();
            vorhlvZuopreis.Text = rohLvZuorTbl.GetSelectedRow["Einheitspreis"].ToString();
            vorhlvZuobesch.Text = rohLvZuorTbl.GetSelectedRow["Beschreibung_Lang"].ToString();
            var IntID = rohLvZuorTbl.GetSelectedRow["Gewerk"].ToString().Length > 0 ? int.Parse(rohLvZuorTbl.GetSelectedRow["Gewerk"].ToString()) : -1;
            SetGewerkIndex(vorhlvGewerk, IntID);
        }

        /// <summary>
        /// Loads the direct assignments stored for a codetext and keeps only those whose
        /// restricting columns fit the selected imported row. A non-empty Objektname, Bezeichnung,
        /// Brieftext or RaumFunktion in a database row both sets the matching Zuordnung_ flag and
        /// demands equality. For example, a row with Objektname "Wand" and empty Bezeichnung is
        /// skipped when the selected row's Objektname is "Stütze", and Bezeichnung is not compared
        /// at all. Needs an imported row to be selected, and runs on the UI thread because it reads
        /// that row and switches tabs.
        /// </summary>
        private void ReloadPrjZuordnungDirekt(string codetext)
        {
            var zuordnungsD = DatabaseHandler.GetLeistungsVerzeichnisTeilDirektZuordnung(codetext);
            List<GridRowPrjLvZuordnung> defposi = new List<GridRowPrjLvZuordnung>();
            foreach (DataRow dr in zuordnungsD.Rows)
            {
                GridRowPrjLvZuordnung pos = new GridRowPrjLvZuordnung();
                var name = rohlvImportTbl.GetSelectedRow["Bezeichnung"].ToString();
                var objName = rohlvImportTbl.GetSelectedRow["Objektname"].ToString();
                var kt = rohlvImportTbl.GetSelectedRow["Kurztext"].ToString();
                var rau = rohlvImportTbl.GetSelectedRow["Topologie_Raum"].ToString();

                pos.Aktiv = dr.RowStringByColumnName("Aktiv") == "True";
                // Codetext counts as an active link only when the assignment is active and its
                // Codetext column holds the literal text Codetext.
                pos.Zuordnung_Codetext = dr.RowStringByColumnName("Aktiv") == "True" && dr.RowStringByColumnName("Codetext") == "Codetext";
                pos.Zuordnung_Objektname = dr.RowStringByColumnName("Objektname").Length > 0;
                pos.Zuordnung_Bezeichnung = dr.RowStringByColumnName("Bezeichnung").Length > 0;
                pos.Zuordnung_Kurztext = dr.RowStringByColumnName("Brieftext").Length > 0;
                pos.Zuordnung_Raum = dr.RowStringByColumnName("RaumFunktion").Length > 0;

                if(pos.Zuordnung_Objektname && (objName != dr.RowStringByColumnName("Objektname"))) continue;
                if (pos.Zuordnung_Bezeichnung && (name != dr.RowStringByColumnName("Bezeichnung"))) continue;
                if (pos.Zuordnung_Kurztext && (kt != dr.RowStringByColumnName("Brieftext"))) continue;
                if (pos.Zuordnung_Raum && (rau != dr.RowStringByColumnName("RaumFunktion"))) continue;

                pos.ID_LvPPo = dr.RowStringByColumnName("ID_LvPPo");
                pos.PosNr = dr.RowStringByColumnName("PosNr");
                pos.Kurzbezeichnung = dr.RowStringByColumnName("Kurzbezeichnung");
                pos.TeilleistungsNr = dr.RowStringByColumnName("TeilleistungsNr");
                pos.Einheit = dr.RowStringByColumnName("Einheit");
                pos.Gewerk = dr.RowStringByColumnName("BGwrk_ID");
                pos.Typ = dr.RowStringByColumnName("Typ");
                pos.Beschreibung = dr.RowStringByColumnName("Beschreibung", true);
                pos.Bauwerksstruktur = dr.RowStringByColumnName("Bauwerksstruktur");
                pos.Teilbild = dr.RowStringByColumnName("Teilbild");
                pos.LvMenge = dr.RowStringByColumnName("LvMenge");
                pos.Einheitspreis = dr.RowStringByColumnName("Einheitspreis");
                pos.Beschreibung_Lang = dr.RowStringByColumnName("Beschreibung");
                pos.AllplanText = dr.RowStringByColumnName("AllplanText");
                pos.AssignID = dr.RowStringByColumnName("assignID");
                defposi.Add(pos);


            }
            MainWindow.MainView.Dispatcher.Invoke(new Action(()=>
            {
                // Switches to the defined-assignments tab only when at least one assignment fits;
                // prjLvDefinierteZu is set up either way, so an empty result clears the previous
                // rows.
                if (defposi.Count > 0)
                {
                    tabCtrl.SelectedIndex = 2;
                }
            }));
            prjLvDefinierteZu.SetupData(GridRowPrjLvZuordnung.ToJtokenList(defposi), KG4Columns);
        }
        /// <summary>
        /// Reacts to a new imported row: clears the detail panels, shows the row's fields, then on
        /// a worker thread loads raw-LV entries with the same codetext and the direct assignments
        /// that fit the row. Both a project LV and an imported row must be selected; otherwise only
        /// the reset runs.
        /// </summary>
        private void RohlvImportTbl_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            ResetShownTexts();
            if (prjLvTable.GetSelectedRow == null) return;
            if (rohlvImportTbl.GetSelectedRow == null) return;
            var projektLv = prjLvTable.GetSelectedRow["ID_LvPLv"].ToString();
            var codeText = rohlvImportTbl.GetSelectedRow["Codetext"].ToString();
            var bez = rohlvImportTbl.GetSelectedRow["Bezeichnung"].ToString();
            var obn = rohlvImportTbl.GetSelectedRow["Objektname"].ToString();
            var kt = rohlvImportTbl.GetSelectedRow["Kurztext"].ToString();
            var eiH = rohlvImportTbl.GetSelectedRow["Einheit"].ToString();
            var abma = rohlvImportTbl.GetSelectedRow["Abmessungen"].ToString();
            var topp = rohlvImportTbl.GetSelectedRow["Topology"].ToString();
            lvZuoObjectName.Text = obn;
            lvZuoCodeText.Text = codeText;
            lvZuoBez.Text = bez;
            lvZuoKurztext.Text = kt;
            lvZuoEinheit.Text = eiH;
            lvZuoAbmaße.Text = abma;
            lvZuoTopo.Text = topp;
            var ls = rohlvImportTbl.GetSelectedRow["Codetext"].ToString();


            Thread t = new Thread(() =>
            {
                // A row without codetext only clears the raw-LV grid. The loading screen is not
                // opened on this path, and the defined-assignments grid keeps its previous rows.
                if (codeText == "")
                {
                    rohLvZuorTbl.SetupData(null, KG2Columns);
                    return;
                }
                Globals.LoadingScreen(true, 0, 0, "", 0, 0);
                var lv = DatabaseHandler.GetVorhandenRohLeistungsVerzeichnisZuordnung(codeText);
                List<GridRowLvZuordnung> listePos = new List<GridRowLvZuordnung>();
                foreach (DataRow dr in lv.Rows)
                {
                    GridRowLvZuordnung pos = new GridRowLvZuordnung();
                    pos.ID_LvRPo = dr.RowStringByColumnName("ID_LvRPo");
                    pos.LV = dr.RowStringByColumnName("LV");
                    pos.Kurzbezeichnung = dr.RowStringByColumnName("Kurzbezeichnung");
                    pos.TeilleistungsNr = dr.RowStringByColumnName("TeilleistungsNr");
                    pos.Einheit = dr.RowStringByColumnName("Einheit");
                    pos.Gewerk = dr.RowStringByColumnName("Gewerk");
                    pos.Typ = dr.RowStringByColumnName("Typ");
                    pos.Beschreibung = dr.RowStringByColumnName("Beschreibung", true);
                    pos.Beschreibung_Lang = dr.RowStringByColumnName("Beschreibung");
                    pos.LvMenge = dr.RowStringByColumnName("LvMenge");
                    pos.Einheitspreis = dr.RowStringByColumnName("Einheitspreis");
                    listePos.Add(pos);
                }

                MainWindow.MainView.Dispatcher.Invoke(new Action(() =>
                {
                    // The raw-LV tab is chosen first; ReloadPrjZuordnungDirekt runs afterwards and
                    // switches to the defined-assignments tab when it finds rows, so that tab wins
                    // when both have results.
                    if(listePos.Count > 0)
                    {
                        tabCtrl.SelectedIndex = 0;
                    }
                    
                }));
                rohLvZuorTbl.SetupData(GridRowLvZuordnung.ToJtokenList(listePos), KG2Columns);
                MainWindow.MainView.Dispatcher.Invoke(new Action(()=>
                {
                    // Invoke waits for the UI thread to finish this reload, so the loading screen
                    // below closes only after both grids are filled.
                    ReloadPrjZuordnungDirekt(ls);
                }));
                

                Globals.LoadingScreen(false, 0, 0, "", 0, 0);
            });
            t.Start();
        }

        /// <summary>
        /// Clears both detail panels and the four restriction checkboxes that RohLvZuordnen and
        /// ProjektLvZuordnen read. The lvZuo boxes are not cleared here;
        /// RohlvImportTbl_OnSelectedCell overwrites them only once both tables have a selection.
        /// </summary>
        private void ResetShownTexts()
        {
            vorhlvZuokbez.Text = "";
            vorhlvZuotlnu.Text = "";
            vorhlvZuoeinheit.Text = "";
            vorhlvZuopreis.Text = "";
            vorhlvZuobesch.Text = "";

            prjlvZuokbez.Text = "";
            prjlvZuoposnr.Text = "";
            prjlvZuotlnu.Text = "";
            prjlvZuolvmng.Text = "";
            prjlvZuoeinheit.Text = "";
            prjlvZuopreis.Text = "";
            prjlvZuobesch.Text = "";

            chxZuName.IsChecked = false;
            chxZuBez.IsChecked = false;
            chxZuKt.IsChecked = false;
            chxZuRau.IsChecked = false;
        }

        /// <summary>
        /// When the edited row carries a row_$ID key, the entry in rohlvImportTbl.itemsSource
        /// matched through that key is replaced by the edited object; rows without the key are not
        /// written back.
        /// </summary>
        private void RohlvImport_RowEditedEnded(object sender, CustomTable.RowEdited e)
        {
            JObject jo = e.GridRow.Item as JObject;
            if (jo.ContainsKey("row_$ID"))
            {
                var jResult = rohlvImportTbl.itemsSource.Find(x => x["row_$ID"] == jo["row_$ID"]);
                rohlvImportTbl.itemsSource[rohlvImportTbl.itemsSource.IndexOf(jResult)] = jo;

            }
        }

        /// <summary>
        /// Searches raw-LV entries by free text, needing at least two characters. The checkbox
        /// values are read on the UI thread before the worker starts, and the result is converted
        /// and shown inside the Invoke, where the loading screen is also closed.
        /// </summary>
        private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            var search = lvZuoSuche.Text;

            if (search.Length < 2) return;
            var select = cbxMatch.IsChecked.Value;
            var tln = cbxTLNummer.IsChecked.Value;
            var ktlt = cbxKtLt.IsChecked.Value;

            Thread t = new Thread(() =>
            {
                Globals.LoadingScreen(true, 0, 0, "", 0, 0);
                var tblZugeordnet = DatabaseHandler.GetVorhandenLeistungsVerzeichnisZuordnung(search, select, tln, ktlt);

                MainWindow.MainView.Dispatcher.Invoke(new Action(() =>
                {
                    List<GridRowLvZuordnung> ls_prsLvPos = new List<GridRowLvZuordnung>();
                    foreach (DataRow dr in tblZugeordnet.Rows)
                    {
                        GridRowLvZuordnung row = new GridRowLvZuordnung();
                        row.LV = dr.RowStringByColumnName("LV");
                        row.Kurzbezeichnung = dr.RowStringByColumnName("Kurzbezeichnung");
                        row.TeilleistungsNr = dr.RowStringByColumnName("TeilleistungsNr");
                        row.Einheit = dr.RowStringByColumnName("Einheit");
                        row.Gewerk = dr.RowStringByColumnName("Gewerk");
                        row.Typ = dr.RowStringByColumnName("Typ");
                        row.Beschreibung = dr.RowStringByColumnName("Beschreibung", true);
                        row.Beschreibung_Lang = dr.RowStringByColumnName("Beschreibung");
                        row.LvMenge = dr.RowStringByColumnName("LvMenge");
                        row.Einheitspreis = dr.RowStringByColumnName("Einheitspreis");
                        ls_prsLvPos.Add(row);
                    }
                    rohLvZuorTbl.SetupData(GridRowLvZuordnung.ToJtokenList(ls_prsLvPos), KG2Columns);
                    Globals.LoadingScreen(false, 0, 0, "", 0, 0);
                }));
            });
            t.Start();
        }

        /// <summary>
        /// Starts a file import for the selected project LV, which may be the all-LV row with id
        /// "0". The database comparison is always enabled here; the chDBAbgleich_Copy checkbox only
        /// decides whether the Abmessungen column is evaluated.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var rw = "";
            if (prjLvTable.GetSelectedRow == null)
            {
                System.Windows.MessageBox.Show("Es muss eine LV-Position gewählt werden", "Keine Lv-Gewählt");
                return;
            }
            else
            {
                rw = prjLvTable.GetSelectedRow["ID_LvPLv"].ToString();
            }


            var dialog = new OpenFileDialog();
            if (dialog.ShowDialog() == true)
            {
                string file = dialog.FileName;
                var dbAbgleich = true;
                var eval = (bool)chDBAbgleich_Copy.IsChecked;
                
                Thread t = new Thread(() =>
                {
                    ReadinFile(file, dbAbgleich, eval, rw);
                });
                t.Start();
            }

        }

        /// <summary>
        /// Reads the file into LastReadFileEntries, in batches marks each row with matches from the
        /// database, colours the rows, rebuilds the grid columns from the header, and finally
        /// filters the rows to ID_LvPLv. Runs on a worker thread; the loading screen is closed at
        /// the end even when an exception was caught.
        /// </summary>
        private void ReadinFile(string filena, bool dbAbgleich, bool evaluieren, string ID_LvPLv)
        {
            // The extension test is case-sensitive, so a name ending in .XCA is rejected.
            if (!filena.EndsWith(".xca") && !filena.EndsWith(".xcax"))
            {
                System.Windows.MessageBox.Show("Eine XCA oder XCAX Datei wird benötigt", "Falsche Dateiendung");
                return;
            }
            List<string> filelines;
            try
            {
                // The whole file is held in memory; a read failure shows the message and returns
                // before any field is changed.
                filelines = File.ReadLines(filena).ToList();
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
                return;
            }
            Globals.LoadingScreen(true, 0, filelines.Count, "Lese Datei");

            lastFileName = new FileInfo(filena).Name;
            lastFile = filena;
            try
            {
                bool FirstLineFound = false;
                List<string> ls_Keys = new List<string>();
                string AllplanText = "";
                // Replaced before parsing, so a failure part-way leaves only the rows read so far.
                LastReadFileEntries = new List<JObject>();
                List<string> alreadysearched = new List<string>();
                int lineCount = 0;
                foreach (string line in filelines)
                {
                    lineCount++;
                    var index = filelines.IndexOf(line);
                    // The first line is the header. The key list becomes ZuOr, Found, the header
                    // columns, optionally "Abmess. Evalution", then ID_LvPLv; for example header
                    // "Codetext\tObjektname\t" yields ZuOr, Found, Codetext, Objektname, ID_LvPLv.
                    if (FirstLineFound == false)
                    {
                        ls_Keys.Add("ZuOr");
                        ls_Keys.Add("Found");
                        ls_Keys.AddRange(line.Split('\t').ToList());
                        // Remove drops only the first empty name, such as the one produced by a
                        // trailing tab.
                        ls_Keys.Remove("");
                        if (evaluieren)
                        {
                            ls_Keys.Add("Abmess. Evalution");
                        }
                        ls_Keys.Add("ID_LvPLv");
                        FirstLineFound = true;
                    }
                    else
                    {
                        List<string> vars = line.Split('\t').ToList();


                        // These five keys are added before the line's values; a header column with
                        // one of these names, or a repeated header name, makes Add throw and ends
                        // in the catch below.
                        JObject Lv = new JObject();

                        Lv.Add("ZuOr", "0");
                        Lv.Add("Found", "0");
                        Lv.Add("ID_LvPLv", new JArray());
                        Lv.Add("ZuOrArr", new JArray());
                        Lv.Add("LvPPo_ID", new JArray());

                        // Starts at 2 to skip ZuOr and Found, so value i of the line pairs with
                        // key 2+i. Values beyond the header columns reach "Abmess. Evalution" or
                        // ID_LvPLv, count stops rising and they are dropped; a shorter line leaves
                        // its trailing keys absent.
                        int count = 2;
                        foreach (string var in vars)
                        {
                            if (count < ls_Keys.Count() && ls_Keys[count] != "Abmess. Evalution" && ls_Keys[count] != "ID_LvPLv")
                            {
                                Lv.Add(ls_Keys[count], var);
                                // Collects each new non-empty codetext of the current batch as a
                                // quoted, comma-terminated item with single quotes doubled; O'B
                                // becomes 'O''B',. A codetext already listed in this batch is not
                                // added again.
                                if (ls_Keys[count] == "Codetext" && !alreadysearched.Contains(Lv["Codetext"].ToString()) && Lv["Codetext"].ToString() != "")
                                {
                                    AllplanText = AllplanText + "'" + var.Replace("'", "''") + "',";
                                }
                                // With evaluation on, the Abmessungen text is computed through
                                // EvaluateExpression and rounded to three decimals; an empty value
                                // stores 0.
                                if (evaluieren && ls_Keys[count] == "Abmessungen")
                                {
                                    var ind = ls_Keys.IndexOf(ls_Keys.Find(x => x == "Abmess. Evalution"));
                                    double val = 0;
                                    if (var.Length > 0)
                                    {
                                        val = Math.Round(var.EvaluateExpression(), 3);
                                    }
                                    Lv.Add(ls_Keys[ind], val);

                                }
                                count++;

                            }

                        }
                        LastReadFileEntries.Add(Lv);
                        // alreadysearched is updated after the line, so the duplicate check above
                        // covers earlier lines of the batch.
                        if (!alreadysearched.Contains(Lv["Codetext"].ToString()) && Lv["Codetext"].ToString() != "")
                        {
                            alreadysearched.Add(Lv["Codetext"].ToString());
                        }

                        if (lineCount % 1000 == 0)
                        {
                            #region AbgleichDB
                            if (dbAbgleich)
                            {
                                // Rows whose Codetext equals a returned TeilleistungsNr get that
                                // row's Anzahl in Found, which later decides the light-green
                                // colour.
                                var database1 = DatabaseHandler.GetRohLeistungsVerzeichnisVorhanden(AllplanText);

                                foreach (DataRow dr in database1.Rows)
                                {
                                    var code = dr.RowStringByColumnName("TeilleistungsNr");
                                    var anzahl = dr.RowIntByColumnName("Anzahl");
                                    var list = LastReadFileEntries.FindAll(x => x["Codetext"].ToString() == code);
                                    list.ForEach(x => x["Found"] = anzahl);
                                    list.ForEach(x => LastReadFileEntries[LastReadFileEntries.IndexOf(x)] = x);

                                }

                                // Each result row becomes a JObject of strings so it can be
                                // searched with Find and FindAll by column name.
                                var database2 = DatabaseHandler.GetLeistungsverzeichnisDirektZuordnungAnzahl(AllplanText);


                                List<JObject> ls_database2 = new List<JObject>();
                                foreach (DataRow dr in database2.Rows)
                                {
                                    JObject line2 = new JObject();
                                    foreach (DataColumn dc in database2.Columns)
                                    {
                                        line2.Add(dc.ColumnName, dr[dc.ColumnName].ToString());
                                    }
                                    ls_database2.Add(line2);
                                }

                                foreach (string codetex in alreadysearched)
                                {
                                    // Only the first stored Codetext condition for this codetext
                                    // is used, so each codetext gains at most one assignment per
                                    // pass.
                                    var js = ls_database2.Find(x => x["AllplanSpalte"].ToString() == "Codetext" && x["AllplanText"].ToString() == codetex);
                                    if (js != null)
                                    {
                                        var assign = js["assignID"].ToString();
                                        var zuordnungen = ls_database2.FindAll(x => x["assignID"].ToString() == assign).ToList();
                                        // An assignment made of the Codetext condition alone
                                        // applies to every row with that codetext; 1 goes into
                                        // ZuOrArr and the LV and position ids into the parallel
                                        // arrays.
                                        if (zuordnungen.Count == 1)
                                        {
                                            var list = LastReadFileEntries.FindAll(x => x["Codetext"].ToString() == codetex);
                                            list.ForEach(x => ((JArray)x["ZuOrArr"]).Add(1));
                                            list.ForEach(x => ((JArray)x["ID_LvPLv"]).Add(js["ID_LvPLv"].ToString()));
                                            list.ForEach(x => ((JArray)x["LvPPo_ID"]).Add(js["LvPPo_ID"].ToString()));
                                            list.ForEach(x => LastReadFileEntries[LastReadFileEntries.IndexOf(x)] = x);
                                        }
                                        else
                                        {
                                            // With more conditions, a row gets the assignment only
                                            // if it matches every condition of the same assignID.
                                            // For example Codetext C1 plus Objectname "Wand" fits
                                            // rows with C1 and Objektname "Wand" but not those
                                            // with "Decke".
                                            List<JObject> toarrange = new List<JObject>();
                                            var ids = LastReadFileEntries.FindAll(x => x["Codetext"].ToString() == codetex);
                                            ids.ForEach(x =>
                                            {
                                                var isOk = true;
                                                foreach (JObject jo in zuordnungen)
                                                {
                                                    // Database column names are translated to the file's
                                                    // keys; Codetext needs no translation and always
                                                    // matches here, because the rows were chosen by that
                                                    // codetext.
                                                    var chk = jo["AllplanSpalte"].ToString();
                                                    switch (chk)
                                                    {
                                                        case "Objectname":
                                                            chk = "Objektname";
                                                            break;
                                                        case "Brieftext":
                                                            chk = "Kurztext";
                                                            break;
                                                        case "RaumFunktion":
                                                            chk = "Topologie_Raum";
                                                            break;
                                                        default:
                                                            break;
                                                    }
                                                    var allplanText = jo["AllplanText"].ToString();
                                                    if (x[chk].ToString() != allplanText)
                                                    {
                                                        isOk = false;
                                                    }
                                                }
                                                if (isOk == true)
                                                {
                                                    toarrange.Add(x);
                                                }
                                            });
                                            toarrange.ForEach(x => ((JArray)x["ZuOrArr"]).Add(1));
                                            toarrange.ForEach(x => ((JArray)x["ID_LvPLv"]).Add(js["ID_LvPLv"].ToString()));
                                            toarrange.ForEach(x => ((JArray)x["LvPPo_ID"]).Add(js["LvPPo_ID"].ToString()));
                                            toarrange.ForEach(x => LastReadFileEntries[LastReadFileEntries.IndexOf(x)] = x);

                                        }

                                    }

                                }

                                Globals.LoadingScreen(true, lineCount, filelines.Count, "Lese Datei - Verarbeite Datenbank Abfrage");

                                // Resets the batch so the next thousand lines build a new query
                                // list.
                                AllplanText = "";
                                alreadysearched.Clear();


                            }
                            #endregion
                        }

                        // Progress uses the first position of this line's text in the file.
                        Globals.LoadingScreen(true, index + 1, filelines.Count, "Lese Datei");

                    }
                }
                #region REST der Zeilen

                // The remaining lines are compared with the same steps as a full batch.
                if (AllplanText != "")
                {
                    if (dbAbgleich)
                    {
                        #region AbgleichDB
                        var database1 = DatabaseHandler.GetRohLeistungsVerzeichnisVorhanden(AllplanText);

                        foreach (DataRow dr in database1.Rows)
                        {
                            var code = dr.RowStringByColumnName("TeilleistungsNr");
                            var anzahl = dr.RowIntByColumnName("Anzahl");
                            var list = LastReadFileEntries.FindAll(x => x["Codetext"].ToString() == code);
                            list.ForEach(x => x["Found"] = anzahl);
                            list.ForEach(x => LastReadFileEntries[LastReadFileEntries.IndexOf(x)] = x);

                        }


                        var database2 = DatabaseHandler.GetLeistungsverzeichnisDirektZuordnungAnzahl(AllplanText);


                        List<JObject> ls_database2 = new List<JObject>();
                        foreach (DataRow dr in database2.Rows)
                        {
                            JObject line2 = new JObject();
                            foreach (DataColumn dc in database2.Columns)
                            {
                                line2.Add(dc.ColumnName, dr[dc.ColumnName].ToString());
                            }
                            ls_database2.Add(line2);
                        }

                        foreach (string codetex in alreadysearched)
                        {
                            var js = ls_database2.Find(x => x["AllplanSpalte"].ToString() == "Codetext" && x["AllplanText"].ToString() == codetex);
                            if (js != null)
                            {
                                var assign = js["assignID"].ToString();
                                var zuordnungen = ls_database2.FindAll(x => x["assignID"].ToString() == assign).ToList();
                                if (zuordnungen.Count == 1)
                                {
                                    var list = LastReadFileEntries.FindAll(x => x["Codetext"].ToString() == codetex);
                                    list.ForEach(x => ((JArray)x["ZuOrArr"]).Add(1));
                                    list.ForEach(x => ((JArray)x["ID_LvPLv"]).Add(js["ID_LvPLv"].ToString()));
                                    list.ForEach(x => ((JArray)x["LvPPo_ID"]).Add(js["LvPPo_ID"].ToString()));
                                    list.ForEach(x => LastReadFileEntries[LastReadFileEntries.IndexOf(x)] = x);

                                }
                                else
                                {
                                    List<JObject> toarrange = new List<JObject>();
                                    var ids = LastReadFileEntries.FindAll(x => x["Codetext"].ToString() == codetex);
                                    ids.ForEach(x =>
                                    {
                                        var isOk = true;
                                        foreach (JObject jo in zuordnungen)
                                        {
                                            var chk = jo["AllplanSpalte"].ToString();
                                            switch (chk)
                                            {
                                                case "Objectname":
                                                    chk = "Objektname";
                                                    break;
                                                case "Brieftext":
                                                    chk = "Kurztext";
                                                    break;
                                                case "RaumFunktion":
                                                    chk = "Topologie_Raum";
                                                    break;
                                                default:
                                                    break;
                                            }
                                            var allplanText = jo["AllplanText"].ToString();
                                            if (x[chk].ToString() != allplanText)
                                            {
                                                isOk = false;
                                            }
                                        }
                                        if (isOk == true)
                                        {
                                            toarrange.Add(x);
                                        }
                                    });
                                    toarrange.ForEach(x => ((JArray)x["ZuOrArr"]).Add(1));
                                    toarrange.ForEach(x => ((JArray)x["ID_LvPLv"]).Add(js["ID_LvPLv"].ToString()));
                                    toarrange.ForEach(x => ((JArray)x["LvPPo_ID"]).Add(js["LvPPo_ID"].ToString()));
                                    toarrange.ForEach(x => LastReadFileEntries[LastReadFileEntries.IndexOf(x)] = x);

                                }

                            }


                        }
                        Globals.LoadingScreen(true, lineCount, filelines.Count, "Lese Datei - Verarbeite Datenbank Abfrage");

                        AllplanText = "";
                        #endregion
                    }
                }


                // Rows with at least one assignment get IsGreen and ZuOr set to the count of
                // assignments. A non-zero Found only adds IsLightGreen when the row is not green,
                // so green takes precedence; an Anzahl of 0 leaves the row uncoloured.
                LastReadFileEntries.ForEach(x =>
                {
                    if (((JArray)x["ZuOrArr"]).Count > 0)
                    {
                        if (!x.ContainsKey("IsGreen"))
                        {
                            x.Add("IsGreen", true);
                        }
                        x["ZuOr"] = ((JArray)x["ZuOrArr"]).Count;

                    }
                    if (x["Found"].ToString() != "0" && !x.ContainsKey("IsGreen") && !x.ContainsKey("IsLightGreen"))
                    {

                        x.Add("IsLightGreen", true);
                    }

                });

                // The grid columns follow the file header, with ZuOr and Found in front and
                // ID_LvPLv left out.
                List<ColumnData> KG1Columns = new List<ColumnData>();

                foreach (var item in ls_Keys)
                {
                    if (item != "ID_LvPLv")
                    {
                        ColumnData cl = new ColumnData(item, item, DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false);
                        KG1Columns.Add(cl);
                    }
                }

                #endregion

                Globals.LoadingScreen(true, 0, 0, "Verarbeite Daten und fülle Liste");

                // The grid is first reset to the new columns without rows, then
                // showOnlySelectedLVPrj fills it with the rows for the LV chosen when the import
                // started.
                MainWindow.MainView.Dispatcher.Invoke(new Action(() =>
                {
                    rohlvImportTbl.SetupData(null, KG1Columns);
                    showOnlySelectedLVPrj(ID_LvPLv);
                }));
                MainWindow.MainView.Dispatcher.Invoke(new Action(() =>
                {
                    gridRowCount.Text = lineCount.ToString() + " Zeilen";
                }));
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(e.Message);
            }

            Globals.LoadingScreen(false, 0, 0, "");

        }



        /// <summary>
        /// Tab 2 holds the defined assignments, where the assign button is disabled and the label
        /// empty; tabs 0 and 1 name the kind of assignment the button creates.
        /// </summary>
        private void tabCtrl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            labZuordnen.Text = "";
            btnZuordnen.SetEnabled = !(tabCtrl.SelectedIndex == 2);
            if (tabCtrl.SelectedIndex != 2)
            {
                if (tabCtrl.SelectedIndex == 0)
                {
                    labZuordnen.Text = "Roh-LV Zuordnung hinzufügen";
                }
                if (tabCtrl.SelectedIndex == 1)
                {
                    labZuordnen.Text = "Projekt-LV Position Zuordnung hinzufügen";
                }
            }
        }

        /// <summary>
        /// Tab 0 assigns from the raw-LV grid, tab 1 from a project position; any other tab does
        /// nothing.
        /// </summary>
        private void btnZuordnen_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (tabCtrl.SelectedIndex == 2) return;
            switch (tabCtrl.SelectedIndex)
            {

                case 0:
                    RohLvZuordnen();
                    break;
                case 1:
                    ProjektLvZuordnen();
                    break;
            }
        }



        /// <summary>
        /// Opens the position-entry dialog to build an assignment from the selected raw-LV entry
        /// and imported row, then re-reads the last file for the selected LV so the grid shows the
        /// result. Needs a raw-LV row, a project LV, an imported row and a codetext of at least two
        /// characters.
        /// </summary>
        private void RohLvZuordnen()
        {
            if (rohLvZuorTbl.GetSelectedRow == null) return;
            if (prjLvTable.GetSelectedRow == null) return;
            var rohlv = rohLvZuorTbl.GetSelectedRow;
            var rw = prjLvTable.GetSelectedRow["ID_LvPLv"].ToString();
            var cr = rohlvImportTbl.GetSelectedRow;
            if (cr == null) return;
            if (cr["Codetext"].ToString().Length < 2)
            {
                return;
            }


            var name = chxZuName.IsChecked;
            var bez = chxZuBez.IsChecked;
            var kt = chxZuKt.IsChecked;
            var rau = chxZuRau.IsChecked;

            // The four checkbox states are added to the selected row object itself, which is how
            // they reach ImportAusRohLV.
            cr.Add("boolName", name);
            cr.Add("boolBez", bez);
            cr.Add("boolKurzt", kt);
            cr.Add("boolRaum", rau);

            var posZuordnung = new LeistungsverzeichnisPosEintrag();
            posZuordnung.ReloadSetupTree(rw);
            posZuordnung.ImportAusRohLV(rohlv, cr);

            // The dialog is modal; the re-read below runs after it closes, whatever was done in
            // it, without dimension evaluation.
            posZuordnung.ShowDialog();

            bool dbAbgleich = true;
            var eval = false;

            Thread t = new Thread(() =>
            {
                ReadinFile(lastFile, dbAbgleich, eval, rw);
            });
            t.Start();
        }

        /// <summary>
        /// Stores an assignment between the selected imported row and the selected project
        /// position, then applies it to the rows in memory and refreshes the grid without
        /// re-reading the file. Needs a selected project position, an imported row and a codetext
        /// of at least two characters.
        /// </summary>
        private void ProjektLvZuordnen()
        {
            if (prjLvZuorTbl.GetSelectedRow == null) return;
            if (rohlvImportTbl.GetSelectedRow == null) return;
            var cr = rohlvImportTbl.GetSelectedRow;
            if (cr["Codetext"].ToString().Length < 2)
            {
                return;
            }
            var dr = prjLvZuorTbl.GetSelectedRow;

            var name = chxZuName.IsChecked;
            var bez = chxZuBez.IsChecked;
            var kt = chxZuKt.IsChecked;
            var rau = chxZuRau.IsChecked;
            // The insert runs in a transaction on the shared connection: committed on success,
            // rolled back when CreateLeistungsverzeichnisZuordnungPosition returns false.
            var cont = DatabaseHandler.sqlClass.Connection.BeginTransaction();

            // Each checked box adds its column as a condition with the imported row's value; an
            // unchecked box passes an empty string.
            if (!DatabaseHandler.CreateLeistungsverzeichnisZuordnungPosition(cont,
             dr["ID_LvPPo"].ToString(), cr["Codetext"].ToString(),
            name ? cr["Objektname"].ToString() : "",
            bez ? cr["Bezeichnung"].ToString() : "",
            kt ? cr["Kurztext"].ToString() : "",
            rau ? cr["Topologie_Raum"].ToString() : ""))
            {
                System.Windows.MessageBox.Show("Die Zuordnungen konnten nicht erstellt werden, bitte prüfen Sie die Eingaben");
                cont.Rollback();
                return;
            }
            else
            {
                cont.Commit();
                cont.Dispose();

                // Builds the same quoted list item as ReadinFile, holding only this codetext, so
                // the query returns the stored conditions for it.
                var keyToChange = "'" + cr["Codetext"].ToString().Replace("'", "''") + "',";
                var codetex = cr["Codetext"].ToString();
                var database2 = DatabaseHandler.GetLeistungsverzeichnisDirektZuordnungAnzahl(keyToChange);


                List<JObject> ls_database2 = new List<JObject>();
                foreach (DataRow dr2 in database2.Rows)
                {
                    JObject line2 = new JObject();
                    foreach (DataColumn dc in database2.Columns)
                    {
                        line2.Add(dc.ColumnName, dr2[dc.ColumnName].ToString());
                    }
                    ls_database2.Add(line2);
                }

                var js = ls_database2.Find(x => x["AllplanSpalte"].ToString() == "Codetext" && x["AllplanText"].ToString() == codetex);
                // Without a stored Codetext condition the method stops before recolouring and the
                // grid is not refreshed.
                if (js == null) return;
                var assign = js["assignID"].ToString();
                var zuordnungen = ls_database2.FindAll(x => x["assignID"].ToString() == assign).ToList();
                // Same matching as in ReadinFile: one condition applies to every row with the
                // codetext, several conditions only to rows that fit all of them.
                if (zuordnungen.Count == 1)
                {
                    var list = LastReadFileEntries.FindAll(x => x["Codetext"].ToString() == codetex);
                    list.ForEach(x => ((JArray)x["ZuOrArr"]).Add(1));
                    list.ForEach(x => ((JArray)x["ID_LvPLv"]).Add(js["ID_LvPLv"].ToString()));
                    list.ForEach(x => ((JArray)x["LvPPo_ID"]).Add(js["LvPPo_ID"].ToString()));
                    list.ForEach(x => LastReadFileEntries[LastReadFileEntries.IndexOf(x)] = x);
                }
                else
                {
                    List<JObject> toarrange = new List<JObject>();
                    var ids = LastReadFileEntries.FindAll(x => x["Codetext"].ToString() == codetex);
                    ids.ForEach(x =>
                    {
                        var isOk = true;
                        foreach (JObject jo in zuordnungen)
                        {
                            var chk = jo["AllplanSpalte"].ToString();
                            switch (chk)
                            {
                                case "Objectname":
                                    chk = "Objektname";
                                    break;
                                case "Brieftext":
                                    chk = "Kurztext";
                                    break;
                                case "RaumFunktion":
                                    chk = "Topologie_Raum";
                                    break;
                                default:
                                    break;
                            }
                            var allplanText = jo["AllplanText"].ToString();
                            if (x[chk].ToString() != allplanText)
                            {
                                isOk = false;
                            }
                        }
                        if (isOk == true)
                        {
                            toarrange.Add(x);
                        }
                    });
                    toarrange.ForEach(x => ((JArray)x["ZuOrArr"]).Add(1));
                    toarrange.ForEach(x => ((JArray)x["ID_LvPLv"]).Add(js["ID_LvPLv"].ToString()));
                    toarrange.ForEach(x => ((JArray)x["LvPPo_ID"]).Add(js["LvPPo_ID"].ToString()));
                    toarrange.ForEach(x => LastReadFileEntries[LastReadFileEntries.IndexOf(x)] = x);

                }

            }
            // Recolours with the same rules as ReadinFile; ZuOr becomes the new count of
            // assignments.
            LastReadFileEntries.ForEach(x =>
            {
                if (((JArray)x["ZuOrArr"]).Count > 0)
                {
                    if (!x.ContainsKey("IsGreen"))
                    {
                        x.Add("IsGreen", true);
                    }
                    x["ZuOr"] = ((JArray)x["ZuOrArr"]).Count;

                }
                if (x["Found"].ToString() != "0" && !x.ContainsKey("IsGreen") && !x.ContainsKey("IsLightGreen"))
                {

                    x.Add("IsLightGreen", true);
                }

            });
            // The grid receives the modified list directly and re-applies its filters instead of
            // being set up again.
            rohlvImportTbl.SetData(LastReadFileEntries, true);
            rohlvImportTbl.ReFilterItems();
        }

        /// <summary>
        /// Re-reads the last file for the selected project LV with the database comparison on and
        /// dimension evaluation off.
        /// </summary>
        private void btnReload_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var rw = prjLvTable.GetSelectedRow["ID_LvPLv"].ToString();

            bool dbAbgleich = true;
            var eval = false;


            Thread t = new Thread(() =>
            {
                ReadinFile(lastFile, dbAbgleich, eval, rw);
            });
            t.Start();
        }

        /// <summary>
        /// Transfers quantities of the imported rows to the selected project LV on a worker thread.
        /// The checkbox value, read on the UI thread, decides whether quantities already stored are
        /// replaced or updated.
        /// </summary>
        private void CustomButton_MouseDown_2(object sender, MouseButtonEventArgs e)
        {
            if (prjLvTable.GetSelectedRow == null) return;
            var lvpos = prjLvTable.GetSelectedRow["ID_LvPLv"].ToString();
            if (lvpos.Length < 1) return;

            var delete = chxMengDel.IsChecked;
            Thread t = new Thread(() =>
            {
                Globals.LoadingScreen(true, 0, 0, "");
                CheckForMengen(lvpos, delete);
            });
            t.Start();

        }

        /// <summary>
        /// Decides which imported rows become new quantity rows, which existing ones are updated or
        /// deleted, and asks before removing quantities the import does not cover. Stored
        /// quantities are looked up by the AllplanID and topology values of the rows whose ZuOr is
        /// not "0", so the result depends on the LV filter last applied. A database row is tied to
        /// an imported row only when all four identity columns are equal.
        /// </summary>
        private void CheckForMengen(string lvpos, bool delete)
        {
            List<string> allplanids = new List<string>();
            List<string> allplantlnr = new List<string>();
            LastReadFileEntries.ForEach(x =>
            {
                // ZuOr comes from the last filter or read, so rows hidden for the current LV are
                // left out of these lists.
                if (x.RowStringByColumnName("ZuOr") != "0")
                {
                    Globals.LoadingScreen(true, LastReadFileEntries.IndexOf(x), LastReadFileEntries.Count, "Lege Liste an");
                    if (!allplanids.Contains(x["Allright_Bauteil_ID"].ToString()))
                    {
                        allplanids.Add(x["Allright_Bauteil_ID"].ToString());
                    }
                    if (!allplantlnr.Contains(x["Topology"].ToString()))
                    {
                        allplantlnr.Add(x["Topology"].ToString());
                    }
                }

            });
            Globals.LoadingScreen(true, 0, 1, "Frage Datenbank nach vorhandenen Mengen");

            var mengen = DatabaseHandler.GetVorhandeneMengenLvPos(lvpos, allplanids, allplantlnr);

            List<string> idsLV = new List<string>();
            List<JObject> bereitsvorhanden = new List<JObject>();
            Globals.LoadingScreen(true, 0, mengen.Rows.Count, "Verarbeite alle Einträge");
            foreach (DataRow dr in mengen.Rows)
            {
                Globals.LoadingScreen(true, mengen.Rows.IndexOf(dr), mengen.Rows.Count, "Verarbeite alle Einträge");
                var lvpo = dr.RowStringByColumnName("LvPPo_ID");
                if (!idsLV.Contains(lvpo))
                {
                    idsLV.Add(lvpo);
                }

                var rowsContained = LastReadFileEntries.FindAll(x => (x.RowStringByColumnName("Allright_Bauteil_ID") == dr.RowStringByColumnName("AllplanID")) &&
                    (x.RowStringByColumnName("Schichtnummer") == dr.RowStringByColumnName("AllplanSchicht")) &&
                    (x.RowStringByColumnName("Topology") == dr.RowStringByColumnName("AllplanTopologie")) &&
                    (x.RowStringByColumnName("Objektname") == dr.RowStringByColumnName("AllplanObject"))).ToList();

                // Two imported rows with the same identity abort the whole transfer before any
                // database write.
                if (rowsContained.Count > 1)
                {
                    System.Windows.MessageBox.Show("Mehrere Mengen wurden gefunden mit derselben identität! Fehler bei Abfrage oder Daten!");
                    Globals.LoadingScreen(false, 0, 0, "");
                    return;
                }
                else if (rowsContained.Count == 1)
                {

                    var js = rowsContained[0];
                    // The first stored ID_LvMng is kept if the same imported row matches again.
                    if (!js.ContainsKey("ID_LvMng"))
                    {
                        js.Add("ID_LvMng", dr.RowStringByColumnName("ID_LvMng"));
                    }
                    bereitsvorhanden.Add(js);

                }
            }
            List<string> vorhIDs = new List<string>();
            bereitsvorhanden.ForEach(x => vorhIDs.Add(x.RowStringByColumnName("ID_LvMng")));
            List<JObject> toImport = new List<JObject>();
            // Rows are selected by IsGreen, which marks any assignment whatever its LV. Existing
            // rows are imported only when delete is set, because they are removed first; with
            // delete every green row is imported.
            LastReadFileEntries.ForEach(x =>
            {
                if (x.ContainsKey("IsGreen"))
                {
                    if (!bereitsvorhanden.Contains(x))
                        toImport.Add(x);
                }
                if (x.ContainsKey("IsGreen") & delete && bereitsvorhanden.Contains(x))
                {
                    toImport.Add(x);
                }
            });


            #region Abfrage Löschen

            // Checks every position touched by the stored quantities for quantities the import
            // does not cover, stopping at the first position that has one. mngen counts the rows
            // of all positions read up to that point: with positions A (5 covered rows) and B (3
            // rows, one foreign) it is 8, while a foreign row in A gives 5 and B is never read.
            int mngen = 0;
            var abfrage = false;
            foreach (string lvp in idsLV)
            {
                var projektMengen = DatabaseHandler.GetVzProjektPositionMengen(lvp);
                mngen += projektMengen.Rows.Count;
                foreach (DataRow dr in projektMengen.Rows)
                {
                    var allplanid = dr.RowStringByColumnName("AllplanID");
                    var allplantop = dr.RowStringByColumnName("AllplanTopologie");

                    if (!allplanids.Contains(allplanid) || !allplantlnr.Contains(allplantop))
                    {
                        abfrage = true;
                        break;
                    }
                }
                if (abfrage == true) break;

            }
            if (abfrage == true)
            {
                var yesno = System.Windows.MessageBox.Show($"Es wurden {mngen} Mengen aus {idsLV.Count} Position(en) gefunden die im Import nicht behandelt werden. " +
                    $"\n\rKlicken Sie auf Ja um die Mengen zu LÖSCHEN" +
                    $" \n\rKlicken Sie auf Nein um die Mengen zu BEHALTEN" +
                    $" \n\rKlicken Sie auf Abbrechen um den Import abzubrechen", "Mengen gefunden", MessageBoxButton.YesNoCancel);
                // Cancel or closing the dialog ends the transfer without changing anything.
                if (yesno == MessageBoxResult.None || yesno == MessageBoxResult.Cancel)
                {
                    Globals.LoadingScreen(false, 0, 0, "");
                    return;
                }
                else if (yesno == MessageBoxResult.Yes)
                {
                    // Yes removes the quantities of every affected position and switches to delete
                    // mode, so the import list is rebuilt to contain every green row.
                    delete = true;
                    foreach (string lvp in idsLV)
                    {
                        DatabaseHandler.SetDeleteLvMenge(lvpos, lvp);

                    }
                    toImport = new List<JObject>();
                    LastReadFileEntries.ForEach(x =>
                    {
                        if (x.ContainsKey("IsGreen"))
                        {
                            if (!bereitsvorhanden.Contains(x))
                                toImport.Add(x);
                        }
                        if (x.ContainsKey("IsGreen") & delete && bereitsvorhanden.Contains(x))
                        {
                            toImport.Add(x);
                        }
                    });
                }

            }
            #endregion

            Globals.LoadingScreen(true, 0, mengen.Rows.Count, "Lösche alte Einträge");

            // In delete mode only the matched quantities are removed by ID; otherwise they are
            // updated in place below.
            if (delete && vorhIDs.Count > 0)
            {
                DatabaseHandler.SetDeleteLvMenge(lvpos, vorhIDs);
            }
            Globals.LoadingScreen(true, 0, mengen.Rows.Count, "Update alte Einträge");

            if (!delete && bereitsvorhanden.Count > 0)
            {
                DatabaseHandler.UpdateLvMenge(lvpos, bereitsvorhanden);
            }

            Globals.LoadingScreen(true, 0, mengen.Rows.Count, "Importiere Daten");

            if (toImport.Count > 0)
            {
                // New rows are stored together with the name of the file they came from.
                DatabaseHandler.InsertLvMenge(lvpos, lastFileName, toImport);
            }

            // The summary lists only the operations that ran; after a Yes, delete is true, so no
            // update count appears.
            var message = "Es wurden folgende Operationen durchgeführt: \n\r";
            if (abfrage)
            {
                message = message + $"{mngen} Mengen in den {idsLV.Count} Positionen die diesen Import betreffen, wurden gelöscht. \n";
            }
            if (delete && !abfrage)
            {
                message = message + "Gelöscht: " + vorhIDs.Count + " \n";
            }
            if (!delete && bereitsvorhanden.Count > 0)
            {
                message = message + "Geupdated: " + bereitsvorhanden.Count + " \n";

            }
            if (toImport.Count > 0)
            {
                message = message + "Importiert: " + toImport.Count + " \n";

            }
            System.Windows.MessageBox.Show(message, "Operation abgeschlossen");
            Globals.LoadingScreen(false, 0, 0, "");
        }

        /// <summary>
        /// Deletes every quantity of the selected project LV after confirmation. The transaction is
        /// begun on the shared connection and handed to DeleteLVMengen; this method neither commits
        /// nor rolls it back.
        /// </summary>
        private void CustomButton_MouseDown_3(object sender, MouseButtonEventArgs e)
        {
            if (prjLvTable.GetSelectedRow == null) return;
            var lvpl = prjLvTable.GetSelectedRow["ID_LvPLv"].ToString();
            var result = System.Windows.MessageBox.Show("Sind Sie sich sicher dass Sie die Mengen löschen wollen? Diese können danach nicht widerhergestellt werden!", "Mengen löschen", MessageBoxButton.YesNo);
            if (result == MessageBoxResult.Yes)
            {
                Globals.LoadingScreen(true, 0, 0, "");
                Thread t = new Thread(() =>
                {
                    if (DatabaseHandler.DeleteLVMengen(DatabaseHandler.sqlClass.Connection.BeginTransaction(), lvpl))
                    {
                        System.Windows.MessageBox.Show("Die Mengen wurden gelöscht.");
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Die Mengen konnten nicht gelöscht werden!");
                    }
                    Globals.LoadingScreen(false, 0, 0, "");
                });
                t.Start();
            }
        }

        /// <summary>
        /// Row shape of prjLvTable. ToJtokenList serializes each row with Json.NET and parses it
        /// back, so property names become the JSON keys bound by KG1Columns; ID_LvPLv becomes a
        /// number whose text, such as "0", is what the handlers compare.
        /// </summary>
        private class GridRowPrjLvPos
        {
            public int ID_LvPLv { get; set; }
            public string ProjektPhase { get; set; }
            public string Bezeichnung { get; set; }

            public static List<JObject> ToJtokenList(List<GridRowPrjLvPos> list)
            {
                List<JObject> newlist = new List<JObject>();
                foreach (GridRowPrjLvPos row in list)
                {
                    var row2 = JObject.Parse(JsonConvert.SerializeObject(row));
                    newlist.Add(row2);

                }
                return newlist;
            }

        }
        /// <summary>
        /// Row shape of rohLvZuorTbl for both the codetext lookup and the free-text search;
        /// ID_LvRPo is filled only by the codetext lookup.
        /// </summary>
        private class GridRowLvZuordnung
        {
            public string ID_LvRPo { get; set; }
            public string LV { get; set; }
            public string Kurzbezeichnung { get; set; }
            public string TeilleistungsNr { get; set; }
            public string Einheit { get; set; }
            public string Gewerk { get; set; }
            public string Typ { get; set; }
            public string Beschreibung { get; set; }
            public string Beschreibung_Lang { get; set; }
            public string Bauwerksstruktur { get; set; }
            public string Teilbild { get; set; }
            public string Einheitspreis { get; set; }
            public string LvMenge { get; set; }
            /// <summary>
            /// Serializes each row and parses the JSON back, giving JObjects whose keys match the
            /// KG2Columns bindings.
            /// </summary>
            public static List<JObject> ToJtokenList(List<GridRowLvZuordnung> list)
            {
                List<JObject> newlist = new List<JObject>();
                foreach (GridRowLvZuordnung row in list)
                {
                    var row2 = JObject.Parse(JsonConvert.SerializeObject(row));
                    newlist.Add(row2);

                }
                return newlist;
            }
        }


        /// <summary>
        /// Row shape of both prjLvZuorTbl and prjLvDefinierteZu. Its bool properties serialize as
        /// JSON booleans, which the edit handler of the defined-assignments grid casts back, and
        /// AssignID names the stored assignment those edits update.
        /// </summary>
        private class GridRowPrjLvZuordnung
        {
            public string ID_LvPPo { get; set; }
            public string LvPLv_ID { get; set; }
            public string PosNr { get; set; }
            public string Kurzbezeichnung { get; set; }
            public string TeilleistungsNr { get; set; }
            public string Einheit { get; set; }
            public string Gewerk { get; set; }
            public string Typ { get; set; }
            public string Beschreibung_Lang { get; set; }
            public string Beschreibung { get; set; }
            public string Bauwerksstruktur { get; set; }
            public string Teilbild { get; set; }
            public string AllplanText { get; set; }
            public string Einheitspreis { get; set; }
            public string LvMenge { get; set; }
            public string AssignID { get; set; }
            public bool Aktiv { get; set; }
            public bool Zuordnung_Codetext { get; set; }
            public bool Zuordnung_Objektname { get; set; }
            public bool Zuordnung_Bezeichnung { get; set; }
            public bool Zuordnung_Kurztext { get; set; }
            public bool Zuordnung_Raum { get; set; }
            /// <summary>
            /// Serializes each row and parses the JSON back, giving JObjects whose keys match the
            /// KG3Columns and KG4Columns bindings.
            /// </summary>
            public static List<JObject> ToJtokenList(List<GridRowPrjLvZuordnung> list)
            {
                List<JObject> newlist = new List<JObject>();
                foreach (GridRowPrjLvZuordnung row in list)
                {
                    var row2 = JObject.Parse(JsonConvert.SerializeObject(row));
                    newlist.Add(row2);

                }
                return newlist;
            }
        }
    }
}
