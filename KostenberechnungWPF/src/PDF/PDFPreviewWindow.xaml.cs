/*
 * Hosts the PDF preview control in a window: SetPDF navigates its embedded web viewer to a given
 * address, and closing the window navigates it to a blank page.
 */
using System;
using System.Windows;

namespace KostenberechnungWPF.PDF {
    /// <summary>
    /// Interaction logic for PDFPreviewWindow.xaml
    /// </summary>
    public partial class PDFPreviewWindow : Window {
        public PDFPreviewWindow() {
            InitializeComponent();
        }

    public void SetPDF(string url) {
      pdfPrev.pdfWebViewer.Navigate(url);
    }

    private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      pdfPrev.pdfWebViewer.Navigate(new Uri("about:blank"));
    }
  }
}
