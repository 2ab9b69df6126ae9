using System.Linq;
using DialogResult = System.Windows.Forms.DialogResult;
using Autodesk.Revit.DB;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Realtime.Revit.Toolkit;
using Xunit;

namespace Realtime.Tests
{
    /// <summary>The add-in's commands run through Execute on a stand-in document the test fills.</summary>
    public class RevitCommandTests
    {
        /// <summary>DoorTagToRoom: each door's Mark is its To-Room number and the next free letter; no To-Room gives XX.</summary>
        [Fact]
        public void DoorTagToRoomMarksDoorsFromTheirToRoom()
        {
            var doc = Rvt.NewDocument();
            var symbol = Rvt.Symbol(doc, BuiltInCategory.OST_Doors, "Single", "900");
            var room = new Room(doc);
            room.LookupParameter("Number").Set("101");
            var doors = Enumerable.Range(0, 3).Select(i => new FamilyInstance(doc, symbol, new XYZ(i, 0, 0))).ToList();
            doors[0].ToRoom = room;
            doors[1].ToRoom = room;

            Result result;
            using (new DialogCloser(DialogResult.Yes))
                result = Rvt.Run(new CommandExecute.DoorTagToRoom(), doc);

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(new[] { "101A", "101B", "XXA" }, doors.Select(d => d.LookupParameter("Mark").AsString()));
        }

        /// <summary>AllViewsVisibility: every reference plane is hidden in every view; other elements stay shown.</summary>
        [Fact]
        public void AllViewsVisibilityHidesReferencePlanesInEveryView()
        {
            var doc = Rvt.NewDocument();
            var views = new View[] { Rvt.Plan(doc, "Plan"), new View3D(doc) { Name = "{3D}" } };
            var planes = new[] { new ReferencePlane(doc), new ReferencePlane(doc) };
            var wall = new Wall(doc, Rvt.Line(0, 0, 10, 0), views[0].LevelId);

            Result result;
            using (new DialogCloser(DialogResult.Yes))
                result = Rvt.Run(new CommandExecute.AllViewsVisibility(), doc);

            Assert.Equal(Result.Succeeded, result);
            Assert.All(views, v => Assert.All(planes, p => Assert.True(p.IsHidden(v))));
            Assert.All(views, v => Assert.False(wall.IsHidden(v)));
        }

        /// <summary>
        /// cmdDuplicateSheet: the active sheet is copied as "&lt;number&gt;_RTI" with its name, title block and a
        /// copy of each placed view at the same place;
        /// with a view that is not a sheet active nothing is made.
        /// </summary>
        [Fact]
        public void DuplicateSheetCopiesTheActiveSheetWithItsTitleBlock()
        {
            var doc = Rvt.NewDocument();
            var plan = Rvt.Plan(doc, "Plan");
            var titleBlock = Rvt.Symbol(doc, BuiltInCategory.OST_TitleBlocks, "A1 Title", "A1");
            var sheet = ViewSheet.Create(doc, titleBlock.Id);
            sheet.SheetNumber = "A101";
            sheet.Name = "General Arrangement";
            Viewport.Create(doc, sheet.Id, plan.Id, new XYZ(1, 2, 0));

            Result refused, result;
            using (new DialogCloser())
            {
                refused = Rvt.Run(new CommandExecute.cmdDuplicateSheet(), doc);
                doc.ActiveView = sheet;
                result = Rvt.Run(new CommandExecute.cmdDuplicateSheet(), doc);
            }

            Assert.Equal(Result.Failed, refused);

            Assert.Equal(Result.Succeeded, result);
            var copy = Rvt.All<ViewSheet>(doc).Single(s => s.SheetNumber == "A101_RTI");
            Assert.Equal("General Arrangement", copy.Name);
            Assert.Single(Rvt.All<FamilyInstance>(doc), t => t.OwnerViewId == copy.Id && t.GetTypeId() == titleBlock.Id);
            var placed = Rvt.All<Viewport>(doc).Single(v => v.SheetId == copy.Id);
            Assert.Equal("Plan_RTI", doc.GetElement(placed.ViewId).Name);
            Assert.True(placed.GetBoxCenter().IsAlmostEqualTo(new XYZ(1, 2, 0)));
        }

