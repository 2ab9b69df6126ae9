// Plain stand-in for the Revit API: Autodesk.Revit.DB.Events (document and application event arguments).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Events
{
    public abstract class RevitAPIEventArgs : EventArgs
    {
    }
    public abstract class RevitAPIPreDocEventArgs : RevitAPIEventArgs
    {
        protected RevitAPIPreDocEventArgs(Document document) { Document = document; }
        public Document Document { get; }
    }
    /// <summary>
    /// Only Succeeded is defined here, whereas Revit's RevitAPIEventStatus also has Failed and
    /// Cancelled values for post events of operations that did not succeed.
    /// </summary>
    public enum RevitAPIEventStatus { Succeeded = 0 }
    public abstract class RevitAPIPostDocEventArgs : RevitAPIEventArgs
    {
        protected RevitAPIPostDocEventArgs(Document document) { Document = document; }
        public Document Document { get; }
        /// <summary>The stand-in raises a post event only for an operation that succeeded.</summary>
        public RevitAPIEventStatus Status => RevitAPIEventStatus.Succeeded;
    }

    public class DocumentOpeningEventArgs : RevitAPIPreDocEventArgs { public DocumentOpeningEventArgs() : base(null) { } }
    public class DocumentOpenedEventArgs : RevitAPIPostDocEventArgs { public DocumentOpenedEventArgs(Document document) : base(document) { } }
    public class DocumentClosingEventArgs : RevitAPIPreDocEventArgs { public DocumentClosingEventArgs(Document document) : base(document) { } }
    public class DocumentClosedEventArgs : RevitAPIPostDocEventArgs
    {
        public DocumentClosedEventArgs(int documentId) : base(null) { DocumentId = documentId; }
        public int DocumentId { get; }
    }
    public class DocumentCreatedEventArgs : RevitAPIPostDocEventArgs { public DocumentCreatedEventArgs(Document document) : base(document) { } }
    public class ApplicationInitializedEventArgs : RevitAPIEventArgs { }

    public class DocumentChangedEventArgs : RevitAPIEventArgs
    {
        private readonly Document doc;
        private readonly ICollection<ElementId> added, deleted, modified;
        private readonly IList<string> names;
        public DocumentChangedEventArgs(Document document, IList<string> transactionNames, ICollection<ElementId> added, ICollection<ElementId> deleted, ICollection<ElementId> modified)
        {
            doc = document; names = transactionNames; this.added = added; this.deleted = deleted; this.modified = modified;
        }
        public Document GetDocument() => doc;
        public IList<string> GetTransactionNames() => names.ToList();
        public ICollection<ElementId> GetAddedElementIds() => added.ToList();
        public ICollection<ElementId> GetDeletedElementIds() => deleted.ToList();
        public ICollection<ElementId> GetModifiedElementIds() => modified.ToList();
    }
}
