/*
 * Shows one project entry with its name and short designation, and keeps its database id for the
 * host. Hovered and Selected restyle the background and text colors using application resources.
 * Hovering shows light blue, selection shows slate blue with white-smoke text, and leaving hover
 * falls back to the selection look or to a white-smoke background.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static iText.IO.Image.Jpeg2000ImageData;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomProjectItem.xaml
    /// </summary>
 
    public partial class CustomProjectItem : UserControl
    {
        /// <summary>
        /// These start as empty strings, so the getters return "" until a value is set.
        /// </summary>
        private string _prjName = "";
        private string _prjBez = "";
        private int _prjDBId;
        private bool _hovered;
        private bool _selected;

        public CustomProjectItem()
        {
            InitializeComponent();
        }
        public string ProjektName
        {
            get => _prjName;
            set
            {
                _prjName = value;
                prjName.Text = value;
            }
        }

        /// <summary>
        /// Id of the project in the database; it is only stored here and never displayed.
        /// </summary>
        public int PrjDBId { get => _prjDBId; set => _prjDBId = value; }

        public string ProjektBez
        {
            get => _prjBez;
            set
            {
                _prjBez = value;
                prjKurz.Text = value;
            }
        }

        /// <summary>
        /// Leaving hover restores the selected look, or for an unselected item only the background;
        /// its text already has the standard color from the hover branch.
        /// </summary>
        public bool Hovered
        {
            get => _hovered;
            set
            {
                _hovered = value;
                if (_hovered)
                {
                    Bordered.Background = Application.Current.Resources["StaticCYRIBEXLightBlue"] as SolidColorBrush;
                    prjKurz.TextColor = System.Windows.Application.Current.Resources[$"StaticTextColor"] as SolidColorBrush;
                    prjName.TextColor = System.Windows.Application.Current.Resources[$"StaticTextColor"] as SolidColorBrush;
                }
                else
                {

                    if (_selected)
                    {
                        Bordered.Background = Application.Current.Resources["StaticCYRIBEXSlateBlue"] as SolidColorBrush;
                        prjKurz.TextColor = new SolidColorBrush(Colors.WhiteSmoke);
                        prjName.TextColor = new SolidColorBrush(Colors.WhiteSmoke);
                    }
                    else
                    {
                        Bordered.Background = new SolidColorBrush(Colors.WhiteSmoke);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the look directly, whatever Hovered is, so selecting a hovered item shows slate
        /// blue until Hovered is set again.
        /// </summary>
        public bool Selected
        {
            get => _selected;
            set
            {
                _selected = value;
                if (_selected)
                {
                    Bordered.Background = Application.Current.Resources["StaticCYRIBEXSlateBlue"] as SolidColorBrush;
                    prjKurz.TextColor = new SolidColorBrush(Colors.WhiteSmoke);
                    prjName.TextColor = new SolidColorBrush(Colors.WhiteSmoke);
                }
                else
                {
                    Bordered.Background = new SolidColorBrush(Colors.WhiteSmoke);
                    prjKurz.TextColor = Application.Current.Resources[$"StaticTextColor"] as SolidColorBrush;
                    prjName.TextColor = Application.Current.Resources[$"StaticTextColor"] as SolidColorBrush;

                }
            }
        }
    }
}
