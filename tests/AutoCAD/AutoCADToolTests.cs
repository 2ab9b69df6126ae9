/*
 * Drives the plug-in's AutoCAD commands against in-memory drawings built with the Acad helpers,
 * then checks the entities, layers, layouts and files they leave behind. Answers to prompts are
 * queued on Editor.Answers before each Run, in the order the command asks for them. Dialogs opened
 * during a command are closed by DialogCloser, which also reads their contents.
 */
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Realtime.AutoCAD.Toolkit;
using Xunit;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Realtime.Tests
{
    /// <summary>The AutoCAD commands that run the plug-in's larger tools: clean-up, purge, layout export, polylines, Krooki.</summary>
    public class AutoCADToolTests
    {
        [Fact]
        public void MinusRTADR_ResetsExplodesPutsObjectsOnCtbPenLayersMarksSmallOnesAndPurges()
        {
            // The plot style table has two styles, and its path is the first argument to
            // NewDrawing, so the drawing uses it for the clean-up.
            string ctb = CTBReaderTests.WriteCtb(TempFolder.Make(), CTBReaderTests.Style(1, 14), CTBReaderTests.Style(7, 9));
            // "Yes" to the update list and "No" to the viewport frames: the frames stay undrawn.
            var db = Acad.NewDrawing(ctb, "", "", "No", "Yes", "Yes", "No", "", "", "Yes", "No");
            // A paper-space viewport gives the frame prompt something to skip.
            Acad.AddTo(db, BlockTableRecord.PaperSpace, new Viewport { CenterPoint = new Point3d(100, 100, 0), Width = 100, Height = 80, ViewCenter = new Point2d(50, 40), CustomScale = 1 });
            Acad.AddLayer(db, "Unused", l => { });
            // The layer is frozen, and the wall line placed on it must still be moved off it so
            // the layer can be purged.
            Acad.AddLayer(db, "Walls", l => l.IsFrozen = true);
            var red = new Line(new Point3d(0, 0, 0), new Point3d(100, 0, 0)) { ColorIndex = 1 };
            var wall = new Line(new Point3d(0, 50, 3), new Point3d(100, 50, 3)) { Layer = "Walls" };
            // This line is half a unit long, so it counts as a small object and should be marked
            // rather than kept silently.
            var small = new Line(new Point3d(0, 80, 0), new Point3d(0.5, 80, 0));
            // A zero-length line, expected to be erased.
            var zero = new Line(new Point3d(9, 9, 0), new Point3d(9, 9, 0));
            var box = Acad.AddBlock(db, "Box", new Line(new Point3d(0, 0, 0), new Point3d(0, 20, 0)));
            // The ids come back in argument order: index 3 is the zero-length line and index 4 is
            // the block reference.
            var ids = Acad.Add(db, red, wall, small, zero, new BlockReference(new Point3d(200, 0, 0), box));

            // This is the command-line form of the QA clean-up, which takes its answers from the
            // NewDrawing list rather than from prompts.
            Acad.Run(new AutoCADCommands().AutoCAD_QAProcess_CommandLine);

            var entities = Acad.Entities(db);
            Assert.Equal("RTI_10_Solid", red.Layer);
            // 256 is ByLayer: once the line is on its pen layer, its explicit colour is cleared.
            Assert.Equal(256, red.ColorIndex);
            Assert.Equal("RTI_07_Solid", wall.Layer);
            // The wall started at Z = 3 and is flattened to 0.
            Assert.Equal(0, wall.StartPoint.Z);
            Assert.True(ids[3].IsErased);
            Assert.True(ids[4].IsErased);
            // The Box block's line from (0,0) to (0,20), inserted at (200,0), survives the explode
            // as a loose line from (200,0) to (200,20).
            Assert.Contains(entities.OfType<Line>(), l => l.StartPoint == new Point3d(200, 0, 0) && l.EndPoint == new Point3d(200, 20, 0));
            // Each marker is a circle on the error layer, and two are expected for this drawing.
            Assert.Equal(2, entities.OfType<Circle>().Count(c => c.Layer == "000_RTI_Error_SmallLine"));
            Assert.Empty(entities.OfType<Polyline>());
            Assert.Null(Acad.Layer(db, "Unused"));
            Assert.Null(Acad.Layer(db, "Walls"));
            // The log kept in CleanupOptionsProps must record that the purge ran.
            Assert.Contains("Purged", PropertySets.CleanupOptionsProps.LogData);
        }

        /// <summary>
        /// Checks that the purge keeps layer 0 and anything referenced: "Used" carries a line and
        /// "Door" is inserted once.
        /// </summary>
        [Fact]
        public void RTPAC_ErasesUnusedLayersAndBlocksAndDGNPURGEEXT_WritesThePurgedCopy()
        {
            var db = Acad.NewDrawing();
            var old = Acad.AddLayer(db, "Old", l => { });
            var used = Acad.AddLayer(db, "Used", l => { });
            var unused = Acad.AddBlock(db, "Unused", new Circle(Point3d.Origin, Vector3d.ZAxis, 1));
            var door = Acad.AddBlock(db, "Door", new Line(Point3d.Origin, new Point3d(1, 0, 0)));
            Acad.Add(db, new Line(Point3d.Origin, new Point3d(5, 5, 0)) { Layer = "Used" }, new BlockReference(new Point3d(9, 0, 0), door));

            Acad.Run(new AutoCADCommands().TestRTPUA);
            string folder = TempFolder.Make();
            // An empty Site.dwg is enough for the prompt to be given an existing path.
            File.WriteAllText(Path.Combine(folder, "Site.dwg"), "");
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue(Path.Combine(folder, "Site.dwg"));
            // The purged copy is written beside the answered file with "_Purged" added to its
            // name.
            Acad.Run(Acad.Command("DGNPURGEEXT"));

            Assert.True(old.IsErased);
            Assert.False(used.IsErased);
            Assert.True(unused.IsErased);
            Assert.False(door.IsErased);
            Assert.NotNull(Acad.Layer(db, "0"));
            Assert.True(File.Exists(Path.Combine(folder, "Site_Purged.dwg")));
        }

        /// <summary>
        /// The drawing must be saved first, because the output folder and file names come from the
        /// drawing's own name and folder.
        /// </summary>
        [Fact]
        public void RTL2D_AndRTL2D2_WriteOneDrawingForEachLayout()
        {
            string folder = TempFolder.Make();
            var db = Acad.SavedDrawing(folder, "Plan.dwg");
            LayoutManager.Current.CreateLayout("Sheet 2");

            Acad.Run(new AutoCADCommands().TestRTL2D);
            // The first export leaves the drawing's own layouts untouched.
            Assert.Equal(new[] { "Layout1", "Sheet 2" }, Acad.Layouts(db));
            Acad.Run(new AutoCADCommands().TestRTL2DSplit);

            // One export puts a file per layout in a "Layouts_<drawing>" folder, named after the
            // layout alone; the other writes "<drawing>_<layout>.dwg" beside the drawing.
            Assert.Equal(new[] { "Layout1.dwg", "Sheet 2.dwg" }, Directory.GetFiles(Path.Combine(folder, "Layouts_Plan")).Select(Path.GetFileName).OrderBy(f => f));
            Assert.True(File.Exists(Path.Combine(folder, "Plan_Layout1.dwg")));
            Assert.True(File.Exists(Path.Combine(folder, "Plan_Sheet 2.dwg")));
            Assert.Equal(new[] { "Layout1", "Sheet 2" }, Acad.Layouts(db));
        }

        [Fact]
        public void RTVID_NumbersEachDistinctVertexOfThePickedPolylineOnTheCurrentLayer()
        {
            var db = Acad.NewDrawing();
            db.Clayer = Acad.AddLayer(db, "Labels", l => { }).ObjectId;
            // The polygon closes on its first point (0,0), so it has five vertices but only four
            // distinct ones, and only four labels are expected.
            var id = Acad.Add(db, Acad.Polygon(0, 0, 10, 0, 10, 10, 0, 10, 0, 0))[0];
            // The queued id answers the polyline pick prompt.
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue(id);

            Acad.Run(AutoCADCommands.TestRTVID);

            var labels = Acad.Entities(db).OfType<DBText>().ToList();
            Assert.Equal(new[] { "1", "2", "3", "4" }, labels.Select(t => t.TextString));
            // The third label belongs to vertex (10,10) and is placed one unit up and one unit
            // right of it, at (11,11).
            Assert.Equal(new Point3d(11, 11, 0), labels[2].AlignmentPoint);
            Assert.All(labels, t => Assert.Equal("Labels", t.Layer));
        }

        [Fact]
        public void RTPFA_PlacesAnMTextWithAnAreaFieldOfThePickedPolylineAtThePickedPoint()
        {
            var db = Acad.NewDrawing();
            // The 20 × 10 rectangle has an area of 200, which the field shows with two decimals as
            // "200.00".
            var id = Acad.Add(db, Acad.Polygon(0, 0, 20, 0, 20, 10, 0, 10))[0];
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue(id);
            // The second answer is the insertion point of the MText.
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue(new Point3d(5, 5, 0));

            Acad.Run(AutoCADCommands.TestRTPFA);

            var text = Acad.Entities(db).OfType<MText>().Single();
            Assert.Equal(new Point3d(5, 5, 0), text.Location);
            var fields = (DBDictionary)text.ExtensionDictionary.GetObject(OpenMode.ForRead);
            // The field, stored under ACAD_FIELD in the text's extension dictionary, reads the
            // object's Area property, so the label follows later edits to the polyline.
            Assert.Contains(").Area", ((Field)fields.GetAt("ACAD_FIELD").GetObject(OpenMode.ForRead)).FieldCode);
            Assert.Equal("200.00", text.Contents);
        }

        [Fact]
        public void RTKPS_TagsThePickedApartmentPolylinesWithTheKrookiIdAndLabelsTheirAreas()
        {
            // The Krooki id "K-101" is passed to the drawing setup, and the command reads it from
            // there.
            var db = Acad.NewDrawing("A", "K-101");
            var ids = Acad.Add(db, Acad.Polygon(0, 0, 10, 0, 10, 10, 0, 10), Acad.Polygon(0, 0, 20, 0, 20, 20, 0, 20));
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue(ids[0]);
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue(ids[1]);

            Acad.Run(AutoCADCommands.TestRTKPS);

            // The tag is the second XData value, after the application name, and has the form
            // "<id>|<kind>".
            var tags = ids.Select(id => ((Entity)id.GetObject(OpenMode.ForRead)).GetXDataForApplication("RTI_KrookiId").AsArray()[1].Value);
            // The first polyline picked is tagged Internal and the second External.
            Assert.Equal(new object[] { "K-101|Internal", "K-101|External" }, tags);
            Assert.All(ids, id => Assert.Equal(211, ((Entity)id.GetObject(OpenMode.ForRead)).ColorIndex));
            var labels = Acad.Entities(db).OfType<DBText>().ToList();
            // The areas come from the two squares: 10 × 10 = 100 and 20 × 20 = 400.
            Assert.Equal(new[] { "K-101 (Internal - 100)", "K-101 (External - 400)" }, labels.Select(t => t.TextString));
            // The second label is centred on the 20 × 20 square, at (10,10).
            Assert.Equal(new Point3d(10, 10, 0), labels[1].AlignmentPoint);
            Assert.All(labels, t => Assert.Equal("Krooki_K-101_Text_ID", t.Layer));
        }

        [Fact]
        public void RTKPL_RTKLO_RTKXA_PutTaggedPolylinesOnAreaLayersWithHatchesMakeALayoutForEachIdAndListTheAreas()
        {
            var db = Acad.NewDrawing();
            // The "KrookiTemplate" layout has to exist before the layout command copies it for
            // each id.
            LayoutManager.Current.CreateLayout("KrookiTemplate");
            // The application name must be registered in the RegApp table before XData under it
            // can be attached.
            Acad.AddRecord(db, db.RegAppTableId, new RegAppTableRecord { Name = "RTI_KrookiId" });
            var plots = new[] { "K-8|Plot", "K-7|Plot" }.Select((tag, i) =>
            {
                // Each triangle is offset by 100 × i along X and has legs of 10, so its area is 10
                // × 10 / 2 = 50.
                var pl = Acad.Polygon(100 * i, 0, 100 * i + 10, 0, 100 * i + 10, 10);
                pl.XData = new ResultBuffer(new TypedValue((int)DxfCode.ExtendedDataRegAppName, "RTI_KrookiId"), new TypedValue((int)DxfCode.ExtendedDataAsciiString, tag));
                return pl;
            }).ToArray();
            Acad.Add(db, plots);
            // An untagged triangle, which is expected in neither the layer changes nor the area
            // list.
            Acad.Add(db, Acad.Polygon(0, 50, 10, 50, 10, 60));

            Acad.Run(AutoCADCommands.TestRTKPL);
            Acad.Run(AutoCADCommands.TestRTKLO);
            var rows = new System.Collections.Generic.List<string>();
            // The look callback copies each ListView row of the area dialog as its sub-item texts
            // joined by spaces before the dialog is closed.
            using (new DialogCloser(look: form =>
                rows.AddRange(form.Controls.OfType<System.Windows.Forms.ListView>().SelectMany(v => v.Items.Cast<System.Windows.Forms.ListViewItem>())
                    .Select(i => string.Join(" ", i.SubItems.Cast<System.Windows.Forms.ListViewItem.ListViewSubItem>().Select(x => x.Text))))))
                new AutoCADCommands().KrookiId_All();

            // The layer name is built as Krooki_<id>_Area_<kind> from the "<id>|<kind>" tag.
            Assert.Equal(new[] { "Krooki_K-8_Area_Plot", "Krooki_K-7_Area_Plot" }, plots.Select(p => p.Layer));
            var hatches = Acad.Entities(db).OfType<Hatch>().ToList();
            // One hatch is made per tagged polyline, on Krooki_<id>_Hatch_<kind>; the names are
            // sorted because the order of creation is not checked.
            Assert.Equal(new[] { "Krooki_K-7_Hatch_Plot", "Krooki_K-8_Hatch_Plot" }, hatches.Select(h => h.Layer).OrderBy(l => l));
            // One layout is added per Krooki id, named after the id, alongside the template and
            // the default layout.
            Assert.Equal(new[] { "K-7", "K-8", "KrookiTemplate", "Layout1" }, Acad.Layouts(db).OrderBy(l => l));
            // Each row reads id, kind and area; 50 is the triangle area with two decimals.
            Assert.Equal(new[] { "K-7 Plot 50.00", "K-8 Plot 50.00" }, rows);
        }

        [Fact]
        public void RTKPL_TakesTheKrookiIdFromItsOwnXDataWhenThePolylineAlsoCarriesAnotherApplications()
        {
            var db = Acad.NewDrawing();
            Acad.AddRecord(db, db.RegAppTableId, new RegAppTableRecord { Name = "SURVEY" });
            Acad.AddRecord(db, db.RegAppTableId, new RegAppTableRecord { Name = "RTI_KrookiId" });
            var plot = Acad.Polygon(0, 0, 10, 0, 10, 10);
            // SURVEY's XData comes first, so the command must find the RTI_KrookiId group by
            // application name rather than read the first string in the buffer.
            plot.XData = new ResultBuffer(new TypedValue((int)DxfCode.ExtendedDataRegAppName, "SURVEY"), new TypedValue((int)DxfCode.ExtendedDataAsciiString, "Lot 4"),
                new TypedValue((int)DxfCode.ExtendedDataRegAppName, "RTI_KrookiId"), new TypedValue((int)DxfCode.ExtendedDataAsciiString, "K-8|Plot"));
            Acad.Add(db, plot);

            Acad.Run(AutoCADCommands.TestRTKPL);

            Assert.Equal("Krooki_K-8_Area_Plot", plot.Layer);
        }

        [Fact]
        public void RTEXP_KeepsAnEntityThatCannotBeExplodedWhenTheOriginalsAreErased()
        {
            var db = Acad.NewDrawing();
            var ids = Acad.Add(db, Acad.Polygon(0, 0, 10, 0, 10, 10), new Circle(new Point3d(50, 0, 0), Vector3d.ZAxis, 5));
            // The selection holds both entities; the two text answers that follow reply to the
            // command's later prompts.
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue(ids);
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue("Yes");
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue("No");

            Acad.Run(new AutoCADCommands().TestRTEXP);

            Assert.True(ids[0].IsErased);
            Assert.False(ids[1].IsErased);
            // The erased triangle had three segments and is replaced by three lines, while the
            // circle is kept as it is.
            Assert.Equal(3, Acad.Entities(db).OfType<Line>().Count());
        }

        [Fact]
        public void DLF_LeavesTheLayerFiltersWhenTheIndexPromptIsCancelled()
        {
            var db = Acad.NewDrawing();
            // CLFS creates the layer filters, and DLF must leave all three of them in place.
            Acad.Run(Acad.Command("CLFS"));

            // No answer is queued for DLF's index prompt.
            Acad.Run(Acad.Command("DLF"));

            Assert.Equal(3, db.LayerFilters.Root.NestedFilters.Count);
        }

        [Fact]
        public void RTUCW_SetsTheUcsToWorldAndRTSOF_RTSON_TurnObjectSnapsOffAndBackOn()
        {
            Acad.NewDrawing();
            var ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            // Moves the UCS origin to (10,20) so that the reset to World can be seen.
            ed.CurrentUserCoordinateSystem = Matrix3d.Displacement(new Vector3d(10, 20, 0));

            Acad.Run(AutoCADCommands.TestRTUCW);
            Acad.Run(AutoCADCommands.TestRTSOF);
            // OSMODE is read between the two commands, while snaps are off.
            var off = AcApp.GetSystemVariable("OSMODE");
            Acad.Run(AutoCADCommands.TestRTSON);

            Assert.Equal(Matrix3d.Identity.ToArray(), ed.CurrentUserCoordinateSystem.ToArray());
            Assert.Equal(0, System.Convert.ToInt32(off));
            // 95 is the snap mode value the command restores.
            Assert.Equal(95, System.Convert.ToInt32(AcApp.GetSystemVariable("OSMODE")));
        }

        [Fact]
        public void RTXBA_BindsTheFoundXrefsOnlyAndRTRRA_RemovesEveryImageDefinition()
        {
            string folder = TempFolder.Make();
            var db = Acad.NewDrawing();
            File.WriteAllText(Path.Combine(folder, "Site.dwg"), "");
            // Site.dwg exists on disk; Gone.dwg is never written, so that reference cannot be
            // found.
            var site = db.AttachXref(Path.Combine(folder, "Site.dwg"), "Site");
            var gone = db.AttachXref(Path.Combine(folder, "Gone.dwg"), "Gone");
            ObjectId image;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                // CreateImageDictionary returns the drawing's image dictionary, which must exist
                // before a definition can be added to it.
                var images = (DBDictionary)tr.GetObject(RasterImageDef.CreateImageDictionary(db), OpenMode.ForWrite);
                var def = new RasterImageDef { SourceFileName = "Photo.jpg" };
                image = images.SetAt("Photo", def);
                tr.AddNewlyCreatedDBObject(def, true);
                tr.Commit();
            }

            Acad.Run(new AutoCADCommands().TestRTXBA);
            Acad.Run(new AutoCADCommands().TestRTRRA);

            Assert.False(((BlockTableRecord)site.GetObject(OpenMode.ForRead)).IsFromExternalReference);
            // The missing reference stays an external reference because only found xrefs are
            // bound.
            Assert.True(((BlockTableRecord)gone.GetObject(OpenMode.ForRead)).IsFromExternalReference);
            Assert.True(image.IsErased);
            // Every image definition is removed, which leaves the dictionary empty.
            Assert.Equal(0, ((DBDictionary)RasterImageDef.GetImageDictionary(db).GetObject(OpenMode.ForRead)).Count);
        }

        [Fact]
        public void RTPLP_PlotsThePaperLayoutsInTabOrderToOnePdfBesideTheDrawing()
        {
            string folder = TempFolder.Make();
            var db = Acad.SavedDrawing(folder, "Plan.dwg");
            LayoutManager.Current.CreateLayout("Sheet 2");
            // The rename gives the first tab a name that sorts after "Sheet 2", so the PDF order
            // shows that tab order is used, not name order.
            LayoutManager.Current.RenameLayout("Layout1", "Z Cover");

            Acad.Run(new AutoCADCommands().TestRTPLP);

            // The PDF is written beside the drawing with the drawing's name and must list "Z
            // Cover" before "Sheet 2".
            Assert.Contains("Z Cover, Sheet 2", File.ReadAllText(Path.Combine(folder, "Plan.pdf")));
        }

        [Fact]
        public void RTRibbon_AddsTheRealtimeTabOnceWithAPanelForEachCommandGroup()
        {
            // Running the command twice checks that it does not add a second tab.
            Acad.Run(new AutoCADCommands().TestRTRibbon);
            Acad.Run(new AutoCADCommands().TestRTRibbon);

            var tabs = Autodesk.AutoCAD.Ribbon.RibbonServices.RibbonPaletteSet.RibbonControl.Tabs.Where(t => t.Id == "RTI_TAB_ID").ToList();
            Assert.Single(tabs);
            Assert.Equal(new[] { "Dwg 2 Rvt", "Layers", "Explode", "Layouts" }, tabs[0].Panels.Select(p => p.Source.Title));
            // The second item of the first panel runs RTADR.
            Assert.Equal("RTADR", ((Autodesk.Windows.RibbonButton)tabs[0].Panels[0].Source.Items[1]).CommandParameter);
        }

        [Fact]
        public void RTLSF_BuildsASolidPipeOnEachLineAndRTSXL_WritesTheLineEndsToXmlBesideTheDrawing()
        {
            string folder = TempFolder.Make();
            var db = Acad.SavedDrawing(folder, "Frame.dwg");
            // The two lines form a 3000-high post and a 4000-long beam joined at (0,0,3000).
            Acad.Add(db, new Line(Point3d.Origin, new Point3d(0, 0, 3000)), new Line(new Point3d(0, 0, 3000), new Point3d(4000, 0, 3000)));
            // The empty answer replies to the command's prompt with no value typed.
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue("");

            Acad.Run(new AutoCADCommands().TestRTLSF);
            Acad.Run(new AutoCADCommands().TestRTSXL);

            Assert.Equal(2, Acad.Entities(db).OfType<Solid3d>().Count());
            var ends = System.Xml.Linq.XDocument.Load(Path.Combine(folder, "Frame.xml")).Descendants("EndPoint").Select(e => e.Value);
            // Each line's end point is written to an XML file named after the drawing and saved
            // beside it.
            Assert.Equal(new[] { "(0,0,3000)", "(4000,0,3000)" }, ends);
        }

        [Fact]
        public void RTP2T_DrawsTheCoordinateTableWithTheAreaAndNumbersTheVertices()
        {
            var db = Acad.NewDrawing();
            // A 30 × 20 rectangle with an area of 600.
            var id = Acad.Add(db, Acad.Polygon(0, 0, 30, 0, 30, 20, 0, 20))[0];
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue(id);
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue(new Point3d(100, 100, 0));

            Acad.Run(new AutoCADCommands().TestRTP2T);

            var texts = Acad.Entities(db).OfType<DBText>().ToList();
            var table = texts.Where(t => t.Layer == "RTI_NorthingEasting").Select(t => t.TextString);
            // The table starts with the Point/Northing/Easting header, then one row per vertex,
            // with northing taken from Y and easting from X: vertex 2 at (30,0) reads 0.000 and
            // 30.000.
            Assert.Equal(new[] { "Point", "Northing", "Easting", "1", "0.000", "0.000", "2", "0.000", "30.000" }, table.Take(9));
            // The header and four vertex rows make 3 + 4 × 3 = 15 texts, so the area caption and
            // its value follow them.
            Assert.Equal(new[] { "Area", "600.000" }, table.Skip(15));
            // The vertex numbers are placed on a separate layer from the table.
            Assert.Equal(new[] { "1", "2", "3", "4" }, texts.Where(t => t.Layer == "Krooki_CoordinateTable").Select(t => t.TextString));
            Assert.Equal(11, Acad.Entities(db).OfType<Line>().Count(l => l.Layer == "RTI_NorthingEasting"));
        }
    }
}
