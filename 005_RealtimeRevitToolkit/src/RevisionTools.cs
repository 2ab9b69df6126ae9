/*
 * Deletes every revision in the document except the first one the collector returns, all in one
 * transaction. With no revisions, First throws before anything is deleted.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;


namespace Realtime.Revit.Toolkit
{
  class RevisionTools
  {
    public void DeleteRevisions(Document doc)
    {
      ICollection<ElementId> ids = new FilteredElementCollector(doc)
        .OfClass(typeof(Revision))
        .ToElementIds();
      ids.Remove(ids.First());
      using (Transaction t = new Transaction(doc, "Delete Revisions"))
      {
        t.Start();
        doc.Delete(ids);
        t.Commit();
      }
    }
  }
}
