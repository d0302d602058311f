/*
 * A form that creates or edits a project's settings (name, client, building, price index, regional
 * factor and payment terms). A fresh window fills a new ProjektSettings object; ChangeProjekt
 * instead loads an existing one into the fields. BtnSpeichern copies the fields back, stores them
 * under the project name and refreshes Globals' project list before closing.
 */
using KostenberechnungWPF.Windows;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaktionslogik für ProjektErstellen.xaml
    /// </summary>
    public partial class ProjektErstellen : Window
    {

        class CbxClass
        {
            public string Name { get; set; }
            public ZahlungsZielTyp Typ { get; set; }
        }

        /// <summary>
        /// The list order fixes the stored value, because BtnSpeichern saves ZahlungTyp as
        /// SelectedIndex: 0 means Arbeitstage and 1 means Kalendertage. Reordering these entries
        /// changes the meaning of saved projects.
        /// </summary>
        List<CbxClass> cbxItems = new List<CbxClass>() { new CbxClass() { Name = "Arbeitstage", Typ = ZahlungsZielTyp.ArbeitsTage }, new CbxClass() { Name = "Kalendertage", Typ = ZahlungsZielTyp.KalenderTage } };
        public ProjektErstellen()
        {
            InitializeComponent();
            zZahlungsTyp.ItemsSource = cbxItems;
        }

        private void BtnSpeichern(object sender, MouseButtonEventArgs e)
        {
            // Names shorter than three characters are rejected, for example "AB" fails while "ABC"
            // passes.
            if (zProj.Text.Length < 3)
            {
                MessageBox.Show("Der Name des Projektes ist unabdingbar!", "Erstellen eines Projektes");
                return;
            }
            setts.Projekt = zProj.Text;
            setts.ProjektKz = zProjkz.Text;
            setts.ProjektNr = zProjNr.Text;
            setts.ProjektNr_NSIG = zProjNrNSIG.Text;
            setts.Bauherr_Name = zBauName.Text;
            setts.Bauherr_Straße = zBauStra.Text;
            setts.Bauherr_Nummer = zBauStraNr.Text;
            setts.Bauherr_Ort = zBauOrt.Text;
            setts.Bauherr_PLZ = zBauPlz.Text;
            setts.Bauherr_Ansprechpartner = zBauAnspr.Text;
            setts.Bauherr_Position = zBauAnsprPos.Text;
            setts.Gebäude_Art = zGebArt.Text;
            setts.Gebäude_Standart = zGebStand.Text;

            setts.BPISave = zÜberCheck.IsChecked;
            setts.BPI_Aktuell = zBIPa.GetDecimal;
            setts.BPI_Quartal = zBPIq.GetDecimal;
            setts.RegionalFaktor = zReg.GetDecimal;
            setts.ZahlungSkonto = zSkonto.IsChecked;
            setts.ZahlungSkontoZiel = zSkontoZiel.GetInt;
            setts.ZahlungsZiel = zZahlungsziel.GetInt;
            setts.ZahlungTyp = zZahlungsTyp.SelectedIndex;

            // The project is stored under the text of zProj, and the project list is re-read
            // afterwards so it includes the new or changed entry.
            setts.WriteDownSettings(zProj.Text);
            Globals.ReadAllProjekte();

            this.Close();
        }

        /// <summary>
        /// Replaced by ChangeProjekt when an existing project is edited, so BtnSpeichern then
        /// writes into the object that was passed in.
        /// </summary>
        Globals.ProjektSettings setts = new Globals.ProjektSettings();
        public void ChangeProjekt(Globals.ProjektSettings proj)
        {
            setts = proj;
            // The name is locked in edit mode, because it is the key passed to WriteDownSettings.
            zProj.IsOnlyReadable = true;
            zProj.Text = proj.Projekt;
            zProjkz.Text = proj.ProjektKz;
            zProjNrNSIG.Text = proj.ProjektNr_NSIG;
            zProjNr.Text = proj.ProjektNr;
            zBauName.Text = proj.Bauherr_Name;
            zBauStra.Text = proj.Bauherr_Straße;
            zBauStraNr.Text = proj.Bauherr_Nummer;
            zBauPlz.Text = proj.Bauherr_PLZ;
            zBauOrt.Text = proj.Bauherr_Ort;
            zBauAnspr.Text = proj.Bauherr_Ansprechpartner;
            zBauAnsprPos.Text = proj.Bauherr_Position;
            zGebArt.Text = proj.Gebäude_Art;
            zGebStand.Text = proj.Gebäude_Standart;
            zZahlungsziel.Text = proj.ZahlungsZiel.ToString();
            zSkonto.IsChecked = proj.ZahlungSkonto;
            zSkontoZiel.Text = proj.ZahlungSkontoZiel.ToString();
            zZahlungsTyp.SelectedIndex = proj.ZahlungTyp;
            zBPIq.Text = proj.BPI_Quartal.ToString();
            zBIPa.Text = proj.BPI_Aktuell.ToString();
            zReg.Text = proj.RegionalFaktor.ToString();
            zÜberCheck.IsChecked = proj.BPISave;

        }

        /// <summary>
        /// Closes without saving; field changes are discarded.
        /// </summary>
        private void CustomButton_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }
    }
}
