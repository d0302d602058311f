using System.Windows.Controls;

namespace KostenberechnungWPF.Dashboards
{
    /// <summary>
    /// Interaktionslogik für FileDownloader.xaml: the side menu's "Dateisuche" entry,
    /// an empty dashboard so far.
    /// </summary>
    public partial class FileDownloader : UserControl
    {
        public static FileDownloader fileDownloader = new FileDownloader();

        public FileDownloader()
        {
            InitializeComponent();
        }
    }
}
