// Plain stand-in for the Revit API: Autodesk.Revit.UI (application, documents, views, commands, task dialogs).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; set; }
    }

    /// <summary>The session seen by a command: the application and the document made active in the session.</summary>
    public class UIApplication
    {
        public UIApplication(ApplicationServices.Application application) { Application = application; }
        public UIApplication(ApplicationServices.Application application, Document activeDocument) : this(application)
        {
            if (activeDocument == null) return;
            if (activeDocument.Application == null) activeDocument.Application = application;
            application.documents.Insert(activeDocument);
            application.active = new UIDocument(activeDocument);
        }
        public ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument => Application.active != null && Application.Documents.Contains(Application.active.Document) ? Application.active : null;
        public UIDocument OpenAndActivateDocument(string fileName)
        {
            var doc = Application.Documents.Cast<Document>().FirstOrDefault(d => string.Equals(d.PathName, fileName, StringComparison.OrdinalIgnoreCase))
                ?? Application.OpenDocumentFile(fileName);
            return Application.active = new UIDocument(doc);
        }
    }

    public class UIDocument
    {
        public UIDocument(Document document) { Document = document; }
        public Document Document { get; }
        public Selection.Selection Selection => new Selection.Selection(Document);
        public View ActiveView
        {
            get => Document.ActiveView;
            set { Document.ActiveView = value; if (!Document.OpenViews.Contains(value.Id)) Document.OpenViews.Add(value.Id); }
        }
        public IList<UIView> GetOpenUIViews()
        {
            if (Document.ActiveView != null && !Document.OpenViews.Contains(Document.ActiveView.Id)) Document.OpenViews.Add(Document.ActiveView.Id);
            return Document.OpenViews.Where(id => Document.GetElement(id) is View).Select(id => new UIView(Document, id)).ToList();
        }
        /// <summary>
        /// Empty body in this stub, so nothing is redrawn, unlike Revit, which refreshes the
        /// graphics of the active view.
        /// </summary>
        public void RefreshActiveView() { }
        public bool SaveAndClose() { Document.Save(); return Document.Close(false); }
    }

    public class UIView
    {
        private readonly Document doc;
        internal UIView(Document doc, ElementId viewId) { this.doc = doc; ViewId = viewId; }
        public ElementId ViewId { get; }
        private (XYZ, XYZ) corners = (new XYZ(-50, -50, 0), new XYZ(50, 50, 0));
        public void ZoomAndCenterRectangle(XYZ viewCorner1, XYZ viewCorner2) => corners = (viewCorner1, viewCorner2);
        /// <summary>
        /// Empty body in this stub, so the stored corners stay as they were, unlike Revit, which
        /// zooms the view to show all of its contents.
        /// </summary>
        public void ZoomToFit() { }
        public void Zoom(double zoomFactor)
        {
            var c = (corners.Item1 + corners.Item2) / 2;
            corners = (c + (corners.Item1 - c) / zoomFactor, c + (corners.Item2 - c) / zoomFactor);
        }
        public void Close()
        {
            doc.OpenViews.Remove(ViewId);
            if (doc.ActiveView?.Id == ViewId)
                doc.ActiveView = doc.OpenViews.Select(doc.GetElement).OfType<View>().FirstOrDefault();
        }
    }
    /// <summary>
    /// Revit's TaskDialogResult also has Ok, Cancel, Retry, Yes, No and command-link values; this
    /// stub has only None and Close.
    /// </summary>
    public enum TaskDialogResult { None = 0, Close = 8 }

    /// <summary>Task dialogs write their title and text to standard output; no one is asked, so the answer is Close.</summary>
    public static class TaskDialog
    {
        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            Console.WriteLine("[TaskDialog] " + title + ": " + mainInstruction);
            return TaskDialogResult.Close;
        }
    }
}
