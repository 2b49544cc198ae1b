/*
 * Writes Ph1000 automatic test results to a new Excel workbook using the OfficeOpenXml (EPPlus)
 * library. Rows 1 and 2 hold captions and values for model, model name, export time, serial number
 * and software version. Each result then gets its own block of five rows in columns 1 to 3. The
 * position of a result's text in the testState list decides its font colour. Any existing file at
 * the path is replaced, never appended to.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Domin.Mods;
using OfficeOpenXml;
using Services.Abstract;

namespace Services.Concrete
{
    public class SpecificExporter :  ISpecificExport
    {
        /// <summary>
        /// results is enumerated once into resList, and testState is copied into stateList so that
        /// IndexOf can look up result strings.
        /// </summary>
        public void Ph1000AutoTestResltToExcel(IEnumerable<Ph1000AutoTestResult> results, string fileName, string model,
            string modelName, IEnumerable<string> testState, string serialNo, string softV)
        {
            // Deleting first makes ExcelPackage start from an empty workbook, so adding "Sheet1"
            // cannot collide with a sheet left in an old file.
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            // The package is bound to fileName from the start, which is why Save at the end needs
            // no path.
            using (var excelPackage = new ExcelPackage(new FileInfo(fileName)))
            {
                var resList = results.ToList();
                List<string> stateList = new List<string>(testState);
                var sheet = excelPackage.Workbook.Worksheets.Add("Sheet1");
                // Two header rows plus five rows per result. With 3 results, rowCount is 2 + 15 =
                // 17, which is the last row of the third block (start 13, plus 4).
                int rowCount = 2 + resList.Count * 5;
                // Columns 1 to 3 run down the whole report, while columns 4 and 5 are used only in
                // the two header rows, so they get a separate, shorter range.
                var columns1To3 = sheet.Cells[1, 1, rowCount, 3];
                var headerColumns3To5 = sheet.Cells[1, 3, 2, 5];
                columns1To3.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                headerColumns3To5.Style.Fill.PatternType = OfficeOpenXml.Style.ExcelFillStyle.Solid;
                columns1To3.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                headerColumns3To5.Style.HorizontalAlignment = OfficeOpenXml.Style.ExcelHorizontalAlignment.Center;
                columns1To3.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                headerColumns3To5.Style.Border.Top.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                columns1To3.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                headerColumns3To5.Style.Border.Bottom.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                columns1To3.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                headerColumns3To5.Style.Border.Left.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                columns1To3.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                headerColumns3To5.Style.Border.Right.Style = OfficeOpenXml.Style.ExcelBorderStyle.Thin;
                // Row 1 carries the captions and row 2 the matching values, column by column.
                sheet.Cells[1, 1].Value = "Model";
                sheet.Cells[1, 2].Value = "Model Name";
                sheet.Cells[1, 3].Value = "Data";
                sheet.Cells[1, 4].Value = "Serial number";
                sheet.Cells[1, 5].Value = "Software version";
                sheet.Row(1).Style.Font.Bold = true;
                sheet.Row(1).Style.Font.Size = 14;
                sheet.Cells[1, 1, 1, 5].Style.Fill.BackgroundColor.SetColor(Color.DodgerBlue);
                sheet.Cells[2, 1].Value = model;
                sheet.Cells[2, 2].Value = modelName;
                // The date cell records the moment of export, not a time taken from the results.
                sheet.Cells[2, 3].Value = DateTime.Now;
                sheet.Cells[2, 3].Style.Numberformat.Format = "YYYY-MM-DD H:MM:SS";
                sheet.Cells[2, 4].Value = serialNo;
                sheet.Cells[2, 5].Value = softV;
                sheet.Cells[2, 1, 2, 5].Style.Fill.BackgroundColor.SetColor(Color.Gainsboro);
                // Only the serial number and software version columns are auto-sized; columns 1 to
                // 3 receive a fixed width after the loop.
                sheet.Column(4).AutoFit();
                sheet.Column(5).AutoFit();
                foreach (var item in resList)
                {
                    // Block start rows follow list order: item 0 starts at row 3 and item 1 at row
                    // 8, five rows apart.
                    var start = resList.IndexOf(item) * 5 + 3;
                    // Block layout: a merged title row, a caption row for threshold and reading, a
                    // value pair, a trip-time pair, and a merged result row.
                    sheet.Cells[start, 1, start, 3].Merge = true;
                    sheet.Cells[start, 1, start, 3].Value = item.Name;
                    sheet.Cells[start, 1, start, 3].Style.Fill.BackgroundColor.SetColor(Color.LightBlue);
                    sheet.Cells[start + 1, 1, start + 1, 2].Merge = true;
                    sheet.Cells[start + 1, 1, start + 1, 2].Value = "Threshold value";
                    sheet.Cells[start + 1, 3].Value = "Reading";
                    sheet.Cells[start + 1, 1, start + 1, 3].Style.Fill.BackgroundColor.SetColor(Color.Gainsboro);
                    sheet.Cells[start + 2, 1].Value = "Value";
                    sheet.Cells[start + 2, 2].Value = item.ThreValue;
                    sheet.Cells[start + 2, 3].Value = item.ReadingValue;
                    sheet.Cells[start + 2, 1, start + 2, 3].Style.Fill.BackgroundColor.SetColor(Color.AliceBlue);
                    sheet.Cells[start + 3, 1].Value = "Ttrip";
                    sheet.Cells[start + 3, 2].Value = item.ThreTime;
                    sheet.Cells[start + 3, 3].Value = item.ReadingTime;
                    sheet.Cells[start + 3, 1, start + 3, 3].Style.Fill.BackgroundColor.SetColor(Color.Gainsboro);
                    sheet.Cells[start + 4, 1, start + 4, 3].Merge = true;
                    sheet.Cells[start + 4, 1, start + 4, 3].Value = item.Result;
                    sheet.Cells[start + 4, 1, start + 4, 3].Style.Font.Size = 14;
                    sheet.Cells[start + 4, 1, start + 4, 3].Style.Font.Bold = true;
                    // The result's position in testState picks its colour: index 2 turns the text
                    // blue and index 4 red. Any other index, including -1 for a result not in the
                    // list, keeps the default font colour.
                    int index = stateList.IndexOf(item.Result);
                    if (index == 2)
                    {
                        sheet.Cells[start + 4, 1, start + 4, 3].Style.Font.Color.SetColor(Color.Blue);
                    }

                    if (index == 4)
                    {
                        sheet.Cells[start + 4, 1, start + 4, 3].Style.Font.Color.SetColor(Color.Red);
                    }

                    sheet.Cells[start + 4, 1, start + 4, 3].Style.Fill.BackgroundColor.SetColor(Color.AliceBlue);
                }

                // A fixed width of 30 applies to the three block columns whatever their content
                // length.
                sheet.Column(1).Width = 30;
                sheet.Column(2).Width = 30;
                sheet.Column(3).Width = 30;
                sheet.Cells.Style.Border.BorderAround(OfficeOpenXml.Style.ExcelBorderStyle.Thin, Color.CornflowerBlue);
                // Writes the workbook to the file given at construction; the using block then
                // disposes the package.
                excelPackage.Save();
            }
        }
    }
}
