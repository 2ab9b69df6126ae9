/*
 * Creates MEP curve elements in a Revit document: a conduit through either overload of
 * BuildSpaceFrameFromConduit, and a pipe through CreateNewPipe. Each method runs its own
 * FilteredElementCollector queries. It takes the first ConduitType, PipeType, PipingSystemType and
 * Level the collector yields rather than choosing one by name. The conduit methods open and commit
 * their own transaction. CreateNewPipe does not, so Revit requires a transaction to be open
 * already when it is called.
 */
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Realtime.Revit.Toolkit
{
    class SpaceFrameTools
    {
        /// <summary>
        /// Draws a conduit 10 feet long along the X axis, from (0,0,0) to (10,0,0) in Revit
        /// internal units, on the first level found.
        /// </summary>
        public Result BuildSpaceFrameFromConduit(Document pDoc, ref string messages, ElementSet pElements)
        {
            FilteredElementCollector collector = new FilteredElementCollector(pDoc);
            
            collector.OfClass(typeof(Autodesk.Revit.DB.Electrical.ConduitType));
            Autodesk.Revit.DB.Electrical.ConduitType conduitType =
                collector.FirstElement() as Autodesk.Revit.DB.Electrical.ConduitType;
            
            FilteredElementCollector collector1 = new FilteredElementCollector(pDoc);
            collector1.OfClass(typeof(Autodesk.Revit.DB.Level));
            Autodesk.Revit.DB.Level level = collector1.FirstElement() as Autodesk.Revit.DB.Level;

            // Returning Failed with a message before the transaction starts leaves the document
            // unchanged when no conduit type exists.
            if (conduitType == null)
            {
                messages = "The document contains no conduit type.";
                return Result.Failed;
            }

            // Revit rejects element creation outside an open transaction. Commit makes the new
            // conduit permanent as one undo step named createConduit.
            Autodesk.Revit.DB.Transaction tx = new Autodesk.Revit.DB.Transaction(pDoc);
            tx.Start("createConduit");

            Autodesk.Revit.DB.Electrical.Conduit conduit = Autodesk.Revit.DB.Electrical.Conduit.Create(
                pDoc, conduitType.Id, new XYZ(0, 0, 0), new XYZ(10, 0, 0), level.Id);
            
            tx.Commit();

            return Result.Succeeded;
        }

        /// <summary>
        /// Static variant that takes WPF Point3D endpoints and copies X, Y and Z into XYZ
        /// unchanged, so the points must already be in Revit internal units (feet). For example,
        /// (0,0,0) to (5,0,3) gives a sloped conduit about 5.83 feet long.
        /// </summary>
        public static Result BuildSpaceFrameFromConduit(Document pDoc, ref string messages, System.Windows.Media.Media3D.Point3D StartPoint, System.Windows.Media.Media3D.Point3D EndPoint)
        {
            FilteredElementCollector collector = new FilteredElementCollector(pDoc);
            
            collector.OfClass(typeof(Autodesk.Revit.DB.Electrical.ConduitType));
            Autodesk.Revit.DB.Electrical.ConduitType conduitType =
                collector.FirstElement() as Autodesk.Revit.DB.Electrical.ConduitType;
            
            FilteredElementCollector collector1 = new FilteredElementCollector(pDoc);
            collector1.OfClass(typeof(Autodesk.Revit.DB.Level));
            Autodesk.Revit.DB.Level level = collector1.FirstElement() as Autodesk.Revit.DB.Level;

            Autodesk.Revit.DB.Transaction tx = new Autodesk.Revit.DB.Transaction(pDoc);
            tx.Start("createConduit");

            Autodesk.Revit.DB.Electrical.Conduit conduit = Autodesk.Revit.DB.Electrical.Conduit.Create(
                pDoc, conduitType.Id, new XYZ(StartPoint.X, StartPoint.Y, StartPoint.Z), new XYZ(EndPoint.X, EndPoint.Y, EndPoint.Z), level.Id);
            
            tx.Commit();

            return Result.Succeeded;
        }

        /// <summary>
        /// Creates a pipe from (0,0,0) to (10,0,0) and returns it. When the document has no
        /// PipeType, it returns null without creating anything.
        /// </summary>
        public Autodesk.Revit.DB.Plumbing.Pipe CreateNewPipe(Document pDoc)
        {
            FilteredElementCollector collector = new FilteredElementCollector(pDoc);
            collector.OfClass(typeof(Autodesk.Revit.DB.Plumbing.PipeType));
            Autodesk.Revit.DB.Plumbing.PipeType pipeType = collector.FirstElement() as Autodesk.Revit.DB.Plumbing.PipeType;
            
            FilteredElementCollector collector1 = new FilteredElementCollector(pDoc);
            collector1.OfClass(typeof(Autodesk.Revit.DB.Level));
            Autodesk.Revit.DB.Level level = collector1.FirstElement() as Autodesk.Revit.DB.Level;
            
            FilteredElementCollector collector2 = new FilteredElementCollector(pDoc);
            collector2.OfClass(typeof(Autodesk.Revit.DB.Plumbing.PipingSystemType));
            Autodesk.Revit.DB.Plumbing.PipingSystemType pipeSystemType = collector2.FirstElement() as Autodesk.Revit.DB.Plumbing.PipingSystemType;

            Autodesk.Revit.DB.Plumbing.Pipe pipe = null;
            if (pipeType != null)
            {
                Autodesk.Revit.DB.XYZ p1 = new Autodesk.Revit.DB.XYZ(0, 0, 0);
                Autodesk.Revit.DB.XYZ p2 = new Autodesk.Revit.DB.XYZ(10, 0, 0);
                pipe = Autodesk.Revit.DB.Plumbing.Pipe.Create(pDoc, pipeSystemType.Id, pipeType.Id, level.Id, p1, p2);
            }

            return pipe;
        }
    }
}
