using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaktionslogik für FirmaHinzufügen.xaml: legt eine Firma mit Kategorien und Gewerken
    /// im gewählten Projekt an oder ändert sie (FirmaEditieren). NewFirma ist nach dem Speichern
    /// die ID der Firma, sonst -1.
    /// </summary>
    public partial class FirmaHinzufügen : Window
    {
        public int NewFirma = -1;
        private int editFirma = -1;

        private List<Globals.ColumnData> KatColumns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Kategorie", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new Globals.ColumnData("Aktiv", "Aktiv", DataGridContentStyle.DataContent_DataGrid_NoTextWrap, 80, true, true),
        };
        private List<Globals.ColumnData> BgwColumns = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("Gewerk", "Bezeichnung", DataGridContentStyle.DataContent_DataGrid_Left, 0, true, false),
            new Globals.ColumnData("Nr", "BGwrk_ID", DataGridContentStyle.DataContent_DataGrid_Left, 80, true, false),
            new Globals.ColumnData("Aktiv", "Aktiv", DataGridContentStyle.DataContent_DataGrid_NoTextWrap, 80, true, true),
        };

        public FirmaHinzufügen()
        {
            InitializeComponent();
            fiKateg.SetupData(DatabaseHandler.HoleFirmaKategs(), KatColumns, false);
            fiBgwerk.SetupData(DatabaseHandler.HoleFirmaBgwerke(), BgwColumns, false);
        }

        /// <summary>
        /// Öffnet die Firma firmaID zum Ändern, mit ihren Kategorien und Gewerken aus der
        /// Firmenseite.
        /// </summary>
        public void FirmaEditieren(int firmaID, string name, string kuerzel, List<JObject> kategs, List<JObject> bgwerke)
        {
            editFirma = firmaID;
            fiName.Text = name;
            fiKz.Text = kuerzel;
            fiKateg.SetData(kategs, true);
            fiBgwerk.SetData(bgwerke, true);
            btnSave.Text = "Firma speichern";
            Title = "Firma bearbeiten";
        }

        private void BtnSave_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A name shorter than two characters only marks the field invalid. Nothing is saved
            // and the window stays open.
            if (fiName.Text.Length < 2)
            {
                fiName.IsCorrect = false;
                return;
            }
            string aufgw = Globals.auftragSettings.AufGw_ID.ToString();
            // editFirma is positive only after FirmaEditieren has been called. Otherwise a new
            // firm is inserted.
            if (editFirma > 0)
            {
                // If the update fails, NewFirma stays -1 and the error message below is shown.
                if (DatabaseHandler.UpdateFirma(editFirma, fiName.Text, fiKz.Text, aufgw, fiKateg.itemsSource, fiBgwerk.itemsSource))
                    NewFirma = editFirma;
            }
            else
            {
                NewFirma = DatabaseHandler.InsertNewFirma(fiName.Text, fiKz.Text, aufgw, fiKateg.itemsSource, fiBgwerk.itemsSource);
                // Only a newly inserted firm is linked to the current project. An edited firm
                // keeps its existing links.
                if (NewFirma > 0)
                    DatabaseHandler.SetFirmaZuAuftrag(NewFirma.ToString(), aufgw, true);
            }
            // The window closes only when a positive ID was obtained from the update or the
            // insert.
            if (NewFirma > 0)
                Close();
            else
                MessageBox.Show("Die Firma konnte nicht gespeichert werden, bitte prüfen Sie die Logs!", "Firma");
        }
    }
}
