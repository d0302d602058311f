using System.Windows.Controls;

namespace KostenberechnungWPF.Dashboards
{
    /// <summary>
    /// Interaktionslogik für Dashboard.xaml: the side menu's "Dashboard" entry (also shown for
    /// "Urlaubstage", "Auswertungen" and "Geschäftskosten"), an empty dashboard so far.
    /// </summary>
    public partial class Dashboard : UserControl
    {
        public static Dashboard dashboard = new Dashboard();

        public Dashboard()
        {
            InitializeComponent();
        }
    }
}
