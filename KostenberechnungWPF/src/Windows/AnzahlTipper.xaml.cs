/*
 * Small dialog that shows the given prompt and, when its button is released, stores the number
 * entered in the anzahl control in Anzahl and closes.
 */
using System.Windows;
using System.Windows.Input;

namespace KostenberechnungWPF.Windows {
    /// <summary>
    /// Interaction logic for AnzahlTipper.xaml
    /// </summary>
    public partial class AnzahlTipper : Window {
        
        /// <summary>
        /// Stays 0 if the dialog is closed without using the button.
        /// </summary>
        public int Anzahl;
        public AnzahlTipper(string headerInfo) {
            InitializeComponent();
            Header.Text = headerInfo;
            Title="Anzahl";
        }

        private void CustomButton_MouseUp(object sender, MouseButtonEventArgs e) {
            Anzahl=anzahl.GetInt;
            Close();
        }
    }
}
