// Stand-in for IronXL (not served): only the types and members 003 calls (ExcelExportClass,
// Sites/Admin__bersicht), doing the work with ClosedXML. Rows and columns are 0-based, as in IronXL.
using System;
using System.Drawing;
using ClosedXML.Excel;

namespace IronXL
{
    public enum ExcelFileFormat
    {
        XLSX
    }

    public class WorkBook
    {
        private readonly XLWorkbook workbook = new XLWorkbook();

        public WorkBook(ExcelFileFormat format)
        {
        }

        public static WorkBook Create(ExcelFileFormat format)
        {
            return new WorkBook(format);
        }

        public WorkSheet CreateWorkSheet(string name)
        {
            return new WorkSheet(workbook.Worksheets.Add(name));
        }

        /// <summary>
        /// Writes the workbook as .xlsx (ClosedXML writes no .xls).
        /// </summary>
        public void SaveAs(string fileName)
        {
            workbook.SaveAs(fileName);
        }
    }

    public class WorkSheet
    {
        private readonly IXLWorksheet sheet;

        internal WorkSheet(IXLWorksheet sheet)
        {
            this.sheet = sheet;
        }

        public void SetCellValue(int row, int column, string value)
        {
            sheet.Cell(row + 1, column + 1).Value = value;
        }

        public Cell GetCellAt(int row, int column)
        {
            return new Cell(sheet.Cell(row + 1, column + 1));
        }

        public void SetAutoFilter(int firstRow, int lastRow, int firstColumn, int lastColumn)
        {
            sheet.Range(firstRow + 1, firstColumn + 1, Math.Max(firstRow, lastRow) + 1, Math.Max(firstColumn, lastColumn) + 1).SetAutoFilter();
        }

        public void AutoSizeColumn(int column)
        {
            sheet.Column(column + 1).AdjustToContents();
        }

        public void GroupColumns(int firstColumn, int lastColumn)
        {
            sheet.Columns(firstColumn + 1, lastColumn + 1).Group();
        }

        /// <summary>
        /// Merges a range given as "A1:B1".
        /// </summary>
        public void Merge(string range)
        {
            sheet.Range(range).Merge();
        }

        public void CreateFreezePane(int columns, int rows)
        {
            sheet.SheetView.Freeze(rows, columns);
        }
    }

    public class Cell
    {
        private readonly IXLCell cell;

        internal Cell(IXLCell cell)
        {
            this.cell = cell;
            Style = new Styles.Style(cell.Style);
        }

        public Styles.Style Style { get; }

        public string AddressString => cell.Address.ToString();

        public string FormatString
        {
            get => cell.Style.NumberFormat.Format;
            set => cell.Style.NumberFormat.Format = value;
        }

        public double DoubleValue
        {
            get => cell.GetDouble();
            set => cell.Value = value;
        }
    }
}

namespace IronXL.Styles
{
    public enum HorizontalAlignment
    {
        Left,
        Right
    }

    public enum BorderType
    {
        Thin
    }

    public class Style
    {
        private readonly IXLStyle style;

        internal Style(IXLStyle style)
        {
            this.style = style;
            Font = new Font(style.Font);
            TopBorder = new Border(style.Border, XLBorder.Top);
            BottomBorder = new Border(style.Border, XLBorder.Bottom);
            LeftBorder = new Border(style.Border, XLBorder.Left);
            RightBorder = new Border(style.Border, XLBorder.Right);
        }

        public Font Font { get; }
        public Border TopBorder { get; }
        public Border BottomBorder { get; }
        public Border LeftBorder { get; }
        public Border RightBorder { get; }

        public HorizontalAlignment HorizontalAlignment
        {
            set => style.Alignment.Horizontal = value == HorizontalAlignment.Left ? XLAlignmentHorizontalValues.Left : XLAlignmentHorizontalValues.Right;
        }

        public void SetBackgroundColor(Color color)
        {
            style.Fill.BackgroundColor = XLColor.FromArgb(color.A, color.R, color.G, color.B);
        }
    }

    public class Font
    {
        private readonly IXLFont font;

        internal Font(IXLFont font)
        {
            this.font = font;
        }

        public string Name
        {
            get => font.FontName;
            set => font.FontName = value;
        }

        /// <summary>
        /// Size in points.
        /// </summary>
        public double Height
        {
            get => font.FontSize;
            set => font.FontSize = value;
        }
    }

    internal enum XLBorder
    {
        Top,
        Bottom,
        Left,
        Right
    }

    public class Border
    {
        private readonly IXLBorder border;
        private readonly XLBorder side;

        internal Border(IXLBorder border, XLBorder side)
        {
            this.border = border;
            this.side = side;
        }

        public BorderType Type
        {
            // The assigned value is ignored and the side always becomes thin, whereas IronXL
            // applies the given border type.
            set
            {
                XLBorderStyleValues v = XLBorderStyleValues.Thin;
                if (side == XLBorder.Top) border.TopBorder = v;
                if (side == XLBorder.Bottom) border.BottomBorder = v;
                if (side == XLBorder.Left) border.LeftBorder = v;
                if (side == XLBorder.Right) border.RightBorder = v;
            }
        }

        public void SetColor(Color color)
        {
            XLColor c = XLColor.FromArgb(color.A, color.R, color.G, color.B);
            if (side == XLBorder.Top) border.TopBorderColor = c;
            if (side == XLBorder.Bottom) border.BottomBorderColor = c;
            if (side == XLBorder.Left) border.LeftBorderColor = c;
            if (side == XLBorder.Right) border.RightBorderColor = c;
        }
    }
}
