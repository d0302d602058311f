/*
 * Writes a list of JSON rows to a single-sheet workbook via IronXL. Each row becomes one sheet
 * row, and each column description picks a property by name and sets number, yes/no and colour
 * handling. After the cells are filled, the code adds an autofilter, auto-sizes every column, and
 * applies optional column groups, horizontal two-cell merges and a freeze pane before saving.
 * Progress goes out through the static OnProgressUpdate event during the data and layout phases.
 * Any exception is logged and turns into a false return.
 */
using ExtensionMethods;
using IronXL;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace KostenberechnungWPF
{
    public static class ExcelExportClass
    {
        public static event ProgressUpdate OnProgressUpdate;
        public delegate void ProgressUpdate(Progress e);

        public class ExcelColumnProperties
        {
            public string Name { get; set; }
            public IronXL.Styles.HorizontalAlignment Alignment { get; set; }
            public bool isNumeric { get; set; }
            public ExcelValueType Typ { get; set; }
            public bool Filter { get; set; }
        }
        
        /// <summary>
        /// Rows start at sheet row 0 with no header row, and column index equals position in
        /// columns. Every row must hold every column name, since a missing property makes ToString
        /// throw and the export returns false. rowColor must not be null.
        /// </summary>
        public static bool ExportExcel(ExcelFileFormat excelFormat, string fileName, List<ExcelColumnProperties> columns, List<JObject> rows, Dictionary<string, System.Drawing.Color> rowColor, int freezePan = -1, List<string> grouping = null, Dictionary<string,string> mergeList = null) {
            try
            {
                WorkBook wb = WorkBook.Create(excelFormat);

                WorkSheet sheet = wb.CreateWorkSheet("test");

                int recordCounter = 0;
                int currentCount = 0;
                int total = rows.Count;
                foreach (JObject obj in rows)
                {
                    // Reported before incrementing, so Current runs from 0 to total - 1 in this
                    // phase.
                    OnProgressUpdate?.Invoke(new Progress("Verarbeite Daten...",currentCount,total));
                    currentCount++;
                    foreach (ExcelColumnProperties props in columns)
                    {
                        var column = columns.IndexOf(props);


                        // The value is first written as text; the numeric and Bool2Text steps
                        // below may overwrite it.
                        sheet.SetCellValue(recordCounter, column, obj[props.Name].ToString());

                        IronXL.Cell cell = sheet.GetCellAt(recordCounter, column);
                        cell.Style.Font.Name = "Arial";
                        cell.Style.Font.Height = 10;

                        if (props.isNumeric)
                        {
                            // Only isNumeric triggers number formatting; Typ = Numeric alone does
                            // not.
                            CheckForDouble(obj[props.Name].ToString(),cell);
                        }
                        // Applied after the numeric check. Exactly "True" or "False" is replaced
                        // by Ja or Nein, and other text stays as written.
                        if (props.Typ == ExcelValueType.Bool2Text) {
                            if (obj[props.Name].ToString() == "True")
                            {
                                sheet.SetCellValue(recordCounter, column, "Ja");

                            }
                            else if (obj[props.Name].ToString() == "False")
                            {
                                sheet.SetCellValue(recordCounter, column, "Nein");

                            }
                        }
                        // Colour keys use zero-based sheet coordinates, e.g. the third row's
                        // second column is looked up as "R2:C1".
                        var color = "R"+recordCounter.ToString()+":C"+column.ToString();
                        if (rowColor.ContainsKey(color)) {
                            SetCellColor(cell, rowColor[color]);
                        }
                        SetCellBorder(cell, IronXL.Styles.BorderType.Thin, System.Drawing.Color.Black);



                    }
                    recordCounter += 1;
                }


                currentCount = 0;
                total = columns.Count;
                OnProgressUpdate?.Invoke(new Progress("Erstelle Filter und Gruppen...", currentCount, total));
                // Row count and last column index come from the data just written.
                sheet.SetAutoFilter(1, recordCounter, 0, columns.Count - 1);
                foreach (ExcelColumnProperties props in columns)
                {
                    // Update Progressbar
                    OnProgressUpdate?.Invoke(new Progress("Erstelle Filter und Gruppen...", currentCount, total));
                    currentCount++;

                    var column = columns.IndexOf(props);
                    sheet.AutoSizeColumn(column);
                }
                if (grouping != null)
                {
                    foreach (string str in grouping)
                    {
                        // Each entry is "start|end" in column indices, e.g. "2|4" groups columns 2
                        // through 4. A malformed entry throws and fails the whole export.
                        string[] args = str.Split('|');

                        string start = args[0];
                        string end = args[1];

                        sheet.GroupColumns(int.Parse(start), int.Parse(end));
                    }
                }

                if (mergeList != null) {
                    foreach (string str in mergeList.Keys)
                    {
                        string val = mergeList[str];
                        // The dictionary key is ignored. The value "R{row}:C{col}" names a cell
                        // that is merged with its right neighbour, e.g. "R0:C3" merges (0,3) with
                        // (0,4).
                        string[] args = val.Split(':');

                        string frm = args[0];
                        string to = args[1];

                        Cell cella = sheet.GetCellAt(int.Parse(frm.Replace("R", "")), int.Parse(to.Replace("C", "")));
                        Cell cella2 = sheet.GetCellAt(int.Parse(frm.Replace("R", "")), int.Parse(to.Replace("C", "")) + 1);

                        sheet.Merge(cella.AddressString + ":" + cella2.AddressString);
                    }
                }
                // Defaults to -1, so no pane is frozen unless a positive value is passed.
                if (freezePan > 0)
                {
                    sheet.CreateFreezePane(freezePan, recordCounter);
                }

                wb.SaveAs(fileName);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Globals.WriteToLog(e, "ExportExcel");
                return false;

            }

            return true;
        }
        /// <summary>
        /// Progress message with the current step and the step count of the running phase.
        /// </summary>
        public class Progress {
            public Progress(string nt,int cur, int max) {
                InputText = nt;
                Current = cur;
                Maximum = max;
            }
            
            public string InputText { get; set; }
            public int Current { get; set; }
            public int Maximum { get; set; }
        }

        private static void SetCellBorder(IronXL.Cell cell,IronXL.Styles.BorderType border, System.Drawing.Color borderColor)
        {

            cell.Style.TopBorder.Type = border;
            cell.Style.BottomBorder.Type = border;
            cell.Style.LeftBorder.Type = border;
            cell.Style.RightBorder.Type = border;

            cell.Style.TopBorder.SetColor(borderColor);
            cell.Style.BottomBorder.SetColor(borderColor);
            cell.Style.LeftBorder.SetColor(borderColor);
            cell.Style.RightBorder.SetColor(borderColor);


        }

        private static void SetCellColor(Cell cell, System.Drawing.Color color) {
            cell.Style.SetBackgroundColor(color);
        }

        /// <summary>
        /// Parses with the current culture. On success the cell gets a real number with two
        /// decimals and right alignment; otherwise the text value stays.
        /// </summary>
        private static bool CheckForDouble(string en, Cell cell) {
            double ergebnis = 0;
            if (double.TryParse(en, out ergebnis)) {
                cell.FormatString = "##,##0.00";
                cell.DoubleValue = ergebnis;
                cell.Style.HorizontalAlignment = IronXL.Styles.HorizontalAlignment.Right;

                return true;
            }

            return false;
        }
        /// <summary>
        /// Only Bool2Text is checked by ExportExcel.
        /// </summary>
        public enum ExcelValueType {
            Text = 0,
            Numeric = 1,
            Währung = 2,
            Bool = 3,
            Bool2Text = 4
        }
    }
}
