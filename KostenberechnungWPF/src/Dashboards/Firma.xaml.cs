using System.Windows.Controls;

namespace KostenberechnungWPF.Dashboards
{
    /// <summary>
    /// Interaktionslogik für Firma.xaml: the side menu's "Firma" entry,
    /// an empty dashboard so far.
    /// </summary>
    public partial class Firma : UserControl
    {
        public static Firma firma = new Firma();

        public Firma()
        {
            InitializeComponent();
        }
    }
}
