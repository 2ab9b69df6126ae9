/*
 * Scans the active drawing for entities that are too small or nearly orthogonal, and reports how
 * many it checked and found. Depending on the options, it marks them with circles, erases them or
 * straightens them. getSmallStuffAll runs processSmallStuff once per entity kind in a fixed order:
 * lines, circles, arcs, line angles, MText, then text. Each pass selects every entity of its kind
 * and tests a size through SmallDimFound or an angle through SmallAngleFound, all inside one
 * transaction that is committed even after an error. Each pass then writes its totals to the
 * editor and appends them to CleanupOptionsProps.LogData. ZeroLengthCurves separately counts what
 * EraseEmptyObjects would remove, by collecting ObjectErased events into the static erasedIds and
 * then aborting.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using static Realtime.AutoCAD.Toolkit.PropertySets;
using Enums = Realtime.Common.Resources.Enums;
using Realtime.Common.Toolkit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Holds only static helpers; the one piece of shared state is erasedIds, which
    /// ZeroLengthCurves and its event handler use together.
    /// </summary>
    public class SmallStuffTools
    {
        /// <summary>
        /// Returns the midpoint by averaging the two points' coordinates on each axis; for example
        /// (0,0,0) and (2,4,6) give (1,2,3). It is used to place markers at the centre of a text
        /// entity's extents box.
        /// </summary>
        public static Point3d getMidPoint3D(Point3d ppntPoint1, Point3d ppntPoint2)
        {
            List<Point3d> points = new List<Point3d>();

            points.Add(ppntPoint1);
            points.Add(ppntPoint2);
            return new Point3d(points.Average(a => a.X), points.Average(a => a.Y), points.Average(a => a.Z));
        }

        /// <summary>
        /// Runs the six checks one after another; the Angle pass gets pdblMinimumAngle as its
        /// limit, while every other pass gets pdblMinimumSize. MText and Text share one marker
        /// layer, and each pass uses its own ACI colour from 1 to 6. Each pass reports and logs
        /// itself, so this order is also the order of the editor lines and LogData entries.
        /// </summary>
        public static void getSmallStuffAll(
           double pdblMinimumSize,
           double pdblMinimumAngle,
           bool pblnDeleteSmallStuff,
           bool pblnMarkSmallStuff,
           bool pblnMarkZeroStuff,
           double pdblMarkerRadiusSmall,
           double pdblMarkerRadiusZero,
           bool pblnFixNonOrthoLines
           )
        {
            try
            {
                // The trailing arguments are the same in every call, so the delete and
                // zero-marking options apply to all passes; only the Angle pass acts on
                // pblnFixNonOrthoLines.
                processSmallStuff(Enums.ObjectToCheck.Line, //object type
                    pdblMinimumSize,  //limit
                    pblnMarkSmallStuff, //if troublesome object, should we draw a circle on it to show its was errored
                    pdblMarkerRadiusSmall,//size of circle to draw the errored object
                    "000_RTI_Error_SmallLine", //layer to put the circle on
                    1, //ACI of circle
                    pblnDeleteSmallStuff,//erase errored object
                    pblnMarkZeroStuff, //is true, mark zero line stuff
                    pdblMarkerRadiusZero,
                    pblnFixNonOrthoLines);
                processSmallStuff(Enums.ObjectToCheck.Circle, //object type
                   pdblMinimumSize,  //limit
                   pblnMarkSmallStuff, //if troublesome object, should we draw a circle on it to show its was errored
                   pdblMarkerRadiusSmall,//size of circle to draw the errored object
                   "000_RTI_Error_SmallCircle", //layer to put the circle on
                   2, //ACI of circle
                   pblnDeleteSmallStuff, //erase errored object
                   pblnMarkZeroStuff, //is true, mark zero line stuff
                    pdblMarkerRadiusZero,
                    pblnFixNonOrthoLines);
                processSmallStuff(Enums.ObjectToCheck.Arc, //object type
                   pdblMinimumSize,  //limit
                   pblnMarkSmallStuff, //if troublesome object, should we draw a circle on it to show its was errored
                   pdblMarkerRadiusSmall,//size of circle to draw the errored object
                   "000_RTI_Error_SmallArc", //layer to put the circle on
                    3, //ACI of circle
                    pblnDeleteSmallStuff,//erase errored object
                    pblnMarkZeroStuff, //is true, mark zero line stuff
                    pdblMarkerRadiusZero,
                    pblnFixNonOrthoLines);

                // Each earlier pass has already committed, so lines erased by the Line pass no
                // longer exist here and the angle check only sees lines that survived it.
                processSmallStuff(Enums.ObjectToCheck.Angle, //object type
                   pdblMinimumAngle,  //limit
                   pblnMarkSmallStuff, //if troublesome object, should we draw a circle on it to show its was errored
                   pdblMarkerRadiusSmall,//size of circle to draw the errored object
                   "000_RTI_Error_SmallAngle", //layer to put the circle on
                   4, //ACI of circle
                   pblnDeleteSmallStuff,//erase errored object
                    pblnMarkZeroStuff, //is true, mark zero line stuff
                    pdblMarkerRadiusZero,
                    pblnFixNonOrthoLines);

                processSmallStuff(Enums.ObjectToCheck.MText, //object type
                 pdblMinimumSize,  //limit
                 pblnMarkSmallStuff, //if troublesome object, should we draw a circle on it to show its was errored
                 pdblMarkerRadiusSmall,//size of circle to draw the errored object
                 "000_RTI_Error_SmallText", //layer to put the circle on
                 5, //ACI of circle
                 pblnDeleteSmallStuff,//erase errored object
                    pblnMarkZeroStuff, //is true, mark zero line stuff
                    pdblMarkerRadiusZero,
                    pblnFixNonOrthoLines);
                processSmallStuff(Enums.ObjectToCheck.Text, //object type
                pdblMinimumSize,  //limit
                pblnMarkSmallStuff, //if troublesome object, should we draw a circle on it to show its was errored
                pdblMarkerRadiusSmall,//size of circle to draw the errored object
                "000_RTI_Error_SmallText", //layer to put the circle on
                6, //ACI of circle
                pblnDeleteSmallStuff,//erase errored object
                    pblnMarkZeroStuff, //is true, mark zero line stuff
                    pdblMarkerRadiusZero,
                    pblnFixNonOrthoLines);
            }
            catch (Autodesk.AutoCAD.Runtime.Exception ex)
            {
                // Only AutoCAD runtime exceptions are caught here; one that escapes a pass skips
                // all the passes after it.
                MessageBox.Show(UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), "db.Filename.ToString()"), "Error"); ;
            }
        }

        /// <summary>
        /// Handles one entity kind: it selects every entity whose DXF type matches the name from
        /// ObjectTypeToName, tests each one, then counts, marks, erases or straightens the matches
        /// inside one transaction. The closing editor report and LogData entry are written whether
        /// or not anything was selected.
        /// </summary>
        public static void processSmallStuff(Enums.ObjectToCheck ObjType, double pdblMinSize,
           bool pblnErrorMarkWithCircle,
           double pdblMarkerRadiusSmall,
           string pstrErrorMarkerLayer,
           short pshtErrorMarkerColorACI,
           bool pblnEraseFound, bool pblnMarkZeroStuff, double pdblMarkerRadiusZero, bool pblnFixNonOrthoLines)
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = acDoc.Editor;
            Database db = acDoc.Database;

            // radius, like pnt3dCenter below, lives outside the per-entity loop, so an entity
            // whose branch sets neither keeps the values left by the previous entity; radius
            // starts as the small-marker radius and pnt3dCenter at the origin.
            double radius = pdblMarkerRadiusSmall;
            // ObjTypeStrUpper feeds the selection filter, while ObjTypeStrNormalCase only labels
            // the report and LogData text.
            string ObjTypeStrUpper = Enums.EnumTools.ObjectTypeToName(ObjType);
            string ObjTypeStrNormalCase = string.Empty;
            if (ObjType == Enums.ObjectToCheck.Angle)
            {
                ObjTypeStrNormalCase = "Angle";
            }
            else
            {
                ObjTypeStrNormalCase = ObjTypeStrUpper;
            }

            // Counters for the report: checked is the selection size, matched counts entities that
            // fail the test, and zero counts matched entities of zero size, so it never exceeds
            // matched.
            long longTotalChecked = 0;
            long longTotalMatched = 0;
            long longTotalZeroFound = 0;

            // The filter tests DXF group 0 (the entity type name) against the upper-cased name,
            // and SelectAll searches the whole drawing without prompting the user.
            SelectionFilter filterCircles = new SelectionFilter(new TypedValue[] { new TypedValue((int)DxfCode.Start, ObjTypeStrUpper.ToUpper()) });
            PromptSelectionResult selResCircles = ed.SelectAll(filterCircles);

            //get the endpoints
            Point3d pnt3dStart = new Point3d(0, 0, 0);
            // pnt3dStart and pnt3dEnd are set only in the Line pass when a small line is found;
            // they appear in the error message as the last small line's endpoints and stay at the
            // origin otherwise.
            Point3d pnt3dEnd = new Point3d(0, 0, 0);
            // A failed or empty selection skips the loop, leaving every counter at zero for the
            // report.
            if (selResCircles.Status == PromptStatus.OK && selResCircles.Value.Count > 0) // Selection is done and it was not cancelled
            {
                // One transaction covers the whole pass, so all erasures and endpoint changes are
                // committed together in the finally block.
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        Realtime.Common.Toolkit.MathTools mtools = new Realtime.Common.Toolkit.MathTools();
                        SelectionSet ss = selResCircles.Value;
                        ObjectId[] ids = ss.GetObjectIds();
                        longTotalChecked = ss.Count;

                        bool blnSmallDimFound = false;
                        Point3d pnt3dCenter = new Point3d(0, 0, 0);
                        //******************************************************
                        //This loop Starts here
                        foreach (ObjectId id in ids)
                        {
                            // Entities are opened ForRead and upgraded only around writes, so
                            // entities that pass the test are left untouched.
                            Entity ent = tr.GetObject(id, OpenMode.ForRead) as Entity;
                            bool blnZeroObjectFound = false;
                            // blnErase starts from the caller's delete option and is cleared only
                            // when the Angle pass straightens a line, so a corrected line is kept.
                            bool blnErase = pblnEraseFound;


                            //are we working on lines
                            if (ObjType == Enums.ObjectToCheck.Line)
                            {
                                Line ln = tr.GetObject(ent.ObjectId, OpenMode.ForRead) as Line;
                                double dblSmallThingSize = ln.Length;
                                // Length decides: with a limit of 0.5, a 0.4999 line truncates to
                                // 0.499 and matches, and so does a line exactly 0.5 long.
                                blnSmallDimFound = SmallDimFound(pdblMinSize, dblSmallThingSize);
                                if (blnSmallDimFound)
                                {
                                    pnt3dStart = ln.StartPoint;
                                    pnt3dEnd = ln.EndPoint;
                                    // An exact zero length makes a zero object, which is erased
                                    // later whatever the delete option; its marker sits on the
                                    // start point, since start and end coincide.
                                    if (ln.Length == 0)
                                    {
                                        blnZeroObjectFound = true;
                                        longTotalZeroFound += 1;
                                        if (pblnMarkZeroStuff)
                                        {
                                            radius = pdblMarkerRadiusZero;
                                            pnt3dCenter = ln.StartPoint;
                                        }
                                    }
                                    else
                                    {
                                        radius = pdblMarkerRadiusSmall;
                                        // Small lines that are not zero-length are marked at the
                                        // point halfway along their length.
                                        pnt3dCenter = ln.GetPointAtDist(ln.Length / 2);
                                    }
                                }
                            }
                            else if (ObjType == Enums.ObjectToCheck.Circle)
                            {
                                Circle circ = tr.GetObject(ent.ObjectId, OpenMode.ForRead) as Circle;
                                // Circles are judged by their radius alone.
                                double dblSmallThingSize = circ.Radius;
                                blnSmallDimFound = SmallDimFound(pdblMinSize, dblSmallThingSize);
                                if (blnSmallDimFound)
                                {
                                    if (circ.Radius == 0)
                                    {
                                        blnZeroObjectFound = true;
                                        longTotalZeroFound += 1;
                                        if (pblnMarkZeroStuff)
                                        {
                                            radius = pdblMarkerRadiusZero;
                                            pnt3dCenter = circ.Center;
                                        }
                                    }
                                    else
                                    {
                                        radius = pdblMarkerRadiusSmall;
                                        pnt3dCenter = circ.Center;
                                    }
                                }
                            }
                            else if (ObjType == Enums.ObjectToCheck.Arc)
                            {
                                Arc arc = tr.GetObject(ent.ObjectId, OpenMode.ForRead) as Arc;
                                // Arcs match if either the radius or the arc length is at or below
                                // the limit; length is only tested when the radius is not small.
                                // Example: with limit 1, an arc of radius 5 with a 10° sweep has
                                // length about 0.873, so it matches.
                                double dblSmallThingSize = arc.Radius;
                                blnSmallDimFound = SmallDimFound(pdblMinSize, dblSmallThingSize);
                                if (!blnSmallDimFound)
                                {
                                    dblSmallThingSize = arc.Length;
                                    blnSmallDimFound = SmallDimFound(pdblMinSize, dblSmallThingSize);
                                }
                                if (blnSmallDimFound)
                                {
                                    if (arc.Radius == 0 || arc.Length == 0)
                                    {
                                        blnZeroObjectFound = true;
                                        longTotalZeroFound += 1;
                                        if (pblnMarkZeroStuff)
                                        {
                                            radius = pdblMarkerRadiusZero;
                                            pnt3dCenter = arc.Center;
                                        }
                                    }
                                    else
                                    {
                                        radius = pdblMarkerRadiusSmall;
                                        pnt3dCenter = arc.Center;
                                    }
                                }
                            }
                            else if (ObjType == Enums.ObjectToCheck.Angle)
                            {
                                Line ln = tr.GetObject(ent.ObjectId, OpenMode.ForRead) as Line;
                                // The line's direction is converted to degrees, then tested for
                                // lying near an axis without lying on it.
                                double dblEntityAngle = mtools.RadianToDegree(ln.Angle);
                                bool blnOddAngle = false;
                                // blnOddAngle comes back true when the line is near 90 or 270
                                // (near vertical) and false when it is near 0, 180 or 360; it
                                // stays false when the angle is near no axis.
                                blnSmallDimFound = SmallAngleFound(pdblMinSize, dblEntityAngle, ref blnOddAngle);
                                if (blnSmallDimFound)
                                {
                                    // A zero-length line counts as a zero object here too, and it
                                    // is never straightened.
                                    if (ln.Length == 0)
                                    {
                                        blnZeroObjectFound = true;
                                        longTotalZeroFound += 1;
                                        if (pblnMarkZeroStuff)
                                        {
                                            radius = pdblMarkerRadiusZero;
                                            pnt3dCenter = ln.StartPoint;
                                        }
                                    }
                                    else
                                    {
                                        radius = pdblMarkerRadiusSmall;
                                        pnt3dCenter = ln.GetPointAtDist(ln.Length / 2);
                                        // Straightening moves only the end point, keeping the
                                        // start point and the end Z. The line is still counted and
                                        // marked, at the midpoint taken before the fix, but
                                        // blnErase is cleared so it stays in the drawing.
                                        if (pblnFixNonOrthoLines)
                                        {
                                            if (blnOddAngle)
                                            {
                                                // Near vertical: copying the start X makes the line
                                                // exactly vertical; for example (0,0)→(0.1,10),
                                                // about 89.4°, becomes (0,0)→(0,10).
                                                Point3d pnt3dNewEndPoint = new Point3d(ln.StartPoint.X, ln.EndPoint.Y, ln.EndPoint.Z);
                                                ent.UpgradeOpen();
                                                ln.EndPoint = pnt3dNewEndPoint;
                                                ent.DowngradeOpen();
                                                blnErase = false;
                                            }
                                            else
                                            {
                                                // Near horizontal: copying the start Y makes the
                                                // line exactly horizontal; for example
                                                // (0,0)→(10,0.1), about 0.57°, becomes (0,0)→(10,0)
                                                // when the limit is 1.
                                                Point3d pnt3dNewEndPoint = new Point3d(ln.EndPoint.X, ln.StartPoint.Y, ln.EndPoint.Z);
                                                ent.UpgradeOpen();
                                                ln.EndPoint = pnt3dNewEndPoint;
                                                ent.DowngradeOpen();
                                                blnErase = false;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (ObjType == Enums.ObjectToCheck.Text)
                            {
                                DBText normText = tr.GetObject(ent.ObjectId, OpenMode.ForRead) as DBText;
                                // Single-line text is judged by its Height property.
                                double dblSmallThingSize = normText.Height;
                                blnSmallDimFound = SmallDimFound(pdblMinSize, dblSmallThingSize);

                                if (blnSmallDimFound)
                                {
                                    if (normText.Height == 0)
                                    {
                                        blnZeroObjectFound = true;
                                        longTotalZeroFound += 1;
                                        if (pblnMarkZeroStuff)
                                        {
                                            radius = pdblMarkerRadiusZero;
                                            // Text markers sit at the centre of the entity's
                                            // geometric extents box, found with getMidPoint3D from
                                            // its minimum and maximum corners.
                                            Extents3d exts = normText.GeometricExtents;
                                            Point3d pt1 = exts.MinPoint;
                                            Point3d position = exts.MaxPoint;
                                            pnt3dCenter = getMidPoint3D(pt1, position);
                                        }
                                    }
                                    else
                                    {
                                        radius = pdblMarkerRadiusSmall;
                                        Extents3d exts = normText.GeometricExtents;
                                        Point3d pt1 = exts.MinPoint;
                                        Point3d position = exts.MaxPoint;
                                        pnt3dCenter = getMidPoint3D(pt1, position);
                                    }
                                }
                            }
                            else if (ObjType == Enums.ObjectToCheck.MText)
                            {
                                MText MultiText = tr.GetObject(ent.ObjectId, OpenMode.ForRead) as MText;
                                // TextHeight decides whether the MText is small and whether it
                                // counts as zero-size.
                                double dblSmallThingSize = MultiText.TextHeight;
                                // The same three-decimal truncation as for other sizes applies, so
                                // a text height equal to the limit counts as small.
                                blnSmallDimFound = SmallDimFound(pdblMinSize, dblSmallThingSize);
                                if (blnSmallDimFound)
                                {
                                    if (MultiText.TextHeight == 0)
                                    {
                                        blnZeroObjectFound = true;
                                        longTotalZeroFound += 1;
                                        if (pblnMarkZeroStuff)
                                        {
                                            radius = pdblMarkerRadiusZero;
                                            Extents3d exts = MultiText.GeometricExtents;
                                            Point3d pt1 = exts.MinPoint;
                                            Point3d position = exts.MaxPoint;
                                            pnt3dCenter = getMidPoint3D(pt1, position);
                                        }
                                    }
                                    else
                                    {
                                        radius = pdblMarkerRadiusSmall;
                                        Extents3d exts = MultiText.GeometricExtents;
                                        Point3d pt1 = exts.MinPoint;
                                        Point3d position = exts.MaxPoint;
                                        pnt3dCenter = getMidPoint3D(pt1, position);
                                    }
                                }
                            }
                            // Every match is counted, and optionally marked, whatever its branch
                            // decided about erasing.
                            if (blnSmallDimFound)
                            {
                                longTotalMatched += 1;
                                if (pblnErrorMarkWithCircle)
                                {
                                    // The marker circle goes on the pass's layer in its ACI
                                    // colour, centred on pnt3dCenter with the radius chosen for
                                    // small or zero objects.
                                    EntityTools.CreateCircle(pnt3dCenter, radius, pstrErrorMarkerLayer, pshtErrorMarkerColorACI);
                                }

                                // Erasing happens when the delete option is on and no
                                // straightening took place; zero-size objects are erased even when
                                // the delete option is off. The entity is upgraded to write for
                                // Erase and downgraded afterwards.
                                if (blnErase)
                                {
                                    ent.UpgradeOpen();
                                    ent.Erase();
                                    ent.DowngradeOpen();
                                }
                                else if (blnZeroObjectFound)//zero lines, 
                                {
                                    ent.UpgradeOpen();
                                    ent.Erase();
                                    ent.DowngradeOpen();
                                }
                            }
                        }//foreach

                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception errMessage)
                    {
                        // An AutoCAD runtime exception ends the loop for the remaining entities;
                        // it is logged, then shown together with the last small line's endpoints
                        // and the drawing's file name.
                        SimpleLogger.SimpleLog.Log(errMessage);
                        string strWitness = "Start: " + pnt3dStart.ToString() + " | End: " + pnt3dEnd.ToString();
                        MessageBox.Show(UtilityLibrary.ErrorMessage(errMessage, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), strWitness + " " + db.Filename.ToString()), "Error");
                    }
                    finally
                    {
                        // Commit runs even after an exception, so changes made to entities handled
                        // before the failure are kept.
                        tr.Commit();
                    }

                }//end of trans using
            }//end result needs cool stuff in list value
            // The report is written even when nothing was selected, so every pass prints its three
            // totals.
            ed.WriteMessage(System.Environment.NewLine + "Function complete: [" + System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + "]"); ;
            ed.WriteMessage(System.Environment.NewLine
            + "Total " + ObjTypeStrNormalCase + "(s) checked: [" + longTotalChecked.ToString() + "]" + System.Environment.NewLine
            + "Total little tiny " + ObjTypeStrNormalCase + "(s) found: [" + longTotalMatched.ToString() + "]" + System.Environment.NewLine
            + "Total Zero " + ObjTypeStrNormalCase + "(s) found: [" + longTotalZeroFound.ToString() + "]");
            // Appends a comma-led entry to the shared LogData string; the zero count is labelled
            // as deleted because matched zero objects are erased in the loop.
            CleanupOptionsProps.LogData += "," + ObjTypeStrNormalCase + ": Checked[" + longTotalChecked.ToString() + "] Found[" + longTotalMatched.ToString() + "]  Zero Length Objects Deleted[" + longTotalZeroFound.ToString() + "] ";
        }

        /// <summary>
        /// Compares sizes after truncating both to three decimals toward zero, and counts equality
        /// as small. For example, limit 0.01 with size 0.0109 gives 0.010 &lt;= 0.010, which is
        /// true, while size 0.011 gives false. A zero size matches whenever the truncated limit is
        /// zero or more.
        /// </summary>
        public static bool SmallDimFound(double pdblMinSize, double pdblObjSize)
        {
            //return true/false if container Length(param) contains pdblMinimumSize param
            double dblMinSize = Math.Truncate(pdblMinSize * 1000) / 1000;
            double dblLineSize = Math.Truncate(pdblObjSize * 1000) / 1000;
            return (dblLineSize <= dblMinSize);
        }

        /// <summary>
        /// Tests whether an angle lies strictly within pdblMinSize of 0, 90, 180, 270 or 360
        /// without being exactly on one of them. Both values are first rounded to six decimals, so
        /// tiny floating error counts as exact. pblnIsVertical is set only on a true result: true
        /// near 90 or 270, false near 0, 180 or 360.
        /// </summary>
        public static bool SmallAngleFound(double pdblMinSize, double pdblEntityAngle, ref bool pblnIsVertical)
        {
            //return true/false if container Length(param) contains pdblMinimumSize param
            double dblLineAngle = Math.Round(pdblEntityAngle, 6);
            double dblRevisedMinSize = Math.Round(pdblMinSize, 6);
            try
            {
                // Exact axis angles return false, so lines that are already orthogonal are never
                // matched or straightened.
                if (dblLineAngle == 0)
                {
                    return false;
                }
                if (dblLineAngle == 90)
                {
                    return false;
                }
                if (dblLineAngle == 180)
                {
                    return false;
                }
                if (dblLineAngle == 270)
                {
                    return false;
                }
                if (dblLineAngle == 360)return false;
                // The bands are tested in order and the first match wins, which matters only when
                // the limit exceeds 45 and the bands overlap. For example, limit 1 and angle 89.5
                // fail this band, then pass 89 < 89.5 < 90, returning true with vertical set.
                if (dblLineAngle > 0 && dblLineAngle < (0 + dblRevisedMinSize))
                {
                    pblnIsVertical = false;
                    return true;
                }
  

                if (dblLineAngle > (90 - dblRevisedMinSize) && dblLineAngle < 90)
                {
                    pblnIsVertical = true;
                    return true;
                }
                if (dblLineAngle > 90 && dblLineAngle < (90 + dblRevisedMinSize))
                {
                    pblnIsVertical = true;
                    return true;
                }
  

                if (dblLineAngle > (180 - dblRevisedMinSize) && dblLineAngle < 180)
                {
                    pblnIsVertical = false;
                    return true;
                }
                if (dblLineAngle > 180 && dblLineAngle < (180 + dblRevisedMinSize))
                {
                    pblnIsVertical = false;
                    return true;
                }

              

                if (dblLineAngle > (270 - dblRevisedMinSize) && dblLineAngle < 270)
                {
                    pblnIsVertical = true;
                    return true;
                }

                if (dblLineAngle > 270 && dblLineAngle < (270 + dblRevisedMinSize))
                {
                    pblnIsVertical = true;
                    return true;
                }
          
                // Angles just below 360 fall in a horizontal band; no band above 360 is tested.
                if (dblLineAngle > (360 - dblRevisedMinSize) && dblLineAngle < 360)
                {
                    pblnIsVertical = false;
                    return true;
                }
            }
            catch (Autodesk.AutoCAD.Runtime.Exception errMessage)
            {
                SimpleLogger.SimpleLog.Log(errMessage);
                MessageBox.Show(UtilityLibrary.ErrorMessage(errMessage, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), " db.Filename.ToString()"), "Error");
            }
            // Angles outside every band return false and leave pblnIsVertical as the caller set
            // it.
            return false;
        }

        /// <summary>
        /// Only counts: the erasures happen inside a transaction that is aborted, and the count
        /// comes from ObjectErased events gathered in erasedIds while the handler is attached.
        /// </summary>
        public static void ZeroLengthCurves()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument; Database db = doc.Database; Editor ed = doc.Editor;
            // 'Get the current document and db, and start a transaction 
            erasedIds.Clear();
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                // Register for the event only during this transaction 
                db.ObjectErased +=
                   new ObjectErasedEventHandler(db_ObjectErased);
                // Erase anything in the db that meets our criteria 
                db.EraseEmptyObjects(1);
                // Report the list of OBJECT_ERASEDs to the Autocad editor 
                ed.WriteMessage("Zero length curves count = " + erasedIds.Count.ToString() + "\n");
                // Unregister the event handler 
                db.ObjectErased -=
                   new ObjectErasedEventHandler(db_ObjectErased);
                // We'll discard any changes to entities performed 
                trans.Abort();
                // in this transaction (no need to commit). 
            }
        }

        /// <summary>
        /// Shared by ZeroLengthCurves and db_ObjectErased; it is cleared at the start of each
        /// ZeroLengthCurves run, so the count covers only that run's events.
        /// </summary>
        static ObjectIdCollection erasedIds = new ObjectIdCollection();
        /// <summary>
        /// Receives each ObjectErased event raised while ZeroLengthCurves has it attached, and
        /// records the id of the affected object.
        /// </summary>
        static void db_ObjectErased(object sender, ObjectErasedEventArgs e)
        {
            // Add the ObjectId we've had erased into our collection 
            // when the event is fired 
            erasedIds.Add(e.DBObject.ObjectId);
        }
    }
}
