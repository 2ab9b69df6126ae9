using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Realtime.Common.Resources.Enums;
using Realtime.Revit.Toolkit;
using Xunit;

namespace Realtime.Tests
{
    /// <summary>The form jobs behind the licence check, through the method the checked button runs.</summary>
    public class RevitToolTests
    {
        /// <summary>
        /// Purge deletes the elements of the ticked categories only (of rooms, the unplaced and the redundant
        /// ones, of area 0; a placed room stays), and logs each one as Purged.
        /// </summary>
        [Fact]
        public void PurgeDeletesTheTickedCategoriesOnly()
        {
            var doc = Rvt.NewDocument();
            var import = new ImportInstance(doc);
            var link = new ImportInstance(doc) { IsLinked = true };
            var unplaced = new Room(doc);
            var redundant = new Room(doc) { Location = new LocationPoint(XYZ.Zero) };
            var placed = new Room(doc) { Location = new LocationPoint(XYZ.Zero), Area = 12 };
            var area = new Area(doc);

            var result = PurgeTools.PurgeElementsProcess(Rvt.UiApp(doc), ProcessScope.ProjectWide,
                new List<ElementCategory> { ElementCategory.ImportCAD, ElementCategory.Room }, "", false, out string log, out int processed, out int purged);

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(3, processed);
            Assert.Equal(3, purged);
            Assert.Null(doc.GetElement(import.Id));
            Assert.Null(doc.GetElement(unplaced.Id));
            Assert.Null(doc.GetElement(redundant.Id));
            Assert.NotNull(doc.GetElement(placed.Id));
            Assert.NotNull(doc.GetElement(link.Id));
            Assert.NotNull(doc.GetElement(area.Id));
            Assert.Equal(3, log.Split('\n').Count(l => l.TrimEnd().EndsWith(",Purged")));
        }

        /// <summary>Lock pins the ticked categories, Pin selects the pinned elements, UnPin unpins; others are left alone.</summary>
        [Fact]
        public void PinLocksSelectsAndUnpinsTheTickedCategories()
        {
            var doc = Rvt.NewDocument();
            var levels = new[] { Rvt.Level(doc, "L1"), Rvt.Level(doc, "L2") };
            var grid = new Grid(doc, Rvt.Line(0, 0, 0, 10));
            var uiApp = Rvt.UiApp(doc);
            var ticked = new List<ElementCategory> { ElementCategory.Levels };

            using (new DialogCloser())
            {
                var args = new object[] { uiApp, ProcessScope.ProjectWide, ticked, CommandAction.Lock, null, 0 };
                Rvt.Tool("PinTools", "PinElementsProcess", args);
                Assert.Equal(2, args[5]);
                Assert.All(levels, l => Assert.True(l.Pinned));
                Assert.False(grid.Pinned);

                args[3] = CommandAction.Pin;
                Rvt.Tool("PinTools", "PinElementsProcess", args);
                Assert.Equal(2, args[5]);
                Assert.Equal(levels.Select(l => l.Id), uiApp.ActiveUIDocument.Selection.GetElementIds().OrderBy(i => i.IntegerValue));

                args[3] = CommandAction.UnPin;
                Rvt.Tool("PinTools", "PinElementsProcess", args);
                Assert.All(levels, l => Assert.False(l.Pinned));
            }
        }

        /// <summary>Line styles: the filter lists the styles whose name holds the text; those are renamed, then purged.</summary>
        [Fact]
        public void LineStylesFoundByNameAreRenamedAndPurged()
        {
            var doc = Rvt.NewDocument();
            var lines = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
            var cats = doc.Settings.Categories;
            cats.NewSubcategory(lines, "A-Thin");
            cats.NewSubcategory(lines, "IMPORT-A-Wall");
            cats.NewSubcategory(lines, "import-dims");

            var ids = (IList<ElementId>)Rvt.Tool("LineStyleTools", "ListLineStyles", doc, true, "IMPORT", false, null, null);
            Assert.Equal(2, ids.Count);

            var rename = new object[] { doc, ids, true, "A-", "RT-", true, null, 0 };
            Rvt.Tool("LineStyleTools", "RenameLineStyles", rename);
            Assert.Equal(2, rename[7]);
            Assert.True(lines.SubCategories.Contains("IMPORT-RT-Wall") && lines.SubCategories.Contains("import-dims"));

            var delete = new object[] { doc, ids, null, 0 };
            Assert.Equal(Result.Succeeded, Rvt.Tool("LineStyleTools", "DeleteLineStyles", delete));
            Assert.Equal(2, delete[3]);
            Assert.Equal(new[] { "A-Thin" }, lines.SubCategories.Cast<Category>().Select(c => c.Name));
        }

        /// <summary>
        /// Level remap moves what is based on the picked level to the next level down, raising only the offset of
        /// the constraint it moves: a wall keeps its base height, and its top on another level stays put.
        /// </summary>
        [Fact]
        public void LevelRemapMovesToTheNextLevelDownAndKeepsTheTop()
        {
            var doc = Rvt.NewDocument();
            var levels = new[] { 0.0, 4, 10, 20 }.Select(e => new Level(doc) { Name = "L" + e, Elevation = e }).ToArray();
            var wall = new Wall(doc, Rvt.Line(0, 0, 10, 0), levels[2].Id);
            var baseLevel = new Parameter(wall, "Base Constraint", StorageType.ElementId);
            var baseOffset = new Parameter(wall, "Base Offset", StorageType.Double);
            var topLevel = new Parameter(wall, "Top Constraint", StorageType.ElementId);
            var topOffset = new Parameter(wall, "Top Offset", StorageType.Double);
            baseLevel.Set(levels[2].Id);
            baseOffset.Set(1.0);
            topLevel.Set(levels[3].Id);
            Autodesk.Revit.UI.Selection.Selection.Answers.Enqueue(levels[2].Id);

            var tools = System.Activator.CreateInstance(typeof(StartMeUp).Assembly.GetType("Realtime.Revit.Toolkit.LevelTools", true));
            tools.GetType().GetMethod("LevelRemap").Invoke(tools, new object[] { doc });

            Assert.Equal(levels[1].Id, baseLevel.AsElementId());
            Assert.Equal(7.0, baseOffset.AsDouble());
            Assert.Equal(levels[3].Id, topLevel.AsElementId());
            Assert.Equal(0.0, topOffset.AsDouble());
        }
    }
}
