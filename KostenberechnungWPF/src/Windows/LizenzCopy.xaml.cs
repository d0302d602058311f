/*
 * Lets the user pick a project, then a company, then a person, shows that person's rights in a
 * grid, and writes the grid's Active flags to every person in Persos. The isWebRight flag switches
 * between two modes. In license mode the rows are license names held in listeRechte. In web mode
 * the rows are the project's tblGroup groups held in listeWebRechte. Control runs from the
 * constructor (load projects) to project selection (fill the company tree, and load groups in web
 * mode), then to a company click (fill the person tree, and reload licenses in license mode), a
 * person click (mark Active) and the save button (background write, then close). SetPersos must
 * supply the target persons before saving.
 */
using ExtensionMethods;
using KostenberechnungWPF.Controls;
using KostenberechnungWPF.Windows;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace KostenberechnungWPF.Windows
{
    public partial class LizenzCopy : Window
    {
        /// <summary>
        /// Persons who receive the rights on save. It is set only through SetPersos and is
        /// independent of the person clicked in the tree.
        /// </summary>
        List<string> Persos;

        /// <summary>
        /// Company nodes for the selected project, one per distinct company name, rebuilt on each
        /// project change.
        /// </summary>
        List<CustomTreeView.TreePart> ZugehörigeFirmenTreeparts = new List<CustomTreeView.TreePart> { };
        List<CustomTreeView.TreePart> AlleFirmenTreeparts = new List<CustomTreeView.TreePart> { };

        /// <summary>
        /// Person nodes of the clicked company, rebuilt on each company click.
        /// </summary>
        List<CustomTreeView.TreePart> PersoZuFirmen = new List<CustomTreeView.TreePart> { };

        /// <summary>
        /// False means license rights; true means web group rights. It also decides whether the
        /// grid is read-only.
        /// </summary>
        bool isWebRight = false;

        /// <summary>
        /// Grid columns shared by both modes. In web mode the group query aliases Gruppe to
        /// ID_LiTab and Beschreibung to Bemerkung, so group rows fit these same columns.
        /// </summary>
        private List<Globals.ColumnData> KG4Columns = new List<Globals.ColumnData>
        {
            new Globals.ColumnData("View","ID_LiTab", DataGridContentStyle.DataContent_DataGrid_Left, 0f, true, false),
            new Globals.ColumnData("Bemerkung","Bemerkung", DataGridContentStyle.DataContent_DataGrid_Left, 0f, true, false),
            new Globals.ColumnData("Active","Active", DataGridContentStyle.DataContent_DataGrid_Left, 0f, true, true)
        };

        public LizenzCopy(bool isWebRight = false)
        {
            InitializeComponent();

            HoleProjekte();

            cbxProjekt.SelectionChanged += CbxProjekt_SelectionChanged;

            Tree_firmen.OnTreeClicked += Tree_firmen_OnTreeClicked;
            TreeFirmaPerson.OnTreeClicked += TreeFirmaPerson_OnTreeClicked;

            this.isWebRight = isWebRight;
            // The grid is read-only only in web mode. In license mode the Active values in
            // listeRechte, which the grid shows, are what the save writes.
            this.persoRechteTbl.IsReadOnly = isWebRight;

            persoRechteTbl.reloadComponent();

            //Projekt auswählen, wenn nur eins vorhanden
            if (cbxProjekt.Items.Count == 1)
                cbxProjekt.SetSelectedItemByIndex(0, false);
        }

        /// <summary>
        /// One JObject per license row, every column stored as a string; Active is kept as the text
        /// "True" or "False".
        /// </summary>
        List<JObject> listeRechte = new List<JObject>();
        /// <summary>
        /// One JObject per tblGroup row of the selected project, loaded by GetWebRights.
        /// </summary>
        List<JObject> listeWebRechte = new List<JObject>();
        /// <summary>
        /// Marks Active for the clicked person in the current mode's list and redisplays it. The
        /// flags are first reset and shown, so stale values from a previously clicked person never
        /// remain visible.
        /// </summary>
        private void TreeFirmaPerson_OnTreeClicked(object sender, CustomTreeView.ClickedTreePart e)
        {
            var persoID = e.SelectedTree.ID;

            foreach (var item in listeRechte)
                item["Active"] = "False";

            persoRechteTbl.SetupData(listeRechte, KG4Columns);

            // Assumes a project is selected; its ID is used as text in both mode queries.
            var aufgw = (cbxProjekt.SelectedItem as CustomCombobox.ComboBoxItemClass).IntID.ToString();

            if (isWebRight == false)
            {
                DataTable data = DatabaseHandler.GetAllLicensesNamesForPerso(aufgw, persoID);


                foreach (var item in listeRechte)
                {
                    item["Active"] = "False";

                    // The inner loop does not stop at a match, so with duplicate rows the last one
                    // wins. Example: rows for the same ID_LiTab with CanUse "True" then "False"
                    // leave the item at "False".
                    foreach (DataRow row in data.Rows)
                    {
                        if (row["ID_LiTab"].ToString() != item["ID_LiTab"].ToString())
                            continue;

                        if (row.RowStringByColumnName("CanUse") == "True")
                        {
                            item["Active"] = "True";
                        }
                        else
                            item["Active"] = "False";
                    }
                }

                persoRechteTbl.SetupData(listeRechte, KG4Columns);
            }
            else
            {
                // A non-numeric persoID leaves persoNr at 0, so the query then looks for Perso_ID
                // = 0.
                int.TryParse(persoID, out int persoNr);

                var query = @"SELECT * from tblPersoGroup

                where Perso_ID = " + persoNr + @"
                and AufGw_ID = " + aufgw + @"";

                var dbData = DatabaseHandler.sqlClass.zFktGetDataFromSQL(query);

                var list = dbData.toListJObject();

                // Reset all groups, then set Active only for groups linked to the person. Linked
                // Group_IDs that have no matching ID_Group in the list are ignored because Find
                // returns null.
                listeWebRechte.ForEach(x => x["Active"] = "False");

                foreach (var item in list)
                {
                    var idG = item["Group_ID"].ToString();

                    var r = listeWebRechte.Find(x => x["ID_Group"].ToString() == idG);

                    if (r != null)
                        r["Active"] = "True";
                }

                persoRechteTbl.SetupData(listeWebRechte, KG4Columns);
            }
        }

        /// <summary>
        /// A company click empties the person tree and its multi-selection before loading the new
        /// company's persons. This keeps a person from another company from staying selected for
        /// the save gate.
        /// </summary>
        private void Tree_firmen_OnTreeClicked(object sender, CustomTreeView.ClickedTreePart e)
        {
            if (TreeFirmaPerson.multiSelected.Count > 0)
                TreeFirmaPerson.multiSelected.Clear();
            TreeFirmaPerson.SetupTreeView(new List<CustomTreeView.TreePart>());

            var aufgw = (cbxProjekt.SelectedItem as CustomCombobox.ComboBoxItemClass).IntID.ToString();

            GetPersoZufirma(aufgw, e.SelectedTree.ID);


            if (isWebRight == false)
                GetAllRights(aufgw);
        }

        /// <summary>
        /// Rows are kept only when ID_Firma matches firmaID as a string. Each node is named
        /// "Vorname Nachname", carries ID_Perso as its ID, and the nodes are shown sorted by name.
        /// </summary>
        private void GetPersoZufirma(string proj, string firmaID)
        {
            PersoZuFirmen.Clear();

            var data = DatabaseHandler.GetPersoZuFirma(firmaID, false);

            foreach (DataRow row in data.Rows)
            {
                if (row.RowStringByColumnName("ID_Firma") != firmaID)
                    continue;

                var firma = row["Firmaname"].ToString();

                var tree = new CustomTreeView.TreePart();

                tree.Name = row["Vorname"].ToString() + " " + row["Nachname"].ToString();
                tree.ID = row["ID_Perso"].ToString();

                PersoZuFirmen.Add(tree);

            }

            this.TreeFirmaPerson.SetupTreeView(PersoZuFirmen.OrderBy(x => x.Name).ToList());


        }

        /// <summary>
        /// Rebuilds listeRechte from all license names, copying every column of each row as a
        /// string, and shows it with Active taken from whatever the source table supplies.
        /// </summary>
        private void GetAllRights(string aufgw)
        {
            listeRechte.Clear();

            var table = DatabaseHandler.GetAllLicensesNames();

            List<string> columns = new List<string>();

            foreach (DataColumn item in table.Columns)
                columns.Add(item.ColumnName);

            foreach (DataRow row in table.Rows)
            {
                var json_Item = new Newtonsoft.Json.Linq.JObject();

                foreach (var col in columns)
                    json_Item.Add(col, row.RowStringByColumnName(col));

                this.listeRechte.Add(json_Item);
            }

            persoRechteTbl.SetupData(listeRechte, KG4Columns);
        }

        public void SetPersos(List<string> p)
        {
            Persos = p;
        }

        /// <summary>
        /// Each project row becomes a combobox item with IntID from ID_AufGw and Name from Projekt.
        /// The combobox displays the Name property.
        /// </summary>
        private void HoleProjekte()
        {
            var data = DatabaseHandler.HoleDBProjekte();

            var Projektitems = new List<CustomCombobox.ComboBoxItemClass>() { };

            foreach (DataRow row in data.Rows)
            {
                var item = new CustomCombobox.ComboBoxItemClass("", "", -1);

                item.IntID = row.RowIntByColumnName("ID_AufGw");
                item.Name = row.RowStringByColumnName("Projekt");

                Projektitems.Add(item);
            }

            cbxProjekt.SetItemsWithBinding(Projektitems, "Name");
        }

        /// <summary>
        /// A negative index means nothing is selected and is ignored. In web mode the groups are
        /// only loaded here; the grid shows them after a person is clicked.
        /// </summary>
        private void CbxProjekt_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxProjekt.SelectedIndex < 0)
                return;

            TreeFirmaPerson.SetupTreeView(new List<CustomTreeView.TreePart>());

            var aufgw = (cbxProjekt.SelectedItem as CustomCombobox.ComboBoxItemClass).IntID;

            GetFirmenZuProjekt(aufgw);

            if (isWebRight)
                GetWebRights(aufgw.ToString());
        }

        private void GetWebRights(string aufgw)
        {
            this.listeWebRechte.Clear();
            // Every group starts with Active set to 'False', and the groups come sorted by name.
            var query = @"SELECT [ID_Group]
                      ,[Gruppe]
                      ,[Beschreibung] as Bemerkung
                      ,[AufGw_ID]
                      ,[Read]
                      ,[Write]
                      ,[Admin]
                      ,[FldTy_ID]
                      ,[FldTypCount]
                      ,[ownerRead]
                      ,[ownerWrite]
                      ,[protectGroup]
                      ,'False' as Active
                      ,Gruppe as ID_LiTab
                  FROM [tblGroup]
                  where AufGw_ID = " + aufgw + @"
                  order by Gruppe";


            var table = DatabaseHandler.sqlClass.zFktGetDataFromSQL(query);

            List<string> columns = new List<string>();

            foreach (DataColumn item in table.Columns)
                columns.Add(item.ColumnName);

            foreach (DataRow row in table.Rows)
            {
                var json_Item = new Newtonsoft.Json.Linq.JObject();

                foreach (var col in columns)
                    json_Item.Add(col, row.RowStringByColumnName(col));

                this.listeWebRechte.Add(json_Item);
            }
        }

        /// <summary>
        /// Companies are deduplicated by name, so the first row's ID_Firma is kept. Example: rows
        /// ("A", 5) and ("A", 9) give one node "A" with ID 5.
        /// </summary>
        private void GetFirmenZuProjekt(int proj)
        {
            ZugehörigeFirmenTreeparts.Clear();

            var data = DatabaseHandler.GetFirmenZuProjekt(proj.ToString(), false);

            foreach (DataRow row in data.Rows)
            {
                var firma = row["Name"].ToString();

                CustomTreeView.TreePart item = ZugehörigeFirmenTreeparts.Find(x => x.Name == firma);

                if(item == null)
                {
                    item = new CustomTreeView.TreePart();
                    item.Name = firma;
                    item.ID = row["ID_Firma"].ToString();
                    ZugehörigeFirmenTreeparts.Add(item);
                }
            }

            this.Tree_firmen.SetupTreeView(ZugehörigeFirmenTreeparts.OrderBy(x => x.Name).ToList());

        }

        /// <summary>
        /// Saving requires a clicked person and a selected project, but the rights are written for
        /// every entry in Persos. The hider overlay is shown, and the database writes run on a
        /// separate thread so the UI can update.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (TreeFirmaPerson.CurrentSelect == null)
                return;

            if (cbxProjekt.SelectedIndex < 0)
                return;

            var projekt = (cbxProjekt.SelectedItem as CustomCombobox.ComboBoxItemClass).IntID.ToString();

            hider.Visibility = Visibility.Visible;

            Thread thread = new Thread(delegate ()
            {
                Globals.LoadingScreen(true, 0, 0, "");

                if (isWebRight == false)
                {
                    foreach (JObject item in listeRechte)
                    {
                        var liName = item["ID_LiTab"].ToString();

                        // Each license is set or cleared for all Persos in one call, depending on
                        // its Active text.
                        DatabaseHandler.SetLicenseForName(liName, projekt, Persos, item["Active"].ToString() == "True");
                    }

                }
                else
                {
                    foreach (JObject item in listeWebRechte)
                    {
                        // Gives a 1-based position for the progress text. Example: the third of 10
                        // groups shows "3/10".
                        var count = listeWebRechte.IndexOf(item) + 1;

                        // The counter belongs to the UI thread, so the update is marshalled
                        // through the main window's dispatcher. Invoke waits until it is done.
                        MainWindow.MainView.Dispatcher.Invoke(() =>
                        {
                            counter.Text = $"{count}/{listeWebRechte.Count}";
                        });

                        var id = item["ID_Group"].ToString();

                        foreach (var perso in Persos)
                        {
                            // Each group is written once per person, so the number of calls is the
                            // number of groups times the number of Persos.
                            DatabaseHandler.SetBenutzerRechtGroup(perso, projekt, id, item["Active"].ToString() == "True");
                        }
                    }
                }

                // Closing the window and hiding the loading screen run on the UI thread after all
                // writes have finished.
                MainWindow.MainView.Dispatcher.Invoke(() =>
                {
                    Close();
                    Globals.LoadingScreen(false, 0, 0, "");
                });
            });

            thread.Start();
        }
    }
}