        /// <summary>cmdChangeTextCase: Yes makes the picked text notes upper case; notes not picked keep their text.</summary>
        [Fact]
        public void ChangeTextCaseUppersThePickedNotes()
        {
            var doc = Rvt.NewDocument();
            var plan = Rvt.Plan(doc, "Plan");
            var type = new TextNoteType(doc);
            var picked = new TextNote(doc, plan.Id, XYZ.Zero, "Fire exit", type.Id);
            var other = new TextNote(doc, plan.Id, XYZ.BasisX, "Keep me", type.Id);
            Autodesk.Revit.UI.Selection.Selection.Answers.Enqueue(new[] { picked.Id });

            Result result;
            using (new DialogCloser(DialogResult.Yes))
                result = Rvt.Run(new CommandExecute.cmdChangeTextCase(), doc);

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal("FIRE EXIT", picked.Text);
            Assert.Equal("Keep me", other.Text);
        }

        /// <summary>SheetsViewsDelete: after two Yes answers every sheet and view goes, with what they own; the model stays.</summary>
        [Fact]
        public void SheetsViewsDeleteRemovesSheetsAndViewsButNotTheModel()
        {
            var doc = Rvt.NewDocument();
            var plan = Rvt.Plan(doc, "Plan");
            var section = new View(doc, ViewType.Section) { Name = "Section 1" };
            var sheet = ViewSheet.Create(doc, ElementId.InvalidElementId);
            var note = new DetailLine(doc, Rvt.Line(0, 0, 1, 0), section.Id);
            var wall = new Wall(doc, Rvt.Line(0, 0, 10, 0), plan.LevelId);

            Result result;
            using (new DialogCloser(DialogResult.Yes))
                result = Rvt.Run(new CommandExecute.SheetsViewsDelete(), doc);

            Assert.Equal(Result.Succeeded, result);
            Assert.Null(doc.GetElement(section.Id));
            Assert.Null(doc.GetElement(sheet.Id));
            Assert.Null(doc.GetElement(note.Id));
            Assert.NotNull(doc.GetElement(wall.Id));
        }

        /// <summary>cmdDeleteAreas: the unplaced and the redundant areas (both of area 0) are deleted; a placed area stays.</summary>
        [Fact]
        public void DeleteAreasRemovesTheAreasOfNoArea()
        {
            var doc = Rvt.NewDocument();
            var unplaced = new Area(doc);
            var redundant = new Area(doc) { Location = new LocationPoint(XYZ.Zero) };
            var placed = new Area(doc) { Location = new LocationPoint(XYZ.Zero), Area = 20 };

            Result result;
            using (new DialogCloser())
                result = Rvt.Run(new CommandExecute.cmdDeleteAreas(), doc);

            Assert.Equal(Result.Succeeded, result);
            Assert.Null(doc.GetElement(unplaced.Id));
            Assert.Null(doc.GetElement(redundant.Id));
            Assert.NotNull(doc.GetElement(placed.Id));
        }

        /// <summary>
        /// ListLinksProcessExport: the Revit links of the saved model go, one path a line, to the .path file
        /// beside it. USERPROFILE and TEMP, which Mono leaves unset, are set as Windows sets them.
        /// </summary>
        [Fact]
        public void ListLinksExportWritesTheSavedModelsLinksBesideIt()
        {
            var doc = Rvt.NewDocument();
            string folder = TempFolder.Make();
            var links = new[] { "Arch", "Structure", "Services" }.Select(n => System.IO.Path.Combine(folder, n + ".rvt")).ToList();
            foreach (var link in links) new RevitLinkType(doc, link);
            doc.Save();

            Result result;
            string profile = System.Environment.GetEnvironmentVariable("USERPROFILE"), temp = System.Environment.GetEnvironmentVariable("TEMP");
            try
            {
                System.Environment.SetEnvironmentVariable("USERPROFILE", System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile));
                System.Environment.SetEnvironmentVariable("TEMP", System.IO.Path.GetTempPath());
                using (new DialogCloser(DialogResult.Yes))
                    result = Rvt.Run(new CommandExecute.ListLinksProcessExport(), doc);
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("USERPROFILE", profile);
                System.Environment.SetEnvironmentVariable("TEMP", temp);
            }

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal(links, System.IO.File.ReadAllLines(System.IO.Path.ChangeExtension(doc.PathName, ".path")));
        }

