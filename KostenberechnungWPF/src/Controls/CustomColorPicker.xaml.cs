using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomColorPicker.xaml: the colour as "#AARRGGBB" in FarbeHex, typed
    /// or picked with the colour dialog behind the swatch.
    /// </summary>
    public partial class CustomColorPicker : UserControl
    {
        public CustomColorPicker()
        {
            InitializeComponent();
            FarbeHex_TextChanged(null, null);
        }

        /// <summary>
        /// Called with each text that reads as a colour.
        /// </summary>
        protected virtual void ColorChanged(Color color)
        {
        }

        private void FarbeHex_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (preview == null)
                return;
            try
            {
                Color color = (Color)ColorConverter.ConvertFromString(FarbeHex.Text);
                preview.Background = new SolidColorBrush(color);
                ColorChanged(color);
            }
            catch (System.FormatException)
            {
            }
        }

        private void Preview_MouseDown(object sender, MouseButtonEventArgs e)
        {
            using (System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog())
            {
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
                System.Drawing.Color c = dialog.Color;
                FarbeHex.Text = Color.FromArgb(c.A, c.R, c.G, c.B).ToString();
            }
        }
    }
}
