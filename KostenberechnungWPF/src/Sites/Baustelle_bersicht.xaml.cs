/*
 * Code-behind for the BaustelleÜbersicht user control; the constructor only builds the content
 * defined in its XAML through InitializeComponent, and no other logic or data loading happens
 * here.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using static KostenberechnungWPF.Globals;
using KostenberechnungWPF.Controls;
using System.Net.Mime;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using KostenberechnungWPF.Windows;
using System.Management;
using ExcelDataReader;
using Microsoft.Win32;
using GenCode128;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaktionslogik für BaustelleÜbersicht.xaml
    /// </summary>
    public partial class BaustelleÜbersicht : UserControl
    {
        public BaustelleÜbersicht()
        {
            InitializeComponent();
        }
    }
}
