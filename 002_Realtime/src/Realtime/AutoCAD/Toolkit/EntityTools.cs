/*
 * Helpers that build or inspect drawing entities in the active document. getType reports the
 * runtime class of a picked object. CreateCircle and CreateMline each add a new entity to the
 * drawing inside their own transaction. CreateSquareOfLines only builds Line objects in memory and
 * leaves adding them to a database to the caller.
 */
using System;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Realtime.Common.Toolkit;

namespace Realtime.AutoCAD.Toolkit
{
    class EntityTools
    {
        public static void getType()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            // A nested pick can reach an entity inside a block reference, so the reported type is
            // that of the innermost object under the pick point, not of the block.
            PromptNestedEntityOptions peo = new PromptNestedEntityOptions("\nSelect nested object to get type");
            PromptEntityResult per = ed.GetNestedEntity(peo);

            if (per.Status != PromptStatus.OK)
                return;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // GetType on the opened object gives its managed wrapper class, for example Circle
                // or Line, which WriteMessage formats into the {0} slot.
                ed.WriteMessage("\nType of object is: {0}",
                                tr.GetObject(per.ObjectId, OpenMode.ForRead).GetType());
            }
        }

        public static ObjectId CreateCircle(Point3d ppntCenter, double pdblRadius, string pstrLayerName, short pshtLayerColorACI)
        {
            Document curDoc = Application.DocumentManager.MdiActiveDocument;
            Editor docEditor = curDoc.Editor;
            Database docDatabase = curDoc.Database;
            // Stays the null id unless AppendEntity runs, so the caller gets a null id when the
            // circle could not be added.
            ObjectId objId = new ObjectId();

            // A +Z normal makes the circle lie in a plane parallel to XY through ppntCenter.
            Vector3d cirNormal = new Vector3d(0.0, 0.0, 1.0);

            using (Transaction docTrans = docDatabase.TransactionManager.StartTransaction())
            {

                try
                {
                    Circle circleObj = new Circle(ppntCenter, cirNormal, pdblRadius);
                    // CreateLayer supplies the layer with the given colour index and CONTINUOUS
                    // linetype, and the circle is placed on whatever id it returns.
                    circleObj.LayerId = LayerTools.CreateLayer(docDatabase, pstrLayerName, pshtLayerColorACI, "CONTINUOUS", true);


                    //Assign the new circle to the current space
                    BlockTableRecord doc_BlockTable = docTrans.GetObject(docDatabase.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;

                    //Assign circle to its <BlockTableRecord>
                    objId = doc_BlockTable.AppendEntity(circleObj);

                    //Tell transaction about the new circle entity
                    docTrans.AddNewlyCreatedDBObject(circleObj, true);

                }
                catch (Autodesk.AutoCAD.Runtime.Exception excp)
                {
                    System.Windows.Forms.MessageBox.Show(UtilityLibrary.ErrorMessage(excp, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), docDatabase.Filename.ToString()), "Error");

                }
                finally
                {
                    // Committing in finally means the transaction is committed even after a caught
                    // exception, so steps that finished before it are kept.
                    docTrans.Commit();
                }
            }
            return objId;
        }

        public static void CreateMline()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                Mline mline = new Mline();
                // Uses the drawing's current multiline style. The three fixed vertices below give
                // two segments, from (0,0) to (10,10) and on to (20,10).
                mline.Style = db.CmlstyleID;

                Vector3d zAxis = Vector3d.ZAxis;
                mline.Normal = zAxis;

                mline.AppendSegment(new Point3d(0, 0, 0));
                mline.AppendSegment(new Point3d(10, 10, 0));
                mline.AppendSegment(new Point3d(20, 10, 0));

                // Unlike CreateCircle, the multiline always goes to model space, whichever space
                // is current.
                ObjectId btrId = SymbolUtilityServices.GetBlockModelSpaceId(db);
                BlockTableRecord model = trans.GetObject(btrId, OpenMode.ForWrite) as BlockTableRecord;
                model.AppendEntity(mline);

                trans.AddNewlyCreatedDBObject(mline, true);
                trans.Commit();
            }
        }

        /// <summary>
        /// size is half the side length: size 2 gives corners (-2,-2), (2,-2), (2,2) and (-2,2), a
        /// square 4 units wide centred on the origin. The returned lines are not in any database,
        /// so the caller must append or dispose them.
        /// </summary>
        public static DBObjectCollection CreateSquareOfLines(double size)
        {
            DBObjectCollection pntCollection = new DBObjectCollection();

            Point3d[] pnts = new Point3d[]
            {
            new Point3d(-size, -size, 0),
            new Point3d(size, -size, 0),
            new Point3d(size, size, 0),
            new Point3d(-size, size, 0)
            };

            int upper = pnts.GetUpperBound(0);
            for (int i = 0; i <= upper; i++)
            {
                // upper is 3, so at i=3 next wraps to 0 and the fourth line runs from (-size,size)
                // back to (-size,-size), closing the square.
                int next = (i == upper ? 0 : i + 1);
                Line line = new Line(pnts[i], pnts[next]);
                pntCollection.Add(line);
            }

            return pntCollection;
        }
    }
}
