/*
 * Runs the two Excel data commands of AutoCADCommands against a new drawing and a workbook built
 * with ClosedXML. Each test writes a workbook to a fresh temp folder and points
 * PropertySets.ExcelDataOptionsProps at its file, sheet and row range. It then runs the command
 * through Acad.Run and checks the single item returned. The layer import turns sheet rows into
 * layer records. The area export writes outline areas back into the workbook, which is reopened to
 * check.
 */
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using ClosedXML.Excel;
using Realtime.AutoCAD.Toolkit;
using Xunit;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Realtime.Tests
{
    /// <summary>The Excel data commands, their options dialog answered from the values it starts from.</summary>
    public class ExcelImportTests
    {
        [Fact]
        public void DDRTLX_CreatesTheLayersOfTheWorkbookRowsOnlyWhenTheOptionsAreAccepted()
        {
            string file = Path.Combine(TempFolder.Make(), "Layers.xlsx");
            using (var wb = new XLWorkbook())
            {
                var ws = wb.Worksheets.Add("Layers");
                ws.Cell("A1").Value = "Name";
                // Row 2 fills D with True and leaves E and F empty, and the asserts expect A-WALL
                // plotted, on and thawed. G holds 0.35, which must become LineWeight035, and H
                // becomes the description.
                ws.Cell("A2").Value = "A-WALL"; ws.Cell("B2").Value = 1; ws.Cell("D2").Value = "True"; ws.Cell("G2").Value = 0.35; ws.Cell("H2").Value = "Walls";
                // Row 3 sets D to False and fills E and F, and A-DOOR must come out not plottable,
                // off and frozen. Its 0.5 in G gives LineWeight050.
                ws.Cell("A3").Value = "A-DOOR"; ws.Cell("B3").Value = 3; ws.Cell("D3").Value = "False"; ws.Cell("E3").Value = "Yes"; ws.Cell("F3").Value = "1"; ws.Cell("G3").Value = 0.5;
                // Row 5 lies past LayerXLSRowLast = 4, so A-BEYOND must not be created; row 4 is
                // empty and must be passed over.
                ws.Cell("A5").Value = "A-BEYOND";
                wb.SaveAs(file);
            }
            var db = Acad.NewDrawing();
            PropertySets.ExcelDataOptionsProps.LayerXLSFileName = file;
            PropertySets.ExcelDataOptionsProps.LayerXLSWorksheetName = "Layers";
            PropertySets.ExcelDataOptionsProps.LayerXLSRowFirst = 2;
            PropertySets.ExcelDataOptionsProps.LayerXLSRowLast = 4;
            PropertySets.ExcelDataOptionsProps.DisplayDebugMessages = false;

            // Cancelling the options dialog must leave the drawing unchanged, so A-WALL does not
            // exist yet.
            using (new DialogCloser(DialogResult.Cancel)) new AutoCADCommands().LayerImport_ProcessStart();
            Assert.Null(Acad.Layer(db, "A-WALL"));

            // The second run is not cancelled, so the layers are created from rows 2 to 4.
            var boxes = Acad.Run(new AutoCADCommands().LayerImport_ProcessStart);

            Assert.Single(boxes);
            LayerTableRecord wall = Acad.Layer(db, "A-WALL"), door = Acad.Layer(db, "A-DOOR");
            Assert.Equal(1, wall.Color.ColorIndex);
            Assert.True(wall.IsPlottable && !wall.IsOff && !wall.IsFrozen);
            Assert.Equal(LineWeight.LineWeight035, wall.LineWeight);
            Assert.Equal("Walls", wall.Description);
            Assert.Equal(3, door.Color.ColorIndex);
            Assert.True(!door.IsPlottable && door.IsOff && door.IsFrozen);
            Assert.Equal(LineWeight.LineWeight050, door.LineWeight);
            Assert.Null(Acad.Layer(db, "A-BEYOND"));
        }

        [Fact]
        public void DDRTSA_WritesEachTaggedOutlinesAreaIntoTheFirstFreeAreaColumnOfItsRow()
        {
            string file = Path.Combine(TempFolder.Make(), "Units.xlsx");
            using (var wb = new XLWorkbook())
            {
                var ws = wb.Worksheets.Add("Units");
                // K1 already has 150 in B2, so the area must go to C2, the first free column. K2
                // has no tagged outline, so its row stays empty.
                ws.Cell("A2").Value = "K1"; ws.Cell("B2").Value = 150;
                ws.Cell("A3").Value = "K2";
                wb.SaveAs(file);
            }
            var db = Acad.NewDrawing();
            // AutoCAD accepts XData only under a registered application name, so RTI_KrookiId is
            // added to the RegApp table first.
            Acad.AddRecord(db, db.RegAppTableId, new RegAppTableRecord { Name = "RTI_KrookiId" });
            // A 20 by 10 rectangle, so the expected area written is 200.
            var outline = Acad.Polygon(0, 0, 20, 0, 20, 10, 0, 10);
            // The text before the '|' is K1, which must match column A, the key column set below.
            outline.XData = new ResultBuffer(new TypedValue(1001, "RTI_KrookiId"), new TypedValue(1000, "K1|Plot"));
            Acad.Add(db, outline);
            PropertySets.ExcelDataOptionsProps.KrookiXLSFileName = file;
            PropertySets.ExcelDataOptionsProps.KrookiXLSWorksheetName = "Units";
            PropertySets.ExcelDataOptionsProps.KrookiXLSColumnPriKey = "A";
            PropertySets.ExcelDataOptionsProps.KrookiXLSRowFirst = 2;
            PropertySets.ExcelDataOptionsProps.KrookiXLSRowLast = 3;

            Assert.Single(Acad.Run(new AutoCADCommands().SaudiExport_ProcessStart));

            using (var wb = new XLWorkbook(file))
            {
                var ws = wb.Worksheet("Units");
                Assert.Equal(150, ws.Cell("B2").GetDouble());
                Assert.Equal(200, ws.Cell("C2").GetDouble());
                // Column L of the matched row receives the drawing's DWGNAME.
                Assert.Equal(AcApp.GetSystemVariable("DWGNAME"), ws.Cell("L2").GetString());
                Assert.True(ws.Cell("B3").IsEmpty());
            }
        }
    }
}
