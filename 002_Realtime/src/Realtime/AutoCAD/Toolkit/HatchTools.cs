using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Realtime.Common.Toolkit;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Hatches closed outlines (the Krooki area polygons).
    /// </summary>
    public class HatchTools
    {
        /// <summary>
        /// Adds a solid hatch inside the boundary, in the same space as the boundary, on the layer
        /// poidLayer. The hatch is associative, so it follows later edits of the outline.
        /// </summary>
        public static ObjectId createHatchPolygon(ObjectId poidBoundary, ObjectId poidLayer)
        {
            ObjectId loidHatch = ObjectId.Null;
            Database db = poidBoundary.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    Entity boundary = tr.GetObject(poidBoundary, OpenMode.ForRead) as Entity;
                    BlockTableRecord btr = tr.GetObject(boundary.OwnerId, OpenMode.ForWrite) as BlockTableRecord;

                    Hatch hatch = new Hatch();
                    hatch.SetDatabaseDefaults();
                    hatch.LayerId = poidLayer;
                    loidHatch = btr.AppendEntity(hatch);
                    tr.AddNewlyCreatedDBObject(hatch, true);

                    hatch.SetHatchPattern(HatchPatternType.PreDefined, "SOLID");
                    hatch.Associative = true;
                    hatch.AppendLoop(HatchLoopTypes.Outermost, new ObjectIdCollection(new ObjectId[] { poidBoundary }));
                    hatch.EvaluateHatch(true);
                    tr.Commit();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception ex)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
            }
            return loidHatch;
        }
    }
}
