/*
 * Lets the user link one record, whose ID is passed in through SetProje, to a project chosen from
 * a combo box. The constructor fills that combo box with every project returned by
 * DatabaseHandler.GetDBProjects, showing its Bezeichnung and keeping ID_Proje as IntID. After the
 * user confirms with Yes, the button writes the chosen IntID against the stored record ID.
 */
using System.Collections.Generic;
using System.Windows;
using KostenberechnungWPF.Controls;

namespace KostenberechnungWPF.Windows
{
    public partial class ProjektZuordnenFenster : Window
    {
        /// <summary>
        /// Record ID to assign. It stays 0 until SetProje is called, and the button ignores any
        /// value not above 0.
        /// </summary>
        int cProj = 0;

        public ProjektZuordnenFenster()
        {
            InitializeComponent();

            List<CustomCombobox.ComboBoxItemClass> projektList = new List<CustomCombobox.ComboBoxItemClass>();

            foreach (dynamic proje in DatabaseHandler.GetDBProjects())
            {
                CustomCombobox.ComboBoxItemClass item = new CustomCombobox.ComboBoxItemClass("", "", -1);
                item.Name = proje["Bezeichnung"];
                item.IntID = proje["ID_Proje"];

                projektList.Add(item);
            }
            cbxProjekte.SetItemsWithBinding(projektList, "Name");

            cbxProjekte.SelectionChanged += CbxProjekte_SelectionChanged;
        }

        public void SetProje(string Projekt, int ID_Cproj)
        {
            proj.Text = Projekt;
            cProj = ID_Cproj;
        }

        private void CbxProjekte_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            int index = cbxProjekte.SelectedIndex;
        }

        private void CustomButton_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Both guards return without a message: when no project is selected, or when SetProje
            // has not supplied a positive ID.
            if (cbxProjekte.SelectedIndex < 0) { return; }
            if (cProj <= 0) { return; }

            CustomCombobox.ComboBoxItemClass selectedProje = cbxProjekte.SelectedItem as CustomCombobox.ComboBoxItemClass;


            if (MessageBox.Show("Sind Sie sich sicher dass dieses Projekt richtig zugeordnet ist?", "Projekt Zuordnung", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                DatabaseHandler.SetCProjektInDB(cProj, selectedProje.IntID);
            }
        }
    }
}
