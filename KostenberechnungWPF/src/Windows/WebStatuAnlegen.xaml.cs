/*
 * A window with two swappable panels. One creates a new web status from a name, a number, a
 * category, an optional follow-up and an optional colour through
 * DatabaseHandler.InsertNewWebStatu. The other lets the user pick a project, then a category, and
 * shows that category's statuses in a tree that allows multiple selection. The constructor fills
 * the create panel's combo boxes from the database and the colour list and hooks the two selection
 * handlers that drive the second panel. Choosing a project loads the categories, and choosing a
 * category loads its statuses.
 */
using ExtensionMethods;
using KostenberechnungWPF.Controls;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaktionslogik für WebStatuAnlegen.xaml
    /// </summary>
    public partial class WebStatuAnlegen : Window
    {
        public WebStatuAnlegen()
        {
            InitializeComponent();

            var kats = DatabaseHandler.GetWebstatusKategs();
            cbxWebKat.SetItemsWithBinding(kats, "Bezeichnung");

            var folgen = DatabaseHandler.GetWebstatuFolgen();
            cbxWebFolge.SetItemsWithBinding(folgen, "Anzeige");

            List<CustomComboboxItem> colorsAll = Globals.GetMediaColorList();
            cbxStaColor.SetItemsWithBinding(colorsAll, "Name");

            // The window starts on the create panel.
            statuAnlegen.Visibility = Visibility.Visible;
            statuÜbernahme.Visibility = Visibility.Hidden;

            cbxProjekt.OnSelectionChanged += CbxProjekt_OnSelectionChanged;
            cbxWebKatÜber.OnSelectionChanged += CbxWebKatÜber_OnSelectionChanged;
        }

        private void CustomButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            string name = txWebName.Text;
            string nummer = txWebNummer.Text;

            // The name needs at least 3 characters and the number at least 2; otherwise a message
            // is shown and nothing is saved.
            if (name.Length < 3 || nummer.Length < 2)
            {
                MessageBox.Show("Nr muss mindestens 2 Zeichen enthalten, Name mindestens 3!", "Speichern");
                return;
            }

            // A category is required; the follow-up and colour are optional and are passed as null
            // when not chosen.
            var kat = cbxWebKat.SelectedItem as JObject;
            if (kat == null)
            {
                MessageBox.Show("Keine Kategorie gewählt!", "Speichern");
                return;
            }

            JObject folge = cbxWebFolge.SelectedItem as JObject;
            string folgeid = null;
            if (folge != null)
            {
                folgeid = folge["ID_WsFlg"].ToString();
            }

            string hex = null;
            if (cbxStaColor.SelectedIndex >= 0)
            {
                // The selected colour is converted to a hex string for storage.
                hex = Globals.ARGBToHex((cbxStaColor.SelectedItem as CustomComboboxItem).Color);
            }

            // The window closes only when the insert reports success; otherwise it stays open with
            // the entered values.
            if (DatabaseHandler.InsertNewWebStatu(name, nummer, hex, kat["ID_WSKat"].ToString(), folgeid))
            {
                Close();
            }
            else
            {
                MessageBox.Show("Beim speichern ist ein Fehler aufgetreten, bitte prüfen Sie die Logs!", "Speichern");
            }
        }
        private void CustomButton_MouseUp_2(object sender, MouseButtonEventArgs e)
        {
            statuAnlegen.Visibility = Visibility.Visible;
            statuÜbernahme.Visibility = Visibility.Hidden;
        }
        private void CustomButton_MouseUp_3(object sender, MouseButtonEventArgs e)
        {
            // Each switch to the take-over panel reloads the projects from the database and
            // empties the status tree.
            statuAnlegen.Visibility = Visibility.Hidden;
            statuÜbernahme.Visibility = Visibility.Visible;

            var projs = DatabaseHandler.HoleDBProjekte().toListJObject();
            List<CustomCombobox.ComboBoxItemClass> projekts = new List<CustomCombobox.ComboBoxItemClass>();
            foreach (JObject jo in projs)
            {
                var proj = new CustomCombobox.ComboBoxItemClass();
                // Each project becomes an item with its ID_AufGw as IntID and the Projekt name as
                // display text.
                proj.IntID = jo.GetInt("ID_AufGw");
                proj.Name = jo.GetString("Projekt");
                projekts.Add(proj);
            }

            cbxProjekt.SetItemsWithBinding(projekts, "Name");

            treeWebStaÜber.SetupTreeView(new List<CustomTreeView.TreePart>());
        }

        private void CbxWebKatÜber_OnSelectionChanged(object sender, CustomCombobox.Selection e)
        {
            // Does nothing when the category selection is cleared.
            if (cbxWebKatÜber.SelectedIndex < 0)
                return;

            var ws = DatabaseHandler.GetWebstatuFromKateg((cbxWebKatÜber.SelectedItem as JObject).GetString("ID_WSKat"));
            List<CustomTreeView.TreePart> parts = new List<CustomTreeView.TreePart>();
            foreach (var w in ws)
            {
                CustomTreeView.TreePart part = new CustomTreeView.TreePart();
                part.ID = w.GetString("ID_WeSta");
                // Entries are keyed by ID_WeSta and display as the number and text separated by "
                // | ".
                part.Name = w.GetString("Nr") + " | " + w.GetString("Text");

                parts.Add(part);
            }

            treeWebStaÜber.SetupTreeView(parts);
        }
        private void CbxProjekt_OnSelectionChanged(object sender, CustomCombobox.Selection e)
        {
            // The same full category list is loaded whichever project is selected; the selection
            // only triggers the load.
            var wsakts = DatabaseHandler.GetWebstatusKategs();
            cbxWebKatÜber.SetItemsWithBinding(wsakts, "Bezeichnung");
        }

        private void CustomButton_MouseUp_1(object sender, MouseButtonEventArgs e)
        {
            // Does nothing unless at least one status is selected in the tree.
            if (treeWebStaÜber.multiSelected.Count < 1)
                return;

            foreach (CustomTreeView.TreePart part in treeWebStaÜber.multiSelected)
            {
               
            }
        }
    }
}
