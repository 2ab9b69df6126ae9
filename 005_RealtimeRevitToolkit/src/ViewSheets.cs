using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using View = Autodesk.Revit.DB.View;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// The sheets and views of a model (templates too, since the delete takes every view not
    /// kept), as listed in the sheet-set dialog.
    /// </summary>
    public class ViewSheets
    {
        public ViewSheets(Document pDoc)
        {
            Views = new FilteredElementCollector(pDoc).OfClass(typeof(View)).Cast<View>()
                .OrderBy(v => v is ViewSheet ? 0 : 1).ThenBy(v => v.ViewType.ToString()).ThenBy(v => v.Name)
                .ToList();
        }

        public List<View> Views { get; private set; }

        /// <summary>
        /// "Sheet: A101 - Plans" or "FloorPlan: Level 1".
        /// </summary>
        public static string GetDisplayName(View pView)
        {
            ViewSheet lSheet = pView as ViewSheet;
            if (lSheet != null)
                return "Sheet: " + lSheet.SheetNumber + " - " + lSheet.Name;
            return pView.ViewType.ToString() + ": " + pView.Name;
        }
    }
}
