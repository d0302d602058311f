using System.Windows.Controls;

namespace KostenberechnungWPF.Dashboards
{
    /// <summary>
    /// Interaktionslogik für Mitarbeiter.xaml: the side menu's "Mitarbeiter" entry,
    /// an empty dashboard so far.
    /// </summary>
    public partial class Mitarbeiter : UserControl
    {
        public static Mitarbeiter mitarbeiter = new Mitarbeiter();

        public Mitarbeiter()
        {
            InitializeComponent();
        }
    }
}
