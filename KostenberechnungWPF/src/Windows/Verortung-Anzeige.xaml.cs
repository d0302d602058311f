/*
 * Code-behind of a window that only builds its XAML layout in the constructor; it holds no state
 * and no logic of its own.
 */
using System.Windows;
using ExcelDataReader;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System.Data.Common;
using System.Security.Policy;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaction logic for Verortung-Anzeige.xaml
    /// </summary>
    public partial class Verortung_Anzeige : Window
    {
        public Verortung_Anzeige()
        {
            InitializeComponent();

        }



    }
}
