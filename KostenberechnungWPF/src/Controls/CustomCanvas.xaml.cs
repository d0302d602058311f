/*
 * Provides a container with an optional header label. Setting CanvasHeader shows the text in
 * HeaderContent and collapses the whole Header when the text is empty. IsCenter switches the
 * header text between centered and left-aligned. The constructor runs the setter with an empty
 * header, so a new instance starts with the header collapsed.
 */
using System.Windows;
using System.Windows.Controls;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaction logic for CustomCanvas.xaml
    /// </summary>
    public partial class CustomCanvas : UserControl
    {
        private bool _isCenter;
        private string _header = "";

        public string CanvasHeader
        {
            get { return _header; }
            set
            {
                _header = value;
                HeaderContent.Content = _header;

                // An empty header hides the header area completely instead of leaving a blank
                // strip.
                if (_header.Length == 0)
                {
                    Header.Visibility = Visibility.Collapsed;
                }
                else
                {
                    Header.Visibility = Visibility.Visible;
                }
            }
        }

        public bool IsCenter
        {
            get { return _isCenter; }
            set
            {
                // Only the text alignment inside the header changes, not the header's visibility.
                if (value)
                {
                    HeaderContent.HorizontalAlignment = HorizontalAlignment.Center;
                }
                else
                {
                    HeaderContent.HorizontalAlignment = HorizontalAlignment.Left;
                }

                _isCenter = value;
            }
        }

        public CustomCanvas()
        {
            this.InitializeComponent();

            // The field starts as "", so this check is always true here, and the setter runs to
            // collapse the header.
            if (_header.Length == 0)
                this.CanvasHeader = "";
        }
    }
}
