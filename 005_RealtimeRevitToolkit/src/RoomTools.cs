using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Realtime.Revit.Toolkit
{
    public static class RoomTools
    {
        /// <summary>
        /// Deletes every room of the model; the caller holds the transaction.
        /// </summary>
        public static Result DeleteRooms(Document pDoc, out string pstrMsg)
        {
            // The ids are copied to a list before any delete, so the loop never walks a collector
            // while the model changes; the count is of ids collected.
            IList<ElementId> lIds = new FilteredElementCollector(pDoc).OfCategory(BuiltInCategory.OST_Rooms).WhereElementIsNotElementType().ToElementIds().ToList();
            foreach (ElementId id in lIds)
            {
                pDoc.Delete(id);
            }
            pstrMsg = "Total Rooms deleted [" + lIds.Count.ToString() + "]";
            return Result.Succeeded;
        }
    }
}
