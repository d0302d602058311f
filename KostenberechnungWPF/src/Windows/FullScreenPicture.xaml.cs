using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaktionslogik für FullScreenPicture.xaml: zeigt ein Bild bildschirmfüllend, ein Klick
    /// schließt.
    /// </summary>
    public partial class FullScreenPicture : Window
    {
        public FullScreenPicture()
        {
            InitializeComponent();
        }

        public void SetPicture(ImageSource source)
        {
            picture.Source = source;
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }
    }
}
