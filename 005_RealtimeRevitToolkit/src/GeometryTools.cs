/*
 * Draws a flat boardwalk outline as model lines inside one committed transaction. Its millimetre
 * sizes are converted to feet first, then one sketch plane is created on the XY plane through the
 * origin, and four lines are added per board rectangle.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Realtime.Revit.Toolkit
{
    public static class GeometryTools
    {
        /// <summary>
        /// Draws a boardwalk in model lines at the origin: twenty 1200 x 150 mm boards laid side
        /// by side with 10 mm gaps.
        /// </summary>
        public static Result BuildBoardWalk(Document pDoc)
        {
            // Revit works internally in feet, and 304.8 mm make one foot, so 1200 mm becomes about
            // 3.937 ft.
            const double ldblMmToFeet = 1.0 / 304.8;
            double ldblLength = 1200 * ldblMmToFeet;
            double ldblWidth = 150 * ldblMmToFeet;
            double ldblGap = 10 * ldblMmToFeet;

            using (Transaction t = new Transaction(pDoc, "Build Boardwalk"))
            {
                t.Start();
                // The plane's normal is Z through the origin, and every point below has z = 0, so
                // all the lines lie on this one sketch plane.
                SketchPlane lSketchPlane = SketchPlane.Create(pDoc, pDoc.Application.Create.NewPlane(XYZ.BasisZ, XYZ.Zero));
                for (int i = 0; i < 20; i++)
                {
                    // Boards step along X by width plus gap, 160 mm each: board 1 starts at 160
                    // mm, board 19 starts at 3040 mm, so the last board ends at 3190 mm.
                    double x0 = i * (ldblWidth + ldblGap);
                    double x1 = x0 + ldblWidth;
                    XYZ p0 = new XYZ(x0, 0, 0);
                    XYZ p1 = new XYZ(x1, 0, 0);
                    XYZ p2 = new XYZ(x1, ldblLength, 0);
                    XYZ p3 = new XYZ(x0, ldblLength, 0);
                    pDoc.Create.NewModelCurve(Line.CreateBound(p0, p1), lSketchPlane);
                    pDoc.Create.NewModelCurve(Line.CreateBound(p1, p2), lSketchPlane);
                    pDoc.Create.NewModelCurve(Line.CreateBound(p2, p3), lSketchPlane);
                    pDoc.Create.NewModelCurve(Line.CreateBound(p3, p0), lSketchPlane);
                }
                t.Commit();
            }
            return Result.Succeeded;
        }
    }
}
