using System;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using Conversion = Autodesk.AutoCAD.Runtime.Converter;

namespace PointOnCurveTest
{
    public static class Commands
    {
        [CommandMethod("POINTONCURVETEST")]
        public static void PointOnCurveTest()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            try
            {
                // The lock covers the circles DrawGeometry appends to the current space.
                using (doc.LockDocument())
                {
                    Point3d poc;
                    PromptNestedEntityOptions entOpts =
                        new PromptNestedEntityOptions("\nSelect a curve or nested curve: ");
                    PromptNestedEntityResult entRes =
                        ed.GetNestedCurve(entOpts, out poc);
                    if (entRes.Status != PromptStatus.OK)
                        return;

                    // Only query the user for a pick point if the selected
                    // entity is a curve

                    if (!entRes.IsCurve())
                    {
                        ed.WriteMessage(
                            "Invalid selection ({0}), requires a Curve",
                            entRes.ObjectId.ObjectClass.DxfName
                        );
                        return;
                    }

                    // DrawGeometry uses TopTransaction, so it must run inside this one. Its
                    // circles persist only if this transaction commits.
                    using (Transaction tr = doc.TransactionManager.StartTransaction())
                    {
                        // Mark the original POC with a circle added to the
                        // current space and queue it for a graphics update

                        DrawGeometry(poc, doc);
                        doc.TransactionManager.QueueForGraphicsFlush();

                        PromptPointOptions ptOpts =
                            new PromptPointOptions("\nPick a point near the curve: ");
                        // Enter ends the loop with status None and commits. Any other non-OK
                        // status returns without committing, which discards this run's circles.
                        ptOpts.AllowNone = true;

                        for (; ; )
                        {
                            PromptPointResult res =
                                ed.GetPointOn(entRes, ptOpts, out poc);
                            if (res.Status == PromptStatus.None)
                                break;
                            if (res.Status != PromptStatus.OK)
                                return;

                            // Mark the new POC with a circle as well

                            DrawGeometry(poc, doc);

                            // Get the pick point transformed from UCS to WCS and
                            // build a line along the current view direction

                            Point3d pickPoint = res.Value.TransformBy(ed.CurrentUserCoordinateSystem);
                            // The pick ray along the view direction. A distance of 0 means the
                            // snapped point lies exactly under the cursor.
                            Line3d line = new Line3d(pickPoint, ed.GetCurrentViewDirection());

                            // Get the distance from the pick vector to the 
                            // point on the curve to see how
                            // accurate the curve snap is

                            ed.WriteMessage(
                                "\nDistance from pick point vector: {0}",
                                Conversion.DistanceToString(line.GetDistanceTo(poc))
                            );
                        }

                        // Commit the transaction, which includes any drawing
                        // changes queued during the transaction

                        tr.Commit();

                        // We don't need to manually end the transaction, since
                        // we're using a using
                    }
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                // Only AutoCAD runtime exceptions are reported here; others propagate.
                ed.WriteMessage(ex.ToString());
            }
        }

        /// <summary>
        /// Adds a circle around the given point to the current space, sized
        /// relative to the current view. Previously drawn circles are not removed.
        /// </summary>
        private static void DrawGeometry(Point3d poc, Document doc, short color = 1)
        {
            // Precondition: a transaction must already be open.
            Transaction tr = doc.TransactionManager.TopTransaction;
            // The radius scales with the view height, e.g. VIEWSIZE 100 gives radius 2, so markers
            // look the same size at any zoom.
            double viewsize = (double)Application.GetSystemVariable("VIEWSIZE");
            Circle circle =
                new Circle(
                    poc,
                    doc.Editor.GetCurrentViewDirection(),
                    viewsize / 50.0
                );
            circle.ColorIndex = (int)color;

            BlockTableRecord space =
                (BlockTableRecord)tr.GetObject(
                    doc.Database.CurrentSpaceId,
                    OpenMode.ForWrite
                );
            space.AppendEntity(circle);
            tr.AddNewlyCreatedDBObject(circle, true);
            // Flush and redraw now so the circle is visible while the user is still picking.
            doc.TransactionManager.QueueForGraphicsFlush();
            doc.TransactionManager.FlushGraphics();
            doc.Editor.UpdateScreen();
        }
    }
}
