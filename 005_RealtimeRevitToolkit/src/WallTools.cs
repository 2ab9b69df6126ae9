using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

namespace Realtime.Revit.Toolkit
{
    public static class WallTools
    {
        /// <summary>
        /// The walls whose base offset (internal units, feet) is greater than (">") or less than
        /// ("&lt;") the value.
        /// </summary>
        public static IList<ElementId> GetWallsWithBaseOffset(Document pDoc, double pdblBaseOffset, string pstrTest)
        {
            List<ElementId> lIds = new List<ElementId>();
            foreach (Wall w in new FilteredElementCollector(pDoc).OfClass(typeof(Wall)).Cast<Wall>())
            {
                Parameter p = w.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET);
                if (p == null)
                    continue;
                double ldblOffset = p.AsDouble();
                if ((pstrTest == "<" && ldblOffset < pdblBaseOffset) || (pstrTest != "<" && ldblOffset > pdblBaseOffset))
                    lIds.Add(w.Id);
            }
            return lIds;
        }
    }
}
