using System.Linq;

using Autodesk.Revit.DB;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Creates printable sheets for a sheet list (MDI import).
    /// </summary>
    public static class _ViewSheetsCreatePrintable
    {
        /// <summary>
        /// Creates the sheet with the title block, number and name (ViewTools.GenerateSheet). A
        /// placeholder sheet of the same number is replaced by it. Returns the new sheet's id, or
        /// null when it cannot be made.
        /// </summary>
        public static ElementId CreateSheetViaPlaceholder(Document pDoc, string pstrSheetNumber, string pstrSheetName, FamilySymbol pTitleBlock)
        {
            ViewSheet lPlaceholder = new FilteredElementCollector(pDoc).OfClass(typeof(ViewSheet)).Cast<ViewSheet>()
                .FirstOrDefault(s => s.IsPlaceholder && s.SheetNumber == pstrSheetNumber);
            if (lPlaceholder != null)
            {
                using (Transaction t = new Transaction(pDoc, "Delete Placeholder " + pstrSheetNumber))
                {
                    t.Start();
                    pDoc.Delete(lPlaceholder.Id);
                    t.Commit();
                }
            }
            return ViewTools.GenerateSheet(pDoc, pstrSheetNumber, pstrSheetName, pTitleBlock);
        }
    }
}
