/*
 * Times one pass through the model's graphical views. Each view is made active, refreshed, zoomed
 * to fit, zoomed in and back out, and run through the display styles. It is then closed if another
 * view is still open. The total elapsed time is shown in a dialog. Display-style changes are
 * rolled back, so the views keep their styles.
 */
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Realtime.Revit.Toolkit
{
    class BenchMarkTools
    {
        public void viewPerf(Document pDoc)
        {
            UIDocument uidoc = new UIDocument(pDoc);
            System.Diagnostics.Stopwatch stw = new System.Diagnostics.Stopwatch();
            stw.Start();
            int i = 0;


            // Only non-template views of graphical types are visited. Browser, schedule, internal
            // and undefined views are excluded.
            foreach (View v in from View q in new FilteredElementCollector(pDoc).OfClass(typeof(View))
                               where (!q.IsTemplate && q.ViewType != ViewType.Internal &&
                               q.ViewType != ViewType.ProjectBrowser && q.ViewType != ViewType.Undefined &&
                               q.ViewType != ViewType.SystemBrowser && q.ViewType != ViewType.Schedule &&
                               q.ViewType != ViewType.ColumnSchedule && q.ViewType != ViewType.PanelSchedule)
                               select q)
            {
                uidoc.ActiveView = v;
                uidoc.RefreshActiveView();

                // The UIView for the view just made active is found by matching ids; zooming and
                // closing work on the UIView, not the View.
                UIView view = (from UIView q in uidoc.GetOpenUIViews() where q.ViewId == v.Id select q).First();
                uidoc.RefreshActiveView();
                view.ZoomToFit();
                uidoc.RefreshActiveView();
                view.Zoom(2);
                uidoc.RefreshActiveView();
                view.Zoom(.5);
                uidoc.RefreshActiveView();
                switchDisplayStyles(v, uidoc);
                // A view is closed only while at least one other view stays open.
                if (uidoc.GetOpenUIViews().Count > 1)
                    view.Close();
                i++;

            }

            stw.Stop();
            TaskDialog.Show("Time", stw.Elapsed.ToString());
        }


        /// <summary>
        /// Sets each DisplayStyle value except Undefined, Rendering and Raytrace on the view and
        /// refreshes after each one. The transaction is then rolled back, so the view keeps its
        /// original style. Drafting, sheet, detail, legend and rendering views return at once. Any
        /// exception is turned into a dialog giving the view's type and name.
        /// </summary>
        private void switchDisplayStyles(View v, UIDocument uidoc)
        {
            if (v.ViewType == ViewType.DraftingView || v.ViewType == ViewType.DrawingSheet ||
                v.ViewType == ViewType.Detail || v.ViewType == ViewType.Legend
                || v.ViewType == ViewType.Rendering)
                return;
            try
            {
                using (Transaction tx = new Transaction(uidoc.Document, "display style"))
                {
                    tx.Start();
                    foreach (DisplayStyle d in DisplayStyle.GetValues(typeof(DisplayStyle)))
                    {
                        switch (d)
                        {
                            case DisplayStyle.Undefined:
                                break;
                            case DisplayStyle.Rendering:
                                break;
                            case DisplayStyle.Raytrace:
                                break;
                            default:
                                v.DisplayStyle = d;
                                uidoc.RefreshActiveView();
                                break;
                        }

                    } tx.RollBack();
                }

            }
            catch
            {
                TaskDialog.Show("d", v.ViewType.ToString() + " - " + v.ViewName);
            }

        }
    }
}
