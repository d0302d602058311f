using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaktionslogik für GaebFirmaHinzufügen.xaml: legt für eine Firma des Projekts eine
    /// GAEB-Adresse an (DatabaseHandler.InsertNewGaebAdress). aborted bleibt true, wenn das
    /// Fenster ohne Anlegen geschlossen wird; GaebAdress ist die neue ID (0 bei einem Fehler).
    /// </summary>
    public partial class GaebFirmaHinzufügen : Window
    {
        public bool aborted = true;
        public int GaebAdress = 0;
        private string aufgw;

        /// <summary>
        /// aufgwID limits the selectable firms and is stored with the new address.
        /// </summary>
        public GaebFirmaHinzufügen(string aufgwID)
        {
            InitializeComponent();
            aufgw = aufgwID;
            // Firms are loaded only for the given project.
            cbxFirma.SetItemsWithBinding(DatabaseHandler.GetFirmaFromFika(aufgw, true), "Name", false);
            cbxFirma.SelectionChanged += CbxFirma_SelectionChanged;
            cbxAdresse.SelectionChanged += CbxAdresse_SelectionChanged;
        }

        /// <summary>
        /// Choosing a firm overwrites Name1 and reloads its addresses. Street, postcode, city and
        /// country keep their old text until an address is picked.
        /// </summary>
        private void CbxFirma_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            JObject firma = cbxFirma.SelectedItem as JObject;
            if (firma == null)
                return;
            txName1.Text = firma["Name"].ToString();
            // int.Parse throws if ID_Firma is not a plain integer.
            cbxAdresse.SetItemsWithBinding(DatabaseHandler.GetAdressesFromFirma(int.Parse(firma["ID_Firma"].ToString())), "Zweigstellenname", false);
        }

        /// <summary>
        /// Returns early when no address is selected, for example after the list has been replaced.
        /// </summary>
        private void CbxAdresse_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            JObject adresse = cbxAdresse.SelectedItem as JObject;
            if (adresse == null)
                return;
            txStreet.Text = adresse["Strasse"].ToString();
            txPCode.Text = adresse["PLZ"].ToString();
            txCity.Text = adresse["Ort"].ToString();
            txCountry.Text = adresse["Land"].ToString();
        }

        private void Anlegen_MouseDown(object sender, MouseButtonEventArgs e)
        {
            JObject firma = cbxFirma.SelectedItem as JObject;
            if (firma == null)
            {
                MessageBox.Show("Bitte eine Firma wählen.", "GAEB-Adresse");
                return;
            }
            // Every text field is sent as typed, including empty ones. CntryName repeats the
            // country text, and DvNo and CntryType are always empty.
            JObject adresse = new JObject
            {
                { "AufGw_ID", aufgw },
                { "Firma_ID", firma["ID_Firma"].ToString() },
                { "Name1", txName1.Text },
                { "Street", txStreet.Text },
                { "PCode", txPCode.Text },
                { "City", txCity.Text },
                { "Country", txCountry.Text },
                { "Bank", txBank.Text },
                { "VATID", txVATID.Text },
                { "DvNo", "" },
                { "CntryName", txCountry.Text },
                { "CntryType", "" }
            };
            // aborted turns false whatever ID comes back, so a failed insert reads as aborted
            // false with GaebAdress 0.
            GaebAdress = DatabaseHandler.InsertNewGaebAdress(adresse);
            aborted = false;
            Close();
        }

        private void Abbrechen_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }
    }
}
