using KostenberechnungWPF.Sites;
using System.Windows;
using System.Windows.Input;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaktionslogik für ExportWahl.xaml: gibt das Angebot oder die Rechnung des
    /// HOAI-Rechners über die Excel-Vorlage aus (HOAIRechnerSeite.ExcelVorlageAngebot/-Rechnung).
    /// </summary>
    public partial class ExportWahl : Window
    {
        /// <summary>
        /// Defaults to Rechnung. The constructor applies it, so the label is correct even if
        /// SetExortKind is never called.
        /// </summary>
        private ExportKind kind = ExportKind.Rechnung;

        public ExportWahl()
        {
            InitializeComponent();
            SetExortKind(kind);
        }

        public void SetExortKind(ExportKind exportKind)
        {
            kind = exportKind;
            ExportText.Text = kind == ExportKind.Angebot ? "Angebot ausgeben" : "Rechnung ausgeben";
        }

        private void Excel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only Angebot takes the offer path. Every other kind produces the invoice.
            if (kind == ExportKind.Angebot)
                HOAIRechnerSeite.hOAIRechnerSeite.ExcelVorlageAngebot();
            else
                HOAIRechnerSeite.hOAIRechnerSeite.ExcelVorlageRechnung();
            Close();
        }

        private void Abbrechen_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }
    }
}
