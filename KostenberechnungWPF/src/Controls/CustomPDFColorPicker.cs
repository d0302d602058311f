using System.Windows.Media;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// The colour picker of the PDF designer: a CustomColorPicker that reports each new colour.
    /// </summary>
    public class CustomPDFColorPicker : CustomColorPicker
    {
        public delegate void ColorTextChangedHandler(object sender, Color currentColor);
        public event ColorTextChangedHandler OnColorTextChanged;

        protected override void ColorChanged(Color color)
        {
            OnColorTextChanged?.Invoke(this, color);
        }
    }
}
