/*
 * Code-behind for the CustomZahlungsobjekt XAML layout; it only loads the markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaction logic for CustomZahlungsobjekt.xaml
    /// </summary>
    public partial class CustomZahlungsobjekt : UserControl
    {
        public CustomZahlungsobjekt()
        {
            InitializeComponent();
        }
    }
}
