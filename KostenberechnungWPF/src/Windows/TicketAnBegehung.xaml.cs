/*
 * Lets the user attach a given list of tickets to a Begehung that is either picked from a table or
 * newly created there. The constructor fills the table with the Begehungen of the current
 * auftragSettings.AufGw_ID and keeps the ticket list. One button creates and selects a new
 * Begehung. The other writes every ticket against the selected Begehung and, if all writes
 * succeed, stores its title in BegehungName and closes the window.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using static KostenberechnungWPF.Globals;
using Newtonsoft.Json.Linq;
using KostenberechnungWPF.Controls;
using ExtensionMethods;

namespace KostenberechnungWPF.Windows
{
    public partial class TicketAnBegehung : Window
    {
        /// <summary>
        /// Column layout used by both SetupData calls; each entry pairs a header with the JSON
        /// property it shows, e.g. "Gestartet" shows ZeitwertStart.
        /// </summary>
        List<ColumnData> begCols = new List<ColumnData>
        {
            new ColumnData("Beg. Bilder", "Bilder", DataGridContentStyle.DataContent_DataGrid_Left, -1, true, true),
            new ColumnData("Ticket Bilder", "Bilder2", DataGridContentStyle.DataContent_DataGrid_Left, -1, true, true),
            new ColumnData("Titel", "Titel", DataGridContentStyle.DataContent_DataGrid_Left, 220, true),
            new ColumnData("Gestartet", "ZeitwertStart", DataGridContentStyle.DataContent_DataGrid_Left, 120),
            new ColumnData("Beendet", "ZeitwertEnde", DataGridContentStyle.DataContent_DataGrid_Left, 120),
        };
        List<JObject> tickets = new List<JObject>();

        /// <summary>
        /// Stays empty unless btnAddTickets_MouseUp succeeds, so a caller can read it after the
        /// window closes to tell whether tickets were assigned.
        /// </summary>
        public string BegehungName = "";

        public TicketAnBegehung(List<JObject> tickets)
        {
            InitializeComponent();

            tblBeghg.SetupData(null, begCols, false);
            List<JObject> temp = DatabaseHandler.GetBegehungenFromAufgw(auftragSettings.AufGw_ID.ToString());
            tblBeghg.SetupData(temp, begCols, false);

            this.tickets = tickets;
        }

        private void btnCreaBegh_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            JObject temp = DatabaseHandler.CreateBegehung();

            // Makes sure itemsSource exists before the new row is added to it further down.
            if (tblBeghg.itemsSource == null)
            {
                List<JObject> items = new List<JObject>();
                tblBeghg.SetData(items);
            }

            // The new row goes into the filtered list only when that list already has rows;
            // otherwise the next check adds it to itemsSource instead.
            if (tblBeghg.GetFilteredItems().Contains(temp) == false && tblBeghg.GetFilteredItems().Count > 0)
                tblBeghg.GetFilteredItems().Add(temp);

            if (tblBeghg.GetFilteredItems().Contains(temp) == false)
                tblBeghg.itemsSource.Add(temp);

            // Selecting the new row by its ID makes it the target of btnAddTickets_MouseUp.
            tblBeghg.SetSelectedByPropertyName("ID_Beghg", temp["ID_Beghg"].ToString());
            Globals.LoadingScreen(false);
        }

        private void btnAddTickets_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            JObject select = tblBeghg.GetSelectedRow;
            if (select == null)
                return;

            //verfolgen muss als Bool an die sp gehen
            bool verfolg = verfolgen.IsChecked;

            string ID_Beghg = select.GetString("ID_Beghg");

            bool b = true;

            // Tickets are written one at a time with the same Begehung ID and tracking flag; the
            // loop stops at the first call that returns false, so later tickets are not attempted.
            foreach (JObject temp in tickets)
            {
                if (DatabaseHandler.SetTicketBegehung(temp.GetString("ID_Mngel"), ID_Beghg, verfolg) == false)
                {
                    b = false;
                    break;
                }
            }

            if (b == false)
            {
                MessageBox.Show("Es wurde ein Fehler beim speichern der Tickets zur Begehung festgestellt, bitte prüfen Sie das Log!", "Fehler speichern");
                return;
            }

            // Only reached when every call succeeded; the window then closes with the chosen title
            // stored.
            BegehungName = select.GetString("Titel");

            Globals.SavedScreen();
            Close();
        }
    }
}
