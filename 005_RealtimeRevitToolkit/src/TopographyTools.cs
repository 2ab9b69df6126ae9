using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace Realtime.Revit.Toolkit
{
    public static class TopographyTools
    {
        /// <summary>
        /// Lowers the points of a picked topography that lie under a picked floor to the floor's
        /// underside.
        /// </summary>
        public static void AlignTopo(UIDocument puiDoc)
        {
            Document doc = puiDoc.Document;
            Floor lFloor;
            TopographySurface lTopo;
            try
            {
                // The floor is picked first, then the topography; an element of the wrong kind
                // gives null through the cast and is caught below.
                lFloor = doc.GetElement(puiDoc.Selection.PickObject(ObjectType.Element, "Pick the Floor")) as Floor;
                lTopo = doc.GetElement(puiDoc.Selection.PickObject(ObjectType.Element, "Pick the Topography")) as TopographySurface;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return;
            }
            if (lFloor == null || lTopo == null)
            {
                MessageBox.Show("Pick a Floor and then a Topography surface", "Error");
                return;
            }

            BoundingBoxXYZ bb = lFloor.get_BoundingBox(null);
            double ldblUnderside = bb.Min.Z;
            // Only points inside the floor's box in plan and above its bottom are moved; points at
            // or below the underside are left alone.
            IList<XYZ> lPoints = lTopo.GetPoints()
                .Where(p => p.X >= bb.Min.X && p.X <= bb.Max.X && p.Y >= bb.Min.Y && p.Y <= bb.Max.Y && p.Z > ldblUnderside)
                .ToList();
            // With nothing to lower, no edit scope or transaction is opened.
            if (lPoints.Count == 0)
                return;

            // Topography points can only change inside an edit scope; the transaction nests in it
            // and must commit before the scope does.
            using (TopographyEditScope lScope = new TopographyEditScope(doc, "Trim Topography to Floor"))
            {
                lScope.Start(lTopo.Id);
                using (Transaction t = new Transaction(doc, "Trim Topography to Floor"))
                {
                    t.Start();
                    lTopo.ChangePointsElevation(lPoints, ldblUnderside);
                    t.Commit();
                }
                lScope.Commit(new TopoFailuresPreprocessor());
            }
        }

        private class TopoFailuresPreprocessor : IFailuresPreprocessor
        {
            /// <summary>
            /// Continue hands any warnings to Revit's default handling so the scope can still
            /// commit.
            /// </summary>
            public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
            {
                return FailureProcessingResult.Continue;
            }
        }
    }
}
