/*
 * Older employee overview whose constructor builds the data grid's columns. Each ColumnData entry
 * of KG1Columns becomes a DataGridTextColumn bound to the path named in it and is added to the
 * grid inside the mitarbeiter control. GridItems defines row objects whose property names match
 * those bindings.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using ExtensionMethods;
using Newtonsoft.Json.Linq;
using System.Windows.Interop;
using Newtonsoft.Json;
using Window = System.Windows.Window;
using System.Windows.Documents;
using System.Windows.Markup.Localizer;
using zClassPDFExport;
using KostenberechnungWPF;
using System.Net.NetworkInformation;
using System.Windows.Forms.Layout;
using Microsoft.Win32;
using KostenberechnungWPF.Sites;

namespace KostenberechnungWPF.Sites
{
    /// <summary>
    /// Interaction logic for Firma_Übersicht.xaml
    /// </summary>
    public partial class FirmaÜbersichtOLD : UserControl
    {
        #region variablen
        List<GridItems> KG1Liste = new List<GridItems>();
        #endregion

        /// <summary>
        /// Header text and binding path are identical for every column here, and no style or width
        /// is given, so the defaults apply.
        /// </summary>
        List<ColumnData> KG1Columns = new List<ColumnData>()
                                {
                                    new ColumnData("Name", "Name"),
                                    new ColumnData("Vorname", "Vorname"),
                                    new ColumnData("Position", "Position"),
                                    new ColumnData("Beschäftigungsverhältnis", "Beschäftigungsverhältnis"),
                                    new ColumnData("Geburtsdatum", "Geburtsdatum"),
                                    new ColumnData("Alter", "Alter"),

                                    new ColumnData("Einstieg", "Einstieg"),
                                    new ColumnData("Betriegszugehörigkeit", "Betriegszugehörigkeit"),
                                    new ColumnData("Einstiegsgehalt", "Einstiegsgehalt"),
                                    new ColumnData("LetztesGehalt", "LetztesGehalt"),
                                    new ColumnData("AktuellesGehalt", "AktuellesGehalt"),
                                    new ColumnData("AGGehalt", "AGGehalt"),
                                    new ColumnData("Datum", "Datum"),
                                };

        public FirmaÜbersichtOLD()
        {
            InitializeComponent();

            // Columns are added in list order, which fixes their left-to-right order in the grid.
            foreach (var gridColData in KG1Columns)
            {
                DataGridTextColumn grdCol = new DataGridTextColumn();
                grdCol.Header = gridColData.Header;

                // An empty style name skips the lookup. Otherwise FindResource throws if the key
                // is not found in the resource tree.
                if (gridColData.StyleName.Length > 0)
                {
                    Style gridColStyle = this.FindResource(gridColData.StyleName) as System.Windows.Style;
                    grdCol.CellStyle = gridColStyle;
                }

                grdCol.Binding = new Binding(gridColData.Binder);

                // A width of 0, the default, leaves the grid's own column width in place.
                if (gridColData.ColW > 0)
                {
                    grdCol.Width = gridColData.ColW;
                }

                mitarbeiter.dataGridList.Columns.Add(grdCol);
            }
        }

        #region class
        /// <summary>
        /// Describes one grid column: header, binding path, optional style resource key and width.
        /// An empty style and width 0 mean unset.
        /// </summary>
        private class ColumnData
        {
            public ColumnData(string n, string b, string s = "", float wi = 0)
            {
                Header = n;
                Binder = b;
                StyleName = s;
                ColW = wi;
            }
            public string Header { get; set; }
            public string Binder { get; set; }
            public string StyleName { get; set; }
            public float ColW { get; set; }
        }

        /// <summary>
        /// Row model for the grid. Property names must match the binding paths in KG1Columns, or
        /// the bound cells stay empty.
        /// </summary>
        public class GridItems
        {
            public string Name { get; set; }
            public string Vorname { get; set; }
            public string Position { get; set; }
            public string Beschäftigungsverhältnis { get; set; }
            public string Geburtsdatum { get; set; }
            public string Alter { get; set; }
            public string Einstieg { get; set; }
            public string Betriegszugehörigkeit { get; set; }
            public string Einstiegsgehalt { get; set; }
            public string LetztesGehalt { get; set; }
            public bool AktuellesGehalt { get; set; }
            public string AGGehalt { get; set; }
            public bool Datum { get; set; }
        }
        #endregion
    }
}
