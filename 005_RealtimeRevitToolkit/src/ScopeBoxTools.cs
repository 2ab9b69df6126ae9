/*
 * Collects scope boxes, creates isometric 3D views, builds a section-boxed 3D view per level, and
 * copies scope boxes from another open document. The static getters log a failure and return null.
 * The view methods use the first 3D view family type found.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Visual;
using Autodesk.Revit.UI;
using Realtime.Common.Forms;
using SimpleLogger;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using Application = Autodesk.Revit.ApplicationServices.Application;

namespace Realtime.Revit.Toolkit
{
  class ScopeBoxTools
  {
    public static List<Element> GetScopeBoxes(Document pDoc)
    {
      List<Element> collcol = null;
      try
      {
        FilteredElementCollector col3 = new FilteredElementCollector(pDoc);
        collcol = col3.OfCategory(BuiltInCategory.OST_VolumeOfInterest).WhereElementIsNotElementType().ToList();
      }
      catch (System.Exception ex)
      {
        SimpleLog.Log(ex, true);
      }
      return collcol;
    }
    public static ICollection<ElementId> GetScopeBoxIds(Document pDoc)
    {
      ICollection<ElementId> collcol = null;
      try
      {
        FilteredElementCollector col3 = new FilteredElementCollector(pDoc);
        collcol = col3.OfCategory(BuiltInCategory.OST_VolumeOfInterest).WhereElementIsNotElementType().ToElementIds();
      }
      catch (System.Exception ex)
      {
        SimpleLog.Log(ex, true);
      }
      return collcol;
    }
    public void Create3DView(Document pDoc)
    {

      // First throws if the document has no 3D view family type.
      ViewFamilyType vft = new FilteredElementCollector(pDoc)
      .OfClass(typeof(ViewFamilyType))
      .Cast<ViewFamilyType>()
      .Where(v => v.ViewFamily == ViewFamily.ThreeDimensional).First();
      using (Transaction trans = new Transaction(pDoc, "Create view"))
      {
        trans.Start();
        View3D.CreateIsometric(pDoc, vft.Id);
        trans.Commit();
      }
    }
    public void Create3DViewsWithSectionBox(Document pDoc)
    {
      UIDocument uidoc = new UIDocument(pDoc);

      // Sorting by elevation lets each level's box reach up to the next level above it.
      IList<Level> levels = new FilteredElementCollector(pDoc)
        .OfClass(typeof(Level))
        .Cast<Level>()
        .OrderBy(l => l.Elevation).ToList();

      ViewFamilyType vft = new FilteredElementCollector(pDoc)
        .OfClass(typeof(ViewFamilyType))
        .Cast<ViewFamilyType>()
        .Where(v => v.ViewFamily == ViewFamily.ThreeDimensional).First();
      // The one transaction object is started and committed once per level, so each view is a
      // separate undo step named by SetName.
      using (Transaction trans = new Transaction(pDoc, "Create view"))
      {
        int index = 0;
        foreach (Level level in levels)
        {
          trans.Start();
          View3D view3D = View3D.CreateIsometric(pDoc, vft.Id);
          view3D.Name = level.Name + " Section Box";
          trans.SetName("Create view " + view3D.Name);
          BoundingBoxXYZ bb = new BoundingBoxXYZ();
          // X and Y bounds are fixed values in Revit's internal feet; only Z follows the levels.
          bb.Min = new XYZ(-50, -100, level.Elevation);
          double topelev = 0;
          // The box top is the next level's elevation, and the highest level gets its own
          // elevation plus 10. For example, levels at 0, 12 and 24 give boxes 0–12, 12–24 and
          // 24–34.
          if (levels.Count > index + 1)
          {
            topelev = levels.ElementAt(index + 1).Elevation;
          }
          else
          {
            topelev = level.Elevation + 10;
          }
          bb.Max = new XYZ(200, 125, topelev);
          view3D.SetSectionBox(bb);
          trans.Commit();
          // The view is activated after each commit, so every new view opens in turn.
          uidoc.ActiveView = view3D;
          index++;
        }
      }
    }
    public void CopyScopeBoxBtwDoc(Document pDoc, Application app)
    {
      string filename = "scope boxes.rvt";
      // Matching is by path suffix, so the first open document whose path ends with this name is
      // used.
      Document doctoCopyFrom = app.Documents.Cast<Document>().FirstOrDefault(q => q.PathName.EndsWith(filename));
      if (doctoCopyFrom == null)
      {
        TaskDialog.Show("Error", "No open document named " + filename);
        return;
      }

      // No type filter is applied, so every element in the source's scope box category is copied,
      // and the identity transform keeps coordinates unchanged.
      ICollection<ElementId> ids = new FilteredElementCollector(doctoCopyFrom)
        .OfCategory(BuiltInCategory.OST_VolumeOfInterest)
        .ToElementIds();

      using (Transaction trans = new Transaction(pDoc, "Copy Scope Box from " + filename))
      {
        trans.Start();
        ElementTransformUtils.CopyElements(doctoCopyFrom, ids, pDoc, Transform.Identity, new CopyPasteOptions());
        trans.Commit();
      }
    }
  }
}
