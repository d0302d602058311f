/*
 * Dialog for adding a storage class. The constructor proposes the next number after the highest
 * stored one. The button checks name and number, inserts them and closes on success.
 */
using Newtonsoft.Json.Linq;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaktionslogik für LagerklasseHinzufügen.xaml
    /// </summary>
    public partial class LagerklasseHinzufügen : Window
    {
        public LagerklasseHinzufügen()
        {
            InitializeComponent();


            // The highest number arrives as text and must parse as an integer. One is added, and
            // values below ten get a leading zero, so "07" gives "08" and "09" gives "10".
            var first = DatabaseHandler.GetMaxNumberLagerKlasse();

            int nr = Int32.Parse(first);
            nr++;
            if (nr < 10)
            {
                first = "0" + nr.ToString();
            }
            else
            {
                first = nr.ToString();
            }


            KlassenNummer.Text = first;

        }

        private void CustomButton_MouseUp(object sender, MouseButtonEventArgs e)
        {


            string name = KlassenName.Text;
            string Nr = KlassenNummer.Text;

            // The number field can be edited, so both fields are checked again here. The window
            // stays open after any failed check.
            if (name.Length < 3)
            {
                MessageBox.Show("Der Name muss mindestens 3 Zeichen enthalten!");

                return;
            }

            if (Nr.Length < 2)
            {
                MessageBox.Show("Die Nummer muss Zeichen lang sein. Bei Nummer unter 9 wird eine 0 vorgesetzt.");

                return;
            }

            bool speicher = DatabaseHandler.InsertNewLagerKlasse(Nr, name);


            // The window closes only when the insert reports success.
            if (speicher == true)
            {
                this.Close();
            }
            else
            {
                MessageBox.Show("Es wurde ein Fehler beim speichern festgestellt, bitte prüfen Sie das Log!");
            }




        }
    }
}
