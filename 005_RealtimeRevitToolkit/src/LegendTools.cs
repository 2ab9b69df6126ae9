/*
 * Places the legend view named "Legend 1" onto sheets A101, A102 and A103, finding each sheet by
 * its number and creating all the viewports inside one transaction.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Linq;

namespace Realtime.Revit.Toolkit
{
    class LegendTools
    {
        public void legendOnSheets(Document doc)
        {
            List<ElementId> sheetIds = new List<ElementId>();
            // Each listed sheet number must exist, because Id is read straight from the
            // FirstOrDefault result.
            sheetIds.Add(new FilteredElementCollector(doc).OfClass(typeof(ViewSheet)).Cast<ViewSheet>().FirstOrDefault(q => q.SheetNumber == "A101").Id);
            sheetIds.Add(new FilteredElementCollector(doc).OfClass(typeof(ViewSheet)).Cast<ViewSheet>().FirstOrDefault(q => q.SheetNumber == "A102").Id);
            sheetIds.Add(new FilteredElementCollector(doc).OfClass(typeof(ViewSheet)).Cast<ViewSheet>().FirstOrDefault(q => q.SheetNumber == "A103").Id);

            // Both the view type and the name must match, and this view must also exist.
            Element legendViewForPlacement = new FilteredElementCollector(doc).OfClass(typeof(View)).Cast<View>().FirstOrDefault(q => q.ViewType == ViewType.Legend && q.Name == "Legend 1");

            using (Transaction tx = new Transaction(doc, "Legends on Sheets"))
            {
                tx.Start();
                foreach (ElementId sheetId in sheetIds)
                {
                    // The same legend view gets one viewport on each sheet, placed at the sheet
                    // origin.
                    Viewport.Create(doc, sheetId, legendViewForPlacement.Id, new XYZ(0, 0, 0));
                }
                
                tx.Commit();
            }
        }
    }
}
