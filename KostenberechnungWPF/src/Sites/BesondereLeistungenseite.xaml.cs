using ExtensionMethods;
using KostenberechnungWPF.Controls;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Style = System.Windows.Style;
using MenuItem = System.Windows.Controls.MenuItem;

using System.Xml.Linq;
using System.Windows.Markup;
using Path = System.IO.Path;
using CheckBox = System.Windows.Controls.CheckBox;
using KostenberechnungWPF.Sites;
using System.Windows.Media.Animation;
using System.Diagnostics.Eventing.Reader;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaction logic for BesondereLeistungenSeite.xaml
    /// </summary>
    public partial class BesondereLeistungenSeite : System.Windows.Controls.UserControl
    {
        #region Dinge

        public static BesondereLeistungenSeite besondereLeistungenSeite;

        List<Globals.ColumnData> listecolumns = new List<Globals.ColumnData>()
        {
             new Globals.ColumnData("Nr.","Nr",DataGridContentStyle.DataContent_DataGrid_Left, 0,false),
             new Globals.ColumnData("Datum","Datum",DataGridContentStyle.DataContent_DataGrid_Left, 0,false),
             new Globals.ColumnData("Beschreibung","Beschreibung",DataGridContentStyle.DataContent_DataGrid_Left, 0,false),
             new Globals.ColumnData("Netto-Betrag","Netto",DataGridContentStyle.DataContent_DataGrid_Left, 0,false),
             new Globals.ColumnData("Info","Info",DataGridContentStyle.DataContent_DataGrid_Left, 60,false, true),
             new Globals.ColumnData("Fett","Fett",DataGridContentStyle.DataContent_DataGrid_Left, 60,false, true),
              new Globals.ColumnData("Kursiv","Kursiv",DataGridContentStyle.DataContent_DataGrid_Left, 65,false, true),
              new Globals.ColumnData("Unterstrich","Unterstrich",DataGridContentStyle.DataContent_DataGrid_Left, 70,false, true),
              new Globals.ColumnData("Umbruch","Umbruch",DataGridContentStyle.DataContent_DataGrid_Left, 70,false, true),
        };
        private string lastSelectedPosNr = "";
        #endregion
        #region Main

        public decimal BesondereLeistungenGes = 0.0M;
        public BesondereLeistungenSeite()
        {
            InitializeComponent();
            // The static field always refers to the most recently constructed page.
            besondereLeistungenSeite = this;
            this.listView.SetupData(null, listecolumns, false);
            LoadingSite();
            // Cells are editable in place, but new rows come only from the entry form, not from
            // the grid.
            this.listView.IsReadOnly = false;
            this.listView.CanAddRows = false;
            this.listView.onRowEditingEnded += ListView_onRowEditingEnded;
            this.listView.OnSelectedCell += ListView_OnSelectedCell;
            this.listView.onRowDeleting += ListView_onRowDeleting;
            this.listView.reloadComponent();
            zBes.IsMultiline = true;
            zBes.ReloadComponent();
        }

        private void ListView_onRowDeleting(object sender, CustomTable.RowDelete e)
        {
           
        }
        private void ListView_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            if(e.GridRow== null) { return;}
           
            this.lastSelectedPosNr = ((JObject)e.GridRow.Item)["Nr"].ToString();
        }
        public void LoadingSite()
        {
            // The total is reset first so that repeated reloads do not add the sums up.
            this.BesondereLeistungenGes = 0.0M;
            foreach (var s in Globals.auftragSettings.besondereLeistungen)
            {
                if (!s.Info)
                {
                    // Netto is kept as a masked string, so thousands dots and the euro sign are
                    // stripped before parsing with the current culture. For example, "1.234,50 €"
                    // becomes "1234,50 ", which is 1234.50 where the comma is the decimal
                    // separator. A non-Info row whose Netto cannot be parsed throws here.
                    decimal bet = decimal.Parse(s.Netto.Replace(".", "").Replace("€", ""));
                    if (!s.Info)
                        BesondereLeistungenGes += bet;
                }
            }

            this.listView.SetData(Globals.AuftragSettings.BesondereLeistungenZahlung.ToJtokenList(Globals.auftragSettings.besondereLeistungen));
            // The date field is reset to today on every reload, including after each edit, add,
            // move or delete.
            this.zBesDat.Text = DateTime.Now.ToString("dd.MM.yyyy");
        }
        #endregion
        private void ListView_onRowEditingEnded(object sender, CustomTable.RowEdited e)
        {
            Globals.LoadingScreen(true, 0, 0);
            JObject selected = e.jObject;
            // If no entry has this ID, item stays null, canUpdate stays false and the method only
            // hides the loading screen.
            var item = Globals.auftragSettings.besondereLeistungen.Find(x => x.ID_CBeLe == int.Parse(selected["ID_CBeLe"].ToString()));
            bool canUpdate = false;

            if (item != null)
            {
                if (item.Nr != selected["Nr"].ToString())
                {
                    canUpdate = true;
                    item.Nr = selected["Nr"].ToString();
                }
                if (item.Info != (selected["Info"].ToString() == "True"))
                {
                    canUpdate = true;
                    item.Info = selected["Info"].ToString() == "True";
                }
                if (item.Beschreibung != selected["Beschreibung"].ToString())
                {
                    canUpdate = true;
                    item.Beschreibung = selected["Beschreibung"].ToString();
                }
                if (item.Datum != selected["Datum"].ToString())
                {
                    canUpdate = true;
                    item.Datum = selected["Datum"].ToString();
                }
                // A new Netto is taken only if it parses after the same stripping; otherwise the
                // old value stays and, without other changes, nothing is saved.
                if (item.Netto != selected["Netto"].ToString() && decimal.TryParse(selected["Netto"].ToString().Replace(".", "").Replace("€", ""), out _))
                {
                    canUpdate = true;
                    item.Netto = selected["Netto"].ToString();
                }
                if (item.Info != (selected["Info"].ToString() == "True"))
                {
                    canUpdate = true;
                    item.Info = selected["Info"].ToString() == "True";
                }
                if (item.Fett != (selected["Fett"].ToString() == "True"))
                {
                    canUpdate = true;
                    item.Fett = selected["Fett"].ToString() == "True";
                }
                if (item.Kursiv != (selected["Kursiv"].ToString() == "True"))
                {
                    canUpdate = true;
                    item.Kursiv = selected["Kursiv"].ToString() == "True";
                }
                if (item.Unterstrich != (selected["Unterstrich"].ToString() == "True"))
                {
                    canUpdate = true;
                    item.Unterstrich = selected["Unterstrich"].ToString() == "True";
                }
                if (item.Umbruch != (selected["Umbruch"].ToString() == "True"))
                {
                    canUpdate = true;
                    item.Umbruch = selected["Umbruch"].ToString() == "True";
                }
            }

            // With no field changed, the database write and reload are skipped, but the loading
            // screen must still be hidden.
            if (!canUpdate)
            {
                Globals.LoadingScreen(false, 0, 0);
                return;
            }
            DatabaseHandler.UpdateBesondereLeistungen(Globals.auftragSettings);
            LoadingSite();
            // LoadingSite rebuilds all rows, so the edited row is reselected by its ID rather than
            // kept as a row reference.
            this.listView.SetSelectedByPropertyName("ID_CBeLe", selected["ID_CBeLe"].ToString());
            Globals.LoadingScreen(false, 0, 0);
        }

        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            AddNeueZeile();
        }
        private void AddNeueZeile(int index = -1)
        {
            // Info and Umbruch rows skip the required-field checks. Otherwise Nr, Netto and Datum
            // each need at least three characters. Checking stops at the first failure, so only
            // that field is marked.
            if (zBesNr.Text.Length < 3 && !zBesCbInfo.IsChecked && !zBesUmbruch.IsChecked)
            {
                this.zBesNr.IsCorrect = false;
                return;
            }
            this.zBesNr.IsCorrect = true;
            if (zBesNet.Text.Length < 3 && !zBesCbInfo.IsChecked && !zBesUmbruch.IsChecked)
            {
                this.zBesNet.IsCorrect = false;
                return;
            }
            this.zBesNet.IsCorrect = true;
            if (zBesDat.Text.Length < 3 && !zBesCbInfo.IsChecked && !zBesUmbruch.IsChecked)
            {
                this.zBesDat.IsCorrect = false;
                return;
            }
            this.zBesDat.IsCorrect = true;
            this.zBes.IsCorrect = true;

            Globals.AuftragSettings.BesondereLeistungenZahlung bez = new Globals.AuftragSettings.BesondereLeistungenZahlung();
         
                // Netto is stored in the masked form that LoadingSite and the edit handler strip
                // again before parsing.
                bez.Netto = Globals.DecimalToMask(this.zBesNet.GetDecimal);
            bez.Nr = this.zBesNr.Text;
            bez.Beschreibung = zBes.Text;
            bez.Datum = zBesDat.Text;
            bez.Info = (bool)zBesCbInfo.IsChecked;
            bez.Kursiv = (bool)zBesKursiv.IsChecked;
            bez.Fett = (bool)zBesFett.IsChecked;
            bez.Unterstrich = (bool)zBesUnterstrich.IsChecked;
            bez.Umbruch = (bool)zBesUmbruch.IsChecked;
            if (index >= 0)
            {
                Globals.auftragSettings.besondereLeistungen.Insert(index, bez);
                foreach (var be in Globals.auftragSettings.besondereLeistungen)
                {
                    // Sortierung is rewritten as the 1-based list position after the insert:
                    // inserting at index 2 into four rows gives the new row 3 and shifts the later
                    // ones to 4 and 5.
                    int cIndex = Globals.auftragSettings.besondereLeistungen.IndexOf(be) + 1;
                    be.Sortierung = cIndex;
                }
            }
            else
                Globals.auftragSettings.besondereLeistungen.Add(bez);
            DatabaseHandler.UpdateBesondereLeistungen(Globals.auftragSettings);
            // Datum is not cleared here, but LoadingSite below resets it to today.
            this.zBesNr.Text = "";
            this.zBesNet.Text = "";
            this.zBes.Text = "";
            this.zBesCbInfo.IsChecked = false;
            this.zBesKursiv.IsChecked = false;
            this.zBesFett.IsChecked = false;
            this.zBesUnterstrich.IsChecked = false;
            this.zBesUmbruch.IsChecked = false;
            LoadingSite();
        }
        void deleteRow()
        {
            JObject selected = this.listView.GetSelectedRow;
            // The ID is cast directly from the JToken here, whereas the other handlers parse its
            // string form.
            var item = Globals.auftragSettings.besondereLeistungen.Find(x => x.ID_CBeLe == (int)selected["ID_CBeLe"]);

            if (item == null) { return; }
            // Removal and the database delete run off the UI thread; the list refresh and hiding
            // the loading screen go back through the dispatcher.
            Thread th = new Thread(() =>
            {
                Globals.LoadingScreen(true, 0, 0);
                Globals.auftragSettings.besondereLeistungen.Remove(item);
                Globals.auftragSettings.DeleteBesondereLeitungen(item);
                MainWindow.MainView.Dispatcher.Invoke(() =>
                {
                    LoadingSite();
                    this.listView.SetData(Globals.AuftragSettings.BesondereLeistungenZahlung.ToJtokenList(Globals.auftragSettings.besondereLeistungen));
                    Globals.LoadingScreen(false, 0, 0);
                });
            });
            th.Start();
        }
        private void DeleteRow(object sender, MouseButtonEventArgs e)
        {
            if(this.listView.GetSelectedRow == null) { return; }
            // Deletion happens only after an explicit Yes.
            if (MessageBox.Show("Möchten Sie diesen Eintrag wirklich löschen?", "Löschen des Eintrages", MessageBoxButton.YesNo) != MessageBoxResult.Yes) { return; }
            deleteRow();
        }

        private void ZeileRunter(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.listView.GetSelectedRow == null) { return; }
            JObject selected = this.listView.GetSelectedRow;
            int isort = int.Parse(selected["Sortierung"].ToString());
            // Sortierung is 1-based, so a value equal to Count marks the last row, which cannot
            // move down.
            if (Globals.auftragSettings.besondereLeistungen.Count <= isort)
                return;
            var item = Globals.auftragSettings.besondereLeistungen.Find(x => x.ID_CBeLe == int.Parse(selected["ID_CBeLe"].ToString()));
            int nIndex = Globals.auftragSettings.besondereLeistungen.IndexOf(item);
            nIndex++;
            // Remove and then Insert at the old index plus one moves the item below its neighbour:
            // [A,B,C] with B at 1 gives [A,C] and then [A,C,B].
            Globals.auftragSettings.besondereLeistungen.Remove(item);
            Globals.auftragSettings.besondereLeistungen.Insert(nIndex, item);
            foreach (var be in Globals.auftragSettings.besondereLeistungen)
            {
                int nID = Globals.auftragSettings.besondereLeistungen.IndexOf(be) + 1;
                be.Sortierung = nID;
            }
            DatabaseHandler.UpdateBesondereLeistungen(Globals.auftragSettings);
            LoadingSite();
        }

        private void ZeileHoch(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.listView.GetSelectedRow == null) { return; }
            JObject selected = this.listView.GetSelectedRow;
            int isort = int.Parse(selected["Sortierung"].ToString());
            // Sortierung 1 is the first row, which cannot move up.
            if (isort <= 1)
                return;
            var item = Globals.auftragSettings.besondereLeistungen.Find(x => x.ID_CBeLe == int.Parse(selected["ID_CBeLe"].ToString()));
            int nIndex = Globals.auftragSettings.besondereLeistungen.IndexOf(item);
            nIndex--;
            // Moving C up from index 2: removal gives [A,B], and inserting at 1 gives [A,C,B].
            Globals.auftragSettings.besondereLeistungen.Remove(item);
            Globals.auftragSettings.besondereLeistungen.Insert(nIndex, item);
            foreach (var be in Globals.auftragSettings.besondereLeistungen)
            {
                int nID = Globals.auftragSettings.besondereLeistungen.IndexOf(be) + 1;
                be.Sortierung = nID;
            }
            DatabaseHandler.UpdateBesondereLeistungen(Globals.auftragSettings);
            LoadingSite();
        }
        private void ZeileUnterSelektiertAdd(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (this.listView.GetSelectedRow == null)
            {
                MessageBox.Show("Es muss eine Zeile gewählt werden", "Zeile wählen");
                return;
            }
            JObject selected = this.listView.GetSelectedRow;
            
            var item = Globals.auftragSettings.besondereLeistungen.Find(x => x.ID_CBeLe == int.Parse(selected["ID_CBeLe"].ToString()));
            int nIndex = Globals.auftragSettings.besondereLeistungen.IndexOf(item);
            // The new row goes directly below the selected one, and the rows after it are
            // renumbered.
            nIndex++;
            AddNeueZeile(nIndex);
        }
    }
}
