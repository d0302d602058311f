/*
 * A WPF page for browsing and editing the contracts of one project, working through a cascade of
 * selections. When the page becomes visible, it loads the active projects into cbxProjekt.
 * Choosing a project loads every contract into `verträge` and builds TreeFirmen from the distinct
 * Firma_ID_AG values. Clicking there builds TreeVertragFirma from the matching Firma_ID_AN values,
 * and clicking a contractor builds TreeVertrag with child contracts nested under their parents.
 * Clicking a contract loads its details, Abschläge, persons and statuses on a BackgroundWorker and
 * fills the form, and the save button writes the form and both tables back through
 * DatabaseHandler.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Dynamic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

using KostenberechnungWPF.Controls;
using KostenberechnungWPF.Windows;
using System.Data.Common;
using System.Windows.Shell;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaktionslogik für VertragsManagementSite.xaml
    /// </summary>
    public partial class VertragsManagementSite : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// All contract rows of the currently selected project. Only CbxProjekt_SelectionChanged
        /// replaces this list; both tree click handlers filter it in memory instead of querying the
        /// database again, so they depend on a project having been selected first.
        /// </summary>
        private List<JObject> verträge = new List<JObject>();
        /// <summary>
        /// Field initializers run before this body, so KGColumns and KG2Columns are already filled
        /// when SetupData receives them here.
        /// </summary>
        public VertragsManagementSite()
        {
            InitializeComponent();

            this.IsVisibleChanged += VertragsManagementSite_IsVisibleChanged;

            cbxProjekt.SelectionChanged += CbxProjekt_SelectionChanged;
            TreeFirmen.OnTreeClicked += TreeFirmen_OnTreeClicked;
            TreeVertragFirma.OnTreeClicked += TreeVertragFirma_OnTreeClicked;
            TreeVertrag.OnTreeClicked += TreeVertrag_OnTreeClicked;

            // Only the Abschlag table lets the user add rows directly; person rows are added
            // through the Vertragspersonen dialog in btnAddPerso_MouseDown.
            vrtgAbs.CanAddRows = true;

            vrtgAbs.reloadComponent();
            vrtgAbs.SetupData(null, KGColumns, false);
            vrtrgPerso.SetupData(null, KG2Columns, false);
            vrtrgPerso.onRowDeleting += VrtrgPerso_onRowDeleting;
            vrtgAbs.onRowDeleting += VrtgAbs_onRowDeleting;




            // The status combo is filled here only if the project combo already has items;
            // otherwise it is filled later when a contract is loaded. The SelectedItem cast
            // assumes an item is selected whenever the list is not empty.
            if (this.cbxProjekt.Items.Count > 0)
            {
                var selectedProjekt = (cbxProjekt.SelectedItem as CustomCombobox.ComboBoxItemClass).IntID.ToString();
                if (selectedProjekt.Length > 0)
                {
                    cbxStatus.SetItemsWithBinding(DatabaseHandler.GetVertragStatusse(selectedProjekt), "Text", false);
                }
            }     
        }

       

        /// <summary>
        /// Removes a contract person row. A row without ID_VGPer exists only in the table and is
        /// dropped locally. A row that has one is deleted in the database, and then the whole
        /// contract is reloaded so the table matches what is stored.
        /// </summary>
        private void VrtrgPerso_onRowDeleting(object sender, CustomTable.RowDelete e)
        {
            if (this.vrtrgPerso.GetSelectedRow == null)
                return;

            if (TreeVertrag.CurrentSelect == null)
                return;

            JObject row = this.vrtrgPerso.GetSelectedRow;
            if (!row.HasValues)
                return;
            // JObject.GetValue returns null for a missing key, so a missing ID_VGPer becomes an
            // empty string and is treated like a row that was never saved.
            string ID_Perso = row.GetValue("ID_VGPer") != null ? row["ID_VGPer"].ToString() : "";
            if (ExtensionMethods.ExtensionClass.IsEmptyOrNull(ID_Perso))
            {
                this.vrtrgPerso.itemsSource.Remove(row);
                this.vrtrgPerso.reloadComponent();
            }
            else
            {
                DatabaseHandler.DeleteVertragPerson(ID_Perso);
                // Reuses the contract click handler with a null event argument; that handler reads
                // only the tree selections, not its arguments.
                TreeVertrag_OnTreeClicked(this, null);

            }
        }
        /// <summary>
        /// Removes an Abschlag row. Unsaved rows without ID_VrtAb are only removed from the table.
        /// Saved rows are deleted in the database for the contract selected in TreeVertrag and then
        /// removed locally, without a full reload.
        /// </summary>
        private void VrtgAbs_onRowDeleting(object sender, CustomTable.RowDelete e)
        {
            if (this.vrtgAbs.GetSelectedRow == null)
                return;

            if(TreeVertrag.CurrentSelect == null)
                return;

            CustomTreeView.TreePart VertragID = this.TreeVertrag.CurrentSelect;

            JObject row = this.vrtgAbs.GetSelectedRow;
            if (!row.HasValues)
                return;

            string ID_VrtAb = row.GetValue("ID_VrtAb") != null ? row["ID_VrtAb"].ToString() : "";
            if (ExtensionMethods.ExtensionClass.IsEmptyOrNull(ID_VrtAb))
            {
                this.vrtgAbs.itemsSource.Remove(row);
                this.vrtgAbs.reloadComponent();
            }
            else
            {
                string wert_netto = row["WertNetto"].ToString();
                string prozentWert = row["ProzentWert"].ToString();
                string is_Aufschlag = row["istAufschlag"].ToString();

                wert_netto = wert_netto.Replace(",", ".").Replace("€", "");
                prozentWert = prozentWert.Replace(",", ".").Replace("%", "");

                // Uses the contract ID from TreeVertrag together with the row ID, so the delete is
                // scoped to the contract currently shown.
                DatabaseHandler.DeleteVertragAbschlag(VertragID.ID, ID_VrtAb);
                this.vrtgAbs.itemsSource.Remove(row);
                this.vrtgAbs.reloadComponent();
            }
        }
        /// <summary>
        /// Starts loading the selected contract, which needs both a contract and a client company
        /// to be selected. The contract ID and project ID are packed into a JObject so the worker
        /// gets its inputs from the argument. The loading screen shown here is hidden again in
        /// Worker_RunWorkerCompleted.
        /// </summary>
        private void TreeVertrag_OnTreeClicked(object sender, CustomTreeView.ClickedTreePart e)
        {
            if (TreeVertrag.CurrentSelect == null)
                return;
            var vertrag = this.TreeVertrag.CurrentSelect;
            var firma = this.TreeFirmen.CurrentSelect;

            if (firma == null || vertrag == null)
                return;

            // int_ID is used here because Worker_DoWork parses the value back into an int for
            // GetVertragFromID; the other handlers use the string ID.
            int VertragID = TreeVertrag.CurrentSelect.int_ID;
            var projectID = (cbxProjekt.SelectedItem as KostenberechnungWPF.Controls.CustomCombobox.ComboBoxItemClass).IntID.ToString();

            JObject vertragObject = new JObject();
            vertragObject.Add("idVrtg", VertragID);
            vertragObject.Add("aufgw", projectID);

            // A new worker is created on each click, so the handlers are attached once per load
            // and never pile up on a shared instance.
            var worker = new BackgroundWorker();
            worker.DoWork += Worker_DoWork;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;

            worker.RunWorkerAsync(vertragObject);
            Globals.LoadingScreen(true);
        }
        /// <summary>
        /// Runs on the UI thread after Worker_DoWork and unpacks its result by position: 0 is the
        /// contract row, 1 the Abschläge, 2 the persons of the client company, 3 the contract
        /// persons, and 4 the statuses. Changing the order in Worker_DoWork breaks these indices.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            var aufgw = (cbxProjekt.SelectedItem as KostenberechnungWPF.Controls.CustomCombobox.ComboBoxItemClass).IntID.ToString();
            List<List<JObject>> result = e.Result as List<List<JObject>>;

            JObject Vertrag = result[0][0];
            List<JObject> Abchläge = result[1];

            var ID_WeSta = Vertrag["WeSta_ID"].ToString();
            var ID_AG = Vertrag["Firma_ID_AG"].ToString();
            var idPVerant = Vertrag["Perso_ID_Verant"].ToString();

            vrtgNummerIntern.Text = Vertrag["NummerIntern"].ToString();
            vrtgBemerkung.Text = Vertrag["Bemerkung"].ToString();
            vrtgDatum.Text = Vertrag["Vertragsdatum"].ToString();
            // Boolean JSON values turn into "True" or "False" through ToString, so this string
            // comparison sets the checkbox. The same pattern is used for every flag on this page.
            vrtgKumu.IsChecked = Vertrag["KumRn"].ToString() == "True" ? true : false;

            vrtgSkontoFrist.Text = Vertrag["Scontofrist"].ToString();
            vrtgPrueffrist.Text = Vertrag["Prueffrist"].ToString();
            vrtgSumNetto.Text = Vertrag["SummeNetto"].ToString();
            vrtgSumBrutto.Text = Vertrag["SummeBrutto"].ToString();
            vrtgNachlass.Text = Vertrag["Nachlass"].ToString();
            vrtgMwSt.Text = Vertrag["MwSt"].ToString();
            vrtgSkonto.Text = Vertrag["Skonto"].ToString();

            vrtgAbs.SetData(Abchläge, true);

            //Persos
            var Persos = result[2];
            // Find returns null when the responsible person is not among the client company's
            // persons; that null is then passed to SetSelectedItem.
            var verantPerso = Persos.Find(x => x["ID_Perso"].ToString() == idPVerant);

            cbxVerant.SetItemsWithBinding(Persos, "PersoName", false);
            cbxVerant.SetSelectedItem(verantPerso, false);

            //Status
            cbxStatus.SetItemsWithBinding(result[4], "Text", false);
            // The status is selected by its ID string, while the responsible person above is
            // selected by its JObject.
            cbxStatus.SetSelectedItem(ID_WeSta, false);

            // Saving becomes possible only after a contract has been loaded; the visibility
            // handler turns it off again.
            btnSave.SetEnabled = true;

            //VertragsPersonen
            var VertragPersonen = result[3];
            vrtrgPerso.SetData(VertragPersonen, true);

            Globals.LoadingScreen(false);
        }
        /// <summary>
        /// Runs on a thread-pool thread and collects the five lists in the fixed order that
        /// Worker_RunWorkerCompleted reads. The radio buttons are set through Dispatcher.Invoke
        /// because WPF controls may only be touched on the UI thread. Everything else is returned
        /// through e.Result.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            List<List<JObject>> jsonData = new List<List<JObject>>();
            JObject vertragObject = e.Argument as JObject;
            var vertrag = int.Parse(vertragObject["idVrtg"].ToString());

            var aufgw = vertragObject["aufgw"].ToString();

            JObject Vertrag = DatabaseHandler.GetVertragFromID(vertrag); //0
            var abschlagVertrag = DatabaseHandler.GetVertragAbschläge(vertrag.ToString()); //1

            Dispatcher.Invoke(() =>
            {
                var werktage = Vertrag["werktage"].ToString() == "True";
                var arbeitstage = Vertrag["arbeitstage"].ToString() == "True";

                //wenn beide flags false sind wird NICHTS angezeigt im select is irgendwei nervig zu prüfen
                //dept gehen wir davon aus das kalendertage als default immer an sein soll 
                radioWerktage.IsChecked = werktage;
                radioArbeitstage.IsChecked = arbeitstage;

                if(werktage == false && arbeitstage == false)
                {
                    radioKalendertage.IsChecked = true;
                }
            });

            jsonData.Add(new List<JObject>() { Vertrag });
            jsonData.Add(abschlagVertrag);

            //Persons
            var persoAN = ExtensionMethods.ExtensionClass.toListJObject(DatabaseHandler.GetPersoZuFirma(Vertrag["Firma_ID_AG"].ToString())); //2
            jsonData.Add(persoAN);

            //Vertragspersonen
            var getVertragsPersonen = DatabaseHandler.GetVertragPersonen(vertrag.ToString(), aufgw);//3
            jsonData.Add(getVertragsPersonen);

            //status
            var statusse = DatabaseHandler.GetVertragStatusse(aufgw);//4 
            jsonData.Add(statusse);        

            e.Result = jsonData;
        }
        /// <summary>
        /// Builds the contract tree for the client and contractor pair currently selected. Rows
        /// whose parent is empty or equal to their own ID become top-level entries. Other rows are
        /// hung under a parent that is searched only among the top-level entries already added, so
        /// a child appears only if its parent came earlier in `verträge`. Example: rows (ID 5,
        /// parent "") and (ID 7, parent 5) give entry 5 with child 7.
        /// </summary>
        private void TreeVertragFirma_OnTreeClicked(object sender, CustomTreeView.ClickedTreePart e)
        {
            var firmaANTeil = e.SelectedTree;
            var firmaAGTeil = this.TreeFirmen.CurrentSelect;

            if (firmaANTeil == null || firmaAGTeil == null)
                return;

            var firmaAG = firmaAGTeil.ID;
            var firmaAN = firmaANTeil.ID;

            List<CustomTreeView.TreePart> trees = new List<CustomTreeView.TreePart>();


            foreach (var vertrag in verträge)
            { 
                var intTreePart = new CustomTreeView.TreePart();

                if (vertrag["Firma_ID_AG"].ToString() == firmaAG && vertrag["Firma_ID_AN"].ToString() == firmaAN)
                {
                    var Vertrag_ID = vertrag["ID_Vrtrg"].ToString();
                    var vertragNummerIntern = vertrag["NummerIntern"].ToString();
                    var parentID = vertrag["Vrtrg_ID_Parent"].ToString();

                    intTreePart.Name = vertragNummerIntern;
                    intTreePart.ID = Vertrag_ID;

                    if (Vertrag_ID != parentID && parentID.Length > 0)
                    {
                        var parentTree = trees.Find(x => x.ID == parentID);
                        if (parentTree != null)
                        {
                            //Direkt vertrag
                            parentTree.Childs.Add(intTreePart);
                        }
                    }
                    else
                    {
                        //Verträge 
                        trees.Add(intTreePart); 
                    }       
                }
            }
            TreeVertrag.SetupTreeView(trees);

            // The same rule as for the other two trees: if only one entry results, it is
            // preselected.
            if(trees.Count == 1)
            {
                TreeVertrag.SetSelectedByIndex(0);
            }
        }
        /// <summary>
        /// Builds the contractor tree for the clicked client company. The clicked ID (stored in
        /// projectID) is compared with Firma_ID_AG, and each Firma_ID_AN is added once, named by
        /// the AN column. TreeVertrag is not cleared here, so it keeps showing the previous
        /// contracts until a contractor is clicked.
        /// </summary>
        private void TreeFirmen_OnTreeClicked(object sender, CustomTreeView.ClickedTreePart e)
        {
            CustomTreeView.TreePart firma = e.SelectedTree;
            if (firma == null)
                return;

            if (cbxProjekt.SelectedIndex < 0)
                return;

            var projectID = firma.ID;
            var selectedProjekt = (cbxProjekt.SelectedItem as KostenberechnungWPF.Controls.CustomCombobox.ComboBoxItemClass).IntID.ToString();

            List<string> foundFirmaIDs = new List<string>();
            List<CustomTreeView.TreePart> trees = new List<CustomTreeView.TreePart>();

            foreach (var vertrag in verträge)
            {            
                var AG = vertrag["AG"].ToString();
                var anFID = vertrag["Firma_ID_AN"].ToString();
                var AN = vertrag["AN"].ToString();

                // The IDs are compared as strings, so they must be formatted the same way as the
                // tree IDs built in CbxProjekt_SelectionChanged.
                if (vertrag["Firma_ID_AG"].ToString() != projectID)
                    continue;

                if(!foundFirmaIDs.Contains(anFID))
                {
                    foundFirmaIDs.Add(anFID);

                    var intTreePart = new CustomTreeView.TreePart();
                    intTreePart.ID = anFID;
                    intTreePart.Name = AN;

                    trees.Add(intTreePart);
                }
            }
            TreeVertragFirma.SetupTreeView(trees);

            if (trees.Count == 1)
            {
                TreeVertragFirma.SetSelectedByIndex(0);
            }
        }

        /// <summary>
        /// Runs on every visibility change but does work only when the page becomes visible, not in
        /// the designer. NewValue is the boxed bool, so its ToString is "False" when the page is
        /// hidden. ResetTexts empties the project combo before it is refilled, and the dependent
        /// trees are cleared and saving disabled until a contract is loaded again.
        /// </summary>
        private void VertragsManagementSite_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            if (e.NewValue.ToString() == "False")
                return;

            ResetTexts();

            DataTable dtbl = DatabaseHandler.HolAktiveDBProjekte();
            List<KostenberechnungWPF.Controls.CustomCombobox.ComboBoxItemClass> listBoxProjektes = new List<CustomCombobox.ComboBoxItemClass>();

            foreach (DataRow row in dtbl.Rows)
            {
                KostenberechnungWPF.Controls.CustomCombobox.ComboBoxItemClass classItem = new CustomCombobox.ComboBoxItemClass("", "", -1);
                // Each project row becomes a combo item with IntID from ID_AufGw and Name from
                // Vorhaben; the constructor values are only placeholders that are overwritten at
                // once.
                classItem.IntID = ExtensionMethods.ExtensionClass.RowIntByColumnName(row, "ID_AufGw");
                classItem.Name = ExtensionMethods.ExtensionClass.RowStringByColumnName(row, "Vorhaben", false);

                listBoxProjektes.Add(classItem);
            }

            TreeVertragFirma.SetupTreeView(new List<CustomTreeView.TreePart>());
            TreeVertrag.SetupTreeView(new List<CustomTreeView.TreePart>());

            this.btnSave.SetEnabled = false;


            this.cbxProjekt.SetItemsWithBinding(listBoxProjektes, "Name");

            // A project from the global order settings is preselected only if its ID is positive;
            // otherwise the user has to choose one.
            if (KostenberechnungWPF.Globals.auftragSettings.AufGw_ID > 0)
            {
                this.cbxProjekt.SetSelectedItem(KostenberechnungWPF.Globals.auftragSettings.AufGw_ID.ToString(), false);
            }
        }
        /// <summary>
        /// Clears the contract form fields, the project combo and both tables. The radio buttons
        /// and the status and responsible-person combos are left unchanged until the next contract
        /// load.
        /// </summary>
        private void ResetTexts()
        {
            vrtgNummerIntern.Text = "";
            vrtgBemerkung.Text = "";
            vrtgDatum.Text = "";
            vrtgKumu.IsChecked = false;
            vrtgMwSt.Text = "";
            vrtgNachlass.Text = "";
            vrtgPrueffrist.Text = "";
            vrtgSkonto.Text = "";
            vrtgSkontoFrist.Text = "";
            vrtgSumBrutto.Text = "";
            vrtgSumNetto.Text = "";

            cbxProjekt.SetItemsWithBinding(new List<CustomCombobox.ComboBoxItemClass>(), "Name");
            vrtgAbs.SetData(new List<JObject>()); //rows leeren
            vrtrgPerso.SetData(new List<JObject>()); //rows leeren
        }
        /// <summary>
        /// Columns of the Abschlag table. The binding keys WertNetto, ProzentWert and istAufschlag
        /// are also read directly in the delete and save handlers, so renaming one here means
        /// changing those reads too. The last flag is true only for the column whose value is later
        /// compared with "True".
        /// </summary>
        List<Globals.ColumnData> KGColumns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Bezeichnung","Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left,0,true, false),
            new Globals.ColumnData("Netto (€)","WertNetto", DataGridContentStyle.DataContent_DataGrid_Left, 150, true, false),
            new Globals.ColumnData("Prozent","ProzentWert", DataGridContentStyle.DataContent_DataGrid_Left,90,true,false),
            new Globals.ColumnData("Aufschlag", "istAufschlag",DataGridContentStyle.DataContent_DataGrid_Left,100, true, true),
        };
        /// <summary>
        /// Clears TreeFirmen first, so deselecting the project also leaves it empty. It then
        /// reloads `verträge` for the chosen project, builds one client entry per distinct
        /// Firma_ID_AG, and clears the two dependent trees because their earlier content belongs to
        /// another project.
        /// </summary>
        private void CbxProjekt_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.TreeFirmen.SetupTreeView(new List<CustomTreeView.TreePart>()); //clear treeview
            if (this.cbxProjekt.SelectedIndex < 0)
                return;

            var selectedProjekt = (cbxProjekt.SelectedItem as KostenberechnungWPF.Controls.CustomCombobox.ComboBoxItemClass).IntID.ToString();
            verträge = DatabaseHandler.GetAllVertragAufgw(selectedProjekt);

            List<string> foundFirmaIDs = new List<string>();
            List<CustomTreeView.TreePart> trees = new List<CustomTreeView.TreePart>();

            foreach (var vertrag in verträge)
            {
                var AG = vertrag["AG"].ToString();
                var firmaID = vertrag["Firma_ID_AG"].ToString();

                if (!foundFirmaIDs.Contains(firmaID))
                {
                    foundFirmaIDs.Add(firmaID); //wichtig sonst mehrfache firmen mit allen info

                    var intTreePart = new CustomTreeView.TreePart();
                    intTreePart.ID = firmaID;
                    intTreePart.Name = AG;

                    trees.Add(intTreePart);
                }
            }

            TreeFirmen.SetupTreeView(trees);
            TreeVertragFirma.SetupTreeView(new List<CustomTreeView.TreePart>());
            TreeVertrag.SetupTreeView(new List<CustomTreeView.TreePart>());

            if (trees.Count == 1)
            {
                TreeFirmen.SetSelectedByIndex(0);
            }
        }

        /// <summary>
        /// Saves the loaded contract, which requires a project and a selection in all three trees;
        /// the contract ID comes from TreeVertrag. Missing status or responsible-person selections
        /// are passed as null.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (cbxProjekt.SelectedIndex < 0)
                return;

            var firma = this.TreeFirmen.CurrentSelect;
            var vertrag = this.TreeVertragFirma.CurrentSelect;
            var vertragsartikel = this.TreeVertrag.CurrentSelect;

            if (firma == null || vertrag == null || vertragsartikel == null)
                return;

            var ID_WeSta = (cbxStatus.SelectedItem as JObject) != null ? (cbxStatus.SelectedItem as JObject)["ID_WeSta"].ToString() : null;
            var ID_Perso_Verant = (cbxVerant.SelectedItem as JObject) != null ? (cbxVerant.SelectedItem as JObject)["ID_Perso"].ToString() : null;

            var intern_nr = this.vrtgNummerIntern.Text;
            var bemerkung = this.vrtgBemerkung.Text;
            var datum = this.vrtgDatum.Text;
            var kumRN = this.vrtgKumu.IsChecked;

            var scontoFrist = this.vrtgSkontoFrist.Text;
            var prueffrist = this.vrtgPrueffrist.Text;

            // The sums are read as decimals from the field and formatted for the database by
            // Globals.DecimaltoDB; the percentage fields below are cleaned by hand instead.
            string summeNetto = Globals.DecimaltoDB( vrtgSumNetto.GetDecimal);
            string summeBrutto = Globals.DecimaltoDB(vrtgSumBrutto.GetDecimal);

            //durch schöheitsfehler die in der datenbank liegen muss ich ersmal die buchstaben und co rausfitlern und auch punkt und zetat tauschen mus abr elsgslich noetig is
            string nachlass = this.vrtgNachlass.Text.Replace("%", "").Replace(",",".");
            // Example: an entry of "19,5%" becomes "19.5" after the percent sign is removed and
            // the comma is swapped for a dot.
            string mehrwertSteuer = this.vrtgMwSt.Text.Replace("%", "").Replace(",", ".");   
            string skonto = this.vrtgSkonto.Text.Replace("%", "").Replace(",", "."); 

            var idVertrag = vertragsartikel.ID;

            bool vertragUpdated = false;

            // Only this result decides which message is shown; the Abschlag and person writes
            // below do not affect it.
            vertragUpdated = DatabaseHandler.UpdateVertrag(intern_nr, ID_WeSta, ID_Perso_Verant, datum, bemerkung, summeNetto, summeBrutto, mehrwertSteuer, nachlass, skonto, (bool)kumRN, prueffrist, scontoFrist, idVertrag, radioWerktage.IsChecked.Value, radioArbeitstage.IsChecked.Value);

            //alle eingetragenen zeilen aus der Table nehmen
            foreach (var row in this.vrtgAbs.itemsSource)
            {
                // A row counts as filled only once it has at least two properties; emptier rows
                // are skipped instead of being written.
                if (!row.HasValues || row.Values().Count() == 1)
                    continue;

                string ID_VrtAb = row.GetValue("ID_VrtAb") != null ? row["ID_VrtAb"].ToString() : "";
                string wert_netto = row["WertNetto"].ToString();
                string prozentWert = row["ProzentWert"].ToString();
                string is_Aufschlag = row["istAufschlag"].ToString();
                
                wert_netto = wert_netto.Replace(",", ".").Replace("€", "");
                prozentWert = prozentWert.Replace(",", ".").Replace("%", "");
        
                if (ExtensionMethods.ExtensionClass.IsEmptyOrNull(ID_VrtAb))
                {
                    // Rows without an ID are inserted, and a positive returned ID is written back
                    // into the row so that a second save updates the row instead of inserting it
                    // again.
                    var returnID = DatabaseHandler.InsertVertragAbschlag(vertragsartikel.ID, row["Bezeichnung"].ToString(), wert_netto, prozentWert, is_Aufschlag == "True" ? true : false);
                    if(returnID > 0)
                    {
                        row.Add("ID_VrtAb", returnID.ToString()); 
                    }
                }
                else //update
                {  
                    DatabaseHandler.UpdateVertragAbschlag(vertragsartikel.ID, ID_VrtAb, row["Bezeichnung"].ToString(), wert_netto, prozentWert, is_Aufschlag == "True" ? true : false);
                }
            }

            //alle eingetragenen Personen aktualisieren
            foreach (var row in this.vrtrgPerso.itemsSource)
            {
                if (!row.HasValues || row.Values().Count() == 1)
                    return;

                string ID_VGPer = row.GetValue("ID_VGPer") != null ? row["ID_VGPer"].ToString() : "";
                // Each role flag is rebuilt from its "True" string. The arguments to
                // UpdateVertragPersonen must stay in the same order as the role columns in
                // KG2Columns.
                bool RechngPruef = row["RechngPruef"].ToString() == "True" ? true : false;
                bool NachtrPruef = row["NachtrPruef"].ToString() == "True" ? true : false;
                bool BaultrAN = row["BaultrAN"].ToString() == "True" ? true : false;
                bool SiGeKo = row["SiGeKo"].ToString() == "True" ? true : false;
                bool BauUeb = row["BauUeb"].ToString() == "True" ? true : false;
                bool ProjltrAN = row["ProjltrAN"].ToString() == "True" ? true : false;
                bool ProjStr = row["ProjStr"].ToString() == "True" ? true : false;
                bool MitarbAG = row["MitarbAG"].ToString() == "True" ? true : false;
                bool FachplWM = row["FachplWM"].ToString() == "True" ? true : false;

                DatabaseHandler.UpdateVertragPersonen(ID_VGPer, RechngPruef, NachtrPruef, BaultrAN, SiGeKo, BauUeb, ProjltrAN, ProjStr, MitarbAG, FachplWM);
            }
            if(vertragUpdated)
            {
                MessageBox.Show("Daten wurden gespeichert", "Speichern");
            }
            else
            {
                MessageBox.Show("Es gab Fehler beim speichern der Daten bitte prüfen Sie diese und wenden Sie sich gegebenenfalls an einen Administrator", "Speichern");
            }
        }
       
        /// <summary>
        /// Columns of the contract person table: the person name plus nine role flags. The flag
        /// keys must match the ones read in the save loop.
        /// </summary>
        List<Globals.ColumnData> KG2Columns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Person","Person", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new Globals.ColumnData("Re. Prüfer","RechngPruef", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true), new Globals.ColumnData("Nachtrags Prüfer","NachtrPruef", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
            new Globals.ColumnData("Bauleiter AN","BaultrAN", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true), new Globals.ColumnData("SiGeKo","SiGeKo", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
            new Globals.ColumnData("Bauüberwacher","BauUeb", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true), new Globals.ColumnData("Projektleiter AN","ProjltrAN", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
            new Globals.ColumnData("Projekt Steurer","ProjStr", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true), new Globals.ColumnData("Mitarbeiter AG","MitarbAG", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true),
            new Globals.ColumnData("Fachpersonal","FachplWM", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, true)
        };
        /// <summary>
        /// Opens the Vertragspersonen dialog for the selected contract and passes it the Perso_ID
        /// of every row already in the table. If the dialog was saved, the chosen persons are
        /// inserted and the contract is reloaded so the table shows them. The loading screen stays
        /// on while the modal dialog is open and is hidden afterwards whether or not anything was
        /// saved.
        /// </summary>
        private void btnAddPerso_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (TreeVertrag.CurrentSelect == null)
                return;

            List<JObject> rows = vrtrgPerso.itemsSource;
            List<string> PersosInRows = new List<string>();
            foreach (JObject row in rows)
            {
                if (row.GetValue("Perso_ID") != null)
                {
                    PersosInRows.Add(row["Perso_ID"].ToString());
                }
            }
            Globals.LoadingScreen(true);
            Vertragspersonen vertrag = new Vertragspersonen(PersosInRows);
            vertrag.ShowDialog();

            if (vertrag.saved)
            {
                List<string> addedPerson = vertrag.persosAddedBefore;

                DatabaseHandler.InsertVertragPersonen(TreeVertrag.CurrentSelect.ID, addedPerson);
                TreeVertrag_OnTreeClicked(this, null);
            }
            Globals.LoadingScreen(false);
        }
    }
}
