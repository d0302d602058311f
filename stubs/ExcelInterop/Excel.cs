// Stand-in for Excel through Office interop (Microsoft.Office.Interop.Excel, a host program that
// can't be had here): only the types and members 003 calls (Sites/PlanungskennwerteSeite,
// Sites/HOAIRechnerSeite, Windows/Export_Tabelle). Workbooks are read and written with ClosedXML
// (an .xls is read through ExcelDataReader into a new workbook); as in Excel, Cells[row, column]
// is 1-based and relative to the range it is taken from.
using System;
using System.IO;
using ClosedXML.Excel;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlPlatform { xlWindows }
    public enum XlFileFormat { xlOpenXMLWorkbook }
    public enum XlSaveAsAccessMode { xlNoChange }

    public class Application
    {
        public Workbooks Workbooks = new Workbooks();
        public bool ScreenUpdating { get; set; }
        public bool DisplayAlerts { get; set; }

        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        /// <summary>
        /// Opens the file; the further Excel options (read-only, format, …) are not needed here.
        /// </summary>
        public Workbook Open(string Filename, params object[] options)
        {
            if (!Filename.EndsWith(".xls", StringComparison.OrdinalIgnoreCase))
                return new Workbook(new XLWorkbook(Filename));
            XLWorkbook wb = new XLWorkbook();
            using (FileStream stream = File.OpenRead(Filename))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateBinaryReader(stream))
            {
                do
                {
                    IXLWorksheet ws = wb.AddWorksheet(reader.Name);
                    for (int row = 1; reader.Read(); row++)
                        for (int column = 0; column < reader.FieldCount; column++)
                            if (reader.GetValue(column) != null)
                                ws.Cell(row, column + 1).Value = XLCellValue.FromObject(reader.GetValue(column));
                } while (reader.NextResult());
            }
            return new Workbook(wb);
        }

        public Workbook Add()
        {
            XLWorkbook wb = new XLWorkbook();
            wb.AddWorksheet("Tabelle1");
            return new Workbook(wb);
        }
    }

    public class Workbook
    {
        private readonly XLWorkbook workbook;
        public Sheets Worksheets;
        public bool Saved { get; private set; }

        internal Workbook(XLWorkbook wb)
        {
            workbook = wb;
            Worksheets = new Sheets(wb);
        }

        public void SaveAs(string Filename, params object[] options)
        {
            workbook.SaveAs(Filename);
            Saved = true;
        }

        public void Close(params object[] options)
        {
            workbook.Dispose();
        }
    }

    public class Sheets
    {
        private readonly XLWorkbook workbook;

        internal Sheets(XLWorkbook wb)
        {
            workbook = wb;
        }

        public int Count => workbook.Worksheets.Count;

        public Worksheet this[int index] => new Worksheet(workbook.Worksheet(index));

        public Worksheet Add()
        {
            return new Worksheet(workbook.AddWorksheet());
        }
    }

    public class _Worksheet
    {
        internal readonly IXLWorksheet sheet;

        internal _Worksheet(IXLWorksheet ws)
        {
            sheet = ws;
        }

        public string Name { get => sheet.Name; set => sheet.Name = value; }

        /// <summary>
        /// The used cells, from A1 when the sheet is empty.
        /// </summary>
        public Range UsedRange
        {
            get
            {
                IXLRange used = sheet.RangeUsed();
                if (used == null)
                    return new Range(sheet, 1, 1, 1, 1);
                return new Range(sheet, used.FirstRow().RowNumber(), used.FirstColumn().ColumnNumber(),
                    used.LastRow().RowNumber(), used.LastColumn().ColumnNumber());
            }
        }

        public Range Cells => new Range(sheet, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber);

        public Range Columns => new Range(sheet, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber);

        /// <summary>
        /// Range["A1"]
        /// </summary>
        public RangeByAddress Range => new RangeByAddress(sheet);

        /// <summary>
        /// Saves the workbook the sheet belongs to.
        /// </summary>
        public void SaveAs(string Filename)
        {
            sheet.Workbook.SaveAs(Filename);
        }
    }

    public class Worksheet : _Worksheet
    {
        internal Worksheet(IXLWorksheet ws) : base(ws)
        {
        }
    }

    public class RangeByAddress
    {
        private readonly IXLWorksheet sheet;

        internal RangeByAddress(IXLWorksheet ws)
        {
            sheet = ws;
        }

        public Range this[string address]
        {
            get
            {
                IXLCell cell = sheet.Cell(address);
                return new Range(sheet, cell.Address.RowNumber, cell.Address.ColumnNumber, cell.Address.RowNumber, cell.Address.ColumnNumber);
            }
        }
    }

    public class RangeResize
    {
        private readonly Range range;

        internal RangeResize(Range r)
        {
            range = r;
        }

        public Range this[int rows, int columns] => new Range(range.sheet, range.row1, range.col1, range.row1 + rows - 1, range.col1 + columns - 1);
    }

    public class Range
    {
        internal readonly IXLWorksheet sheet;
        internal readonly int row1, col1, row2, col2;

        internal Range(IXLWorksheet ws, int r1, int c1, int r2, int c2)
        {
            sheet = ws;
            row1 = r1;
            col1 = c1;
            row2 = r2;
            col2 = c2;
        }

        /// <summary>
        /// The number of cells; of Rows the number of rows.
        /// </summary>
        public int Count => (row2 - row1 + 1) * (col2 - col1 + 1);

        public Range Rows => new Range(sheet, row1, 1, row2, 1);

        public Range EntireRow => new Range(sheet, row1, 1, row1, Math.Max(col2, sheet.LastColumnUsed()?.ColumnNumber() ?? 1));

        public RangeResize Resize => new RangeResize(this);

        /// <summary>
        /// The range itself, indexed by Cells[row, column].
        /// </summary>
        public Range Cells => this;

        /// <summary>
        /// The cell at row and column inside this range (1-based); assigning sets its value.
        /// </summary>
        public object this[int row, int column]
        {
            get => new Range(sheet, row1 + row - 1, col1 + column - 1, row1 + row - 1, col1 + column - 1);
            set => SetCell(row1 + row - 1, col1 + column - 1, value);
        }

        /// <summary>
        /// One cell gives its value (null when empty); more cells give an object[rows, columns].
        /// </summary>
        public dynamic Value
        {
            get
            {
                if (row1 == row2 && col1 == col2)
                    return GetCell(row1, col1);
                object[,] values = new object[row2 - row1 + 1, col2 - col1 + 1];
                for (int r = row1; r <= row2; r++)
                    for (int c = col1; c <= col2; c++)
                        values[r - row1, c - col1] = GetCell(r, c);
                return values;
            }
            set
            {
                if (value is object[,] values)
                {
                    for (int r = 0; r < values.GetLength(0) && row1 + r <= row2; r++)
                        for (int c = 0; c < values.GetLength(1) && col1 + c <= col2; c++)
                            SetCell(row1 + r, col1 + c, values[r, c]);
                    return;
                }
                for (int r = row1; r <= row2; r++)
                    for (int c = col1; c <= col2; c++)
                        SetCell(r, c, value);
            }
        }

        public dynamic Value2 => Value;

        public void AutoFit()
        {
            sheet.Columns().AdjustToContents();
        }

        private object GetCell(int row, int column)
        {
            XLCellValue v = sheet.Cell(row, column).Value;
            if (v.IsBlank) return null;
            if (v.IsNumber) return v.GetNumber();
            if (v.IsBoolean) return v.GetBoolean();
            if (v.IsDateTime) return v.GetDateTime();
            return v.ToString();
        }

        private void SetCell(int row, int column, object value)
        {
            sheet.Cell(row, column).Value = value == null ? Blank.Value : XLCellValue.FromObject(value);
        }
    }

    /// <summary>
    /// Excel's get_Value()/set_Value(): the same as reading and writing Range.Value.
    /// </summary>
    public static class RangeValue
    {
        public static dynamic get_Value(this Range range)
        {
            return range.Value;
        }

        public static void set_Value(this Range range, object value)
        {
            range.Value = value;
        }
    }
}
