/*
 * Gathers Revit view and sheet operations: duplicating and copying sheets with their viewports and
 * schedules; creating, naming, cropping, zooming and deleting views; reporting where views are
 * placed; and writing view, template and filter lists to files. Many public methods open and then
 * commit or roll back their own Transaction. Several, such as ViewFiltersDelete, test4,
 * Getinfo_View, PlaceViews and the ViewCreation helpers, edit the document without one, so their
 * callers must have one open. Shared instance state serves one workflow: ViewsMgr fills m_allViews
 * and the AllViewsNames tree, SelectViews turns checked tree names into m_selectedViews, and
 * PlaceViews lays views out on a sheet using m_rows from CalculateDistance.
 */
namespace Realtime.Revit.Toolkit
{
    using Autodesk.Revit.DB;
    using Autodesk.Revit.ApplicationServices;
    using Autodesk.Revit.DB.Architecture;
    using Autodesk.Revit.UI;
    using System.Xml.Linq;
    using System.Windows.Media;
    using Realtime.Common.Toolkit;
    using System.Reflection;
    using System.IO;
    using System;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using System.Linq;
    
    
    /// <summary>
    /// Mixes static helpers, which need only the document or application passed in, with instance
    /// members that share the view-selection fields below. An instance is needed only for the
    /// tree-and-selection workflow and for the methods declared without static.
    /// </summary>
    public class ViewTools
    {
        
        /// <summary>
        /// Grid size written by CalculateDistance and read by PlaceViews as the number of views per
        /// row. It is the square root of the view count after that count is raised to a perfect
        /// square, so with 5 views it holds 3.
        /// </summary>
        private double m_rows;
        
        /// <summary>
        /// Root of the view tree handed out by AllViewsNames. AssortViews adds one child per
        /// view-type name and one grandchild per view name beneath it.
        /// </summary>
        private System.Windows.Forms.TreeNode m_allViewsNames = new System.Windows.Forms.TreeNode("Views (all)");
        
        /// <summary>
        /// Every non-template view whose type is not named Schedule or Drawing Sheet, as found by
        /// GetAllViews. SelectViews matches checked names against this set.
        /// </summary>
        private Autodesk.Revit.DB.ViewSet m_allViews = new Autodesk.Revit.DB.ViewSet();
        
        /// <summary>
        /// Views chosen by SelectViews. It grows across calls, because nothing in this class clears
        /// it.
        /// </summary>
        private Autodesk.Revit.DB.ViewSet m_selectedViews = new Autodesk.Revit.DB.ViewSet();
        
        private System.Collections.ArrayList m_allTitleBlocksNames = new System.Collections.ArrayList();
        
        /// <summary>
        /// Fraction of a sheet's width that CalculateDistance sets aside, so width × (1 − 0.2) is
        /// the usable width. PlaceViews also steps only 80% of a cell width between neighbouring
        /// views in a row.
        /// </summary>
        private double TITLEBAR = 0.2;
        
        /// <summary>
        /// Side ratio for grid cells and for the start offset. A cell's short side is 0.618 times
        /// its long side, and GetOffSet starts the first view 0.618 of a cell in from the outline
        /// minimum.
        /// </summary>
        private double GOLDENSECTION = 0.618;
        
        /// <summary>
        /// Far clip offset parameter. Execute saves its value for each view before moving viewports
        /// and writes it back at the end.
        /// </summary>
        private const Autodesk.Revit.DB.BuiltInParameter _bipFarOffset = Autodesk.Revit.DB.BuiltInParameter.VIEWER_BOUND_OFFSET_FAR;
        
        /// <summary>
        /// Copies the active sheet into a new sheet with the same title block type, the same name
        /// and the number suffixed _RTI. Each placed view and each non-revision schedule is then
        /// placed again at the same centre point. All of this runs in one transaction that is
        /// committed only when every step succeeds. The method returns Failed with no change when
        /// the active view is not a sheet.
        /// </summary>
        public static Autodesk.Revit.UI.Result DuplicateSheet(Autodesk.Revit.DB.Document doc)
        {
            Autodesk.Revit.DB.ViewSheet vs = doc.ActiveView as Autodesk.Revit.DB.ViewSheet;
            if ((vs == null))
            {
                Autodesk.Revit.UI.TaskDialog.Show("Error", "Active view must be a sheet");
                return Autodesk.Revit.UI.Result.Failed;             }
            
            System.Windows.Forms.MessageBox.Show("1");
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(doc, "Duplicate Sheet"))
            {
                t.Start();
                try {
                    System.Windows.Forms.MessageBox.Show("2");

                    // Takes the title block instance owned by the source sheet. First throws when
                    // the sheet has none; that lands in the catch below and the command returns
                    // Failed.
                    Autodesk.Revit.DB.FamilyInstance titleBlock = new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.FamilyInstance)).OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_TitleBlocks).Cast<Autodesk.Revit.DB.FamilyInstance>().Where(delegate (Autodesk.Revit.DB.FamilyInstance q)
                            {
                                return (q.OwnerViewId == vs.Id);
                            }).First();
                    System.Windows.Forms.MessageBox.Show("3");
                    // The new sheet is created from that instance's type, so it gets the same
                    // title block family and size.
                    Autodesk.Revit.DB.ViewSheet vs2 = Autodesk.Revit.DB.ViewSheet.Create(doc, titleBlock.GetTypeId());
                    // Sheet numbers must be unique in a project, so the copy needs a different
                    // number, while the name may repeat. For example, A101 becomes A101_RTI.
                    vs2.SheetNumber = (vs.SheetNumber + "_RTI");
                    vs2.Name = vs.Name;
                    System.Windows.Forms.MessageBox.Show("4");
                    ICollection<ElementId> viewIds = vs.GetAllPlacedViews();
                    
