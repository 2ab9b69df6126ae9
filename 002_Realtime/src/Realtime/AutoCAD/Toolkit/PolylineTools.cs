using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Realtime.Common.Toolkit;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Vertices, area and centroid of lightweight polylines, and the labels and area fields drawn
    /// from them (RTP2T, RTPFA, RTVID and the Krooki commands).
    /// </summary>
    public class PolylineTools
    {
        #region Geometry

        /// <summary>
        /// The polyline's vertices in order; empty when the id is not a polyline.
        /// </summary>
        public static Point2dCollection GetPolylineVertices(ObjectId poidPolyline)
        {
            Point2dCollection lptsVertices = new Point2dCollection();
            using (Transaction tr = poidPolyline.Database.TransactionManager.StartTransaction())
            {
                Polyline pl = tr.GetObject(poidPolyline, OpenMode.ForRead) as Polyline;
                if (pl != null)
                {
                    for (int i = 0; i < pl.NumberOfVertices; i++)
                        lptsVertices.Add(pl.GetPoint2dAt(i));
                }
                tr.Commit();
            }
            return lptsVertices;
        }

        /// <summary>
        /// The area the polyline encloses, in drawing units squared (0 when the id is not a
        /// polyline); with pblnRound it is rounded to two decimals.
        /// </summary>
        public static double GetPolylineArea(ObjectId poidPolyline, bool pblnRound)
        {
            double ldblArea = 0.0;
            using (Transaction tr = poidPolyline.Database.TransactionManager.StartTransaction())
            {
                Polyline pl = tr.GetObject(poidPolyline, OpenMode.ForRead) as Polyline;
                if (pl != null) ldblArea = pl.Area;
                tr.Commit();
            }
            return pblnRound ? Math.Round(ldblArea, 2) : ldblArea;
        }

        /// <summary>
        /// The centre of gravity of the enclosed area, at the polyline's elevation; for a polyline
        /// without area, the mean of its vertices.
        /// </summary>
        public static Point3d GetPolylineCentroid(ObjectId poidPolyline)
        {
            double ldblElevation = 0.0;
            using (Transaction tr = poidPolyline.Database.TransactionManager.StartTransaction())
            {
                Polyline pl = tr.GetObject(poidPolyline, OpenMode.ForRead) as Polyline;
                if (pl != null) ldblElevation = pl.Elevation;
                tr.Commit();
            }

            Point2dCollection pts = GetPolylineVertices(poidPolyline);
            if (pts.Count == 0) return new Point3d(0, 0, ldblElevation);

            double ldblArea = GetSignedArea(pts);
            double cx = 0.0;
            double cy = 0.0;
            if (Math.Abs(ldblArea) > 1e-12)
            {
                for (int i = 0; i < pts.Count; i++)
                {
                    Point2d p0 = pts[i];
                    Point2d p1 = pts[(i + 1) % pts.Count];
                    double lcross = p0.X * p1.Y - p1.X * p0.Y;
                    cx += (p0.X + p1.X) * lcross;
                    cy += (p0.Y + p1.Y) * lcross;
                }
                cx /= 6.0 * ldblArea;
                cy /= 6.0 * ldblArea;
            }
            else
            {
                foreach (Point2d p in pts)
                {
                    cx += p.X / pts.Count;
                    cy += p.Y / pts.Count;
                }
            }
            return new Point3d(cx, cy, ldblElevation);
        }

        private static double GetSignedArea(Point2dCollection pts)
        {
            double ldblSum = 0.0;
            for (int i = 0; i < pts.Count; i++)
            {
                Point2d p0 = pts[i];
                Point2d p1 = pts[(i + 1) % pts.Count];
                ldblSum += p0.X * p1.Y - p1.X * p0.Y;
            }
            return ldblSum / 2.0;
        }

        #endregion

        #region Labels

        /// <summary>
        /// Numbers the vertices 1, 2, 3... with a text beside each, on the layer pstrLayerName
        /// (created when missing). A vertex closer than pdblTolerance to the one before it (or, for
        /// the last, to the first) is the same point and gets no number, so the numbers match the
        /// rows of the coordinate table. The labels sit pdblScale units up and right of their
        /// vertex; their height is 2.5, times pdblScale when pblnTextScale is set.
        /// </summary>
        public static void TextPolylineVertices(Point2dCollection pptsVertices, double pdblTolerance, string pstrLayerName, bool pblnTextScale, double pdblScale)
        {
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            LayerTools.CreateLayer(db, pstrLayerName, 7, "Continuous", true);

            double ldblHeight = pblnTextScale ? 2.5 * pdblScale : 2.5;
            int lintNumber = 0;
            for (int i = 0; i < pptsVertices.Count; i++)
            {
                if (IsRepeatedVertex(pptsVertices, i, pdblTolerance)) continue;
                lintNumber++;
                Point3d lpntLabel = new Point3d(pptsVertices[i].X + pdblScale, pptsVertices[i].Y + pdblScale, 0.0);
                TextTools.CreateTextSingle(lpntLabel, AttachmentPoint.BottomLeft, db.Textstyle, ldblHeight, lintNumber.ToString(), pstrLayerName);
            }
        }

        /// <summary>
        /// True when vertex i repeats the previous vertex, or is the last and repeats the first.
        /// </summary>
        public static bool IsRepeatedVertex(Point2dCollection pptsVertices, int i, double pdblTolerance)
        {
            if (i > 0 && pptsVertices[i].GetVectorTo(pptsVertices[i - 1]).Length < pdblTolerance) return true;
            return i > 0 && i == pptsVertices.Count - 1 && pptsVertices[i].GetVectorTo(pptsVertices[0]).Length < pdblTolerance;
        }

        /// <summary>
        /// Asks for a polyline and numbers its vertices on the current layer.
        /// </summary>
        public static void IDPolylineVertices()
        {
            ObjectId oidPoly = SelectionTools.GetObjectId("Select polyline to ID", "Must be a polyline", typeof(Polyline));
            if (oidPoly == ObjectId.Null) return;

            string lstrLayerName = (string)AcApp.GetSystemVariable("CLAYER");
            TextPolylineVertices(GetPolylineVertices(oidPoly), 0.001, lstrLayerName, false, 1.0);
        }

        /// <summary>
        /// Asks for a polyline and a point, and places there an MText holding a field that shows
        /// the polyline's area (two decimals), so the text follows later edits of the polyline.
        /// </summary>
        public static void AddAreaField()
        {
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            ObjectId oidPoly = SelectionTools.GetObjectId("Select polyline for the area field", "Must be a polyline", typeof(Polyline));
            if (oidPoly == ObjectId.Null) return;

            PromptPointResult ppr = ed.GetPoint("\nPick the area text location: ");
            if (ppr.Status != PromptStatus.OK) return;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    BlockTableRecord btr = tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;
                    MText mt = new MText();
                    mt.SetDatabaseDefaults();
                    mt.Location = ppr.Value;
                    btr.AppendEntity(mt);
                    tr.AddNewlyCreatedDBObject(mt, true);

                    Field fld = new Field("%<\\AcObjProp Object(%<\\_ObjId " + oidPoly.OldIdPtr.ToInt64().ToString() + ">%).Area \\f \"%lu2%pr2\">%");
                    fld.Evaluate();
                    mt.SetField(fld);
                    tr.AddNewlyCreatedDBObject(fld, true);
                    tr.Commit();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
            }
        }

        #endregion
    }
}
