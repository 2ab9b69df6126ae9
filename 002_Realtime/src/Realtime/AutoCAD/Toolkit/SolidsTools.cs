/*
 * Builds 3D solids and meshes in the active AutoCAD drawing. It extrudes a circle into a cylinder,
 * revolves a picked profile around a picked axis, and tessellates a picked solid into a polyface
 * mesh through the boundary-representation meshing classes. The cylinder builders share one
 * recipe: append a circle, turn it into a region, extrude that region into a history-recording
 * solid, then append the solid. Each public method gets the active document's database and editor
 * and does its edits inside a transaction. The overload that receives a transaction leaves commit
 * or abort to its caller; each of the others ends its own transaction.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.BoundaryRepresentation;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using System;

namespace Realtime.AutoCAD.Toolkit
{
    internal partial class SolidsTools
    {
        /// <summary>
        /// Runs the full cylinder recipe on a 5-unit-radius circle at the origin with a height of
        /// 5. The finally block aborts the transaction whether the steps succeed, fail or return
        /// early, so the drawing ends up unchanged.
        /// </summary>
        public static void initialise3DModellingDLLs()
        {
            Document curDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = curDoc.Database;
            Editor ed = curDoc.Editor;

            using (Transaction trans = curDoc.TransactionManager.StartTransaction())
            {
                try
                {
                    //Create a circle
                    Circle acCirc = new Circle(new Point3d(0, 0, 0), new Vector3d(0, 0, 1), 5);

                    //Create the region as the basis for the solid
                    double Height = 5.0;

                    // Add the new object to the block table record and the transaction
                    BlockTableRecord btr = trans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;
                    btr.AppendEntity(acCirc);
                    trans.AddNewlyCreatedDBObject(acCirc, true);

                    //Add the circle to an object collection
                    DBObjectCollection acDBObjColl = new DBObjectCollection();
                    acDBObjColl.Add(acCirc);

                    //Create a region from the objects in the collection
                    DBObjectCollection myRegionColl =
                    new DBObjectCollection();

                    // CreateFromCurves returns the regions formed from the closed curves in the
                    // collection; only the first is used, and an empty result means no closed
                    // profile was found.
                    myRegionColl = Region.CreateFromCurves(acDBObjColl);

                    Region acRegion;
                    if (myRegionColl.Count == 0)
                    {
                        ed.WriteMessage("\nFailed to create region\n");
                        return;
                    }
                    else
                    {
                        acRegion = myRegionColl[0] as Autodesk.AutoCAD.DatabaseServices.Region;
                    }

                    //Create a Solid3d object, passing in the region
                    Solid3d acSol3D = new Solid3d();
                    acSol3D.RecordHistory = true;//a historyless solid cannot create an icdarray
                    acSol3D.ShowHistory = true;
                    // A taper angle of 0 keeps the walls parallel, so the 5-unit extrusion along
                    // the region's normal gives a straight cylinder.
                    acSol3D.Extrude(acRegion, Height, 0);

                    //Add the new object to the block table record and the transaction
                    btr.AppendEntity(acSol3D);
                    trans.AddNewlyCreatedDBObject(acSol3D, true);
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    ed.WriteMessage("\n" + ex.Message);
                }
                finally
                {
                    // Abort rolls back both appended entities, even after a successful extrude.
                    trans.Abort();
                }
            }
        }

        /// <summary>
        /// Builds a cylinder whose base circle is centred on the start point and whose axis runs to
        /// the end point, inside the caller's transaction. Nothing is committed here. Errors are
        /// written to the editor and are not rethrown, so the caller sees only a missing solid and,
        /// for an over-long axis, the flag.
        /// </summary>
        public static void createExtrudedCylinder(Autodesk.AutoCAD.DatabaseServices.Database pdb, Autodesk.AutoCAD.EditorInput.Editor ped,
            Transaction ptr, Point3d ppntStartPt, Point3d ppntEndPt, double pdblRadius, ref bool pblnFailHeightLimit)
        {
            // Axis direction and length both come from the two points. For example, start (0,0,0)
            // and end (3,4,0) give the direction (0.6,0.8,0) and a height of 5.
            Vector3d vn = (ppntEndPt - ppntStartPt).GetNormal();
            double ldblHeight = ppntStartPt.DistanceTo(ppntEndPt);
            // Coincident points give a zero height, which cannot be extruded, so the method
            // returns before anything is added to the database.
            if (ldblHeight == 0)
            {
                ped.WriteMessage("\nFailed to create solid as extrusion height = 0\n");
                return;
            }

            // Heights above 100000 are refused. The ref flag is only ever set to true here and
            // never reset, so the caller must initialise it to false. It can then check the flag
            // after one call or after several. For example, start (0,0,0) and end (0,0,150000) set
            // it.
            if (ldblHeight > 100000)
            {
                ped.WriteMessage("\nFailed to create solid as extrusion height > 100000\n");
                pblnFailHeightLimit = true;
                return;
            }
            try
            {
                //Create a circle
                Circle acCirc = new Circle(ppntStartPt, Vector3d.ZAxis, pdblRadius);
                // The circle is built in the XY plane and then re-oriented so its normal is the
                // axis direction. Its plane then passes through the start point perpendicular to
                // the axis, and the extrusion heads toward the end point.
                acCirc.Normal = vn;

                // Add the new object to the block table record and the transaction
                BlockTableRecord btr = ptr.GetObject(pdb.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;
                btr.AppendEntity(acCirc);
                ptr.AddNewlyCreatedDBObject(acCirc, true);

                //Add the circle to an object collection
                DBObjectCollection acDBObjColl = new DBObjectCollection();
                acDBObjColl.Add(acCirc);

                if (acDBObjColl.Count == 0)
                {
                    ped.WriteMessage("\nFailed to create Curve Segments\n");
                    return;
                }

                //Create a region from the objects in the collection
                DBObjectCollection myRegionColl =
                new DBObjectCollection();

                // CreateFromCurves converts the closed circle into a planar region, which is the
                // profile Extrude needs.
                myRegionColl = Region.CreateFromCurves(acDBObjColl);

                Region acRegion;
                if (myRegionColl.Count == 0)
                {
                    ped.WriteMessage("\nFailed to create region\n");
                    return;
                }
                else
                {
                    acRegion = myRegionColl[0] as Autodesk.AutoCAD.DatabaseServices.Region;
                }

                //Create a Solid3d object, passing in the region and the height
                Solid3d acSol3D = new Solid3d();
                acSol3D.RecordHistory = true;//a historyless solid cannot create an idarray
                acSol3D.ShowHistory = true;
                // The region is extruded along its normal by the full point-to-point distance with
                // no taper.
                acSol3D.Extrude(acRegion, ldblHeight, 0);

                //Add the new object to the block table record and the transaction
                btr.AppendEntity(acSol3D);
                ptr.AddNewlyCreatedDBObject(acSol3D, true);

                //erase the circle
                if (acCirc.IsWriteEnabled == false)
                {
                    // Erase needs the object open for write, so it is upgraded first if the
                    // transaction opened it read-only.
                    acCirc.UpgradeOpen();
                }
                // Only the temporary profile circle is erased; the solid stays in current space
                // within the caller's transaction.
                acCirc.Erase();
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                // The height and both points are echoed so a failing input pair can be spotted
                // from the command line.
                ped.WriteMessage("\n" + ex.Message + "\nldblHeight = " + ldblHeight.ToString() + "\nppntStartPt = " +
                    ppntStartPt.ToString() + "\nppntEndPt = " + ppntEndPt.ToString());

            }
    
        }

        /// <summary>
        /// Interactive cylinder command. It prompts in turn for a centre, a direction point, a
        /// radius and a height. Any prompt that does not end with an OK status returns before a
        /// transaction starts, so cancelling leaves the drawing untouched.
        /// </summary>
        public static void createExtrudedCylinder()
        {
            Document curDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = curDoc.Database;
            Editor ed = curDoc.Editor;

            // Request location to create circle.
            Point3d pt;
            PromptPointOptions prPtOpts =
                new PromptPointOptions("\nSelect center point of circle: ");

            PromptPointResult prPtRes = ed.GetPoint(prPtOpts);
            if (prPtRes.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                return;
            pt = prPtRes.Value;

            // Request normal to circle plane.
            Vector3d vn;
            // The same options object is reused with the centre as base point, so the second pick
            // rubber-bands from the centre. The axis direction is the picked point minus the
            // centre, normalised.
            prPtOpts.Message = "\nSpecify direction vector: ";
            prPtOpts.BasePoint = pt;
            prPtOpts.UseBasePoint = true;

            prPtRes = ed.GetPoint(prPtOpts);
            if (prPtRes.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                return;
            vn = (prPtRes.Value - pt).GetNormal();

            // Allow user to set radius, this also allows them to cancel out.
            PromptDistanceOptions prDistOpts =
            new PromptDistanceOptions("\nEnter a radius: ");
            // The radius prompt measures from the centre with a dashed rubber-band line and offers
            // 100 as its default value.
            prDistOpts.AllowNone = true;
            prDistOpts.UseDefaultValue = true;
            prDistOpts.DefaultValue = 100;
            prDistOpts.BasePoint = pt;
            prDistOpts.UseBasePoint = true;
            prDistOpts.UseDashedLine = true;

            PromptDoubleResult prDblRes = ed.GetDistance(prDistOpts);
            if (prDblRes.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                return;
            double rad = prDblRes.Value;

            // Allow user to set cylinder height, this also allows them to cancel out.
            prDistOpts = new PromptDistanceOptions("\nEnter cylinder height: ");
            prDistOpts.AllowNone = true;
            prDistOpts.UseDefaultValue = true;
            // The height prompt uses the same set-up with a default of 1000.
            prDistOpts.DefaultValue = 1000;
            prDistOpts.BasePoint = pt;
            prDistOpts.UseBasePoint = true;
            prDistOpts.UseDashedLine = true;

            prDblRes = ed.GetDistance(prDistOpts);
            if (prDblRes.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                return;
            double ht = prDblRes.Value;

            // This is the same 100000 ceiling as the non-interactive overload. It is reported in a
            // message box, and the method returns before a transaction starts.
            if (ht > 100000)
            {
                System.Windows.Forms.MessageBox.Show("\nHeight [" + ht.ToString() + "] exceeds AutoCAD's internal extrusion limit of 100000");
                return;
            }

            using (Transaction acTrans = curDoc.TransactionManager.StartTransaction())
            {
                try
                {
                    //Create a circle
                    Circle acCirc = new Circle(pt, Vector3d.ZAxis, rad);
                    // Setting the normal after construction re-orients the circle to lie
                    // perpendicular to the picked direction through the centre.
                    acCirc.Normal = vn;

                    // Add the new object to the block table record and the transaction
                    BlockTableRecord btr = acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;
                    btr.AppendEntity(acCirc);
                    acTrans.AddNewlyCreatedDBObject(acCirc, true);

                    //Add the circle to an object collection
                    DBObjectCollection acDBObjColl = new DBObjectCollection();
                    acDBObjColl.Add(acCirc);

                    //Create a region from the objects in the collection
                    DBObjectCollection myRegionColl =
                    new DBObjectCollection();

                    myRegionColl = Region.CreateFromCurves(acDBObjColl);

                    Region acRegion;
                    if (myRegionColl.Count == 0)
                    {
                        ed.WriteMessage("\nFailed to create region\n");
                        return;
                    }
                    else
                    {
                        acRegion = myRegionColl[0] as Autodesk.AutoCAD.DatabaseServices.Region;
                    }

                    //Create a Solid3d object, passing in the region and the height
                    Solid3d acSol3D = new Solid3d();
                    acSol3D.RecordHistory = true;//a historyless solid cannot create an icdarray
                    acSol3D.ShowHistory = true;
                    // The solid is extruded to the entered height along the circle's re-oriented
                    // normal.
                    acSol3D.Extrude(acRegion, ht, 0);

                    //Add the new object to the block table record and the transaction
                    btr.AppendEntity(acSol3D);
                    acTrans.AddNewlyCreatedDBObject(acSol3D, true);

                    //erase the circle
                    if (acCirc.IsWriteEnabled == false)
                    {
                        acCirc.UpgradeOpen();
                    }
                    acCirc.Erase();

                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    ed.WriteMessage("\n" + ex.Message);
                }
                finally
                {
                    // Commit sits in finally, so whatever was appended before an early return or a
                    // caught exception, such as the profile circle, is kept in the drawing.
                    acTrans.Commit();
                }

            }
        }

        /// <summary>
        /// Appends an entity to the model space of the working database in its own short
        /// transaction and commits at once. It returns the new ObjectId. It uses model space, not
        /// the current space used by the cylinder builders.
        /// </summary>
        private static ObjectId AppendEntity(Entity ent)
        {
            ObjectId id;

            Database acCurDb;
            acCurDb = HostApplicationServices.WorkingDatabase;

            //start a transaction
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // open the block table
                BlockTable acBlkTbl;
                acBlkTbl = acTrans.GetObject(acCurDb.BlockTableId,
                                               OpenMode.ForRead) as BlockTable;

                // open the modelspace record for write
                BlockTableRecord acBlkTblRec;
                acBlkTblRec = acTrans.GetObject
                    (acBlkTbl[BlockTableRecord.ModelSpace],
                    OpenMode.ForWrite) as BlockTableRecord;

                // add the new entity to the block table record and the transaction
                id = acBlkTblRec.AppendEntity(ent);
                acTrans.AddNewlyCreatedDBObject(ent, true);


                // close the transaction
                acTrans.Commit();
            }

            return id;
        }
        /// <summary>
        /// Revolves a picked region, curve or planar surface a full turn around an axis given by a
        /// picked curve's start and end points. The resulting solid goes into model space.
        /// </summary>
        public static void RevolveAroundAxis()
        {
            Document curDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;

            Database acCurDb = curDoc.Database;

            Editor ed = curDoc.Editor;

            // Request object to be revolved.

            PromptEntityOptions prEntOpts =
            new PromptEntityOptions(
            "\nSelect profile or curve to revolve: ");
            prEntOpts.SetRejectMessage(
            "\nEntity must be a region, curve or planar surface.");

            // Passing false for exact match also accepts subclasses, so lines, arcs, polylines and
            // other Curve types are selectable as the profile.
            prEntOpts.AddAllowedClass(typeof(Autodesk.AutoCAD.DatabaseServices.Region), false);
            prEntOpts.AddAllowedClass(typeof(Curve), false);
            prEntOpts.AddAllowedClass(typeof(PlaneSurface), false);

            PromptEntityResult prEntRes = ed.GetEntity(prEntOpts);
            if (prEntRes.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                return;

            // Request object defining axis.

            prEntOpts = new PromptEntityOptions(
            "\nSelect axis of revolution: ");
            prEntOpts.SetRejectMessage(
            "\nEntity defining axis must be a curve.");

            // Only curves can define the axis, because the code needs their StartPoint and
            // EndPoint.
            prEntOpts.AddAllowedClass(typeof(Curve), false);

            PromptEntityResult prAxisRes = ed.GetEntity(prEntOpts);
            if (prAxisRes.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                return;

            //start a transaction
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Perform Revolve operation.
                Entity ent =
                acTrans.GetObject(prEntRes.ObjectId, OpenMode.ForRead) as Entity;
                // Both picks are opened read-only; the revolve only reads them and leaves them in
                // the drawing.
                Curve crvAxis =
                acTrans.GetObject(prAxisRes.ObjectId, OpenMode.ForRead) as Curve;

                RevolveOptionsBuilder revOpts = new RevolveOptionsBuilder();

                // Not closing to the axis and using zero draft and twist give a plain surface of
                // revolution of the profile.
                revOpts.CloseToAxis = false;

                revOpts.DraftAngle = 0;

                revOpts.TwistAngle = 0;

                Solid3d sol3d = new Solid3d();

                // History is recorded, as on the extruded cylinders.
                sol3d.RecordHistory = true;

                try
                {
                    // The axis passes through the curve's start point with direction end minus
                    // start. For a line from (0,0,0) to (0,0,10) the axis is the Z axis. An angle
                    // of 2π is a full turn, and the start angle is 0.
                    sol3d.CreateRevolvedSolid(
                    ent,
                    crvAxis.StartPoint,
                    crvAxis.EndPoint.GetAsVector() -
                    crvAxis.StartPoint.GetAsVector(),
                    2 * Math.PI,
                    0.0,
                    revOpts.ToRevolveOptions()
                    );
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    ed.WriteMessage("\n" + ex.Message);
                    // The failed solid was never added to the database, so no transaction owns it
                    // and it must be disposed here. Returning inside the using block disposes the
                    // transaction without a commit, which rolls it back.
                    sol3d.Dispose();
                    return;
                }

                // The block table and model space are opened only after a successful revolve, so a
                // failure never opens model space for write.
                BlockTable bt = acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForRead) as BlockTable;
                BlockTableRecord btr =
                acTrans.GetObject(bt[BlockTableRecord.ModelSpace],
                Autodesk.AutoCAD.DatabaseServices.OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.BlockTableRecord;

                btr.AppendEntity(sol3d);

                acTrans.AddNewlyCreatedDBObject(sol3d, true);

                // close the transaction
                acTrans.Commit();
            }

        }

        /// <summary>
        /// Converts a picked solid to a yellow polyface mesh in model space. The solid's B-rep is
        /// meshed into 2D elements. A first pass over the elements adds one vertex per distinct
        /// node point, and a second pass adds one face per element using those vertex numbers. The
        /// source solid is left in place.
        /// </summary>
        public static void PolyfaceMeshFromSolid()
        {
            Document curDoc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;

            Database acCurDb = curDoc.Database;

            Editor ed = curDoc.Editor;

            // Request solid to convert to polyface mesh.

            PromptEntityOptions prEntOpts = new PromptEntityOptions("Select a 3D solid");
            prEntOpts.SetRejectMessage("\nA 3D solid must be selected.");
            // Exact match is true here, so only Solid3d itself is accepted and derived classes are
            // rejected.
            prEntOpts.AddAllowedClass(typeof(Solid3d), true);

            PromptEntityResult prEntRes = ed.GetEntity(prEntOpts);
            if (prEntRes.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                return;

            //start a transaction
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // open the block table
                BlockTable acBlkTbl;
                acBlkTbl = acTrans.GetObject(acCurDb.BlockTableId,
                                               OpenMode.ForRead, false) as BlockTable;

                // open the modelspace record for write
                BlockTableRecord acBlkTblRec;
                acBlkTblRec =
                acTrans.GetObject (acBlkTbl[BlockTableRecord.ModelSpace],
                                               OpenMode.ForWrite, false) as BlockTableRecord;

                // open the solid for read
                Solid3d sol3D =
                acTrans.GetObject(prEntRes.ObjectId, OpenMode.ForRead) as Solid3d;


                // get the maximum node spacing based on the diagonal length of the BoundingBox of the solid
                Extents3d extents = sol3D.GeometricExtents;
                // The bounding-box diagonal scales the mesh density. For example, a 100-unit cube
                // has a diagonal of about 173.2, which gives a maximum node spacing of about
                // 0.0173.
                double diagonalLength =
                    extents.MinPoint.GetVectorTo(sol3D.GeometricExtents.MaxPoint).Length;
                // convert solid to BREP form
                using (Brep brep = new Brep(sol3D))
                {
                    // create a mesh 2d control
                    using (Mesh2dControl meshControl = new Mesh2dControl())
                    {
                        // setup the max node spacing based on the long diagonal
                        meshControl.MaxNodeSpacing = diagonalLength/10000;

                        // the next values are used for mesh optimization
                        // they can negatively influence algorithm performance
                        meshControl.MaxSubdivisions = 100000000;
                        // create the 2d filter
                        using (Mesh2dFilter mf2d = new Mesh2dFilter())
                        {
                            // insert Brep into the filter using the specific mesh control
                            mf2d.Insert(brep, meshControl);
                            // set up a new PolyFaceMesh
                            PolyFaceMesh pFaceMesh = new PolyFaceMesh();
                            // SetDatabaseDefaults gives the mesh the database's current layer,
                            // linetype and similar properties. Colour index 2 then overrides the
                            // colour.
                            pFaceMesh.SetDatabaseDefaults();
                            pFaceMesh.ColorIndex = 2;

                            // The mesh is appended to model space before any vertices or face
                            // records are attached, so it is already database-resident when they
                            // are added to it.
                            acBlkTblRec.AppendEntity(pFaceMesh);
                            // The short vertex numbers are the ones face records store, so vertex
                            // numbering is bounded by short.MaxValue.
                            short v1 = 0;
                            short v2 = 0;
                            short v3 = 0;
                            short v4 = 0;
                            short vertexCount = 0;
                            // Maps each exact point to its vertex number. Points that differ even
                            // slightly become separate vertices.
                            System.Collections.Generic.Dictionary<Point3d, short> dictPoint3dIndex = new System.Collections.Generic.Dictionary<Point3d, short>();
                            using (Mesh2d m2d = new Mesh2d(mf2d))
                            {
                                // add a vertex for every distinct node
                                foreach (Element2d e2d in m2d.Element2ds)
                                {
                                    foreach (Node n in e2d.Nodes)
                                    {
                                        if (!dictPoint3dIndex.ContainsKey(n.Point))
                                        {
                                            // Once 32767 vertices exist, one more distinct point
                                            // could not be numbered. The whole transaction is
                                            // aborted, so no partial mesh remains.
                                            if (vertexCount == short.MaxValue)
                                            {
                                                ed.WriteMessage("\nToo many vertices for a polyface mesh\n");
                                                acTrans.Abort();
                                                return;
                                            }
                                            //initialse PolyFaceMeshVertex with current Point3d
                                            PolyFaceMeshVertex meshVertex = new PolyFaceMeshVertex(n.Point);
                                            // add vertex to mesh
                                            pFaceMesh.AppendVertex(meshVertex);
                                            // The pre-increment numbers vertices from 1 in append
                                            // order, so the first point gets 1, the second 2, and
                                            // so on.
                                            dictPoint3dIndex.Add(n.Point, ++vertexCount);
                                            acTrans.AddNewlyCreatedDBObject(meshVertex, true);
                                        }
                                        // Each Node wrapper is disposed as soon as its point has
                                        // been read.
                                        n.Dispose();
                                    }
                                }
                                // add a face for every element
                                foreach (Element2d e2d in m2d.Element2ds)
                                {
                                    //for each element turn their nodes into a list of points
                                    Point3dCollection points = new Point3dCollection();
                                    foreach (Node n in e2d.Nodes)
                                    {
                                        points.Add(n.Point);
                                        n.Dispose();
                                    }
                                    // The element is disposed once its points are copied into the
                                    // collection.
                                    e2d.Dispose();
                                    // index to vertex
                                    v1 = 0;
                                    // Every node point was registered in the first pass, so these
                                    // lookups find the vertex number for each corner.
                                    if (dictPoint3dIndex.ContainsKey(points[0]))
                                    {
                                        v1 = dictPoint3dIndex[points[0]];
                                    }
                                    v2 = 0;
                                    if (dictPoint3dIndex.ContainsKey(points[1]))
                                    {
                                        v2 = dictPoint3dIndex[points[1]];
                                    }

                                    v3 = 0;
                                    if (dictPoint3dIndex.ContainsKey(points[2]))
                                    {
                                        v3 = dictPoint3dIndex[points[2]];
                                    }
                                    v4 = 0;
                                    // Triangular elements have three nodes, so v4 stays 0, which
                                    // in a polyface face record marks an unused fourth corner. For
                                    // example, corners numbered 4, 7 and 9 give
                                    // FaceRecord(4,7,9,0).
                                    if (points.Count == 4 && dictPoint3dIndex.ContainsKey(points[3]))
                                    {
                                        v4 = dictPoint3dIndex[points[3]];
                                    }
                                    // initialize FaceRecord with vertex indices
                                    FaceRecord faceRecord = new FaceRecord((short)v1, (short)v2, (short)v3, (short)v4);
                                    // add face to mesh
                                    pFaceMesh.AppendFaceRecord(faceRecord);
                                    acTrans.AddNewlyCreatedDBObject(faceRecord, true);
                                }
                            }

                            // The mesh object itself is handed to the transaction after all its
                            // vertices and faces have been attached.
                            acTrans.AddNewlyCreatedDBObject(pFaceMesh, true);
                            // Clearing frees the point map before the mesh wrappers are disposed
                            // and the transaction commits.
                            dictPoint3dIndex.Clear();
                        }
                    }
                }

                // close the transaction
                acTrans.Commit();
            }
        }
      
    }
}
