// Plain stand-in for the Revit API: Autodesk.Revit.ApplicationServices (the session: version, documents, shared parameters, events).
using System;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public enum ProductType { Unknown, Architecture, Structure, MEP, Revit, OneBox, LT }

    /// <summary>The stand-in Revit session. Documents are plain in-memory models; nothing is read from RVT files.</summary>
    public class Application
    {
        internal readonly DocumentSet documents = new DocumentSet();
        /// <summary>The session's active document, whichever UIApplication shows it.</summary>
        internal UI.UIDocument active;

        public Application() { Create = new Creation.Application(this); }

        public string VersionNumber => "2021";
        public string VersionBuild => "20210224_1515(x64)";
        public ProductType Product { get; set; } = ProductType.Revit;
        public string Username { get; set; } = Environment.UserName;
        public string LoginUserId { get; set; } = string.Empty;
        public string SharedParametersFilename { get; set; } = string.Empty;
        public Creation.Application Create { get; }
        public DocumentSet Documents => documents;

        /// <summary>The shared-parameter file named by SharedParametersFilename; null when there is none.</summary>
        public DefinitionFile OpenSharedParameterFile()
        {
            if (string.IsNullOrEmpty(SharedParametersFilename) || !File.Exists(SharedParametersFilename)) return null;
            return new DefinitionFile(SharedParametersFilename);
        }

        /// <summary>A new empty document with that path; the file itself is not read.</summary>
        public Document OpenDocumentFile(string fileName)
        {
            var isFamily = fileName.EndsWith(".rfa", StringComparison.OrdinalIgnoreCase);
            return new Document(this, fileName, isFamily);
        }
        public Document NewFamilyDocument(string templateFileName) => new Document(this, string.Empty, true);
        public string FamilyTemplatePath { get; set; } = Path.Combine(Path.GetTempPath(), "RevitHost", "Family Templates");

        public void WriteJournalComment(string comment, bool timeStamp) =>
            Console.WriteLine("Journal: " + (timeStamp ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") : string.Empty) + comment);
    }


    /// <summary>
    /// The application seen at start-up. The host raises its events through the Raise methods.
    /// </summary>
    public class ControlledApplication
    {
        public ControlledApplication(Application application) { Application = application; }
        internal Application Application { get; }

        public string VersionBuild => Application.VersionBuild;
        public ProductType Product => Application.Product;
        public string SharedParametersFilename { get => Application.SharedParametersFilename; set => Application.SharedParametersFilename = value; }
        public Creation.Application Create => Application.Create;

        public event EventHandler<DocumentOpeningEventArgs> DocumentOpening;
        public event EventHandler<DocumentOpenedEventArgs> DocumentOpened;
        public event EventHandler<DocumentClosingEventArgs> DocumentClosing;
        public event EventHandler<DocumentClosedEventArgs> DocumentClosed;
        /// <summary>Not raised: the host opens its document and makes none.</summary>
        public event EventHandler<DocumentCreatedEventArgs> DocumentCreated { add { } remove { } }
        public event EventHandler<ApplicationInitializedEventArgs> ApplicationInitialized;

        public void RaiseApplicationInitialized() => Raise(ApplicationInitialized, new ApplicationInitializedEventArgs());
        public void RaiseDocumentOpening() => Raise(DocumentOpening, new DocumentOpeningEventArgs());
        public void RaiseDocumentOpened(Document document) => Raise(DocumentOpened, new DocumentOpenedEventArgs(document));
        public void RaiseDocumentClosing(Document document) => Raise(DocumentClosing, new DocumentClosingEventArgs(document));
        public void RaiseDocumentClosed(Document document) => Raise(DocumentClosed, new DocumentClosedEventArgs(document.GetHashCode()));

        /// <summary>Calls each handler; as Revit does, a handler that throws is reported and the others still run.</summary>
        private void Raise<T>(EventHandler<T> handlers, T args) where T : EventArgs
        {
            if (handlers == null) return;
            foreach (EventHandler<T> h in handlers.GetInvocationList())
            {
                try { h(Application, args); }
                catch (Exception ex) { Console.WriteLine("Event handler " + h.Method.DeclaringType?.FullName + "." + h.Method.Name + " failed: " + ex); }
            }
        }
    }
}
