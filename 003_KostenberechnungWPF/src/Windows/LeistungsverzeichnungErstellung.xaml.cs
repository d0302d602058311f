using System.Runtime.Remoting.Activation;
using System.Windows;
using System.Windows.Controls;
using dkoDbsSQL;
using dkoDbsSQL.DataSetExtensions;
using ExtensionMethods;
using KostenberechnungWPF.Controls;
using KostenberechnungWPF.Windows;
using cyribexDiagram.Extensions;

namespace KostenberechnungWPF.Windows
{
    public partial class LeistungsverzeichnungErstellung : Window
    {
        /// <summary>
        /// Dialog for entering a service specification; this code-behind only builds the fields
        /// declared in XAML.
        /// </summary>
        public LeistungsverzeichnungErstellung()
        {
            InitializeComponent();
        }
    }
}
