using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System.Windows;
using System.Windows.Input;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaktionslogik für ExportBericht.xaml: Vorlage, Texte und Zieldatei eines PDF-Berichts.
    /// BerichtAusgabe bleibt false, wenn das Fenster ohne Ausgeben geschlossen wird.
    /// </summary>
    public partial class ExportBericht : Window
    {
        /// <summary>
        /// Set to true only after a template was chosen and the save dialog was confirmed. Every
        /// other way of closing the window leaves it false.
        /// </summary>
        public bool BerichtAusgabe = false;
        public string VorlageID = "";
        public string FileName = "";
        public string BerichtName = "";
        public string BerichtBezeichnung = "";
        public string BerichtZusammenfassung = "";
        public bool OrderHausEtRau = false;

        public ExportBericht()
        {
            InitializeComponent();
            cbxVorlage.SetItemsWithBinding(DatabaseHandler.GetPDFCreatorVorlagen(Globals.auftragSettings.AufGw_ID.ToString()), "Name", false);
        }

        /// <summary>
        /// A missing template or a cancelled save dialog leaves the window open and all result
        /// fields at their initial values.
        /// </summary>
        private void Ausgeben_MouseDown(object sender, MouseButtonEventArgs e)
        {
            JObject vorlage = cbxVorlage.SelectedItem as JObject;
            if (vorlage == null)
            {
                MessageBox.Show("Bitte eine Vorlage wählen.", "Bericht");
                return;
            }
            SaveFileDialog dialog = new SaveFileDialog() { Filter = "PDF (*.pdf)|*.pdf", DefaultExt = ".pdf", FileName = txName.Text };
            if (dialog.ShowDialog() != true)
                return;

            // The fields are copied only once the target file is known, so callers read either a
            // complete result or the defaults.
            VorlageID = vorlage["ID_Vorla"].ToString();
            FileName = dialog.FileName;
            BerichtName = txName.Text;
            BerichtBezeichnung = txBezeichnung.Text;
            BerichtZusammenfassung = txZusammenfassung.Text;
            OrderHausEtRau = chxOrder.IsChecked;
            BerichtAusgabe = true;
            Close();
        }

        private void Abbrechen_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }
    }
}
