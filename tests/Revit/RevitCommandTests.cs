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
        /// Link lists of the saved model's Revit links: ListLinksProcessExport writes them, one path a line, to the
        /// .path file beside it; ListLinksProcess puts their file names in the list of the RTI_LinkedFiles
        /// annotation family, ListLinksQRCProcess in the project information's QRC_LinkedFileList.
        /// USERPROFILE and TEMP, which Mono leaves unset, are set as Windows sets them.
        /// </summary>
        [Fact]
        public void ListLinksCommandsListTheSavedModelsLinks()
        {
            var doc = Rvt.NewDocument();
            string folder = TempFolder.Make();
            var links = new[] { "Arch", "Structure", "Services" }.Select(n => System.IO.Path.Combine(folder, n + ".rvt")).ToList();
            foreach (var link in links) new RevitLinkType(doc, link);
            var linkList = Rvt.Symbol(doc, BuiltInCategory.OST_GenericAnnotation, "RTI_LinkedFiles", "A3");
            new Parameter(linkList, "RTI_LinkedFileList", StorageType.String);
            new FamilyInstance(doc, linkList, XYZ.Zero);
            new Parameter(doc.ProjectInformation, "QRC_LinkedFileList", StorageType.String);
            doc.Save();

            Result export, family, qrc;
            string profile = System.Environment.GetEnvironmentVariable("USERPROFILE"), temp = System.Environment.GetEnvironmentVariable("TEMP");
            try
            {
                System.Environment.SetEnvironmentVariable("USERPROFILE", System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile));
                System.Environment.SetEnvironmentVariable("TEMP", System.IO.Path.GetTempPath());
                using (new DialogCloser(DialogResult.Yes))
                {
                    export = Rvt.Run(new CommandExecute.ListLinksProcessExport(), doc);
                    family = Rvt.Run(new CommandExecute.ListLinksProcess(), doc);
                    qrc = Rvt.Run(new CommandExecute.ListLinksQRCProcess(), doc);
                }
            }
            finally
            {
                System.Environment.SetEnvironmentVariable("USERPROFILE", profile);
                System.Environment.SetEnvironmentVariable("TEMP", temp);
            }

            Assert.Equal(Result.Succeeded, export);
            Assert.Equal(links, System.IO.File.ReadAllLines(System.IO.Path.ChangeExtension(doc.PathName, ".path")));
            Assert.Equal(Result.Succeeded, family);
            Assert.Equal("  \r\nArch.rvt  \r\nStructure.rvt  \r\nServices.rvt", linkList.LookupParameter("RTI_LinkedFileList").AsString());
            Assert.Equal(Result.Succeeded, qrc);
            Assert.Equal("Arch.rvt  \r\nStructure.rvt  \r\nServices.rvt", doc.ProjectInformation.LookupParameter("QRC_LinkedFileList").AsString());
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

        /// <summary>cmd3DModelSweep: in the session's active document, four model lines make the path (0,0,0) to (0,0,40) and a solid sweep of the 1 x 2 profile is made.</summary>
        [Fact]
        public void ModelSweepDrawsItsPathAndSweepInTheActiveDocument()
        {
            var doc = Rvt.NewDocument();

            Result result;
            using (new DialogCloser())
                result = Rvt.Run(new CommandExecute.cmd3DModelSweep(), doc);

            Assert.Equal(Result.Succeeded, result);
            var path = new[] { XYZ.Zero, new XYZ(10, 0, 10), new XYZ(10, 10, 20), new XYZ(0, 10, 30), new XYZ(0, 0, 40) };
            var lines = Rvt.All<ModelCurve>(doc).Select(c => c.GeometryCurve).ToList();
            Assert.Equal(4, lines.Count);
            Assert.All(Enumerable.Range(0, 4), i => Assert.True(lines[i].GetEndPoint(0).IsAlmostEqualTo(path[i]) && lines[i].GetEndPoint(1).IsAlmostEqualTo(path[i + 1])));
            var sweep = Rvt.All<Sweep>(doc).Single();
            Assert.True(sweep.IsSolid);
            Assert.Equal(4, sweep.ProfileSketch.Profile.get_Item(0).Size);
        }

        /// <summary>
        /// Tunnel builder (TunnelBuilderExecute, past its Yes box): the survey file named in the open dialog places a
        /// ring at each record but the first and last two, with the curve's angle a1, the rise vos and the chainage.
        /// </summary>
        [Fact]
        public void TunnelBuilderPlacesRingsWithTheSurveyValues()
        {
            var doc = Rvt.NewDocument();
            var fields = ("chainage trackAxisE trackAxisN trackAxisZ trackAxisWcb trackAxisRadius trackAxisGradient leftRailCant rightRailCant " +
                "totalCant walkwaySide tunnelHOs tunnelVOs tunnelVCorrectForBtoB bearingOfHOffset tunnelAxisE tunnelAxisN tunnelAxisZ segmentName").Split(' ');
            var names = new[] { "a1", "r1", "vos", "segmentLength" }.Concat(fields).Concat(fields.Select(f => f + "_next"));
            foreach (var family in new[] { "FamilyStraightElement05a", "FamilyLeftCurveElement05a", "FamilyRightCurveElement03a" })
            {
                var symbol = Rvt.Symbol(doc, BuiltInCategory.OST_StructuralFraming, family, "Ring");
                foreach (var n in names)
                    new Parameter(symbol.Family, n, n == "chainage" || n.StartsWith("walkwaySide") || n.StartsWith("segmentName") ? StorageType.String : StorageType.Double);
            }
            // Five records on a circle of 100 m about the origin, 0.01 rad and 0.05 m of rise apart.
            string survey = System.IO.Path.Combine(TempFolder.Make(), "Survey.txt");
            System.IO.File.WriteAllLines(survey, new[] { "# Left track" }.Concat(Enumerable.Range(0, 5).Select(i =>
            {
                double e = 100 * System.Math.Cos(0.01 * i), n = 100 * System.Math.Sin(0.01 * i), z = 0.05 * i;
                return string.Join("\t", new object[] { "M020", "L", 1000 + i, e, n, z, 0, 100, 0, 0, 0, 0, "L", 0, 0, 0, 0, e, n, z });
            })));

            // The open dialog (Mono's): the survey file's path is typed as the file name and Open clicked. The
            // code's C:\ does not exist here, so Mono opens its last folder, which must exist or the dialog spins.
            typeof(System.Windows.Forms.Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue")
                .Invoke(null, new object[] { "FileDialog", "LastFolder", System.IO.Path.GetDirectoryName(survey) });
            using (new DialogCloser(look: form =>
            {
                var open = form.Controls.OfType<System.Windows.Forms.Button>().FirstOrDefault(b => b.Text == "Open");
                if (open == null) return;
                form.Controls.OfType<System.Windows.Forms.ComboBox>().First(c => c.DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDown).Text = survey;
                open.PerformClick();
            }))
                CommandExecute.TunnelBuilderExecute(Rvt.UiApp(doc), false);

            var rings = Rvt.All<FamilyInstance>(doc);
            Assert.Equal(new[] { "1001", "1002" }, rings.Select(r => r.LookupParameter("chainage").AsString()));
            Assert.All(rings, r => Assert.Equal(0.01, r.LookupParameter("a1").AsDouble(), 4));
            Assert.All(rings, r => Assert.Equal(0.05 * 3.280839895, r.LookupParameter("vos").AsDouble(), 6));
        }

        /// <summary>
        /// cmdParameterGetInfoLANVIDOR: a shared parameter bound (to doors) through the binding map is reported shared,
        /// with its GUID, read from the first wall instance (the wall type comes first); its temporary Walls binding is gone after.
        /// </summary>
        [Fact]
        public void ParameterInfoReportsABoundSharedParameterAsShared()
        {
            var doc = Rvt.NewDocument();
            var walls = doc.Settings.Categories.get_Item(BuiltInCategory.OST_Walls);
            new WallType(doc) { Name = "Generic 200", Category = walls };
            var wall = new Wall(doc, Rvt.Line(0, 0, 10, 0), Rvt.Level(doc, "L1").Id);
            var guid = System.Guid.NewGuid();
            string file = System.IO.Path.Combine(TempFolder.Make(), "Shared.txt");
            System.IO.File.WriteAllLines(file, new[]
            {
                "*META\tVERSION\tMINVERSION", "META\t2\t1", "*GROUP\tID\tNAME", "GROUP\t1\tIdentity",
                "*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION", "PARAM\t" + guid + "\tRT_Code\tTEXT\t\t1\t1\t",
            });
            doc.Application.SharedParametersFilename = file;
            var def = doc.Application.OpenSharedParameterFile().Groups["Identity"].Definitions.Cast<Definition>().Single();
            var doors = new CategorySet();
            doors.Insert(doc.Settings.Categories.get_Item(BuiltInCategory.OST_Doors));
            doc.ParameterBindings.Insert(def, new InstanceBinding(doors), BuiltInParameterGroup.PG_IDENTITY_DATA);

            var boxes = new System.Collections.Generic.List<string>();
            Result result;
            using (new DialogCloser(DialogResult.Yes, form => boxes.Add(Rvt.BoxText(form))))
                result = Rvt.Run(new CommandExecute.cmdParameterGetInfoLANVIDOR(), doc);

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal("Name: RT_Code" + System.Environment.NewLine + "GUID: " + guid + System.Environment.NewLine + "IsShared: True", boxes.Last());
            Assert.False(((ElementBinding)doc.ParameterBindings.get_Item(def)).Categories.Contains(walls));
            Assert.Null(wall.LookupParameter("RT_Code"));
        }

        /// <summary>ImportsList: after Yes, each import (not a link) is listed under its own file name.</summary>
        [Fact]
        public void ImportsListNamesEachImportByItsFile()
        {
            var doc = Rvt.NewDocument();
            var ids = new[] { "Site.dwg", "Survey.dgn" }.Select(f =>
            {
                doc.Import(System.IO.Path.Combine(TempFolder.Make(), f), new DWGImportOptions(), null, out ElementId id);
                return id;
            }).ToList();
            new ImportInstance(doc) { IsLinked = true };

            var boxes = new System.Collections.Generic.List<string>();
            Result result;
            using (new DialogCloser(DialogResult.Yes, form => boxes.Add(Rvt.BoxText(form))))
                result = Rvt.Run(new CommandExecute.ImportsList(), doc);

            Assert.Equal(Result.Succeeded, result);
            Assert.Equal("[2] total Imports found:" + System.Environment.NewLine + "Site.dwg (id=" + ids[0] + ")" + System.Environment.NewLine + "Survey.dgn (id=" + ids[1] + ")", boxes.Last());
        }

        /// <summary>Family rename (what FamilyRenamer's Rename and Import buttons run): a name another family has is refused, the names stay; a free name is taken.</summary>
        [Fact]
        public void FamilyRenameRefusesANameInUse()
        {
            var doc = Rvt.NewDocument();
            var single = Rvt.Symbol(doc, BuiltInCategory.OST_Doors, "Single", "900").Family;
            var pair = Rvt.Symbol(doc, BuiltInCategory.OST_Doors, "Double", "1800").Family;

            Assert.False(FamilyTools.RenameFamily(doc, "Single", "Double"));
            Assert.Equal(new[] { "Single", "Double" }, new[] { single.Name, pair.Name });
            Assert.True(FamilyTools.RenameFamily(doc, "Single", "Single Flush"));
            Assert.Equal("Single Flush", single.Name);
        }
    }
}
