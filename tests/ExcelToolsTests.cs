/*
 * Exercises ExcelTools from the OpenXML toolkit on workbooks made with ClosedXML. It writes a cell
 * into a row the sheet does not have yet and reads cells with and without skipping struck-through
 * text. It also reads a date after the styles part loses its numFmts element, and exports a
 * DataSet once plainly and once with append.
 */
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Realtime.OpenXML.Toolkit;
using Xunit;

namespace Realtime.Tests
{
    public class ExcelToolsTests
    {
        [Fact]
        public void UpdateCellWritesANumberInANewRowAndGetCellValueSkipsStruckCells()
        {
            string file = Path.Combine(TempFolder.Make(), "Sheet.xlsx");
            using (var wb = new XLWorkbook())
            {
                var ws = wb.Worksheets.Add("Data");
                ws.Cell("A1").Value = "Id";
                ws.Cell("C3").Value = "struck";
                ws.Cell("C3").Style.Font.Strikethrough = true;
                wb.SaveAs(file);
            }

            // The sheet has no row 5, so UpdateCell must add it before writing to D5.
            ExcelTools.UpdateCell(file, "Data", "D", 5, "42.5", true);

            // With skipping off and no strikethrough on D5, the value comes back as written and
            // the out flag is false.
            Assert.Equal("42.5", ExcelTools.GetCellValue(file, "Data", "D5", false, out bool struck));
            Assert.False(struck);
            // With skipping on, the struck-through C3 reads as empty text, and the out flag still
            // reports the strike.
            Assert.Equal("", ExcelTools.GetCellValue(file, "Data", "C3", true, out struck));
            Assert.True(struck);
        }

        [Fact]
        public void GetCellValueReadsADateCellOfAWorkbookWithOnlyBuiltInNumberFormats()
        {
            string file = Path.Combine(TempFolder.Make(), "Dates.xlsx");
            using (var wb = new XLWorkbook())
            {
                wb.Worksheets.Add("Data").Cell("B2").Value = new System.DateTime(2020, 5, 17);
                wb.SaveAs(file);
            }
            // A spreadsheet program writes no numFmts element when only built-in formats are used.
            using (var doc = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(file, true))
                doc.WorkbookPart.WorkbookStylesPart.Stylesheet.NumberingFormats.Remove();

            // The expected text follows the current culture's short date format, so the test holds
            // under any culture.
            Assert.Equal(new System.DateTime(2020, 5, 17).ToShortDateString(), ExcelTools.GetCellValue(file, "Data", "B2", false, out bool struck));
        }

        [Fact]
        public void ExportDataSetWithAppendKeepsTheRowsAlreadyOnTheSheet()
        {
            string file = Path.Combine(TempFolder.Make(), "Export.xlsx");
            using (var wb = new XLWorkbook())
            {
                wb.Worksheets.Add("Data");
                wb.SaveAs(file);
            }
            var set = new System.Data.DataSet();
            var table = set.Tables.Add("Rooms");
            table.Columns.Add("Name");
            table.Rows.Add("Office");

            // The first export, without append, writes a header and one row. The second, with
            // append, adds both again below them, so the sheet holds Name and Office twice.
            new ExcelTools().ExportDataSet(file, "Data", set, false);
            new ExcelTools().ExportDataSet(file, "Data", set, true);

            using (var doc = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(file, false))
            {
                var rows = doc.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Row>();
                Assert.Equal(new[] { "Name", "Office", "Name", "Office" }, rows.Select(r => r.InnerText));
            }
        }
    }
}
