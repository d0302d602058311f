using System.Windows.Controls;

namespace KostenberechnungWPF.Dashboards
{
    /// <summary>
    /// Interaktionslogik für Drohne.xaml: the side menu's "Drohne" entry,
    /// an empty dashboard so far.
    /// </summary>
    public partial class Drohne : UserControl
    {
        public static Drohne drohne = new Drohne();

        /// <summary>
        /// True while background work of this dashboard runs; the main window asks before it
        /// closes then. Nothing here starts such work yet.
        /// </summary>
        public bool workInProgress = false;

        public Drohne()
        {
            InitializeComponent();
        }
    }
}
