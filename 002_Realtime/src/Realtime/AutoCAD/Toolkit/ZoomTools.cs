/*
 * Zooms the active drawing's current view to a set of entities, to the drawing extents or limits,
 * or across layouts, and can highlight entities. ZoomToGroup, ZoomExtents and ZoomLimits pass
 * corner points to the private Zoom. Zoom fills blank corners from the database extents, maps them
 * into display coordinates and sizes the view to the window's width-to-height ratio. ZoomObjects
 * does the same mapping itself, entity by entity, and ZoomHighlightPolygon chains ZoomObjects and
 * HighlightObjects on one id. Every method that opens a transaction on the active document's
 * database also commits it; in ZoomToGroup, ZoomExtentsAll and Zoom the commit sits in a finally
 * block, so it runs after a caught AutoCAD error too.
 */
using System;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using System.Windows.Forms;
using System.Reflection;
using Realtime.Common.Toolkit;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Holds static zoom helpers plus the instance method ZO, which needs an instance of the class
    /// to be called.
    /// </summary>
    class ZoomTools
    {

        /// <summary>
        /// Builds one world-coordinate box around every id and hands its corners to Zoom with
        /// factor 1 and a blank centre. Zoom's own transaction runs nested inside this one.
        /// </summary>
        public static void ZoomToGroup(ObjectIdCollection poidColl, Boolean pblnHighLight)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Only AutoCAD runtime exceptions are caught here; any other exception still
                // passes through the finally commit before leaving the method.
                try
                {
                    // The box is taken from the first object and grown by the rest, so the
                    // zoom area takes in only the objects.
                    Extents3d ext = new Extents3d();
                    bool blnFirst = true;

                    foreach (ObjectId oid in poidColl)
                    {
                        Entity ent = tr.GetObject(oid, OpenMode.ForRead) as Entity;

                        if (blnFirst)
                        {
                            ext = ent.GeometricExtents;
                            blnFirst = false;
                        }
                        else
                        {
                            ext.AddExtents(ent.GeometricExtents);
                        }
                    }

                    // Z is dropped to 0 so both corners lie on the XY plane before Zoom builds a
                    // line between them.
                    double dblXMin = ext.MinPoint.X;
                    double dblXMax = ext.MaxPoint.X;

                    Autodesk.AutoCAD.Geometry.Point3d pntMin = new Point3d(dblXMin, ext.MinPoint.Y, 0.0);
                    Autodesk.AutoCAD.Geometry.Point3d pntMax = new Point3d(dblXMax, ext.MaxPoint.Y, 0.0);
                    // A centre at the origin counts as blank in Zoom, so the view is centred on
                    // the box rather than keeping its current size.
                    Autodesk.AutoCAD.Geometry.Point3d pntCenter = new Point3d();

                    Zoom(pntMin, pntMax, pntCenter, 1.00);

                    if (pblnHighLight == true)
                    {

                        // Each entity is reopened after the zoom; opening for read is enough to
                        // call Highlight.
                        foreach (ObjectId oid in poidColl)
                        {
                            Entity ent = tr.GetObject(oid, OpenMode.ForRead) as Entity;
                            ent.Highlight();
                        }
                    }
                    
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    // The message includes the method name and the drawing's file name.
                    MessageBox.Show(UtilityLibrary.ErrorMessage(ex, MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
                finally
                {
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Wraps the single id in a collection so it goes through ZoomObjects and then
        /// HighlightObjects, each with its own transaction.
        /// </summary>
        public static void ZoomHighlightPolygon(ObjectId pId, Boolean pblnHighLight)
        {
            

            try
            {
                ObjectIdCollection oidCol = new ObjectIdCollection();
                oidCol.Add(pId);

                ZoomObjects(oidCol);
                HighlightObjects(oidCol);
                
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                MessageBox.Show(UtilityLibrary.ErrorMessage(ex, MethodBase.GetCurrentMethod().Name.ToString(), "db.Filename.ToString()"), "Error");
            }
        }
        

        

        /// <summary>
        /// Walks every entry of the layout dictionary, makes each layout current and zooms it to
        /// extents. Model is visited only when the flag is true, so whichever visited layout the
        /// dictionary lists last stays current afterwards.
        /// </summary>
        public static void ZoomExtentsAll(Boolean pblnIncludeModelspace)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                DBDictionary LayoutDictionary = tr.GetObject(db.LayoutDictionaryId, OpenMode.ForRead) as DBDictionary;

                try
                {

                    
                    foreach (DBDictionaryEntry item in LayoutDictionary)
                    {
                        Layout layout = (Layout)tr.GetObject(item.Value, OpenMode.ForRead);

                        String strLayoutName = layout.LayoutName;

                        // Upper-casing makes the Model check match regardless of letter case.
                        if (strLayoutName.ToUpper() != "MODEL")
                        {
                            LayoutManager.Current.CurrentLayout = strLayoutName;
                            // Switching to paper space before zooming makes CVPORT 1, so Zoom
                            // takes the paper-space extents instead of acting inside a floating
                            // viewport.
                            ed.SwitchToPaperSpace();
                            ZoomExtents();
                        }
                        else if (pblnIncludeModelspace == true)
                        {
                            LayoutManager.Current.CurrentLayout = strLayoutName;
                            // On the Model layout TileMode is on, so Zoom uses Extmin and Extmax.
                            ZoomExtents();
                        }

                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    // Errors are logged, not shown. The first error ends the loop over layouts,
                    // and the commit still runs.
                    SimpleLogger.SimpleLog.Log(ex, true, 0);
                }
                finally
                {
                    tr.Commit();
                }


            }

        }




        /// <summary>
        /// Blank corners and centre make Zoom use the current space's extents. The factor scales
        /// both sides: a box 100 units wide gives a view 101.075 units wide.
        /// </summary>
        public static void ZoomExtents()
        {
            Zoom(new Point3d(), new Point3d(), new Point3d(), 1.01075);

            
        }

        /// <summary>
        /// The two-dimensional limits are lifted to Z 0. If both limits sit exactly at the origin,
        /// Zoom treats them as blank and uses the extents instead.
        /// </summary>
        public static void ZoomLimits()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Zoom(new Point3d(db.Limmin.X, db.Limmin.Y, 0.0), new Point3d(db.Limmax.X, db.Limmax.Y, 0.0), new Point3d(), 1.0);
        }

        /// <summary>
        /// The corners are world points, and both at the origin means use extents. A centre off the
        /// origin keeps the current view size and only moves the view. dFactor multiplies height
        /// and width, and 0 leaves the size as computed.
        /// </summary>
        private static void Zoom(Point3d pMin, Point3d pMax, Point3d pCenter, double dFactor)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            

            // Get the extents of the current space when no points 
            // or only a center point is provided
            // Check to see if Model space is current
            int eCVPORT = Convert.ToInt32(Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("CVPORT"));

            // With TileMode off, CVPORT 1 means paper space is active; any other value falls to
            // the last branch and uses the model extents.
            if (db.TileMode)
            {
                // Replacement happens only when both corners are exactly the origin; a single
                // origin corner is kept as given.
                if (pMin.Equals(new Point3d()))
                {
                    if (pMax.Equals(new Point3d()))
                    {
                        pMin = db.Extmin;
                        pMax = db.Extmax;
                    }
                }
            }
            else if (eCVPORT == 1)
            {
                // Check to see if Paper space is current
                if (pMin.Equals(new Point3d()))
                {
                    if (pMax.Equals(new Point3d()))
                    {
                        pMin = db.Pextmin;
                        pMax = db.Pextmax;
                    }
                }
            }
            else
            {
                // Other situations -- use the drawing extents
                if (pMin.Equals(new Point3d()))
                {
                    if (pMax.Equals(new Point3d()))
                    {
                        pMin = db.Extmin;
                        pMax = db.Extmax;
                    }
                }
            } // if pMin-pMax is blank


            // Start a transaction
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    using (ViewTableRecord curView = doc.Editor.GetCurrentView())
                    {
                        Extents3d eExtents;

                        // Translate WCS coordinates to DCS
                        Matrix3d matWCStoDCS = Matrix3d.PlaneToWorld(curView.ViewDirection);
                        // The matrix is built as display-to-world (view plane, moved to the
                        // target, rotated by minus the twist) and is inverted further down before
                        // it is used.
                        matWCStoDCS = Matrix3d.Displacement(curView.Target - Point3d.Origin) * matWCStoDCS;
                        matWCStoDCS = Matrix3d.Rotation(-curView.ViewTwist, curView.ViewDirection, curView.Target) * matWCStoDCS;

                        // With a centre, the corners are rebuilt around it at the current view
                        // size; the size used later then comes from the current view, not from
                        // this box.
                        if (pCenter.DistanceTo(Point3d.Origin) != 0)
                        {
                            pMin = new Point3d(pCenter.X - (curView.Width / 2),
                                                pCenter.Y - (curView.Height / 2), 0);
                            pMax = new Point3d((curView.Width / 2) + pCenter.X,
                                                (curView.Height / 2) + pCenter.Y, 0);
                        }

                        // Create an extents object using a line
                        using (Line acLine = new Line(pMin, pMax))
                        {
                            // A line's bounds give a box with each axis sorted, whichever corner
                            // was passed first.
                            eExtents = new Extents3d(acLine.Bounds.Value.MinPoint, acLine.Bounds.Value.MaxPoint);
                        }

                        // Calculate the ratio between the width and height of the current view
                        double dWinRat = curView.Width / curView.Height;

                        matWCStoDCS = matWCStoDCS.Inverse();

                        // Tranform the extents of the view
                        eExtents.TransformBy(matWCStoDCS);

                        double dViewHgt;
                        double dViewWid = 0;
                        Point2d pNewCentPt;

                        dViewHgt = 0;
                        dViewWid = 0;

                        if (pCenter.DistanceTo(Point3d.Origin) != 0)
                        {
                            dViewWid = curView.Width;
                            dViewHgt = curView.Height;

                            // The centre is converted to display coordinates only when dFactor is
                            // 0; otherwise it is used as passed.
                            if (dFactor == 0) {
                                pCenter = pCenter.TransformBy(matWCStoDCS);
                            }
                            
                            pNewCentPt = new Point2d(pCenter.X, pCenter.Y);
                        }
                        else
                        {// if a center is not specified, you need to determine how to center the data
                            // Without a centre, size and midpoint come from the box in display
                            // coordinates.
                            dViewWid = eExtents.MaxPoint.X - eExtents.MinPoint.X;
                            dViewHgt = eExtents.MaxPoint.Y - eExtents.MinPoint.Y;
                            pNewCentPt = new Point2d(((eExtents.MaxPoint.X + eExtents.MinPoint.X) * 0.5),
                                                        ((eExtents.MaxPoint.Y + eExtents.MinPoint.Y) * 0.5));
                        } // if pCenter Is blank

                        // Check to see if the new width fits in current window
                        if (dViewWid > (dViewHgt * dWinRat))
                        {
                            dViewHgt = dViewWid / dWinRat;
                        }

                        // Resize and position the view
                        if (dFactor != 0)
                        {
                            curView.Height = dViewHgt * dFactor;
                            curView.Width = dViewWid * dFactor;
                        }
                        curView.CenterPoint = pNewCentPt;

                        doc.Editor.SetCurrentView(curView);

                    }//using
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(ex, MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
                finally
                {
                    // The commit and the completion message run after success or after a caught
                    // error; the message names this method.
                    acTrans.Commit();
                    ed.WriteMessage(System.Environment.NewLine + "Function complete: [" + MethodBase.GetCurrentMethod().Name.ToString() + "]");
                }
            }
        }

        

        /// <summary>
        /// Asks the user for a selection; a cancelled or failed prompt returns without zooming.
        /// </summary>
        public void ZO()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            PromptSelectionResult psr = ed.GetSelection();

            if (psr.Status != Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
                return;

            ZoomObjects(new ObjectIdCollection(psr.Value.GetObjectIds()));
        }

        /// <summary>
        /// Each entity's world box is mapped into display coordinates before merging, so the union
        /// is aligned with the screen. The collection must hold at least one id, because the first
        /// one is read by index. No margin factor is applied.
        /// </summary>
        public static void ZoomObjects(ObjectIdCollection idCol)
        {

            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                using (ViewTableRecord view = ed.GetCurrentView())
                {

                    Matrix3d matWCStoDCS = Matrix3d.PlaneToWorld(view.ViewDirection);
                    matWCStoDCS = Matrix3d.Displacement(view.Target - Point3d.Origin) * matWCStoDCS;
                    matWCStoDCS = Matrix3d.Rotation(-view.ViewTwist, view.ViewDirection, view.Target) * matWCStoDCS;
                    matWCStoDCS = matWCStoDCS.Inverse();

                    Entity ent = tr.GetObject(idCol[0], OpenMode.ForRead) as Entity;

                    Extents3d extents = ent.GeometricExtents;
                    extents.TransformBy(matWCStoDCS);

                    for (int i = 1; i < idCol.Count; i++)
                    {
                        Entity ent1 = tr.GetObject(idCol[i], OpenMode.ForRead) as Entity;

                        Extents3d extents1 = ent1.GeometricExtents;
                        extents1.TransformBy(matWCStoDCS);

                        extents.AddExtents(extents1);
                    }

                    // This value is the width-to-height ratio, and the fit below follows the same
                    // rule as in Zoom.
                    double width = view.Width / view.Height;
                    double dblOriginalWidth = extents.MaxPoint.X - extents.MinPoint.X;
                    double dblOriginalHeight = extents.MaxPoint.Y - extents.MinPoint.Y;
                    if(dblOriginalWidth > dblOriginalHeight * width)
                        dblOriginalHeight = dblOriginalWidth / width;
                    // The centre is a display-coordinate point, which is what CenterPoint takes.
                    Point2d center = new Point2d(((extents.MaxPoint.X + extents.MinPoint.X) / 2.0), ((extents.MaxPoint.Y + extents.MinPoint.Y) / 2.0));
                    view.Height = dblOriginalHeight;
                    view.Width = dblOriginalWidth;
                    view.CenterPoint = center;
                    ed.SetCurrentView(view);
                    tr.Commit();
                    
                }
            }
        }

        /// <summary>
        /// Highlights each id inside one read transaction, which is committed once all of them are
        /// done.
        /// </summary>
        public static void HighlightObjects(ObjectIdCollection poidColl)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId oid in poidColl)
                {
                    Entity ent = tr.GetObject(oid, OpenMode.ForRead) as Entity;
                    ent.Highlight();
                }
                tr.Commit();
            }
        }
    }
}
