/*
 * Two export paths. DataToExcel loads a DataTable into a single worksheet named Data, replaces its
 * header row with the column captions and formats the date columns. DataToCsv first turns the row
 * objects into a DataTable with ListGenuricConvertToDataTable, so both outputs share one column
 * layout, and then writes comma-separated lines, quoting only the fields that need it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using OfficeOpenXml;

namespace Infrastructure
{
    /// <summary>
    /// Writes records to an Excel workbook (EPPlus 4.5.3.3) or a CSV file, replacing the file.
    /// </summary>
    public static class DataTableExport
    {
        public static void DataToExcel(DataTable table, string fileName)
        {
            var file = new FileInfo(fileName);
            // Deleting first means the package starts from an empty workbook rather than from the
            // sheets of the old file.
            if (file.Exists)
                file.Delete();
            using (var package = new ExcelPackage(file))
            {
                var sheet = package.Workbook.Worksheets.Add("Data");
                // Passing true writes the column names to row 1, so the data starts at row 2.
                sheet.Cells["A1"].LoadFromDataTable(table, true);
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    // Row 1 is overwritten with each Caption, which differs from ColumnName only
                    // when a caption was set.
                    sheet.Cells[1, i + 1].Value = table.Columns[i].Caption;
                    // Only DateTime columns get a display format; without one, Excel shows the
                    // stored dates as plain serial numbers.
                    if (table.Columns[i].DataType == typeof(DateTime))
                        sheet.Column(i + 1).Style.Numberformat.Format = "yyyy-mm-dd hh:mm:ss";
                }
                package.Save();
            }
        }

        /// <summary>
        /// The same columns as the Excel export; numbers with a point, UTF-8 with a BOM so that
        /// Excel reads the headers right.
        /// </summary>
        public static void DataToCsv(IEnumerable<object> rows, string fileName)
        {
            var table = rows.ToList().ListGenuricConvertToDataTable();
            var sb = new StringBuilder();
            // The header line is built from the captions, matching the Excel header.
            sb.AppendLine(string.Join(",", table.Columns.Cast<DataColumn>().Select(c => CsvField(c.Caption))));
            foreach (DataRow row in table.Rows)
            {
                // Dates use a fixed pattern. Other values use the invariant culture, so 1.5 stays
                // 1.5 on machines whose decimal separator is a comma, and DBNull becomes an empty
                // field.
                sb.AppendLine(string.Join(",", row.ItemArray.Select(v => CsvField(v is DateTime d
                    ? d.ToString("yyyy-MM-dd HH:mm:ss")
                    : Convert.ToString(v, CultureInfo.InvariantCulture)))));
            }
            File.WriteAllText(fileName, sb.ToString(), new UTF8Encoding(true));
        }

        /// <summary>
        /// Quotes a field only when it contains a comma, a quote or a line break, and doubles the
        /// inner quotes, so a"b is written as "a""b".
        /// </summary>
        private static string CsvField(string text)
        {
            return text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0
                ? "\"" + text.Replace("\"", "\"\"") + "\""
                : text;
        }
    }
}
