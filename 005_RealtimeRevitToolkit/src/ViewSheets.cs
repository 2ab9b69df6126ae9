using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using View = Autodesk.Revit.DB.View;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// The sheets and views of a model that can be deleted (templates excluded), as listed in
    /// the sheet-set dialog.
    /// </summary>
    public class ViewSheets
    {
        public ViewSheets(Document pDoc)
        {
            Document = pDoc;
            Views = new FilteredElementCollector(pDoc).OfClass(typeof(View)).Cast<View>()
                .Where(v => !v.IsTemplate)
                .OrderBy(v => v is ViewSheet ? 0 : 1).ThenBy(v => v.ViewType.ToString()).ThenBy(v => v.Name)
                .ToList();
        }

        public Document Document { get; private set; }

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

        /// <summary>
        /// Deletes every listed sheet and view except the keepers; those Revit refuses to delete
        /// (the active view) are skipped. Returns the number deleted.
        /// </summary>
        public int DeleteAllExcept(ICollection<ElementId> pKeepIds)
        {
            int lintCount = 0;
            using (Transaction t = new Transaction(Document, "Delete Sheets and Views except Keepers"))
            {
                t.Start();
                foreach (View v in Views)
                {
                    if (pKeepIds.Contains(v.Id) || Document.GetElement(v.Id) == null)
                        continue;
                    try
                    {
                        Document.Delete(v.Id);
                        lintCount += 1;
                    }
                    catch (Exception)
                    {
                    }
                }
                t.Commit();
            }
            return lintCount;
        }
    }
}
