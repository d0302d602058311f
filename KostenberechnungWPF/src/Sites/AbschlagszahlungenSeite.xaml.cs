/*
 * Manages an order's down payments (Abschlagszahlungen). A grid shows the entries held in
 * Globals.auftragSettings.abschlagszahlungen, a form adds new entries and a button removes the
 * selected one. Each change goes into that shared list first and is then written through
 * WriteDownSettings for the current project. Adding and deleting also call DatabaseHandler.
 * LadeAbschlagszahlungen refreshes the grid, rebuilds the three public sums from the stored
 * formatted strings and then asks the Rechnungsgrundlage page to recalculate.
 */
using KostenberechnungWPF.Controls;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaction logic for AbschlagszahlungenSeite.xaml
    /// </summary>
    public partial class AbschlagszahlungenSeite : UserControl
    {
        /// <summary>
        /// Set in the constructor so other code can reach the page through it; a later instance
        /// replaces an earlier one.
        /// </summary>
        public static AbschlagszahlungenSeite abschlagszahlungenSeite;

        /// <summary>
        /// For each grid column the first argument is the header shown and the second is the
        /// Abschlagszahlungen field it displays; for example, the header "Zahlungsanforderung"
        /// shows Brutto.
        /// </summary>
        List<Globals.ColumnData> listecolumns = new List<Globals.ColumnData>()
        {

            new Globals.ColumnData("AZ","AZ", DataGridContentStyle.DataContent_DataGrid_Left, 0f,false,false),
            new Globals.ColumnData("Rechnungs-Nr.","RechnungNr", DataGridContentStyle.DataContent_DataGrid_Left, 0f,false,false),
            new Globals.ColumnData("Datum","Datum", DataGridContentStyle.DataContent_DataGrid_Left, 0f,false,false),
            new Globals.ColumnData("Skonto %","Skonto", DataGridContentStyle.DataContent_DataGrid_Left, 0f,false,false),
            new Globals.ColumnData("Skonto €","SkontoBrutto", DataGridContentStyle.DataContent_DataGrid_Left, 0f,false,false),
            new Globals.ColumnData("Netto-Betrag","Netto", DataGridContentStyle.DataContent_DataGrid_Left, 0f,false,false),
            new Globals.ColumnData("Mehrwertsteuer","Mehrwertsteuer", DataGridContentStyle.DataContent_DataGrid_Left, 0f,false,false),
            new Globals.ColumnData("Zahlungsanforderung","Brutto", DataGridContentStyle.DataContent_DataGrid_Left, 0f,false,false),
            new Globals.ColumnData("Zahlbetrag-Skonto","ZahlSkonto", DataGridContentStyle.DataContent_DataGrid_Left, 0f,false,false),
        };

        /// <summary>
        /// Grid row index of the current selection, or -1 for none. The delete handler uses it as
        /// an index into the shared list, which relies on the grid showing that list in the same
        /// order.
        /// </summary>
        int indexSelektiert = -1;
        /// <summary>
        /// These totals are rebuilt from zero in LadeAbschlagszahlungen: gross (br), net reduced by
        /// any discount (ne), and VAT (mw).
        /// </summary>
        public decimal SumPreisAZbr = 0.0m;
        public decimal SumPreisAZne = 0.0m;
        public decimal SumPreisAZmw = 0.0m;
        public AbschlagszahlungenSeite()
        {
            InitializeComponent();

            abschlagszahlungenSeite = this;

            // The grid starts without data and cells are editable, but rows cannot be added in the
            // grid itself; new entries come from the form.
            listView.SetupData(null, listecolumns, false);
            listView.IsReadOnly = false;
            listView.CanAddRows = false;

            listView.onRowEditingEnded += ListView_onRowEditingEnded1;
            listView.OnSelectedCell += ListView_OnSelectedCell;
            listView.reloadComponent();

            // Entries are loaded only when the project name is longer than one character;
            // otherwise the grid stays empty.
            if (Globals.projektSettings.Projekt.Length > 1)
            {
                LadeAbschlagszahlungen();
            }
        }

        private void ListView_OnSelectedCell(object sender, CustomTable.SelectedCell e)
        {
            // Stores the picked row and enables the delete button only while a row is selected
            // (index 0 or higher).
            int cs = listView.dataGridList.SelectedIndex;
            indexSelektiert = cs;
            if (cs >= 0)
            {
                DeleteRow.SetEnabled = true;
            }
            else
            {
                DeleteRow.SetEnabled = false;
            }
        }

        private void ListView_onRowEditingEnded1(object sender, CustomTable.RowEdited e)
        {
            // Rebinds the grid to the shared list and saves the settings for the current project.
            // Unlike adding and deleting, an edit makes no DatabaseHandler call.
            listView.dataGridList.ItemsSource = Globals.auftragSettings.abschlagszahlungen;
            Globals.auftragSettings.WriteDownSettings(Globals.projektSettings.Projekt);
        }




        public void LadeAbschlagszahlungen()
        {
            listView.SetData(Globals.AuftragSettings.Abschlagszahlungen.ToJtokenList(Globals.auftragSettings.abschlagszahlungen), true);
            // Today's date fills the date field, and the invoice-number prefix gets year and month
            // as six digits (yyyyMM).
            zAbsDat.Text = DateTime.Now.ToString("dd.MM.yyyy");
            zAbsReNrDat.Text = DateTime.Now.ToString("yyyyMM");

            // The sums restart at zero on each call so that repeated loads do not count entries
            // twice.
            SumPreisAZbr = 0.0m;
            SumPreisAZmw = 0.0m;
            SumPreisAZne = 0.0m;
            foreach (Globals.AuftragSettings.Abschlagszahlungen closePay in Globals.auftragSettings.abschlagszahlungen)
            {
                // Stored amounts are formatted strings. Removing "." and "€" drops thousands
                // separators and the symbol, leaving the comma for decimal.Parse to read under the
                // current culture.
                SumPreisAZne += decimal.Parse(closePay.Netto.Replace(".", "").Replace("€", ""));
                // With a discount, gross and VAT are added in full but the net total is cut by the
                // discount's net share. For Brutto 119,00 € and SkontoBrutto 2,38 €, net adds 100
                // and then loses 2.38 / 1.19 = 2, giving 98.
                if (closePay.SkontoBool)
                {
                    decimal skontobrutto = decimal.Parse(closePay.SkontoBrutto.Replace("€", "").Replace(".", ""));
                    decimal preisbrutto = decimal.Parse(closePay.Brutto.Replace(".", "").Replace("€", ""));
                    decimal pStIncl = (preisbrutto / 1.19M);
                    SumPreisAZmw += decimal.Parse( closePay.Mehrwertsteuer.Replace(".", "").Replace("€","") );
                     SumPreisAZbr += decimal.Parse(closePay.Brutto.Replace(".", "").Replace("€", ""));
                    
                    SumPreisAZne -= ( skontobrutto / 1.19M ) ;
                }
                else
                {
                    SumPreisAZmw += decimal.Parse(closePay.Mehrwertsteuer.Replace(".", "").Replace("€", ""));
                    SumPreisAZbr += decimal.Parse(closePay.Brutto.Replace(".", "").Replace("€", ""));
                }
            }

            // Runs after the sums are rebuilt and goes through the static Rechnungsgrundlage
            // instance, which must already exist.
            Rechnungsgrundlage.rechnungsgrundlage.BerechneOffen();
        }



        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Fields are checked in order; the first one that is too short is marked wrong and
            // stops the save, while fields that passed are marked correct. Minimum lengths are 3
            // for AZ, 2 for the invoice number, 3 for the date and 3 for the gross amount.
            if (zAbsAZ.Text.Length < 3)
            {
                zAbsAZ.IsCorrect = false;
                return;
            }
            zAbsAZ.IsCorrect = true;
            if (zAbsReNr.Text.Length < 2)
            {
                zAbsReNr.IsCorrect = false;
                return;
            }
            zAbsReNr.IsCorrect = true;
            if (zAbsDat.Text.Length < 3)
            {
                zAbsDat.IsCorrect = false;
                return;
            }
            zAbsDat.IsCorrect = true;
            if (zAbsBrutto.Text.Length < 3)
            {
                zAbsBrutto.IsCorrect = false;
                return;
            }
            zAbsBrutto.IsCorrect = true;

            Globals.AuftragSettings.Abschlagszahlungen closePay = new Globals.AuftragSettings.Abschlagszahlungen();
            closePay.AZ = zAbsAZ.Text;
            // The full invoice number is the year-month prefix followed by the typed number.
            closePay.RechnungNr = zAbsReNrDat.Text + zAbsReNr.Text;
            closePay.Datum = zAbsDat.Text;
            // All amounts derive from the gross entry with a fixed 19 % VAT. For 119, Netto is 119
            // / 1.19 = 100 and Mehrwertsteuer is 119 / 1.19 * 0.19 = 19.
            closePay.Brutto = Globals.DecimalToMask(zAbsBrutto.GetDecimal, true);
            closePay.Skonto = zAbsSkontoJa.IsChecked ? Globals.DecimalToMask(zAbsSkontoProc.GetDecimal, false) : "0,00 ";
            // With a discount and a Percentage of 0.02, a gross of 119 gives SkontoBrutto 2.38 and
            // ZahlSkonto 116.62. Without a discount, fixed zero strings are stored.
            closePay.SkontoBrutto = zAbsSkontoJa.IsChecked ? Globals.DecimalToMask((zAbsBrutto.GetDecimal * zAbsSkontoProc.Percentage), true) : "0,00 €";
            closePay.ZahlSkonto = zAbsSkontoJa.IsChecked ? Globals.DecimalToMask((zAbsBrutto.GetDecimal - (zAbsBrutto.GetDecimal * zAbsSkontoProc.Percentage)), true) : "0,00";
            closePay.SkontoBool = zAbsSkontoJa.IsChecked ? true : false;
            closePay.Mehrwertsteuer = Globals.DecimalToMask( zAbsBrutto.GetDecimal / 1.19m * 0.19m ,true);
            closePay.Netto = Globals.DecimalToMask(zAbsBrutto.GetDecimal / 1.19m, true);

            // The entry is added to the shared list before CreateAbschlag is called with the order
            // ID, and the settings are saved before the grid is refreshed.
            Globals.auftragSettings.abschlagszahlungen.Add(closePay);

            DatabaseHandler.CreateAbschlag(closePay,Globals.auftragSettings.ID_CAftr);

            Globals.auftragSettings.WriteDownSettings(Globals.projektSettings.Projekt);

            listView.SetData(Globals.AuftragSettings.Abschlagszahlungen.ToJtokenList(Globals.auftragSettings.abschlagszahlungen), true);
            // The form is reset, then LadeAbschlagszahlungen sets the grid data again and
            // recalculates the sums.
            zAbsBrutto.Text = "0";
            zAbsAZ.Text = "";
            zAbsReNr.Text = "";

            LadeAbschlagszahlungen();
        }

        private void ZAbsSkontoJa_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            // Ja and Ne work as a pair: checking one unchecks the other, and unchecking one checks
            // the other, so after each change they are opposite. Each assignment happens only when
            // the state actually differs.
            if(zAbsSkontoJa.IsChecked)
            {
                if(zAbsSkontoNe.IsChecked)
                {
                    zAbsSkontoNe.IsChecked = false;
                }
            }
            else
            {
                if (!zAbsSkontoNe.IsChecked)
                {
                    zAbsSkontoNe.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Same logic as the Ja handler with the two roles swapped.
        /// </summary>
        private void ZAbsSkontoNe_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            if (zAbsSkontoNe.IsChecked)
            {
                if (zAbsSkontoJa.IsChecked)
                {
                    zAbsSkontoJa.IsChecked = false;
                }
            }
            else
            {
                if (!zAbsSkontoJa.IsChecked)
                {
                    zAbsSkontoJa.IsChecked = true;
                }
            }
        }

        private void CustomButton_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            // Without a selection there is nothing to delete.
            if (indexSelektiert == -1)
                return;

            if (MessageBox.Show("Möchten Sie diesen Eintrag wirklich entfernen?", "Zeile löschen", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                // Any exception in these steps is caught and dropped without a message, so the
                // steps after the failing one are skipped.
                try
                {
                    Globals.AuftragSettings.Abschlagszahlungen x = Globals.auftragSettings.abschlagszahlungen[indexSelektiert];
                    // Only entries with a positive ID_CZahl are deleted through DatabaseHandler;
                    // others are just removed from the list.
                    if (x.ID_CZahl > 0)
                    {
                        DatabaseHandler.DeleteAbschlag(x);
                    }
                    Globals.auftragSettings.abschlagszahlungen.RemoveAt(indexSelektiert);
                    listView.SetData(Globals.AuftragSettings.Abschlagszahlungen.ToJtokenList(Globals.auftragSettings.abschlagszahlungen), true);
                    Globals.auftragSettings.WriteDownSettings(Globals.projektSettings.Projekt);
                    LadeAbschlagszahlungen();

                    // The selection is cleared because after the reload the stored index no longer
                    // names the same entry.
                    indexSelektiert = -1;
                    DeleteRow.SetEnabled = false;
                }
                catch (Exception) { }
            }
        }
    }
}
