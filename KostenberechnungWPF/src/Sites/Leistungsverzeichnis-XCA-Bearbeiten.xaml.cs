/*
 * Loads tab-separated XCA/XCAX files into two grids and writes the main grid back out as a
 * tab-separated file. An import reads a file on a worker thread into one JObject per data row,
 * keyed by the header line. With database matching switched on, it fills match counts and position
 * numbers in batches. A second file can then be compared against the loaded import: its rows are
 * flagged red where they are missing from the import or differ from it, and selecting a cell in
 * that comparison grid selects the matching row in the import grid. Every grid update goes through
 * the main view's dispatcher, so the worker threads never touch the grids directly.
 */
using KostenberechnungWPF.Controls;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace KostenberechnungWPF.Sites
{
    using ExtensionMethods;

    /// <summary>
    /// Interaktionslogik für Leistungsverzeichnis_XCA_Bearbeiten.xaml
    /// </summary>
    public partial class Leistungsverzeichnis_XCA_Bearbeiten : UserControl
    {
        /// <summary>
        /// Connects the comparison grid to the import grid, so that selecting a cell in the
        /// comparison result jumps to the same component and layer in the import.
        /// </summary>
        public Leistungsverzeichnis_XCA_Bearbeiten()
        {
            InitializeComponent();
            rohLvImportVergleich.OnSelectedCell += RohlvImportvergleich_RowEditingEnded;
        }

        /// <summary>
        /// Handles a cell selection in the comparison grid by finding the import row with the same
        /// Allright_Bauteil_ID and Schichtnummer, then selecting that row and scrolling it into
        /// view.
        /// </summary>
        private void RohlvImportvergleich_RowEditingEnded(object sender, CustomTable.SelectedCell e)
        {
            try
            {
                // Selektierte Zeile des Vergleichen
                var messageRow = (e.GridRow.Item as JObject);
                // Both rows must carry these two keys: if either key is missing, ToString on the
                // null token throws and the catch below shows the error box.
                var currentBauteilID = messageRow["Allright_Bauteil_ID"].ToString();
                var currentSChicht = messageRow["Schichtnummer"].ToString();
                //Hole die dazu entsprechende Zeile in der LV datenbank
                var row = rohlvImportTbl.dataGridList.Items.OfType<JObject>().FirstOrDefault(q => q["Allright_Bauteil_ID"].ToString() == currentBauteilID && q["Schichtnummer"].ToString() == currentSChicht);
                // When no import row matches, the selection stays as it was and no message is
                // shown.
                if(row != null)
                {
                    //Mache sie sichtbar/fokusiere sie
                    rohlvImportTbl.dataGridList.SelectedItem = row;
                    rohlvImportTbl.dataGridList.ScrollIntoView(row);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Zeile konnte nicht gefunden werden!" + Environment.NewLine + ex.Message, "Fehler beim suchen der Zeile");
            }
        }

        /// <summary>
        /// Lets the user pick a file and starts the import on a new thread, so the UI stays
        /// responsive while the file is parsed and the database is queried.
        /// </summary>
        private void CustomButton_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            
            var fileDialog = new Microsoft.Win32.OpenFileDialog();
            if (fileDialog.ShowDialog().Value)
            {
                
                var file = fileDialog.FileName;
                // The checkbox is read here on the UI thread and handed to the worker as a value,
                // because the worker thread cannot read the control itself.
                var dbAbgleich = cbxDBAbgleich.IsChecked;
                // Evaluation is always off from this button, so the "Abmess. Evalution" column is
                // never added on this path.
                var eval = false;
                
                Thread t = new Thread(() =>
                 {
                     ReadinFile(file, dbAbgleich, eval);

                 });
                t.Start();
            }
        }
        /// <summary>
        /// Parses an XCA file into JObjects, prefixing every row with ZuOr and Found counters that
        /// start at "0". With dbAbgleich set, it fills Found, ZuOr and PosNr from three database
        /// queries, run once per 1000 lines and once for the remainder. It then colours the rows
        /// and hands rows and columns to the import grid on the UI thread.
        /// </summary>
        private void ReadinFile(string filena, bool dbAbgleich, bool evaluieren)
        {
            // EndsWith with a string argument compares case-sensitively under the current culture,
            // so a name ending in ".XCA" is rejected here.
            if (!filena.EndsWith(".xca") && !filena.EndsWith(".xcax"))
            {
                MessageBox.Show("Eine XCA oder XCAX Datei wird benötigt", "Falsche Dateiendung");
                return;
            }
            List<string> lines;
            try
            {
                // All lines are read up front, so the line count is known for the progress bar. A
                // read failure shows the message and returns before the loading screen is opened.
                lines = File.ReadLines(filena).ToList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            Globals.LoadingScreen(true, 0, lines.Count, "Lese Datei", 0, 0);
            try
            {
                bool isNotFirstLine = false;
                List<string> headers = new List<string>();
                // Collects the distinct non-empty Codetext values of the current batch as a
                // comma-terminated list of quoted values, for example 'A1','B2', which is passed
                // as is to the two count queries.
                var teileitungnrs = "";
                var teileitungnrsList = new List<string>();
                var listeEntry = new List<JObject>();
                var lineCount = 0;
                List<string> AllrightBauteilIDs = new List<string>();
                foreach (var line in lines)
                {
                    // This counts the header line too, so a file with one header and 10 data rows
                    // ends with lineCount 11.
                    lineCount++;
                    var lineindex = lines.IndexOf(line);
                    if (!isNotFirstLine)
                    {
                        // The two synthetic columns come first, so the file's own columns begin at
                        // index 2. The data-row loop depends on that offset.
                        headers.Add("ZuOr");
                        headers.Add("Found");
                        headers.AddRange(line.Split('\t').ToList());
                        // List.Remove drops only the first empty entry. For a header line
                        // "A\tB\t", Split gives A, B and an empty string, and the trailing empty
                        // name is removed.
                        headers.Remove("");
                        if (evaluieren)
                        {
                            headers.Add("Abmess. Evalution");
                        }
                        if (dbAbgleich)
                        {
                            headers.Add("PosNr");
                        }
                        isNotFirstLine = true;
                    }
                    else
                    {
                        // Each cell goes to headers[index], starting at index 2. Cells past the
                        // file's own columns fall onto the appended headers: with matching on and
                        // evaluation off, an extra trailing empty cell lands in PosNr until a
                        // database match overwrites it. Once index reaches "Abmess. Evalution" it
                        // stops advancing, so every later cell is dropped.
                        var row = line.Split('\t').ToList();
                        var line1 = new JObject();
                        line1.Add("ZuOr", "0");
                        line1.Add("Found", "0");
                        var index = 2;
                        foreach (var s in row)
                        {
                            if(index < headers.Count && headers[index] != "Abmess. Evalution")
                            {
                                line1.Add(headers[index], s);
                                // This condition checks only the Codetext values already recorded
                                // in earlier rows of the batch, since the current row's value is
                                // recorded after its cells are read.
                                if (headers[index] == "Codetext" && !teileitungnrsList.Contains(line1["Codetext"].ToString()) && line1["Codetext"].ToString() != "")
                                {
                                    // Single quotes inside the value are doubled, so a value like
                                    // O'B is written as 'O''B'.
                                    teileitungnrs += "'" + s.Replace("'", "''") + "',";
                                }
                                if (headers[index] == "Allright_Bauteil_ID" && !AllrightBauteilIDs.Contains(line1["Allright_Bauteil_ID"].ToString()))
                                {
                                    AllrightBauteilIDs.Add(line1["Allright_Bauteil_ID"].ToString());
                                }
                                index++;
                            }
                            
                        }
                        listeEntry.Add(line1);
                        // Every data row must produce a Codetext key, because the ToString on a
                        // missing key throws here and the outer catch ends the whole import.
                        if (!teileitungnrsList.Contains(line1["Codetext"].ToString()) && line1["Codetext"].ToString() != "")
                        {
                            teileitungnrsList.Add(line1["Codetext"].ToString());
                        }

                        // Because lineCount includes the header, the first batch closes after 999
                        // data rows and every later batch after 1000. Without dbAbgleich, no query
                        // runs and the accumulators are not reset.
                        if(lineCount%1000 == 0)
                        {
                            if (dbAbgleich)
                            {
                                // Rows returned for a Codetext set Found to their Anzahl. FindAll
                                // searches the whole list, so rows from earlier batches with the
                                // same Codetext are updated again.
                                var rws = DatabaseHandler.GetRohLeistungsVerzeichnisVorhanden(teileitungnrs).Rows;

                                foreach (DataRow r in rws)
                                {
                                    var code = r.RowStringByColumnName("TeilleistungsNr");
                                    var anzahl = r.RowStringByColumnName("Anzahl");
                                    var it = listeEntry.FindAll(x => x["Codetext"].ToString() == code);

                                    it.ForEach(x => x["Found"] = anzahl);
                                    it.ForEach(x => listeEntry[listeEntry.IndexOf(x)] = x);
                                }

                                // Direct assignment counts work the same way but go into ZuOr,
                                // matched on AllplanText against Codetext.
                                var rws2 = DatabaseHandler.GetLeistungsverzeichnisDirektZuordnungAnzahl(teileitungnrs).Rows;

                                foreach (DataRow r in rws2)
                                {
                                    var code = r.RowStringByColumnName("AllplanText");
                                    var anzahl = r.RowStringByColumnName("Anzahl");
                                    var it = listeEntry.FindAll(x => x["Codetext"].ToString() == code);

                                    it.ForEach(x => x["ZuOr"] = anzahl);
                                    it.ForEach(x => listeEntry[listeEntry.IndexOf(x)] = x);
                                }

                                // An Hand der Allright Bauteil Liste herussuchen welcher Prefix dazu gehört 
                                var rws3 = DatabaseHandler.GetImportPosnrs(AllrightBauteilIDs).Rows;

                                // PosNr is matched on the component ID and the layer number
                                // together, so one component can get a different position number
                                // per layer.
                                foreach (DataRow r in rws3)
                                {
                                    var posn = r.RowStringByColumnName("PosNr");
                                    var allplanID = r.RowStringByColumnName("AllplanID");
                                    var AllplanSchicht = r.RowStringByColumnName("AllplanSchicht");
                                    var it = listeEntry.FindAll(x => x["Allright_Bauteil_ID"].ToString() == allplanID && x["Schichtnummer"].ToString() == AllplanSchicht);

                                    it.ForEach(x => x["PosNr"] = posn);
                                    it.ForEach(x => listeEntry[listeEntry.IndexOf(x)] = x);
                                }
                                Globals.LoadingScreen(true, lineCount, lines.Count, "Lese Datei - Verarbeite Datenbank Abfrage", 0, 0);
                                // The batch accumulators are emptied after the queries, so the
                                // next batch sends only newly seen codes and IDs.
                                teileitungnrs = "";
                                teileitungnrsList.Clear();
                                AllrightBauteilIDs.Clear();
                            }
                                
                        }
                   
                        Globals.LoadingScreen(true, lineindex + 1, lines.Count, "Lese Datei", 0, 0);
                    }
                }
                // Runs the same three queries for the rows left over after the last full batch.
                if (teileitungnrs != "" || AllrightBauteilIDs.Count > 0)
                {
               
                    if (dbAbgleich)
                    {
                 
                        var rws = DatabaseHandler.GetRohLeistungsVerzeichnisVorhanden(teileitungnrs).Rows;

                        foreach (DataRow r in rws)
                        {
                            var code = r.RowStringByColumnName("TeilleistungsNr");
                            var anzahl = r.RowStringByColumnName("Anzahl");
                            var it = listeEntry.FindAll(x => x["Codetext"].ToString() == code);

                            it.ForEach(x => x["Found"] = anzahl);
                            it.ForEach(x => listeEntry[listeEntry.IndexOf(x)] = x);
                        }

                        var rws2 = DatabaseHandler.GetLeistungsverzeichnisDirektZuordnungAnzahl(teileitungnrs).Rows;

                        foreach (DataRow r in rws2)
                        {
                            var code = r.RowStringByColumnName("AllplanText");
                            var anzahl = r.RowStringByColumnName("Anzahl");
                            var it = listeEntry.FindAll(x => x["Codetext"].ToString() == code);

                            it.ForEach(x => x["ZuOr"] = anzahl);
                            it.ForEach(x => listeEntry[listeEntry.IndexOf(x)] = x);
                        }
                        // An Hand der Allright Bauteil Liste herussuchen welcher Prefix dazu gehört 
                        var rws3 = DatabaseHandler.GetImportPosnrs(AllrightBauteilIDs).Rows;

                        foreach (DataRow r in rws3)
                        {
                            var posn = r.RowStringByColumnName("PosNr");
                            var allplanID = r.RowStringByColumnName("AllplanID");
                            var AllplanSchicht = r.RowStringByColumnName("AllplanSchicht");
                            var it = listeEntry.FindAll(x => x["Allright_Bauteil_ID"].ToString() == allplanID && x["Schichtnummer"].ToString() == AllplanSchicht);

                            it.ForEach(x => x["PosNr"] = posn);
                            it.ForEach(x => listeEntry[listeEntry.IndexOf(x)] = x);
                        }
                        Globals.LoadingScreen(true, lineCount, lines.Count, "Lese Datei - Verarbeite Datenbank Abfrage", 0, 0);
                        teileitungnrs = "";
                        AllrightBauteilIDs.Clear();
                    }

                }

                // ZuOr takes priority over Found: a row with ZuOr "2" and Found "5" gets only
                // IsGreen, and a row with ZuOr "0" and Found "5" gets IsLightGreen.
                listeEntry.ForEach(x =>
                {
                if (x["ZuOr"].ToString() != "0" && !x.ContainsKey("IsGreen"))
                        x.Add("IsGreen", true);
                if (x["Found"].ToString() != "0" && !x.ContainsKey("IsGreen") && !x.ContainsKey("IsLightGreen"))
                        x.Add("IsLightGreen", true);
                });

                // One left-aligned column is built for each header, including ZuOr, Found and the
                // appended columns.
                var KG1Columns = new List<Globals.ColumnData>();
                foreach (var s in headers)
                {
                    var cl = new Globals.ColumnData(s, s, DataGridContentStyle.DataContent_DataGrid_Left, 0f, true);
                    KG1Columns.Add(cl);
                }
                Globals.LoadingScreen(true, 0, 0, "Verarbeite Daten und fülle Liste", 0, 0);
                // The grid and the row counter are UI elements, so they are set through the
                // dispatcher from this worker thread.
                MainWindow.MainView.Dispatcher.Invoke((() =>
                {
                    rohlvImportTbl.SetupData(listeEntry, KG1Columns);
                    gridRowCount.Text = lineCount.ToString() + " Zeilen";
                }));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Reached after both success and a caught error, so the loading screen is always
            // closed once it has been opened.
            Globals.LoadingScreen(false, 0, 0, "", 0, 0);
        }

        /// <summary>
        /// Starts a comparison of a second file against the rows currently in the import grid.
        /// </summary>
        private void VergleichButtnClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var fileDialog = new Microsoft.Win32.OpenFileDialog();
            if (fileDialog.ShowDialog().Value)
            {
                // Takes the import's item list on the UI thread and hands it to the worker as the
                // baseline for the comparison.
                List<JObject> toDifferent = rohlvImportTbl.itemsSource;
                var file = fileDialog.FileName;
 
                Thread t = new Thread(() =>
                {
                    ReadinVergleich(file, toDifferent);

                });
                t.Start();
            }
        }
        /// <summary>
        /// Parses a second XCA file into JObjects using its own header line, with no synthetic
        /// columns. Each row is flagged IsRed if it has no baseline row with the same
        /// Allright_Bauteil_ID and Schichtnummer, or if any of the file's columns differs from that
        /// baseline row. The result goes into the comparison grid.
        /// </summary>
        private void ReadinVergleich(string filena, List<JObject> toDifferent)
        {
            if (!filena.EndsWith(".xca") && !filena.EndsWith(".xcax"))
            {
                MessageBox.Show("Eine XCA oder XCAX Datei wird benötigt", "Falsche Dateiendung");
                return;
            }
            List<string> lines;
            try
            {
                lines = File.ReadLines(filena).ToList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            Globals.LoadingScreen(true, 0, lines.Count, "Lese Datei", 0, 0);
            try
            {
                bool isNotFirstLine = false;
                List<string> headers = new List<string>();
                var teileitungnrs = "";
                var schichtnrs = "";
                var listeEntry = new List<JObject>();
                List<JObject> transfterNAppen = new List<JObject>();
                var lineCount = 0;
                foreach (var line in lines)
                {
                    lineCount++;
                    var lineindex = lines.IndexOf(line);
                    if (!isNotFirstLine)
                    {
                        headers = line.Split('\t').ToList();
                        headers.Remove("");
                        isNotFirstLine = true;
                    }
                    else
                    {
                        var row = line.Split('\t').ToList();
                        var line1 = new JObject();
                        var i = 0;
                        foreach (var s in row)
                        {
                            if (i < headers.Count)
                            {
                                line1.Add(headers[i], s);
                                if (headers[i] == "Allright_Bauteil_ID")
                                {
                                    // These quoted lists are only used afterwards to check whether
                                    // rows are still pending, not in a query.
                                    teileitungnrs += "'" + s + "',";
                                }
                                if(headers[i] == "Schichtnummer")
                                {
                                    schichtnrs += "'" + s + "',";
                                }
                                i++;
                            }

                        }
                        //Finde Zeile mit ALR und Schicht im bestehenden Import!
                       var bauID = line1["Allright_Bauteil_ID"].ToString();
                       var schicht = line1["Schichtnummer"].ToString();

                        // Only the first baseline row with this ID and layer is compared, so
                        // duplicate baseline rows after it are never checked.
                        var bestehendenZeile = toDifferent.Find(x => x["Allright_Bauteil_ID"].ToString() == bauID && x["Schichtnummer"].ToString() == schicht);
                        if (bestehendenZeile == null)
                        {
                            //Wenn im XCA nicht vorhanden in den DB dann zeichne jene rot
                            line1.Add("IsRed", true);
                        }
                        else
                        {
                            int indec = 0;
                            // Compares only the columns of the new file, so baseline-only columns
                            // such as ZuOr or Found never make a row red. The first difference
                            // flags the row and stops the loop.
                            foreach (var s in headers)
                            {
                                if (indec < headers.Count)
                                {
                                    // The null-conditional operators turn a key missing on one
                                    // side into null. For example, a column absent from the
                                    // baseline but holding "5" in the file compares null with "5"
                                    // and flags the row.
                                    if (line1[s]?.ToString() != bestehendenZeile[s]?.ToString())
                                    {
                                        line1.Add("IsRed", true);
                                        //Dann ist es in der XCA Liste anders und wird gerendert
                                        break;
                                    }
                                    indec++;
                                }
                            }
                        }


                        // Rows are buffered and moved into the result list every 1000 lines. The
                        // check below moves any rows still pending at the end.
                        transfterNAppen.Add(line1);


                        if (lineCount % 1000 == 0)
                        {
                            listeEntry.AddRange(transfterNAppen);
                            transfterNAppen.Clear();
                            teileitungnrs = "";
                            schichtnrs = "";
                        }




                        Globals.LoadingScreen(true, lineindex + 1, lines.Count, "Lese Datei", 0, 0);
                    }
                }
                // The ID list is non-empty exactly when rows were added after the last flush,
                // because every row appends its ID.
                if (teileitungnrs != "")
                {
                    listeEntry.AddRange(transfterNAppen);
                    transfterNAppen.Clear();
                    teileitungnrs = "";
                    schichtnrs = "";
                }

                var KG1Columns = new List<Globals.ColumnData>();
                foreach (var s in headers)
                {
                    var cl = new Globals.ColumnData(s, s, DataGridContentStyle.DataContent_DataGrid_Left, 0f, true);
                    KG1Columns.Add(cl);
                }
                Globals.LoadingScreen(true, 0, 0, "Verarbeite Daten und fülle Liste", 0, 0);
                // Fills the comparison grid and makes its panel visible on the UI thread.
                MainWindow.MainView.Dispatcher.Invoke((() =>
                {
                    rohLvImportVergleich.SetupData(listeEntry, KG1Columns);
                    vergleich.Visibility = Visibility.Visible;
                }));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            Globals.LoadingScreen(false, 0, 0, "", 0, 0);
        }

        /// <summary>
        /// Opens a save dialog limited to .xca. The actual export starts in the FileOk handler once
        /// a name has been confirmed.
        /// </summary>
        private void CustomButton_MouseDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var saveFileDialog = new Microsoft.Win32.SaveFileDialog
            {

                Filter = "xca (*.xca)|*.xca",
                DefaultExt = ".xca"
            };

            saveFileDialog.FileOk += new CancelEventHandler(Dialog_FileOk);
            saveFileDialog.ShowDialog();
        }

        private void Dialog_FileOk(object sender, CancelEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog test = (Microsoft.Win32.SaveFileDialog)sender;
            test.Title = "XCA Speichern";
            Console.WriteLine(test.FileName);
            var file = test.FileName;
            // Exports to the file name chosen in the dialog.
            ExportXCA(file);


        }

        /// <summary>
        /// Writes the import grid to a tab-separated file, using the grid's column headers as both
        /// the header line and the keys for each row.
        /// </summary>
        private void ExportXCA(string file)
        {
            // Items and column headers are copied on the UI thread before the worker starts,
            // because the worker thread cannot read the grid.
            var items = rohlvImportTbl.itemsSource.ToList();
            var filePath = Path.Combine(file);
            // Every write below appends, so an existing file is deleted first to avoid adding to
            // its old content.
            if (File.Exists(filePath))
                File.Delete(filePath);
            var cols = new List<string>();
            foreach (var c in rohlvImportTbl.dataGridList.Columns.ToList())
                cols.Add(c.Header.ToString());
            Thread t = new Thread(() =>
            {



                // Each line, the header line included, ends with a tab before the newline. On
                // import, the empty name this creates in the header line is removed again by
                // List.Remove.
                string row = "";
                foreach (var col in cols)
                {
                    row += col + "\t";
                }
                row += Environment.NewLine;
                File.AppendAllText(filePath, row);
                Globals.LoadingScreen(true, 0, items.Count, "Versuche Export", 0, 0);
                for (int i = 0; i < items.Count; i++)
                {
                    row = "";
                    foreach (var col in cols)
                    {
                        // A column missing from an item becomes an empty cell, because
                        // null?.ToString() is null and concatenating null adds nothing.
                        row += items[i][col]?.ToString() + "\t";
                    }
                    row += Environment.NewLine;
                    File.AppendAllText(filePath, row);
                    Globals.LoadingScreen(true, i, items.Count, "Versuche Export", 0, 0);

                }
                // Closes the loading screen after the last row has been appended.
                Globals.LoadingScreen(false, 0, 0, "", 0, 0);
            });
            t.Start();
        }
    }
}
