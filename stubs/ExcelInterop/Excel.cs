// Stand-in for Excel through Office interop (Microsoft.Office.Interop.Excel, a host program that
// can't be had here): a plain stand-in with only the types and members 003 calls
// (Sites/PlanungskennwerteSeite, Sites/HOAIRechnerSeite, Windows/Export_Tabelle). It does no work:
// no workbook is read or written, values read are null and counts are 0.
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
        public Workbook Open(string Filename, params object[] options)
        {
            return new Workbook();
        }

        public Workbook Add()
        {
            return new Workbook();
        }
    }

    public class Workbook
    {
        public Sheets Worksheets = new Sheets();
        public bool Saved { get; }

        public void SaveAs(string Filename, params object[] options)
        {
        }

        public void Close(params object[] options)
        {
        }
    }

    public class Sheets
    {
        public int Count { get; }

        public Worksheet this[int index] => new Worksheet();

        public Worksheet Add()
        {
            return new Worksheet();
        }
    }

    public class _Worksheet
    {
        public string Name { get; set; }
        public Range UsedRange => new Range();
        public Range Cells => new Range();
        public Range Columns => new Range();
        public RangeByAddress Range => new RangeByAddress();

        public void SaveAs(string Filename)
        {
        }
    }

    public class Worksheet : _Worksheet
    {
    }

    public class RangeByAddress
    {
        public Range this[string address] => new Range();
    }

    public class RangeResize
    {
        public Range this[int rows, int columns] => new Range();
    }

    public class Range
    {
        public int Count { get; }
        public Range Rows => this;
        public Range EntireRow => this;
        public RangeResize Resize => new RangeResize();
        public Range Cells => this;

        public object this[int row, int column]
        {
            get => new Range();
            set { }
        }

        public dynamic Value
        {
            get => null;
            set { }
        }

        public dynamic Value2 => null;

        public void AutoFit()
        {
        }
    }

    /// <summary>
    /// Excel's get_Value()/set_Value().
    /// </summary>
    public static class RangeValue
    {
        public static dynamic get_Value(this Range range)
        {
            return null;
        }

        public static void set_Value(this Range range, object value)
        {
        }
    }
}
