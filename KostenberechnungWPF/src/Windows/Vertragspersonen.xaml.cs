/*
 * Lets the user choose contract persons for the current order. The company tree lists companies
 * for the order's AufGw_ID, clicking one lists its persons, and the add and remove buttons move
 * persons into or out of the chosen tree. persosAddedBefore holds the IDs already chosen and hides
 * them from the persons tree; each add or remove updates it and rebuilds that tree. Save only sets
 * saved and closes, so the caller reads saved and the list afterwards.
 */
using ExtensionMethods;
using KostenberechnungWPF.Controls;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaktionslogik für Vertragspersonen.xaml
    /// </summary>
    public partial class Vertragspersonen : Window
    {
        /// <summary>
        /// True only after the save button is pressed; closing the window any other way leaves it
        /// false.
        /// </summary>
        public bool saved;
        public List<string> persosAddedBefore = new List<string>();

        public Vertragspersonen(List<string> persos)
        {
            InitializeComponent();

            
            List<CustomTreeView.TreePart> parts = new List<CustomTreeView.TreePart>();
            foreach (var jo in DatabaseHandler.GetFirmaFromFika(Globals.auftragSettings.AufGw_ID.ToString()))
            {
                // The query can return the same ID_Firma more than once; only the first row per ID
                // becomes a tree entry.
                string id = jo["ID_Firma"].ToString();
                
                if (parts.Find(x=> x.ID == id) != null)
                    continue;

                string name = jo["Name"].ToString();
                var part = new CustomTreeView.TreePart();
                part.ID = id;
                part.Name = name;
                parts.Add(part);
            }
            TreeFirmen.SetupTreeView(parts);

            TreeFirmen.OnTreeClicked += TreeFirmen_OnTreeClicked;
            // Assigns the caller's list rather than a copy, so the adds and removes below change
            // the caller's list too.
            persosAddedBefore = persos;
        }

        

        private void TreeFirmen_OnTreeClicked(object sender, CustomTreeView.ClickedTreePart e)
        {
            // Uses the company tree's current selection rather than e, which lets the add and
            // remove buttons call this with null to refresh the persons list.
            var pers = DatabaseHandler.GetPersoZuFirma(TreeFirmen.CurrentSelect.ID).toListJObject();
            List<CustomTreeView.TreePart> parts = new List<CustomTreeView.TreePart>();
            foreach (var jo in pers)
            {
                string id = jo["ID_Perso"].ToString();

                // Persons already chosen are skipped, so one person cannot be added twice.
                if (persosAddedBefore.Find(x => x == id) != null)
                    continue;


                string name = jo["Vorname"].ToString() + " " + jo["Nachname"].ToString();
                var part = new CustomTreeView.TreePart();
                part.ID = id;
                part.Name = name;
                parts.Add(part);

            }
            TreePersonen.SetupTreeView(parts);
        }

        private void btnAdd_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (TreePersonen.CurrentSelect == null)
                return;

            // Appends to the chosen tree's own parts and rebuilds it. It then records the ID and
            // refreshes the persons list so the added person disappears from it.
            var toadd = TreePersoAdded.ListTreeParts;
            CustomTreeView.TreePart part = new CustomTreeView.TreePart();
            part.ID = TreePersonen.CurrentSelect.ID;
            part.Name = TreePersonen.CurrentSelect.Name;
            toadd.Add(part);

            persosAddedBefore.Add(part.ID);
            TreePersoAdded.SetupTreeView(toadd);
            TreeFirmen_OnTreeClicked(this, null);
        }

        private void btnRem_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (TreePersoAdded.CurrentSelect == null)
                return;

            string id = TreePersoAdded.CurrentSelect.ID;
            // Removing the ID makes the person show up again in the persons list after the refresh
            // below.
            persosAddedBefore.Remove(id);
            var toadd = TreePersoAdded.ListTreeParts;
            toadd.Remove(TreePersoAdded.CurrentSelect);
            TreePersoAdded.SetupTreeView(toadd);
            TreeFirmen_OnTreeClicked(this, null);
        }

        private void btnSave_MouseDown(object sender, MouseButtonEventArgs e)
        {
            saved = true;
            Close();
        }
    }
}
