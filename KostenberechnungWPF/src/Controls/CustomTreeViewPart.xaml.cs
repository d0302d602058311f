/*
 * Code-behind for a user control that does nothing beyond loading its XAML-defined layout in its
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaction logic for CustomTreeViewPart.xaml
    /// </summary>
    public partial class CustomTreeViewPart : UserControl
    {
        public CustomTreeViewPart()
        {
            InitializeComponent();
        }
    }
}
