using System.Windows.Controls;
using System.Windows.Media;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomComboboxItem.xaml: a colour entry of a CustomCombobox (swatch
    /// and Name, so Name must be a colour name such as "AliceBlue").
    /// </summary>
    public partial class CustomComboboxItem : UserControl
    {
        public int Proj_ID { get; set; }
        public string ColorName { get; set; } = "";

        public Color Color
        {
            get => colorBrush.Color;
            set => colorBrush.Color = value;
        }

        public CustomComboboxItem()
        {
            InitializeComponent();
        }
    }
}
