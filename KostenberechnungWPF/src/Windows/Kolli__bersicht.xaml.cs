/*
 * Lists all kollis in tblKolli and lets the user pick one. The chosen row's ID_Kolli is stored in
 * SelectedKolliID and the window closes, so a caller reads that property after closing. If the
 * window closes without a pick, the property stays null.
 */
using Newtonsoft.Json.Linq;

using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaktionslogik für Kolli_Übersicht.xaml
    /// </summary>
    public partial class Kolli_Übersicht : Window
    {
        public string SelectedKolliID { get;set; }

        List<Globals.ColumnData> listeColKolli = new List<Globals.ColumnData>()
        {
            new Globals.ColumnData("KolliNr", "KolliNr", DataGridContentStyle.DataContent_DataGrid_Left, 500, true,false),
            new Globals.ColumnData("Barcode", "Barcode", DataGridContentStyle.DataContent_DataGrid_Left, 120, true, false)



        };


        public Kolli_Übersicht()
        {
            InitializeComponent();

            tblKolli.SetupData(null, listeColKolli, false);



            SetupKollis();
        }

        private void SetupKollis() 
        {

            var kollis = DatabaseHandler.GetKollis();
            tblKolli.SetData(kollis, true);
        }

 

        private void CustomButton_MouseUp(object sender, MouseButtonEventArgs e)
        {

            // With no selected row the click does nothing and the window stays open.
            var kolli = tblKolli.GetSelectedRow;


            if (kolli == null)
            {
                return;
            }

            SelectedKolliID = kolli["ID_Kolli"].ToString();

            this.Close();

        }
    }
}
