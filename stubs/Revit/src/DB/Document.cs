// Plain stand-in for the Revit API: a document that holds its elements by id, and its transactions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.ApplicationServices;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// A model held in memory: elements by id, categories, bindings. No file is read; saving writes a one-line placeholder.
    /// </summary>
    public class Document : IDisposable
    {
        private readonly SortedDictionary<int, Element> elements = new SortedDictionary<int, Element>();
        private int nextId = 100000;
        internal Transaction OpenTransaction;
        internal readonly List<ElementId> SelectedIds = new List<ElementId>();
        internal readonly List<ElementId> OpenViews = new List<ElementId>();
        /// <summary>Empty: nothing here makes worksets.</summary>
        internal readonly List<Workset> Worksets = new List<Workset>();

        /// <summary>
        /// Revit gives Document no public constructor; here one builds a document held only in
        /// memory and adds it to the application's documents.
        /// </summary>
        public Document(Application application, string pathName, bool isFamilyDocument = false)
        {
            Application = application;
            PathName = pathName ?? string.Empty;
            IsFamilyDocument = isFamilyDocument;
            Settings = new Settings(this);
            Create = new Creation.Document(this);
            FamilyCreate = new Creation.FamilyItemFactory(this);
            ParameterBindings = new BindingMap(this);
            ProjectInformation = new ProjectInfo(this);
            ActiveProjectLocation = new ProjectLocation(this) { Name = "Internal" };
            SiteLocation = new SiteLocation(this);
            new GraphicsStyle(this, Settings.Categories.get_Item(BuiltInCategory.OST_Lines));
            if (isFamilyDocument) FamilyManager = new FamilyManager();
            application?.documents.Insert(this);
        }

        internal IEnumerable<Element> Elements => elements.Values;
        internal void Register(Element e)
        {
            e.Id = new ElementId(nextId++);
            elements[e.Id.IntegerValue] = e;
        }
        internal bool Contains(ElementId id) => id != null && elements.ContainsKey(id.IntegerValue);
        internal Dictionary<int, Element> CopyElements() => new Dictionary<int, Element>(elements);
        internal void RestoreElements(Dictionary<int, Element> copy)
        {
            elements.Clear();
            foreach (var kv in copy) elements[kv.Key] = kv.Value;
        }

        public Application Application { get; internal set; }
        public string PathName { get; internal set; }
        public string Title
        {
            get
            {
                if (PathName.Length == 0) return OwnerFamily?.Name ?? "Project1";
                var name = System.IO.Path.GetFileNameWithoutExtension(PathName.Replace('\\', '/'));
                return name;
            }
        }
        public bool IsFamilyDocument { get; }
        public bool IsWorkshared { get; set; }
        public bool IsLinked { get; set; }
        internal bool IsModified { get; set; }
        public Guid WorksharingCentralGUID { get; set; } = Guid.Empty;
        public ModelPath GetWorksharingCentralModelPath() => null;
        public Settings Settings { get; }
        public Creation.Document Create { get; }
        public Creation.FamilyItemFactory FamilyCreate { get; }
        public BindingMap ParameterBindings { get; }
        public FamilyManager FamilyManager { get; }
        public ProjectInfo ProjectInformation { get; }
        public ProjectLocation ActiveProjectLocation { get; set; }
        public SiteLocation SiteLocation { get; }
        public PrintManager PrintManager => printManager ?? (printManager = new PrintManager(this));
        private PrintManager printManager;
        public Family OwnerFamily { get; internal set; }
        public PlanTopologySet PlanTopologies => new PlanTopologySet();
        public Units GetUnits() => units;
        private readonly Units units = new Units();

        /// <summary>The view shown; the first view made becomes it unless one is set.</summary>
        public View ActiveView
        {
            get => activeView != null && Contains(activeView.Id) ? activeView : null;
            set => activeView = value;
        }
        private View activeView;

        public Element GetElement(ElementId id) => id != null && elements.TryGetValue(id.IntegerValue, out var e) ? e : null;
        public Element GetElement(Reference reference) => reference == null ? null : GetElement(reference.ElementId);

        public ICollection<ElementId> Delete(ElementId elementId) => Delete(new List<ElementId> { elementId });

        /// <summary>Removes the elements, the elements they own (view-specific, instances of a type, members of a family) and returns all ids removed.</summary>
        public ICollection<ElementId> Delete(ICollection<ElementId> elementIds)
        {
            var removed = new List<ElementId>();
            var queue = new Queue<ElementId>(elementIds);
            while (queue.Count > 0)
            {
                var id = queue.Dequeue();
                if (!elements.TryGetValue(id.IntegerValue, out var e)) continue;
                elements.Remove(id.IntegerValue);
                removed.Add(id);
                if (e is GraphicsStyle gs && gs.GraphicsStyleCategory?.Parent != null)
                    gs.GraphicsStyleCategory.Parent.SubCategories.Remove(gs.GraphicsStyleCategory);
                foreach (var d in elements.Values.Where(x => x.OwnerViewId == id || x.typeId == id || x.LevelId == id ||
                    (x is FamilySymbol fs && fs.familyId == id) || (x is Viewport vp && vp.ViewId == id)).ToList())
                    queue.Enqueue(d.Id);
            }
            if (removed.Count > 0) IsModified = true;
            return removed;
        }

        /// <summary>
        /// Does nothing here; Revit's Regenerate updates the model's geometry and the elements that
        /// depend on it.
        /// </summary>
        public void Regenerate() { }
        /// <summary>Writes a one-line placeholder file at the path, and records the model's Revit links as its transmission data.</summary>
        public bool Save()
        {
            System.IO.File.WriteAllText(PathName, "Stand-in " + (IsFamilyDocument ? "family" : "model") + ", " + elements.Count + " elements\n");
            var links = new TransmissionData();
            foreach (var t in elements.Values.OfType<RevitLinkType>()) links.SetDesiredReferenceData(t.Id, t.GetExternalFileReference().GetAbsolutePath(), PathType.Absolute, true);
            TransmissionData.WriteTransmissionData(new ModelPath(PathName), links);
            IsModified = false;
            return true;
        }
        public void SaveAs(string filepath) { PathName = filepath; Save(); }
        public void SaveAs(string filepath, SaveAsOptions options) => SaveAs(filepath);
        public bool Close() => Close(false);
        /// <summary>
        /// saveModified is ignored here and nothing is saved, while Revit saves the document first
        /// when it is true.
        /// </summary>
        public bool Close(bool saveModified)
        {
            Application?.documents.Remove(this);
            return true;
        }

        /// <summary>A family document for the family: empty, since no RFA is read; it loads back as that family.</summary>
        public Document EditFamily(Family family) => new Document(Application, string.Empty, true) { OwnerFamily = family };

        public bool LoadFamily(string filename) => LoadFamily(filename, null, out Family _);

        /// <summary>
        /// Loads a family file that exists (its content is not read): a Family named after the file, with one
        /// symbol of that name. A family already loaded is kept unless the options agree to overwrite it.
        /// </summary>
        public bool LoadFamily(string filename, IFamilyLoadOptions options, out Family family)
        {
            family = null;
            if (!System.IO.File.Exists(filename)) return false;
            var name = System.IO.Path.GetFileNameWithoutExtension(filename.Replace('\\', '/'));
            family = elements.Values.OfType<Family>().FirstOrDefault(f => f.Name == name);
            if (family != null)
            {
                return options != null && options.OnFamilyFound(true, out _);
            }
            family = new Family(this) { Name = name };
            new FamilySymbol(this, family) { Name = name };
            return true;
        }

        /// <summary>
        /// Writes no image here, unlike Revit, which exports the view images that the options name.
        /// </summary>
        public void ExportImage(ImageExportOptions options) { }

        /// <summary>Places an import of the file (its content is not read): one ImportInstance named after it.</summary>
        public bool Import(string file, DWGImportOptions options, View view, out ElementId elementId)
        {
            var import = new ImportInstance(this) { Name = System.IO.Path.GetFileName(file.Replace('\\', '/')) };
            if (options.ThisViewOnly && view != null) import.OwnerViewId = view.Id;
            elementId = import.Id;
            return true;
        }
        public void Dispose() { }
    }

    public class Settings
    {
        internal Settings(Document document) { Categories = new Categories(document); }
        public Categories Categories { get; }
    }


    public enum TransactionStatus { Uninitialized, Started, RolledBack, Committed }

    /// <summary>State of a document kept at the start of a transaction, so RollBack can put it back.</summary>
    internal class DocumentSnapshot
    {
        private readonly Document doc;
        private readonly Dictionary<int, Element> elements;
        private readonly List<(Element e, string name, bool pinned, ElementId type, ElementId level, WorksetId workset, Location location, object place, List<Parameter> ps)> states = new List<(Element, string, bool, ElementId, ElementId, WorksetId, Location, object, List<Parameter>)>();
        private readonly List<(Parameter p, object v)> values = new List<(Parameter, object)>();
        private readonly List<(Category c, List<Category> subs)> subcategories = new List<(Category, List<Category>)>();
        private readonly Action bindings;

        public DocumentSnapshot(Document doc)
        {
            this.doc = doc;
            elements = doc.CopyElements();
            bindings = doc.ParameterBindings.Keep();
            foreach (var e in elements.Values)
            {
                states.Add((e, e.name, e.pinned, e.typeId, e.LevelId, e.WorksetId, e.Location, (object)(e.Location as LocationPoint)?.Point ?? (e.Location as LocationCurve)?.Curve, e.parameters.ToList()));
                foreach (var p in e.parameters) values.Add((p, p.SaveState()));
            }
            foreach (Category c in doc.Settings.Categories)
                subcategories.Add((c, c.SubCategories.Items.ToList()));
        }

        public void Restore()
        {
            doc.RestoreElements(elements);
            foreach (var s in states)
            {
                s.e.name = s.name; s.e.pinned = s.pinned; s.e.typeId = s.type; s.e.LevelId = s.level; s.e.WorksetId = s.workset;
                s.e.Location = s.location; s.e.parameters = s.ps.ToList();
                if (s.location is LocationPoint lp) lp.Point = (XYZ)s.place;
                else if (s.location is LocationCurve lc) lc.Curve = (Curve)s.place;
            }
            foreach (var v in values) v.p.RestoreState(v.v);
            foreach (var c in subcategories) { c.c.SubCategories.Items.Clear(); c.c.SubCategories.Items.AddRange(c.subs); }
            bindings();
        }
    }

    public class Transaction : IDisposable
    {
        private readonly Document doc;
        private DocumentSnapshot snapshot;
        private TransactionStatus status = TransactionStatus.Uninitialized;

        public Transaction(Document document) { doc = document; }
        /// <summary>
        /// The name is dropped here, as in SetName and Start(name), while Revit keeps it as the
        /// transaction's name.
        /// </summary>
        public Transaction(Document document, string name) : this(document) { }

        public void SetName(string name) { }
        public bool HasStarted() => status != TransactionStatus.Uninitialized;
        public TransactionStatus Start(string name) => Start();
        public TransactionStatus Start()
        {
            if (doc.OpenTransaction != null)
                throw new Exceptions.InvalidOperationException("Another transaction is already open in the document.");
            snapshot = new DocumentSnapshot(doc);
            doc.OpenTransaction = this;
            return status = TransactionStatus.Started;
        }
        public TransactionStatus Commit()
        {
            if (status != TransactionStatus.Started)
                throw new Exceptions.InvalidOperationException("The transaction has not been started.");
            doc.OpenTransaction = null;
            doc.IsModified = true;
            return status = TransactionStatus.Committed;
        }
        public TransactionStatus RollBack()
        {
            if (status != TransactionStatus.Started)
                throw new Exceptions.InvalidOperationException("The transaction has not been started.");
            snapshot.Restore();
            doc.OpenTransaction = null;
            return status = TransactionStatus.RolledBack;
        }
        public void Dispose()
        {
            if (status == TransactionStatus.Started) RollBack();
        }
    }

    /// <summary>Groups transactions; RollBack undoes everything committed inside it.</summary>
    public class TransactionGroup : IDisposable
    {
        private readonly Document doc;
        private DocumentSnapshot snapshot;
        private TransactionStatus status = TransactionStatus.Uninitialized;
        public TransactionGroup(Document document) { doc = document; }
        public TransactionGroup(Document document, string name) : this(document) { }
        public void SetName(string name) { }
        public TransactionStatus Start(string name) => Start();
        public TransactionStatus Start() { snapshot = new DocumentSnapshot(doc); return status = TransactionStatus.Started; }
        public TransactionStatus Assimilate() => status = TransactionStatus.Committed;
        /// <summary>
        /// There is no status check here, so a group that was never started fails on its null
        /// snapshot, where Revit throws an InvalidOperationException.
        /// </summary>
        public TransactionStatus RollBack() { snapshot.Restore(); return status = TransactionStatus.RolledBack; }
        public void Dispose() { if (status == TransactionStatus.Started) RollBack(); }
    }
}
