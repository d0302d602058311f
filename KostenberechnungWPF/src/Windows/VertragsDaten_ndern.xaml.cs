/*
 * Code-behind of a window whose constructor only builds the XAML-defined layout; it declares no
 * fields, no event handlers and no other logic.
 */
using System.Windows;
using ExcelDataReader;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using static KostenberechnungWPF.Controls.CustomTreeView;
using KostenberechnungWPF.Controls;
using ExtensionMethods;
using Newtonsoft.Json;

namespace KostenberechnungWPF.Windows
{
    /// <summary>
    /// Interaction logic for VertragsDatenÄndern.xaml
    /// </summary>
    public partial class VertragsDatenÄndern : Window
    {
        public VertragsDatenÄndern()
        {
            InitializeComponent();
        }
    }
}
