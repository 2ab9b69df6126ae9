/*
 * Workset helpers for a Revit document. SetGridWorkset moves all grids and levels to the user
 * workset whose name contains "Shared Levels and Grids". SetElementWorkset lets the user pick an
 * element, writes to its workset parameter and shows the id before and after. ViewWorksetIso
 * creates one isometric 3D view per user workset with that workset's elements isolated.
 * WorksetElementCount shows counts of non-type elements per user workset. Worksets are assigned by
 * writing the integer workset id to ELEM_PARTITION_PARAM, and each change runs in its own
 * transaction.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Collections.Generic;
using System.Linq;

namespace Realtime.Revit.Toolkit
{
    internal class WorksetTools
    {
        //***Workset tools***
        //  In Revit workset tools is a tool that allows for worksets and workset items to be changed.
        // In can set grid or individual items to a particular workset.
        // It can also isolate workset views and create a workset report.
        public void SetGridWorkset(Document doc)
        { 
            // Only user worksets are considered, not family, view or standard worksets.
            IList<Workset> source = new FilteredWorksetCollector(doc).OfKind(WorksetKind.UserWorkset).ToWorksets();
            int worksetid = 0;
            // If several names contain the text, the last match in collector order wins.
            foreach (Workset w in source)
            {
                if (w.Name.Contains("Shared Levels and Grids"))
                {
                    worksetid = w.Id.IntegerValue;
                }
            }
            // 0 means no workset name matched, and the method returns before opening a
            // transaction.
            if (worksetid == 0)
            {
                return;
            }

            // Grids and levels are merged into one list so a single loop moves both.
            List<Element> gridsAndLevels = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_Grids).ToList<Element>();
            List<Element> levelstest = new FilteredElementCollector(doc).OfCategory(BuiltInCategory.OST_Levels).ToList<Element>();
            gridsAndLevels.AddRange(levelstest);

            using (Transaction transaction = new Transaction(doc))
            {
                transaction.Start("Change Workset");
                foreach (Element element in gridsAndLevels)
                {
                    // Elements without the workset parameter are skipped.
                    Parameter parameter = element.get_Parameter(BuiltInParameter.ELEM_PARTITION_PARAM);
                    if (parameter != null)
                    {
                        parameter.Set(worksetid);
                    }
                }
                transaction.Commit();
            }
        }
        //Set individual element to a workset 
        public void SetElementWorkset(UIDocument uidoc)
        {
            Document doc = uidoc.Document;
            //NET OPERATION: Allow user to pick the element
            Reference reference = uidoc.Selection.PickObject(ObjectType.Element);
            Element eleToChangeWorkset = doc.GetElement(reference);
            if (eleToChangeWorkset == null)
            {
                return;
            }
            WorksetId worksetId = eleToChangeWorkset.WorksetId;
            // Shows the workset id before any change.
            TaskDialog.Show("Workset id", worksetId.ToString());
            Parameter parameter = eleToChangeWorkset.get_Parameter(BuiltInParameter.ELEM_PARTITION_PARAM);
            if (parameter == null)
            {
                return;
            }
            FilteredWorksetCollector userChangeableWksets = new FilteredWorksetCollector(doc).OfKind(WorksetKind.UserWorkset);
            using (Transaction transaction = new Transaction(doc))
            {
                transaction.Start("Change workset id");
                // Each user workset id is written in turn inside one transaction, so the element
                // ends on the workset the collector yields last.
                foreach (Workset workset in userChangeableWksets)
                {
                    parameter.Set(workset.Id.IntegerValue);
                }
                transaction.Commit();
            }
            // The id is read again after the commit so the dialog shows the result.
            worksetId = eleToChangeWorkset.WorksetId;
            TaskDialog.Show("worksetid", worksetId.ToString());
        }
        public void CreateWorkset(Document pDoc, string name)
        {
            using (Transaction transaction = new Transaction(pDoc, "CreateWorkset"))
            {
                transaction.Start("CreateWorkset");
                transaction.Commit();
            }
        }
        //Create an isolated 3D view for each workset in the file.
        public void ViewWorksetIso(Document pDoc)
        {
            // Documents that are not workshared have no user worksets, so nothing is created.
            if (!pDoc.IsWorkshared)
            {
                return;
            }
            // The first 3D view family type found is used for every new view.
            ViewFamilyType viewFamilyType = new FilteredElementCollector(pDoc).OfClass(typeof(ViewFamilyType)).Cast<ViewFamilyType>().FirstOrDefault(q => q.ViewFamily == ViewFamily.ThreeDimensional);
            using (Transaction transaction = new Transaction(pDoc, "workset view isolation"))
            {
                transaction.Start();
                //different from workset filter collection because has kind instead
                foreach (Workset workset in new FilteredWorksetCollector(pDoc).WherePasses(new WorksetKindFilter(WorksetKind.UserWorkset)))
                {
                    View3D view3d = View3D.CreateIsometric(pDoc, viewFamilyType.Id);
                    view3d.Name = "WORKSET - " + workset.Name;
                    // Every element on the workset, types included, is isolated temporarily in
                    // that view only.
                    view3d.IsolateElementsTemporary(new FilteredElementCollector(pDoc).WherePasses(new ElementWorksetFilter(workset.Id)).Select<Element, ElementId>(q => q.Id).ToList<ElementId>());
                }
                transaction.Commit();
            }
        }
        //Workset Report
        public void WorksetElementCount(Document pDoc)
        {
            string str = "";
            // Worksets are sorted by name. For each one, a new collector scans all non-type
            // elements and counts those with a matching WorksetId, so the document is scanned once
            // per workset.
            foreach (Workset w in new FilteredWorksetCollector(pDoc).OfKind(WorksetKind.UserWorkset).Cast<Workset>().OrderBy(l => l.Name).ToList<Workset>())
                str = str + w.Name + " = " + new FilteredElementCollector(pDoc).WhereElementIsNotElementType().Where<Element>(e => e.WorksetId == w.Id).Count<Element>().ToString() + "\n";
            TaskDialog.Show("Workset Report", str);
        }
    }
}
