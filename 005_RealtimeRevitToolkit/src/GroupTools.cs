using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;

namespace Realtime.Revit.Toolkit
{
    public static class GroupTools
    {
        /// <summary>
        /// Groups the elements drawn in the active view (the cleaned drawing of a drafting view)
        /// and names the group type; null when there is nothing to group or grouping fails.
        /// </summary>
        public static Group MakeGroup(Document pDoc, string pstrGroupName)
        {
            View lView = pDoc.ActiveView;
            List<ElementId> lIds = new FilteredElementCollector(pDoc, lView.Id).WhereElementIsNotElementType()
                .Where(e => e.OwnerViewId == lView.Id && !IsInGroup(pDoc, e)).Select(e => e.Id).ToList();
            if (lIds.Count == 0)
                return null;

            using (Transaction t = new Transaction(pDoc, "Make Group"))
            {
                try
                {
                    t.Start();
                    Group lGroup = pDoc.Create.NewGroup(lIds);
                    lGroup.GroupType.Name = pstrGroupName;
                    t.Commit();
                    return lGroup;
                }
                catch (System.Exception)
                {
                    if (t.HasStarted()) t.RollBack();
                    return null;
                }
            }
        }

        public static bool IsInGroup(Document pDoc, Element pElement)
        {
            return pElement.GroupId != null && pElement.GroupId != ElementId.InvalidElementId;
        }
    }
}
