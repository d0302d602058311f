using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomControl_CalendarDay.xaml: one day cell of the date picker and
    /// the payment calendar; the dots mark days with an inspection or a ticket.
    /// </summary>
    public partial class CustomControl_CalendarDay : UserControl
    {
        public CustomControl_CalendarDay()
        {
            InitializeComponent();
        }

        public void HideBorder(bool hide)
        {
            bord.BorderThickness = new Thickness(hide ? 0 : 1);
        }

        /// <summary>
        /// With auto the cell takes the width of its grid column instead of the fixed day width.
        /// </summary>
        public void BorderWidthAuto(bool auto)
        {
            bord.Width = auto ? double.NaN : 30;
        }

        public void SetupClickable()
        {
            Cursor = Cursors.Hand;
            dayText.TextDecorations = TextDecorations.Underline;
        }
    }
}
