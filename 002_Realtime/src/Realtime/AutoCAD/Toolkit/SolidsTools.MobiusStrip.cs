using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Realtime.AutoCAD.Toolkit
{
    internal partial class SolidsTools
    {
        /// <summary>
        /// Adds a Mobius strip to model space as a polyface mesh: a band of width 6 turning half a
        /// turn around a circle of radius 10, so its two edges join into one.
        /// </summary>
        public static void createMobiusStrip()
        {
            const double ldblRadius = 10.0;
            const double ldblHalfWidth = 3.0;
            const int lintSegments = 48;

            Database acCurDb = HostApplicationServices.WorkingDatabase;
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                BlockTable acBlkTbl = acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForRead) as BlockTable;
                BlockTableRecord acBlkTblRec = acTrans.GetObject(acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                PolyFaceMesh pFaceMesh = new PolyFaceMesh();
                pFaceMesh.SetDatabaseDefaults();
                // The mesh must be in the database before vertices can be appended to it.
                acBlkTblRec.AppendEntity(pFaceMesh);

                // Two vertices per segment, one on each edge of the band; vertex indices start at 1.
                for (int i = 0; i < lintSegments; i++)
                {
                    double u = 2.0 * Math.PI * i / lintSegments;
                    foreach (double v in new double[] { -ldblHalfWidth, ldblHalfWidth })
                    {
                        double r = ldblRadius + v * Math.Cos(u / 2.0);
                        PolyFaceMeshVertex meshVertex = new PolyFaceMeshVertex(new Point3d(r * Math.Cos(u), r * Math.Sin(u), v * Math.Sin(u / 2.0)));
                        pFaceMesh.AppendVertex(meshVertex);
                        acTrans.AddNewlyCreatedDBObject(meshVertex, true);
                    }
                }

                for (int i = 0; i < lintSegments; i++)
                {
                    short v1 = (short)(2 * i + 1);
                    short v2 = (short)(2 * i + 2);
                    short v3;
                    short v4;
                    if (i + 1 < lintSegments)
                    {
                        v3 = (short)(2 * i + 4);
                        v4 = (short)(2 * i + 3);
                    }
                    else
                    {
                        // After the half turn the band's edges have swapped, so the last face joins
                        // each edge to the other edge of the first segment.
                        v3 = 1;
                        v4 = 2;
                    }
                    FaceRecord faceRecord = new FaceRecord(v1, v2, v3, v4);
                    pFaceMesh.AppendFaceRecord(faceRecord);
                    acTrans.AddNewlyCreatedDBObject(faceRecord, true);
                }

                acTrans.AddNewlyCreatedDBObject(pFaceMesh, true);
                acTrans.Commit();
            }
        }
    }
}
