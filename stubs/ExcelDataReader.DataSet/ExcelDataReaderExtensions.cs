// Stand-in for ExcelDataReader.DataSet (not served here): the one call 003 makes,
// IExcelDataReader.AsDataSet(), written on ExcelDataReader 3.6.0. Every sheet becomes a
// DataTable named after the sheet, with object columns "Column0", "Column1", ... and every row
// as data (no header row), the cells as the reader returns them (empty cells DBNull).
using System;
using System.Data;

namespace ExcelDataReader
{
    public static class ExcelDataReaderExtensions
    {
        public static DataSet AsDataSet(this IExcelDataReader self)
        {
            DataSet result = new DataSet();
            self.Reset();
            do
            {
                DataTable table = new DataTable(self.Name);
                while (self.Read())
                {
                    while (table.Columns.Count < self.FieldCount)
                        table.Columns.Add("Column" + table.Columns.Count, typeof(object));
                    DataRow row = table.NewRow();
                    for (int i = 0; i < self.FieldCount; i++)
                        row[i] = self.GetValue(i) ?? DBNull.Value;
                    table.Rows.Add(row);
                }
                result.Tables.Add(table);
            } while (self.NextResult());
            return result;
        }
    }
}
