/*
 * Shows a list of JObject rows in a WPF DataGrid whose columns are built from a list of column
 * descriptions. It adds per-column checkbox filter popups, sorting on the shown rows, an optional
 * row of column sums, and optional per-user saving of column widths and order. SetupData builds
 * the columns once, or again when resetColumns is true, and then hands the rows to SetData.
 * SetData tags the rows, rebuilds the filter lists through SetupFilter and resets the shown rows.
 * Checking a filter value calls ReFilterItems, which narrows itemsSource into lastFiltered;
 * sorting, sums and exports read lastFiltered. The code relies on columnData and
 * dataGridList.Columns having the same order, because filters and new rows map between them by
 * index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using ExtensionMethods;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using KostenberechnungWPF.Windows;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaktionslogik für CustomTable.xaml
    /// </summary>
    public partial class CustomTable
    {
        /// <summary>
        /// Name of the settings file for column widths and order; while it is empty,
        /// ChangedColumnWidth writes nothing.
        /// </summary>
        private string _uniqueName = "";
        /// <summary>
        /// When true and UniqueName is not empty, ChangedColumnWidth writes the column layout to
        /// disk and SetupData reads it back when it builds the columns.
        /// </summary>
        public bool SaveColWidth { get; set; }

        public string UniqueName
        {
            get { return _uniqueName; }
            set { _uniqueName = value; }
        }

        private bool _RowSelectionOnly;

        public bool RowSelectionOnly
        {
            get { return _RowSelectionOnly; }
            set { _RowSelectionOnly = value; }
        }

        /// <summary>
        /// Write-only; passes the selector straight to the grid's RowStyleSelector.
        /// </summary>
        public GridRowStyleSelector GridRowStyle
        {
            set
            {
                dataGridList.RowStyleSelector = value;
            }
        }

        /// <summary>
        /// All rows last handed to SetData, unfiltered; ReFilterItems always starts from this list,
        /// so filters never stack on an earlier filter result.
        /// </summary>
        public List<JObject> itemsSource = null;
        /// <summary>
        /// One entry per grid column in the same order; ReFilterItems, SetupFilter and
        /// DataGridList_AddingNewItem look up an entry by the grid column's index.
        /// </summary>
        private List<Globals.ColumnData> columnData = null;
        public event RowEditingEnd onRowEditingEnded;
        public event RowDeleting onRowDeleting;

        /// <summary>
        /// Default true keeps MultiSelectionClick hidden and stops dataGridList_PreviewMouseDown
        /// from switching the selection mode with Ctrl.
        /// </summary>
        private bool _restrictSwitchSelectionMode = true;

        /// <summary>
        /// Sobald auf true wird das Umschalten zur Row-Mutliselectio untersagt. Das funktioniert nur wenn die Klasse logischerweise verwendet wird. Wird sie benutzt um Einträge zu löschen sollte das nicht verwendet werden.
        /// </summary>
        public bool RestrictSwitchSelectionMode
        {
            get { return _restrictSwitchSelectionMode; }
            set { _restrictSwitchSelectionMode = value; }
        }

        private bool _multiselection = false;
        public bool IsMultiSelection
        {
            get { return _multiselection; }
            // Both branches keep full-row selection; only the mode changes, between Extended
            // (several rows) and Single.
            set
            {
                _multiselection = value;
                if (_multiselection)
                {
                    dataGridList.SelectionUnit = DataGridSelectionUnit.FullRow;
                    dataGridList.SelectionMode = DataGridSelectionMode.Extended;
                }
                else
                {
                    dataGridList.SelectionUnit = DataGridSelectionUnit.FullRow;
                    dataGridList.SelectionMode = DataGridSelectionMode.Single;
                }
            }
        }

        /// <summary>
        /// When true, SetupData sets the grid-wide ColumnWidth to SizeToCells while it builds text
        /// columns.
        /// </summary>
        public bool ColumnHorizontalScrollbarsVisible { set; get; }

        /// <summary>
        /// Set after the first successful column build; later SetupData calls then only swap the
        /// data unless resetColumns is true.
        /// </summary>
        private bool _HasSetupColumns = false;
        /// <summary>
        /// Applied to the grid by reloadComponent.
        /// </summary>
        public bool IsReadOnly { set; get; }
        public bool CanAddRows { set; get; }

        /// <summary>
        /// Rows currently shown after filtering. SetData resets it to all rows; SortData,
        /// BerechneSumme, the exports and SetSelectedByPropertyName read it.
        /// </summary>
        List<JObject> lastFiltered = new List<JObject>();

        /// <summary>
        /// Returns the row from the last cell click that DataGridList_Selected handled, not the
        /// grid's live SelectedItem, so it can lag behind keyboard or code-driven selection
        /// changes.
        /// </summary>
        public JObject GetSelectedRow
        {
            get
            {
                if (lastSelectedRow == null)
                    return null;
                return lastSelectedRow.Item as JObject;
            }
        }

        /// <summary>
        /// Built fresh from the grid's SelectedItems on each read; any selected item that is not a
        /// JObject is added as null.
        /// </summary>
        public List<JObject> GetSelecetedRows
        {
            get
            {
                List<JObject> nt = new List<JObject>();
                foreach (var selected in dataGridList.SelectedItems)
                {
                    var item = selected as JObject;
                    nt.Add(item);
                }

                return nt;
            }
        }

        /// <summary>
        /// Returns the same list instance that the table holds, not a copy.
        /// </summary>
        public List<JObject> GetFilteredItems()
        {
            return lastFiltered;
        }

        /// <summary>
        /// Checked values OR together within a column and AND together across columns. For example,
        /// with "x" and "y" checked in column A and "1" in column B, the result is the rows whose A
        /// is x or y and whose B is 1. Values are compared lowercased and trimmed. The result is
        /// ordered by the checked values rather than by the original row order.
        /// </summary>
        public void ReFilterItems()
        {
            if (itemsSource == null)
                return;
            var afterFilter = itemsSource.ToList();
            Dictionary<string, List<string>> colFilters = new Dictionary<string, List<string>>();

            // Only filters with at least one checked box add a key, so a column with nothing
            // checked does not restrict the rows.
            foreach (var filter in listeFilter)
            {
                var checkWithChildrens = filter.ListCustomCheckbox.FindAll(x => x.IsChecked);
                if (checkWithChildrens.Count > 0)
                {
                    List<string> nt = new List<string>();
                    checkWithChildrens.ForEach(x => { nt.Add(x.Text); });
                    // Maps the filter's grid column back to its column description by index to get
                    // the row key (Binder).
                    colFilters.Add(columnData[dataGridList.Columns.IndexOf(filter.Column)].Binder, nt);
                }
            }

            foreach (var binder in colFilters.Keys)
            {
                List<JObject> moreThanOneFilter = new List<JObject>();
                var findings = colFilters[binder];
                foreach (var val in findings)
                {
                    // Every row must have a key for each filtered Binder, or x[binder] is null
                    // and ToString throws. The Contains test keeps a row from being added twice
                    // when two checked values match it after lowercasing and trimming, such as
                    // "Abc" and "abc ".
                    afterFilter.FindAll(x => x[binder].ToString().ToLower().Trim() == val.ToLower().Trim() && moreThanOneFilter.Contains(x) == false)
                        .ForEach(x => { moreThanOneFilter.Add(x); });
                }

                // Each pass replaces the working list with its matches, so the next column filters
                // only what the previous columns kept.
                afterFilter = moreThanOneFilter;
            }

            // Clearing ItemsSource first makes the grid drop its old rows before it binds the new
            // list.
            dataGridList.ItemsSource = null;
            dataGridList.ItemsSource = afterFilter;
            lastFiltered = afterFilter;
            tableEntries.Text = "Zeilen: " + afterFilter.Count.ToString();
            // Sums shown in the advanced row are recomputed, because they are taken over
            // lastFiltered.
            if (advancedChecker.IsChecked)
            {
                RecalculateAdvancedColumnEdits();
            }
        }


        /// <summary>
        /// One FilterClass per column, in columnData order; SetData clears it and SetupFilter fills
        /// it again on each data load.
        /// </summary>
        private List<FilterClass> listeFilter = new List<FilterClass>();

        /// <summary>
        /// Holds one column's filter popup: the list of distinct values as checkboxes, the search
        /// field with its "not like" switch, the select-all box and the header icon that shows
        /// whether the filter is active. Single checkbox changes are handled by the table through
        /// Chx_OnCheckedChanged; this class raises onFilterChange only for select-all.
        /// </summary>
        private class FilterClass
        {
            public delegate void FilterChanged(object sender, FilterClass e);

            public event FilterChanged onFilterChange;

            public CustomIconButton IconButton { get; set; }
            public DataGridColumn Column { get; set; }

            /// <summary>
            /// Sizes the popup and wires its handlers, so it should run once per instance. Width
            /// falls back to 200 when negative. Height is 200 for a table height of 0 or less, the
            /// table height minus 100 above 150, and otherwise 150: 400 gives 300, and 120 gives
            /// 150.
            /// </summary>
            public void InitBox(double heightTable, float widthColumn)
            {
                ListeElemente.Width = widthColumn < 0 ? 200 : widthColumn;
                ListeElemente.suche.Width = ListeElemente.Width - 10;
                ListeElemente.Height = heightTable <= 0 ? 200 : heightTable > 150 ? heightTable - 100 : 150;
                ListeElemente.HorizontalAlignment = HorizontalAlignment.Left;
                ListeElemente.VerticalAlignment = VerticalAlignment.Top;
                ListeElemente.Listbox.ItemsSource = ListCustomCheckbox;
                ListeElemente.Listbox.SelectionChanged += ListeElemente_SelectionChanged;
                ListeElemente.BtResetFilter.MouseDown += BtResetFilter_MouseDown;
                ListeElemente.suche.OnTextInput += Suche_OnTextInput;
                ListeElemente.suche.Textfield.KeyUp += Textfield_KeyUp;
                ListeElemente.chkAll.OnCheckedChanged += ChkAll_OnCheckedChanged;
                ListeElemente.chkNotlike.OnCheckedChanged += ChkNotlike_OnCheckedChanged;
            }

            /// <summary>
            /// Running the search again makes the "not like" toggle take effect at once without new
            /// typing.
            /// </summary>
            private void ChkNotlike_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
            {
                Suche_OnTextInput(this, null);
            }

            /// <summary>
            /// Return closes the popup by taking it out of its parent Grid, which must be a Grid
            /// for this cast.
            /// </summary>
            private void Textfield_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
            {
                if (e.Key == Key.Return)
                {
                    if (isCurrentlyShown)
                    {
                        (ListeElemente.Parent as Grid).Children.Remove(ListeElemente);
                        isCurrentlyShown = false;
                    }
                }
            }

            /// <summary>
            /// Checking select-all checks only the boxes that the current search leaves visible.
            /// Unchecking it clears every box in the column, hidden ones included. In both cases
            /// onFilterChange fires once after the loop.
            /// </summary>
            private void ChkAll_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
            {
                if (e.IsChecked)
                {
                    var vorhanden = ListeElemente.Listbox.ItemsSource as List<CustomCheckbox>;
                    foreach (var checkbox in vorhanden)
                    {
                        // Matches by reference, so only boxes that belong to this column's list
                        // are touched.
                        var find = ListCustomCheckbox.Find(x => x == checkbox);
                        if (find != null)
                        {
                            find.SetChecked(true, false);
                        }
                    }

                    onFilterChange?.Invoke(this, this);
                }
                else
                {
                    foreach (var checkbox in ListCustomCheckbox)
                    {
                        checkbox.SetChecked(false, false);
                    }

                    onFilterChange?.Invoke(this, this);
                }
            }

            /// <summary>
            /// With fewer than three characters the list is left as it is, except that an empty
            /// field restores the full list; typing "ab" therefore keeps the last search result.
            /// From three characters on, boxes whose text contains the search case-insensitively
            /// are shown, or, with "not like" checked, the boxes whose text does not contain it.
            /// </summary>
            private void Suche_OnTextInput(object sender, CustomTextField.TextInput e)
            {
                string suchText = ListeElemente.suche.Text;

                if (suchText.Length < 3)
                {
                    if (suchText.Length == 0)
                        ListeElemente.Listbox.ItemsSource = ListCustomCheckbox;
                    return;
                }

                List<CustomCheckbox> showns = new List<CustomCheckbox>();
                var notlike = ListeElemente.chkNotlike.IsChecked;
                foreach (var checkbox in ListCustomCheckbox)
                {
                    if (notlike == false)
                    {
                        if (checkbox.Text.ToLower().Contains(suchText.ToLower()))
                        {
                            showns.Add(checkbox);
                        }
                    }
                    else
                    {
                        if (checkbox.Text.ToLower().Contains(suchText.ToLower()) == false)
                        {
                            showns.Add(checkbox);
                        }
                    }
                }

                ListeElemente.Listbox.ItemsSource = showns;
            }

            /// <summary>
            /// Colours the header icon orange-red when any value is checked and gray when none is.
            /// </summary>
            public void CheckForTintColor()
            {
                bool showGray = true;

                foreach (var checkbox in ListCustomCheckbox)
                {
                    if (checkbox.IsChecked)
                    {
                        showGray = false;
                        break;
                    }
                }

                if (IconButton != null)
                {
                    IconButton.TintGray = showGray;
                    if (showGray == false)
                    {
                        IconButton.IconBrush = new SolidColorBrush(Colors.OrangeRed);
                    }
                    else
                    {
                        IconButton.IconBrush = new SolidColorBrush(Colors.Gray);
                    }

                    IconButton.ReloadIcon();
                }
            }


            /// <summary>
            /// Unchecks every value, greys the icon and clears select-all.
            /// </summary>
            private void BtResetFilter_MouseDown(object sender, MouseButtonEventArgs e)
            {
                foreach (var checkbox in ListCustomCheckbox)
                {
                    if (checkbox.IsChecked)
                    {
                        checkbox.IsChecked = false;
                    }
                }

                if (IconButton != null)
                {
                    IconButton.IconBrush = new SolidColorBrush(Colors.Gray);
                    IconButton.TintGray = true;
                    IconButton.ReloadIcon();
                }

                ListeElemente.chkAll.IsChecked = false;
            }

            /// <summary>
            /// Clicking a list entry toggles its checkbox. The selection is then reset to -1 so
            /// that clicking the same entry again raises SelectionChanged again; the event raised
            /// by the reset itself stops at the SelectedIndex &lt; 0 check.
            /// </summary>
            private void ListeElemente_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
            {
                if (ListeElemente == null)
                    return;
                if (ListeElemente.Listbox == null)
                    return;
                if (ListeElemente.Listbox.SelectedIndex < 0)
                    return;
                if (ListeElemente.Listbox.ItemsSource == null)
                    return;
                var ind = ListeElemente.Listbox.SelectedIndex;
                var list = (ListeElemente.Listbox.ItemsSource as List<CustomCheckbox>);

                if (ind > list.Count)
                {
                    return;
                }

                list[ind].IsChecked = !list[ind].IsChecked;
                ListeElemente.Listbox.SelectedIndex = -1;
            }

            /// <summary>
            /// True while ListeElemente is a child of the table's ParentGrid, meaning the popup is
            /// open.
            /// </summary>
            public bool isCurrentlyShown { set; get; }
            public CustomListBox ListeElemente = new CustomListBox();
            public List<CustomCheckbox> ListCustomCheckbox = new List<CustomCheckbox>();
        }


        /// <summary>
        /// Set only by DataGridList_Selected; the Delete key handling and GetSelectedRow use it.
        /// </summary>
        private DataGridRow lastSelectedRow = null;

        /// <summary>
        /// Event data for OnSelectedCell: the clicked row and the cell's display text, which is
        /// empty for checkbox columns.
        /// </summary>
        public class SelectedCell
        {
            public SelectedCell(DataGridRow nt, string cell)
            {
                GridRow = nt;
                GridCell = cell;
            }

            public DataGridRow GridRow { set; get; }
            public object GridCell { set; get; }
        }

        /// <summary>
        /// Event data for onRowEditingEnded: the edited row container and its JObject.
        /// </summary>
        public class RowEdited
        {
            public RowEdited(DataGridRow row, JObject j)
            {
                GridRow = row;
                jObject = j;
            }

            public JObject jObject { set; get; }
            public DataGridRow GridRow { set; get; }
        }

        /// <summary>
        /// Event data for onRowDeleting: the row container that was last clicked.
        /// </summary>
        public class RowDelete
        {
            public RowDelete(DataGridRow row)
            {
                GridRow = row;
            }

            public DataGridRow GridRow { set; get; }
        }

        public delegate void StatusUpdateHandler(object sender, SelectedCell e);

        public delegate void RowEditingEnd(object sender, RowEdited e);

        public delegate void RowDeleting(object sender, RowDelete e);

        public delegate void FilterColumnClick(object sender, DataGridColumn column);

        public event FilterColumnClick OnFilterColumnClick;

        public event StatusUpdateHandler OnSelectedCell;

        private ColumnDatSaved mySavedColumns;

        /// <summary>
        /// Wires the grid events and stores the control in the grid's Tag so that code holding only
        /// the DataGrid can reach it. The property checks here see the values the properties have
        /// during construction; reloadComponent applies IsReadOnly and CanAddRows again later.
        /// </summary>
        public CustomTable()
        {
            InitializeComponent();
            if (SaveColWidth)
            {
                if (_uniqueName.Length < 1)
                {
                    MessageBox.Show(
                        "Spaltenbreiten werden nur gespeichert wenn die Tabelle einen Namen erhält, sag das dem blöden Entwickler der das vergessen hat.",
                        "Oops");
                }
            }

            if (IsReadOnly == false)
            {
                dataGridList.IsReadOnly = false;
            }

            dataGridList.CanUserAddRows = CanAddRows;
            ContextMouseIcon.Visibility = Visibility.Collapsed;
            dataGridList.RowEditEnding += DataGridList_RowEditEnding;
            dataGridList.PreviewKeyDown += DataGridList_PreviewKeyDown;
            dataGridList.AddingNewItem += DataGridList_AddingNewItem;
            dataGridList.Sorting += DataGridList_Sorting;
            dataGridList.Tag = this;
        }

        /// <summary>
        /// A row added through the grid's new-row line gets an empty string under every Binder, so
        /// that filtering, sums and sorting find every key when they call ToString on it. Requires
        /// that SetupData has set columnData.
        /// </summary>
        private void DataGridList_AddingNewItem(object sender, AddingNewItemEventArgs e)
        {
            JObject newRow = new JObject();

            foreach (var column in columnData)
            {
                newRow.Add(column.Binder, "");
            }

            e.NewItem = newRow;
        }

        /// <summary>
        /// Stores, per grid column in Columns order, the display index, the header text and the
        /// actual width. It does nothing unless saving is on and a name is set, and it also skips a
        /// change whose previous width was 0. Errors are logged instead of thrown. When the sum row
        /// is shown, its column widths follow the new layout.
        /// </summary>
        public void ChangedColumnWidth(DataGridColumn col, double prev, double neww)
        {
            if (!SaveColWidth)
                return;
            if (_uniqueName.Length < 1)
                return;
            if (prev == 0)
                return;
            try
            {
                List<int> reordColumns = new List<int>();
                dataGridList.Columns.ToList().ForEach(x => { reordColumns.Add(x.DisplayIndex); });
                List<string> colHEad = new List<string>();
                dataGridList.Columns.ToList().ForEach(x => { colHEad.Add(x.Header.ToString()); });
                List<double> colwi = new List<double>();
                dataGridList.Columns.ToList().ForEach(x => { colwi.Add(x.ActualWidth); });
                mySavedColumns = new ColumnDatSaved(UniqueName, colHEad, colwi, reordColumns);
                mySavedColumns.WriteDown();
                if (advancedChecker.IsChecked)
                {
                    RecalculateAdvancedColumn();
                }
            }
            catch (Exception exception)
            {
                Globals.WriteToLog(exception, "ChangedColumnWidth");
            }
        }

        /// <summary>
        /// JSON settings for one table, stored under MainDir/Profiles/Columns/&lt;persoid of the
        /// current user&gt;/&lt;UniqueName&gt;-col.setting, so each user keeps their own layout per
        /// table.
        /// </summary>
        private class ColumnDatSaved
        {
            public ColumnDatSaved(string uniqueName, List<string> namedHeader, List<double> width,
                List<int> reord)
            {
                UniqueName = uniqueName;
                NamedHeader = namedHeader;
                Width = width;
                Reorder = reord;
            }

            public string UniqueName { set; get; }
            public List<string> NamedHeader { set; get; }
            public List<double> Width { set; get; }
            public List<int> Reorder { set; get; }

            public void WriteDown()
            {
                // Serializes this object's public properties; the directory is created on first
                // write.
                string bearbeitet = JsonConvert.SerializeObject(this);
                if (Directory.Exists(Path.Combine(Globals.MainDir, "Profiles", "Columns",
                        DatabaseHandler.ActualUser.persoid.ToString())) == false)
                {
                    Directory.CreateDirectory(Path.Combine(Globals.MainDir, "Profiles", "Columns",
                        DatabaseHandler.ActualUser.persoid.ToString()));
                }

                File.WriteAllText(
                    Path.Combine(Globals.MainDir, "Profiles", "Columns", DatabaseHandler.ActualUser.persoid.ToString(),
                        UniqueName + "-col.setting"), bearbeitet);
            }

            /// <summary>
            /// Returns null when the user has no saved file for this name.
            /// </summary>
            public static ColumnDatSaved ReadIn(string name)
            {
                string t = Path.Combine(Globals.MainDir, "Profiles", "Columns",
                    DatabaseHandler.ActualUser.persoid.ToString(), name + "-col.setting");
                if (File.Exists(t))
                {
                    return JsonConvert.DeserializeObject<ColumnDatSaved>(File.ReadAllText(t));
                }

                return null;
            }
        }


        /// <summary>
        /// Acts only while a DataGridCell has keyboard focus and a row has been clicked. Delete
        /// asks for confirmation. On No the key is marked handled, so the grid does not process it
        /// further. On Yes it stays unhandled and onRowDeleting is raised with the last clicked
        /// row.
        /// </summary>
        private void DataGridList_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Device.Target.GetType().Name == "DataGridCell")
            {
                if (lastSelectedRow == null)
                    return;
                if (e.Key == Key.Delete)
                {
                    if (lastSelectedRow == null)
                        return;
                    MessageBoxResult result = MessageBox.Show("Soll die Zeile wirklich entfernt werden?", "Zeile löschen",
                        MessageBoxButton.YesNo, MessageBoxImage.Question);
                    e.Handled = result == MessageBoxResult.No;
                    if (result == MessageBoxResult.Yes)
                    {
                        if (lastSelectedRow != null)
                            onRowDeleting?.Invoke(this, new RowDelete(lastSelectedRow));
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// Toggles a column's filter popup. Any open popup is closed first, and if it belonged to
        /// the same column nothing more happens. Otherwise the popup widens to the column when the
        /// column is wider than 200 and is placed 25 below the top. Its left edge is the sum of the
        /// widths of the columns before it in Columns order, pulled back to fit: with columns of
        /// 100 and 150, the third column's popup starts at 250; if the popup is 300 wide and the
        /// control 500, 550 exceeds 500 and the left edge becomes 190.
        /// </summary>
        public void FilterColumnClicked(object sender, DataGridColumn col)
        {
            foreach (var filter in listeFilter)
            {
                if (filter.isCurrentlyShown)
                {
                    ParentGrid.Children.Remove(filter.ListeElemente);
                    filter.isCurrentlyShown = false;
                    if (filter.Column == col)
                        return;
                }
            }

            var liste = listeFilter.Find(x => x.Column == col);
            if (liste != null)
            {
                if (col.ActualWidth > 0)
                {
                    if (col.ActualWidth != liste.ListeElemente.Width)
                    {
                        if (col.ActualWidth > 200)
                        {
                            liste.ListeElemente.Width = col.ActualWidth;
                            liste.ListeElemente.suche.Width = col.ActualWidth - 10;
                        }
                    }
                }

                ParentGrid.Children.Add(liste.ListeElemente);

                double topo = 0;
                foreach (var gridColumn in dataGridList.Columns)
                {
                    if (gridColumn == col)
                        break;
                    topo += gridColumn.ActualWidth;
                }

                if (topo + liste.ListeElemente.Width > this.ActualWidth)
                {
                    topo = this.ActualWidth - liste.ListeElemente.Width - 10;
                }

                // The sender must be the header's CustomIconButton, which the filter keeps so it
                // can recolour it.
                liste.IconButton = (CustomIconButton)sender;
                liste.ListeElemente.Margin = new Thickness(topo, 25, 0, 0);
                liste.isCurrentlyShown = true;
            }
        }

        /// <summary>
        /// Runs on the main thread, calling itself through Dispatcher.Invoke when needed and
        /// waiting for it. It closes any open filter popup, and when the columns already exist and
        /// no reset is asked for, it only hands the rows to SetData. Otherwise it rebuilds the
        /// columns from columdat: image columns, checkbox columns or text columns. It then restores
        /// the saved widths and order and calls SetData.
        /// </summary>
        public void SetupData(List<JObject> itms, List<Globals.ColumnData> columdat, bool resetColumns = false)
        {
            if (MainWindow.MainView != null && Thread.CurrentThread.ManagedThreadId != MainWindow.mainThreadId)
            {
                MainWindow.MainView.Dispatcher.Invoke(() => { SetupData(itms, columdat, resetColumns); });
                return;
            }

            if (RestrictSwitchSelectionMode == false)
            {
                MultiSelectionClick.Visibility = Visibility.Visible;
            }

            foreach (var filter in listeFilter)
            {
                if (filter.isCurrentlyShown)
                {
                    ParentGrid.Children.Remove(filter.ListeElemente);
                    filter.isCurrentlyShown = false;
                }
            }

            if (_HasSetupColumns == true && resetColumns == false)
            {
                SetData(itms);
                return;
            }

            try
            {
                columnData = columdat;
                dataGridList.Columns.Clear();
                // HasFilter and NeedsReboundFilter are cleared here and set together for any
                // column marked Filter.
                HasFilter = false;
                NeedsReboundFilter = false;
                foreach (var column in columnData)
                {
                    DataGridTextColumn nl = new DataGridTextColumn();
                    // The filter header style goes on nl, which only the text-column branch adds
                    // to the grid; the flags are set whatever the column kind is.
                    if (column.Filter)
                    {
                        nl.HeaderStyle = FindResource("DatagridFilterTextColumn") as Style;
                        HasFilter = true;
                        NeedsReboundFilter = true;
                    }

                    // Image column: a 22x22 Image whose source is the cell value passed through
                    // VerortungConverter.
                    if (column.StyleName == DataGridContentStyle.DataContent_DataImage)
                    {
                        DataGridTemplateColumn myTemp = new DataGridTemplateColumn();
                        myTemp.Header = column.Header;
                        Binding myB = new Binding(column.Binder);
                        myB.Converter = new VerortungConverter();
                        DataTemplate dbj = new DataTemplate();

                        FrameworkElementFactory factory = new FrameworkElementFactory(typeof(Image));
                        factory.SetValue(WidthProperty, 22.0);
                        factory.SetValue(HeightProperty, 22.0);
                        factory.SetBinding(Image.SourceProperty, myB);
                        dbj.VisualTree = factory;
                        myTemp.CellTemplate = dbj;
                        myTemp.CellStyle = FindResource("DataContent_DataGrid_Center") as Style;

                        if (column.ColW > 0)
                        {
                            myTemp.Width = column.ColW;
                        }

                        dataGridList.Columns.Add(myTemp);
                    }
                    else if (column.IsCheckbox == true)
                    {
                        // Checkbox column: always gets the filter header style. It binds two-way
                        // through CheckBoxConverter, so a click writes a bool back into the row at
                        // once.
                        DataGridCheckBoxColumn chkcol = new DataGridCheckBoxColumn();
                        chkcol.HeaderStyle = FindResource("DatagridFilterTextColumn") as Style;
                        chkcol.Header = column.Header;
                        chkcol.CellStyle = FindResource("DatagridCell_Checkbox") as Style;
                        Binding ngds = new Binding(column.Binder);
                        ngds.Converter = new CheckBoxConverter();
                        ngds.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                        ngds.Mode = BindingMode.TwoWay;
                        ngds.NotifyOnTargetUpdated = true;
                        ngds.NotifyOnSourceUpdated = true;
                        chkcol.Binding = ngds;
                        if (column.ColW > 0)
                        {
                            chkcol.Width = column.ColW;
                        }

                        dataGridList.Columns.Add(chkcol);
                    }
                    else
                    {
                        nl.Header = column.Header;
                        // Sets the default width for all grid columns, not only this one.
                        if (ColumnHorizontalScrollbarsVisible)
                        {
                            dataGridList.ColumnWidth = DataGridLength.SizeToCells;
                        }

                        // Any style name other than "None" is used as a resource key; FindResource
                        // throws for a missing key, which ends the build in the outer catch.
                        if (column.StyleName.ToString() != "None")
                        {
                            Style chkTestBox = FindResource(column.StyleName.ToString()) as Style;
                            nl.CellStyle = chkTestBox;
                        }

                        nl.Binding = new Binding(column.Binder);

                        if (column.ColW > 0)
                        {
                            nl.Width = column.ColW;
                        }
                        else
                        {
                            // Without a fixed width, the column takes an equal star share of the
                            // remaining width.
                            nl.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
                        }

                        dataGridList.Columns.Add(nl);
                    }
                }

                dataGridList.ItemsSource = null;
                // Binds the previous itemsSource for now; SetData at the end replaces it with the
                // new rows.
                dataGridList.ItemsSource = itemsSource;

                ContextMouseIcon.Visibility = Visibility.Visible;
                _HasSetupColumns = true;

                try
                {
                    if (SaveColWidth)
                    {
                        // Saved widths are applied by position, and saved widths beyond the
                        // current column count are ignored. The display order is applied only when
                        // the saved count equals the column count exactly: saved [2,0,1] shows
                        // column 0 third, column 1 first and column 2 second.
                        mySavedColumns = ColumnDatSaved.ReadIn(UniqueName);
                        if (mySavedColumns != null)
                        {
                            int index = 0;
                            foreach (var width in mySavedColumns.Width)
                            {
                                if (index >= dataGridList.Columns.Count)
                                    break;
                                dataGridList.Columns[index].Width = width;
                                index++;
                            }

                            index = 0;
                            if (mySavedColumns.Reorder != null &&
                                dataGridList.Columns.Count == mySavedColumns.Reorder.Count)
                            {
                                foreach (var savedDisplayIndex in mySavedColumns.Reorder)
                                {
                                    if (index >= dataGridList.Columns.Count)
                                        break;
                                    dataGridList.Columns[index].DisplayIndex = mySavedColumns.Reorder[index];
                                    index++;
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors while restoring the layout are logged, and the data is still loaded
                    // below.
                    Globals.WriteToLog(e, "SetupData");
                }

                SetData(itms);
            }
            catch (Exception)
            {
                // Errors from the column build are only written to the console; the columns added
                // so far stay in the grid.
                Console.WriteLine("Exception EXDSD");
            }
        }

        /// <summary>
        /// Marking the press handled stops it from bubbling further, for example up to a column
        /// header.
        /// </summary>
        private void Btn_MouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// The filter icon in a column header (style DatagridFilterTextColumn) toggles that
        /// column's filter list.
        /// </summary>
        private void FilterIcon_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Walks up the visual tree from the icon to the header that contains it, to learn
            // which column was clicked.
            DependencyObject element = (DependencyObject)sender;
            while (element != null && !(element is DataGridColumnHeader))
                element = VisualTreeHelper.GetParent(element);
            if (element is DataGridColumnHeader header && header.Column != null)
                FilterColumnClicked(sender, header.Column);
            // Handled so that the mouse-up does not bubble on to the header.
            e.Handled = true;
        }

        /// <summary>
        /// True when any column is marked Filter; only then does SetData rebuild the filter lists.
        /// </summary>
        private bool HasFilter = false;
        private bool NeedsReboundFilter = false;

        /// <summary>
        /// Row IDs are added only when no row has a "row_$ID" key yet: if even one row has one, no
        /// row gets one. The JObjects passed in are changed in place. With filters present, the old
        /// popups are closed, their icons greyed, their lists detached and rebuilt from the new
        /// rows, so earlier checked values are dropped. lastFiltered then becomes the full list.
        /// With null, the grid is emptied, lastFiltered becomes null and the row count text keeps
        /// its old value.
        /// </summary>
        public void SetData(List<JObject> itms, bool Autofilter = true)
        {
            if (itms != null)
            {
                if (itms.Find(x => x.ContainsKey("row_$ID")) == null)
                {
                    itms.ForEach(x => x.Add("row_$ID", Guid.NewGuid().ToString()));
                }
            }

            if ((HasFilter && itms != null && (NeedsReboundFilter || Autofilter == true)))
            {
                listeFilter.ForEach(x =>
                {
                    if (x.ListeElemente != null)
                    {
                        ParentGrid.Children.Remove(x.ListeElemente);
                        x.isCurrentlyShown = false;
                    }

                    if (x.IconButton != null)
                    {
                        x.IconButton.IconBrush = new SolidColorBrush(Colors.Gray);
                        x.IconButton.ReloadIcon();
                    }

                    // Detaches the old checkbox list from the popup before the filter object is
                    // discarded.
                    x.ListeElemente.Listbox.ItemsSource = null;
                });
                listeFilter.Clear();
                SetupFilter(itms);
            }

            // The grid shows the full list again even if filters were active before, which matches
            // the freshly rebuilt, unchecked filter lists.
            itemsSource = itms;
            dataGridList.ItemsSource = null;
            dataGridList.ItemsSource = itemsSource;
            if (itms != null)
            {
                tableEntries.Text = "Zeilen: " + itms.Count.ToString();
            }

            lastFiltered = itms;
            ContextMouseIcon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// For each column it builds a FilterClass from the distinct trimmed values of that
        /// column's Binder. Each checkbox is made in a continuation on the UI scheduler, so the
        /// boxes appear after this method returns, and the order in which those continuations run
        /// decides the list order. Every row needs a key for each Binder, or ToString on the null
        /// token throws. The popup width is at least 200: a ColW of 120 gives 200, and 250 gives
        /// 250. Before the control has a height, InitBox gets 0 and falls back to a height of 200.
        /// </summary>
        private async void SetupFilter(List<JObject> itms)
        {
            Globals.MeasureTimeFromString("Filter");
            var scheduler = TaskScheduler.FromCurrentSynchronizationContext();
            foreach (var column in columnData)
            {
                FilterClass cl = new FilterClass();

                int index = columnData.IndexOf(column);
                // The filter belongs to the grid column at the same index as this column
                // description.
                cl.Column = dataGridList.Columns[index];
                cl.onFilterChange += Cl_onFilterChange;

                itms.GroupBy(x => x[column.Binder].ToString().Trim()).Select(x => x.First()).OrderBy(x => x[column.Binder].ToString().Trim()).ToList().ForEach(async x =>
                {
                    var task = Task.Factory.StartNew(() =>
                        x[column.Binder].ToString());
                    await task.ContinueWith((r) =>
                    {
                        CustomCheckbox newCheckbox = new CustomCheckbox();
                        newCheckbox.Tag = cl;
                        newCheckbox.Text = r.Result.Trim();
                        newCheckbox.OnCheckedChanged += Chx_OnCheckedChanged;
                        cl.ListCustomCheckbox.Add(newCheckbox);
                    }, scheduler);
                });
                cl.ListeElemente = new CustomListBox();
                if (this.ActualHeight > 0)
                {
                    cl.InitBox(this.ActualHeight - 70,
                        column.ColW <= 0 || column.ColW < 200 ? 200 : column.ColW);
                }
                else
                {
                    cl.InitBox(this.ActualHeight,
                        column.ColW <= 0 || column.ColW < 200 ? 200 : column.ColW);
                }

                listeFilter.Add(cl);
            }

            Globals.MeasureTimeFromString("Filter");
        }

        /// <summary>
        /// Raised by select-all in a filter: it updates that column's icon colour and filters
        /// again.
        /// </summary>
        private void Cl_onFilterChange(object sender, FilterClass e)
        {
            e?.CheckForTintColor();
            ReFilterItems();
        }

        /// <summary>
        /// Raised by each single value checkbox: it finds the column the box belongs to, updates
        /// its icon colour and filters again.
        /// </summary>
        private void Chx_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            var cont = (sender as CustomCheckbox);
            var find = listeFilter.Find(x => x.ListCustomCheckbox.Contains(cont));

            find?.CheckForTintColor();

            ReFilterItems();
        }

        /// <summary>
        /// RowEditEnding fires before the edit is committed to the row object. The handler
        /// therefore waits about 10 ms on a new thread and then raises onRowEditingEnded on the UI
        /// thread, so subscribers read the committed values. Errors from subscribers are logged.
        /// Cancelled edits raise nothing.
        /// </summary>
        private void DataGridList_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (e.EditAction == DataGridEditAction.Commit)
            {
                Thread t = new Thread(new ThreadStart((() =>
                {
                    Thread.Sleep(10);
                    MainWindow.MainView.Dispatcher.Invoke(new Action(() =>
                    {
                        try
                        {
                            var rowItem = (e.Row.Item as JObject);
                            onRowEditingEnded?.Invoke(this, new RowEdited(e.Row, rowItem));
                        }
                        catch (Exception conco)
                        {
                            Globals.WriteToLog(conco, "DataGridList_RowEditEnding");
                        }
                    }));
                })));
                t.Start();
            }
        }

        /// <summary>
        /// Applies IsReadOnly and CanAddRows to the grid and reloads the current rows through
        /// SetData, which also rebuilds the filters and drops any checked filter values.
        /// </summary>
        public void reloadComponent()
        {
            if (IsReadOnly == false)
            {
                dataGridList.IsReadOnly = false;
            }
            else
            {
                dataGridList.IsReadOnly = true;
            }

            if (CanAddRows)
            {
                dataGridList.CanUserAddRows = true;
            }
            else
            {
                dataGridList.CanUserAddRows = false;
            }

            if (itemsSource != null)
                SetData(itemsSource);
        }

        /// <summary>
        /// After a cell click it records the row and raises OnSelectedCell with the cell's text.
        /// When the row container is missing because of virtualization, the grid is laid out and
        /// scrolled to the row before a second try. Checkbox cells report empty text; other cells
        /// report a TextBlock's text or their content's ToString. An open filter popup is closed
        /// afterwards.
        /// </summary>
        private void DataGridList_Selected(object sender, RoutedEventArgs e)
        {
            var target = sender as DataGrid;
            if (target.SelectedItem == null)
                return;
            if (target.CurrentCell.Column == null)
                return;
            var selRow = (DataGridRow) target.ItemContainerGenerator.ContainerFromIndex(target.SelectedIndex);
            if (selRow == null)
            {
                target.UpdateLayout();
                target.ScrollIntoView(target.Items[target.SelectedIndex]);
                selRow = (DataGridRow) target.ItemContainerGenerator.ContainerFromIndex(target.SelectedIndex);
                if (selRow == null)
                {
                    return;
                }
            }

            if (target.Columns[target.Columns.IndexOf(target.CurrentCell.Column)] is DataGridCheckBoxColumn)
            {
                lastSelectedRow = selRow;
                OnSelectedCell?.Invoke(this, new SelectedCell(selRow, ""));
                return;
            }

            if (target.Columns[target.Columns.IndexOf(target.CurrentCell.Column)].GetCellContent(selRow) == null)
            {
                return;
            }

            var cp = target.Columns[target.Columns.IndexOf(target.CurrentCell.Column)].GetCellContent(selRow).Parent as DataGridCell;

            string nt = (cp.Content.GetType() == typeof(TextBlock))
                ? ((TextBlock) cp.Content).Text
                : cp.Content.ToString();

            lastSelectedRow = selRow;
            OnSelectedCell?.Invoke(this, new SelectedCell(selRow, nt));
            if (HasFilter)
            {
                var filter = listeFilter.Find(x => x.isCurrentlyShown);
                if (filter != null)
                {
                    ParentGrid.Children.Remove(filter.ListeElemente);
                    filter.isCurrentlyShown = false;
                }
            }
        }


        private void DataGridList_CurrentCellChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Stops the context menu from opening until columns and data have been set.
        /// </summary>
        private void MenuItem_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (columnData == null || itemsSource == null)
            {
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Opens the export dialog with the column descriptions, all rows and the currently
        /// filtered rows.
        /// </summary>
        private void PDF_Export_Click(object sender, RoutedEventArgs e)
        {
            if (columnData == null || itemsSource == null)
                return;
            Export_Tabelle newExp = new Export_Tabelle();
            newExp.SetupCols(columnData, itemsSource, lastFiltered);
            newExp.ShowDialog();
        }

        /// <summary>
        /// Opens the same export dialog as the PDF entry, with the same data.
        /// </summary>
        private void EXCEL_Export_Click(object sender, RoutedEventArgs e)
        {
            if (columnData == null || itemsSource == null)
                return;
            Export_Tabelle newExp = new Export_Tabelle();
            newExp.SetupCols(columnData, itemsSource, lastFiltered);
            newExp.ShowDialog();
        }

        /// <summary>
        /// Shows the sum row and builds one cell per column when checked, or removes all the cells
        /// and hides the row when unchecked.
        /// </summary>
        private void ERWEITERTE_Funktionen(object sender, RoutedEventArgs e)
        {
            if ((sender as MenuItem).IsChecked)
            {
                advancedStack.Visibility = Visibility.Visible;
                SetupColumnAdvanced();
            }
            else
            {
                columnGridAdvanced.Children.Clear();
                columnGridAdvanced.ColumnDefinitions.Clear();

                advancedStack.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Copies each grid column's actual width to the sum grid column with the same index, so
        /// both stay aligned.
        /// </summary>
        private void RecalculateAdvancedColumn()
        {
            if (columnGridAdvanced.Children.Count < 1)
                return;
            foreach (var amora in dataGridList.Columns)
            {
                int indexo = dataGridList.Columns.IndexOf(amora);
                columnGridAdvanced.ColumnDefinitions[indexo].Width = new GridLength(amora.ActualWidth);
            }
        }

        /// <summary>
        /// Recomputes every checked sum after filtering. A border's position among the children is
        /// used as its column index, which matches because SetupColumnAdvanced adds one border per
        /// column in order.
        /// </summary>
        private void RecalculateAdvancedColumnEdits()
        {
            if (columnGridAdvanced.Children.Count < 1)
                return;
            foreach (var border in columnGridAdvanced.Children)
            {
                var stack = border as Border;
                int colInd = columnGridAdvanced.Children.IndexOf(stack);
                var st = stack.Child as StackPanel;
                foreach (var stackChild in st.Children)
                {
                    if (stackChild.GetType() == typeof(CustomCheckbox))
                    {
                        CustomCheckbox cc = (CustomCheckbox) stackChild;
                        if (cc.IsChecked)
                        {
                            var tag = cc.Tag as ExtendedColFunctionClassItem;
                            this.BerechneSumme(colInd, tag.txt);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds one fixed-width column and one bordered stack per grid column, each holding a
        /// "Summe" checkbox and a TextBlock for the result; the checkbox's Tag bundles them with
        /// the column index.
        /// </summary>
        private void SetupColumnAdvanced()
        {
            columnGridAdvanced.Children.Clear();
            columnGridAdvanced.ColumnDefinitions.Clear();

            foreach (var gridColumn in dataGridList.Columns)
            {
                ColumnDefinition defin = new ColumnDefinition();
                defin.Width = new GridLength(gridColumn.ActualWidth);
                columnGridAdvanced.ColumnDefinitions.Add(defin);

                var st = setupStackExtended();
                Grid.SetColumn(st.Parent as Border, dataGridList.Columns.IndexOf(gridColumn));
                st.Margin = new Thickness(2);

                CustomCheckbox cbHeader = new CustomCheckbox();
                cbHeader.OnCheckedChanged += Cbx_OnCheckedChanged;
                cbHeader.Text = "Summe";
                TextBlock tbxVal = new TextBlock() {Text = ""};
                cbHeader.Tag = new ExtendedColFunctionClassItem()
                {
                    cbx = cbHeader, st = st, txt = tbxVal, ColIndex = dataGridList.Columns.IndexOf(gridColumn),
                    typ = ExtendedColumnFuntionTyp.Summe
                };

                st.Children.Add(cbHeader);
                st.Children.Add(tbxVal);
                columnGridAdvanced.Children.Add(st.Parent as Border);
            }
        }

        /// <summary>
        /// Links a sum checkbox to its stack, its result text, its column index and the kind of
        /// calculation.
        /// </summary>
        private class ExtendedColFunctionClassItem
        {
            public StackPanel st { set; get; }
            public CustomCheckbox cbx { set; get; }
            public TextBlock txt { set; get; }
            public int ColIndex { set; get; }
            public ExtendedColumnFuntionTyp typ { set; get; }
        }

        /// <summary>
        /// Unchecking clears the shown result; checking computes the sum.
        /// </summary>
        private void Cbx_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
        {
            var st = (sender as CustomCheckbox).Tag as ExtendedColFunctionClassItem;
            if (e.IsChecked == false)
            {
                st.txt.Text = "";
                return;
            }


            if (st.typ == ExtendedColumnFuntionTyp.Summe)
            {
                BerechneSumme(st.ColIndex, st.txt);
            }
        }

        /// <summary>
        /// Only text columns are summed. The column description is found by matching header text,
        /// and the first match wins. Each value in lastFiltered has "." replaced by "," and is
        /// parsed with the current culture, so the result depends on "," being its decimal
        /// separator; under such a culture "2.5" and "3" give 5,5. Any value that does not parse,
        /// an empty one included, makes the result "#?".
        /// </summary>
        private void BerechneSumme(int indexCol, TextBlock tbx)
        {
            if (indexCol < 0)
                return;
            if (dataGridList.Columns[indexCol].GetType() != typeof(DataGridTextColumn))
                return;
            var col = dataGridList.Columns[indexCol] as DataGridTextColumn;
            var colorgdata = columnData.Find(x => x.Header.ToString() == col.Header.ToString());
            if (colorgdata == null)
                return;
            bool error = false;
            double summe = 0;
            foreach (var row in lastFiltered)
            {
                string value = row[colorgdata.Binder].ToString();
                double resul = 0;
                if (double.TryParse(value.Replace(".", ","), out resul))
                {
                    // Parses the same text again; the value equals the one TryParse already
                    // returned.
                    resul = double.Parse(value.Replace(".", ","));
                    summe += resul;
                }
                else
                {
                    error = true;
                    break;
                }
            }

            if (error)
            {
                tbx.Text = "#?";
                return;
            }

            tbx.Text = summe.ToString();
        }

        /// <summary>
        /// Returns the inner StackPanel; callers reach the surrounding Border through its Parent.
        /// </summary>
        private StackPanel setupStackExtended()
        {
            Border myBorder = new Border();
            myBorder.BorderBrush = new SolidColorBrush(Colors.Black);
            myBorder.BorderThickness = new Thickness(0.5);
            myBorder.CornerRadius = new CornerRadius(0);

            StackPanel myStack = new StackPanel();
            myStack.Orientation = Orientation.Vertical;
            myBorder.Child = myStack;
            return myStack;
        }

        /// <summary>
        /// Selektiert und scrollt zum ersten Eintrag
        /// </summary>
        public void SetFirstSelected()
        {
            // Requires itemsSource to be set; it selects the first item in the grid's current
            // order and makes its first column the current cell.
            if (itemsSource.Count <= 0 || dataGridList.Items.Count <= 0)
                return;
            dataGridList.UpdateLayout();
            dataGridList.ScrollIntoView(dataGridList.Items[0]);
            dataGridList.CurrentCell = new DataGridCellInfo(dataGridList.Items[0], dataGridList.Columns[0]);
            dataGridList.SelectedIndex = 0;
        }

        /// <summary>
        /// Finds the row in itemsSource whose property text equals id, then finds its index in
        /// lastFiltered, or in itemsSource when nothing is filtered. If the filter has hidden that
        /// row, nothing is selected. Rebinding the grid to that list drops a sort made by SortData,
        /// so the index matches the grid's Items.
        /// </summary>
        public void SetSelectedByPropertyName(string propertyName, string id)
        {
            if (itemsSource.Count <= 0)
                return;
            dataGridList.UpdateLayout();
            var found = itemsSource.Find(x => x[propertyName].ToString() == id);
            if (found == null)
                return;
            List<JObject> durch = itemsSource;
            if (lastFiltered.Count > 0)
                durch = lastFiltered;
            int index = durch.IndexOf(found);
            if (index < 0)
                return;
            dataGridList.ItemsSource = null;
            dataGridList.ItemsSource = durch;
            dataGridList.ScrollIntoView(dataGridList.Items[index]);
            dataGridList.CurrentCell = new DataGridCellInfo(dataGridList.Items[index], dataGridList.Columns[0]);
            dataGridList.SelectedIndex = index;
        }

        /// <summary>
        /// Moves the selection one row down in the grid's current order. It stops at the last row
        /// and needs a row that was clicked before.
        /// </summary>
        public void SelectNextIndex()
        {
            if (itemsSource.Count <= 0)
                return;
            dataGridList.UpdateLayout();

            var selectedItem = GetSelectedRow;
            if (selectedItem == null)
                return;


            int index = dataGridList.Items.IndexOf(dataGridList.SelectedItem);
            if (index + 1 > dataGridList.Items.Count - 1)
                return;

            int newIndex = index + 1;
            dataGridList.ScrollIntoView(dataGridList.Items[newIndex]);
            dataGridList.CurrentCell = new DataGridCellInfo(dataGridList.Items[newIndex], dataGridList.Columns[0]);
            dataGridList.SelectedIndex = newIndex;
        }

        /// <summary>
        /// Calls ClearSort on the grid and empties the recorded sort.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.dataGridList.ClearSort();
            sortedBy = new SortedClass();
        }

        /// <summary>
        /// Records the last sort for callers: the column's sort path, " ASC " or " DESC ", and an
        /// SQL fragment. Sorting by "name" ascending gives " Order by name  ASC ".
        /// </summary>
        public class SortedClass
        {
            public string columnBinding { set; get; }

            public string ordering { set; get; }

            private string orderingsql = "";

            public string orderingSqlText
            {
                get { return orderingsql; }
                set { orderingsql = value; }
            }
        }

        public SortedClass sortedBy = new SortedClass();

        /// <summary>
        /// The grid's own sort is cancelled through Handled, and the rows are sorted in SortData
        /// instead. The direction flips from Ascending to Descending; any other state, including
        /// none, becomes Ascending, so the first click sorts ascending.
        /// </summary>
        private void DataGridList_Sorting(object sender, DataGridSortingEventArgs e)
        {
            sortedBy = new SortedClass();
            var column = e.Column;
            ListSortDirection direction = ListSortDirection.Ascending;
            direction = column.SortDirection == ListSortDirection.Ascending
                ? ListSortDirection.Descending
                : ListSortDirection.Ascending;
            column.SortDirection = direction;

            string sortBy = column.SortMemberPath;
            bool aufsteigend = direction == ListSortDirection.Ascending;
            sortedBy.ordering = aufsteigend ? " ASC " : " DESC ";
            sortedBy.columnBinding = sortBy;
            sortedBy.orderingSqlText = " Order by " + sortBy + " " + sortedBy.ordering;

            Console.WriteLine($"Sortiert nach Spalte '{sortBy}' in aufsteigender Reihenfolge: {aufsteigend}");
            SortData(sortBy, direction, column);
            e.Handled = true;
        }

        /// <summary>
        /// Two values that both parse as DateTime compare by time. If only one parses, the date
        /// sorts first. Otherwise the text is compared ordinally, which puts "B" before "a" because
        /// uppercase letters have lower codes.
        /// </summary>
        public class StringDateComparer : IComparer<JToken>
        {
            public int Compare(JToken x, JToken y)
            {
                string xString = x.ToString();
                string yString = y.ToString();

                // Versuche, die Werte in DateTime zu parsen
                if (DateTime.TryParse(xString, out DateTime xDate) && DateTime.TryParse(yString, out DateTime yDate))
                {
                    return xDate.CompareTo(yDate);
                }

                // Wenn eine der Werte ein Datum ist und die andere nicht, setze das Datum auf höhere Position
                if (DateTime.TryParse(xString, out _))
                    return -1;
                if (DateTime.TryParse(yString, out _))
                    return 1;

                // Andernfalls vergleiche als Strings
                return string.Compare(xString, yString, StringComparison.Ordinal);
            }
        }


        /// <summary>
        /// Sorts only the currently filtered rows by the column's SortMemberPath, using
        /// StringDateComparer. Descending reverses the ascending result. lastFiltered itself keeps
        /// its order; the grid gets a new sorted list.
        /// </summary>
        private void SortData(string sortBy, ListSortDirection direction, DataGridColumn column)
        {
            StringDateComparer comparer = new StringDateComparer();
            var sortedData = lastFiltered.OrderBy(item => item[column.SortMemberPath], comparer).ToList();

            if (direction == ListSortDirection.Descending)
                sortedData.Reverse();

            dataGridList.ItemsSource = sortedData;
            column.SortDirection = direction;
        }

        /// <summary>
        /// When switching is allowed, holding left Ctrl at mouse-down turns on Extended selection,
        /// and any other press goes back to Single.
        /// </summary>
        private void dataGridList_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (RestrictSwitchSelectionMode == false)
            {
                IsMultiSelection = System.Windows.Input.Keyboard.IsKeyDown(Key.LeftCtrl);
            }
        }

        /// <summary>
        /// Turns a cell's text into an image through Globals.GetIconFromStreamSource; null or empty
        /// text gives false instead of an image source.
        /// </summary>
        public class VerortungConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (value == null)
                    return false;
                string data = value.ToString();
                if (data.Length == 0)
                    return false;

                return Globals.GetIconFromStreamSource(data);
            }

            public object ConvertBack(object value, Type targetTypes, object parameter,
                System.Globalization.CultureInfo culture)
            {
                if (value == null)
                    return false;
                return value.ToString() == "True";
            }
        }

        /// <summary>
        /// Checks the box only when the value's text is exactly "True": a JSON true and the string
        /// "True" both qualify, while the string "true" does not.
        /// </summary>
        public class CheckBoxConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                if (value == null)
                    return false;
                if (value.ToString() == "True")
                {
                    return true;
                }

                return false;
            }

            public object ConvertBack(object value, Type targetTypes, object parameter,
                System.Globalization.CultureInfo culture)
            {
                if (value == null)
                    return false;
                return value.ToString() == "True";
            }
        }
    }
}
