using System.Text;
using System.Windows;

namespace KostenberechnungWPF
{
    /// <summary>
    /// Interaktionslogik für App.xaml: startet MainWindow (StartupUri).
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // ExcelDataReader liest .xls/.xlsx mit Codepages, die .NET erst nach dieser Anmeldung kennt.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            base.OnStartup(e);
        }
    }
}
