/*
 * Loads every sheet of a dropped .xlsx workbook into a list of ExcelTable entries and shows one
 * sheet at a time in a CustomTable. Three numeric sliders choose the sheet (1-based) and an
 * inclusive 1-based row range; their handlers clamp the values to the sheet, then SetNewDatarows
 * cuts that row range out and re-renders. Each ExcelTable keeps one checkbox per column, and
 * unchecking a box re-renders the table without that column. Sheets from later drops are appended
 * rather than replacing earlier ones.
 */
using ExcelDataReader;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace KostenberechnungWPF.Controls
{
    /// <summary>
    /// Interaction logic for CustomExcelReadColumn.xaml
    /// </summary>
    /// 
    public partial class CustomExcelReadColumn : UserControl
    {
        /// <summary>
        /// Sheets of all loaded files in load order; slider value n selects data[n-1].
        /// </summary>
        List<ExcelTable> data = new List<ExcelTable>();
        public CustomExcelReadColumn()
        {
            InitializeComponent();
            // Only the sheet slider gets NonMinus; the row start handler clamps values below 1
            // itself.
            numExcelMappe.NonMinus = true;
            numRowStart.OnFullNumericChanged += NumRowStart_OnFullNumericChanged;
            numRowEnd.OnFullNumericChanged += NumRowEnd_OnFullNumericChanged;
            numExcelMappe.OnFullNumericChanged += NumExcelMappe_OnFullNumericChanged;
        }

        /// <summary>
        /// Clamps the sheet number to 1..data.Count, then pulls the row range into the new sheet.
        /// Example: an end of 50 on a 10-row sheet becomes 10, and a start of 12 then drops to 10.
        /// </summary>
        private void NumExcelMappe_OnFullNumericChanged(object sender, CustomNumericSlider.NewValue e)
        {
            int mn = e.NewVal;
            if(mn > data.Count) { numExcelMappe.Text = data.Count.ToString() ; }
            if (mn <= 0) { numExcelMappe.Text = "1"; }
            // Indexing data below needs at least one loaded sheet.
            if (data.Count == 0) { return; }
            int rows = data[numExcelMappe.GetInt - 1].table.Rows.Count;
            if (numRowEnd.GetInt > rows) { numRowEnd.Text = rows.ToString(); }
            if (numRowStart.GetInt > numRowEnd.GetInt) { numRowStart.Text = Math.Max(numRowEnd.GetInt, 1).ToString(); }
            SetNewDatarows();
        }

        private void NumRowEnd_OnFullNumericChanged(object sender, CustomNumericSlider.NewValue e)
        {
            int sp = e.NewVal;
            if (data.Count == 0) { return; }
            int actEm = numExcelMappe.GetInt;
            ExcelTable actExc = data[actEm - 1];
            // Keeps the end within the sheet and not below the start, so an end of 3 with a start
            // of 5 becomes 5.
            if (sp > actExc.table.Rows.Count) { numRowEnd.Text = actExc.table.Rows.Count.ToString(); }
            if(sp < numRowStart.GetInt) { numRowEnd.Text = numRowStart.GetInt.ToString(); }

            SetNewDatarows();
        }

        private void NumRowStart_OnFullNumericChanged(object sender, CustomNumericSlider.NewValue e)
        {
            int sp = e.NewVal;
            // The start is clamped to at least 1 and at most the sheet's row count, but not
            // against the end here; a start above the end gives an empty slice in SetNewDatarows.
            if(sp <= 0) { numRowStart.Text = "1"; }
            if (data.Count == 0) { return; }
            int actEm = numExcelMappe.GetInt;
            ExcelTable actExc = data[actEm - 1];
            if (sp > actExc.table.Rows.Count) { numRowStart.Text = actExc.table.Rows.Count.ToString(); }

            SetNewDatarows();
        }
        /// <summary>
        /// Copies rows start-1 through end-1 of the JObject conversion of the selected sheet into
        /// its data, so start 3 and end 5 take indices 2, 3 and 4. It relies on the slider handlers
        /// having kept the range inside the sheet, and converts the full table again on every call.
        /// </summary>
        private void SetNewDatarows()
        {
            int actEm = numExcelMappe.GetInt;
            ExcelTable actExc = data[actEm - 1];
            List<JObject> newList = new List<JObject>();
            List<JObject> actList = ExtensionMethods.ExtensionClass.toListJObject(actExc.table);
            for (int i = numRowStart.GetInt - 1; i < numRowEnd.GetInt; i++)
            {
                newList.Add(actList[i]);
            }
            actExc.data = newList;
            actExc.SelectTable(excelMappeName, tblExcel, columnStack);
        }

        /// <summary>
        /// Offers a copy cursor only for file drops.
        /// </summary>
        private void Grid_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private void Grid_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Note that you can have more than one file.
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Exactly one file is accepted; a file that does not exist or does not end in
                // .xlsx, checked case-insensitively, is ignored without a message.
                if(files.Length == 0)
                {
                    return;
                }
                else if(files.Length > 1)
                {
                    MessageBox.Show("Es wurde Eine Datei erwartet, es wurden jedoch mehrere festgestellt!", "Import");
                    return;
                }
                string fil1 = files[0];

                if (File.Exists(fil1) && (fil1.ToLower().EndsWith(".xlsx")))
                {
                    ReadExcel(fil1);
                }
            }
        }
        private void ReadExcel(string sFile)
        {
            // Index where this file's sheets will start in data, used afterwards to select its
            // first sheet.
            int firstNew = data.Count;
            using (var stream = File.Open(sFile, FileMode.Open, FileAccess.Read))
            {
                using (var reader = ExcelReaderFactory.CreateReader(stream))
                {
                    var result = reader.AsDataSet();
                    var rowCountTotal = 0;
                    foreach (DataTable table in result.Tables)
                    {
                        rowCountTotal += table.Rows.Count;
                    }
                    // Highest sheet number, covering the earlier files and this one.
                    numExcelMax.Text = (firstNew + result.Tables.Count).ToString();
                    foreach (DataTable table in result.Tables)
                    {
                        ExcelTable t = new ExcelTable();
                        t.Name = table.TableName;        
                        // Both forms are kept: data is later replaced by row slices, while table
                        // stays the source for columns and row counts.
                        t.data = ExtensionMethods.ExtensionClass.toListJObject(table);
                        t.table = table;
                        data.Add(t);
                    }
                }
            }
            // The initial range covers the whole first sheet of the new file.
            if(data.Count > firstNew)
            {
                numExcelMappe.Text = (firstNew + 1).ToString();
                numRowStart.Text = "1";
                numRowEnd.Text = data[firstNew].table.Rows.Count.ToString();
                // Renders the full sheet, since data still holds every row of it.
                data[firstNew].SelectTable(excelMappeName, tblExcel, columnStack);
            }
            else
            {
                // Reached when the workbook yields no sheets.
                MessageBox.Show("Es konnte keine Tabelle gelesen werden!", "Fehler Lesen");
            }
        }
        /// <summary>
        /// One sheet with its rows, its current row slice and its column checkboxes. It remembers
        /// the label, table and stack it last rendered into, so a checkbox change can re-render in
        /// place.
        /// </summary>
        private class ExcelTable
        {
            public string Name { get; set; }
            public string Description { get; set; }

            public List<JObject> data = new List<JObject>();
            public DataTable table = new DataTable();

            public List<CustomCheckbox> columnChecks = new List<CustomCheckbox>();
            StackPanel st = new StackPanel();
            CustomLabel la = new CustomLabel();
            CustomTable tb = new CustomTable();

            /// <summary>
            /// On the first render it creates a checked checkbox per column; later renders look the
            /// existing boxes up by column name and include only checked columns. Clearing the
            /// stack first lets the same boxes be added again on each render.
            /// </summary>
            public void SelectTable(CustomLabel lab, CustomTable tbl, StackPanel stack)
            {
                st = stack;
                la = lab;
                tb = tbl;
                stack.Children.Clear();
                lab.Text = Name;
                List<Globals.ColumnData> getDS = new List<Globals.ColumnData>();
                bool first = columnChecks.Count == 0;
                foreach (DataColumn col in table.Columns)
                {
                    Globals.ColumnData dscr = new Globals.ColumnData(col.ColumnName, col.ColumnName, DataGridContentStyle.DataContent_DataGrid_Left, 0, false);
                    if(first)
                    {
                        CustomCheckbox chx = new CustomCheckbox();
                        chx.Name = col.ColumnName;
                        chx.Text = col.ColumnName;
                        chx.IsChecked = true;
                        chx.OnCheckedChanged += Chx_OnCheckedChanged;
                        stack.Children.Add(chx);
                        columnChecks.Add(chx);
                        getDS.Add(dscr);
                    }
                    else
                    {
                        CustomCheckbox chx = columnChecks.Find(x => x.Name == col.ColumnName);
                        stack.Children.Add(chx);
                        if(chx.IsChecked) { getDS.Add(dscr); }
                    }
                }
                tbl.SetupData(data, getDS, true);
            }

            /// <summary>
            /// Any box change re-renders the whole sheet into the stored targets, so the sender is
            /// not needed.
            /// </summary>
            private void Chx_OnCheckedChanged(object sender, CustomCheckbox.Checked e)
            {
                var chx = (CustomCheckbox)sender;
                SelectTable(la, tb, st);
            }
        }
    }
}
