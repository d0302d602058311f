/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace KostenberechnungWPF.Sites
{
    public partial class Tagessatz : UserControl
    {
        public Tagessatz()
        {
            InitializeComponent();
        }
    }
}
