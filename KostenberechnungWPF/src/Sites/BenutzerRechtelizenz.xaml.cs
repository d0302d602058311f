/*
 * A WPF page for assigning license rights to people, project by project. Choosing a project fills
 * the company table. Choosing a company loads every license into the rights table and that
 * company's people into the person tree. Selecting one person marks which licenses that person
 * holds, and editing a rights row writes the Active flag for every selected person. The list
 * listeRechte is shared across these steps: GetAllRights rebuilds it, the tree handler rewrites
 * its Active values, and the edit handler checks that the edited row still belongs to it.
 */
using ExtensionMethods;
using KostenberechnungWPF.Controls;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using static KostenberechnungWPF.Controls.CustomTable;
using static KostenberechnungWPF.Controls.CustomTreeView;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaktionslogik für BenutzerRechtelizenz.xaml
    /// </summary>
    public partial class BenutzerRechteLizenz : UserControl
    {
        /// <summary>
        /// Ensures the event handlers are attached and the company table is set up only once, on
        /// the first time the page is shown.
        /// </summary>
        private bool Init = false;
        /// <summary>
        /// Column layout for the company table: one column showing the Name field under the header
        /// "Firma".
        /// </summary>
        List<Globals.ColumnData> KGColumns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Firma", "Name",DataGridContentStyle.DataContent_DataGrid_Left, 0,true, false)
        };
        /// <summary>
        /// Column layout for the license table, keyed by the ID_LiTab, Bemerkung and Active fields
        /// of each JObject in listeRechte.
        /// </summary>
        List<Globals.ColumnData> KG4Columns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("View", "ID_LiTab",DataGridContentStyle.DataContent_DataGrid_Left, 0,true, false),
            new Globals.ColumnData("Bemerkung", "Bemerkung",DataGridContentStyle.DataContent_DataGrid_Left, 0,true, false),
            new Globals.ColumnData("Active", "Active",DataGridContentStyle.DataContent_DataGrid_Left, 0,true, true)
        };
        List<TreePart> ZugehörigeFirmenTreeparts = new List<TreePart>();
        List<TreePart> AlleFirmenTreeparts = new List<TreePart>();
        List<TreePart> PersoZuFirmen = new List<TreePart>();
        /// <summary>
        /// One JObject per license. The same list instance is cleared and refilled rather than
        /// replaced, so the tables and handlers keep working on the current rows.
        /// </summary>
        List<JObject> listeRechte = new List<JObject>();
        public BenutzerRechteLizenz()
        {
            InitializeComponent();

            IsVisibleChanged += BenutzerRechteLizenz_IsVisibleChanged;
        }

        private void BenutzerRechteLizenz_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this)) { return; }


            // A boxed bool prints as "True", so this branch runs only when the page becomes
            // visible. Init keeps the handlers from being attached twice.
            if (e.NewValue.ToString() == "True" && Init == false)
            {
                Init = true;
                cbxProjekt.SelectionChanged += CbxProjekt_SelectionChanged;
                TreeFirmaPerson.OnTreeClickedMulti += TreeFirmaPerson_OnTreeClickedMulti;
                persoRechteTbl.onRowEditingEnded += PersoRechteTbl_onRowEditingEnded;
                tblFirmen.OnSelectedCell += TblFirmen_OnSelectedCell;

                // Gives the company table its column layout with no rows until a project is
                // chosen.
                tblFirmen.SetupData(null,KGColumns, false);
            }
            // The project list is reloaded on every visibility change, whether the page is shown
            // or hidden.
            HoleProjekte();

        }

        private void TblFirmen_OnSelectedCell(object sender, SelectedCell e)
        {
            var r =tblFirmen.GetSelectedRow;
            if (r == null) { return; }
            // Drops the previous company's person selection so that rights edits cannot reach
            // people from another company.
            if (TreeFirmaPerson.multiSelected.Count > 0) { TreeFirmaPerson.multiSelected.Clear(); }

            TreeFirmaPerson.SetupTreeView(new List<TreePart>(), false);
            string firmaID = r["ID_Firma"].ToString();
            string projektID = (cbxProjekt.SelectedItem as CustomCombobox.ComboBoxItemClass).IntID.ToString();

            // The license list is loaded before the people, so the rights table is filled by the
            // time a person can be clicked.
            GetAllRights(projektID);
            GetPersoZufirma(projektID,firmaID);
        }

        private void TreeFirmaPerson_OnTreeClickedMulti(object sender, ClickedTreePartMulti e)
        {
            
            // Every license is first shown as inactive. An empty selection, or a selection of
            // several people, therefore leaves all flags at "False".
            foreach (var row in listeRechte)
            {
                
                row["Active"] = "False";
            }
            persoRechteTbl.SetupData(listeRechte,KG4Columns, false);
            string PROJ= (cbxProjekt.SelectedItem as CustomCombobox.ComboBoxItemClass).IntID.ToString();
            if (e.SelectedTree.Count < 1) { return; }

            if (e.SelectedTree.Count == 1)
            {
                // Only a single selected person has their stored state read, from rows holding
                // ID_LiTab and CanUse.
                DataTable h = DatabaseHandler.GetAllLicensesNamesForPerso(PROJ, e.SelectedTree[0].ID);
                foreach (JToken row in listeRechte)
                {
                    row["Active"] = "False";
                    
                    // Compares each license with every stored row of the person. If several rows
                    // share an ID_LiTab, the last one wins. Example: a row with ID_LiTab 5 and
                    // CanUse "True" sets Active to "True" on the license whose ID_LiTab is "5".
                    foreach (DataRow item in h.Rows)
                    {                        
                        
                            if (item["ID_LiTab"].ToString() != row["ID_LiTab"].ToString())
                        {
                            continue;
                        }
                            if (item.RowStringByColumnName("CanUse", false) == "True")
                        {
                            row["Active"] = "True";
                            
                            
                        }
                        else
                        {
                            row["Active"] = "False";
                        }
                                               
                    }
                }
                

                persoRechteTbl.SetupData(listeRechte, KG4Columns, false);
            }

        }

        private void PersoRechteTbl_onRowEditingEnded(object sender, RowEdited e)
        {
            // Ignores edits that have no row, no license ID, or an object that a later reload has
            // removed from the table's source.
            if (e.GridRow == null) { return; }
            var jObj = e.jObject;
            if (!jObj.ContainsKey("ID_LiTab")) { return; }
            if (persoRechteTbl.itemsSource.Contains(jObj) == false) { return; }
            // Active is stored as the text "True" or "False", and this cast turns it into the bool
            // that is written to the database.
            bool status = (bool)jObj["Active"];
            string pj = (cbxProjekt.SelectedItem as CustomCombobox.ComboBoxItemClass).IntID.ToString();
            Globals.LoadingScreen(true, 0, 0, "", 0, 0);

            // One selected person is updated through the single-ID overload of SetLicenseForName.
            if (TreeFirmaPerson.multiSelected.Count == 1)
            {
                string persoid = TreeFirmaPerson.multiSelected[0].ID;
                string liRow = jObj["ID_LiTab"].ToString();
                Globals.LoadingScreen(true, 0, 0, "", 0, 0);
                DatabaseHandler.SetLicenseForName(liRow,pj,persoid,status);
                Globals.LoadingScreen(false, 0, 0, "", 0, 0);
                
            }

            // Several selected people are updated in one call with their list of IDs. With nobody
            // selected, nothing is written.
            if (TreeFirmaPerson.multiSelected.Count > 1)
            {
                List<string> persoids = new List<string>();
                string liRow = jObj["ID_LiTab"].ToString();
                foreach (var item in TreeFirmaPerson.multiSelected)
                {
                    persoids.Add(item.ID);
                }
                DatabaseHandler.SetLicenseForName(liRow,pj, persoids, status);
            }
            Globals.LoadingScreen(false, 0, 0, "", 0, 0);

        }

        /// <summary>
        /// Only empties the person tree and loads nothing in its place.
        /// </summary>
        private void TreeAlleFirmen_OnTreeClicked(object sender, ClickedTreePart e)
        {
            TreeFirmaPerson.SetupTreeView(new List<TreePart>(), false);
        }

        private void CbxProjekt_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The person tree and the company table are emptied before the checks. A cleared or
            // virtual project therefore leaves no people to edit.
            TreeFirmaPerson.SetupTreeView(new List<TreePart>(), false);
            tblFirmen.SetupData(null, KGColumns, false);
            // Stops when the combobox has no selection.
            if (cbxProjekt.SelectedIndex < 0) { return; }
            // A project ID of zero or less marks a virtual project, which has no companies or
            // people to manage.
            if ((cbxProjekt.SelectedItem as CustomCombobox.ComboBoxItemClass).IntID <= 0)
            {
                MessageBox.Show("Dieses Projekt ist virtuell hinterlegt. Es besitzt weder Rechte noch Personen oder Firmen. Legen Sie das PRojekt ordnungsgemäß an um es hier verwalten zu können.", "Virtuelles Projekt");
                return;
                    }

            GetFirmenZuProjekt((cbxProjekt.SelectedItem as CustomCombobox.ComboBoxItemClass).IntID);
        }

        private void HoleProjekte()
        {
            DataTable projs=DatabaseHandler.HoleDBProjekte();
            List<CustomCombobox.ComboBoxItemClass> itmp = new List<CustomCombobox.ComboBoxItemClass>();
            foreach (DataRow item in projs.Rows)
            {
                // Starts from a placeholder item, then fills it with the project's ID_AufGw and
                // its name.
                CustomCombobox.ComboBoxItemClass itm = new CustomCombobox.ComboBoxItemClass("","",-1);
                itm.IntID = item.RowIntByColumnName("ID_AufGw");
                itm.Name = item.RowStringByColumnName("Projekt", false);
                itmp.Add(itm);
            }
            // Name is the property the combobox displays.
            cbxProjekt.SetItemsWithBinding(itmp, "Name");
        }

        private void GetFirmenZuProjekt(int proj)
        {

            ZugehörigeFirmenTreeparts.Clear();
            DataTable dt=DatabaseHandler.GetFirmenZuProjekt(proj.ToString(), false);
            
            // Companies are sorted by Name before they are shown.
            tblFirmen.SetData(dt.toListJObject().OrderBy(x => x["Name"].ToString()).ToList(),true);

        }
        /// <summary>
        /// holt alle personen der angegebenen firmen-ID
        /// </summary>
        private void GetPersoZufirma(string proj, string firmaID)
        {
            PersoZuFirmen.Clear();
            DataTable dt = DatabaseHandler.GetPersoZuFirma(firmaID,false, false);
            foreach (DataRow item in dt.Rows)
            {
                // Keeps only rows whose ID_Firma matches the chosen company.
                if (item.RowStringByColumnName("ID_Firma", false) != firmaID) { continue; }
                string firmaid = item["Firmaname"].ToString();

                TreePart tp = new TreePart();
                // The display name is "first name last name", so sorting by Name sorts by first
                // name. For example, "Anna Weber" comes before "Bernd Adler".
                tp.Name = item["Vorname"].ToString() + " "+ item["Nachname"].ToString();
                tp.ID = item["ID_Perso"].ToString();
                PersoZuFirmen.Add(tp);
            }
            TreeFirmaPerson.SetupTreeView(PersoZuFirmen.OrderBy(x => x.Name).ToList(),false);

        }
        /// <summary>
        /// holt alle verfügbaren Lizenzen
        /// </summary>
        private void GetAllRights(string aufgw)
        {
            listeRechte.Clear();
            // Fetches every license, not only those of one project.
            DataTable tb = DatabaseHandler.GetAllLicensesNames();

            List<string> columns = new List<string>();

            // Every column of the result is copied into the JObject as a string. Column names come
            // from the DataTable, so the objects match whatever the query returns.
            foreach (DataColumn dc in tb.Columns)
            {
                columns.Add(dc.ColumnName);
            }

            foreach (DataRow item in tb.Rows)
            {
                JObject obj = new JObject();

                foreach(string s in columns)
                {
                    obj.Add(s, item.RowStringByColumnName(s, false));
                }
                
                listeRechte.Add(obj);
            }
            // Shows the licenses before any person is picked. Their Active values are set later by
            // the tree selection.
            persoRechteTbl.SetupData(listeRechte, KG4Columns, false);

        }

        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Requires a chosen project and exactly one selected person.
            if (cbxProjekt.SelectedIndex < 0) { return; }
            if (TreeFirmaPerson.multiSelected.Count != 1) { return; }
            MessageBox.Show("Die Berechtigung wird angewendet, um den normalen Zustand herzustellen, Klicken Sie auf Ihren Namen oben rechts.");
            string perso= TreeFirmaPerson.multiSelected[0].ID;
            string proj = (cbxProjekt.SelectedItem as CustomCombobox.ComboBoxItemClass).IntID.ToString();
            // Runs the license check for that person in the chosen project. The message above
            // tells the user how to get back to the normal state.
            DatabaseHandler.CheckDBForLicenses(perso,proj);
        }

        private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            // Requires a chosen project and at least one selected person. The project itself is
            // not handed to the dialog.
            if (cbxProjekt.SelectedIndex < 0) { return; }
            if (TreeFirmaPerson.multiSelected.Count < 1) { return; }
            var wind=new KostenberechnungWPF.Windows.LizenzCopy(false);
            List<string> persoids=new List<string>();
            foreach(var row in TreeFirmaPerson.multiSelected)
            {
                persoids.Add(row.ID);
            }
            wind.SetPersos(persoids);
            // Opens the copy dialog modally with the IDs of all selected people.
            wind.ShowDialog();

        }
    }
}
