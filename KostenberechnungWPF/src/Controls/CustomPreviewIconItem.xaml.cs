/*
 * Shows a clickable tile that, when pressed, opens the file in filePath with the shell's default
 * program, and highlights itself by switching the backgrounds of bord and back between two
 * application-wide brushes as the mouse enters and leaves.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaction logic for CustomPreviewIconItem.xaml
    /// </summary>
    public partial class CustomPreviewIconItem : UserControl
    {
        /// <summary>
        /// The owner sets this before the tile is clicked; the click handler passes it on
        /// unchanged.
        /// </summary>
        public string filePath = "";
        public CustomPreviewIconItem()
        {
            InitializeComponent();
            this.MouseEnter += CustomPreviewIconItem_MouseEnter;
            this.MouseLeave += CustomPreviewIconItem_MouseLeave;
            this.PreviewMouseDown += CustomPreviewIconItem_PreviewMouseDown;
        }

        private void CustomPreviewIconItem_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // UseShellExecute lets the shell open the path through its file association. Any mouse
            // button triggers it.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(filePath) { UseShellExecute = true });
        }

        private void CustomPreviewIconItem_MouseLeave(object sender, MouseEventArgs e)
        {
            // The `as` cast gives null, and so no background, if the resource is not a
            // SolidColorBrush.
            bord.Background = Application.Current.Resources["StaticBackground"] as SolidColorBrush;
            back.Background = Application.Current.Resources["StaticBackground"] as SolidColorBrush;
        }

        private void CustomPreviewIconItem_MouseEnter(object sender, MouseEventArgs e)
        {
            bord.Background = Application.Current.Resources["StaticCYRIBEXLightBlue"] as SolidColorBrush;
            back.Background = Application.Current.Resources["StaticCYRIBEXLightBlue"] as SolidColorBrush;
        }
    }
}
