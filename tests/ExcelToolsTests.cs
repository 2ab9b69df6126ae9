using System.Data;
using System.IO;
using ClosedXML.Excel;
using Realtime.OpenXML.Toolkit;
using Xunit;

namespace Realtime.Tests
{
    public class ExcelToolsTests
    {
        [Fact]
        public void DataSetExportedToANewWorkbookReadsBackAsATable()
        {
            string file = Path.Combine(TempFolder.Make(), "Export.xlsx");
            Assert.True(ExcelTools.CreateWorkbook(file, true));
            var table = new DataTable("Layers");
            table.Columns.Add("Name");
            table.Columns.Add("Colour");
            table.Rows.Add("Walls", "1");
            table.Rows.Add("Doors", "3");
            var ds = new DataSet();
            ds.Tables.Add(table);

            ExcelTools.ExportDataSetToExcel(ds, file);
            DataTable read = OpenXMLTools.ReadAsDataTable(file);

            Assert.Equal(new[] { "Name", "Colour" }, new[] { read.Columns[0].ColumnName, read.Columns[1].ColumnName });
            Assert.Equal(2, read.Rows.Count);
            Assert.Equal("Doors", read.Rows[1]["Name"]);
            Assert.Equal("3", read.Rows[1]["Colour"]);
        }

        [Fact]
        public void UpdateCellWritesNumbersAndTextThatGetCellValueReadsBack()
        {
            string file = Path.Combine(TempFolder.Make(), "Sheet.xlsx");
            using (var wb = new XLWorkbook())
            {
                var ws = wb.Worksheets.Add("Data");
                ws.Cell("A1").Value = "Id";
                ws.Cell("B2").Value = "old";
                ws.Cell("C3").Value = "struck";
                ws.Cell("C3").Style.Font.Strikethrough = true;
                wb.SaveAs(file);
            }

            ExcelTools.UpdateCell(file, "Data", "B", 2, "new text", false);
            ExcelTools.UpdateCell(file, "Data", "D", 5, "42.5", true);

            Assert.Equal("new text", ExcelTools.GetCellValue(file, "Data", "B2", false, out bool struck));
            Assert.False(struck);
            Assert.Equal("42.5", ExcelTools.GetCellValue(file, "Data", "D5", false, out struck));
            Assert.Equal("", ExcelTools.GetCellValue(file, "Data", "C3", true, out struck));
            Assert.True(struck);
        }
    }
}
