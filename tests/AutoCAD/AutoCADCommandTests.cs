using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Realtime.AutoCAD.Toolkit;
using Xunit;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Realtime.Tests
{
    /// <summary>The single-purpose commands of the AutoCAD plug-in, each called as AutoCAD calls it on a drawing the test fills.</summary>
    public class AutoCADCommandTests
    {
        [Fact]
        public void RTLPA_ThawsTurnsOnAndUnlocksEveryLayerAndMakesLayerZeroCurrent()
        {
            var db = Acad.NewDrawing();
            var walls = Acad.AddLayer(db, "Walls", l => { l.IsFrozen = true; l.IsOff = true; l.IsLocked = true; });
            db.Clayer = walls.ObjectId;

            var boxes = Acad.Run(AutoCADCommands.TestRTLPA);

            Assert.Single(boxes);
            Assert.False(walls.IsFrozen || walls.IsOff || walls.IsLocked);
            Assert.Equal("0", AcApp.GetSystemVariable("CLAYER"));
            Assert.Equal("BYLAYER", AcApp.GetSystemVariable("CECOLOR"));
        }

        [Fact]
        public void RTSLS_SavesTheLayerStateOnceAndRTRLS_RestoresIt()
        {
            var db = Acad.NewDrawing();
            var walls = Acad.AddLayer(db, "Walls", l => { l.IsOff = true; l.Color = Color.FromColorIndex(ColorMethod.ByAci, 3); });

            Acad.Run(AutoCADCommands.TestRTSLS);
            walls.IsOff = false;
            walls.IsLocked = true;
            walls.Color = Color.FromColorIndex(ColorMethod.ByAci, 5);
            Acad.Run(AutoCADCommands.TestRTSLS);
            Acad.Run(AutoCADCommands.TestRTRLS);

            Assert.True(walls.IsOff);
            Assert.False(walls.IsLocked);
            Assert.Equal(3, walls.Color.ColorIndex);
        }

        [Fact]
        public void RTVLA_LocksAndRTVUA_UnlocksTheViewportsOfEveryLayout()
        {
            var db = Acad.NewDrawing();
            var ids = Acad.AddTo(db, BlockTableRecord.PaperSpace, new Viewport { CenterPoint = new Point3d(100, 100, 0), Width = 100, Height = 80 });
            var vp = (Viewport)ids[0].GetObject(OpenMode.ForRead);

            Acad.Run(AutoCADCommands.TestRTVLA);
            Assert.True(vp.Locked);

            Acad.Run(AutoCADCommands.TestRTVUA);
            Assert.False(vp.Locked);
        }

        [Fact]
        public void RTCTU_TurnsThePickedMTextToUpperCase()
        {
            var db = Acad.NewDrawing();
            var text = new MText { Contents = "Ground floor plan", Location = new Point3d(0, 0, 0) };
            var id = Acad.Add(db, text)[0];
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue(id);

            Acad.Run(new AutoCADCommands().TestRTTCU);

            Assert.Equal("GROUND FLOOR PLAN", text.Contents);
        }

        [Fact]
        public void RTAPS_OnEnterAddsTheDefaultPrefixAndSuffixToThePickedTexts()
        {
            var db = Acad.NewDrawing("", "");
            var text = new DBText { TextString = "101" };
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue(Acad.Add(db, text)[0]);

            Acad.Run(new AutoCADCommands().TestAPS);

            Assert.Equal("A-101-B", text.TextString);
        }

        [Fact]
        public void MYOVERKILL_SendsOverkillOnEverythingToTheCommandLine()
        {
            Acad.NewDrawing();
            var output = new StringWriter();
            var console = System.Console.Out;
            System.Console.SetOut(output);
            try { Acad.Run(Acad.Command("MYOVERKILL")); }
            finally { System.Console.SetOut(console); }

            Assert.Contains("Command: ._-OVERKILL _ALL", output.ToString());
        }

        [Fact]
        public void RT3D2_PutsLinesCirclesAndArcsOnZeroWithNoThickness()
        {
            var db = Acad.NewDrawing();
            var line = new Line(new Point3d(0, 0, 5), new Point3d(10, 0, 7));
            var circle = new Circle(new Point3d(5, 5, 3), Vector3d.ZAxis, 2) { Thickness = 4 };
            var arc = new Arc(new Point3d(1, 1, -2), 3, 0, 1);
            Acad.Add(db, line, circle, arc);

            Acad.Run(new AutoCADCommands().TestRT3D2);

            Assert.Equal(new Point3d(0, 0, 0), line.StartPoint);
            Assert.Equal(new Point3d(10, 0, 0), line.EndPoint);
            Assert.Equal(new Point3d(5, 5, 0), circle.Center);
            Assert.Equal(0, circle.Thickness);
            Assert.Equal(0, arc.Center.Z);
        }

        [Fact]
        public void RTXPG_ErasesEveryGroupAndKeepsItsMembers()
        {
            var db = Acad.NewDrawing();
            var ids = Acad.Add(db, new Line(Point3d.Origin, new Point3d(1, 1, 0)), new Line(Point3d.Origin, new Point3d(2, 0, 0)));
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var groups = (DBDictionary)tr.GetObject(db.GroupDictionaryId, OpenMode.ForWrite);
                foreach (var name in new[] { "Doors", "Windows" })
                {
                    var g = new Group(name, true);
                    groups.SetAt(name, g);
                    tr.AddNewlyCreatedDBObject(g, true);
                    g.Append(new ObjectIdCollection(ids));
                }
                tr.Commit();
            }

            Acad.Run(new AutoCADCommands().TestRTXPG);

            var left = ((DBDictionary)db.GroupDictionaryId.GetObject(OpenMode.ForRead)).Cast<DBDictionaryEntry>().Where(e => !e.Value.IsErased);
            Assert.Empty(left);
            Assert.Equal(2, Acad.Entities(db).Count);
        }

        [Fact]
        public void RTXPP_ExplodesPolylinesToLinesAndRTXPT_MTextToSingleLineTexts()
        {
            var db = Acad.NewDrawing();
            var ids = Acad.Add(db, Acad.Polygon(0, 0, 10, 0, 10, 10), new MText { Contents = "Ground\\PFirst", Location = new Point3d(0, 20, 0) });

            Acad.Run(new AutoCADCommands().TestRTXPP);
            Acad.Run(new AutoCADCommands().TestRTXPT);

            Assert.True(ids.All(id => id.IsErased));
            Assert.Equal(3, Acad.Entities(db).OfType<Line>().Count());
            Assert.Equal(new[] { "Ground", "First" }, Acad.Entities(db).OfType<DBText>().Select(t => t.TextString));
        }

        [Fact]
        public void RTXPD_ExplodesDimensionsAndRTXPL_LeadersAndMultileadersToLinesAndText()
        {
            var db = Acad.NewDrawing();
            var leader = new Leader();
            leader.AppendVertex(new Point3d(0, 0, 0)); leader.AppendVertex(new Point3d(10, 10, 0)); leader.AppendVertex(new Point3d(20, 10, 0));
            var note = new MLeader { MText = new MText { Contents = "Door D1", Location = new Point3d(60, 30, 0) } };
            note.AddLeaderLine(new Point3d(40, 0, 0));
            var ids = Acad.Add(db, new AlignedDimension(Point3d.Origin, new Point3d(40, 0, 0), new Point3d(20, 10, 0), "Wall <>", db.Dimstyle), leader, note);

            Acad.Run(new AutoCADCommands().TestRTXPD);
            Assert.True(ids[0].IsErased);
            Assert.Equal(3, Acad.Entities(db).OfType<Line>().Count());
            Acad.Run(new AutoCADCommands().TestRTXPL);

            Assert.True(ids.All(id => id.IsErased));
            Assert.Equal(6, Acad.Entities(db).OfType<Line>().Count());
            Assert.Equal(new[] { "Wall 40.0000", "Door D1" }, Acad.Entities(db).OfType<MText>().Select(t => t.Contents));
        }

        [Fact]
        public void RTZEA_ZoomsEachLayoutToItsPaperSpaceExtents()
        {
            var db = Acad.NewDrawing();
            LayoutManager.Current.CreateLayout("Sheet 2");
            Acad.AddTo(db, BlockTableRecord.PaperSpace, new Line(new Point3d(10, 20, 0), new Point3d(410, 220, 0)));
            LayoutManager.Current.CurrentLayout = "Sheet 2";
            Acad.AddTo(db, BlockTableRecord.PaperSpace, new Circle(new Point3d(100, 100, 0), Vector3d.ZAxis, 50));
            LayoutManager.Current.CurrentLayout = "Model";

            Acad.Run(new AutoCADCommands().TestRTZEA);

            // The last layout visited stays current, zoomed to its own circle.
            Assert.Equal("Sheet 2", LayoutManager.Current.CurrentLayout);
            Assert.Equal(new Point2d(100, 100), AcApp.DocumentManager.MdiActiveDocument.Editor.GetCurrentView().CenterPoint);
        }

        [Fact]
        public void RTKMC_MarksThePickedPointsAndTablesThemOnTheCurrentLayout()
        {
            var db = Acad.NewDrawing();
            Acad.AddBlock(db, "RTI_SiteCoordMarker", new[] { "COORD_NUM", "COORD_NORTHING", "COORD_EASTING" }
                .Select(tag => (Entity)new AttributeDefinition(Point3d.Origin, "", tag, tag, db.Textstyle)).ToArray());
            LayoutManager.Current.CreateLayout("Sheet 2");
            LayoutManager.Current.CurrentLayout = "Sheet 2";
            var vp = Acad.AddTo(db, BlockTableRecord.PaperSpace, new Viewport { CenterPoint = new Point3d(100, 100, 0), Width = 100, Height = 80, ViewCenter = new Point2d(5000, 4000), ViewHeight = 8000 })[0];
            foreach (var a in new object[] { 7, vp, new Point3d(110, 105, 0), "", new Point3d(300, 250, 0) }) Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue(a);

            Acad.Run(new AutoCADCommands().TestRTKMC);

            var sheet = Acad.Entities(db, BlockTableRecord.PaperSpace);
            var marker = sheet.OfType<BlockReference>().Single();
            Assert.Equal(new Point3d(110, 105, 0), marker.Position);
            Assert.Equal(new[] { "Point", "Northing", "Easting", "7" }, sheet.OfType<DBText>().Where(t => t.Layer == "RTI-NorthingEasting").Select(t => t.TextString).Take(4));
            Assert.DoesNotContain(Acad.Entities(db, "*Paper_Space0"), e => e is BlockReference || e is DBText);
        }

        [Fact]
        public void RTKMC_RejectsAPickThatIsNeitherAViewportNorItsClipOutline()
        {
            var db = Acad.NewDrawing();
            LayoutManager.Current.CreateLayout("Sheet 2");
            LayoutManager.Current.CurrentLayout = "Sheet 2";
            var line = Acad.AddTo(db, BlockTableRecord.PaperSpace, new Line(Point3d.Origin, new Point3d(10, 0, 0)))[0];
            foreach (var a in new object[] { 7, line, new Point3d(5, 5, 0) }) Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue(a);

            Acad.Run(new AutoCADCommands().TestRTKMC);

            Assert.DoesNotContain(Acad.Entities(db, BlockTableRecord.PaperSpace), e => e is BlockReference || e is DBText);
        }

        [Fact]
        public void RTGSS_MarksSmallLinesErasesZeroOnesAndStraightensNearOrthogonalOnes()
        {
            var db = Acad.NewDrawing();
            var small = new Line(new Point3d(0, 0, 0), new Point3d(0.5, 0, 0));
            var zero = new Line(new Point3d(5, 5, 0), new Point3d(5, 5, 0));
            var skew = new Line(new Point3d(0, 10, 0), new Point3d(100, 10.0873, 0));
            var good = new Line(new Point3d(0, 20, 0), new Point3d(100, 20, 0));
            var note = new MText { Contents = "Note", Location = new Point3d(0, 40, 0), TextHeight = 0.5 };
            var ids = Acad.Add(db, small, zero, skew, good, note);

            Acad.Run(new AutoCADCommands().TestRTGSS);

            var markers = Acad.Entities(db).OfType<Circle>().ToList();
            Assert.Equal(new[] { 400.0, 500.0 }, markers.Where(c => c.Layer == "000_RTI_Error_SmallLine").Select(c => c.Radius).OrderBy(r => r));
            Assert.Equal(new Point3d(50, 10.04365, 0).X, markers.Single(c => c.Layer == "000_RTI_Error_SmallAngle").Center.X, 3);
            Assert.True(ids[1].IsErased);
            Assert.False(ids[0].IsErased);
            Assert.False(ids[4].IsErased);
            Assert.Equal(10, skew.EndPoint.Y);
            Assert.Equal(new Point3d(100, 20, 0), good.EndPoint);
            Assert.NotNull(Acad.Layer(db, "000_RTI_Error_SmallLine"));
        }

        [Fact]
        public void RTRLA_MakesTheMissingRevitPenLayersAndLeavesExistingOnes()
        {
            var db = Acad.NewDrawing();
            Acad.AddLayer(db, "RTI_04", l => l.Color = Color.FromColorIndex(ColorMethod.ByAci, 1));

            Acad.Run(new AutoCADCommands().TestRTRLA);

            foreach (var name in new[] { "RTI_02", "RTI_07", "RTI_08", "RTI_10", "RTI_12", "RTI_13" })
                Assert.Equal(7, Acad.Layer(db, name).Color.ColorIndex);
            Assert.Equal(1, Acad.Layer(db, "RTI_04").Color.ColorIndex);
        }

        [Fact]
        public void RTLEA_KeepsOnlyLayout1AndRTDLA_LeavesOneEmptyLayout1InModelSpace()
        {
            var db = Acad.NewDrawing();
            LayoutManager.Current.CreateLayout("Sheet A");
            var note = Acad.AddTo(db, "*Paper_Space0", new Line(Point3d.Origin, new Point3d(1, 0, 0)))[0];

            Acad.Run(new AutoCADCommands().TestRTLEA);
            Assert.Equal(new[] { "Layout1" }, Acad.Layouts(db));
            Assert.True(note.IsErased);

            db = Acad.NewDrawing();
            LayoutManager.Current.RenameLayout("Layout1", "Sheet A");
            LayoutManager.Current.CreateLayout("Sheet B");
            AcApp.SetSystemVariable("TILEMODE", 0);

            Acad.Run(new AutoCADCommands().TestRTDLA);
            Assert.Equal(new[] { "Layout1" }, Acad.Layouts(db));
            Assert.Equal((short)1, AcApp.GetSystemVariable("TILEMODE"));
        }

        [Fact]
        public void RTTSF_PointsEveryTextStyleAtTheNarrowArialFont()
        {
            var db = Acad.NewDrawing();
            Acad.AddRecord(db, db.TextStyleTableId, new TextStyleTableRecord { Name = "Notes", FileName = "romans.shx" });

            Acad.Run(new AutoCADCommands().TestRTTSF);

            var all = ((TextStyleTable)db.TextStyleTableId.GetObject(OpenMode.ForRead)).Cast<ObjectId>().Select(id => ((TextStyleTableRecord)id.GetObject(OpenMode.ForRead)).FileName);
            Assert.Equal(new[] { "ARIALN.TTF", "ARIALN.TTF" }, all);
        }

        [Fact]
        public void RTL2R_LayersAnObjectLineweightPenByItsOwnLineweightAndLinetypeAndOtherPensByTheTable()
        {
            PropertySets.CleanupOptionsProps.CTBFileName = CTBReaderTests.WriteCtb(TempFolder.Make(), CTBReaderTests.Style(1, 0), CTBReaderTests.Style(7, 9));
            var db = Acad.NewDrawing();
            Acad.AddRecord(db, db.LinetypeTableId, new LinetypeTableRecord { Name = "HIDDEN" });
            var heavy = new Line(Point3d.Origin, new Point3d(10, 0, 0)) { ColorIndex = 1, LineWeight = LineWeight.LineWeight050, Linetype = "HIDDEN" };
            var thin = new Line(Point3d.Origin, new Point3d(0, 10, 0)) { LineWeight = LineWeight.LineWeight013 };
            Acad.Add(db, heavy, thin);

            Acad.Run(new AutoCADCommands().TestRTL2R);

            Assert.Equal("RTI_10_Hidden", heavy.Layer);
            Assert.Equal("RTI_07_Solid", thin.Layer);
            Assert.Equal(LineWeight.ByLayer, heavy.LineWeight);
            Assert.Equal("BYLAYER", heavy.Linetype.ToUpper());
        }

        [Fact]
        public void RTV2M_DrawsEachViewportsFrameAndScaleInModelSpace()
        {
            var db = Acad.NewDrawing();
            Acad.AddTo(db, BlockTableRecord.PaperSpace,
                new Viewport { CenterPoint = new Point3d(100, 100, 0), Width = 100, Height = 80, ViewCenter = new Point2d(5000, 4000), ViewHeight = 8000, CustomScale = 0.01 },
                new Viewport { CenterPoint = new Point3d(300, 200, 0), Width = 60, Height = 40, ViewCenter = new Point2d(20000, 1000), CustomScale = 0.02 });

            Acad.Run(new AutoCADCommands().TestRTV2M);

            // Each frame's width, height and centre, and each scale label at its viewport's view centre.
            var frames = Acad.Entities(db).OfType<Polyline>().Select(p => p.GeometricExtents);
            Assert.Equal(new[] { 10000.0, 8000, 5000, 4000, 3000, 2000, 20000, 1000 }, frames.SelectMany(x => new[] {
                x.MaxPoint.X - x.MinPoint.X, x.MaxPoint.Y - x.MinPoint.Y, (x.MinPoint.X + x.MaxPoint.X) / 2, (x.MinPoint.Y + x.MaxPoint.Y) / 2 }).Select(d => System.Math.Round(d, 3)));
            Assert.Equal(new[] { "1:100 at (5000,4000,0)", "1:50 at (20000,1000,0)" }, Acad.Entities(db).OfType<DBText>().Select(t => t.TextString + " at " + t.AlignmentPoint));
        }

        [Fact]
        public void RTBLN_RTBXA_RTBCD_RTBCA251_RTBCA_PutNestedBlockContentsOnLayerZeroExplodeNestedBlocksAndColourThemUnlessTheColourIsCancelled()
        {
            var db = Acad.NewDrawing();
            Acad.AddLayer(db, "Walls", l => { });
            var inner = Acad.AddBlock(db, "Inner", new Circle(new Point3d(1, 1, 0), Vector3d.ZAxis, 1) { Layer = "Walls" });
            var outer = Acad.AddBlock(db, "Outer", new Line(Point3d.Origin, new Point3d(5, 0, 0)) { Layer = "Walls" }, new BlockReference(new Point3d(10, 0, 0), inner));
            var insert = Acad.Add(db, new BlockReference(Point3d.Origin, outer))[0];
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue(insert);

            Acad.Run(AutoCADCommands.TestRTBLN);
            var innerCircle = Acad.Entities(db, "Inner").Single();
            Assert.Equal("0", innerCircle.Layer);
            Assert.All(Acad.Entities(db, "Outer"), e => Assert.Equal("0", e.Layer));

            Acad.Run(AutoCADCommands.TestRTBXA);
            Acad.Run(AutoCADCommands.TestRTBCD);
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue(insert);
            Acad.Run(AutoCADCommands.TestRTBCA251);

            var contents = Acad.Entities(db, "Outer");
            Assert.DoesNotContain(contents, e => e is BlockReference);
            Assert.Equal(new Point3d(11, 1, 0), contents.OfType<Circle>().Single().Center);
            Assert.All(contents.Concat(new[] { innerCircle, (Entity)insert.GetObject(OpenMode.ForRead) }), e => Assert.Equal(251, e.ColorIndex));

            // RTBCA with its colour dialog cancelled leaves every colour as it was.
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue(insert);
            Acad.Run(AutoCADCommands.TestRTBCA);
            Assert.All(contents.Concat(new[] { innerCircle, (Entity)insert.GetObject(OpenMode.ForRead) }), e => Assert.Equal(251, e.ColorIndex));
        }

        [Fact]
        public void RTBXP_WritesEachBlockToItsOwnDrawingAndRTIBL_InsertsTheNoteInEveryLayout()
        {
            string folder = TempFolder.Make();
            var db = Acad.SavedDrawing(folder, "Plan.dwg");
            LayoutManager.Current.CreateLayout("Sheet 2");
            Acad.AddBlock(db, "Door", new Line(Point3d.Origin, new Point3d(1, 0, 0)));
            Acad.AddBlock(db, "Krooki_GeneralNote_Arabic", new Line(Point3d.Origin, new Point3d(0, 1, 0)));

            Acad.Run(new AutoCADCommands().TestRTBXP);
            Acad.Run(new AutoCADCommands().TestRTIBL);

            Assert.Equal(new[] { "Door.dwg", "Krooki_GeneralNote_Arabic.dwg" }, Directory.GetFiles(Path.Combine(folder, "WBlocks_Plan")).Select(Path.GetFileName).OrderBy(f => f));
            foreach (var space in new[] { BlockTableRecord.PaperSpace, "*Paper_Space0" })
                Assert.Equal(new Point3d(13.5, 46, 0), Acad.Entities(db, space).OfType<BlockReference>().Single().Position);
        }

        [Fact]
        public void RTRAL_RenamesMatchingLayersUnlessTheNewNameIsTakenAndRTLCP_CopiesThePickedLayer()
        {
            var db = Acad.NewDrawing("Old ", "New ");
            var walls = Acad.AddLayer(db, "Old Walls", l => l.Color = Color.FromColorIndex(ColorMethod.ByAci, 3));
            var doors = Acad.AddLayer(db, "Old Doors", l => { });
            Acad.AddLayer(db, "New Doors", l => { });

            Acad.Run(new AutoCADCommands().TestRTRAL);
            Assert.Equal("New Walls", walls.Name);
            Assert.Equal("Old Doors", doors.Name);

            var pick = Acad.Add(db, new Line(Point3d.Origin, new Point3d(1, 0, 0)) { Layer = "New Walls" })[0];
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue("  Fire Walls ");
            Autodesk.AutoCAD.EditorInput.Editor.Answers.Enqueue(pick);

            Acad.Run(new AutoCADCommands().TestRTLCP);
            var fire = Acad.Layer(db, "Fire Walls");
            Assert.Equal(3, fire.Color.ColorIndex);
            Assert.Equal(fire.ObjectId, db.Clayer);
        }
    }
}
