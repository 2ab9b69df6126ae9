using System;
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
        /// Creates the sheet with the title block, number and name. A placeholder sheet of the same
        /// number is replaced by it. Returns the new sheet's id, or null when it cannot be made.
        /// </summary>
        public static ElementId CreateSheetViaPlaceholder(Document pDoc, string pstrSheetNumber, string pstrSheetName, FamilySymbol pTitleBlock)
        {
            using (Transaction t = new Transaction(pDoc, "Create Sheet " + pstrSheetNumber))
            {
                try
                {
                    t.Start();
                    ViewSheet lPlaceholder = new FilteredElementCollector(pDoc).OfClass(typeof(ViewSheet)).Cast<ViewSheet>()
                        .FirstOrDefault(s => s.IsPlaceholder && s.SheetNumber == pstrSheetNumber);
                    if (lPlaceholder != null)
                        pDoc.Delete(lPlaceholder.Id);

                    ViewSheet lSheet = ViewSheet.Create(pDoc, pTitleBlock == null ? ElementId.InvalidElementId : pTitleBlock.Id);
                    lSheet.SheetNumber = pstrSheetNumber;
                    lSheet.Name = pstrSheetName;
                    t.Commit();
                    return lSheet.Id;
                }
                catch (Exception ex)
                {
                    SimpleLogger.SimpleLog.Log(ex);
                    if (t.HasStarted()) t.RollBack();
                    return null;
                }
            }
        }
    }
}
