// Plain stand-in for the Revit API: paths, worksets, transforms of elements, units, printing and updaters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ModelPath
    {
        internal ModelPath(string path) { UserVisiblePath = path ?? string.Empty; }
        internal string UserVisiblePath { get; }
        public bool Empty => UserVisiblePath.Length == 0;
        public string CentralServerPath => UserVisiblePath.StartsWith("RSN:", StringComparison.OrdinalIgnoreCase) ? UserVisiblePath.Substring(6).Split('/', '\\')[0] : string.Empty;
    }

    public class FilePath : ModelPath { public FilePath(string path) : base(path) { } }

    public static class ModelPathUtils
    {
        public static string ConvertModelPathToUserVisiblePath(ModelPath path) => path?.UserVisiblePath ?? string.Empty;
        public static ModelPath ConvertUserVisiblePathToModelPath(string path) => new ModelPath(path);
    }

    public enum PathType { Absolute }

    public class ExternalFileReference
    {
        public ExternalFileReference(ExternalFileReferenceType type, ModelPath path) { ExternalFileReferenceType = type; this.path = path; }
        private readonly ModelPath path;
        public ExternalFileReferenceType ExternalFileReferenceType { get; }
        public PathType PathType { get; set; } = PathType.Absolute;
        public ModelPath GetAbsolutePath() => path;
    }

    /// <summary>No RVT format is read: transmission data is kept in memory by file path, for what a run saved or wrote.</summary>
    public class TransmissionData
    {
        private static readonly Dictionary<string, TransmissionData> written = new Dictionary<string, TransmissionData>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<ElementId, ExternalFileReference> references = new Dictionary<ElementId, ExternalFileReference>();
        public bool IsTransmitted { get; set; }
        public static TransmissionData ReadTransmissionData(ModelPath path) => written.TryGetValue(path.UserVisiblePath, out var t) ? t : null;
        public static void WriteTransmissionData(ModelPath path, TransmissionData data) => written[path.UserVisiblePath] = data;
        public ICollection<ElementId> GetAllExternalFileReferenceIds() => references.Keys.ToList();
        public ExternalFileReference GetLastSavedReferenceData(ElementId id) => references[id];
        public void SetDesiredReferenceData(ElementId id, ModelPath path, PathType pathType, bool shouldLoad) =>
            references[id] = new ExternalFileReference(references.TryGetValue(id, out var r) ? r.ExternalFileReferenceType : ExternalFileReferenceType.RevitLink, path) { PathType = pathType };
    }

    public class WorksetId
    {
        public WorksetId(int id) { IntegerValue = id; }
        public int IntegerValue { get; }
        public static WorksetId InvalidWorksetId => new WorksetId(-1);
        public override bool Equals(object obj) => obj is WorksetId w && w.IntegerValue == IntegerValue;
        public override int GetHashCode() => IntegerValue;
        public override string ToString() => IntegerValue.ToString(CultureInfo.InvariantCulture);
        public static bool operator ==(WorksetId a, WorksetId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(WorksetId a, WorksetId b) => !(a == b);
    }

    public class Workset
    {
        internal Workset(WorksetId id, string name, WorksetKind kind) { Id = id; Name = name; Kind = kind; }
        public WorksetId Id { get; }
        public string Name { get; set; }
        public WorksetKind Kind { get; }
    }

    public class WorksetKindFilter
    {
        private readonly WorksetKind kind;
        public WorksetKindFilter(WorksetKind kind) { this.kind = kind; }
        internal bool Passes(Workset w) => w.Kind == kind;
    }

    public class FilteredWorksetCollector : IEnumerable<Workset>
    {
        private readonly Document doc;
        private readonly List<Func<Workset, bool>> tests = new List<Func<Workset, bool>>();
        public FilteredWorksetCollector(Document document) { doc = document; }
        public FilteredWorksetCollector OfKind(WorksetKind kind) { tests.Add(w => w.Kind == kind); return this; }
        public FilteredWorksetCollector WherePasses(WorksetKindFilter filter) { tests.Add(filter.Passes); return this; }
        public IList<Workset> ToWorksets() => this.ToList();
        public IEnumerator<Workset> GetEnumerator() => doc.Worksets.Where(w => tests.All(t => t(w))).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Named by an alias in 005 only.</summary>
    public static class WorksharingUtils { }

    public class CopyPasteOptions { }

    public class SaveAsOptions { public bool OverwriteExistingFile { get; set; } }

    public class DWGImportOptions
    {
        public ImportUnit Unit { get; set; }
        public bool ThisViewOnly { get; set; }
    }

    /// <summary>DWG export settings: plain values, nothing is exported.</summary>
    public class DWGExportOptions
    {
        public string FileVersion { get; set; } = "AutoCAD 2018";
        public string LayerMapping { get; set; } = "AIA";
        public bool MergedViews { get; set; }
    }

    /// <summary>A named DWG export setup kept in the document.</summary>
    public class ExportDWGSettings : Element
    {
        private readonly DWGExportOptions options = new DWGExportOptions();
        public ExportDWGSettings(Document document, string name) : base(document) { Name = name; }
        public DWGExportOptions GetDWGExportOptions() => options;
    }

    /// <summary>Moves and copies elements: locations shift; copies are new elements in the target document.</summary>
    public static class ElementTransformUtils
    {
        public static void MoveElement(Document document, ElementId elementId, XYZ translation)
        {
            var e = document.GetElement(elementId);
            switch (e?.Location)
            {
                case LocationPoint lp: lp.Point = lp.Point + translation; break;
                case LocationCurve lc: lc.Curve = lc.Curve.CreateTransformed(Transform.CreateTranslation(translation)); break;
            }
            if (e is Viewport vp) vp.center = vp.center + translation;
            if (e is ScheduleSheetInstance ssi) ssi.Point = ssi.Point + translation;
            if (e is TextElement t) t.Coord = t.Coord + translation;
        }
        public static ICollection<ElementId> CopyElement(Document document, ElementId elementId, XYZ translation)
        {
            var copy = document.GetElement(elementId).CopyTo(document, null);
            MoveElement(document, copy.Id, translation);
            return new List<ElementId> { copy.Id };
        }
        /// <summary>
        /// The transform and the options are ignored, so copies keep their source positions, unlike
        /// Revit, which applies the transform to the copies.
        /// </summary>
        public static ICollection<ElementId> CopyElements(Document source, ICollection<ElementId> ids, Document destination, Transform transform, CopyPasteOptions options) =>
            ids.Select(id => source.GetElement(id)?.CopyTo(destination, null)).Where(c => c != null).Select(c => c.Id).ToList();
        public static ICollection<ElementId> CopyElements(View source, ICollection<ElementId> ids, View destination, Transform transform, CopyPasteOptions options) =>
            ids.Select(id => source.Document.GetElement(id)?.CopyTo(destination.Document, destination.Id)).Where(c => c != null).Select(c => c.Id).ToList();
    }

    public class Units
    {
        internal Units() { }
        internal DisplayUnitType DisplayUnitOf(UnitType unitType) => unitType == UnitType.UT_Area ? DisplayUnitType.DUT_SQUARE_METERS : DisplayUnitType.DUT_MILLIMETERS;
    }

    /// <summary>Formats a value held in internal units (feet, square feet) in the display unit of its unit type.</summary>
    public static class UnitFormatUtils
    {
        /// <summary>
        /// The units argument is ignored, so lengths always come out in millimetres and areas in
        /// square metres, unlike Revit, which formats in the document's display units.
        /// </summary>
        public static string Format(Units units, UnitType unitType, double value, bool maxAccuracy, bool forEditing)
        {
            var v = value * (unitType == UnitType.UT_Area ? 0.09290304 : unitType == UnitType.UT_Length ? 304.8 : 1);
            return v.ToString(maxAccuracy ? "0.########" : "0.##", CultureInfo.InvariantCulture) + (forEditing ? string.Empty : unitType == UnitType.UT_Area ? " m²" : string.Empty);
        }
    }

    public class ImageExportOptions
    {
        public ZoomFitType ZoomType { get; set; }
        public int PixelSize { get; set; }
        public string FilePath { get; set; }
        public FitDirectionType FitDirection { get; set; }
        public ImageFileType HLRandWFViewsFileType { get; set; }
        public ImageFileType ShadowViewsFileType { get; set; }
        public ImageResolution ImageResolution { get; set; }
        public ExportRange ExportRange { get; set; }
        private readonly List<ElementId> views = new List<ElementId>();
        public void SetViewsAndSheets(IList<ElementId> ids) { views.Clear(); views.AddRange(ids); }
    }

    /// <summary>Printing sends nothing anywhere: the print manager records what was asked.</summary>
    public class PrintManager
    {
        private readonly Document doc;
        internal PrintManager(Document doc) { this.doc = doc; PrintSetup = new PrintSetup(); ViewSheetSetting = new ViewSheetSetting(doc); }
        public bool PrintToFile { get; set; }
        public string PrintToFileName { get; set; } = string.Empty;
        public PrintRange PrintRange { get; set; }
        public PrintSetup PrintSetup { get; }
        public PaperSizeSet PaperSizes { get; } = new PaperSizeSet();
        public ViewSheetSetting ViewSheetSetting { get; }
        /// <summary>
        /// The driver name is ignored here, unlike Revit, which switches the print driver.
        /// </summary>
        public void SelectNewPrintDriver(string name) { }
        public bool SubmitPrint() { Console.WriteLine("Print: " + PrintToFileName); return true; }
        public bool SubmitPrint(View view) { Console.WriteLine("Print: " + view.Name + " -> " + PrintToFileName); return true; }
        public void Apply() { }
    }

    public class PrintSetup
    {
        internal PrintSetup() { InSession = new InSessionPrintSetting(); CurrentPrintSetting = InSession; }
        public IPrintSetting CurrentPrintSetting { get; set; }
        public InSessionPrintSetting InSession { get; }
    }

    public interface IPrintSetting { PrintParameters PrintParameters { get; } }
    public class InSessionPrintSetting : IPrintSetting { public PrintParameters PrintParameters { get; } = new PrintParameters(); }

    public class PrintParameters
    {
        public PageOrientationType PageOrientation { get; set; }
        public PaperSize PaperSize { get; set; }
    }

    public class PaperSize { internal PaperSize(string name) { Name = name; } public string Name { get; } }
    public class PaperSizeSet : IEnumerable
    {
        /// <summary>
        /// This stub always lists A4, A3 and A1, unlike Revit, which lists the sizes the current
        /// printer offers.
        /// </summary>
        private readonly List<PaperSize> items = new List<PaperSize> { new PaperSize("A4"), new PaperSize("A3"), new PaperSize("A1") };
        public int Size => items.Count;
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class ViewSheetSetting
    {
        private readonly Document doc;
        internal ViewSheetSetting(Document doc) { this.doc = doc; }
        public ViewSheetSet CurrentViewSheetSet { get; set; } = new ViewSheetSet(null);
        public bool SaveAs(string name)
        {
            if (doc.Elements.OfType<ViewSheetSet>().Any(s => s.Name == name))
                throw new Exceptions.InvalidOperationException("The name is already in use.");
            CurrentViewSheetSet = new ViewSheetSet(doc) { Name = name, Views = CurrentViewSheetSet.Views };
            return true;
        }
        public bool Delete() => doc.Delete(CurrentViewSheetSet.Id).Count > 0;
    }

    public class ViewSheetSet : Element
    {
        public ViewSheetSet(Document document) : base(document) { }
        public ViewSet Views { get; set; } = new ViewSet();
    }

    public class AddInId
    {
        public AddInId(Guid guid) { GUID = guid; }
        public Guid GUID { get; }
    }

    public class UpdaterId
    {
        public UpdaterId(AddInId addInId, Guid guid) { AddInId = addInId; Guid = guid; }
        public AddInId AddInId { get; }
        public Guid Guid { get; }
    }

    public interface IUpdater
    {
        void Execute(UpdaterData data);
        string GetAdditionalInformation();
        ChangePriority GetChangePriority();
        UpdaterId GetUpdaterId();
        string GetUpdaterName();
    }

    public class UpdaterData
    {
        private readonly Document doc;
        public UpdaterData(Document document) { doc = document; }
        public Document GetDocument() => doc;
    }

    public enum ExternalDBApplicationResult { Succeeded, Failed }

    public interface IExternalDBApplication
    {
        ExternalDBApplicationResult OnStartup(ApplicationServices.ControlledApplication application);
        ExternalDBApplicationResult OnShutdown(ApplicationServices.ControlledApplication application);
    }

    public enum FailureProcessingResult { Continue }

    /// <summary>The failures of a transaction being committed; a stand-in document raises none.</summary>
    public class FailuresAccessor { }

    public interface IFailuresPreprocessor
    {
        FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
    }
}
