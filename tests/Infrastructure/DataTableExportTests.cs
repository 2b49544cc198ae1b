/*
 * Writes the same records to an .xlsx file through a DataTable and to a .csv file straight from
 * the objects. Both files are then read back. The checks show that headings come from Display
 * names, NotMapped properties are left out, and CSV quoting holds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;
using System.Linq;
using Infrastructure;
using OfficeOpenXml;
using Xunit;

namespace Tests.Infrastructure
{
    public class DataTableExportTests
    {
        public class Record
        {
            [Display(Name = "Voltage, V")] public double? Voltage { get; set; }
            public string Note { get; set; }
            /// <summary>
            /// This property appears in neither output, which is why the sheet has no third
            /// heading.
            /// </summary>
            [NotMapped] public int Hidden { get; set; }
        }

        [Fact]
        public void RecordsExportToExcelAndCsvWithDisplayNames()
        {
            var rows = new List<Record> { new Record { Voltage = 1.5, Note = "a\"b" }, new Record { Note = "x" } };
            var xlsx = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            // The CSV shares the random name, so both files can be found again and deleted at the
            // end.
            var csv = Path.ChangeExtension(xlsx, ".csv");

            DataTableExport.DataToExcel(rows.ListGenuricConvertToDataTable(), xlsx);
            DataTableExport.DataToCsv(rows.Cast<object>(), csv);

            // The heading is quoted because it holds a comma, the embedded quote is doubled, and
            // the null Voltage becomes an empty first field.
            Assert.Equal(new[] { "\"Voltage, V\",Note", "1.5,\"a\"\"b\"", ",x" }, File.ReadAllLines(csv));
            using (var package = new ExcelPackage(new FileInfo(xlsx)))
            {
                var sheet = package.Workbook.Worksheets.First();
                Assert.Equal(("Voltage, V", 1.5, null), (sheet.Cells[1, 1].Value, sheet.Cells[2, 1].Value, sheet.Cells[1, 3].Value));
            }
            File.Delete(xlsx);
            File.Delete(csv);
        }
    }
}
