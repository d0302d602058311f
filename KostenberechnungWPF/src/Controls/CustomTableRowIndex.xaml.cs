/*
 * Shows one list of rows in two side-by-side DataGrids that share the same items. The left grid
 * shows Eintrag, the right grid shows LPH1 to LPH9, and each row's header is taken from
 * ZeilenHeader. SetItems must be called with the row list before headers can appear, because the
 * row-loading handler looks each header up by row index in that list and then resizes both grids.
 * Selecting in either grid copies the index to the other and raises OnSelectedCell with the
 * current cell's text. Values are formatted once, when each GridClass is built.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomTableRowIndex.xaml
    /// </summary>
    public partial class CustomTableRowIndex : UserControl
    {

        /// <summary>
        /// Backing field for IsReadOnly; the getter returns this and does not read the grids back.
        /// </summary>
        bool _readonly;



        /// <summary>
        /// Setting this applies the same read-only state to both grids, so one half of a row can't
        /// stay editable while the other is locked.
        /// </summary>
        public bool IsReadOnly
        {
            get => _readonly;
            set
            {
                dataGridList1.IsReadOnly = value;
                dataGridList2.IsReadOnly = value;
                _readonly = value;
            }
        }

        /// <summary>
        /// Row list used as ItemsSource by both grids; it is null until SetItems runs, and the
        /// header lookup indexes into it.
        /// </summary>
        public List<GridClass> AllRows;

        #region rezeptur
        public CustomTableRowIndex()
        {
            InitializeComponent();
            // Columns are added before the row-loading handlers are attached.
            setupGridColumns();

            dataGridList1.LoadingRow += DataGridList_LoadingRow;
            dataGridList2.LoadingRow += DataGridList_LoadingRow;

            // Sorting stays off because headers are looked up by the row's displayed index in
            // AllRows and selection is mirrored by index, so a reordered view would pair rows with
            // the wrong headers.
            dataGridList1.CanUserSortColumns = false;
            dataGridList2.CanUserSortColumns = false;


        }

        /// <summary>
        /// Gives both grids and their borders one common height so the halves stay aligned: 3 items
        /// yields 80, 2 or fewer yields 55. Only dataGridList1 is counted, which matches
        /// dataGridList2 because both show AllRows.
        /// </summary>
        public void SetHeightCRows()
        {
            if (dataGridList1.Items.Count > 2)
            {
                dataGridList1.Height = 80;
                dataGridList1Border.Height = 80;
                dataGridList2.Height = 80;
                dataGridList2Border.Height = 80;
            }
            else
            {
                dataGridList1.Height = 55;
                dataGridList1Border.Height = 55;
                dataGridList2.Height = 55;
                dataGridList2Border.Height = 55;
            }
        }




        /// <summary>
        /// Runs as each row container is realized in either grid; because both grids show AllRows,
        /// the same index gives the same header on both sides.
        /// </summary>
        private void DataGridList_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Rows loaded before SetItems have no list to look in and get no header.
            if (AllRows == null) return;

            int idx = e.Row.GetIndex();

            e.Row.Header = AllRows[idx].ZeilenHeader;

            SetHeightCRows();
        }

        public delegate void StatusUpdateHandler(object sender, SelectedCell e);
        public event StatusUpdateHandler OnSelectedCell;
        /// <summary>
        /// Reads the current cell's text from the selected row, raises OnSelectedCell, then copies
        /// the selected index to the other grid.
        /// </summary>
        private void DataGridList_Selected(object sender, RoutedEventArgs e)
        {
            DataGrid dg = sender as DataGrid;
            if (dg.SelectedItem != null && dg.CurrentCell.Column != null)
            {


                // The row container can be null when the selected row is virtualized out of view,
                // and the cell lookup below then yields no text.
                DataGridRow row1 = (DataGridRow)dg.ItemContainerGenerator.ContainerFromIndex(dg.SelectedIndex);

                // The text is reached through the generated cell: GetCellContent returns the
                // element, its Parent is the DataGridCell, and its Content is the TextBlock of a
                // text column in display mode. A null anywhere in that chain gives null, and no
                // event is raised.
                string cellContent = row1 == null ? null : ((dg.Columns[dg.Columns.IndexOf(dg.CurrentCell.Column)].GetCellContent(row1)?.Parent
                    as DataGridCell)?.Content as TextBlock)?.Text;


                if (cellContent != null)
                    OnSelectedCell?.Invoke(this, new SelectedCell(row1, cellContent));

                // Setting the other grid's index can fire its own selection handling; the
                // inequality check stops the exchange once both indices match.
                if (dg == dataGridList1)
                {
                    if (dataGridList2.SelectedIndex != dataGridList1.SelectedIndex)
                        dataGridList2.SelectedIndex = dataGridList1.SelectedIndex;
                }
                else
                {
                    if (dataGridList1.SelectedIndex != dataGridList2.SelectedIndex)
                        dataGridList1.SelectedIndex = dataGridList2.SelectedIndex;
                }
            }

        }

        /// <summary>
        /// Same steps as DataGridList_Selected, run when the current cell moves, so moving to
        /// another column in the same row also reports that cell's text.
        /// </summary>
        private void DataGridList_CurrentCellChanged(object sender, EventArgs e)
        {
            DataGrid dg = sender as DataGrid;
            if (dg.SelectedItem != null && dg.CurrentCell.Column != null)
            {


                DataGridRow row1 = (DataGridRow)dg.ItemContainerGenerator.ContainerFromIndex(dg.SelectedIndex);

                string cellContent = row1 == null ? null : ((dg.Columns[dg.Columns.IndexOf(dg.CurrentCell.Column)].GetCellContent(row1)?.Parent
                     as DataGridCell)?.Content as TextBlock)?.Text;


                if (cellContent != null)
                    OnSelectedCell?.Invoke(this, new SelectedCell(row1, cellContent));

                if (dg == dataGridList1)
                {
                    if (dataGridList2.SelectedIndex != dataGridList1.SelectedIndex)
                        dataGridList2.SelectedIndex = dataGridList1.SelectedIndex;
                }
                else
                {
                    if (dataGridList1.SelectedIndex != dataGridList2.SelectedIndex)
                        dataGridList1.SelectedIndex = dataGridList2.SelectedIndex;
                }
            }

        }

        /// <summary>
        /// Both grids receive the same list reference, so row i means the same GridClass in each
        /// grid and in the header lookup.
        /// </summary>
        public void SetItems(List<GridClass> rows)
        {
            AllRows = rows;

            dataGridList1.ItemsSource = AllRows;
            dataGridList2.ItemsSource = AllRows;

            dataGridList1.InvalidateVisual();
            dataGridList2.InvalidateVisual();

            
        }

        /// <summary>
        /// Event payload: GridRow holds the DataGridRow container and GridCell the cell text.
        /// </summary>
        public class SelectedCell
        {
            public SelectedCell(object nt, string cell)
            {
                GridRow = nt;
                GridCell = cell;
            }

            public object GridRow { get; set; }
            public object GridCell { get; set; }


        }







        /// <summary>
        /// Bindings name GridClass properties as strings, so renaming a property requires changing
        /// its string here as well.
        /// </summary>
        private void setupGridColumns()
        {

            DataGridTextColumn l = new DataGridTextColumn();
            l.Binding = new Binding("Eintrag");
            dataGridList1.Columns.Add(l);



            l = new DataGridTextColumn();
            l.Binding = new Binding("LPH1");
            dataGridList2.Columns.Add(l);


            l = new DataGridTextColumn();
            l.Binding = new Binding("LPH2");
            dataGridList2.Columns.Add(l);

            l = new DataGridTextColumn();
            l.Binding = new Binding("LPH3");
            dataGridList2.Columns.Add(l);


            l = new DataGridTextColumn();
            l.Binding = new Binding("LPH4");
            dataGridList2.Columns.Add(l);

            l = new DataGridTextColumn();
            l.Binding = new Binding("LPH5");
            dataGridList2.Columns.Add(l);


            l = new DataGridTextColumn();
            l.Binding = new Binding("LPH6");
            dataGridList2.Columns.Add(l);

            l = new DataGridTextColumn();
            l.Binding = new Binding("LPH7");
            dataGridList2.Columns.Add(l);


            l = new DataGridTextColumn();
            l.Binding = new Binding("LPH8");
            dataGridList2.Columns.Add(l);

            l = new DataGridTextColumn();
            l.Binding = new Binding("LPH9");
            dataGridList2.Columns.Add(l);



        }


        public class GridClass
        {
            /// <summary>
            /// Every value, including the header, passes through MaskiereZahlen, so numbers are
            /// stored as formatted display text.
            /// </summary>
            public GridClass(string zeilenHeader = "", string eintrag = "", string lph1 = "", string lph2 = "", string lph3 = "",
                string lph4 = "", string lph5 = "", string lph6 = "", string lph7 = "", string lph8 = "", string lph9 = "")
            {
                ZeilenHeader = MaskiereZahlen(zeilenHeader);
                Eintrag = MaskiereZahlen(eintrag);
                LPH1 = MaskiereZahlen(lph1);
                LPH2 = MaskiereZahlen(lph2);
                LPH3 = MaskiereZahlen(lph3);
                LPH4 = MaskiereZahlen(lph4);
                LPH5 = MaskiereZahlen(lph5);
                LPH6 = MaskiereZahlen(lph6);
                LPH7 = MaskiereZahlen(lph7);
                LPH8 = MaskiereZahlen(lph8);
                LPH9 = MaskiereZahlen(lph9);
            }

            public string ZeilenHeader { get; set; }
            public string Eintrag { get; set; }
            public string LPH1 { get; set; }
            public string LPH2 { get; set; }
            public string LPH3 { get; set; }
            public string LPH4 { get; set; }
            public string LPH5 { get; set; }
            public string LPH6 { get; set; }
            public string LPH7 { get; set; }
            public string LPH8 { get; set; }
            public string LPH9 { get; set; }

            /// <summary>
            /// "%", "€" and "" are returned unchanged, as is any text that fails to parse, such as
            /// "abc". A null value makes Replace throw, and the catch returns it as null. Numeric
            /// text loses its euro sign: under a culture with "." as the decimal point, "1234.567€"
            /// parses to 1234.567, rounds to 1234.57 and becomes "1,234.57".
            /// </summary>
            private string MaskiereZahlen(string nt)
            {
                string dec = nt;
                if (nt == "%")
                {
                    return nt;
                }
                else if (nt != "")
                {
                    if (nt == "€") return nt;
                    else
                    {
                        try
                        {
                            decimal dbrutto = decimal.Parse(dec.Replace("€", ""));
                            // Math.Round on decimal rounds halves to even by default, so 2.345
                            // becomes 2.34 and 2.355 becomes 2.36.
                            dbrutto = Math.Round(dbrutto, 2);
                            // The trailing 0 in the format always forces two decimals, so 5 gives
                            // "5.00" and 0.5 gives "0.50".
                            dec = dbrutto.ToString("##,##0.#0");
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                            return nt;
                        }
                    }
                }
                return dec;
            }
        }
        #endregion
    }
}