                    MessageBox.Show("GetAllViewports - Elements Count: " + viewIds.Count.ToString());
                    if (viewIds == null)
                    {
                        Autodesk.Revit.UI.TaskDialog.Show("Error", "No Viewports on sheet");
                    }
                    else {
                        
                        foreach (ElementId viewId in viewIds)
                        {
                            MessageBox.Show("4a - id = " + viewId.IntegerValue.ToString());
                            Autodesk.Revit.DB.View v1 = doc.GetElement(viewId) as Autodesk.Revit.DB.View;
                            MessageBox.Show("4aa - ev.type = " + v1.GetType().ToString());
                            if (v1 == null)
                            {
                                Autodesk.Revit.UI.TaskDialog.Show("Error", "No views on sheet");
                            }
                            else {
                                Autodesk.Revit.DB.View v2 = null;
                                
                                MessageBox.Show("5a");
                                // A legend is placed again as it is, because a legend view may
                                // appear on several sheets. Any other view can be on only one
                                // sheet, so it is duplicated with its detailing and given the _RTI
                                // suffix; for example, Level 1 becomes Level 1_RTI.
                                if (v1.ViewType == Autodesk.Revit.DB.ViewType.Legend)
                                {
                                    v2 = v1;                                 }
                                else {
                                    Autodesk.Revit.DB.ElementId dup2 = v1.Duplicate(Autodesk.Revit.DB.ViewDuplicateOption.WithDetailing);
                                    
                                    v2 = (doc.GetElement(dup2) as Autodesk.Revit.DB.View);
                                    v2.Name = (v1.Name + "_RTI");                                 }
                                
                                MessageBox.Show("6a");
                                // Scans every viewport in the document for the one that shows v1
                                // on the source sheet, in order to read where it sits.
                                foreach (Autodesk.Revit.DB.Viewport vp in new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.Viewport)).ToElements())
                                {
                                    if (((vp.SheetId == vs.Id) 
                                                && (vp.ViewId == v1.Id)))
                                    {
                                        // Centre of the original viewport, in sheet coordinates.
                                        Autodesk.Revit.DB.BoundingBoxXYZ bbox1 = vp.get_BoundingBox(vs);
                                        Autodesk.Revit.DB.XYZ point1 = ((bbox1.Max + bbox1.Min) 
                                                        / 2);
                                        // The new viewport is first placed at the origin, then its
                                        // box centre is measured and it is moved by the
                                        // difference, so the copy's centre lands on the
                                        // original's. For example, an original centre of (1.20,
                                        // 0.80) and a new centre of (0.10, −0.05) give a move of
                                        // (1.10, 0.85, 0).
                                        Autodesk.Revit.DB.Viewport vp2 = Autodesk.Revit.DB.Viewport.Create(doc, vs2.Id, v2.Id, Autodesk.Revit.DB.XYZ.Zero);
                                        Autodesk.Revit.DB.BoundingBoxXYZ bbox2 = vp2.get_BoundingBox(vs2);
                                        Autodesk.Revit.DB.XYZ point2 = ((bbox2.Max + bbox2.Min) 
                                                        / 2);
                                        Autodesk.Revit.DB.ElementTransformUtils.MoveElement(doc, vp2.Id, new Autodesk.Revit.DB.XYZ((point1.X - point2.X), (point1.Y - point2.Y), 0));                                     }
                                    
                                }                                 
                                MessageBox.Show("7a");
                            }
                            
                        }
                    }
                    System.Windows.Forms.MessageBox.Show("5");
                    // Schedules are placed as new ScheduleSheetInstances of the same schedule
                    // views rather than duplicated. Revision schedules that belong to the title
                    // block are left out here.
                    foreach (Autodesk.Revit.DB.ScheduleSheetInstance ssi in new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.ScheduleSheetInstance)).ToElements())
                    {
                        if (((ssi.OwnerViewId == vs.Id) 
                                    && (ssi.IsTitleblockRevisionSchedule == false)))
                        {
                            // Searches every schedule view for the one this instance shows, then
                            // centres the new instance with the same origin-then-move step used
                            // for the viewports above.
                            foreach (Autodesk.Revit.DB.ViewSchedule vsk in new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.ViewSchedule)).ToElements())
                            {
                                if ((ssi.ScheduleId == vsk.Id))
                                {
                                    Autodesk.Revit.DB.BoundingBoxXYZ bbox1 = ssi.get_BoundingBox(vs);
                                    Autodesk.Revit.DB.XYZ point1 = ((bbox1.Max + bbox1.Min) 
                                                    / 2);
                                    Autodesk.Revit.DB.ScheduleSheetInstance s = Autodesk.Revit.DB.ScheduleSheetInstance.Create(doc, vs2.Id, vsk.Id, Autodesk.Revit.DB.XYZ.Zero);
                                    Autodesk.Revit.DB.BoundingBoxXYZ bbox2 = s.get_BoundingBox(vs2);
                                    Autodesk.Revit.DB.XYZ point2 = ((bbox2.Max + bbox2.Min) 
                                                    / 2);
                                    Autodesk.Revit.DB.ElementTransformUtils.MoveElement(doc, s.Id, new Autodesk.Revit.DB.XYZ((point1.X - point2.X), (point1.Y - point2.Y), 0));                                 }
                                
                            }                         }
                        
                    }                     
                    System.Windows.Forms.MessageBox.Show("6");
                    // Committed only after every view and schedule has been placed. An exception
                    // before this line skips it, and disposing the uncommitted transaction rolls
                    // back the new sheet and the duplicated views.
                    t.Commit();
                    return Autodesk.Revit.UI.Result.Succeeded;                 }
                catch (System.Exception ex) {
                    // The method name is read through reflection, so the message names
                    // DuplicateSheet without hard-coding it. The command then reports Failed.
                    System.Windows.Forms.MessageBox.Show(Realtime.Common.Toolkit.UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), "db.Filename.ToString()"),"Error");
                    return Autodesk.Revit.UI.Result.Failed;                 }
                
            }
        }
        
        /// <summary>
        /// In one transaction, uppercases the name of every view placed through a viewport on any
        /// sheet. It then uppercases every schedule whose name equals the name of some schedule
        /// sheet instance in the document.
        /// </summary>
        public void SheetViewNamesToUppercase(Autodesk.Revit.DB.Document doc)
        {
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(doc, "Sheet View Names to Uppercase"))
            {
                t.Start();
                foreach (Autodesk.Revit.DB.Element e1 in new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.ViewSheet)))
                {
                    foreach (Autodesk.Revit.DB.ElementId viewportId in ((Autodesk.Revit.DB.ViewSheet)(e1)).GetAllViewports())
                    {
                        try {
                            // Resolves the viewport to its view. A failed cast, or a rename that
                            // throws (for example, because the name is already taken), is
                            // swallowed by the empty catch so the remaining views are still
                            // processed.
                            Autodesk.Revit.DB.View v1 = doc.GetElement(((Autodesk.Revit.DB.Viewport)(doc.GetElement(viewportId))).ViewId) as Autodesk.Revit.DB.View;
                            v1.Name = v1.Name.ToUpper();                         }
                        catch {
                        }
                        
                    }
                    
                }                 
                // Compares each schedule with every ScheduleSheetInstance by name, so the inner
                // collector is rebuilt once per schedule. A failed rename is ignored in the same
                // way as above.
                foreach (Autodesk.Revit.DB.ViewSchedule e2 in new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.ViewSchedule)))
                {
                    foreach (Autodesk.Revit.DB.ScheduleSheetInstance ssi in new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.ScheduleSheetInstance)))
                    {
                        if ((e2.Name == ssi.Name))
                        {
                            try {
                                e2.Name = e2.Name.ToUpper();
                            }
                            catch {
                            }
                            
                        }
                        
                    }
                    
                }                 t.Commit();             }
            
        }
        
        /// <summary>
        /// Builds a plain-text report listing the title block types, the title block instances with
        /// their sheet sizes, all sheets, and the id of the first sheet numbered 000, with one
        /// entry per line.
        /// </summary>
        public static string GetViewSheetData(Autodesk.Revit.DB.Document pDoc)
        {
            string strData = string.Empty;
            string s = string.Empty;
            int iTitleBlockCount = 0;
            Autodesk.Revit.DB.FilteredElementCollector col = new Autodesk.Revit.DB.FilteredElementCollector(pDoc).OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_TitleBlocks).OfClass(typeof(Autodesk.Revit.DB.FamilySymbol));
            s = (s + (iTitleBlockCount.ToString() + (" title block element type(s) retrieved by filtered element collector" + System.Environment.NewLine)));
            foreach (Autodesk.Revit.DB.FamilySymbol tt in col)
            {
                s = (s 
                            + ("Title block element type " 
                            + (tt.Name + (" " 
                            + (tt.Id.IntegerValue.ToString() + System.Environment.NewLine)))));
            }
            
            // Title block instances carry their sheet's number and the sheet width and height as
            // parameters. Each line shows the formatted size, the raw values passed through
            // Util.RealString, the instance id, and the type's name and id.
            Autodesk.Revit.DB.FilteredElementCollector tbCollector = new Autodesk.Revit.DB.FilteredElementCollector(pDoc).OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_TitleBlocks).OfClass(typeof(Autodesk.Revit.DB.FamilyInstance));
            s = (s + ("Title block instances:" + System.Environment.NewLine));
            foreach (Autodesk.Revit.DB.FamilyInstance tbInstance in tbCollector)
            {
                string sheetNumber = tbInstance.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.SHEET_NUMBER).AsString();
                Autodesk.Revit.DB.Parameter pm = tbInstance.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.SHEET_WIDTH);
                string sheetSize1 = pm.AsValueString();
                double sheetWidth = pm.AsDouble();
                Autodesk.Revit.DB.Parameter pm2 = tbInstance.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.SHEET_HEIGHT);
                string sheetSize2 = pm2.AsValueString();
                double sheetHeight = pm2.AsDouble();
                Autodesk.Revit.DB.ElementId idt = tbInstance.GetTypeId();
                Autodesk.Revit.DB.Element e = pDoc.GetElement(idt);
                s = (s 
                            + ("Sheet number " 
                            + (sheetNumber 
                            + (" size is " 
                            + (sheetSize1 
                            + ("x" 
                            + (sheetSize2 
                            + (Util.RealString(sheetWidth) 
                            + ("x" 
                            + (Util.RealString(sheetHeight) 
                            + (" id " 
                            + (tbInstance.Id.IntegerValue.ToString() 
                            + (", type " 
                            + (e.Name 
                            + (" " 
                            + (idt.IntegerValue.ToString() + System.Environment.NewLine))))))))))))))));
            }
            
            // Each sheet is written with its name, number and id in braces, for example View sheet
            // name {Plans} number {A101} id {12345}.
            Autodesk.Revit.DB.FilteredElementCollector viewSheetCollector = new Autodesk.Revit.DB.FilteredElementCollector(pDoc).OfClass(typeof(Autodesk.Revit.DB.ViewSheet));
            s = (s + ("View sheet instances:" + System.Environment.NewLine));
            foreach (Autodesk.Revit.DB.ViewSheet viewSheet in viewSheetCollector)
            {
                string sheetNumberv = viewSheet.SheetNumber;
                s = (s 
                            + ("View sheet name {" 
                            + (viewSheet.Name 
                            + ("} number {" 
                            + (viewSheet.SheetNumber 
                            + ("} id {" 
                            + (viewSheet.Id.IntegerValue.ToString() + ("}" + System.Environment.NewLine))))))));
            }
            
            System.Type ft = typeof(Autodesk.Revit.DB.ViewSheet);
            Autodesk.Revit.DB.Element foundElement = ParameterTools.GetFirstElementIdByTypeParamValue(pDoc, ft, Autodesk.Revit.DB.BuiltInParameter.SHEET_NUMBER, "000");
            // A document with no sheet numbered "000" reports an empty id here.
            s = (s 
                        + (System.Environment.NewLine 
                        + ("Find first ViewSheet name = 000 {" 
                        + (((foundElement != null) ? foundElement.Id.IntegerValue.ToString() : "") + ("}" + System.Environment.NewLine)))));
            return s;
        }
        
        /// <summary>
        /// Looks up, through ParameterTools, the first sheet whose SHEET_NUMBER equals the
        /// argument. It returns true with both outs set when one is found, and false with both outs
        /// null otherwise.
        /// </summary>
        public static bool GetViewSheetByNumber(Autodesk.Revit.DB.Document pDoc, string pstrSheetNumber, out Autodesk.Revit.DB.Element pEle, out Autodesk.Revit.DB.ElementId pEid)
        {
            bool res = false;
            Autodesk.Revit.DB.Element e = null;
            Autodesk.Revit.DB.ElementId id = null;
            System.Type ft = typeof(Autodesk.Revit.DB.ViewSheet);
            e = ParameterTools.GetFirstElementIdByTypeParamValue(pDoc, ft, Autodesk.Revit.DB.BuiltInParameter.SHEET_NUMBER, pstrSheetNumber);
            if ((e != null))
            {
                id = e.Id;
                res = true;
            }
            
            pEid = id;
            pEle = e;
            return res;
        }
        
        /// <summary>
        /// The same lookup by SHEET_NAME. When nothing matches it returns
        /// ElementId.InvalidElementId rather than null.
        /// </summary>
        public static Autodesk.Revit.DB.ElementId GetViewSheetByName(Autodesk.Revit.DB.Document pDoc, string pstrSheetName)
        {
            Autodesk.Revit.DB.ElementId eid = Autodesk.Revit.DB.ElementId.InvalidElementId;
            System.Type ft = typeof(Autodesk.Revit.DB.ViewSheet);
            Autodesk.Revit.DB.Element foundElement = ParameterTools.GetFirstElementIdByTypeParamValue(pDoc, ft, Autodesk.Revit.DB.BuiltInParameter.SHEET_NAME, pstrSheetName);
            if ((foundElement != null))
            {
                eid = foundElement.Id;
            }
            
            return eid;
        }
        
        /// <summary>
        /// Searches by sheet name when pblnSheetName is true and by sheet number otherwise.
        /// InvalidElementId means no sheet matched.
        /// </summary>
        public static Autodesk.Revit.DB.ElementId GetViewSheetByNameOrNumber(Autodesk.Revit.DB.Document pDoc, string pstrSheetNameOrNumber, bool pblnSheetName)
        {
            Autodesk.Revit.DB.ElementId eid = Autodesk.Revit.DB.ElementId.InvalidElementId;
            System.Type ft = typeof(Autodesk.Revit.DB.ViewSheet);
            Autodesk.Revit.DB.BuiltInParameter FindParameter = Autodesk.Revit.DB.BuiltInParameter.SHEET_NUMBER;
            if (pblnSheetName)
            {
                FindParameter = Autodesk.Revit.DB.BuiltInParameter.SHEET_NAME;
            }
            
            Autodesk.Revit.DB.Element foundElement = ParameterTools.GetFirstElementIdByTypeParamValue(pDoc, ft, FindParameter, pstrSheetNameOrNumber);
            if ((foundElement != null))
            {
                eid = foundElement.Id;
            }
            
            return eid;
        }
        
        /// <summary>
        /// Closes every open view window except the one showing the active view. The work runs
        /// inside a transaction; if closing throws, the transaction is rolled back and the message
        /// is shown.
        /// </summary>
        public static void CloseAllOpenViews(Autodesk.Revit.UI.UIApplication uiapp)
        {
            Autodesk.Revit.UI.UIDocument uidoc = uiapp.ActiveUIDocument;
            Autodesk.Revit.DB.Document doc = uidoc.Document;
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(doc))
            {
                t.Start("CloseAllOpenViews");
                try {
                    doc.Regenerate();
                    System.Collections.Generic.IList<Autodesk.Revit.UI.UIView> uiviews = uidoc.GetOpenUIViews();
                    foreach (Autodesk.Revit.UI.UIView uiview in uiviews)
                    {
                        if ((uiview.ViewId != uidoc.ActiveView.Id))
                        {
                            uiview.Close();
                        }
                        
                    }
                    
                    t.Commit();
                }
                catch (System.Exception ex) {
                    t.RollBack();
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                }
                
            }
            
        }
        
        /// <summary>
        /// Zooms the active view's window onto an element's bounding box with a 5% margin on every
        /// side. The box comes from GetBounds, in the active view.
        /// </summary>
        public static Autodesk.Revit.UI.Result ZoomFitObject(Autodesk.Revit.UI.UIApplication uiapp, Autodesk.Revit.DB.ElementId elementId)
        {
            Autodesk.Revit.UI.UIDocument uidoc = uiapp.ActiveUIDocument;
            Autodesk.Revit.DB.View view = uidoc.Document.ActiveView;
            Autodesk.Revit.UI.UIView uiview = null;
            // Finds the UIView whose view id matches the active view. uiview stays null if that
            // view has no open window.
            foreach (Autodesk.Revit.UI.UIView v in uidoc.GetOpenUIViews())
            {
                if (v.ViewId.Equals(view.Id))
                {
                    uiview = v;
                    break;
                }
                
            }
            
            double MaxX = 0;
            double MaxY = 0;
            double MinX = 0;
            double MinY = 0;
            GetBounds(uiapp, elementId, out MaxX, out MaxY, out MinX, out MinY);
            double width = System.Math.Abs((MaxX - MinX));
            double height = System.Math.Abs((MaxY - MinY));
            // Pads the box by 5% of its width and height; for example, Min (0,0) and Max (10,8)
            // give corners (10.5, 8.4) and (−0.5, −0.4). A failed GetBounds leaves all four values
            // at zero, so the rectangle collapses to the origin.
            Autodesk.Revit.DB.XYZ p1 = new Autodesk.Revit.DB.XYZ((MaxX + (width * 0.05)), (MaxY + (height * 0.05)), 0);
            Autodesk.Revit.DB.XYZ p2 = new Autodesk.Revit.DB.XYZ((MinX - (width * 0.05)), (MinY - (height * 0.05)), 0);
            uiview.ZoomAndCenterRectangle(p1, p2);
            return Autodesk.Revit.UI.Result.Succeeded;
        }
        
        /// <summary>
        /// Duplicates the active view inside one transaction, either as dependents or as plain
        /// duplicates. Any duplicate the view does not allow is skipped.
        /// </summary>
        public void DuplicateView(Autodesk.Revit.UI.UIDocument uidoc, int pintDuplicates, bool pblnAsDependent)
        {
            Autodesk.Revit.DB.Document doc = uidoc.Document;
            Autodesk.Revit.DB.View view = uidoc.ActiveView;
            using (Autodesk.Revit.DB.Transaction trans = new Autodesk.Revit.DB.Transaction(doc, "DuplicateView"))
            {
                trans.Start();
                // Counts from 1 up to, but not including, pintDuplicates. A request of 3 therefore
                // runs twice, and a value of 1 or less makes no copies.
                for (int i = 1; (i < pintDuplicates); i = (i + 1))
                {
                    if (pblnAsDependent)
                    {
                        // CanViewBeDuplicated is checked before each call, so a view that does not
                        // support the chosen option is left alone instead of throwing.
                        if (view.CanViewBeDuplicated(Autodesk.Revit.DB.ViewDuplicateOption.AsDependent))
                        {
                            view.Duplicate(Autodesk.Revit.DB.ViewDuplicateOption.AsDependent);                         }
                        
                    }
                    else {
                        if (view.CanViewBeDuplicated(Autodesk.Revit.DB.ViewDuplicateOption.Duplicate))
                        {
                            view.Duplicate(Autodesk.Revit.DB.ViewDuplicateOption.Duplicate);                         }
                        
                    }
                    
                }                 trans.Commit();             }
            
        }
        
        /// <summary>
        /// Reads an element's bounding box in the active view into four outs. Every out starts at
        /// 0, so when the element or its box is missing, the exception is shown and the caller
        /// receives zeros.
        /// </summary>
        private static void GetBounds(Autodesk.Revit.UI.UIApplication uiapp, Autodesk.Revit.DB.ElementId eId, out double pdblMaxX, out double pdblMaxY, out double pdblMinX, out double pdblMinY)
        {
            Autodesk.Revit.DB.Document doc = uiapp.ActiveUIDocument.Document;
            pdblMaxX = 0.0;
            pdblMaxY = 0.0;
            pdblMinX = 0.0;
            pdblMinY = 0.0;
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(doc, "GetBounds"))
            {
                t.Start();
                try {
                    Autodesk.Revit.DB.XYZ Point1 = new Autodesk.Revit.DB.XYZ(0, 0, 0);
                    Autodesk.Revit.DB.XYZ Point2 = new Autodesk.Revit.DB.XYZ(0, 0, (0 - 1));
                    Autodesk.Revit.DB.Element element = doc.GetElement(eId);
                    Autodesk.Revit.DB.View view = doc.ActiveView;
                    // get_BoundingBox with a view gives the box as seen in that view. Only the X
                    // and Y extents are passed back.
                    Autodesk.Revit.DB.BoundingBoxXYZ bbox = element.get_BoundingBox(view);
                    pdblMaxX = bbox.Max.X;
                    pdblMaxY = bbox.Max.Y;
                    pdblMinX = bbox.Min.X;
                    pdblMinY = bbox.Min.Y;
                    t.Commit();
                }
                catch (System.Exception ex) {
                    t.RollBack();
                    System.Windows.Forms.MessageBox.Show(("Error: " + ex.Message));
                }
                
            }
            
        }
        
        /// <summary>
        /// Formats with at most two decimals and no trailing zeros, using the current culture:
        /// 3.14159 gives 3.14 and 2.0 gives 2.
        /// </summary>
        internal static string RealString(double a)
        {
            return a.ToString("0.##");
        }
        
        /// <summary>
        /// Joins three RealString values in parentheses, so (1.5, 2, 0) becomes (1.5,2,0). Under a
        /// culture with a comma decimal separator, decimal commas and list commas look alike.
        /// </summary>
        private static string PointString(Autodesk.Revit.DB.XYZ p)
        {
            return string.Format("({0},{1},{2})", RealString(p.X), RealString(p.Y), RealString(p.Z));
        }
        
        /// <summary>
        /// Creates a drafting view at the given scale with a unique RTI name, inside its own
        /// transaction. It returns the committed view, or null after a rollback when creation or
        /// naming throws.
        /// </summary>
        public static Autodesk.Revit.DB.ViewDrafting CreateViewDrafting(Autodesk.Revit.UI.UIApplication uiapp, int pintViewScale, string pstrViewNamePrefix)
        {
            Autodesk.Revit.DB.Document doc = uiapp.ActiveUIDocument.Document;
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(doc, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString()))
            {
                t.Start();
                try {
                    Autodesk.Revit.DB.FilteredElementCollector collector = new Autodesk.Revit.DB.FilteredElementCollector(doc);
                    collector.OfClass(typeof(Autodesk.Revit.DB.ViewFamilyType));
                    // Uses the first drafting ViewFamilyType. First throws when the document has
                    // none, which rolls back and returns null.
                    Autodesk.Revit.DB.ViewFamilyType collectorType = collector.Cast<Autodesk.Revit.DB.ViewFamilyType>().First(delegate (Autodesk.Revit.DB.ViewFamilyType vft)
                            {
                                return vft.ViewFamily == Autodesk.Revit.DB.ViewFamily.Drafting;
                            });
                    Autodesk.Revit.DB.ViewDrafting oView = Autodesk.Revit.DB.ViewDrafting.Create(doc, collectorType.Id);
                    oView.Scale = pintViewScale;
                    // The base name joins RTI_, the prefix and the scale; for example, prefix
                    // Detail and scale 50 give RTI_Detail_1-50.
                    string strViewName = ("RTI_" 
                                + (pstrViewNamePrefix 
                                + ("_1-" + pintViewScale.ToString())));
                    string strViewName1 = strViewName;
                    // On a name clash a counter is appended, trying RTI_Detail_1-50_1, then _2 and
                    // so on, until ViewExists finds no drafting view with that name. Only drafting
                    // views are checked for clashes.
                    if (ViewExists(doc, strViewName))
                    {
                        int iCounter = 0;
                        do 
                        {
                            iCounter = (iCounter + 1);
                            strViewName = (strViewName1 
                                        + ("_" + iCounter.ToString()));
                        }
                        while (ViewExists(doc, strViewName));
                    }
                    
                    oView.ViewName = strViewName;
                    if ((oView != null))
                    {
                        t.Commit();
                        return oView;
                    }
                        
                    else {
                        
                        return oView;
                    }
                        
                }
                catch (System.Exception ex) {
                    t.RollBack();
                    System.Windows.Forms.MessageBox.Show(("Error: " + ex.Message));
                    return null;
                }
                
            }
        }
        
        /// <summary>
        /// Returns whether a drafting view with pView's name exists and, when asked, makes pView
        /// the active view. Setting UIDocument.ActiveView is not allowed while a transaction is
        /// open, so callers must call this outside one.
        /// </summary>
        public static bool setDraftingView(Autodesk.Revit.UI.UIApplication uiapp, Autodesk.Revit.DB.ViewDrafting pView, bool pblnMakeActive)
        {
            Autodesk.Revit.DB.Document doc = uiapp.ActiveUIDocument.Document;
            Autodesk.Revit.DB.FilteredElementCollector collector = new Autodesk.Revit.DB.FilteredElementCollector(doc);
            System.Collections.Generic.List<Autodesk.Revit.DB.Element> SheetElementfilter = collector.OfClass(typeof(Autodesk.Revit.DB.ViewDrafting)).Where(delegate (Autodesk.Revit.DB.Element element)
                    {
                        return (element.Name == pView.ViewName);
                    }).ToList();
            if ((SheetElementfilter.Count != 0))
            {
                if (pblnMakeActive)
                {
                    uiapp.ActiveUIDocument.ActiveView = pView;
                }
                
                return true;
            }
            else {
                
                return false;
            }
        }
        
        /// <summary>
        /// Returns the 3D view with the given name, creating one when it is missing. With
        /// pblnDeleteIfExists, an existing view is deleted first and then rebuilt.
        /// </summary>
        public static Autodesk.Revit.DB.View3D CreateView3D(Autodesk.Revit.UI.UIApplication uiapp, string pstrViewName, bool pblnDeleteIfExists)
        {
            Autodesk.Revit.DB.Document doc = uiapp.ActiveUIDocument.Document;
            Autodesk.Revit.DB.View3D v3d = GetView3D(doc, pstrViewName);
            if ((v3d != null))
            {
                if (pblnDeleteIfExists)
                {
                    DeleteView3D(doc, pstrViewName);
                }
                
            }
            
            // Looked up again because DeleteView3D refuses to delete the active view. In that case
            // the old view is found here and returned unchanged.
            v3d = GetView3D(doc, pstrViewName);
            if ((v3d == null))
            {
                using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(doc, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString()))
                {
                    t.Start();
                    try {
                        // The new view comes from ViewCreation.NewView3D, which uses the first 3D
                        // view type and names the view. A failure is shown and rolled back, and
                        // v3d stays null.
                        v3d = ViewTools.ViewCreation.NewView3D(doc, pstrViewName, new Autodesk.Revit.DB.XYZ(1.0, 2.0, 3.0));
                        if ((v3d == null))
                        {
                            MessageBox.Show(("Can\'t create the View: [" + (pstrViewName + "]")));
                        }
                        
                        t.Commit();
                    }
                    catch (System.Exception ex) {
                        t.RollBack();
                        MessageBox.Show(("Error: " + ex.Message));
                    }
                    
                }
                
            }
            
            return v3d;
        }
        
        /// <summary>
        /// Exact, case-sensitive name match against drafting views only. Views of other kinds with
        /// the same name are not seen, so they do not count as clashes.
        /// </summary>
        private static bool ViewExists(Autodesk.Revit.DB.Document doc, string pstrViewName)
        {
            Autodesk.Revit.DB.FilteredElementCollector collector = new Autodesk.Revit.DB.FilteredElementCollector(doc);
            System.Collections.Generic.List<Autodesk.Revit.DB.Element> SheetElementfilter = collector.OfClass(typeof(Autodesk.Revit.DB.ViewDrafting)).Where(delegate (Autodesk.Revit.DB.Element element)
                    {
                        return (element.Name == pstrViewName);
                    }).ToList();
            if ((SheetElementfilter.Count != 0))
            {
                return true;
            }
            else {
                
                return false;
            }
        }
        
        /// <summary>
        /// Returns the first 3D view whose name exactly equals pstrViewName, or null. Any exception
        /// during the search is swallowed and also results in null.
        /// </summary>
        private static Autodesk.Revit.DB.View3D GetView3D(Autodesk.Revit.DB.Document doc, string pstrViewName)
        {
            Autodesk.Revit.DB.View3D v3d = null;
            try {
                v3d = new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.View3D)).Cast<Autodesk.Revit.DB.View3D>().FirstOrDefault(delegate (Autodesk.Revit.DB.View3D v)
                        {
                            return v.Name.Equals(pstrViewName);
                        });
            }
            catch {
            }
            
            return v3d;
        }
        
        /// <summary>
        /// The same check as setDraftingView, for 3D views: true when a 3D view named like pView
        /// exists, optionally activating pView. The activation must happen outside any open
        /// transaction.
        /// </summary>
        public static bool SetView3D(Autodesk.Revit.UI.UIApplication uiapp, Autodesk.Revit.DB.View3D pView, bool pblnMakeActive)
        {
            Autodesk.Revit.DB.Document doc = uiapp.ActiveUIDocument.Document;
            Autodesk.Revit.DB.FilteredElementCollector collector = new Autodesk.Revit.DB.FilteredElementCollector(doc);
            System.Collections.Generic.List<Autodesk.Revit.DB.Element> SheetElementfilter = collector.OfClass(typeof(Autodesk.Revit.DB.View3D)).Where(delegate (Autodesk.Revit.DB.Element element)
                    {
                        return (element.Name == pView.ViewName);
                    }).ToList();
            if ((SheetElementfilter.Count != 0))
            {
                if (pblnMakeActive)
                {
                    uiapp.ActiveUIDocument.ActiveView = pView;
                }
                
                return true;
            }
            else {
                
                return false;
            }
        }
        
        /// <summary>
        /// Deletes the named 3D view in its own transaction unless it is the active view; in that
        /// case a message is shown and nothing is removed. The transaction commits in either case,
        /// and an exception rolls it back.
        /// </summary>
        public static void DeleteView3D(Autodesk.Revit.DB.Document pDoc, string pstrViewName)
        {
            Autodesk.Revit.DB.View3D v3d = null;
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(pDoc, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString()))
            {
                t.Start();
                try {
                    v3d = new Autodesk.Revit.DB.FilteredElementCollector(pDoc).OfClass(typeof(Autodesk.Revit.DB.View3D)).Cast<Autodesk.Revit.DB.View3D>().FirstOrDefault(delegate (Autodesk.Revit.DB.View3D v)
                            {
                                return v.Name.Equals(pstrViewName);
                            });
                    if ((v3d != null))
                    {
                        // The comparison is by name, so an active view of any kind that shares the
                        // 3D view's name also blocks the deletion.
                        if ((pDoc.ActiveView.Name != pstrViewName))
                        {
                            pDoc.Delete(v3d.Id);                         }
                        else {
                            
                            MessageBox.Show(("Can\'t delete current View: [" + (pstrViewName + "]")));                         }
                        
                    }
                    
                    t.Commit();
                }
                catch (System.Exception ex) {
                    t.RollBack();
                    MessageBox.Show(("Error: " + ex.Message));
                }
                
            }
            
        }
        
        /// <summary>
        /// Finds every family that has at least one placed instance and groups those families by
        /// category name. It then shows the number of distinct categories, followed by a string
        /// listing them.
        /// </summary>
        public static void CreateFamilyTreeTest(Autodesk.Revit.DB.Document pDoc)
        {
            // Grouping instances by family and keeping each group's key yields each used family
            // once, however many instances it has.
            System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.Family> families = new Autodesk.Revit.DB.FilteredElementCollector(pDoc).OfClass(typeof(Autodesk.Revit.DB.FamilyInstance)).WhereElementIsNotElementType().Cast<Autodesk.Revit.DB.FamilyInstance>().GroupBy(delegate (Autodesk.Revit.DB.FamilyInstance fi)
                    {
                        return fi.Symbol.Family;
                    }).Select(delegate (IGrouping<Autodesk.Revit.DB.Family, Autodesk.Revit.DB.FamilyInstance> f)
                    {
                        return f.Key;
                    });
            System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Autodesk.Revit.DB.Element>> elementsByCategoryName = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Autodesk.Revit.DB.Element>>();
            System.Collections.Generic.Dictionary<string, Autodesk.Revit.DB.Category> categoriesByName = new System.Collections.Generic.Dictionary<string, Autodesk.Revit.DB.Category>();
            // The first family of a category creates that category's list and records the Category
            // object; later families only append. categoriesByName therefore holds one entry per
            // category name.
            foreach (Autodesk.Revit.DB.Element e in families)
            {
                string strCategoryName = ((Autodesk.Revit.DB.Family)(e)).FamilyCategory.Name;
                if (elementsByCategoryName.ContainsKey(strCategoryName))
                {
                    elementsByCategoryName[strCategoryName].Add(e);
                }
                else {
                    
                    elementsByCategoryName.Add(strCategoryName, new System.Collections.Generic.List<Autodesk.Revit.DB.Element>() { e });
                    categoriesByName.Add(strCategoryName, ((Autodesk.Revit.DB.Family)(e)).FamilyCategory);
                }
            }
            
            string s = "";
            for (int i = 0; (i < categoriesByName.Count); i = (i + 1))
            {
                // Each entry appends a bar, the Category's ToString, and then the KeyValuePair's
                // ToString, which prints as [key, value].
                s = (s + ("|" + categoriesByName.ElementAt(i).Value.ToString()));
                s = (s + categoriesByName.ElementAt(i).ToString());
            }
            
            MessageBox.Show(categoriesByName.Count.ToString(), "Revit");
            MessageBox.Show(s, "Revit");
        }
        
        /// <summary>
        /// Sets the active plan's view range from the section box of the 3D view that has the same
        /// name as the plan. It stops with a message when the active view is not a plan or no such
        /// 3D view exists.
        /// </summary>
        public void SetViewRange(Autodesk.Revit.UI.UIApplication uiapp)
        {
            Autodesk.Revit.DB.Document doc = uiapp.ActiveUIDocument.Document;
            Autodesk.Revit.DB.ViewPlan view1 = doc.ActiveView as Autodesk.Revit.DB.ViewPlan;
            if ((view1 == null))
            {
                Autodesk.Revit.UI.TaskDialog.Show("Error", "Active view must be a plan view.");
                return;             }
            
            Autodesk.Revit.DB.Level level = view1.GenLevel;
            Autodesk.Revit.DB.View3D view2 = null;
            try {
                // First throws when no 3D view has that name, and the catch turns this into the
                // error message.
                view2 = new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.View3D)).Cast<Autodesk.Revit.DB.View3D>().Where(delegate (Autodesk.Revit.DB.View3D v)
                        {
                            return (v.Name == view1.Name);
                        }).First();             }
            catch {
                Autodesk.Revit.UI.TaskDialog.Show("Error", ("There is no 3D view named \'" + (view1.Name + "\'")));
                return;             }
            
            // Section box coordinates are relative to the box transform, so the origin's Z is
            // added to get model elevations. For example, Min.Z 0, Max.Z 10 and origin Z 5 give
            // MinZ 5 and MaxZ 15.
            Autodesk.Revit.DB.BoundingBoxXYZ box = view2.GetSectionBox();
            double box_bias = box.Transform.Origin.Z;
            double MinZ = (box.Min.Z + box_bias);
            double MaxZ = (box.Max.Z + box_bias);
            Autodesk.Revit.DB.PlanViewRange range = view1.GetViewRange();
            // All four planes are tied to the plan's own level, so every offset set below is
            // measured from that level's elevation.
            range.SetLevelId(Autodesk.Revit.DB.PlanViewPlane.CutPlane, level.Id);
            range.SetLevelId(Autodesk.Revit.DB.PlanViewPlane.TopClipPlane, level.Id);
            range.SetLevelId(Autodesk.Revit.DB.PlanViewPlane.BottomClipPlane, level.Id);
            range.SetLevelId(Autodesk.Revit.DB.PlanViewPlane.ViewDepthPlane, level.Id);
            // View depth goes to the bottom of the box, while cut, top and bottom clip all go to
            // its top. With MinZ 5, MaxZ 15 and a level elevation of 3, the depth offset is 2 and
            // the other three are 12.
            range.SetOffset(Autodesk.Revit.DB.PlanViewPlane.ViewDepthPlane, (MinZ - level.Elevation));
            range.SetOffset(Autodesk.Revit.DB.PlanViewPlane.CutPlane, (MaxZ - level.Elevation));
            range.SetOffset(Autodesk.Revit.DB.PlanViewPlane.TopClipPlane, (MaxZ - level.Elevation));
            range.SetOffset(Autodesk.Revit.DB.PlanViewPlane.BottomClipPlane, (MaxZ - level.Elevation));
            // Only SetViewRange changes the document. The PlanViewRange edits above act on an
            // object that takes effect only when it is applied here.
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(doc, "Set View Range"))
            {
                t.Start();
                view1.SetViewRange(range);
                t.Commit();
            }
            
        }
        
        /// <summary>
        /// Shows a dialog naming the view's kind. A ViewType value with no case below leaves the
        /// text as The view is, with nothing after it.
        /// </summary>
        public void GetViewType(Autodesk.Revit.DB.View view)
        {
            string info = "The view is ";
            Autodesk.Revit.DB.ViewType type = view.ViewType;
            switch (type)
            {
                case Autodesk.Revit.DB.ViewType.AreaPlan:
                    info = (info + "an area view.");
                    break;
                case Autodesk.Revit.DB.ViewType.CeilingPlan:
                    info = (info + "a reflected ceiling plan view.");
                    break;
                case Autodesk.Revit.DB.ViewType.ColumnSchedule:
                    info = (info + "a column schedule view.");
                    break;
                case Autodesk.Revit.DB.ViewType.CostReport:
                    info = (info + "a cost report view.");
                    break;
                case Autodesk.Revit.DB.ViewType.Detail:
                    info = (info + "a detail view.");
                    break;
                case Autodesk.Revit.DB.ViewType.DraftingView:
                    info = (info + "a drafting view.");
                    break;
                case Autodesk.Revit.DB.ViewType.DrawingSheet:
                    info = (info + "a drawing sheet view.");
                    break;
                case Autodesk.Revit.DB.ViewType.Elevation:
                    info = (info + "an elevation view.");
                    break;
                case Autodesk.Revit.DB.ViewType.EngineeringPlan:
                    info = (info + "an engineering view.");
                    break;
                case Autodesk.Revit.DB.ViewType.FloorPlan:
                    info = (info + "afloor plan view.");
                    break;
                case Autodesk.Revit.DB.ViewType.Internal:
                    info = (info + "Revit\'s internal view.");
                    break;
                case Autodesk.Revit.DB.ViewType.Legend:
                    info = (info + "a legend view.");
                    break;
                case Autodesk.Revit.DB.ViewType.LoadsReport:
                    info = (info + "a loads report view.");
                    break;
                case Autodesk.Revit.DB.ViewType.PanelSchedule:
                    info = (info + "a panel schedule view.");
                    break;
                case Autodesk.Revit.DB.ViewType.PressureLossReport:
                    info = (info + "a pressure loss report view.");
                    break;
                case Autodesk.Revit.DB.ViewType.Rendering:
                    info = (info + "a rendering view.");
                    break;
                case Autodesk.Revit.DB.ViewType.Report:
                    info = (info + "a report view.");
                    break;
                case Autodesk.Revit.DB.ViewType.Schedule:
                    info = (info + "a schedule view.");
                    break;
                case Autodesk.Revit.DB.ViewType.Section:
                    info = (info + "a cross section view.");
                    break;
                case Autodesk.Revit.DB.ViewType.ThreeD:
                    info = (info + "a 3-D view.");
                    break;
                case Autodesk.Revit.DB.ViewType.Undefined:
                    info = (info + "an undefined/unspecified view.");
                    break;
                case Autodesk.Revit.DB.ViewType.Walkthrough:
                    info = (info + "a walkthrough view.");
                    break;
            }
            Autodesk.Revit.UI.TaskDialog.Show("Revit", info);
        }
        
        /// <summary>
        /// Deletes every filter element in the document. The ids are gathered first and deleted
        /// afterwards, so the collector is not walked while elements disappear. Document.Delete
        /// needs an open transaction, which this method does not start, so the caller must have
        /// one.
        /// </summary>
        public void ViewFiltersDelete(Autodesk.Revit.DB.Document pDoc)
        {
            System.Collections.ArrayList arrList = new System.Collections.ArrayList();
            Autodesk.Revit.DB.FilteredElementCollector collector = new Autodesk.Revit.DB.FilteredElementCollector(pDoc);
            Autodesk.Revit.DB.FilteredElementIterator iterator = collector.OfClass(typeof(Autodesk.Revit.DB.FilterElement)).GetElementIterator();
            iterator.Reset();
            while (iterator.MoveNext())
            {
                Autodesk.Revit.DB.FilterElement filter = (iterator.Current as Autodesk.Revit.DB.FilterElement);
                arrList.Add(filter.Id);
            }
            
            foreach (Autodesk.Revit.DB.ElementId id in arrList)
            {
                try {
                    // Each failure is shown, and the loop continues with the next id.
                    pDoc.Delete(id);
                }
                catch (System.Exception ex) {
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                }
                
            }
            
        }
        
        /// <summary>
        /// The tree built by ViewsMgr. Its view nodes are meant to be checked before SelectViews
        /// reads them.
        /// </summary>
        public System.Windows.Forms.TreeNode AllViewsNames
        {
            get
            {
                return this.m_allViewsNames;
            }
        }
        
        public System.Collections.ArrayList AllTitleBlocksNames
        {
            get
            {
                return this.m_allTitleBlocksNames;
            }
        }
        
        public string SheetName
        {
            get;
            set;
        }
        
        /// <summary>
        /// Fills the view set and the tree from the document. Calling it again adds tree nodes for
        /// the same views a second time, under the existing type nodes.
        /// </summary>
        public void ViewsMgr(Autodesk.Revit.DB.Document doc)
        {
            GetAllViews(doc);
        }
        
        /// <summary>
        /// Walks every View element and keeps non-templates whose type element is named neither
        /// Schedule nor Drawing Sheet. Each kept view goes into m_allViews and into the tree under
        /// its type name.
        /// </summary>
        private void GetAllViews(Autodesk.Revit.DB.Document pDoc)
        {
            Autodesk.Revit.DB.FilteredElementCollector collector = new Autodesk.Revit.DB.FilteredElementCollector(pDoc);
            Autodesk.Revit.DB.FilteredElementIterator iterator = collector.OfClass(typeof(Autodesk.Revit.DB.View)).GetElementIterator();
            iterator.Reset();
            while (iterator.MoveNext())
            {
                Autodesk.Revit.DB.View v = (iterator.Current as Autodesk.Revit.DB.View);
                if (((v != null) 
                            && (v.IsTemplate == false)))
                {
                    Autodesk.Revit.DB.ElementType et = (pDoc.GetElement(v.GetTypeId()) as Autodesk.Revit.DB.ElementType);
                    if (((et != null) 
                                && (et.Name.Equals("Schedule") == false) 
                                && (et.Name.Equals("Drawing Sheet") == false)))
                    {
                        this.m_allViews.Insert(v);
                        AssortViews(v.Name, et.Name);
                    }
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Adds a view name under the tree node for its type, creating the type node on first use.
        /// Nodes are matched on Tag, which holds the raw type name, because Text is changed for
        /// display.
        /// </summary>
        private void AssortViews(string view, string type)
        {
            foreach (System.Windows.Forms.TreeNode n in this.AllViewsNames.Nodes)
            {
                if (n.Tag.Equals(type))
                {
                    n.Nodes.Add(new System.Windows.Forms.TreeNode(view));
                    return;                 }
                
            }
            
            System.Windows.Forms.TreeNode typeN = new System.Windows.Forms.TreeNode(type);
            typeN.Tag = type;
            // The display text is Elevations [Building Elevation] for that one type name;
            // otherwise it is the type name plus s, so Floor Plan gives Floor Plans.
            if (type.Equals("Building Elevation"))
            {
                typeN.Text = ("Elevations [" + (type + "]"));
            }
            else {
                
                typeN.Text = (type + "s");
            }
            
            typeN.Nodes.Add(new System.Windows.Forms.TreeNode(view));
            this.AllViewsNames.Nodes.Add(typeN);
        }
        
        /// <summary>
        /// Turns checked leaf nodes under each type node into entries of m_selectedViews, matching
        /// by name. Only the second tree level is read, so checking a type node alone selects
        /// nothing.
        /// </summary>
        public void SelectViews()
        {
            System.Collections.ArrayList checkedNames = new System.Collections.ArrayList();
            foreach (System.Windows.Forms.TreeNode types in this.AllViewsNames.Nodes)
            {
                foreach (System.Windows.Forms.TreeNode n in types.Nodes)
                {
                    if (((n.Checked == true) 
                                && (n.Nodes.Count == 0)))
                    {
                        checkedNames.Add(n.Text);
                    }
                    
                }
                
            }
            
            // Matches by name, so every view in m_allViews whose name equals a checked name is
            // inserted. The break stops searching once a view has been matched.
            foreach (Autodesk.Revit.DB.View v in this.m_allViews)
            {
                foreach (string viewName in checkedNames)
                {
                    if (viewName.Equals(v.Name))
                    {
                        this.m_selectedViews.Insert(v);
                        break;                     }
                    
                }
                
            }
            
        }
        
        /// <summary>
        /// Creates a sheet with the given title block type, name and number in its own transaction
        /// and returns its id. It returns null when pDoc is null, or when creation or naming
        /// throws, after showing the details and rolling back.
        /// </summary>
        public static Autodesk.Revit.DB.ElementId GenerateSheet(Autodesk.Revit.DB.Document pDoc, string pstrSheetNumber, string pstrSheetName, Autodesk.Revit.DB.FamilySymbol pTitleBlock)
        {
            Autodesk.Revit.DB.ElementId eid = null;
            if ((pDoc != null))
            {
                using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(pDoc, "GenerateSheet"))
                {
                    t.Start();
                    try {
                        Autodesk.Revit.DB.ViewSheet vs = Autodesk.Revit.DB.ViewSheet.Create(pDoc, pTitleBlock.Id);
                        vs.Name = pstrSheetName;
                        // Assigning a number already used by another sheet throws, which lands in
                        // the catch below.
                        vs.SheetNumber = pstrSheetNumber;
                        eid = vs.Id;
                        t.Commit();
                    }
                    catch (System.Exception ex) {
                        System.Windows.Forms.MessageBox.Show((("Unable to generate new sheet (GenerateSheet)" + (System.Environment.NewLine + (ex.Message + (System.Environment.NewLine + (ex.StackTrace + (System.Environment.NewLine + ("Sheet Number = " + (pstrSheetNumber + (System.Environment.NewLine + ("Sheet Name = " + (pstrSheetName + "")))))))))))), "Error");
                        t.RollBack();
                    }
                    
                }
                
            }
            
            return eid;
        }
        
        /// <summary>
        /// Renames the sheet only when it is not a template and can be printed, returning true only
        /// in that case. A pE that is not a ViewSheet leaves vs null; the resulting exception is
        /// reported and the transaction rolled back.
        /// </summary>
        public static bool RenameSheet(Autodesk.Revit.DB.Document pDoc, Autodesk.Revit.DB.Element pE, string pstrSheetName)
        {
            bool res = false;
            if ((pDoc != null))
            {
                using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(pDoc, " RenameSheet"))
                {
                    t.Start();
                    try {
                        Autodesk.Revit.DB.ViewSheet vs = (pE as Autodesk.Revit.DB.ViewSheet);
                        if (((vs.IsTemplate == false) 
                                    && (vs.CanBePrinted == true)))
                        {
                            vs.Name = pstrSheetName;
                            res = true;                         }
                        
                        t.Commit();
                    }
                    catch (System.Exception ex) {
                        MessageBox.Show((("Unable to rename sheet (RenameSheet)" + (System.Environment.NewLine + (ex.Message + (System.Environment.NewLine + (ex.StackTrace + (System.Environment.NewLine + ("Sheet Name = " + (pstrSheetName + ""))))))))) , "Error");
                        t.RollBack();
                    }
                    
                }
                
            }
            
            return res;
        }
        
        /// <summary>
        /// Finds the title block type whose Family:Type text exactly equals the argument, for
        /// example TB:Large. It returns null for a null or empty argument, or when nothing matches.
        /// The foreach casts every list element to FamilySymbol, so the list must hold only those,
        /// as GetTitleBlockNames provides.
        /// </summary>
        public static Autodesk.Revit.DB.FamilySymbol ChooseTitleBlock(string pstrFamilyAndTypeNameToCheck, System.Collections.Generic.IList<Autodesk.Revit.DB.Element> pAllTitleBlocks)
        {
            string s1 = string.Empty;
            string s2 = string.Empty;
            string strFamilyTypeName = string.Empty;
            Autodesk.Revit.DB.FamilySymbol fs = null;
            if (!(string.IsNullOrEmpty(pstrFamilyAndTypeNameToCheck)))
            {
                foreach (Autodesk.Revit.DB.FamilySymbol fst in pAllTitleBlocks)
                {
                    s1 = fst.Family.Name;
                    s2 = fst.Name;
                    strFamilyTypeName = (s1 + (":" + s2));
                    if (pstrFamilyAndTypeNameToCheck.Equals(strFamilyTypeName))
                    {
                        fs = fst;
                        break;
                    }
                    
                }
                
            }
            
            return fs;
        }
        
        /// <summary>
        /// Returns Family:Type strings for every title block type, in collector order. The same
        /// elements are handed back through pAllTitleBlocks, so a chosen string can be resolved
        /// with ChooseTitleBlock.
        /// </summary>
        public static System.Collections.Generic.List<string> GetTitleBlockNames(Autodesk.Revit.DB.Document pDoc, out System.Collections.Generic.IList<Autodesk.Revit.DB.Element> pAllTitleBlocks)
        {
            string s1 = string.Empty;
            string s2 = string.Empty;
            string strFamilyTypeName = string.Empty;
            System.Collections.Generic.List<string> titleBlocks = new System.Collections.Generic.List<string>();
            Autodesk.Revit.DB.FilteredElementCollector e1 = new Autodesk.Revit.DB.FilteredElementCollector(pDoc);
            e1.OfClass(typeof(Autodesk.Revit.DB.FamilySymbol));
            e1.OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_TitleBlocks);
            pAllTitleBlocks = e1.ToElements();
            if ((pAllTitleBlocks.Count != 0))
            {
                foreach (Autodesk.Revit.DB.Element e2 in pAllTitleBlocks)
                {
                    Autodesk.Revit.DB.FamilySymbol fs = (e2 as Autodesk.Revit.DB.FamilySymbol);
                    s1 = fs.Family.Name;
                    s2 = fs.Name;
                    strFamilyTypeName = (s1 + (":" + s2));
                    titleBlocks.Add(strFamilyTypeName);
                }
                
            }
            
            return titleBlocks;
        }
        
        /// <summary>
        /// True when at least one title block type is loaded, whether or not any is placed on a
        /// sheet.
        /// </summary>
        public static bool HasTitleBlock(Autodesk.Revit.DB.Document pDoc)
        {
            bool res = true;
            Autodesk.Revit.DB.FilteredElementCollector e = new Autodesk.Revit.DB.FilteredElementCollector(pDoc);
            e.OfClass(typeof(Autodesk.Revit.DB.FamilySymbol));
            e.OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_TitleBlocks);
            if ((e.ToElements().Count == 0))
            {
                res = false;
            }
            
            return res;
        }
        
        /// <summary>
        /// Places each view of the set on the sheet in a grid. CalculateDistance sizes the cells
        /// and sets m_rows, GetOffSet gives the first position, and each view is rescaled to its
        /// cell before its viewport is created.
        /// </summary>
        private void PlaceViews(Autodesk.Revit.DB.ViewSet views, Autodesk.Revit.DB.ViewSheet sheet)
        {
            double distanceX = 0;
            double distanceY = 0;
            this.CalculateDistance(sheet.Outline, views.Size, ref distanceX, ref distanceY);
            Autodesk.Revit.DB.UV startPoint = this.GetOffSet(sheet.Outline, distanceX, distanceY);
            double offSetX = startPoint.U;
            double offSetY = startPoint.V;
            int i = 1;
            foreach (Autodesk.Revit.DB.View v in views)
            {
                Autodesk.Revit.DB.UV point = new Autodesk.Revit.DB.UV(offSetX, offSetY);
                Autodesk.Revit.DB.View v1 = v;
                Rescale(v1, distanceX, distanceY);
                try {
                    // An ArgumentException from Viewport.Create, for example for a view that
                    // cannot be added to this sheet, is ignored. The grid position still advances,
                    // so that cell stays empty.
                    Autodesk.Revit.DB.Viewport.Create(v1.Document, sheet.Id, v1.Id, new Autodesk.Revit.DB.XYZ(point.U, point.V, 0));                 }
                catch (Autodesk.Revit.Exceptions.ArgumentException) {
                }
                
                // After each view, the counter decides the next cell. With m_rows at 3, views 1
                // and 2 step right by 80% of a cell width, and view 3 sends the next view back to
                // the start column, one cell height further along V.
                if ((0 != (i++ % this.m_rows)))
                {
                    offSetX = (offSetX + (distanceX * (1 - this.TITLEBAR)));
                    continue;                 }
                
                offSetX = startPoint.U;
                offSetY = (offSetY + distanceY);
            }
            
        }
        
        /// <summary>
        /// Start point of the grid: 0.618 of a cell width and 0.618 of a cell height in from the
        /// outline's minimum corner.
        /// </summary>
        private Autodesk.Revit.DB.UV GetOffSet(Autodesk.Revit.DB.BoundingBoxUV bBox, double x, double y)
        {
            return new Autodesk.Revit.DB.UV((bBox.Min.U + (x * this.GOLDENSECTION)), (bBox.Min.V + (y * this.GOLDENSECTION)));
        }
        
        /// <summary>
        /// Computes the cell width x and height y for amount views. The usable area is 80% of the
        /// width times the full height, and amount is raised to the next perfect square so the grid
        /// is square, with rows as its root. Each cell gets area/amount with a 0.618 side ratio,
        /// the long side following the larger maximum coordinate.
        /// </summary>
        private void CalculateDistance(Autodesk.Revit.DB.BoundingBoxUV bBox, int amount, ref double x, ref double y)
        {
            double terrain = ((bBox.Max.U - bBox.Min.U) 
                        * (1 - this.TITLEBAR));
            double height = (bBox.Max.V - bBox.Min.V);
            double rows = System.Math.Sqrt(amount);
            // Raises amount one step at a time until its square root is whole: 5 becomes 6, 7, 8
            // and then 9, giving 3 rows.
            while ((0 < (rows - ((int)(rows))))) {
                amount = (amount + 1);
                rows = System.Math.Sqrt(amount);
            }
            
            this.m_rows = rows;
            // Worked example: an outline with U from 0 to 3 and V from 0 to 2, holding 5 views,
            // gives a usable area of 2.4 × 2 = 4.8 and amount 9. That makes the area per cell
            // 0.533. Since 3 > 2, x = √(0.533 / 0.618) ≈ 0.929 and y = 0.618 × 0.929 ≈ 0.574.
            double surface = ((terrain * height) 
                        / amount);
            // Orientation is chosen by comparing the maximum corners, not the extents; for an
            // outline starting at 0, these are the width and height.
            if ((bBox.Max.U > bBox.Max.V))
            {
                x = System.Math.Sqrt((surface / this.GOLDENSECTION));
                y = (this.GOLDENSECTION * x);
                return;             }
            
            y = System.Math.Sqrt((surface / this.GOLDENSECTION));
            x = (this.GOLDENSECTION * y);
        }
        
        /// <summary>
        /// Multiplies the view's scale so its outline roughly fits a cell: the larger outline side
        /// is divided by the matching cell side and then doubled. For example, an outline of 1.5 by
        /// 1.0 with x of 0.929 gives 2 × 1.5 / 0.929 ≈ 3.23, which turns 1:100 into 1:323 after
        /// truncation to int.
        /// </summary>
        private static void Rescale(Autodesk.Revit.DB.View view, double x, double y)
        {
            double scale = 2;
            Autodesk.Revit.DB.UV ViewSize = new Autodesk.Revit.DB.UV((view.Outline.Max.U - view.Outline.Min.U), (view.Outline.Max.V - view.Outline.Min.V));
            if ((ViewSize.U > ViewSize.V))
            {
                scale = ((ViewSize.U / x) 
                            * scale);
            }
            else {
                
                scale = ((ViewSize.V / y) 
                            * scale);
            }
            
            // Views at scale 1, or a factor of exactly zero, are left unchanged.
            if (((1 != view.Scale) 
                        && (0 != scale)))
            {
                view.Scale = ((int)((view.Scale * scale)));
            }
            
        }
        
        /// <summary>
        /// For each view placed on one or more sheets, lists its type, its name and the sheets as
        /// Name - Number, separated by commas. Views on no sheet are left out. Every view
        /// re-collects all sheets, so the work grows with views × sheets.
        /// </summary>
        public void viewSheetReport(Autodesk.Revit.DB.Document pDoc)
        {
            string s = "";
            foreach (Autodesk.Revit.DB.View v in new Autodesk.Revit.DB.FilteredElementCollector(pDoc).OfClass(typeof(Autodesk.Revit.DB.View)))
            {
                string strSheets = "";
                foreach (Autodesk.Revit.DB.ViewSheet vs in new Autodesk.Revit.DB.FilteredElementCollector(pDoc).OfClass(typeof(Autodesk.Revit.DB.ViewSheet)).Cast<Autodesk.Revit.DB.ViewSheet>())
                {
                    foreach (Autodesk.Revit.DB.ElementId eid in vs.GetAllPlacedViews())
                    {
                        if ((eid == v.Id))
                        {
                            strSheets = (strSheets 
                                        + (vs.Name + (" - " 
                                        + (vs.SheetNumber + ", "))));
                            break;
                        }
                        
                    }
                    
                }
                
                // TrimEnd drops the final comma and space, giving lines such as FloorPlan - Level
                // 1: Plans - A101.
                if ((strSheets != ""))
                {
                    s = (s 
                                + (v.ViewType.ToString() 
                                + (" - " 
                                + (v.Name 
                                + (": " 
                                + (strSheets.TrimEnd(new char[] {
                                            ' ',
                                            ','}) + (System.Environment.NewLine + System.Environment.NewLine)))))));
                }
                
            }
            
            Autodesk.Revit.UI.TaskDialog.Show("Sheet Report", s);
        }
        
        /// <summary>
        /// Copies the active sheet into the first other open document whose title differs, bringing
        /// along everything the sheet owns except its viewports. Viewports are deleted in a source
        /// transaction first, so they are not copied. The sheet and its other elements are copied
        /// in a transaction on the other document, and the source transaction is then rolled back
        /// to restore the viewports.
        /// </summary>
        public void CopySheet(Autodesk.Revit.DB.Document pDoc, Autodesk.Revit.ApplicationServices.Application pApp)
        {
            Autodesk.Revit.DB.ViewSheet activeViewSheet = pDoc.ActiveView as Autodesk.Revit.DB.ViewSheet;
            if ((activeViewSheet == null))
            {
                Autodesk.Revit.UI.TaskDialog.Show("Error", "Active view must be a sheet.");
                return;             }
            
            // Uses the first open document whose title differs from pDoc's title. With only one
            // document open, the command stops with a message.
            Autodesk.Revit.DB.Document docTemplate = pApp.Documents.Cast<Autodesk.Revit.DB.Document>().Where(delegate (Autodesk.Revit.DB.Document d)
                    {
                        return (d.Title 
                                    != pDoc.Title);
                    }).FirstOrDefault();
            if ((docTemplate == null))
            {
                Autodesk.Revit.UI.TaskDialog.Show("Error", "There must be a 2nd document open.");
                return;             }
            
            System.Collections.Generic.ICollection<Autodesk.Revit.DB.ElementId> elementsToCopy = new System.Collections.ObjectModel.Collection<Autodesk.Revit.DB.ElementId>();
            elementsToCopy.Add(activeViewSheet.Id);
            System.Collections.Generic.ICollection<Autodesk.Revit.DB.ElementId> otherViewElements = new System.Collections.ObjectModel.Collection<Autodesk.Revit.DB.ElementId>();
            // Collects everything owned by the sheet view except viewports. These elements are
            // copied view-to-view after the sheet itself has been copied.
            foreach (Autodesk.Revit.DB.Element e in new Autodesk.Revit.DB.FilteredElementCollector(pDoc).OwnedByView(pDoc.ActiveView.Id))
            {
                if ((e is Autodesk.Revit.DB.Viewport) 
                            == false)
                {
                    otherViewElements.Add(e.Id);
                }
                
            }
            
            using (Autodesk.Revit.DB.Transaction t0 = new Autodesk.Revit.DB.Transaction(pDoc, "Delete Viewports"))
            {
                t0.Start();
                // ToList materialises the viewports before any are deleted, so the collector is
                // not read while elements are being removed.
                foreach (Autodesk.Revit.DB.Viewport vp in new Autodesk.Revit.DB.FilteredElementCollector(pDoc).OfClass(typeof(Autodesk.Revit.DB.Viewport)).Cast<Autodesk.Revit.DB.Viewport>().Where(delegate (Autodesk.Revit.DB.Viewport q)
                        {
                            return q.SheetId == activeViewSheet.Id;
                        }).ToList())
                {
                    pDoc.Delete(vp.Id);
                }
                
                // A transaction on the second document can run while t0 is open on the first,
                // because each document has its own transaction.
                using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(docTemplate, "Copy View Template"))
                {
                    t.Start();
                    // CopyElements returns the new ids. The first one is taken as the copied
                    // sheet, which is the only element in elementsToCopy.
                    Autodesk.Revit.DB.ViewSheet vs = docTemplate.GetElement(Autodesk.Revit.DB.ElementTransformUtils.CopyElements(pDoc, elementsToCopy, docTemplate, Autodesk.Revit.DB.Transform.Identity, new Autodesk.Revit.DB.CopyPasteOptions()).First()) as Autodesk.Revit.DB.ViewSheet;
                    // The view-to-view overload copies the sheet's other elements into the new
                    // sheet at the same positions, using Transform.Identity.
                    Autodesk.Revit.DB.ElementTransformUtils.CopyElements(activeViewSheet, otherViewElements, vs, Autodesk.Revit.DB.Transform.Identity, new Autodesk.Revit.DB.CopyPasteOptions());
                    t.Commit();
                }
                
                // Rolling back t0 restores the deleted viewports in the source document, so only
                // the other document keeps a change.
                t0.RollBack();             }
            
        }
        
        /// <summary>
        /// Asks for two points, duplicates the active view as a dependent cropped to them, and
        /// places it on a new sheet with the first title block type at scale 1:10. The sheet is
        /// then opened. The first pick becomes the crop box minimum and the second its maximum.
        /// </summary>
        public void MakeViewAndSheetWith2Clicks(Autodesk.Revit.DB.Document pDoc)
        {
            Autodesk.Revit.UI.UIDocument uiDoc = new Autodesk.Revit.UI.UIDocument(pDoc);
            Autodesk.Revit.DB.XYZ lowerLeftPoint = uiDoc.Selection.PickPoint("Pick lower left corner");
            Autodesk.Revit.DB.XYZ upperRightPoint = uiDoc.Selection.PickPoint("Pick upper right corner");
            Autodesk.Revit.DB.BoundingBoxXYZ bbox = new Autodesk.Revit.DB.BoundingBoxXYZ();
            bbox.Min = lowerLeftPoint;
            bbox.Max = upperRightPoint;
            Autodesk.Revit.DB.FilteredElementCollector tbCol = new Autodesk.Revit.DB.FilteredElementCollector(pDoc);
            tbCol.OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_TitleBlocks);
            tbCol.WhereElementIsElementType();
            // FirstElementId gives the first title block type, or InvalidElementId when none is
            // loaded.
            Autodesk.Revit.DB.ElementId tbId = tbCol.FirstElementId();
            Autodesk.Revit.DB.ViewSheet vs = null;
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(pDoc, "crop"))
            {
                t.Start();
                Autodesk.Revit.DB.ElementId dupViewId = pDoc.ActiveView.Duplicate(Autodesk.Revit.DB.ViewDuplicateOption.AsDependent);
                Autodesk.Revit.DB.View dupView = pDoc.GetElement(dupViewId) as Autodesk.Revit.DB.View;
                dupView.CropBox = bbox;
                vs = Autodesk.Revit.DB.ViewSheet.Create(pDoc, tbId);
                // The dependent view is named after the new sheet's default name and number,
                // joined by a dash.
                dupView.Name = (vs.Name + ("-" + vs.SheetNumber));
                dupView.Scale = 10;
                Autodesk.Revit.DB.Viewport.Create(pDoc, vs.Id, dupViewId, Autodesk.Revit.DB.XYZ.Zero);
                t.Commit();
            }
            
            // The sheet is opened only after the commit, outside the transaction.
            uiDoc.ActiveView = vs;
        }
        
        /// <summary>
        /// Returns the UIView showing the document's active view, or null when none of the open
        /// windows shows it.
        /// </summary>
        private static Autodesk.Revit.UI.UIView GetActiveUiView(Autodesk.Revit.UI.UIDocument uidoc)
        {
            Autodesk.Revit.DB.View av = uidoc.Document.ActiveView;
            System.Collections.Generic.IList<Autodesk.Revit.UI.UIView> uiviews = uidoc.GetOpenUIViews();
            Autodesk.Revit.UI.UIView uiview = null;
            foreach (Autodesk.Revit.UI.UIView uv in uiviews)
            {
                if (uv.ViewId.Equals(av.Id))
                {
                    uiview = uv;
                    break;
                }
                
            }
            
            return uiview;
        }
        
        /// <summary>
        /// Applies the template named exactly MyViewTemplate to the active view. First throws when
        /// no template has that name.
        /// </summary>
        public void ApplyViewTemplateToActiveView(Autodesk.Revit.DB.Document doc)
        {
            Autodesk.Revit.DB.View myViewTemplate = new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.View)).Cast<Autodesk.Revit.DB.View>().Where(delegate (Autodesk.Revit.DB.View v)
                    {
                        return v.IsTemplate && ((v.Name == "MyViewTemplate"));
                    }).First();
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(doc, "Set View Template"))
            {
                t.Start();
                doc.ActiveView.ViewTemplateId = myViewTemplate.Id;
                t.Commit();
            }
            
        }
        
        /// <summary>
        /// Copies every element in the scope box category from the open document whose path ends
        /// with pstrSourceFileName into pDoc, at identical coordinates. Only the suffix is
        /// compared, so Site.rvt matches that file in any folder, and also OldSite.rvt.
        /// </summary>
        public void CopyScopeBoxBtwDoc(Autodesk.Revit.DB.Document pDoc, Autodesk.Revit.ApplicationServices.Application pApp, string pstrSourceFileName)
        {
            Autodesk.Revit.DB.Document docSource = pApp.Documents.Cast<Autodesk.Revit.DB.Document>().FirstOrDefault(delegate (Autodesk.Revit.DB.Document q)
                    {
                        return q.PathName.EndsWith(pstrSourceFileName);
                    });
            if ((docSource == null))
            {
                Autodesk.Revit.UI.TaskDialog.Show("Error", ("No open document named " + pstrSourceFileName));
                return;             }
            
            System.Collections.Generic.ICollection<Autodesk.Revit.DB.ElementId> elementsToCopy = new Autodesk.Revit.DB.FilteredElementCollector(docSource).OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_VolumeOfInterest).ToElementIds();
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(pDoc, ("Copy Scope Box from " + pstrSourceFileName)))
            {
                t.Start();
                Autodesk.Revit.DB.ElementTransformUtils.CopyElements(docSource, elementsToCopy, pDoc, Autodesk.Revit.DB.Transform.Identity, new Autodesk.Revit.DB.CopyPasteOptions());
                t.Commit();
            }
            
        }
        
        /// <summary>
        /// For every sheet that has viewports, makes one copy per non-primary design option. Each
        /// copy is a new sheet with the same title block type, named Sheet - Option. For each
        /// viewport, the view is duplicated with detailing, named after the view and the option,
        /// set to show that option, and placed at the original centre. The method stops with a
        /// message when exactly one non-primary option exists.
        /// </summary>
        public void ViewDuplicateOptions(Autodesk.Revit.DB.Document pDoc, Autodesk.Revit.ApplicationServices.Application pApp)
        {
            Autodesk.Revit.UI.UIDocument uiDoc = new Autodesk.Revit.UI.UIDocument(pDoc);
            System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.DesignOption> optionList = new Autodesk.Revit.DB.FilteredElementCollector(pDoc).OfClass(typeof(Autodesk.Revit.DB.DesignOption)).Cast<Autodesk.Revit.DB.DesignOption>().Where(delegate (Autodesk.Revit.DB.DesignOption q)
                    {
                        return q.IsPrimary == false;
                    }).ToList();
            if ((optionList.Count() == 1))
            {
                Autodesk.Revit.UI.TaskDialog.Show("Error", "Only one design option exists. No views duplicated.");
                return;             }
            
            System.Collections.Generic.IList<Autodesk.Revit.DB.ViewSheet> dupSheetList = new System.Collections.Generic.List<Autodesk.Revit.DB.ViewSheet>();
            // Sheets are collected before the transaction starts, so the sheets created below are
            // not visited.
            System.Collections.Generic.IList<Autodesk.Revit.DB.ViewSheet> primarySheetList = new Autodesk.Revit.DB.FilteredElementCollector(pDoc).OfClass(typeof(Autodesk.Revit.DB.ViewSheet)).Cast<Autodesk.Revit.DB.ViewSheet>().ToList();
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(pDoc, "Duplicate Views by Option"))
            {
                t.Start();
                foreach (Autodesk.Revit.DB.ViewSheet vs in primarySheetList)
                {
                    System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.Viewport> viewportList = new Autodesk.Revit.DB.FilteredElementCollector(pDoc).OfClass(typeof(Autodesk.Revit.DB.Viewport)).Cast<Autodesk.Revit.DB.Viewport>().Where(delegate (Autodesk.Revit.DB.Viewport q)
                            {
                                return q.SheetId == vs.Id;
                            }).ToList();
                    if ((viewportList.Count() != 0))
                    {
                        // First throws when a sheet with viewports has no title block instance.
                        // That ends the command with the transaction uncommitted, so its changes
                        // are rolled back.
                        Autodesk.Revit.DB.FamilyInstance tblock = new Autodesk.Revit.DB.FilteredElementCollector(pDoc).OfClass(typeof(Autodesk.Revit.DB.FamilyInstance)).OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_TitleBlocks).Cast<Autodesk.Revit.DB.FamilyInstance>().First(delegate (Autodesk.Revit.DB.FamilyInstance q)
                                {
                                    return (q.OwnerViewId == vs.Id);
                                });
                        foreach (Autodesk.Revit.DB.DesignOption op in optionList)
                        {
                            Autodesk.Revit.DB.ViewSheet vs2 = Autodesk.Revit.DB.ViewSheet.Create(pDoc, tblock.GetTypeId());
                            vs2.Name = (vs.Name + (" - " + op.Name));
                            dupSheetList.Add(vs2);
                            foreach (Autodesk.Revit.DB.Viewport vp in viewportList)
                            {
                                Autodesk.Revit.DB.View orgView = (pDoc.GetElement(vp.ViewId) as Autodesk.Revit.DB.View);
                                // Centre of the source viewport on its sheet, reused as the
                                // placement point so the duplicate lands in the same spot.
                                Autodesk.Revit.DB.XYZ cntVP = vp.GetBoxCenter();
                                Autodesk.Revit.DB.ElementId dupViewId = orgView.Duplicate(Autodesk.Revit.DB.ViewDuplicateOption.WithDetailing);
                                Autodesk.Revit.DB.View dupView = (pDoc.GetElement(dupViewId) as Autodesk.Revit.DB.View);
                                // Braces are removed from the view name before the option is
                                // appended; for example, {3D} with option Scheme B gives 3D -
                                // Scheme B.
                                dupView.Name = ((orgView.Name.Replace("{", "").Replace("}", "") + " - ") 
                                            + op.Name);
                                // Sets the parameter found by the display name Visible In Option
                                // to the option's id, so the duplicate shows that option.
                                dupView.LookupParameter("Visible In Option").Set(op.Id);
                                Autodesk.Revit.DB.Viewport.Create(pDoc, vs2.Id, dupView.Id, cntVP);
                            }
                            
                        }
                        
                    }
                    
                }
                
                t.Commit();
            }
            
            // Sheets are activated only after the commit, because the active view cannot change
            // while a transaction is open. Each new sheet is opened in turn, which leaves the last
            // one active.
            foreach (Autodesk.Revit.DB.ViewSheet vs in dupSheetList)
            {
                uiDoc.ActiveView = vs;
            }
            
        }
        
        /// <summary>
        /// The same procedure as the Document overload, taking the document from the given
        /// UIDocument and activating the new sheets through it.
        /// </summary>
        public void ViewDuplicateOptions(Autodesk.Revit.UI.UIDocument uidoc)
        {
            Autodesk.Revit.DB.Document doc = uidoc.Document;
            System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.DesignOption> optionList = new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.DesignOption)).Cast<Autodesk.Revit.DB.DesignOption>().Where(delegate (Autodesk.Revit.DB.DesignOption q)
                    {
                        return q.IsPrimary == false;
                    }).ToList();
            if ((optionList.Count() == 1))
            {
                Autodesk.Revit.UI.TaskDialog.Show("Error", "Only one design option exists. No views duplicated.");
                return;             }
            
            System.Collections.Generic.IList<Autodesk.Revit.DB.ViewSheet> dupSheetList = new System.Collections.Generic.List<Autodesk.Revit.DB.ViewSheet>();
            System.Collections.Generic.IList<Autodesk.Revit.DB.ViewSheet> primarySheetList = new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.ViewSheet)).Cast<Autodesk.Revit.DB.ViewSheet>().ToList();
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(doc, "Duplicate Views by Option"))
            {
                t.Start();
                foreach (Autodesk.Revit.DB.ViewSheet vs in primarySheetList)
                {
                    System.Collections.Generic.IEnumerable<Autodesk.Revit.DB.Viewport> viewportList = new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.Viewport)).Cast<Autodesk.Revit.DB.Viewport>().Where(delegate (Autodesk.Revit.DB.Viewport q)
                            {
                                return q.SheetId == vs.Id;
                            }).ToList();
                    if ((viewportList.Count() != 0))
                    {
                        Autodesk.Revit.DB.FamilyInstance tblock = new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.FamilyInstance)).OfCategory(Autodesk.Revit.DB.BuiltInCategory.OST_TitleBlocks).Cast<Autodesk.Revit.DB.FamilyInstance>().First(delegate (Autodesk.Revit.DB.FamilyInstance q)
                                {
                                    return (q.OwnerViewId == vs.Id);
                                });
                        foreach (Autodesk.Revit.DB.DesignOption op in optionList)
                        {
                            Autodesk.Revit.DB.ViewSheet vs2 = Autodesk.Revit.DB.ViewSheet.Create(doc, tblock.GetTypeId());
                            vs2.Name = (vs.Name + (" - " + op.Name));
                            dupSheetList.Add(vs2);
                            foreach (Autodesk.Revit.DB.Viewport vp in viewportList)
                            {
                                Autodesk.Revit.DB.View orgView = (doc.GetElement(vp.ViewId) as Autodesk.Revit.DB.View);
                                Autodesk.Revit.DB.XYZ cntVP = vp.GetBoxCenter();
                                Autodesk.Revit.DB.ElementId dupViewId = orgView.Duplicate(Autodesk.Revit.DB.ViewDuplicateOption.WithDetailing);
                                Autodesk.Revit.DB.View dupView = (doc.GetElement(dupViewId) as Autodesk.Revit.DB.View);
                                dupView.Name = ((orgView.Name.Replace("{", "").Replace("}", "") + " - ") 
                                            + op.Name);
                                dupView.LookupParameter("Visible In Option").Set(op.Id);
                                Autodesk.Revit.DB.Viewport.Create(doc, vs2.Id, dupView.Id, cntVP);
                            }
                            
                        }
                        
                    }
                    
                }
                
                t.Commit();
            }
            
            foreach (Autodesk.Revit.DB.ViewSheet vs in dupSheetList)
            {
                uidoc.ActiveView = vs;
            }
            
        }
        
        /// <summary>
        /// Places two views, called parent and child here and found by element ids fixed in the
        /// code, side by side on one sheet. The child takes the parent's scale. Both crop boxes are
        /// opened to ±2000 and activated, the viewports are placed and moved, and then the saved
        /// crop boxes, crop flags and far clip offsets are written back. All of this happens in one
        /// transaction.
        /// </summary>
        public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            Autodesk.Revit.DB.Document doc = commandData.Application.ActiveUIDocument.Document;
            using (Autodesk.Revit.DB.Transaction trans = new Autodesk.Revit.DB.Transaction(doc))
            {
                trans.Start("Place views");
                Autodesk.Revit.DB.View viewParent = (doc.GetElement(new ElementId(180041)) as Autodesk.Revit.DB.View);
                Autodesk.Revit.DB.View viewChild = (doc.GetElement(new ElementId(180032)) as Autodesk.Revit.DB.View);
                Autodesk.Revit.DB.AssemblyInstance assembly = (doc.GetElement(new ElementId(179915)) as Autodesk.Revit.DB.AssemblyInstance);
                Autodesk.Revit.DB.ViewSheet sheet = (doc.GetElement(new ElementId(180049)) as Autodesk.Revit.DB.ViewSheet);
                int scale = viewParent.Scale;
                viewChild.Scale = scale;
                Autodesk.Revit.DB.BoundingBoxXYZ cropBoxP = null;
                Autodesk.Revit.DB.BoundingBoxXYZ cropBoxC = null;
                bool vpCropActue;
                bool vpCropVisiible;
                bool vcCropActue;
                bool vcCropVisiible;
                double oldBipOffsetP = 0;
                double oldBipOffsetC = 0;
                Autodesk.Revit.DB.Parameter pVp;
                // The crop transforms are captured before the boxes are changed. Their origins and
                // axes drive the moves below.
                Autodesk.Revit.DB.Transform cropP = viewParent.CropBox.Transform;
                Autodesk.Revit.DB.Transform cropC = viewChild.CropBox.Transform;
                cropBoxP = viewParent.CropBox;
                vpCropActue = viewParent.CropBoxActive;
                vpCropVisiible = viewParent.CropBoxVisible;
                pVp = viewParent.get_Parameter(_bipFarOffset);
                if ((pVp != null))
                {
                    oldBipOffsetP = pVp.AsDouble();
                }
                
                cropBoxC = viewChild.CropBox;
                vcCropActue = viewChild.CropBoxActive;
                vcCropVisiible = viewChild.CropBoxVisible;
                pVp = viewChild.get_Parameter(_bipFarOffset);
                if ((pVp != null))
                {
                    oldBipOffsetC = pVp.AsDouble();
                }
                
                // Each box is edited and then set back through the CropBox setter. The Min and Max
                // enabled flags switch on every bound on all three axes.
                Autodesk.Revit.DB.BoundingBoxXYZ cropBoxParent = viewParent.CropBox;
                cropBoxParent.set_MinEnabled(0, true);
                cropBoxParent.set_MinEnabled(1, true);
                cropBoxParent.set_MinEnabled(2, true);
                cropBoxParent.Min = new Autodesk.Revit.DB.XYZ(-2000, -2000, 0);
                cropBoxParent.set_MaxEnabled(0, true);
                cropBoxParent.set_MaxEnabled(1, true);
                cropBoxParent.set_MaxEnabled(2, true);
                cropBoxParent.Max = new Autodesk.Revit.DB.XYZ(2000, 2000, 0);
                Autodesk.Revit.DB.BoundingBoxXYZ cropBoxChild = viewChild.CropBox;
                cropBoxChild.set_MinEnabled(0, true);
                cropBoxChild.set_MinEnabled(1, true);
                cropBoxChild.set_MinEnabled(2, true);
                cropBoxChild.Min = new Autodesk.Revit.DB.XYZ(-2000, -2000, 0);
                cropBoxChild.set_MaxEnabled(0, true);
                cropBoxChild.set_MaxEnabled(1, true);
                cropBoxChild.set_MaxEnabled(2, true);
                cropBoxChild.Max = new Autodesk.Revit.DB.XYZ(2000, 2000, 0);
                viewParent.CropBox = cropBoxParent;
                viewChild.CropBox = cropBoxChild;
                // Regenerate runs between setting the boxes and activating cropping, and again
                // before placement, so the views are up to date when their viewports are created.
                doc.Regenerate();
                viewParent.CropBoxActive = true;
                viewChild.CropBoxActive = true;
                doc.Regenerate();
                Autodesk.Revit.DB.ElementId sheetId = sheet.Id;
                Autodesk.Revit.DB.XYZ pt = Autodesk.Revit.DB.XYZ.Zero;
                // Both viewports start at the sheet origin. After a regenerate their box outlines
                // are read, and the child is shifted so its minimum corner matches the parent's.
                Autodesk.Revit.DB.Viewport vpP = Autodesk.Revit.DB.Viewport.Create(doc, sheetId, viewParent.Id, pt);
                Autodesk.Revit.DB.Viewport vpC = Autodesk.Revit.DB.Viewport.Create(doc, sheetId, viewChild.Id, pt);
                doc.Regenerate();
                Autodesk.Revit.DB.Outline outlineP = vpP.GetBoxOutline();
                Autodesk.Revit.DB.Outline outlineC = vpC.GetBoxOutline();
                Autodesk.Revit.DB.XYZ tmpPtP = outlineP.MinimumPoint;
                Autodesk.Revit.DB.XYZ tmpPtC = outlineC.MinimumPoint;
                Autodesk.Revit.DB.XYZ move1 = (tmpPtP - tmpPtC);
                Autodesk.Revit.DB.ElementTransformUtils.MoveElement(doc, vpC.Id, move1);
                // Each viewport is then moved by the offset of its view's crop origin from the
                // assembly origin. This offset is projected onto the crop's X and Y axes and
                // divided by the scale to turn model length into sheet length; for example, 100
                // along BasisX at scale 50 moves the viewport 2 along X.
                pt = assembly.GetTransform().Origin;
                Autodesk.Revit.DB.XYZ movp = (cropP.Origin - pt);
                Autodesk.Revit.DB.XYZ movP = (new Autodesk.Revit.DB.XYZ(movp.DotProduct(cropP.BasisX), movp.DotProduct(cropP.BasisY), 0) 
                            / scale);
                Autodesk.Revit.DB.ElementTransformUtils.MoveElement(doc, vpP.Id, movP);
                movp = (cropC.Origin - pt);
                Autodesk.Revit.DB.XYZ movC = (new Autodesk.Revit.DB.XYZ(movp.DotProduct(cropC.BasisX), movp.DotProduct(cropC.BasisY), 0) 
                            / scale);
                Autodesk.Revit.DB.ElementTransformUtils.MoveElement(doc, vpC.Id, movC);
                double hx = 2.755905516;
                double hy = 1.9488189006;
                // Both viewports then move by the same vector, built from the sheet origin and two
                // fixed lengths, so their relative position is kept.
                Autodesk.Revit.DB.XYZ MidPt = ((sheet.Origin 
                            + (Autodesk.Revit.DB.XYZ.BasisX * hx) 
                            + (Autodesk.Revit.DB.XYZ.BasisY * hy)) 
                            / 2);
                Autodesk.Revit.DB.ElementTransformUtils.MoveElement(doc, vpP.Id, MidPt);
                Autodesk.Revit.DB.ElementTransformUtils.MoveElement(doc, vpC.Id, MidPt);
                // Shifts the child in the negative X direction by half the parent's outline width,
                // plus the child's outline width, plus 1 unit.
                movP = (Autodesk.Revit.DB.XYZ.BasisX 
                            * (0 - (((((outlineP.MaximumPoint.X - outlineP.MinimumPoint.X) 
                            / 2) 
                            + (outlineC.MaximumPoint.X - outlineC.MinimumPoint.X)) + 1))));
                Autodesk.Revit.DB.ElementTransformUtils.MoveElement(doc, vpC.Id, movP);
                // After a final regenerate, the saved crop settings go back on each view. Each far
                // clip offset is written back only when that view has the parameter.
                doc.Regenerate();
                viewParent.CropBox = cropBoxP;
                viewParent.CropBoxActive = vpCropActue;
                viewParent.CropBoxVisible = vpCropVisiible;
                pVp = viewParent.get_Parameter(_bipFarOffset);
                if ((pVp != null))
                {
                    pVp.Set(oldBipOffsetP);
                }
                
                viewChild.CropBox = cropBoxC;
                viewChild.CropBoxActive = vcCropActue;
                viewChild.CropBoxVisible = vcCropVisiible;
                pVp = viewChild.get_Parameter(_bipFarOffset);
                if ((pVp != null))
                {
                    pVp.Set(oldBipOffsetC);
                }
                
                trans.Commit();
            }
            
            return Autodesk.Revit.UI.Result.Succeeded;
        }
        
        /// <summary>
        /// Places two plan views, found by fixed element ids, on a new sheet named test3 using a
        /// fixed title block type, and aligns the lower-left corners of their viewports. It calls
        /// Regenerate, creates elements and edits crops without starting a transaction, so the
        /// caller must have one open.
        /// </summary>
        public static void test4(Autodesk.Revit.DB.Document pDoc)
        {
            Autodesk.Revit.DB.FamilySymbol fs = (pDoc.GetElement(new ElementId(143899)) as Autodesk.Revit.DB.FamilySymbol);
            Autodesk.Revit.DB.ViewPlan viewP = (pDoc.GetElement(new ElementId(205387)) as Autodesk.Revit.DB.ViewPlan);
            Autodesk.Revit.DB.ViewPlan viewC = (pDoc.GetElement(new ElementId(205424)) as Autodesk.Revit.DB.ViewPlan);
            Autodesk.Revit.DB.BoundingBoxXYZ cropBoxP = null;
            // A crop box is remembered only for a view whose crop is active; null means the view
            // was uncropped.
            if (viewP.CropBoxActive)
            {
                cropBoxP = viewP.CropBox;
            }
            
            Autodesk.Revit.DB.BoundingBoxXYZ cropBoxC = null;
            if (viewC.CropBoxActive)
            {
                cropBoxC = viewC.CropBox;
            }
            
            // When the parent is cropped, the child borrows the parent's crop box, so both
            // viewports come out the same size. Otherwise both views get a ±2000 box, and cropping
            // is activated after a regenerate.
            if ((cropBoxP != null))
            {
                viewC.CropBox = cropBoxP;
                viewC.CropBoxActive = true;
            }
            else {
                
                Autodesk.Revit.DB.BoundingBoxXYZ cb = new Autodesk.Revit.DB.BoundingBoxXYZ();
                cb.set_MinEnabled(0, true);
                cb.set_MinEnabled(1, true);
                cb.set_MinEnabled(2, true);
                cb.Min = new Autodesk.Revit.DB.XYZ(-2000, -2000, 0);
                cb.set_MaxEnabled(0, true);
                cb.set_MaxEnabled(1, true);
                cb.set_MaxEnabled(2, true);
                cb.Max = new Autodesk.Revit.DB.XYZ(2000, 2000, 0);
                viewC.CropBox = cb;
                viewP.CropBox = cb;
                pDoc.Regenerate();
                viewC.CropBoxActive = true;
                viewP.CropBoxActive = true;
            }
            
            pDoc.Regenerate();
            Autodesk.Revit.DB.ViewSheet vs = Autodesk.Revit.DB.ViewSheet.Create(pDoc, fs.Id);
            vs.Name = "test3";
            Autodesk.Revit.DB.ElementId sheetId = vs.Id;
            Autodesk.Revit.DB.XYZ pt = Autodesk.Revit.DB.XYZ.Zero;
            Autodesk.Revit.DB.Viewport vpP = Autodesk.Revit.DB.Viewport.Create(pDoc, sheetId, viewP.Id, pt);
            Autodesk.Revit.DB.Viewport vpC = Autodesk.Revit.DB.Viewport.Create(pDoc, sheetId, viewC.Id, pt);
            pDoc.Regenerate();
            Autodesk.Revit.DB.Outline outlineP = vpP.GetBoxOutline();
            Autodesk.Revit.DB.Outline outlineC = vpC.GetBoxOutline();
            Autodesk.Revit.DB.XYZ tmpPtP = outlineP.MinimumPoint;
            Autodesk.Revit.DB.XYZ tmpPtC = outlineC.MinimumPoint;
            Autodesk.Revit.DB.XYZ move1 = (tmpPtP - tmpPtC);
            Autodesk.Revit.DB.ElementTransformUtils.MoveElement(pDoc, vpC.Id, move1);
            pDoc.Regenerate();
            // Restores each view. Uncropped views have cropping turned off again, while cropped
            // views get their own saved box back, stay active and have the crop border hidden. The
            // child's own box replaces the parent crop it borrowed.
            if ((cropBoxP == null))
            {
                viewP.CropBoxActive = false;
            }
            else {
                
                viewP.CropBox = cropBoxP;
                viewP.CropBoxActive = true;
                viewP.CropBoxVisible = false;
            }
            
            if ((cropBoxC == null))
            {
                viewC.CropBoxActive = false;
            }
            else {
                
                viewC.CropBox = cropBoxC;
                viewC.CropBoxActive = true;
                viewC.CropBoxVisible = false;
            }
            
        }
        
        /// <summary>
        /// Builds a ViewSheets for the document and shows viewSheetSetForm modally. The form is
        /// disposed when it closes, and Succeeded is returned whatever the user did.
        /// </summary>
        public static Autodesk.Revit.UI.Result SelectViewSheetSet(Autodesk.Revit.DB.Document pDoc)
        {
            ViewSheets vsheets = new ViewSheets(pDoc);
            using (Realtime.Revit.Toolkit.viewSheetSetForm vf = new Realtime.Revit.Toolkit.viewSheetSetForm(pDoc, vsheets))
            {
                vf.ShowDialog();
            }
            
            return Autodesk.Revit.UI.Result.Succeeded;
        }
        
        /// <summary>
        /// Deletes every View element, including sheets and templates, in one transaction. A view
        /// whose deletion throws is skipped and not counted. The result is Succeeded when at least
        /// one deletion went through and Cancelled when none did.
        /// </summary>
        public static Autodesk.Revit.UI.Result DeleteAllSheetsAndViews(Autodesk.Revit.DB.Document pDoc, out int pintDeletions)
        {
            Autodesk.Revit.UI.Result res = Autodesk.Revit.UI.Result.Cancelled;
            int intNumDeletions = 0;
            Autodesk.Revit.DB.FilteredElementCollector col = new Autodesk.Revit.DB.FilteredElementCollector(pDoc);
            System.Collections.Generic.ICollection<Autodesk.Revit.DB.Element> e1 = col.OfClass(typeof(Autodesk.Revit.DB.View)).ToElements();
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(pDoc, "Delete All Sheets and Views"))
            {
                t.Start();
                foreach (Autodesk.Revit.DB.Element e2 in e1)
                {
                    try {
                        pDoc.Delete(e2.Id);
                        intNumDeletions = (intNumDeletions + 1);                     }
                    catch {
                    }
                    
                }
                
                t.Commit();
            }
            
            pintDeletions = intNumDeletions;
            if ((pintDeletions != 0))
            {
                res = Autodesk.Revit.UI.Result.Succeeded;
            }
            
            return res;
        }
        
        /// <summary>
        /// Like the overload above, but keeps the view named Project View and any view whose name
        /// is contained in a keep string. It also builds a log with one Type,Name line per deleted
        /// view under a heading.
        /// </summary>
        public static Autodesk.Revit.UI.Result DeleteAllSheetsAndViews(Autodesk.Revit.DB.Document pDoc, System.Collections.Generic.List<string> pstrNamesToKeep, out string pstrLogFileText, out int pintDeletions)
        {
            Autodesk.Revit.UI.Result res = Autodesk.Revit.UI.Result.Cancelled;
            int intNumDeletions = 0;
            string strLogFileData = "Views & Sheets Deleted";
            Autodesk.Revit.DB.FilteredElementCollector col = new Autodesk.Revit.DB.FilteredElementCollector(pDoc);
            System.Collections.Generic.ICollection<Autodesk.Revit.DB.Element> e1 = col.OfClass(typeof(Autodesk.Revit.DB.View)).ToElements();
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(pDoc, "DeleteAllSheetsAndViews"))
            {
                t.Start();
                foreach (Autodesk.Revit.DB.Element e2 in e1)
                {
                    try {
                        bool blnKeepView = false;
                        foreach (string v in pstrNamesToKeep)
                        {
                            // This is a substring test: a keep entry of Level 1 Plan keeps views
                            // named Level 1, Plan or even L, not only Level 1 Plan.
                            if (v.Contains(e2.Name))
                            {
                                blnKeepView = true;
                                break;                             }
                            
                        }
                        
                        if (((blnKeepView == false) 
                                    && (e2.Name != "Project View")))
                        {
                            // Type names lose their Autodesk.Revit.DB. prefix, so a plan is logged
                            // as ViewPlan,Level 2.
                            string s = e2.GetType().ToString();
                            if (s.Contains("Autodesk.Revit.DB."))
                            {
                                s = s.Replace("Autodesk.Revit.DB.", "");
                            }
                            
                            strLogFileData = (strLogFileData + (System.Environment.NewLine + (s + ("," + e2.Name))));
                            pDoc.Delete(e2.Id);
                            intNumDeletions = (intNumDeletions + 1);                         }
                        
                    }
                    catch {
                    }
                    
                }
                
                pDoc.Regenerate();
                t.Commit();
            }
            
            pintDeletions = intNumDeletions;
            pstrLogFileText = strLogFileData;
            if ((pintDeletions != 0))
            {
                res = Autodesk.Revit.UI.Result.Succeeded;
            }
            
            return res;
        }
        
        /// <summary>
        /// Deletes every view except floor and ceiling plans, so sheets, sections, 3D views and
        /// schedules are removed too. Failures are skipped, and the count is shown after the
        /// commit.
        /// </summary>
        public void DeleteSheetsAndViewsExceptFloorCeiling(Autodesk.Revit.DB.Document pDoc)
        {
            Autodesk.Revit.DB.FilteredElementCollector col = new Autodesk.Revit.DB.FilteredElementCollector(pDoc);
            System.Collections.Generic.ICollection<Autodesk.Revit.DB.Element> e1 = col.OfClass(typeof(Autodesk.Revit.DB.View)).ToElements();
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(pDoc, "Delete Sheets and Views"))
            {
                t.Start();
                int iViewsDeleted = 0;
                foreach (Autodesk.Revit.DB.Element e2 in e1)
                {
                    try {
                        // The as-cast yields null for a non-View element, and the resulting
                        // exception is swallowed. The collector yields only views.
                        Autodesk.Revit.DB.ViewType vt = (e2 as Autodesk.Revit.DB.View).ViewType;
                        if (((vt != Autodesk.Revit.DB.ViewType.FloorPlan) 
                                    && (vt != Autodesk.Revit.DB.ViewType.CeilingPlan)))
                        {
                            pDoc.Delete(e2.Id);
                            iViewsDeleted = (iViewsDeleted + 1);
                        }
                        
                    }
                    catch {
                    }
                    
                }
                
                t.Commit();
                TaskDialog.Show("DeleteSheetsViews", ("Views & Sheets Deleted: " + iViewsDeleted.ToString()));
            }
            
        }
        
        /// <summary>
        /// The same as the method above, but sheets are also kept. Only views that are not floor
        /// plans, ceiling plans or drawing sheets are deleted.
        /// </summary>
        public void DeleteViews(Autodesk.Revit.DB.Document pDoc)
        {
            Autodesk.Revit.DB.FilteredElementCollector col = new Autodesk.Revit.DB.FilteredElementCollector(pDoc);
            System.Collections.Generic.ICollection<Autodesk.Revit.DB.Element> e1 = col.OfClass(typeof(Autodesk.Revit.DB.View)).ToElements();
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(pDoc, "Delete Views"))
            {
                t.Start();
                int iViewsDeleted = 0;
                foreach (Autodesk.Revit.DB.Element e2 in e1)
                {
                    try {
                        Autodesk.Revit.DB.ViewType vt = (e2 as Autodesk.Revit.DB.View).ViewType;
                        if ((((vt != Autodesk.Revit.DB.ViewType.FloorPlan) 
                                    && (vt != Autodesk.Revit.DB.ViewType.CeilingPlan)) 
                                    && (vt != Autodesk.Revit.DB.ViewType.DrawingSheet)))
                        {
                            pDoc.Delete(e2.Id);
                            iViewsDeleted = (iViewsDeleted + 1);                         }
                        
                    }
                    catch {
                    }
                    
                }
                
                t.Commit();
                TaskDialog.Show("DeleteViews", ("Views Deleted: " + iViewsDeleted.ToString()));
            }
            
        }
        
        /// <summary>
        /// Deletes every view whose name differs from the active view's name and returns how many
        /// deletions ran. There is no per-item catch, so the first failure throws out of the method
        /// and the uncommitted transaction rolls back every deletion.
        /// </summary>
        public static int DeleteSheetsAndViews2(Autodesk.Revit.DB.Document pDoc)
        {
            int iCount = 0;
            System.Collections.ArrayList arrayListViewIds = new System.Collections.ArrayList();
            Autodesk.Revit.DB.FilteredElementCollector collector = new Autodesk.Revit.DB.FilteredElementCollector(pDoc);
            Autodesk.Revit.DB.FilteredElementIterator iterator = collector.OfClass(typeof(Autodesk.Revit.DB.View)).GetElementIterator();
            iterator.Reset();
            while (iterator.MoveNext())
            {
                Autodesk.Revit.DB.View v = (iterator.Current as Autodesk.Revit.DB.View);
                // The comparison is by name, so any other view sharing the active view's name
                // survives as well.
                if ((v.ViewName != pDoc.ActiveView.ViewName))
                {
                    arrayListViewIds.Add(v.Id);
                }
                
            }
            
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(pDoc, "Delete Views"))
            {
                t.Start();
                foreach (Autodesk.Revit.DB.ElementId eId in arrayListViewIds)
                {
                    pDoc.Delete(eId);
                    iCount = (iCount + 1);
                }
                
                t.Commit();
            }
            
            return iCount;
        }

        /// <summary>
        /// Finds element types that carry all six listed parameters, checked by their display
        /// names. It sorts their ids in ascending order and deletes every one except the type with
        /// the lowest id, in one transaction.
        /// </summary>
        public static void DeleteUnusedViewportTypesFor2014(Autodesk.Revit.DB.Document pDoc)
        {
            List<ElementType> etypesToConvert = new FilteredElementCollector(pDoc)
                .OfClass(typeof(ElementType)).Cast<ElementType>()
                .Where(q => q.LookupParameter("Title") != null && q.LookupParameter("Show Title") != null
                    && q.LookupParameter("Show Extension Line") != null && q.LookupParameter("Line Weight") != null
                    && q.LookupParameter("Color") != null && q.LookupParameter("Line Pattern") != null
                ).ToList();
            IList<ElementId> etypeIdsToConvert = new List<ElementId>();
            foreach (Element elem in etypesToConvert)
            {
                etypeIdsToConvert.Add(elem.Id);
            }
            List<ElementId> etypeIdOrdered = etypeIdsToConvert.OrderBy(q => q.IntegerValue).ToList();
            // Removing index 0 keeps the lowest id. When no type matches, the list is empty and
            // RemoveAt throws before any transaction starts.
            etypeIdOrdered.RemoveAt(0);
            using (Transaction t1 = new Transaction(pDoc, "Delete Unused Viewport Types"))
            {
                t1.Start();
                pDoc.Delete(etypeIdOrdered);
                t1.Commit();
            }

        }

        /// <summary>
        /// Deletes every non-template plan view, showing a dialog with each view's id and name as
        /// it is queued. The returned count is the number queued, even if a deletion later fails. A
        /// failure shows its message and leaves the transaction uncommitted.
        /// </summary>
        public static int DeleteViewsAdsk(Autodesk.Revit.DB.Document pDoc)
        {
            int iCount = 0;

            FilteredElementCollector collector = new FilteredElementCollector(pDoc);
            IList<Element> vlist = collector.OfClass(typeof(Autodesk.Revit.DB.View)).ToElements();
            IList<ElementId> vidarray = new List<ElementId>();
            foreach (Element elem in vlist)
            {

                if (elem is Autodesk.Revit.DB.View)
                {
                    Autodesk.Revit.DB.View view = elem as Autodesk.Revit.DB.View;
                    if (!view.IsTemplate)
                    {
                        if (elem is ViewPlan)
                        {
                            TaskDialog.Show("delete view - elem.Id = " + elem.Id.ToString(), view.Name);
                            vidarray.Add(elem.Id);
                            iCount += 1;
                        }
                    }
                }
            }

            List<ElementId> ilistCopy = vidarray.ToList<ElementId>();

            Transaction t = new Transaction(pDoc, "DeleteViewsAdsk");
            t.Start();
            try
            {
                foreach (ElementId eid in ilistCopy)
                {
                    pDoc.Delete(eid);
                }
                t.Commit();
            }
            catch (Exception ex)
	        {

                MessageBox.Show(ex.Message);
	        }

            return iCount;
        }
        /// <summary>
        /// Produces the same report as viewSheetReport, built with string.Empty and a flat
        /// concatenation.
        /// </summary>
        public void SheetViewReport(Autodesk.Revit.DB.Document pDoc)
        {
            string s = string.Empty;
            foreach (Autodesk.Revit.DB.View v in new Autodesk.Revit.DB.FilteredElementCollector(pDoc).OfClass(typeof(Autodesk.Revit.DB.View)))
            {
                string strSheets = string.Empty;
                foreach (Autodesk.Revit.DB.ViewSheet vs in new Autodesk.Revit.DB.FilteredElementCollector(pDoc).OfClass(typeof(Autodesk.Revit.DB.ViewSheet)).Cast<Autodesk.Revit.DB.ViewSheet>())
                {
                    foreach (Autodesk.Revit.DB.ElementId eid in vs.GetAllPlacedViews())
                    {
                        if (eid == v.Id)
                        {
                            strSheets = (strSheets + vs.Name + " - " + vs.SheetNumber + ", ");
                            break;
                        }
                    }
                }
                if (strSheets != string.Empty)
                {
                    s = (s + v.ViewType.ToString() + " - " + v.Name + ": " + strSheets.TrimEnd(new char[] { ' ', ',' }) + System.Environment.NewLine + System.Environment.NewLine);
                }
            }
            Autodesk.Revit.UI.TaskDialog.Show("Sheet Report", s);
        }
        
        /// <summary>
        /// Puts every sheet whose number contains an upper-case S into the current print sheet set,
        /// and saves that set under the name 'S' Sheets. The match is case-sensitive, so A-S01 is
        /// included but a-s01 is not.
        /// </summary>
        public void CreateSheetSet(Autodesk.Revit.DB.Document doc)
        {
            Autodesk.Revit.DB.ViewSet viewSet = new Autodesk.Revit.DB.ViewSet();
            string match = "S";
            foreach (Autodesk.Revit.DB.ViewSheet v in new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.ViewSheet)).Cast<Autodesk.Revit.DB.ViewSheet>().Where(delegate (Autodesk.Revit.DB.ViewSheet q)
                    {
                        return q.SheetNumber.Contains(match);
                    }))
            {
                viewSet.Insert(v);
            }
            Autodesk.Revit.DB.PrintManager manager = doc.PrintManager;
            manager.PrintRange = Autodesk.Revit.DB.PrintRange.Select;
            Autodesk.Revit.DB.ViewSheetSetting viewSheetSetting = manager.ViewSheetSetting;
            // The print settings are changed before the empty check, so when no sheet matches, an
            // empty set has already been assigned when the method returns.
            viewSheetSetting.CurrentViewSheetSet.Views = viewSet;
            if ((viewSet.Size == 0))
            {
                Autodesk.Revit.UI.TaskDialog.Show("Error", ("No sheet numbers contain \'" + (match + "\'.")));
                return;
            }
            
            using (Autodesk.Revit.DB.Transaction t = new Autodesk.Revit.DB.Transaction(doc, "Create ViewSet"))
            {
                t.Start();
                string name = ("\'" 
                            + (match + "\' Sheets"));
                // SaveAs throws InvalidOperationException when the name is already taken, for
                // example on a second run. The transaction is then rolled back and the method
                // ends.
                try {
                    viewSheetSetting.SaveAs(name);
                }
                catch (Autodesk.Revit.Exceptions.InvalidOperationException) {
                    Autodesk.Revit.UI.TaskDialog.Show("Error", (name 
                                    + " is already in use"));
                    t.RollBack();
                    return;
                }
                
                t.Commit();
            }
            
            Autodesk.Revit.UI.TaskDialog.Show("View Set", (viewSet.Size.ToString() + " sheets added to set"));
        }
        
        /// <summary>
        /// Shows the view's name, crop box, origin, outline, directions and scale. For any view
        /// that is not a schedule, it then sets the scale to 5 and shows the new value. Setting
        /// Scale edits the document, so the caller needs an open transaction.
        /// </summary>
        private void Getinfo_View(Autodesk.Revit.DB.View view)
        {
            string _info = "View: ";
            _info = (_info + ("\nView name: " + view.ViewName));
            Autodesk.Revit.DB.BoundingBoxXYZ _bbox = view.CropBox;
            Autodesk.Revit.DB.XYZ _max = _bbox.Max;
            Autodesk.Revit.DB.XYZ _min = _bbox.Min;
            _info = (_info + "\nCrop Box: ");
            _info = (_info + ("\nMaximum coordinates: (" 
                        + (_max.X.ToString() 
                        + (", " 
                        + (_max.Y.ToString() 
                        + (", " 
                        + (_max.Z.ToString() + ")")))))));
            _info = (_info + ("\nMinimum coordinates: (" 
                        + (_min.X.ToString() 
                        + (", " 
                        + (_min.Y.ToString() 
                        + (", " 
                        + (_min.Z.ToString() + ")")))))));
            Autodesk.Revit.DB.XYZ _origin = view.Origin;
            _info = (_info + ("\nOrigin: (" 
                        + (_origin.X.ToString() 
                        + (", " 
                        + (_origin.Y.ToString() 
                        + (", " 
                        + (_origin.Z.ToString() + ")")))))));
            Autodesk.Revit.DB.BoundingBoxUV _outLine = view.Outline;
            Autodesk.Revit.DB.UV _max_ = _outLine.Max;
            Autodesk.Revit.DB.UV _min_ = _outLine.Min;
            _info = (_info + "\nOutline: ");
            _info = (_info + ("\nMaximum coordinates: (" 
                        + (_max_.U.ToString() 
                        + (", " 
                        + (_max_.V.ToString() + ")")))));
            _info = (_info + ("\nMinimum coordinates: (" 
                        + (_min_.U.ToString() 
                        + (", " 
                        + (_min_.V.ToString() + ")")))));
            Autodesk.Revit.DB.XYZ _right = view.RightDirection;
            _info = (_info + ("\nRight direction: (" 
                        + (_right.X.ToString() 
                        + (", " 
                        + (_right.Y.ToString() 
                        + (", " 
                        + (_right.Z.ToString() + ")")))))));
            Autodesk.Revit.DB.XYZ _up = view.UpDirection;
            _info = (_info + ("\nUp direction: (" 
                        + (_up.X.ToString() 
                        + (", " 
                        + (_up.Y.ToString() 
                        + (", " 
                        + (_up.Z.ToString() + ")")))))));
            Autodesk.Revit.DB.XYZ _view = view.ViewDirection;
            _info = (_info + ("\nView direction: (" 
                        + (_view.X.ToString() 
                        + (", " 
                        + (_view.Y.ToString() 
                        + (", " 
                        + (_view.Z.ToString() + ")")))))));
            _info = (_info + ("\nScale: " + view.Scale.ToString()));
            if ((view.ViewType != Autodesk.Revit.DB.ViewType.Schedule))
            {
                int _scale = 5;
                view.Scale = _scale;
                _info = (_info + ("\nScale after set: " + view.Scale.ToString()));
            }
            
            Autodesk.Revit.UI.TaskDialog.Show("Revit", _info);
        }

        public void createViewsForViewTypes(Autodesk.Revit.DB.Document pDoc)
        {
           using (Autodesk.Revit.DB.Transaction trans = new Autodesk.Revit.DB.Transaction(pDoc, "Create Views"))
            {
                trans.Start();
                // Creates a plan for every floor, ceiling and structural plan view family type on
                // every level.
                foreach (Autodesk.Revit.DB.ViewFamilyType fec in new FilteredElementCollector(pDoc).OfClass(typeof(ViewFamilyType)).Cast<ViewFamilyType>().Where(q => q.ViewFamily == ViewFamily.FloorPlan || q.ViewFamily == ViewFamily.CeilingPlan || q.ViewFamily == ViewFamily.StructuralPlan).ToList())
                {
                    // Every pair of a matching view type and a level gets a plan, so 3 types and 4
                    // levels give 12 views, named like Level 1-Floor Plan.
                    foreach (Autodesk.Revit.DB.Level lvl in new FilteredElementCollector(pDoc).OfClass(typeof(Autodesk.Revit.DB.Level)).ToElements())
                    {
                        ViewPlan plan = ViewPlan.Create(pDoc, fec.Id, lvl.Id);
                        plan.Name = (lvl.Name + ("-" + fec.Name));
                    }
                }
                trans.Commit();
            }
	    }

        /// <summary>
        /// ViewSheet derives from View, so each sheet is added to both lists.
        /// </summary>
        public void GetViewSheetList(Autodesk.Revit.DB.Document pDoc) // get list of views and sheets
        {
            List<Autodesk.Revit.DB.View> Views = new List<Autodesk.Revit.DB.View>();
            List<ViewSheet> Sheets = new List<Autodesk.Revit.DB.ViewSheet>();
            FilteredElementCollector fec = new FilteredElementCollector(pDoc);
            ElementClassFilter viewFilter = new ElementClassFilter(typeof(Autodesk.Revit.DB.View));
            fec.WherePasses(viewFilter);

            foreach (Autodesk.Revit.DB.Element elem in fec)
            {
                if (elem is Autodesk.Revit.DB.View)  // put views into a list
                    Views.Add(elem as Autodesk.Revit.DB.View);
                if (elem is Autodesk.Revit.DB.ViewSheet) // put sheets into the list
                    Sheets.Add(elem as Autodesk.Revit.DB.ViewSheet);
            }

        }

        /// <summary>
        /// Writes the distinct names of all view templates, one per line after a TemplateName
        /// header, to templates.csv in the process's current directory, overwriting any existing
        /// file.
        /// </summary>
        public void ExportViewTemplatesList(Autodesk.Revit.DB.Document pDoc)
        {
            IEnumerable<Autodesk.Revit.DB.View> IEViews = (from elem in new FilteredElementCollector(pDoc).OfClass(typeof(Autodesk.Revit.DB.View))
                                  let view = elem as Autodesk.Revit.DB.View
                                  select view
                                  );

            List<string> filtList = new List<string>();
            filtList.Add("TemplateName");
            foreach (var filt in IEViews)
            {
                if (filt.IsTemplate)
                {
                    filtList.Add(filt.Name);
                }
            }
            // remove any duplicates
            filtList = filtList.Distinct().ToList();

            // Distinct keeps the first occurrence of each name, so the header stays on line one.
            File.WriteAllLines("templates.csv", filtList.ToArray(), System.Text.Encoding.UTF8);
        }


        /// <summary>
        /// Writes the distinct names of all parameter filters, under a FilterName header, to
        /// filters.csv, relative to the current directory.
        /// </summary>
        public void ExportFiltersList(Autodesk.Revit.DB.Document pDoc)
        {
            IEnumerable<ParameterFilterElement> IEFilter = (from elem in new FilteredElementCollector(pDoc).OfClass(typeof(ParameterFilterElement))
                                                     let filter = elem as ParameterFilterElement
                                                     select filter
                                  );

            List<string> filtList = new List<string>();
            filtList.Add("FilterName");
            foreach (var filt in IEFilter)
            {
                filtList.Add(filt.Name);
            }
            // remove any duplicates
            filtList = filtList.Distinct().ToList();

            File.WriteAllLines("filters.csv", filtList.ToArray(), System.Text.Encoding.UTF8);
        }

        /// <summary>
        /// Writes views.csv with one semicolon-separated row per view and filter: name, type,
        /// template flag, template name, associated level and filter name. A view with no filters
        /// gets a single row without the last field, and a view with three filters gets three rows.
        /// </summary>
        public void ExportViewsList(Autodesk.Revit.DB.Document pDoc)
        {
            IEnumerable<Autodesk.Revit.DB.View> IEViews = (from elem in new FilteredElementCollector(pDoc).OfClass(typeof(Autodesk.Revit.DB.View))
                                                    let view = elem as Autodesk.Revit.DB.View
                                                    select view
                                  );

            List<string> viewInfoList = new List<string>();
            viewInfoList.Add("ViewName;ViewType;IsTemplate;TemplateName;LevelName;FilterName");
            foreach (Autodesk.Revit.DB.View view in IEViews)
            {
                Autodesk.Revit.DB.Level myLevel = view.GenLevel;
                string genLevelName = "";
                if (myLevel != null)
                {
                    genLevelName = myLevel.Name;
                }
                ICollection<Autodesk.Revit.DB.ElementId> filters;
                try
                {
                    // Views that cannot carry filters throw InvalidOperationException, and they
                    // are treated as having none.
                    filters = view.GetFilters();
                }
                catch (Autodesk.Revit.Exceptions.InvalidOperationException)
                {
                    filters = new List<ElementId>();
                }
                
                string templateName = "";
                // An id of −1 is InvalidElementId, meaning no template is assigned.
                if (view.ViewTemplateId.IntegerValue != -1)
                {
                    templateName = pDoc.GetElement(view.ViewTemplateId).Name;
                }

                // Gives, for example, Level 1;FloorPlan;False;Plan Template;Level 1, followed by
                // ;Walls for a filter named Walls.
                string info = view.ViewName + ";" + view.ViewType.ToString() + ";" + view.IsTemplate.ToString() + ";"
                    + templateName + ";" + genLevelName;
                if (filters.Count != 0)
                {
                    foreach (Autodesk.Revit.DB.ElementId filterId in filters)
                    {
                        string filterName = pDoc.GetElement(filterId).Name;
                        string filterInfo = info + ";" + filterName;
                        viewInfoList.Add(filterInfo);
                    }
                }
                else
                {
                    viewInfoList.Add(info); 
                }

            }

            File.WriteAllLines("views.csv", viewInfoList.ToArray(), System.Text.Encoding.UTF8);
        }


        /// <summary>
        /// Creates an isometric 3D view from the first 3D view type in its own transaction, then
        /// opens and zooms it. In a document with no 3D view type, vft is null and the Id access
        /// throws.
        /// </summary>
        public void createNewViewAndZoom(Autodesk.Revit.UI.UIDocument uidoc, Autodesk.Revit.DB.Document doc)
        {
            Autodesk.Revit.DB.ViewFamilyType vft = (from v in new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.ViewFamilyType)).Cast<ViewFamilyType>()
                       where v.ViewFamily == Autodesk.Revit.DB.ViewFamily.ThreeDimensional
                       select v).FirstOrDefault();

            Autodesk.Revit.DB.View newView = null;
            using (Autodesk.Revit.DB.Transaction t = new Transaction(doc, "make views"))
            {
                t.Start();
                newView = View3D.CreateIsometric(doc, vft.Id);
                t.Commit();
            }
            // Zooming runs after the commit, because it changes the active view.
            zoom(uidoc, newView);
        }

        /// <summary>
        /// Activates the view, refreshes it, finds its UIView among the open windows and zooms by a
        /// factor of 5.
        /// </summary>
        private void zoom(Autodesk.Revit.UI.UIDocument uidoc, Autodesk.Revit.DB.View view)
        {
            uidoc.ActiveView = view;
            uidoc.RefreshActiveView();
            var uiview = uidoc.GetOpenUIViews().Cast<Autodesk.Revit.UI.UIView>().Where(q => q.ViewId == view.Id).FirstOrDefault();
            uiview.Zoom(5);
        }

        /// <summary>
        /// Writes every parameter and selected property values of the view template named
        /// Architectural Section to a text file named after it, in a fixed folder. The template
        /// must exist, because a null viewTemplate throws at the first loop.
        /// </summary>
        public void exportViewTemplate(Autodesk.Revit.DB.Document doc)
        {
            string templateName = "Architectural Section";
            Autodesk.Revit.DB.View viewTemplate = new FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.View)).Cast<Autodesk.Revit.DB.View>().FirstOrDefault(q => q.IsTemplate == true && q.Name == templateName);
            using (System.IO.StreamWriter file = new System.IO.StreamWriter("C:\\Users\\user01\\Desktop\\rtc\\View Template Export - " + templateName + ".txt"))
            {
                file.WriteLine("------PARAMETERS---------");
                // Parameters are sorted by name and written as Name,value, with the value read
                // according to its StorageType. Parameters with no storage type are skipped. A
                // string parameter whose AsString is null is still written, as Name followed by a
                // comma.
                foreach (Parameter parameter in viewTemplate.Parameters.Cast<Parameter>().OrderBy(q => q.Definition.Name))
                {
                    string val = "<undefined>";
                    if (parameter.StorageType == StorageType.Double)
                        val = parameter.AsDouble().ToString();
                    else if (parameter.StorageType == StorageType.Integer)
                        val = parameter.AsInteger().ToString();
                    else if (parameter.StorageType == StorageType.ElementId)
                        val = parameter.AsElementId().IntegerValue.ToString();
                    else if (parameter.StorageType == StorageType.String)
                        val = parameter.AsString();
                    if (val != "<undefined>")
                    { file.WriteLine(parameter.Definition.Name + "," + val); }
                }
                file.WriteLine("------PROPERTIES---------");
                // Public properties are sorted by name and written only when
                // getPropertyNameAndValue returns a value other than <undefined>.
                foreach (System.Reflection.PropertyInfo prop in viewTemplate.GetType().GetProperties().OrderBy(q => q.Name))
                {
                    string PropertyName = "";
                    string PropertyValue = "";
                    this.getPropertyNameAndValue(viewTemplate, prop, out PropertyName, out PropertyValue);
                    if (PropertyValue != "<undefined>")
                    {
                        file.WriteLine(PropertyName + "," + PropertyValue);
                    }
                }
                file.WriteLine("---------------");
            }
        }

        /// <summary>
        /// Returns the property's name and, for properties declared as ElementId, bool, string or
        /// System.Enum, its value as text. Any other type, or a getter that throws or returns null,
        /// leaves &lt;undefined&gt;.
        /// </summary>
        private void getPropertyNameAndValue(object o, System.Reflection.PropertyInfo pi, out string propertyName, out string propertyValue)
        {
            propertyName = pi.Name;
            propertyValue = "<undefined>";
            if (pi.PropertyType == typeof(ElementId) || pi.PropertyType == typeof(bool) || pi.PropertyType == typeof(string) || pi.PropertyType == typeof(Enum))
            {
                try
                {
                    propertyValue = pi.GetValue(o, null).ToString();
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Lets the user pick elements and, only when the active view is a floor plan, sets and
        /// activates a crop box that encloses all their bounding boxes in that view. In any other
        /// view it returns Failed with nothing changed.
        /// </summary>
        public static Autodesk.Revit.UI.Result CropViewBySelection(Autodesk.Revit.UI.UIDocument uidoc)
        {
            Autodesk.Revit.UI.Result res = Autodesk.Revit.UI.Result.Failed;

            Autodesk.Revit.DB.Document doc = uidoc.Document;
            IList<Autodesk.Revit.DB.Reference> selection = uidoc.Selection.PickObjects(Autodesk.Revit.UI.Selection.ObjectType.Element, "Make a selection, click on finish when done");
            Autodesk.Revit.DB.View activeView = doc.ActiveView;
            List<Autodesk.Revit.DB.XYZ> ptList = new List<Autodesk.Revit.DB.XYZ>();
            if (activeView.ViewType == Autodesk.Revit.DB.ViewType.FloorPlan)
            {
                
                // Each element contributes its box corners, and the crop box takes the smallest
                // and largest X, Y and Z over all of them. For example, plan boxes (0,0)-(2,1) and
                // (1,3)-(4,5) give a crop from (0,0) to (4,5).
                foreach (Autodesk.Revit.DB.Reference r in selection)
                {
                    Autodesk.Revit.DB.BoundingBoxXYZ b = doc.GetElement(r).get_BoundingBox(activeView);
                    ptList.Add(b.Min);
                    ptList.Add(b.Max);
                }

                Autodesk.Revit.DB.BoundingBoxXYZ cropBox = new Autodesk.Revit.DB.BoundingBoxXYZ();
                cropBox.Min = new Autodesk.Revit.DB.XYZ(ptList.Min(p => p.X), ptList.Min(p => p.Y), ptList.Min(p => p.Z));
                cropBox.Max = new Autodesk.Revit.DB.XYZ(ptList.Max(p => p.X), ptList.Max(p => p.Y), ptList.Max(p => p.Z));
                try
                {
                    using (Transaction t = new Transaction(doc, "Crop View By Selection"))
                    {
                        t.Start();
                        // Cropping is turned on before the box is assigned, inside one
                        // transaction. An error is shown, and the result stays Failed.
                        activeView.CropBoxActive = true;
                        activeView.CropBox = cropBox;
                        t.Commit();
                        res = Autodesk.Revit.UI.Result.Succeeded;
                    }
                }
                catch (Exception ex)
                {
                    TaskDialog.Show("Error", ex.Message);
                }
            }
            return res;
        }

        /// <summary>
        /// Builds an axis-aligned box from two corners given in any order, by taking the minimum
        /// and maximum on each axis. For example, (5,1,0) and (2,4,3) give Min (2,1,0) and Max
        /// (5,4,3).
        /// </summary>
        public static Autodesk.Revit.DB.BoundingBoxXYZ CreateBoundingBox(Autodesk.Revit.DB.XYZ point1, Autodesk.Revit.DB.XYZ point2)
        {
            Autodesk.Revit.DB.BoundingBoxXYZ bb = new Autodesk.Revit.DB.BoundingBoxXYZ();

            double[] x = { point1.X, point2.X }; // x[0] corresponds with StartPoint.X && x[1] corresponds with EndPoint.X
            double[] y = { point1.Y, point2.Y };
            double[] z = { point1.Z, point2.Z };
            Autodesk.Revit.DB.XYZ max = new Autodesk.Revit.DB.XYZ(x.Max(), y.Max(), z.Max());
            Autodesk.Revit.DB.XYZ min = new Autodesk.Revit.DB.XYZ(x.Min(), y.Min(), z.Min());
            bb.Max = max;
            bb.Min = min;

            return bb;
        }

        /// <summary>
        /// Crops the active view to a rectangle the user drags in crossing style. The picked
        /// corners are normalised by CreateBoundingBox, then the crop is set and activated in a
        /// transaction.
        /// </summary>
        public static Autodesk.Revit.UI.Result CropViewByPoints(Autodesk.Revit.UI.UIDocument uidoc)
        {
            Autodesk.Revit.UI.Result res = Autodesk.Revit.UI.Result.Failed;

            Autodesk.Revit.DB.Document doc = uidoc.Document;
            Autodesk.Revit.DB.View view = uidoc.ActiveView;

            Autodesk.Revit.UI.Selection.PickedBox box = uidoc.Selection.PickBox(Autodesk.Revit.UI.Selection.PickBoxStyle.Crossing);
            
            Autodesk.Revit.DB.XYZ maxPoint = box.Max;
            Autodesk.Revit.DB.XYZ minPoint = box.Min;

            Autodesk.Revit.DB.BoundingBoxXYZ cropBox = CreateBoundingBox(maxPoint, minPoint);  
            try
            {
                using (Transaction t = new Transaction(doc, "CropViewByPoints"))
                {
                    t.Start();
                    view.CropBoxActive = true;
                    view.CropBox = cropBox;
                    view.CropBox.Enabled=true;
                    t.Commit();
                    res = Autodesk.Revit.UI.Result.Succeeded;
                }
            }
            catch (Exception ex)
            {
                TaskDialog.Show("Error", ex.Message);

            }
            return res;
        }        

    
        /// <summary>
        /// Helpers that find the view family types for a ViewType and create plan and 3D views from
        /// the first type found. None of them opens a transaction, so callers must have one open.
        /// </summary>
        public class ViewCreation
        {
            /// <summary>
            /// Returns a deferred query over all ViewFamilyType elements, filtered to the family
            /// that matches viewType; the collector runs only when the result is enumerated.
            /// ViewType values without a case, such as Internal or Report, get every view family
            /// type unfiltered.
            /// </summary>
            public static IEnumerable<Autodesk.Revit.DB.ViewFamilyType> FindViewTypes(Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.ViewType viewType)
            {
                IEnumerable<Autodesk.Revit.DB.ViewFamilyType> viewTypes =
                    from e in new FilteredElementCollector(doc)
                        .WherePasses(new ElementClassFilter(typeof(ViewFamilyType)))
                        .Cast<ViewFamilyType>()
                    select e;

                switch (viewType)
                {
                    case Autodesk.Revit.DB.ViewType.AreaPlan:
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.AreaPlan);

                    case Autodesk.Revit.DB.ViewType.CeilingPlan:
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.CeilingPlan);

                    case Autodesk.Revit.DB.ViewType.ColumnSchedule:
                        // Column schedule views map to the GraphicalColumnSchedule family.
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.GraphicalColumnSchedule);

                    case Autodesk.Revit.DB.ViewType.CostReport:
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.CostReport);

                    case Autodesk.Revit.DB.ViewType.Detail:
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.Detail);

                    case Autodesk.Revit.DB.ViewType.DraftingView:
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.Drafting);

                    case Autodesk.Revit.DB.ViewType.DrawingSheet:
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.Sheet);

                    case Autodesk.Revit.DB.ViewType.Elevation:
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.Elevation);

                    case Autodesk.Revit.DB.ViewType.EngineeringPlan:
                        // Engineering plans map to structural plan view types.
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.StructuralPlan);

                    case Autodesk.Revit.DB.ViewType.FloorPlan:
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.FloorPlan);

                    case Autodesk.Revit.DB.ViewType.Legend:
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.Legend);

                    case Autodesk.Revit.DB.ViewType.LoadsReport:
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.LoadsReport);

                    case Autodesk.Revit.DB.ViewType.PanelSchedule:
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.PanelSchedule);

                    case Autodesk.Revit.DB.ViewType.PressureLossReport:
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.PressureLossReport);

                    case Autodesk.Revit.DB.ViewType.Rendering:
                        // Rendering views map to the ImageView family.
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.ImageView);

                    case Autodesk.Revit.DB.ViewType.Schedule:
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.Schedule);

                    case Autodesk.Revit.DB.ViewType.Section:
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.Section);

                    case Autodesk.Revit.DB.ViewType.ThreeD:
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.ThreeDimensional);

                    case Autodesk.Revit.DB.ViewType.Undefined:
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.Invalid);

                    case Autodesk.Revit.DB.ViewType.Walkthrough:
                        return viewTypes.Where(e => e.ViewFamily == Autodesk.Revit.DB.ViewFamily.Walkthrough);

                    default:
                        return viewTypes;
                }
            }

            /// <summary>
            /// Creates a plan of the given kind on the level from the first matching view type, and
            /// names it. First throws when no type matches. viewType must be a plan kind such as
            /// FloorPlan or CeilingPlan, because ViewPlan.Create takes plan view family types.
            /// </summary>
            public static Autodesk.Revit.DB.ViewPlan NewViewPlan(string viewName, Autodesk.Revit.DB.Level level, Autodesk.Revit.DB.ViewType viewType)
            {
                Autodesk.Revit.DB.ElementId id = FindViewTypes(level.Document, viewType).First().Id;
                Autodesk.Revit.DB.ViewPlan viewPlan = Autodesk.Revit.DB.ViewPlan.Create(level.Document, id, level.Id);
                viewPlan.ViewName = viewName;
                return viewPlan;
            }
            
            /// <summary>
            /// Creates an isometric 3D view from the first 3D view type in the document.
            /// </summary>
            public static Autodesk.Revit.DB.View3D NewView3D(Autodesk.Revit.DB.Document doc)
            {
                Autodesk.Revit.DB.ElementId id = FindViewTypes(doc, Autodesk.Revit.DB.ViewType.ThreeD).First().Id;
                return Autodesk.Revit.DB.View3D.CreateIsometric(doc,  id);
            }
            
            /// <summary>
            /// Creates the view as above and then sets its name; a name already used by another
            /// view throws.
            /// </summary>
            public static Autodesk.Revit.DB.View3D NewView3D(Autodesk.Revit.DB.Document doc, string viewName)
            {
                Autodesk.Revit.DB.View3D view3D = NewView3D(doc);
                view3D.ViewName=viewName;
                return view3D;
            }

            /// <summary>
            /// Creates an isometric view from the first 3D view type; its orientation comes from
            /// CreateIsometric.
            /// </summary>
            public static Autodesk.Revit.DB.View3D NewView3D(Autodesk.Revit.DB.Document doc, Autodesk.Revit.DB.XYZ viewDir)
            {
                Autodesk.Revit.DB.ElementId id = FindViewTypes(doc, Autodesk.Revit.DB.ViewType.ThreeD).First().Id;
                return Autodesk.Revit.DB.View3D.CreateIsometric(doc, id);
            }
            
            /// <summary>
            /// Creates and names the view through the name overload, so the result is isometric as
            /// well.
            /// </summary>
            public static Autodesk.Revit.DB.View3D NewView3D(Autodesk.Revit.DB.Document doc, string viewName, Autodesk.Revit.DB.XYZ viewDir)
            {
                Autodesk.Revit.DB.View3D view3D = NewView3D(doc, viewName);
                return view3D;
            }
        }
    }
}
