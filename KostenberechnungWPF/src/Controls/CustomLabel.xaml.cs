using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomLabel.xaml
    /// </summary>
    public partial class CustomLabel : UserControl
    {
        public string Text { get => TextObject.Text; set => TextObject.Text = value; }
        /// <summary>
        /// Reads true only for exactly Bold; SemiBold and other weights read false.
        /// </summary>
        public bool IsBold { get => TextObject.FontWeight == FontWeights.Bold; set => TextObject.FontWeight = value ? FontWeights.Bold : FontWeights.Normal; }
        /// <summary>
        /// Returns null when Foreground is not a SolidColorBrush.
        /// </summary>
        public SolidColorBrush TextColor { get => TextObject.Foreground as SolidColorBrush; set => TextObject.Foreground = value; }

        public CustomLabel()
        {
            InitializeComponent();
        }
    }
}
