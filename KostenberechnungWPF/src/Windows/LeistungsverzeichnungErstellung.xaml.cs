/*
 * Code-behind for a window whose constructor only loads its XAML layout; it holds no further state
 * or logic.
 */
using System.Windows;
using System.Windows.Controls;
using ExtensionMethods;
using KostenberechnungWPF.Controls;
using KostenberechnungWPF.Windows;

namespace KostenberechnungWPF.Windows
{
    public partial class LeistungsverzeichnungErstellung : Window
    {
        public LeistungsverzeichnungErstellung()
        {
            InitializeComponent();
        }
    }
}
