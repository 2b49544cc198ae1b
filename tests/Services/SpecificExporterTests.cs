/*
 * Ph1000AutoTestResltToExcel writes a header with the model name and serial number, then one
 * five-row block per auto-test result on Sheet1. A failed result is coloured red. The test reads
 * the saved file back with EPPlus.
 */
using System.Drawing;
using System.IO;
using Domin.Mods;
using OfficeOpenXml;
using Services.Concrete;
using Xunit;

namespace Tests.Services
{
    public class SpecificExporterTests
    {
        [Fact]
        public void EachResultGetsItsOwnBlock()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xlsx");
            var states = new[] { "Waiting", "Running", "Pass", "Stop", "Fail", "All OK" };
            var results = new[]
            {
                new Ph1000AutoTestResult { Name = "59.S1", ThreValue = "253 V", ReadingValue = "254 V", Result = "Pass" },
                new Ph1000AutoTestResult { Name = "27.S1", ThreValue = "195 V", ReadingValue = "180 V", Result = "Fail" }
            };
            new SpecificExporter().Ph1000AutoTestResltToExcel(results, file, "Ph1000", "Autotest", states, "SN1", "V1");

            using var package = new ExcelPackage(new FileInfo(file));
            var sheet = package.Workbook.Worksheets["Sheet1"];
            // Row 2 holds the model in column 1 and the serial number in column 4.
            Assert.Equal(("Ph1000", "SN1"), (sheet.Cells[2, 1].Text, sheet.Cells[2, 4].Text));
            // Block i starts at row 3 + 5i: name, headings, value, trip time, result.
            Assert.Equal(("59.S1", "254 V", "Pass"), (sheet.Cells[3, 1].Text, sheet.Cells[5, 3].Text, sheet.Cells[7, 1].Text));
            // For i = 0 the block is rows 3 to 7, and for i = 1 it is rows 8 to 12, so this result
            // sits at row 12.
            Assert.Equal(("27.S1", "195 V", "Fail"), (sheet.Cells[8, 1].Text, sheet.Cells[10, 2].Text, sheet.Cells[12, 1].Text));
            // EPPlus stores the font colour as eight hex ARGB digits, so Color.Red is formatted
            // the same way for the comparison.
            Assert.Equal(Color.Red.ToArgb().ToString("X8"), sheet.Cells[12, 1].Style.Font.Color.Rgb);
        }
    }
}
