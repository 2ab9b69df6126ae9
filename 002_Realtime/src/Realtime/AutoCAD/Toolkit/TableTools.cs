using System.Collections.Generic;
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
    /// Coordinate tables (point number, Northing, Easting, then the area) drawn as rows of text
    /// with their ruling lines, at a point the user picks in the current space.
    /// </summary>
    public class TableTools
    {
        /// <summary>
        /// One row per polyline vertex, numbered as PolylineTools.TextPolylineVertices numbers
        /// them; Northing is Y and Easting is X. pstrTableName names the layer of the table.
        /// </summary>
        public static void CreateTableFromPolylineCoords(Point2dCollection pptsVertices, double pdblArea, string pstrTableName, double pdblScale)
        {
            List<string[]> lstRows = new List<string[]>();
            for (int i = 0; i < pptsVertices.Count; i++)
            {
                if (PolylineTools.IsRepeatedVertex(pptsVertices, i, 0.001)) continue;
                lstRows.Add(new string[] { (lstRows.Count + 1).ToString(), pptsVertices[i].Y.ToString("0.000"), pptsVertices[i].X.ToString("0.000") });
            }
            CreateCoordinateTable(lstRows, pdblArea, pstrTableName, pdblScale);
        }

        /// <summary>
        /// One row per point marked by KrookiTools.MarkCoords. A null list (the viewport pick was
        /// cancelled) draws nothing.
        /// </summary>
        public static void CreateTableFromKrookiCoords(List<KrookiTools.KrookiCoords> plstCoords, double pdblArea, string pstrTableName, double pdblScale)
        {
            if (plstCoords == null) return;
            List<string[]> lstRows = new List<string[]>();
            foreach (KrookiTools.KrookiCoords kc in plstCoords)
            {
                lstRows.Add(new string[] { kc.KrookiCoordNum.ToString(), kc.KrookiCoordNorthing.ToString("0.000"), kc.KrookiCoordEasting.ToString("0.000") });
            }
            CreateCoordinateTable(lstRows, pdblArea, pstrTableName, pdblScale);
        }

        /// <summary>
        /// Draws the header, the rows and the area row downwards from the picked top-left corner.
        /// Text is 2.5 high times pdblScale; columns are 10, 20 and 20 text heights wide.
        /// </summary>
        private static void CreateCoordinateTable(List<string[]> plstRows, double pdblArea, string pstrTableName, double pdblScale)
        {
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            PromptPointResult ppr = ed.GetPoint("\nPick the top left corner of the coordinate table: ");
            if (ppr.Status != PromptStatus.OK) return;

            LayerTools.CreateLayer(db, pstrTableName, 7, "Continuous", true);

            double h = 2.5 * pdblScale;
            double lRowHeight = 2.0 * h;
            double[] lColumnWidths = new double[] { 10.0 * h, 20.0 * h, 20.0 * h };
            double lTableWidth = lColumnWidths[0] + lColumnWidths[1] + lColumnWidths[2];

            List<string[]> lstAll = new List<string[]>();
            lstAll.Add(new string[] { "Point", "Northing", "Easting" });
            lstAll.AddRange(plstRows);
            lstAll.Add(new string[] { "Area", pdblArea.ToString("0.000"), string.Empty });

            Point3d lpntTop = ppr.Value;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    BlockTableRecord btr = tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;

                    for (int r = 0; r < lstAll.Count; r++)
                    {
                        double x = lpntTop.X;
                        double y = lpntTop.Y - (r + 0.5) * lRowHeight;
                        for (int c = 0; c < 3; c++)
                        {
                            if (lstAll[r][c] != string.Empty)
                            {
                                DBText txt = new DBText();
                                txt.SetDatabaseDefaults();
                                txt.TextString = lstAll[r][c];
                                txt.Height = h;
                                txt.Layer = pstrTableName;
                                txt.Justify = AttachmentPoint.MiddleCenter;
                                txt.AlignmentPoint = new Point3d(x + lColumnWidths[c] / 2.0, y, lpntTop.Z);
                                btr.AppendEntity(txt);
                                tr.AddNewlyCreatedDBObject(txt, true);
                            }
                            x += lColumnWidths[c];
                        }
                    }

                    // Ruling: one line above each row and one under the last, then the column edges.
                    double lBottom = lpntTop.Y - lstAll.Count * lRowHeight;
                    for (int r = 0; r <= lstAll.Count; r++)
                    {
                        double y = lpntTop.Y - r * lRowHeight;
                        AddLine(btr, tr, new Point3d(lpntTop.X, y, lpntTop.Z), new Point3d(lpntTop.X + lTableWidth, y, lpntTop.Z), pstrTableName);
                    }
                    double lx = lpntTop.X;
                    for (int c = 0; c <= 3; c++)
                    {
                        AddLine(btr, tr, new Point3d(lx, lpntTop.Y, lpntTop.Z), new Point3d(lx, lBottom, lpntTop.Z), pstrTableName);
                        if (c < 3) lx += lColumnWidths[c];
                    }
                    tr.Commit();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
            }
        }

        private static void AddLine(BlockTableRecord pbtr, Transaction ptr, Point3d ppntStart, Point3d ppntEnd, string pstrLayerName)
        {
            Line ln = new Line(ppntStart, ppntEnd);
            ln.SetDatabaseDefaults();
            ln.Layer = pstrLayerName;
            pbtr.AppendEntity(ln);
            ptr.AddNewlyCreatedDBObject(ln, true);
        }
    }
}
