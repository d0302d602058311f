using System.Windows.Controls;

namespace KostenberechnungWPF.PDF {
  /// <summary>
  /// Interaction logic for PDFPreview.xaml
  /// </summary>
  public partial class PDFPreview : UserControl {
    /// <summary>
    /// Hosts the WebBrowser that PDFPreviewWindow drives through pdfWebViewer.
    /// </summary>
    public PDFPreview() {
      InitializeComponent();
    }
  }
}
