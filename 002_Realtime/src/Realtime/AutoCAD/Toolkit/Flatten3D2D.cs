/*
 * Flattens lines, circles and arcs in the active drawing by setting their thickness and Z
 * coordinates to zero. set3D2DAll runs process3D2D once per entity kind in a fixed order. Each
 * pass selects every entity of that kind with a DXF type filter, reads each one in a single
 * transaction, and opens for write only those with a nonzero thickness or Z. Each pass then
 * appends a "Checked[n] Found[m]" entry to the shared CleanupOptionsProps.LogData string, so the
 * log gets one entry per call, in call order.
 */
using System;

// Autodesk.AutoCAD libraries
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

using Autodesk.AutoCAD.Colors;

using System.Windows;


using Realtime.AutoCAD.Toolkit;

// Shortened space names
using Art = Autodesk.AutoCAD.ApplicationServices.Application;
using Enums = Realtime.Common.Resources.Enums;
using UtilityLibrary = Realtime.Common.Toolkit.UtilityLibrary;

namespace Realtime.AutoCAD.Toolkit
{
    internal class Flatten3D2D
    {

        #region Public/Protected/Privates Functions

        /// <summary>
        /// This will flatten the lines, circles and arcs found in the drawing
        /// </summary>
        public static void set3D2DAll()
        {
            /// Find Lines
            Flatten3D2D.process3D2D(Enums.ObjectToCheck.Lines);

            /// Find Circles
            Flatten3D2D.process3D2D(Enums.ObjectToCheck.Circles);

            /// Find Arcs
            Flatten3D2D.process3D2D(Enums.ObjectToCheck.Arcs);
            
        } // set3D2DAll()


        /// <summary>
        /// Works on the active document's database, so the caller must have a drawing open.
        /// </summary>
        public static void process3D2D(Enums.ObjectToCheck ObjType)
        {
            var doc = Art.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            // The type name is upper-cased and matched against the DxfCode.Start group, which
            // filters by entity type name.
            String objName = Enums.EnumTools.ObjectTypeToName(ObjType);
            long objCounter = 0, objFound = 0;

            SelectionFilter filterLine =
                new SelectionFilter(
                    new TypedValue[] { new TypedValue((int)DxfCode.Start, objName.ToUpper()) });

            // SelectAll gathers matches from the whole database without prompting the user.
            PromptSelectionResult selRes = ed.SelectAll(filterLine);

            // When nothing matches, no transaction starts and both counters stay 0, so the log
            // entry reads Checked[0] Found[0].
            if (selRes.Status == PromptStatus.OK && selRes.Value.Count > 0)
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        // Select the set
                        SelectionSet ss = selRes.Value;

                        // Get the total objects
                        ObjectId[] idArray = ss.GetObjectIds();
                        // objCounter counts every selected entity, whether or not it gets changed.
                        objCounter = ss.Count;


                        // Loop through list
                        foreach (ObjectId objId in idArray)
                        {
                            // The entity is opened for read first, and each branch reopens the
                            // same id as its typed class; UpgradeOpen on objEnt then makes that
                            // same database object writable.
                            Autodesk.AutoCAD.DatabaseServices.Entity objEnt = tr.GetObject(objId, OpenMode.ForRead) as Entity;
                            bool found = false;


                            if (ObjType == Enums.ObjectToCheck.Lines)
                            {
                                Line objLine = tr.GetObject(objEnt.ObjectId, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Line;

                                double thkns = objLine.Thickness;
                                double strZ = objLine.StartPoint.Z;
                                double endZ = objLine.EndPoint.Z;

                                // The else-if chain works as an OR, so a nonzero value in any of
                                // the three fields marks the line. For example, thickness 0, start
                                // (3,4,5) and end (6,7,-2) gives found = true.
                                if (thkns != 0) { found = true; }
                                else if (strZ != 0) { found = true; }
                                else if (endZ != 0) { found = true; }

                                if (found)
                                {
                                    // The entity must be upgraded to write before any setter runs,
                                    // because it was opened ForRead.
                                    objEnt.UpgradeOpen();
                                    objLine.Thickness = 0;
                                    // X and Y are kept and only Z is dropped, so the example above
                                    // becomes (3,4,0) to (6,7,0).
                                    Point3d startPoint = new Point3d(objLine.StartPoint.X, objLine.StartPoint.Y, 0);
                                    Point3d endPoint = new Point3d(objLine.EndPoint.X, objLine.EndPoint.Y, 0);
                                    objLine.StartPoint = startPoint;
                                    objLine.EndPoint = endPoint;
                                }
                            }

                            else if (ObjType == Enums.ObjectToCheck.Circles)
                            {
                                // Circles and arcs are tested only on thickness and center Z;
                                // radius and other properties are left as they are.
                                Circle objCircle = tr.GetObject(objEnt.ObjectId, OpenMode.ForRead) as Circle;

                                double thkns = objCircle.Thickness;
                                double cenZ = objCircle.Center.Z;

                                if (thkns != 0) { found = true; }
                                else if (cenZ != 0) { found = true; }

                                if (found)
                                {
                                    objEnt.UpgradeOpen();
                                    objCircle.Thickness = 0;
                                    Point3d center = new Point3d(objCircle.Center.X, objCircle.Center.Y, 0);
                                    objCircle.Center = center;
                                }





                            }

                            else if (ObjType == Enums.ObjectToCheck.Arcs)
                            {
                                // Same test and change as for circles, applied to arc thickness
                                // and center.
                                Arc objArc = tr.GetObject(objEnt.ObjectId, OpenMode.ForRead) as Arc;

                                double thkns = objArc.Thickness;
                                double cenZ = objArc.Center.Z;

                                if (thkns != 0) { found = true; }
                                else if (cenZ != 0) { found = true; }

                                if (found)
                                {
                                    objEnt.UpgradeOpen();
                                    objArc.Thickness = 0;
                                    Point3d center = new Point3d(objArc.Center.X, objArc.Center.Y, 0);
                                    objArc.Center = center;
                                }

                            }

                            // objFound counts only the entities that were changed, so it never
                            // exceeds objCounter.
                            if (found)
                                objFound++;

                        } // foreach

                    } catch (Autodesk.AutoCAD.Runtime.Exception ex) {
                        // Only AutoCAD runtime exceptions are caught and shown in a message box
                        // with the method name and drawing file name. Any other exception leaves
                        // the method, but the finally block still runs.
                        System.Windows.Forms.MessageBox.Show(UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), " " + db.Filename.ToString()), "Error"); }


                    finally {
                        // Commit runs in finally, so entities flattened before an exception still
                        // keep their changes.
                        tr.Commit(); }

                } // using

            // Report command output to the user
            PropertySets.CleanupOptionsProps.LogData += "," + objName + ": Checked[" + objCounter.ToString() + "] Found[" + objFound.ToString() + "]";


        } // process3D2D()



        #endregion
    }
}
