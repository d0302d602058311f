/*
 * Lets the user choose a management entry from a combobox and then a folder from that entry's
 * folder tree, and stores the chosen folder's ID and name in the public fields IdFolder and
 * NameFolder. The constructor fills the combobox. Each selection change rebuilds the tree through
 * SetupTree and SeekParent. Clicking a tree node records the folder and shows it in the Ordner
 * text.
 */
using ExtensionMethods;
using KostenberechnungWPF.Controls;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaktionslogik für OrdnerAuswahl.xaml
    /// </summary>
    public partial class OrdnerAuswahl : Window
    {
        public string IdFolder = "";
        public string NameFolder = "";
        private string Aufgw = "";

        public OrdnerAuswahl(string aufgw)
        {
            InitializeComponent();
            Aufgw = aufgw;
            Init();
        }

        private void Init()
        {
            // Clears any selection left in the tree before the combobox is filled.
            treeStruktur.CurrentSelect = null;
            var managements = DatabaseHandler.GetManagements(Aufgw);
            List<CustomCombobox.ComboBoxItemClass> managementItems = new List<CustomCombobox.ComboBoxItemClass>();
            foreach (var item in managements)
            {
                // The name serves as both display text and value, and ID_UIKat becomes the integer
                // ID that SetupTree later passes to GetFolderStruktur; int.Parse throws if it is
                // not numeric.
                managementItems.Add(new CustomCombobox.ComboBoxItemClass(item["Name"].ToString(), item["Name"].ToString(), int.Parse(item["ID_UIKat"].ToString())));
            }
            cbxManage.SetItemsWithBinding(managementItems, "Name");
            cbxManage.SetSelectedItem(260002918.ToString(), false);
            // Subscribed only after the combobox is filled, so clicks are handled only once the
            // window is set up.
            treeStruktur.OnTreeClicked += TreeStruktur_OnTreeClicked;
        }

        private void TreeStruktur_OnTreeClicked(object sender, CustomTreeView.ClickedTreePart e)
        {
            // Nodes with an empty ID are ignored, so the fields keep their previous values.
            if (e.SelectedTree.ID.IsEmptyOrNull())
                return;

            // Stores the row's Foldr_ID, not the tree node ID (ID_Navig).
            IdFolder = e.SelectedTree.obj["Foldr_ID"].ToString();
            NameFolder = e.SelectedTree.Name;
            Ordner.Text = IdFolder + " - " + NameFolder;
        }

        private void cbxManage_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            SetupTree();
        }

        private void SetupTree()
        {
            if (cbxManage.SelectedIndex == -1)
                return;
            CustomCombobox.ComboBoxItemClass MyManagement = cbxManage.SelectedItem as CustomCombobox.ComboBoxItemClass;

            // The first returned row is taken as the root; with no rows the tree is left
            // unchanged.
            List<JObject> items = DatabaseHandler.GetFolderStruktur(Aufgw, MyManagement.IntID.ToString());
            if (items.Count < 1)
                return;

            List<CustomTreeView.TreePart> treeparts = new List<CustomTreeView.TreePart>();

            CustomTreeView.TreePart mainpart = new CustomTreeView.TreePart();
            mainpart.Name = items[0]["NaKat"].ToString();
            mainpart.dir = items[0]["NaKat"].ToString();
            mainpart.ID = items[0]["ID_Navig"].ToString();
            mainpart.obj = items[0];

            treeparts.Add(mainpart);
            // Removes the root row so the loop sees only folder rows.
            items.RemoveAt(0);
            foreach (var item in items)
            {
                CustomTreeView.TreePart newpart = new CustomTreeView.TreePart();
                newpart.Name = item["Foldr_Name"].ToString();
                newpart.ID = item["ID_Navig"].ToString();
                newpart.obj = item;
                // Navig_ID holds the parent's ID_Navig; an empty value means the folder hangs
                // directly under the root.
                string referenz = item["Navig_ID"].ToString();
                newpart.Referenz = referenz;
                if (!referenz.IsEmptyOrNull())
                {
                    SeekParent(treeparts, newpart);
                }
                else
                {
                    // For root "A" and folder "B" this gives the path "A\B".
                    newpart.dir = mainpart.Name + @"\" + newpart.Name;
                    mainpart.Childs.Add(newpart);
                }
            }
            treeStruktur.SetupTreeView(treeparts, false);
        }

        /// <summary>
        /// Depth-first search from the root for the node whose ID equals mypart.Referenz. The
        /// parent must already be in the tree, so a row listed before its parent is not attached.
        /// Returns true only on a match at this level, and the caller ignores the result.
        /// </summary>
        private bool SeekParent(List<CustomTreeView.TreePart> parts, CustomTreeView.TreePart mypart)
        {
            foreach (var item in parts)
            {
                if (item.ID == mypart.Referenz)
                {
                    mypart.dir = item.dir + @"\" + mypart.Name;
                    item.Childs.Add(mypart);
                    return true;
                }
                if (item.Childs.Count > 0)
                {
                    SeekParent(item.Childs, mypart);
                }
            }

            return false;
        }

        private void CustomButton_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Closes without resetting IdFolder or NameFolder, so they keep the last clicked
            // folder, or empty strings if none was clicked.
            this.Close();
        }
    }
}
