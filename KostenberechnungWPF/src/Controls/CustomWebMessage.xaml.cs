/*
 * Code-behind for a message entry whose look follows two flags, hover and selection. Each property
 * setter stores its flag and then at once recolors the Bordered background and the ersteller and
 * msgBetr text colors. The brushes come from application resources or are WhiteSmoke. Selection
 * gives a slate blue fill with WhiteSmoke text, hovering overrides it with light blue, and leaving
 * hover falls back to the selection look.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaction logic for CustomWebMessage.xaml
    /// </summary>
    public partial class CustomWebMessage : UserControl
    {
        #region Vars

        private bool _hovered;
        /// <summary>
        /// Read by the Hovered setter when hover ends, to choose between the selected and the plain
        /// look.
        /// </summary>
        private bool _selected;
        public string Inhalte { get; set; }

        #endregion Vars

        #region Properties

        /// <summary>
        /// Returns _hovered
        /// If set, the background and
        /// text colors are updated
        /// </summary>
        public bool Hovered
        {
            set
            {
                _hovered = value;
                if (_hovered)
                {
                    // A resource lookup that is missing or is not a SolidColorBrush yields null
                    // through the as cast.
                    Bordered.Background = Application.Current.Resources["StaticCYRIBEXLightBlue"] as SolidColorBrush;
                    ersteller.TextColor = Application.Current.Resources["StaticTextColor"] as SolidColorBrush;
                    msgBetr.TextColor = Application.Current.Resources["StaticTextColor"] as SolidColorBrush;
                }
                else
                {
                    // Leaving hover restores the selected colors; otherwise only the background
                    // returns to WhiteSmoke and the text keeps its current brush.
                    if (_selected)
                    {
                        Bordered.Background = Application.Current.Resources["StaticCYRIBEXSlateBlue"] as SolidColorBrush;
                        ersteller.TextColor = new SolidColorBrush(System.Windows.Media.Colors.WhiteSmoke);
                        msgBetr.TextColor = new SolidColorBrush(System.Windows.Media.Colors.WhiteSmoke);
                    }
                    else
                        Bordered.Background = new SolidColorBrush(System.Windows.Media.Colors.WhiteSmoke);
                }
            }
            get
            {
                return _hovered;
            }
        }

        public bool Selected
        {
            set
            {
                _selected = value;
                // Setting Selected recolors immediately without checking _hovered, so it replaces
                // a hover highlight until the next Hovered change.
                if (_selected)
                {
                    Bordered.Background = Application.Current.Resources["StaticCYRIBEXSlateBlue"] as SolidColorBrush;
                    ersteller.TextColor = new SolidColorBrush(System.Windows.Media.Colors.WhiteSmoke);
                    msgBetr.TextColor = new SolidColorBrush(System.Windows.Media.Colors.WhiteSmoke);
                }
                else
                {
                    Bordered.Background = new SolidColorBrush(System.Windows.Media.Colors.WhiteSmoke);
                    ersteller.TextColor = Application.Current.Resources["StaticTextColor"] as SolidColorBrush;
                    msgBetr.TextColor = Application.Current.Resources["StaticTextColor"] as SolidColorBrush;
                }
            }
            get
            {
                return _selected;
            }
        }

        #endregion Properties

        #region Constructors

        public CustomWebMessage()
        {
            InitializeComponent();
        }

        #endregion Constructors
    }
}
