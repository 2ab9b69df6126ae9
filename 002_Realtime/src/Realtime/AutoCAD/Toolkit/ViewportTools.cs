/*
 * Creates, inspects and converts layout viewports in the active AutoCAD document, and maps points
 * between paper space and model space. Most methods take the active document's database and
 * editor, start a transaction, and switch the editor between paper space and model space. They set
 * CVPORT so that later steps, such as reading VIEWCTR, calling acedTrans or making a crossing
 * selection, act on one chosen viewport. Viewport2ModelspaceAll and VPLockAll walk every non-model
 * layout and pass each viewport to VP2MS or ViewportLock, which start their own transactions
 * inside the caller's one. Points are mapped either through the native acedTrans import or through
 * a viewport's DCS2WCS and PSDCS2DCS matrices.
 */
using System;
using System.Linq;
using System.Text;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using BlockTableRecord = Autodesk.AutoCAD.DatabaseServices.BlockTableRecord;
using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using System.Windows.Forms;
using Layout = Autodesk.AutoCAD.DatabaseServices.Layout;
using DatabaseServices = Autodesk.AutoCAD.DatabaseServices;
using EditorInput = Autodesk.AutoCAD.EditorInput;
using Transaction = Autodesk.AutoCAD.DatabaseServices.Transaction;
using System.Runtime.InteropServices;
using Realtime.Common.Toolkit;
using SimpleLogger;
using Realtime.AutoCAD.GeometryExtensions;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Has no fields, so every call reads the active document, its database and the current system
    /// variables at the moment it runs. The only members it declares besides its methods are two
    /// native imports.
    /// </summary>
    internal class ViewportTools 
    {
        /// <summary>
        /// Native function in acad.exe, bound by its exported symbol and given a viewport's
        /// unmanaged object pointer. Its int status is returned but is not checked where it is
        /// called.
        /// </summary>
        [DllImport("acad.exe", EntryPoint = "?acedSetCurrentVPort@@YA?AW4ErrorStatus@Acad@@PBVAcDbViewport@@@Z", CallingConvention = CallingConvention.Cdecl)]
        private static extern int acedSetCurrentVPort(IntPtr AcDbVport);

        /// <summary>
        /// Native acedTrans from accore.dll. It translates a point from the coordinate system coded
        /// in fromRb to the one coded in toRb and writes x, y and z into result. In the ObjectARX
        /// codes used in this class, 0 is WCS, 2 is the display system of the current viewport and
        /// 3 is paper space display coordinates. That is why callers set CVPORT before they
        /// translate.
        /// </summary>
        [DllImport("accore.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int acedTrans(double[] point, IntPtr fromRb, IntPtr toRb, int disp, double[] result);


        /// <summary>
        /// Adds one 6 by 5 viewport centred at (3.25, 3) to paper space, so it spans x 0.25 to 6.25
        /// and y 0.5 to 5.5. It then makes that viewport current through the native import.
        /// </summary>
        public static void CreateFloatingViewport()
        {
            //Get the current document and database
            Document lDoc =
              Application.DocumentManager.MdiActiveDocument;
            Database lDb = lDoc.Database;
            Editor ed = lDoc.Editor;

            // Every step runs in one transaction. If anything throws before Commit, the using
            // block disposes the transaction and the new viewport is not kept.
            using (DatabaseServices.Transaction tr = lDb.TransactionManager.StartTransaction())
            {
                // Start the transaction
                // Open the Block table record Paper space for write
                BlockTable bt =
                  (BlockTable)tr.GetObject(lDb.BlockTableId,
                  OpenMode.ForRead);
                // Gets the paper space block of the current layout. The block table read just
                // above is not used for this.
                ObjectId psId =
                  SymbolUtilityServices.GetBlockPaperSpaceId(lDb);
                BlockTableRecord psbtr =
                  (BlockTableRecord)tr.GetObject(psId,
                  OpenMode.ForWrite);
                //Set TILEMODE to zero to create viewports in paperspace
                Application.SetSystemVariable("TILEMODE", 0);
                // TILEMODE 0 moves the editor to a layout before the viewport is created there.
                ed.SwitchToPaperSpace();
                //Create a viewport
                Viewport vp = new Viewport();
                // Starts from the database's default layer, color and similar properties, then
                // overrides centre and size.
                vp.SetDatabaseDefaults();
                //Set the center of the viewport
                vp.CenterPoint = new Point3d(3.25, 3, 0);
                //The dimensions of the viewport (or the portion of the
                //drawing the viewport displays)
                vp.Width = 6;
                vp.Height = 5;
                //Append the new object to the database
                psbtr.AppendEntity(vp);
                //Add the second object to the transaction (this also
                //adds it to the database you can also use
                //AddNewlyCreatedDBObject)
                tr.AddNewlyCreatedDBObject(vp, true);
                //Set the view direction and turn the viewport on
                vp.ViewDirection = new Vector3d(1, 1, 1);
                // A view direction of (1, 1, 1) looks down from the +X, +Y, +Z octant. On is set
                // only after the viewport is in the database and the transaction.
                vp.On = true;
                // The editor has to be in model space through a viewport before a specific
                // viewport can be made current.
                lDoc.Editor.SwitchToModelSpace();
                //Set this viewport as the current one
                acedSetCurrentVPort(vp.UnmanagedObject);
                // This commit also keeps the system variable and space changes made above.
                tr.Commit();
            }
        }


        /// <summary>
        /// Draws a closed 190 by 277 rectangle (corners (10,10) and (200,287)) in paper space and
        /// creates a viewport clipped to it. If no layer named pstrVPLayerFrz exists, it adds one
        /// and freezes it in that viewport. A second transaction then prints the frozen layers of
        /// every viewport on every non-model layout. At the end it clears TileMode so that a layout
        /// is shown.
        /// </summary>
        public static void CreateNonRectangularViewports( string pstrVPLayerFrz)
        {
            //Get the current document and database
            Document acadDoc = Application.DocumentManager.MdiActiveDocument;
            Database acadDab = acadDoc.Database;
            Editor acadEd = acadDoc.Editor;

            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = acadDab.TransactionManager.StartTransaction())
            {
                //get the blocktable
                var blockTable = tr.GetObject(acadDab.BlockTableId, OpenMode.ForRead) as BlockTable;
                //get the paper space block
                var btr = (BlockTableRecord)tr.GetObject(blockTable[BlockTableRecord.PaperSpace], OpenMode.ForWrite);

                Polyline pline = new Polyline(4);
                pline.AddVertexAt(0, new Point2d(10, 10), 0, 0, 0);
                pline.AddVertexAt(1, new Point2d(200, 10), 0, 0, 0);
                pline.AddVertexAt(2, new Point2d(200, 287), 0, 0, 0);
                pline.AddVertexAt(3, new Point2d(10, 287), 0, 0, 0);
                pline.Closed = true;

                // The Entity variable holds the same polyline, so the null test below always
                // passes.
                Entity e = pline;
                Viewport vp = null;
                if (e != null)
                {
                    // The id returned here is what links the viewport to its clip boundary further
                    // down.
                    ObjectId id = btr.AppendEntity(e);
                    tr.AddNewlyCreatedDBObject(pline, true);

                    vp = new Viewport();
                    btr.AppendEntity(vp);
                    tr.AddNewlyCreatedDBObject(vp, true);

                    // The clip entity id is set only after both objects are database-resident,
                    // because it refers to the polyline by its ObjectId.
                    vp.NonRectClipEntityId = id;
                    vp.NonRectClipOn = true;
                    vp.On = true;
                    vp.UpdateDisplay();
                }

                LayerTable pLT = tr.GetObject(acadDab.LayerTableId, OpenMode.ForWrite) as LayerTable;

                // A layer that already exists is not changed and is not frozen in the new
                // viewport. Only a newly created layer, with ACI color 30, gets frozen.
                if (!pLT.Has(pstrVPLayerFrz))
                {
                    LayerTableRecord ltrp = new LayerTableRecord();
                    ltrp.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 30);
                    ltrp.Name = pstrVPLayerFrz;

                    ObjectId layer_id = pLT.Add(ltrp);
                    tr.AddNewlyCreatedDBObject(ltrp, true);

                    // FreezeLayersInViewport takes an enumerator, so the single new layer id is
                    // wrapped in a one-element array.
                    vp.FreezeLayersInViewport(new ObjectId[] { layer_id }.GetEnumerator());
                }
                tr.Commit();
            }

            // This read-only report runs in its own transaction, after the first one commits, so
            // it sees the new viewport and layer.
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = acadDab.TransactionManager.StartTransaction())
            {
                var layoutsObjectId = acadDab.LayoutDictionaryId;
                var layoutsDictionary = tr.GetObject(layoutsObjectId, OpenMode.ForRead, false) as DBDictionary;

                LayerTable oLayerTable = (LayerTable)tr.GetObject(acadDab.LayerTableId, OpenMode.ForRead);

                //Go through every Layout
                foreach (DBDictionaryEntry oEntry in layoutsDictionary)
                {
                    Layout oLayout = (Layout)tr.GetObject(oEntry.Value, OpenMode.ForRead, false);

                    // The comparison uses upper case, so any casing of "Model" is skipped.
                    if (oLayout.LayoutName.ToUpper() != "MODEL")
                    {
                        ObjectIdCollection oOBJIdCollection = oLayout.GetViewports();
                        // Starts at index 1 to skip entry 0 of GetViewports, which is the layout's
                        // own paper space viewport. A layout with only that entry prints nothing.
                        for (int i = 1; i < oOBJIdCollection.Count; i++)
                        {
                            Viewport oVP = (Viewport)tr.GetObject(oOBJIdCollection[i], OpenMode.ForRead, false);
                            if (oVP != null)
                            {
                                // For each layer in the table, this reports whether it is frozen
                                // here. Because the GetFrozenLayers listing below sits inside the
                                // same loop, the viewport's full frozen list is printed once per
                                // layer in the table.
                                foreach (ObjectId oLayer in oLayerTable)
                                {
                                    LayerTableRecord oLayerTableRecord = tr.GetObject(oLayer, OpenMode.ForRead) as LayerTableRecord;

                                    if (oVP.IsLayerFrozenInViewport(oLayerTableRecord.ObjectId))
                                    { acadEd.WriteMessage("\n Frozen Layer: " + oLayerTableRecord.Name); }

                                    ObjectIdCollection oOBJIdColLayers = oVP.GetFrozenLayers();
                                    acadEd.WriteMessage("\n Frozen Layers");
                                    foreach (ObjectId v in oOBJIdColLayers)
                                    {
                                        LayerTableRecord oLayerRecord = tr.GetObject(v, OpenMode.ForRead) as LayerTableRecord;
                                        acadEd.WriteMessage("\n   " + oLayerRecord.Name);
                                    }
                                    acadEd.WriteMessage("\n");
                                }
                            }
                        }
                    }
                }
                tr.Commit();
            }
            // Setting TileMode false switches the drawing to a layout once both transactions are
            // done.
            acadDab.TileMode = false;
        }

        /// <summary>
        /// Prompts for a selection and writes one line for each selected object. The line says
        /// whether the object is a viewport and, for a viewport, whether it has a clip entity,
        /// giving that entity's id if so.
        /// </summary>
        public void TestViewport()
        {
            Document dbCurrent = Application.DocumentManager.MdiActiveDocument;
            Editor ed = dbCurrent.Editor;

            PromptSelectionResult resSel = ed.GetSelection();
            // If the selection is cancelled or empty, no transaction is started and nothing is
            // written.
            if (resSel.Status == PromptStatus.OK)
            {
                using (Transaction tr = dbCurrent.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId id in resSel.Value.GetObjectIds())
                    {
                        // The as cast gives null for non-viewports. This lets mixed selections be
                        // reported without throwing.
                        Viewport vp = tr.GetObject(id, OpenMode.ForRead) as Viewport;
                        if (vp != null)
                        {
                            ObjectId nonRectplineId = vp.NonRectClipEntityId;
                            if (!nonRectplineId.IsNull)
                            {
                                ed.WriteMessage("\nid = {0} NonRectClipEntityId = {1}", id, nonRectplineId);
                            }
                            else
                            {
                                ed.WriteMessage("\nid = {0} Viewport is not clipping with polyline", id);
                            }
                        }
                        else
                        {
                            ed.WriteMessage("\nid = {0} is not Viewport", id);
                        }
                    }
                    tr.Commit();
                }
            }
        }


        /// <summary>
        /// Lets the user pick a viewport, or an entity that clips a non-rectangular viewport. It
        /// then draws that boundary into model space at the place and size the viewport shows, and
        /// adds a "1:N" scale label. The transforms are the same as in VP2MS. The difference is
        /// that a picked clip entity is cloned, so its real shape is kept instead of a rectangle.
        /// </summary>
        public static void Viewport2Modelspace()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acDocEd = acDoc.Editor;

            // Selection has to happen in paper space, where viewports and their clip entities
            // live.
            acDocEd.SwitchToPaperSpace();

            //User Select Viewport
            PromptEntityOptions opt = new PromptEntityOptions("\nSelect a viewport: ");

            opt.AllowNone = false;
            opt.SetRejectMessage("\nNeed to select a viewport!");

            //For Viewports
            opt.AddAllowedClass(typeof(Viewport), true);
            // Exact-match entries for the entity types that can act as a non-rectangular clip
            // boundary, so clicking the boundary itself is accepted too.
            opt.AddAllowedClass(typeof(Circle), true);
            opt.AddAllowedClass(typeof(Polyline), true);
            opt.AddAllowedClass(typeof(Polyline2d), true);
            opt.AddAllowedClass(typeof(Polyline3d), true);
            opt.AddAllowedClass(typeof(Ellipse), true);
            opt.AddAllowedClass(typeof(Region), true);
            opt.AddAllowedClass(typeof(Spline), true);
            opt.AddAllowedClass(typeof(Face), true);
            var per = acDocEd.GetEntity(opt);
            // A cancelled or failed pick leaves the method before any transaction starts.
            if (per.Status != PromptStatus.OK) return;

            // Group Commands for UNDO
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                Entity entClip = null;
                Viewport acVPort = null;
                ObjectId acVPId = per.ObjectId;
                // ObjectId.GetObject opens the entity through the transaction started just above.
                Entity acEntity = acVPId.GetObject(OpenMode.ForRead) as Entity;

                // An exact type test, so only a Viewport object takes this branch. Anything else
                // is treated as a possible clip boundary.
                if (acEntity.GetType() == typeof(Viewport))
                {
                    //Get Selected Viewport
                    acVPort = (Viewport)acEntity;
                    //Create boundary for display
                    Extents3d acVPExt = acVPort.GeometricExtents;
                    // The paper size of the viewport. For example, extents from (10,20) to
                    // (210,170) give dX 200 and dY 150.
                    double dX = acVPExt.MaxPoint.X - acVPExt.MinPoint.X;
                    double dY = acVPExt.MaxPoint.Y - acVPExt.MinPoint.Y;

                    // The rectangle is built at the origin rather than at the viewport's position.
                    // Only its size and centre matter, because the alignment below moves that
                    // centre onto the view centre.
                    Polyline acPolyline = new Polyline(4);
                    acPolyline.AddVertexAt(0, new Point2d(0, 0), 0.0, -1, -1);
                    acPolyline.AddVertexAt(1, new Point2d(dX, 0), 0.0, -1, -1);
                    acPolyline.AddVertexAt(2, new Point2d(dX, dY), 0.0, -1, -1);
                    acPolyline.AddVertexAt(3, new Point2d(0, dY), 0.0, -1, -1);
                    acPolyline.Closed = true;
                    entClip = acPolyline;
                }
                else
                {

                    // Looks up which non-rectangular viewport on the current layout uses this
                    // entity as its clip. ObjectId.Null means it clips none.
                    ObjectId nonRectVpId = LayoutManager.Current.GetNonRectangularViewportIdFromClipId(acEntity.Id);

                    if (nonRectVpId == ObjectId.Null)
                        acVPort = null;
                    else
                    {
                        acVPort = (Viewport)nonRectVpId.GetObject(OpenMode.ForRead);
                        // A clone is used so the paper space boundary itself stays where it is.
                        // Only the copy is transformed and added to model space.
                        entClip = (Entity)acEntity.Clone();
                    }
                }
                if (acVPort == null)
                {
                    acDocEd.WriteMessage("\nSelected object is not a viewport!");
                    // Committing here ends the transaction normally even though nothing was
                    // changed.
                    acTrans.Commit();
                    return;
                }


                //If the viewport is off, turn it on
                if (!acVPort.On)
                {
                    // The viewport was opened for read, so it has to be upgraded before On can be
                    // changed.
                    acVPort.UpgradeOpen();
                    acVPort.On = true;
                }

                //Make the selected viewport current
                acDocEd.SwitchToModelSpace();
                // CVPORT takes the viewport's Number. This makes it the active one, so the VIEWCTR
                // read next belongs to this viewport.
                Application.SetSystemVariable("CVPORT", acVPort.Number);

                // Get the current view center
                Point3d acPtWorld = (Point3d)Application.GetSystemVariable("VIEWCTR");

                //Compute the center of the boundary
                Extents3d acClipBnd = entClip.GeometricExtents;
                Point3d acPtMin = acClipBnd.MinPoint;
                Point3d acPtMax = acClipBnd.MaxPoint;

                // The middle of the boundary's bounding box. For the 200 by 150 rectangle at the
                // origin this is (100, 75, 0).
                Point3d acCenPt = new Point3d((acPtMin.X + acPtMax.X) / 2, (acPtMin.Y + acPtMax.Y) / 2, (acPtMin.Z + acPtMax.Z) / 2);

                double dH = acPtMax.Y - acPtMin.Y;
                // CustomScale is model-to-paper. Rounded to 4 places and inverted to 2 places,
                // 0.02 gives 50 and the label "1:50".
                double dScale = System.Math.Round(acVPort.CustomScale, 4);
                double dScaleInverse = Math.Round(1 / dScale, 2);
                string strScale = "1:" + dScaleInverse.ToString();

                ObjectId txtStyleId = TextTools.CreateTextStyle("RTI-VPScale", "ARIALN.TTF", true, 0, true);
                // Label text height is half the boundary height, converted to model units. For
                // example, dH 150 and scale 0.02 give 150 / 2 / 0.02 = 3750. The text goes at the
                // view centre on layer "0".
                ObjectId txtId = TextTools.CreateTextSingle(acPtWorld, AttachmentPoint.MiddleCenter, txtStyleId, dH / 2 / dScale, strScale, "0");

                Entity objTxt = txtId.GetObject(OpenMode.ForRead) as Entity;

                // Align view center with model space hub (view direction)
                Vector3d acVecZ = acVPort.ViewDirection;

                // Builds an orthonormal frame around the view direction. X is some perpendicular
                // vector and Y = Z × X. The boundary's flat world axes are mapped onto that frame.
                Vector3d acArb = acVecZ.GetPerpendicularVector();
                Vector3d acVecX = acArb.GetNormal();
                Vector3d acVecY = acVecZ.CrossProduct(acVecX).GetNormal();
                acVecZ = acVecZ.GetNormal();

                // This moves the boundary centre onto the view centre and turns its plane to face
                // the view direction, without scaling yet.
                Matrix3d matTransl = Matrix3d.AlignCoordinateSystem(acCenPt, Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis, acPtWorld, acVecX, acVecY, acVecZ);

                entClip.TransformBy(matTransl);

                // Scaling
                matTransl = Matrix3d.Scaling((acVPort.ViewHeight / dH), acPtWorld);
                entClip.TransformBy(matTransl);

                // Rotation
                matTransl = Matrix3d.Rotation(-acVPort.TwistAngle, acVecZ, acPtWorld);
                entClip.TransformBy(matTransl);

                entClip.Layer = "0";

                ObjectId btrId = acCurDb.BlockTableId;
                // The model space block is looked up by name in the block table, then opened for
                // write so the outline can be appended.
                btrId = ((BlockTable)btrId.GetObject(OpenMode.ForRead))[BlockTableRecord.ModelSpace];
                BlockTableRecord mspaceRecord = btrId.GetObject(OpenMode.ForWrite) as BlockTableRecord;

                mspaceRecord.AppendEntity(entClip);
                acTrans.AddNewlyCreatedDBObject(entClip, true);

                // Returns the editor to paper space before committing, so the user ends up where
                // the pick was made.
                acDocEd.SwitchToPaperSpace();
                acTrans.Commit();
            }
        }

        /// <summary>
        /// Runs VP2MS for each viewport on each non-model layout, after making that layout current.
        /// The text style is created once up front. VP2MS asks for it again for each viewport.
        /// </summary>
        public static void Viewport2ModelspaceAll()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acDocEd = acDoc.Editor;
            ObjectId tstyid = TextTools.CreateTextStyle("RTI-VPScale", "ARIALN.TTF", true, 0, true);
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = acCurDb.TransactionManager.StartTransaction())
            {
                // The layout dictionary is opened through this outer transaction, which also owns
                // every viewport handed to VP2MS.
                var layoutsDictionary = acCurDb.LayoutDictionaryId.GetObject(OpenMode.ForRead) as DBDictionary;
                try
                {
                    foreach (DBDictionaryEntry item in layoutsDictionary)
                    {
                        var tempLayout = (Layout)item.Value.GetObject(OpenMode.ForRead);
                        string strLayout = tempLayout.LayoutName;
                        if (strLayout.ToUpper() != "MODEL")
                        {
                            // The layout has to be current so that the space switch and CVPORT
                            // inside VP2MS refer to this layout's viewports.
                            LayoutManager.Current.CurrentLayout = strLayout;
                            ObjectIdCollection ids = tempLayout.GetViewports();
                            // Index 0, the layout's paper space viewport, is skipped. This bound
                            // is the same as i < Count.
                            for (int i = 1; i <= ids.Count - 1; i++)
                            {
                                var item1 = ids[i].GetObject(OpenMode.ForRead) as Viewport;
                                VP2MS(item1);
                            }
                        }
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    // Only AutoCAD runtime exceptions are caught. The message shows the method
                    // name and the drawing file name, and the loop stops at the first failure.
                    MessageBox.Show(ex.ErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(),
                        acCurDb.Filename.ToString()), "Error");
                }
                finally
                {
                    // Commit runs in finally, so viewports processed before an exception keep
                    // their model space outlines.
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Locks or unlocks every viewport on every non-model layout, except each layout's own
        /// paper space viewport, by calling ViewportLock. A runtime exception is written to
        /// SimpleLog, stops the walk and still commits what was done.
        /// </summary>
        public static void VPLockAll(bool pblnLock)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acDocEd = acDoc.Editor;
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = acCurDb.TransactionManager.StartTransaction())
            {
                var layoutsDictionary = acCurDb.LayoutDictionaryId.GetObject(OpenMode.ForRead) as DBDictionary;
                try
                {
                    foreach (DBDictionaryEntry item in layoutsDictionary)
                    {
                        var tempLayout = item.Value.GetObject(OpenMode.ForRead) as Layout;
                        string strLayout = tempLayout.LayoutName;
                        if (strLayout.ToUpper() != "MODEL")
                        {
                            // Each layout is made current before its viewports are processed,
                            // because ViewportLock switches the editor to paper space.
                            LayoutManager.Current.CurrentLayout = strLayout;
                            ObjectIdCollection ids = tempLayout.GetViewports();
                            for (int i = 1; i <= ids.Count - 1; i++)
                            {
                                var item1 = ids[i].GetObject(OpenMode.ForRead) as Viewport;
                                ViewportLock(item1, pblnLock);
                            }
                        }
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    SimpleLog.Log(ex);
                }
                finally
                {
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Toggles between spaces based on TILEMODE and CVPORT. On the Model tab it goes to a
        /// layout. Inside a viewport it returns to paper space. In paper space it enters a
        /// viewport.
        /// </summary>
        public static void PSx()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor acDocEd = acDoc.Editor;
            // TILEMODE is read before the document lock is taken. The branch chosen below rests on
            // that value.
            short nTileMode = Convert.ToInt16(Application.GetSystemVariable("TILEMODE"));
            using (DocumentLock acLckDoc = acDoc.LockDocument())
            {
                if (nTileMode == 1)
                {
                    //Currently in Model Space - trigger Paper Space
                    Application.SetSystemVariable("TILEMODE", 0);
                }
                else
                {
                    // CVPORT 1 is the paper space viewport itself. Any other number means a model
                    // space viewport is active.
                    if (Convert.ToInt16(Application.GetSystemVariable("CVPORT")) != 1)
                    {
                        //Currently in a Viewport, return to Paper Space
                        acDocEd.SwitchToPaperSpace();
                    }
                    else
                    {
                        //Currently in Paper Space, enter Model Space via Viewport/MSpace
                        try
                        {
                            acDocEd.SwitchToModelSpace();
                        }
                        catch
                        {
                            // If entering a viewport throws, the method goes to the Model tab
                            // instead. The catch takes every exception type.
                            Application.SetSystemVariable("TILEMODE", 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Instance method. CheckForModel decides the branch, and the target is passed by name to
        /// LayoutTools.SetCurrentLayout. A drawing without a layout named "Layout1" depends on how
        /// that helper handles a missing name.
        /// </summary>
        public void ToogleSpace()
        {
            if (CheckForModel())
            {
                MessageBox.Show("Current Is Model Space");
                // CheckForModel has already shown its own message box by this point, so the user
                // sees two boxes.
                LayoutTools.SetCurrentLayout("Layout1");
            }
            else
            {
                MessageBox.Show("Current Is Paper Space");
                LayoutTools.SetCurrentLayout("Model");

            }

        }


        /// <summary>
        /// Returns true only when the current space block has the model space name, compared in
        /// upper case. Paper space blocks and non-layout blocks give false. As a side effect it
        /// shows a message box with the current layout name when the current space is a layout
        /// block.
        /// </summary>
        public static bool CheckForModel()

        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;

            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
            {
                LayoutManager acLayoutMgr;
                // Get the Current layout name from layout manager
                acLayoutMgr = LayoutManager.Current;
                // Get the block table record for the space associate with the current layputout
                var acBlkTblRec = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead);

                if (acBlkTblRec.IsLayout)
                {
                    //Active layout Space

                    MessageBox.Show("Sheet name is " + acLayoutMgr.CurrentLayout);
                    if (acBlkTblRec.Name.ToUpper() == BlockTableRecord.ModelSpace.ToUpper())
                    {
                        //Active space Model Space
                        return true;
                    }
                    else
                    {
                        //Active space Paper Space
                        return false;
                    }
                }

            }
            // This is reached only when the current space block is not a layout block. The
            // transaction is disposed without a commit, and nothing was changed.
            return false;
        }

        /// <summary>
        /// Draws the outline of vpEnt into model space where that viewport looks, and adds a "1:N"
        /// scale label at its view centre. vpEnt has to be open in a transaction the caller keeps
        /// alive, because it is upgraded and downgraded here. The work is done in its own
        /// transaction, which is committed even after a caught runtime exception.
        /// </summary>
        public static void VP2MS(Viewport vpEnt)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acDocEd = acDoc.Editor;
            //Get the current document and database
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = acCurDb.TransactionManager.StartTransaction())
            {
                try
                {
                    // Switching to paper space first lets the later SwitchToModelSpace plus CVPORT
                    // select this viewport, whatever state the editor was in.
                    acDocEd.SwitchToPaperSpace();
                    Entity entClip = null;

                    Extents3d acClipBnd = vpEnt.GeometricExtents;
                    double dX1 = acClipBnd.MaxPoint.X - acClipBnd.MinPoint.X;
                    double dY1 = acClipBnd.MaxPoint.Y - acClipBnd.MinPoint.Y;

                    //Create boundary for display
                    Polyline acPolyline = new Polyline(4);
                    // A rectangle with the viewport's paper size, anchored at the origin. For a
                    // 200 by 150 viewport its centre is (100, 75) and dH below is 150.
                    acPolyline.AddVertexAt(0, new Point2d(0, 0), 0.0, -1, -1);
                    acPolyline.AddVertexAt(1, new Point2d(dX1, 0), 0.0, -1, -1);
                    acPolyline.AddVertexAt(2, new Point2d(dX1, dY1), 0.0, -1, -1);
                    acPolyline.AddVertexAt(3, new Point2d(0, dY1), 0.0, -1, -1);
                    acPolyline.Closed = true;

                    entClip = acPolyline;

                    //If the viewport is off, turn it on
                    if (!vpEnt.On)
                    {
                        // The viewport is downgraded again right away, so the caller gets it back
                        // open for read.
                        vpEnt.UpgradeOpen();
                        vpEnt.On = true;
                        vpEnt.DowngradeOpen();
                    }

                    //Make the viewport current
                    acDocEd.SwitchToModelSpace();
                    // Makes this viewport current, so VIEWCTR below returns its view centre.
                    Application.SetSystemVariable("CVPORT", vpEnt.Number);

                    // Get the current view center
                    Point3d acPtWorld = (Point3d)Application.GetSystemVariable("VIEWCTR");
                    SimpleLogger.SimpleLog.Log("ptr: " + acPtWorld.ToString(), MessageType.Debug);


                    //Compute the center of the boundary
                    Extents3d acExtEntity = entClip.GeometricExtents;
                    Point3d acPtMin = acExtEntity.MinPoint;
                    Point3d acPtMax = acExtEntity.MaxPoint;

                    Point3d acCenPt = new Point3d((acPtMin.X + acPtMax.X) / 2, (acPtMin.Y + acPtMax.Y) / 2, (acPtMin.Z + acPtMax.Z) / 2);

                    SimpleLogger.SimpleLog.Log("ptr: " + acCenPt.ToString(), MessageType.Debug);
                    double dH = acPtMax.Y - acPtMin.Y;
                    double dScale = System.Math.Round(vpEnt.CustomScale, 4);
                    // For example, a CustomScale of 0.025 gives 40 and "1:40". The text height is
                    // dH / 2 / 0.025.
                    double dScaleInverse = Math.Round(1 / dScale, 2);
                    string strScale = "1:" + dScaleInverse.ToString();


                    var txtStyleId = TextTools.CreateTextStyle("RTI-VPScale", "ARIALN.TTF", true, 0, true);
                    var txtId = TextTools.CreateTextSingle(acPtWorld, AttachmentPoint.MiddleCenter, txtStyleId, dH / 2 / dScale, strScale, "0");

                    // Align view center with model space hub (view direction)
                    Vector3d vecZ = vpEnt.ViewDirection;

                    // Any vector perpendicular to the view direction is used as the frame's X. Y
                    // completes a right-handed frame with Z.
                    Vector3d arb = vecZ.GetPerpendicularVector();

                    Vector3d vecX = arb.GetNormal();

                    Vector3d vecY = vecZ.CrossProduct(vecX).GetNormal();

                    vecZ = vecZ.GetNormal();


                    // Maps the rectangle's centre and world axes onto the view centre and the
                    // viewing frame.
                    Matrix3d mat = Matrix3d.AlignCoordinateSystem(acCenPt, Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis, acPtWorld, vecX, vecY, vecZ);

                    entClip.TransformBy(mat);

                    // Scaling
                    mat = Matrix3d.Scaling((vpEnt.ViewHeight / dH), acPtWorld);
                    entClip.TransformBy(mat);

                    // Rotation
                    mat = Matrix3d.Rotation(-vpEnt.TwistAngle, vecZ, acPtWorld);
                    entClip.TransformBy(mat);

                    entClip.Layer = "0";

                    ObjectId btrId = acCurDb.BlockTableId;
                    // The model space block is looked up by name in the block table, then opened
                    // for write so the outline can be appended.
                    btrId = ((BlockTable)btrId.GetObject(OpenMode.ForRead))[BlockTableRecord.ModelSpace];
                    BlockTableRecord mspaceRecord = btrId.GetObject(OpenMode.ForWrite) as BlockTableRecord;

                    mspaceRecord.AppendEntity(entClip);
                    tr.AddNewlyCreatedDBObject(entClip, true);
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    MessageBox.Show(ex.ErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(),
                        acCurDb.Filename.ToString()), "Error");
                }
                finally
                {
                    // Committing in finally keeps the text and outline even when a later step has
                    // thrown and been reported.
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Turns pvp on and sets its Locked flag. Locked viewports and their clip entities get ACI
        /// color 4. Unlocked ones get ACI 256, which is ByLayer. pvp must be open in the caller's
        /// transaction, and it is downgraded to read again at the end.
        /// </summary>
        public static void ViewportLock(Viewport pvp, bool pblnLock)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acDocEd = acDoc.Editor;
            //Get the current document and database
            using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = acCurDb.TransactionManager.StartTransaction())
            {
                try
                {
                    acDocEd.SwitchToPaperSpace();

                    pvp.UpgradeOpen();
                    // The viewport is turned on for both lock and unlock.
                    pvp.On = true;

                    if (pblnLock)
                    {
                        pvp.Locked = true;
                        //Lock color
                        pvp.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 4);

                        // A null clip id means a rectangular viewport, and only the viewport
                        // itself gets the color.
                        ObjectId nonRectplineId = pvp.NonRectClipEntityId;
                        if (!nonRectplineId.IsNull)
                        {
                            Entity acPolyline = nonRectplineId.GetObject(OpenMode.ForWrite) as Entity;
                            acPolyline.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 4);
                        }
                    }
                    else
                    {
                        pvp.Locked = false;

                        pvp.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 256);

                        ObjectId nonRectplineId = pvp.NonRectClipEntityId;
                        if (!nonRectplineId.IsNull)
                        {
                            Entity acPolyline = nonRectplineId.GetObject(OpenMode.ForWrite) as Entity;
                            acPolyline.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, 256);
                        }
                    }
                    // A runtime exception thrown before this line skips the downgrade. The
                    // viewport then stays open for write in the caller's transaction.
                    pvp.DowngradeOpen();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    MessageBox.Show(ex.ErrorMessage(System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(),
                        acCurDb.Filename.ToString()), "Error");
                }
                finally
                {
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Prompts for a view name. It can create that view from the current drawing extents, then
        /// makes it current. If the view has an associated UCS that is present in the UCS table, it
        /// restores that UCS on the active viewport.
        /// </summary>
        public static void SetNamedView()
        {
            // Get the current document and database
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // Get the view name
            PromptStringOptions pso = new PromptStringOptions("\nEnter view name: ");
            pso.AllowSpaces = true;
            PromptResult pr = ed.GetString(pso);

            // Return if the name entry wasn't OK
            if (pr.Status != PromptStatus.OK)
                return;

            using (Autodesk.AutoCAD.DatabaseServices.Transaction transaction = db.TransactionManager.StartTransaction())
            {
                // Open the ViewTable
                var viewTable = transaction.GetObject(db.ViewTableId, OpenMode.ForRead) as ViewTable;

                // If no view exists by this name... prompt the user:
                // If yes, create it with the current extents
                // Otherwise, return
                if (!viewTable.Has(pr.StringResult))
                {
                    PromptKeywordOptions pko = new PromptKeywordOptions("\nView does not exist, do you want to create it?");
                    pko.AllowNone = false;
                    pko.Keywords.Add("Yes");
                    pko.Keywords.Add("No");
                    //Default to Yes
                    pko.Keywords.Default = "Yes";
                    PromptResult prKey = ed.GetKeywords(pko);

                    // Cancel or "No" returns inside the using block. The transaction is disposed
                    // without a commit, and no view is added.
                    if (prKey.Status != PromptStatus.OK || prKey.StringResult == "No")
                        return;

                    // Recomputes Extmin and Extmax before they are used, so the new view frames
                    // the drawing as it is now.
                    db.UpdateExt(true);
                    ViewTableRecord w = CreateViewWithExtents(db.Extmin, db.Extmax);
                    // The new view looks straight down the Z axis. Only its centre, height and
                    // width come from the extents.
                    w.ViewDirection = new Vector3d(0, 0, 1);
                    w.Name = pr.StringResult;
                    // The view table was opened for read, so it has to be upgraded before Add.
                    viewTable.UpgradeOpen();
                    viewTable.Add(w);
                    transaction.AddNewlyCreatedDBObject(w, true);
                }

                // This line is reached for an existing view or a just-created one, so the indexer
                // finds the name either way.
                var vtr = transaction.GetObject(viewTable[pr.StringResult], OpenMode.ForRead) as ViewTableRecord;

                // Copy the view record into a clone and make the clone the current view
                using (ViewTableRecord clone = new ViewTableRecord())
                {
                    // SetCurrentView is given a disposable, non-database copy of the record. The
                    // stored record is left as it is, and the copy is disposed at the end of the
                    // using block.
                    clone.CopyFrom(vtr);
                    ed.SetCurrentView(clone);
                }

                // Check if the saved view was associated with an UCS
                // If it was, restore the saved UCS as the current UCS and update the viewports
                if (vtr.IsUcsAssociatedToView)
                {
                    // Get the UCS table
                    var ut = transaction.GetObject(db.UcsTableId, OpenMode.ForRead) as UcsTable;
                    // If the associated UCS name is not in the UCS table, the view still becomes
                    // current and the UCS stays as it was.
                    if (ut.Has(vtr.UcsName))
                    {
                        // Get the UCS and the viewport record
                        var ucs = transaction.GetObject(vtr.UcsName, OpenMode.ForRead) as UcsTableRecord;
                        var vptr = transaction.GetObject(ed.ActiveViewportId, OpenMode.ForWrite) as ViewportTableRecord;

                        // Set the new UCS and make sure the icon is turned on
                        vptr.IconAtOrigin = true;
                        vptr.IconEnabled = true;
                        // Sets the UCS on the active viewport record.
                        // UpdateTiledViewportsFromDatabase then pushes that record change to the
                        // screen.
                        vptr.SetUcs(ucs.ObjectId);

                        // Update the tiled viewports from the database
                        doc.Editor.UpdateTiledViewportsFromDatabase();
                    }
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Builds an unsaved view record from two corner points, using the X and Y values only.
        /// MathTools.getMin and getMax pick each axis's bounds. For corners (0,0) and (100,50)
        /// taken as Min and Max, the centre is (50,25), the height 50 and the width 100.
        /// </summary>
        private static ViewTableRecord CreateViewWithExtents(Point3d p1, Point3d p2)
        {
            MathTools math = new MathTools();
            // Get world extents
            Point2d Min = new Point2d(math.getMin(p1.X, p2.X), math.getMin(p1.Y, p2.Y));
            Point2d Max = new Point2d(math.getMax(p1.X, p2.X), math.getMax(p1.Y, p2.Y));

            // Centre, Height and width

            ViewTableRecord view = new ViewTableRecord();
            view.CenterPoint = Min + ((Max - Min) * 0.5);
            view.Height = Max.Y - Min.Y;
            view.Width = Max.X - Min.X;
            return view;
        }


        /// <summary>
        /// Test command. It finds model space objects inside a picked viewport by a crossing
        /// polygon. Each selected object's grip points are then drawn as DBPoints in the current
        /// space, which is paper space by that time. The points are scaled and shifted by a factor
        /// measured from the viewport's corners.
        /// </summary>
        [CommandMethod("testAcadMS2PS")]
        public void CmdTestAcadMS2PS()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            PromptEntityOptions opt = new PromptEntityOptions("Pick PS Viewport");
            opt.SetRejectMessage("Must select PS Viewport objects only");
            opt.AddAllowedClass(typeof(Viewport), false);

            PromptEntityResult per = ed.GetEntity(opt);

            if (per.Status == PromptStatus.OK)
            {
                int nVPNum = 0;
                Point3dCollection pColWCSPnts = new Point3dCollection();



                ObjectId idVP = per.ObjectId;
                using (Viewport vp = idVP.GetObject(OpenMode.ForRead) as Viewport)
                {
                    nVPNum = vp.Number;
                    // Fills the collection with the viewport's grip points. The indexing below
                    // expects at least three of them.
                    vp.GetGripPoints(pColWCSPnts, new IntegerCollection(), new IntegerCollection());
                }

                // Wrong order? Assume extents points when there is a rotation
                var tmp = pColWCSPnts[2];
                pColWCSPnts[2] = pColWCSPnts[1];
                pColWCSPnts[1] = tmp;

                ed.SwitchToModelSpace();

                // Set it to working active viewport, the one acedTrans translates to
                Application.SetSystemVariable("CVPORT", nVPNum);

                // Translation goes from code 3, paper space display, to code 2, display of the
                // viewport made current just above.
                using (ResultBuffer rbFrom = new ResultBuffer(new TypedValue((int)LispDataType.Int16, 3)),
                  rbTo = new ResultBuffer(new TypedValue((int)LispDataType.Int16, 2)))
                {
                    double[] result = new double[] { 0, 0, 0 };
                    Point3dCollection pColVPPnts = new Point3dCollection();

                    foreach (Point3d ptWCS in pColWCSPnts)
                    {
                        // Convert from world to viewport coordinates system
                        acedTrans(ptWCS.ToArray(), rbFrom.UnmanagedObject, rbTo.UnmanagedObject, 0, result);
                        Point3d pntVP = new Point3d(result);
                        pColVPPnts.Add(pntVP);
                    }

                    double dViewPtLen = pColWCSPnts[1].DistanceTo(pColWCSPnts[0]);
                    double dVportPtLen = pColVPPnts[1].DistanceTo(pColVPPnts[0]);
                    // The ratio of the distance between the first two original points to the
                    // distance between their translated versions. For example, 100 over 5000 gives
                    // 0.02.
                    double dScale = dViewPtLen / dVportPtLen;

                    // Adjust scale
                    Point3d pntScaled = pColVPPnts[0].TransformBy(Matrix3d.Scaling(dScale, Point3d.Origin));
                    // The offset that moves the scaled first translated corner onto the original
                    // first corner. The same offset is applied to every marker below.
                    Vector3d disp = pntScaled.GetVectorTo(pColWCSPnts[0]);

                    PromptSelectionResult ss = ed.SelectCrossingPolygon(pColVPPnts);

                    ed.SwitchToPaperSpace();
                    // The editor is already back in paper space when an empty or cancelled
                    // selection makes the method return.
                    if (ss.Status != PromptStatus.OK) return;

                    var db = Application.DocumentManager.MdiActiveDocument.Database;
                    using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        BlockTableRecord cs = tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;
                        foreach (SelectedObject sObj in ss.Value)
                        {
                            Entity e = tr.GetObject(sObj.ObjectId, OpenMode.ForRead) as Entity;

                            Point3dCollection pnts = new Point3dCollection();
                            e.GetGripPoints(pnts, new IntegerCollection(), new IntegerCollection());
                            foreach (Point3d pnt in pnts)
                            {
                                // Each grip point is scaled about the origin by dScale and then
                                // moved by disp. This is the same mapping that takes the
                                // translated first corner onto the original first corner.
                                Point3d pntPS = pnt.TransformBy(Matrix3d.Scaling(dScale, Point3d.Origin));
                                DBPoint p = new DBPoint(pntPS.TransformBy(Matrix3d.Displacement(disp)));
                                cs.AppendEntity(p);
                                tr.AddNewlyCreatedDBObject(p, true);
                            }

                        }
                        tr.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Same corner handling, CVPORT setup and translation as CmdTestAcadMS2PS. Here each
        /// translated point is written to the command line, and a crossing polygon selection is run
        /// in the viewport. The selection result is not used, and the editor returns to paper space
        /// at the end.
        /// </summary>
        public static void selectMsFromPs()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            // PickPoint on PS that's within viwport
            PromptEntityOptions opt = new PromptEntityOptions("Pick PS Viewport");
            opt.SetRejectMessage("Must select PS Viewport objects only");
            opt.AddAllowedClass(typeof(Viewport), false);

            PromptEntityResult per = ed.GetEntity(opt);

            if (per.Status == PromptStatus.OK)
            {
                int nVPNum = 0;
                Point3dCollection pColWCSPnts = new Point3dCollection();
                using (Viewport vp = per.ObjectId.GetObject(OpenMode.ForRead) as Viewport)
                {
                    nVPNum = vp.Number;
                    vp.GetGripPoints(pColWCSPnts, new IntegerCollection(), new IntegerCollection());
                }

                // Wrong order? Assume extents points when there is a rotation
                var tmp = pColWCSPnts[2];
                pColWCSPnts[2] = pColWCSPnts[1];
                pColWCSPnts[1] = tmp;

                // Set it to working active viewport
                ed.SwitchToModelSpace();
                // The polygon is translated to and selected in this viewport's coordinates, so
                // the viewport must be active first.
                Application.SetSystemVariable("CVPORT", nVPNum);

                using (ResultBuffer rbFrom = new ResultBuffer(new TypedValue((int)LispDataType.Int16, 3)),
                  rbTo = new ResultBuffer(new TypedValue((int)LispDataType.Int16, 2)))
                {
                    double[] result = new double[] { 0, 0, 0 };
                    Point3dCollection pColVPPnts = new Point3dCollection();

                    foreach (Point3d ptWCS in pColWCSPnts)
                    {
                        // Convert from world to viewport coordinates system
                        acedTrans(ptWCS.ToArray(), rbFrom.UnmanagedObject, rbTo.UnmanagedObject, 0, result);
                        pColVPPnts.Add(new Point3d(result));
                        //lets check on points

                        ed.WriteMessage("\n" + new Point3d(result).ToString());

                    }

                    ed.SelectCrossingPolygon(pColVPPnts);

                    // Restore back to PS
                    ed.SwitchToPaperSpace();
                }
            }
        }

        /// <summary>
        /// Asks for a point, translates it from code 3 to code 2 and then from code 2 to code 0,
        /// which is WCS. It puts a DBPoint at the result in model space. Each acedTrans call reads
        /// and writes the same array.
        /// </summary>
        public static void ps2msX()
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            var res = doc.Editor.GetPoint("Pick Model Space Point");
            if (res.Status == PromptStatus.OK)
            {
                ResultBuffer rbFromWcs = new ResultBuffer(new TypedValue((int)LispDataType.Int16, 3));
                ResultBuffer rbFromUcs = new ResultBuffer(new TypedValue((int)LispDataType.Int16, 2));
                ResultBuffer rbTouset = new ResultBuffer(new TypedValue((int)LispDataType.Int16, 0));

                double[] result = new double[] { res.Value.X, res.Value.Y, res.Value.Z };
                // Works on the current CVPORT, which this method does not set. The result depends
                // on which viewport was active when it is called.
                acedTrans(result, rbFromWcs.UnmanagedObject, rbFromUcs.UnmanagedObject, 0, result);
                acedTrans(result, rbFromUcs.UnmanagedObject, rbTouset.UnmanagedObject, 0, result);

                using (var dpt = new DBPoint(new Point3d(result[0], result[1], result[2])))
                {
                    // The using blocks dispose the point, block table and model space record after
                    // the append. No transaction is started here.
                    using (var btr = db.BlockTableId.GetObject(OpenMode.ForRead) as BlockTable)
                    {
                        using (var btr2 = btr[BlockTableRecord.ModelSpace].GetObject(OpenMode.ForWrite) as BlockTableRecord)
                        {
                            btr2.AppendEntity(dpt);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same two-step acedTrans chain as ps2msX, from code 3 to 2 and then to 0. It
        /// shows the resulting X, Y and Z in a message box instead of adding a point.
        /// </summary>
        public static void ps2msLANVIDOR()
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            PromptPointResult ppr = doc.Editor.GetPoint("Pick Model Space Point");

            if (ppr.Status == PromptStatus.OK)
            {
                ResultBuffer rbFromWcs = new ResultBuffer(new TypedValue((int)LispDataType.Int16, 3));
                ResultBuffer rbFromUcs = new ResultBuffer(new TypedValue((int)LispDataType.Int16, 2));
                ResultBuffer rbTouset = new ResultBuffer(new TypedValue((int)LispDataType.Int16, 0));

                double[] result = new double[] { ppr.Value.X, ppr.Value.Y, ppr.Value.Z };
                acedTrans(result, rbFromWcs.UnmanagedObject, rbFromUcs.UnmanagedObject, 0, result);
                acedTrans(result, rbFromUcs.UnmanagedObject, rbTouset.UnmanagedObject, 0, result);
                var blockTableId = db.BlockTableId;
                Point3d p3d = new Point3d(result[0], result[1], result[2]);

                System.Windows.Forms.MessageBox.Show("X:" + p3d.X.ToString() + " Y:" + p3d.Y.ToString() + " Z:" + p3d.Z.ToString());
            }
        }

        /// <summary>
        /// Asks for a point and a viewport, and shows the point before and after mapping. It then
        /// adds a marker DBPoint at each position, one in model space and one in paper space.
        /// Unlike the acedTrans versions, the mapping comes from the picked viewport's own
        /// matrices, so CVPORT does not matter.
        /// </summary>
        public static void ps2ms()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            // Uses the working database. The editor is taken from the active document.
            Database db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;

            PromptPointResult ppr = ed.GetPoint("Pick Model Space Point");
            if (ppr.Status != PromptStatus.OK) return;
            Point3d psp = ppr.Value;
            System.Windows.Forms.MessageBox.Show("X:" + psp.X.ToString() + " Y:" + psp.Y.ToString() + " Z:" + psp.Z.ToString());

            PromptEntityOptions opt = new PromptEntityOptions("\nSelect a viewport: ");
            opt.SetRejectMessage("Object non valide.");
            opt.AddAllowedClass(typeof(Viewport), true);
            PromptEntityResult res = ed.GetEntity(opt);
            // If the viewport pick is cancelled, the method returns after the point message box
            // and adds no markers.
            if (res.Status != PromptStatus.OK) return;


            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var vp = tr.GetObject(res.ObjectId, OpenMode.ForRead) as Viewport;
                // The product is applied right to left: PSDCS2DCS first takes the paper point into
                // the viewport's display system, then DCS2WCS takes it into world coordinates.
                Point3d msp = ppr.Value.TransformBy(vp.DCS2WCS() * vp.PSDCS2DCS());
                System.Windows.Forms.MessageBox.Show("X:" + msp.X.ToString() + " Y:" + msp.Y.ToString() + " Z:" + msp.Z.ToString());
                //Debug point 1 at modelspace
                var dpt1 = new DBPoint(msp);
                ((BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite))
                    .AppendEntity(dpt1);
                tr.AddNewlyCreatedDBObject(dpt1, true);
                //Debug point 2 at paperspace
                var dpt2 = new DBPoint(psp);
                ((BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockPaperSpaceId(db), OpenMode.ForWrite))
                    .AppendEntity(dpt2);

                tr.AddNewlyCreatedDBObject(dpt2, true);
                tr.Commit();
            }//end using tr
        }

        /// <summary>
        /// Same prompts and mapping as ps2ms, but the results go back through the ref parameters
        /// and the markers are optional. If the point prompt is cancelled, both refs are left
        /// unchanged. If only the viewport prompt is cancelled, ppntPS is already set but ppntMS is
        /// not.
        /// </summary>
        public static void GetPointPS2MS(ref Point3d ppntMS, ref Point3d ppntPS, bool pblnAddPointMarker)
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            Database db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;

            PromptPointResult ppr = ed.GetPoint("Pick Model Space Point");
            if (ppr.Status != PromptStatus.OK) return;
            // ppntPS is written before the viewport prompt, so a later cancel still leaves it
            // updated.
            ppntPS = ppr.Value;
            Point3d psp = ppr.Value;

            PromptEntityOptions opt = new PromptEntityOptions("\nSelect a viewport: ");
            opt.SetRejectMessage("Object non valide.");
            opt.AddAllowedClass(typeof(Viewport), true);
            PromptEntityResult res = ed.GetEntity(opt);
            if (res.Status != PromptStatus.OK) return;


            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                var vp = tr.GetObject(res.ObjectId, OpenMode.ForRead) as Viewport;
                ppntMS = ppr.Value.TransformBy(vp.DCS2WCS() * vp.PSDCS2DCS());
                Point3d msp = ppr.Value.TransformBy(vp.DCS2WCS() * vp.PSDCS2DCS());

                // When pblnAddPointMarker is false, no entities are added and the transaction only
                // reads the viewport.
                if (pblnAddPointMarker)
                {
                    var dpt1 = new DBPoint(msp);
                    ((BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite))
                        .AppendEntity(dpt1);
                    tr.AddNewlyCreatedDBObject(dpt1, true);
                    //Debug point 2 at paperspace
                    var dpt2 = new DBPoint(psp);
                    ((BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockPaperSpaceId(db), OpenMode.ForWrite))
                        .AppendEntity(dpt2);
                    tr.AddNewlyCreatedDBObject(dpt2, true);
                }
                tr.Commit();
            }//end using tr
        }

        /// <summary>
        /// Maps a paper space point into model space through pVp's own matrices. It has no prompts
        /// and no transaction, and pVp is used as given, so it must be an open, non-null viewport.
        /// </summary>
        public static Point3d GetPointMSFromPS(Viewport pVp, Point3d ppntPS)
        {
            return ppntPS.TransformBy(pVp.DCS2WCS() * pVp.PSDCS2DCS());
        }
    }
}
