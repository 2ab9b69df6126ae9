/*
 * Reads a tab-separated tunnel alignment file and places one tunnel segment family instance at
 * most of the survey rows in the open Revit model. updateLocations first copies the shared base
 * point's east, north, elevation and rotation into static fields. ChainageDataSet uses those
 * fields to turn each row's metric tunnel-axis coordinates into rotated model coordinates in feet.
 * PlaceRings slides a four-row window (A, B, C, D) over the parsed rows. For each window it
 * intersects plan perpendiculars at B and C to choose a straight, left-curve or right-curve family
 * with radius and angle, then copies B's and C's row values into the instance parameters. The
 * helper methods supply the plan intersection, perpendicular, angle and length for that geometry,
 * and all placements happen inside one transaction that is committed at the end.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;
using Realtime.OpenXML.Toolkit;
using System.Linq;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;

using System.Windows.Forms;
using Level = Autodesk.Revit.DB.Level;
using Autodesk.Revit.ApplicationServices;
namespace Realtime.Revit.Toolkit
{
    class TunnelTools
    {
        /// <summary>
        /// The four base point values stay 0 until updateLocations runs. They are in Revit internal
        /// units (feet, radians) and are passed into every ChainageDataSet that PlaceRings creates.
        /// </summary>
        public static double basePointEast = 0;
        public static double basePointNorth = 0;
        public static double basePointZ = 0;
        public static double basePointRotation = 0;
        /// <summary>
        /// Feet per metre, because Revit works internally in feet. It has the same value as
        /// ChainageDataSet.metersToFeetFactor, and getCoordinatesToDisplay divides by this copy to
        /// show metres.
        /// </summary>
        public static double metersToFeetFactor = 3.280839895;
        /// <summary>
        /// Folder prefix to which PlaceRingsAll appends a fixed data file name.
        /// </summary>
        public static string mstrFileNameDataHeader = @"P:\Projects\Tunnel\Tunnel Builder\Tunnel Data\";

        /// <summary>
        /// Runs PlaceRings once with a fixed file name and shows a completion message. It returns
        /// Result.Succeeded even after an exception has been caught and shown.
        /// </summary>
        public static Result PlaceRingsAll(Document pDoc)
        {
            try
            {
                string fName = string.Empty;
                fName = mstrFileNameDataHeader + @"M020 Left Track ACN-SHQ.txt";

                PlaceRings(pDoc, fName);

                MessageBox.Show("PlaceRingsAll(); complete!");
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"exception:" + ex.ToString() + @"; stackTrace:" + ex.StackTrace);
            }
            return Result.Succeeded;
        }

        public static void PlaceRings(Document pDoc, string fName)
        {
            // Progress marker updated as the steps run. The catch block reports it, so the message
            // shows the last step reached before a failure.
            string checkLocation = "0";
            try
            {
                // Refreshes the base point fields before any rows are parsed, so every
                // ChainageDataSet is converted with the document's current base point.
                updateLocations(pDoc);
                Transaction ts = new Transaction(pDoc, "ExComm");

                ts.Start();
                checkLocation = "1";

                FilteredElementCollector collector_f = new FilteredElementCollector(pDoc);
                // The first Floor found in the document is used as the host for every placed
                // instance.
                Floor floorTemplate = (from element in collector_f.OfClass(typeof(Floor)) select element).FirstOrDefault() as Floor;

                // First() throws if no symbol of this family is loaded. The outer catch then
                // reports the failure with checkLocation "1". The same applies to the two curve
                // templates below.
                FamilySymbol curveTemplate = (from fs in
                            from FamilySymbol fs in (new FilteredElementCollector(pDoc)).OfClass(typeof(FamilySymbol))
                                                  where fs.Family.Name == @"FamilyStraightElement05a"
                                                  select fs
                                              select fs).First();

                FamilySymbol leftCurveTemplate = (from fs in
                                                     from FamilySymbol fs in (new FilteredElementCollector(pDoc)).OfClass(typeof(FamilySymbol))
                                                     where fs.Family.Name == @"FamilyLeftCurveElement05a"
                                                     select fs
                                                 select fs).First();

                FamilySymbol rightCurveTemplate = (from fs in
                                                     from FamilySymbol fs in (new FilteredElementCollector(pDoc)).OfClass(typeof(FamilySymbol))
                                                     where fs.Family.Name == @"FamilyRightCurveElement03a"
                                                     select fs
                                                 select fs).First();

                checkLocation = "2";
                // fName is cleared here, so the path passed in is replaced by whatever the user
                // picks in the dialog.
                fName = string.Empty;

                if (fName == string.Empty)
                {
                    OpenFileDialog openFile = new OpenFileDialog();
                    openFile.Title = "Open Text File";
                    openFile.Filter = @"TXT files|*.txt";
                    openFile.InitialDirectory = @"C:\";
                    if (openFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        fName = openFile.FileName.ToString();
                    }
                }
                // When the dialog is cancelled, the transaction is rolled back and nothing is
                // placed.
                if (fName == string.Empty)
                {
                    ts.RollBack();
                    return;
                }
                checkLocation = "01";
                // The segment name is the text after the last backslash. For example,
                // "C:\data\M020.txt" gives "M020.txt", and it is stored on every row from this
                // file.
                String segmentName = fName.Substring(fName.LastIndexOf(@"\") + 1);

                //Get all lines in the file
                string[] lines = File.OpenText(fName).ReadToEnd().Split('\n');

                string line = string.Empty;
                List<ChainageDataSet> chainageDataList = new List<ChainageDataSet>(1);

                int lineNumber = 0;
                checkLocation = "02";
                // Lines starting with '#' and blank lines are skipped. lineNumber counts every
                // other line, valid or not, so once 11001 such lines have been seen the rest are
                // ignored. Rows that fail to parse are dropped without a message.
                foreach (String s in lines)
                {
                    line = s.Trim();
                    if (line.StartsWith(@"#") || line.Length == 0) continue;
                    if (lineNumber > 11000)
                    {
                        continue;
                    }

                    ChainageDataSet cds = new ChainageDataSet(s, basePointEast, basePointNorth, basePointZ, basePointRotation);
                    if (cds.isDataSetValid())
                    {
                        cds.segmentName = segmentName;
                        chainageDataList.Add(cds);
                    }
                    lineNumber++;
                }
                checkLocation = "03";
                // Each row shifts the window A←B←C←D←row, and work starts only once all four are
                // filled. For example, rows r0..r4 give the windows (r0..r3) and (r1..r4), which
                // place instances at r1 and r2. The first row and the last two rows never get an
                // instance of their own.
                ChainageDataSet cdsA = null;
                ChainageDataSet cdsB = null;
                ChainageDataSet cdsC = null;
                ChainageDataSet cdsD = null;
                foreach (ChainageDataSet cds in chainageDataList)
                {
                    cdsA = cdsB;
                    cdsB = cdsC;
                    cdsC = cdsD;
                    cdsD = cds;
                    if (cdsA != null && cdsB != null && cdsC != null && cdsD != null)
                    {
                        // All chord vectors have Z set to 0, so curvature is judged in plan only.
                        XYZ vAC = cdsC.locationTunnelAxis.Subtract(cdsA.locationTunnelAxis);
                        vAC = new XYZ(vAC.X, vAC.Y, 0);

                        XYZ intersection = new XYZ();

                        XYZ vAB = cdsB.locationTunnelAxis.Subtract(cdsA.locationTunnelAxis);
                        vAB = new XYZ(vAB.X, vAB.Y, 0);
                        XYZ vBC = cdsC.locationTunnelAxis.Subtract(cdsB.locationTunnelAxis);
                        vBC = new XYZ(vBC.X, vBC.Y, 0);
                        XYZ vBD = cdsD.locationTunnelAxis.Subtract(cdsB.locationTunnelAxis);
                        vBD = new XYZ(vBD.X, vBD.Y, 0);

                        // Turning angle between chord AB and chord BC, found as the arcsine of
                        // |AB×BC| / (|AB||BC|), in the range 0 to π/2. For example, AB=(10,0) and
                        // BC=(10,1) give 10/(10·10.05) ≈ 0.0995, so angle2 ≈ 0.0997 rad and the
                        // curve branch runs. If a chord has zero length the result is NaN, the
                        // comparison below is false, and the straight template is kept.
                        double angle2 = Math.Asin(vAB.CrossProduct(vBC).GetLength() / (vAB.GetLength() * vBC.GetLength()));


                        // The straight template is the default. isCircle, radius and angle only
                        // change when a usable curve centre is found.
                        FamilySymbol curveTemplateLocal = curveTemplate;

                        bool isCircle = false;
                        double radius = 0;
                        double angle = 1;
                        checkLocation = "30";
                        // Chords turning by 0.0001 rad or less are placed as straight.
                        if (Math.Abs(angle2) > 0.0001)
                        {
                            checkLocation = "31";
                            // vp is perpendicular to chord AC, applied at B. Its Z is replaced
                            // with B's elevation, but getIntersectionPointOfVectorsInPlane only
                            // uses the X and Y of the directions.
                            XYZ vp = getOrthogonalVectorInPlane(vAC);
                            checkLocation = "32";
                            vp = new XYZ(vp.X, vp.Y, cdsB.locationTunnelAxis.Z);

                            checkLocation = "33";
                            // vq is perpendicular to chord BD, applied at C. Where the two normals
                            // meet approximates the centre of the arc through B and C.
                            XYZ vq = getOrthogonalVectorInPlane(vBD);
                            checkLocation = "34";
                            vq = new XYZ(vq.X, vq.Y, cdsC.locationTunnelAxis.Z);
                            checkLocation = "35";
                            // Returns null when the two normals are parallel, because the
                            // determinant is exactly 0.
                            intersection = getIntersectionPointOfVectorsInPlane(cdsB.locationTunnelAxis, vp, cdsC.locationTunnelAxis, vq);
                            if (intersection != null)
                            {
                                checkLocation = "36";
                                if (cdsB.locationTunnelAxis.Subtract(cdsB.locationTunnelAxis).GetLength() > 100) continue;
                                checkLocation = "37" + (intersection == null).ToString();

                                // Angle at the centre between the radii to B and C, which is the
                                // arc angle the segment covers, from 0 to π.
                                angle = getPlanarAngle(cdsB.locationTunnelAxis.Subtract(intersection), cdsC.locationTunnelAxis.Subtract(intersection));

                                XYZ direction = intersection.Subtract(cdsB.locationTunnelAxis);
                                // Atan2(X, Y) gives bearings measured clockwise from +Y. j2 is the
                                // travel bearing from B to C, and k2 is the bearing from B toward
                                // the centre.
                                double j2 = Math.Atan2(vBC.X, vBC.Y);
                                double k2 = Math.Atan2(direction.X, direction.Y);
                                double d2 = j2 - k2;
                                // The difference is wrapped into the range −π to π. A negative d2
                                // means the centre lies clockwise from the travel direction, which
                                // gives the right-hand template. For example, travel north (j2=0)
                                // with the centre due east (k2=π/2) gives d2=−π/2, so the right
                                // curve is used.
                                if (d2 > Math.PI) d2 -= 2 * Math.PI; else if (d2 < -Math.PI) d2 += 2 * Math.PI;
                                if (d2 < 0)
                                {
                                    curveTemplateLocal = rightCurveTemplate;
                                }
                                else
                                {
                                    curveTemplateLocal = leftCurveTemplate;
                                }

                                checkLocation = "38";
                                // Radius is the plan distance from B to the centre, in model feet.
                                radius = cdsB.locationTunnelAxis.Subtract(intersection).GetLength();
                                checkLocation = "39";
                                // A radius of 10000 or more is treated as straight, and the
                                // straight template is restored.
                                if (radius < 10000) { isCircle = true; } else { isCircle = false; curveTemplateLocal = curveTemplate; }
                            }
                            else
                            {
                                // With parallel normals only a message is shown. The instance is
                                // still placed, using the straight template and no radius.
                                MessageBox.Show(@"placeRings(); intersection==null");
                            }
                        }
                        // The instance faces along the plan direction from B to C.
                        XYZ vDirection = new XYZ(vBC.X, vBC.Y, 0);
                        // Diagnostic dialog shown only when B's chainage equals this exact value.
                        // The coordinates are displayed in metres relative to the model origin.
                        if (cdsB.chainage == 2924000)
                        {
                            MessageBox.Show(@"placeRings(); vDirection 2924:" +
                                "\ncdsB.locationTunnelAxis:" + getCoordinatesToDisplay(cdsB.locationTunnelAxis) +
                                "\ncdsC.locationTunnelAxis:" + getCoordinatesToDisplay(cdsC.locationTunnelAxis) +
                                "\nvBC:" + getCoordinatesToDisplay(vBC) +
                                "\nvDirection:" + getCoordinatesToDisplay(vDirection) + "\n");

                        }
                        // Each instance is placed at B's tunnel-axis point, hosted on the first
                        // floor, and marked as non-structural.
                        FamilyInstance newItem = pDoc.Create.NewFamilyInstance(cdsB.locationTunnelAxis, curveTemplateLocal, vDirection, floorTemplate, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
                        checkLocation = "101";
                        // a1 and r1 are written only for curves. Straight instances keep the
                        // family's own values.
                        if (isCircle)
                        {
                            newItem.ParametersMap["a1"].Set(angle);
                            newItem.ParametersMap["r1"].Set(radius);
                        }

                        // vos is the rise from B to C (C.Z − B.Z) in feet, since
                        // locationTunnelAxis is already in feet.
                        newItem.ParametersMap["vos"].Set(-cdsB.locationTunnelAxis.Z + cdsC.locationTunnelAxis.Z);

                        // Plan length of B→C, ignoring height. For example, BC=(3,4,z) gives 5.
                        double ds = getPlanarLength(vBC);
                        newItem.ParametersMap["segmentLength"].Set(ds);
                        //chainage;trackAxisE;trackAxisN;trackAxisZ;trackAxisWcb;trackAxisRadius;trackAxisGradient;leftRailCant;rightRailCant;totalCant;walkwaySide;tunnelHOs;tunnelVOs;tunnelVCorrectForBtoB;bearingOfHOffset;tunnelAxisE;tunnelAxisN;tunnelAxisZ
                        checkLocation = "102";
                        // chainage is written as text, while chainage_next below is written from
                        // an int. The two family parameters therefore need matching storage types.
                        newItem.ParametersMap["chainage"].Set(cdsB.chainage.ToString());
                        checkLocation = "102.2";
                        checkLocation = "102.3";

                        // Coordinate, radius and offset columns are converted from metres to feet.
                        // trackAxisWcb, trackAxisGradient and walkwaySide are stored exactly as
                        // read.
                        newItem.ParametersMap["trackAxisE"].Set(cdsB.trackAxisE * ChainageDataSet.metersToFeetFactor);
                        checkLocation = "102.4";
                        checkLocation = "103";

                        newItem.ParametersMap["trackAxisN"].Set(cdsB.trackAxisN * ChainageDataSet.metersToFeetFactor);
                        newItem.ParametersMap["trackAxisZ"].Set(cdsB.trackAxisZ * ChainageDataSet.metersToFeetFactor);
                        newItem.ParametersMap["trackAxisWcb"].Set(cdsB.trackAxisWcb);
                        newItem.ParametersMap["trackAxisRadius"].Set(cdsB.trackAxisRadius * ChainageDataSet.metersToFeetFactor);
                        newItem.ParametersMap["trackAxisGradient"].Set(cdsB.trackAxisGradient);
                        checkLocation = "104";
                        // The cant values are also divided by 1000, so these columns are converted
                        // as if they were given in millimetres.
                        newItem.ParametersMap["leftRailCant"].Set(cdsB.leftRailCant * ChainageDataSet.metersToFeetFactor / 1000.0);
                        newItem.ParametersMap["rightRailCant"].Set(cdsB.rightRailCant * ChainageDataSet.metersToFeetFactor / 1000.0);
                        newItem.ParametersMap["totalCant"].Set(cdsB.totalCant * ChainageDataSet.metersToFeetFactor / 1000.0);
                        checkLocation = "105";
                        newItem.ParametersMap["walkwaySide"].Set(cdsB.walkwaySide);
                        newItem.ParametersMap["tunnelHOs"].Set(cdsB.tunnelHOs * ChainageDataSet.metersToFeetFactor);
                        newItem.ParametersMap["tunnelVOs"].Set(cdsB.tunnelVOs * ChainageDataSet.metersToFeetFactor);
                        newItem.ParametersMap["tunnelVCorrectForBtoB"].Set(cdsB.tunnelVCorrectForBtoB * ChainageDataSet.metersToFeetFactor);
                        newItem.ParametersMap["bearingOfHOffset"].Set(cdsB.bearingOfHOffset * ChainageDataSet.metersToFeetFactor);
                        checkLocation = "106";
                        newItem.ParametersMap["tunnelAxisE"].Set(cdsB.tunnelAxisE * ChainageDataSet.metersToFeetFactor);
                        newItem.ParametersMap["tunnelAxisN"].Set(cdsB.tunnelAxisN * ChainageDataSet.metersToFeetFactor);
                        newItem.ParametersMap["tunnelAxisZ"].Set(cdsB.tunnelAxisZ * ChainageDataSet.metersToFeetFactor);

                        newItem.ParametersMap["segmentName"].Set(cdsB.segmentName);
                        checkLocation = "108";



                        // The _next parameters repeat the same set of values for C, so each
                        // instance carries the data for both ends of its segment.
                        newItem.ParametersMap["chainage_next"].Set(cdsC.chainage);
                        checkLocation = "01";
                        newItem.ParametersMap["trackAxisE_next"].Set(cdsC.trackAxisE * ChainageDataSet.metersToFeetFactor);
                        checkLocation = "02";
                        newItem.ParametersMap["trackAxisN_next"].Set(cdsC.trackAxisN * ChainageDataSet.metersToFeetFactor);
                        checkLocation = "03";
                        newItem.ParametersMap["trackAxisZ_next"].Set(cdsC.trackAxisZ * ChainageDataSet.metersToFeetFactor);
                        checkLocation = "04";
                        newItem.ParametersMap["trackAxisWcb_next"].Set(cdsC.trackAxisWcb);
                        checkLocation = "05";
                        newItem.ParametersMap["trackAxisRadius_next"].Set(cdsC.trackAxisRadius * ChainageDataSet.metersToFeetFactor);
                        checkLocation = "06";
                        newItem.ParametersMap["trackAxisGradient_next"].Set(cdsC.trackAxisGradient);
                        checkLocation = "07";
                        newItem.ParametersMap["leftRailCant_next"].Set(cdsC.leftRailCant * ChainageDataSet.metersToFeetFactor / 1000.0);
                        checkLocation = "08";
                        newItem.ParametersMap["rightRailCant_next"].Set(cdsC.rightRailCant * ChainageDataSet.metersToFeetFactor / 1000.0);
                        checkLocation = "09";
                        newItem.ParametersMap["totalCant_next"].Set(cdsC.totalCant * ChainageDataSet.metersToFeetFactor / 1000.0);
                        checkLocation = "10";
                        newItem.ParametersMap["walkwaySide_next"].Set(cdsC.walkwaySide);
                        checkLocation = "11";
                        newItem.ParametersMap["tunnelHOs_next"].Set(cdsC.tunnelHOs * ChainageDataSet.metersToFeetFactor);
                        checkLocation = "12";
                        newItem.ParametersMap["tunnelVOs_next"].Set(cdsC.tunnelVOs * ChainageDataSet.metersToFeetFactor);
                        checkLocation = "13; " + newItem.ParametersMap["tunnelVCorrectForBtoB_next"]?.ToString();
                        newItem.ParametersMap["tunnelVCorrectForBtoB_next"].Set(cdsC.tunnelVCorrectForBtoB * ChainageDataSet.metersToFeetFactor);
                        checkLocation = "14";
                        newItem.ParametersMap["bearingOfHOffset_next"].Set(cdsC.bearingOfHOffset * ChainageDataSet.metersToFeetFactor);
                        checkLocation = "15";
                        newItem.ParametersMap["tunnelAxisE_next"].Set(cdsC.tunnelAxisE * ChainageDataSet.metersToFeetFactor);
                        checkLocation = "16";
                        newItem.ParametersMap["tunnelAxisN_next"].Set(cdsC.tunnelAxisN * ChainageDataSet.metersToFeetFactor);
                        checkLocation = "17";
                        newItem.ParametersMap["tunnelAxisZ_next"].Set(cdsC.tunnelAxisZ * ChainageDataSet.metersToFeetFactor);
                        checkLocation = "18";
                        newItem.ParametersMap["segmentName_next"].Set(cdsC.segmentName);
                        checkLocation = "19";
                    }
                }
                // The commit happens only after every window has been placed. An exception before
                // this point skips the commit and goes to the catch below.
                ts.Commit();
            }
            catch (Exception ex)
            {
                // Shows the exception together with the last checkLocation marker.
                MessageBox.Show(@"exception:" + ex.ToString() + @"; stackTrace:" + ex.StackTrace + @"; checkLocation:" + checkLocation);
            }
        }

        private static string getCoordinatesToDisplay(XYZ v)
        {
            // Converts each component from feet back to metres and joins them as "x;y;z;", with a
            // trailing semicolon. The base point and rotation are not added back.
            return (v.X / metersToFeetFactor).ToString() + ";" + (v.Y / metersToFeetFactor).ToString() + ";" + (v.Z / metersToFeetFactor).ToString() + ";";
        }


        //Task: update Locations (Rotation, base point in E/N/Z)
        public static void updateLocations(Document pDoc)
        {
            try
            {
                // Every shared base point found overwrites the static fields, so with several base
                // points the last one wins. If none is found, the previous values are kept.
                ElementCategoryFilter surveyorPointFilter = new ElementCategoryFilter(BuiltInCategory.OST_SharedBasePoint);

                FilteredElementCollector collector = new FilteredElementCollector(pDoc);
                foreach (Element sbp in collector.WherePasses(surveyorPointFilter).ToElements())
                {
                    basePointEast = sbp.get_Parameter(BuiltInParameter.BASEPOINT_EASTWEST_PARAM).AsDouble();
                    basePointNorth = sbp.get_Parameter(BuiltInParameter.BASEPOINT_NORTHSOUTH_PARAM).AsDouble();
                    basePointZ = sbp.get_Parameter(BuiltInParameter.BASEPOINT_ELEVATION_PARAM).AsDouble();
                    basePointRotation = sbp.get_Parameter(BuiltInParameter.BASEPOINT_ANGLETON_PARAM).AsDouble();
                }
            }
            catch (Exception ex)
            {
                // On failure the base point fields keep whatever values they already had.
                MessageBox.Show("exception:" + ex.ToString() + "; stackTrace:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Get point of intersection
        /// </summary>
        public static XYZ getIntersectionPointOfVectorsInPlane(XYZ aOrg, XYZ aDir, XYZ bOrg, XYZ bDir)
        {
            // If an exception is caught, the zero vector set here is returned instead of a real
            // point.
            XYZ intersection = new XYZ();
            try
            {
                // Solves aOrg + t1·aDir = bOrg + t2·bDir in XY by Cramer's rule, where det is the
                // 2D cross product of the two directions. For example, aOrg=(0,0), aDir=(1,0),
                // bOrg=(2,1), bDir=(0,1) give a1=2, a2=1, det=−1 and t1=2, so the point is (2,0).
                // The result takes aOrg's Z.
                double a1 = bOrg.X - aOrg.X;
                double a2 = bOrg.Y - aOrg.Y;
                double det = bDir.X * aDir.Y - bDir.Y * aDir.X;
                // Only an exact zero counts as parallel. Nearly parallel directions give a finite
                // point very far away.
                if (det == 0)
                {
                    MessageBox.Show(@"getIntersectionPointOfVectorsInPlane; det==0; bDir.X:" + bDir.X + @"; aDir.Y:" + aDir.Y + @"; bDir.Y:" + bDir.Y + @"; aDir.X:" + aDir.X + "\naDir:" + aDir + @"; bDir:" + bDir + @"; diff:" + aDir.Subtract(bDir));
                    return null;
                }
                double t1 = (a2 * bDir.X - a1 * bDir.Y) / det;
                double t2 = (a2 * aDir.X - a1 * aDir.Y) / det;
                intersection = new XYZ(aOrg.X + aDir.X * t1, aOrg.Y + aDir.Y * t1, aOrg.Z);
            }
            catch (Exception ex)
            {
                MessageBox.Show("exception:" + ex.ToString() + "; stackTrace:" + ex.StackTrace);
            }
            return intersection;
        }

        public static XYZ getOrthogonalVectorInPlane(XYZ v)
        {
            XYZ result = new XYZ();
            try
            {
                // Rotates the XY part by +90° counterclockwise and keeps Z. For example, (1,0,0)
                // becomes (0,1,0).
                result = new XYZ(-v.Y, v.X, v.Z);
            }
            catch (Exception ex)
            {

                MessageBox.Show("exception:" + ex.ToString() + "; stackTrace:" + ex.StackTrace);
            }
            return result;
        }

        public static double getPlanarAngle(XYZ v1, XYZ v2)
        {
            double angle = 0;
            try
            {
                // Unsigned angle from 0 to π, taken as the arccosine of the normalised dot
                // product. All three components are used. A zero-length vector gives NaN rather
                // than an exception.
                double dotProduct = v1.DotProduct(v2);
                angle = Math.Acos(dotProduct / (v1.GetLength() * v2.GetLength()));
            }
            catch (Exception ex)
            {

                MessageBox.Show("exception:" + ex.ToString() + "; stackTrace:" + ex.StackTrace);
            }
            return angle;
        }

        public static double getPlanarLength(XYZ vector)
        {
            // Horizontal length, with Z ignored.
            return Math.Sqrt(vector.X * vector.X + vector.Y * vector.Y);
        }
    }

    /// <summary>
    /// One parsed row of the alignment file. The numeric fields keep the raw values as read, while
    /// locationTunnelAxis holds the converted model point in feet.
    /// </summary>
    public class ChainageDataSet
    {
        public static double metersToFeetFactor = 3.280839895;
        public int chainage;
        public double trackAxisE;
        public double trackAxisN;
        public double trackAxisZ;
        public double trackAxisWcb;
        public double trackAxisRadius;
        public double trackAxisGradient;
        public double leftRailCant;
        public double rightRailCant;
        public double totalCant;
        public string walkwaySide;
        public double tunnelHOs;
        public double tunnelVOs;
        public double tunnelVCorrectForBtoB;
        public double bearingOfHOffset;
        public double tunnelAxisE;
        public double tunnelAxisN;
        public double tunnelAxisZ;
        public string segmentName = @"";
        public XYZ locationTunnelAxis;
        public XYZ locationTrackAxis;
        /// <summary>
        /// Set to true only after every required column has parsed and the location has been
        /// computed.
        /// </summary>
        private bool isValid;

        /// <summary>
        /// Parses immediately. Callers check isDataSetValid, because a bad row still produces an
        /// object.
        /// </summary>
        public ChainageDataSet(string line, double basePointEast, double basePointNorth, double basePointZ, double basePointRotation)
        {
            readData(line, basePointEast, basePointNorth, basePointZ, basePointRotation);
        }

        public bool readData(String s, double basePointEast, double basePointNorth, double basePointZ, double basePointRotation)
        {
            isValid = false;
            if (s == null) { return false; }
            try
            {

                // Columns are separated by tabs and at least 20 are required. Columns 0 and 1 are
                // not read. A non-integer chainage such as "12.5" makes the row invalid.
                // double.Parse follows the current culture's decimal separator.
                string[] columns = s.Split('\t');
                if (columns.Length < 20) return false;
                chainage = int.Parse(columns[2].Trim());
                trackAxisE = double.Parse(columns[3].Trim());
                trackAxisN = double.Parse(columns[4].Trim());
                trackAxisZ = double.Parse(columns[5].Trim());
                trackAxisWcb = double.Parse(columns[6].Trim());
                trackAxisRadius = double.Parse(columns[7].Trim());
                trackAxisGradient = double.Parse(columns[8].Trim());
                leftRailCant = double.Parse(columns[9].Trim());
                rightRailCant = double.Parse(columns[10].Trim());
                totalCant = double.Parse(columns[11].Trim());
                walkwaySide = columns[12].Trim();
                tunnelHOs = double.Parse(columns[13].Trim());
                tunnelVOs = double.Parse(columns[14].Trim());
                tunnelVCorrectForBtoB = double.Parse(columns[15].Trim());
                bearingOfHOffset = double.Parse(columns[16].Trim());
                tunnelAxisE = double.Parse(columns[17].Trim());
                tunnelAxisN = double.Parse(columns[18].Trim());
                tunnelAxisZ = double.Parse(columns[19].Trim());

                // Converts metres to feet and subtracts the base point. The plan offset is then
                // rotated about the base point by basePointRotation, using polar form (dTa, at).
                // For example, (xa,ya)=(1,0) with a rotation of π/2 gives (0,1). Elevation is only
                // shifted, not rotated.
                double xa = tunnelAxisE * metersToFeetFactor - basePointEast;
                double ya = tunnelAxisN * metersToFeetFactor - basePointNorth;
                double za = tunnelAxisZ * metersToFeetFactor - basePointZ;
                double dTa = Math.Sqrt(xa * xa + ya * ya);
                double at = Math.Atan2(ya, xa);
                double xt = dTa * Math.Cos(at + basePointRotation);
                double yt = dTa * Math.Sin(at + basePointRotation);
                double zt = za;

                locationTunnelAxis = new XYZ(xt, yt, zt);
                isValid = true;
            }
            catch
            {
                // Any parse failure returns false with isValid still false. Fields that were
                // parsed before the failure keep their values.
                return false;
            }
            return isValid;
        }
        public bool isDataSetValid()
        {
            return isValid;
        }
    }
}