        /// <summary>
        /// Warnings isolate (the step ShowWarningElementsProcess runs once its dialog names the file): the
        /// element ids of each warning row of Revit's exported HTML are isolated in the 3D view rt_FoundElements_Isolate.
        /// </summary>
        [Fact]
        public void WarningsIsolateShowsTheElementsNamedInTheExportedHtml()
        {
            var doc = Rvt.NewDocument();
            var level = Rvt.Level(doc, "L1");
            new View3D(doc) { Name = "{3D}" };
            new ViewFamilyType(doc, ViewFamily.ThreeDimensional) { Name = "3D View" };
            new FillPatternElement(doc) { Name = "<Solid fill>" };
            var walls = Enumerable.Range(0, 3).Select(i => new Wall(doc, Rvt.Line(0, i, 10, i), level.Id)).ToArray();
            string html = System.IO.Path.Combine(TempFolder.Make(), "Model_Error Report.html");
            System.IO.File.WriteAllText(html, "<html><body><table>\n<tr><td>Highlighted walls overlap.</td><td>Walls : Basic Wall : Generic : id " +
                walls[0].Id + " <br>Walls : Basic Wall : Generic : id " + walls[1].Id + " </td></tr>\n</table></body></html>\n");

            using (new DialogCloser())
                WarningTools.ShowWarningElements(Rvt.UiApp(doc), html);

            var isolate = Rvt.All<View3D>(doc).Single(v => v.Name == "rt_FoundElements_Isolate");
            Assert.False(walls[0].IsHidden(isolate));
            Assert.False(walls[1].IsHidden(isolate));
            Assert.True(walls[2].IsHidden(isolate));
        }

        /// <summary>
        /// Keynotes (the step cmdKeynoteBuilder runs once its dialogs name the files): the category, section
        /// and clause paragraphs of the .docx, found by style, are appended to the keynote file as tab-separated rows.
        /// </summary>
        [Fact]
        public void KeynoteBuilderAppendsKeynotesFromTheWordStyles()
        {
            var doc = Rvt.NewDocument();
            string folder = TempFolder.Make();
            string docx = System.IO.Path.Combine(folder, "Spec.docx");
            string keynotes = System.IO.Path.Combine(folder, "Keynotes.txt");
            System.IO.File.WriteAllText(keynotes, "A\tGeneral\n");
            using (var word = WordprocessingDocument.Create(docx, WordprocessingDocumentType.Document))
            {
                var body = new W.Body();
                foreach (var (style, text) in new[] { ("KeynoteCategory", "E Structural"), ("Normal", "Preamble"),
                    ("KeynoteSection", "E10 In situ concrete"), ("KeynoteClause", "110 Concrete mix"), ("KeynoteClause", "120 Formwork") })
                    body.Append(new W.Paragraph(new W.ParagraphProperties(new W.ParagraphStyleId { Val = style }), new W.Run(new W.Text(text))));
                word.AddMainDocumentPart().Document = new W.Document(body);
            }

            using (new DialogCloser())
                CommandExecute.KeynoteBuilderExecute(Rvt.UiApp(doc), docx, keynotes, true);

            Assert.Equal(new[] { "A\tGeneral", "E\tSTRUCTURAL", "E10\tIN SITU CONCRETE\tE", "E10/110\t CONCRETE MIX\tE10", "E10/120\t FORMWORK\tE10" },
                System.IO.File.ReadAllLines(keynotes).Where(l => l.Length > 0));
        }
    }
}
