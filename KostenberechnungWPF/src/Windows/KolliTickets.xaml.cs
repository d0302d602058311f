/*
 * Lets the user assign tickets to one kolli and save the links. tblTicketKolli starts with the
 * tickets already linked to KolliID. Choosing a type in cbxTicketTyp loads that type's tickets for
 * the current order into tblTickets on a background worker. The add and remove handlers move rows
 * in memory, but removing an already linked ticket also deletes its database link after
 * confirmation. The save handler links every row left in tblTicketKolli and then closes.
 */
using Newtonsoft.Json.Linq;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using static KostenberechnungWPF.Globals;
using Path = System.IO.Path;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaktionslogik für KolliTickets.xaml
    /// </summary>
    public partial class KolliTickets : Window
    {
        /// <summary>
        /// Database ID of the kolli, used for every lookup, unlink and link in this window.
        /// </summary>
        private string KolliID { get; set; }


        /// <summary>
        /// Shared column layout for both tables, so linked and available tickets show the same
        /// fields.
        /// </summary>
        List<Globals.ColumnData> listecolumns = new List<Globals.ColumnData>()
        {

            new Globals.ColumnData("TicketNr","Kennziffer", DataGridContentStyle.DataContent_DataGrid_Left, 90, true, false),
            new Globals.ColumnData("Typ","Typ", DataGridContentStyle.DataContent_DataGrid_Left, 90, true, false),
            new Globals.ColumnData("Bezeichnung","MangelBez", DataGridContentStyle.DataContent_DataGrid_Left, 200, true, false),
            new Globals.ColumnData("Kategorie", "Kateg", DataGridContentStyle.DataContent_DataGrid_Left, 80, true, false),
            new Globals.ColumnData("Gebäude","Geb", DataGridContentStyle.DataContent_DataGrid_Left, 80, true, false),
            new Globals.ColumnData("Etage", "Eta", DataGridContentStyle.DataContent_DataGrid_Left, 80, true, false),
            new Globals.ColumnData("Raum", "Rau", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new Globals.ColumnData("Vergabe", "VerEi", DataGridContentStyle.DataContent_DataGrid_Left, 140, true, false),
            new Globals.ColumnData("Beschreibung","MangelBeschr", DataGridContentStyle.DataContent_DataGrid_Left, -1, true, false),

        };


        /// <summary>
        /// The selection handler is attached before SetupTickets fills the combo box. lab is only
        /// shown as text.
        /// </summary>
        public KolliTickets(string lab,string kolliID) 
        {
            InitializeComponent();
            this.KolliID = kolliID;
            labKolli.Text = lab;
            tblTicketKolli.SetupData(null, listecolumns, false);
            tblTickets.SetupData(null, listecolumns, false);
            cbxTicketTyp.SelectionChanged += CbxTicketTyp_SelectionChanged;
            SetupTickets();
        }

        private void SetupTickets()
        {
            // Loads the ticket types of the current order and puts an extra entry first, "Alle
            // Tickets" with ID_MglTy 0.
            var types = DatabaseHandler.GetTicketTypenFromAufgw(Globals.auftragSettings.AufGw_ID.ToString());

            JObject alle = new JObject();
            alle.Add("Typ", "Alle Tickets");
            alle.Add("ID_MglTy",0);
            types.Insert(0,alle);
            cbxTicketTyp.SetItemsWithBinding(types, "Typ", false);

            var mangel = DatabaseHandler.GetMangelFromKolli(KolliID);
       

            foreach (var item in mangel)
            {

                // Adds a 1-based running number from the list position, so the third ticket gets
                // 3.
                item.Add("Nr", mangel.IndexOf(item) + 1);

                // Prefixes the number with Kuerzel and a dash, so Kuerzel "AB" and Kennziffer "12"
                // give "AB-12". Kuerzel must be present.
                item["Kennziffer"] = item["Kuerzel"].ToString() + "-" + item["Kennziffer"]?.ToString();


                // Turns line breaks into spaces so each description stays on one grid line.
                item["MangelBeschr"] = item["MangelBeschr"].ToString().Replace("\n", " ").Replace("\n\r", " ").Replace("\r", " ");

            }


                       
           

            tblTicketKolli.SetData(mangel, true);
        }

        private void CbxTicketTyp_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 while nothing is chosen, and no load starts then.
            if(cbxTicketTyp.SelectedIndex<0)
            {
                return;
            }

            this.SetLoadingScreen(true);
            var aufteil = Globals.auftragSettings.AufGw_ID.ToString();
            // The selection is read on the UI thread, so the worker receives only plain strings.
            var typId = (int)(cbxTicketTyp.SelectedItem as JObject)["ID_MglTy"];

            var worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += Worker_DoWork;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            string[] args = { aufteil, typId.ToString() };

            worker.RunWorkerAsync(args);
        }

        /// <summary>
        /// On error only the loading screen is hidden and the message shown. tblTickets keeps its
        /// previous rows.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this.SetLoadingScreen(false);
                MessageBox.Show(e.Error.Message, "Kolli");
                return;
            }

            var status = ((object[])e.Result)[0];
            var data = ((object[])e.Result)[1] as List<JObject>;

      

            this.tblTickets.SetData(data, true);


            this.SetLoadingScreen(false);


        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The string[] from the selection handler is read through an object[] cast, which
            // array covariance allows.
            var aufteil = ((object[])e.Argument)[0].ToString();
            var typID = int.Parse(((object[])e.Argument)[1].ToString());

            // Applies the same numbering and formatting as SetupTickets, so both tables show
            // fields in one format.
            List<JObject> tickets = DatabaseHandler.GetTicketFromType(aufteil, typID, "");
            foreach (var item in tickets)
            {

                item.Add("Nr", tickets.IndexOf(item) + 1);

                item["Kennziffer"] = item["Kuerzel"].ToString() + "-" + item["Kennziffer"]?.ToString();

                item["MangelBeschr"] = item["MangelBeschr"].ToString().Replace("\n", " ").Replace("\n\r", " ").Replace("\r", " ");

            }

            var status = DatabaseHandler.GetTicketStatus(Globals.auftragSettings.AufGw_ID.ToString(), typID.ToString());

            // Packs status and tickets in the order the completed handler unpacks them.
            object[] ergebnis = { status, tickets };

            e.Result = ergebnis;
        }

        private void BtnFügeTicketZuMangel(object sender, MouseButtonEventArgs e)
        {

            JObject row = this.tblTickets.GetSelectedRow;

            if (row == null)
            {
                return;
            }

            var items = this.tblTicketKolli.itemsSource;

            // A ticket already in the kolli list, compared by ID_Mngel, is not added a second
            // time.
            if (items.Find(x => x["ID_Mngel"].ToString() == row["ID_Mngel"].ToString()) == null)
            {
                items.Add(row);
            }


            this.tblTicketKolli.SetData(items, true);


        }

        private void BtnEntferneTicketVonKolli(object sender, MouseButtonEventArgs e)
        {
            JObject row = this.tblTicketKolli.GetSelectedRow;

            if (row == null)
            {
                return;
            }

            var items = this.tblTicketKolli.itemsSource;

            // A fresh database read decides whether the ticket is already linked or was only added
            // in this window.
            var first = DatabaseHandler.GetMangelFromKolli(KolliID).Find(x => x["ID_Mngel"].ToString() == row["ID_Mngel"].ToString());

            if (first != null)
            {

                // A linked ticket is unlinked in the database right away, before any save, and
                // only if the user answers Yes.
                var yesno = MessageBox.Show("Dieses Ticket ist bereits über die DB verknüpft, soll dieses wirklich vom Kolli entfernt werden?", "Kolli", MessageBoxButton.YesNo);
                if (yesno == MessageBoxResult.Yes)
                {
                    DatabaseHandler.DeleteTicketFromKolli(first["ID_Mngel"].ToString(), KolliID);

                    var ticket = items.Find(x => x["ID_Mngel"].ToString() == row["ID_Mngel"].ToString());
                    items.Remove(ticket);

                    this.tblTicketKolli.SetData(items, true);
                }

            }
            else
            {
                // The ticket is not yet linked, so removing it from the list is enough.
                var ticket = items.Find(x => x["ID_Mngel"].ToString() == row["ID_Mngel"].ToString());
                items.Remove(ticket);

                this.tblTicketKolli.SetData(items, true);

            }


        }


        private void BtnSpeichereTicketsZuKolli(object sender, MouseButtonEventArgs e)
        {
            SetLoadingScreen(true);
            // Links every row in the kolli list, including those loaded as already linked. The
            // loading screen stays shown until the window closes.
            foreach (var item in this.tblTicketKolli.itemsSource)
            {

                DatabaseHandler.LinkKolliMangel(this.KolliID, item["ID_Mngel"].ToString());

            }

            this.Close();
        }

        private void SetLoadingScreen(bool show)
        {


            if (show)
            {
                this.LoadingScreen.Visibility = Visibility.Visible;
            }
            else
            {
                this.LoadingScreen.Visibility = Visibility.Collapsed;
            }

        }
    }



}
