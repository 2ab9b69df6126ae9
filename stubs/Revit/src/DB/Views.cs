// Plain stand-in for the Revit API: views, sheets, viewports and view types.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class View : Element
    {
        public View(Document document, ViewType viewType) : base(document)
        {
            ViewType = viewType;
            Category = document?.Settings.Categories.get_Item(BuiltInCategory.OST_Views);
            // Here the first view made becomes the active view, while in Revit making a view never
            // changes the active view, which only the user interface sets.
            if (document != null && document.ActiveView == null && !(this is ViewSheet) && viewType != ViewType.Internal) document.ActiveView = this;
        }
        public ViewType ViewType { get; }
        internal override IEnumerable<Parameter> BuiltIns() => base.BuiltIns().Concat(new[]
        {
            new Parameter(this, this is ViewSheet ? BuiltInParameter.SHEET_NAME : BuiltInParameter.VIEW_NAME, StorageType.String, () => Name, v => Name = (string)v),
        });
        public string ViewName { get => Name; set => Name = value; }
        public bool IsTemplate { get; set; }
        public bool CanBePrinted => !IsTemplate && ViewType != ViewType.Internal && ViewType != ViewType.ProjectBrowser && ViewType != ViewType.SystemBrowser;
        public ElementId ViewTemplateId { get; set; } = ElementId.InvalidElementId;
        public bool IsValidViewTemplate(ElementId templateId) => Document.GetElement(templateId) is View t && t.IsTemplate && t.ViewType == ViewType;
        public int Scale { get; set; } = 100;
        public DisplayStyle DisplayStyle { get; set; } = DisplayStyle.Wireframe;
        public Level GenLevel { get; internal set; }
        public XYZ Origin { get; set; } = XYZ.Zero;
        public XYZ ViewDirection { get; set; } = XYZ.BasisZ;
        public XYZ UpDirection { get; set; } = XYZ.BasisY;
        public XYZ RightDirection { get; set; } = XYZ.BasisX;
        public bool CropBoxActive { get; set; }
        public bool CropBoxVisible { get; set; }
        public BoundingBoxXYZ CropBox { get; set; } = new BoundingBoxXYZ();
        public BoundingBoxUV Outline { get; set; } = new BoundingBoxUV();

        private readonly HashSet<ElementId> hidden = new HashSet<ElementId>();
        private readonly HashSet<ElementId> hiddenCategories = new HashSet<ElementId>();
        private List<ElementId> isolated;
        public void HideElements(ICollection<ElementId> ids) { foreach (var id in ids) hidden.Add(id); }
        public void UnhideElements(ICollection<ElementId> ids) { foreach (var id in ids) hidden.Remove(id); }
        internal bool IsElementHidden(ElementId id) => hidden.Contains(id) || (isolated != null && !isolated.Contains(id));
        public void IsolateElementsTemporary(ICollection<ElementId> ids) => isolated = ids.ToList();
        public void IsolateElementTemporary(ElementId id) => isolated = new List<ElementId> { id };
        public void HideElementTemporary(ElementId id) { if (isolated == null) isolated = Document.Elements.Select(e => e.Id).ToList(); isolated.Remove(id); }
        public void ConvertTemporaryHideIsolateToPermanent()
        {
            if (isolated == null) return;
            foreach (var e in Document.Elements.Where(e => !isolated.Contains(e.Id))) hidden.Add(e.Id);
            isolated = null;
        }
        internal bool GetCategoryHidden(ElementId categoryId) => hiddenCategories.Contains(categoryId);
        internal void SetCategoryHidden(ElementId categoryId, bool hide) { if (hide) hiddenCategories.Add(categoryId); else hiddenCategories.Remove(categoryId); }
        public void SetElementOverrides(ElementId id, OverrideGraphicSettings o) => overrides[id] = o;
        private readonly Dictionary<ElementId, OverrideGraphicSettings> overrides = new Dictionary<ElementId, OverrideGraphicSettings>();
        public ICollection<ElementId> GetFilters() => filters.ToList();
        private readonly List<ElementId> filters = new List<ElementId>();

        public bool CanViewBeDuplicated(ViewDuplicateOption option) => ViewType != ViewType.DrawingSheet && ViewType != ViewType.ProjectBrowser && ViewType != ViewType.SystemBrowser;
        /// <summary>Makes a copy named "&lt;name&gt; Copy 1"; the copy keeps the view's kind.</summary>
        public ElementId Duplicate(ViewDuplicateOption option)
        {
            var copy = (View)Clone();
            var n = 1;
            while (Document.Elements.OfType<View>().Any(v => v.Name == Name + " Copy " + n)) n++;
            copy.Name = Name + " Copy " + n;
            return copy.Id;
        }
        protected virtual View Clone() => new View(Document, ViewType) { LevelId = LevelId, Scale = Scale, GenLevel = GenLevel };
        public ViewFamily ViewFamily => ViewFamilyOf(ViewType);
        internal static ViewFamily ViewFamilyOf(ViewType t)
        {
            switch (t)
            {
                case ViewType.FloorPlan: return ViewFamily.FloorPlan;
                case ViewType.EngineeringPlan: return ViewFamily.StructuralPlan;
                case ViewType.CeilingPlan: return ViewFamily.CeilingPlan;
                case ViewType.AreaPlan: return ViewFamily.AreaPlan;
                case ViewType.Elevation: return ViewFamily.Elevation;
                case ViewType.Section: return ViewFamily.Section;
                case ViewType.Detail: return ViewFamily.Detail;
                case ViewType.ThreeD: return ViewFamily.ThreeDimensional;
                case ViewType.Schedule: return ViewFamily.Schedule;
                case ViewType.DrawingSheet: return ViewFamily.Sheet;
                case ViewType.DraftingView: return ViewFamily.Drafting;
                case ViewType.Legend: return ViewFamily.Legend;
                case ViewType.Walkthrough: return ViewFamily.Walkthrough;
                case ViewType.Rendering: return ViewFamily.ImageView;
                default: return ViewFamily.Invalid;
            }
        }
    }


    public class OverrideGraphicSettings
    {
        private bool halftone;
        private Color lineColor;
        private int lineWeight = -1;
        public OverrideGraphicSettings SetProjectionLineColor(Color c) { lineColor = c; return this; }
        public OverrideGraphicSettings SetProjectionLineWeight(int w) { lineWeight = w; return this; }
        private int transparency;
        private ElementId fillPatternId = ElementId.InvalidElementId;
        private Color fillColor;
        public OverrideGraphicSettings SetHalftone(bool h) { halftone = h; return this; }
        public OverrideGraphicSettings SetSurfaceTransparency(int t) { transparency = t; return this; }
        public OverrideGraphicSettings SetProjectionFillPatternId(ElementId id) { fillPatternId = id; return this; }
        public OverrideGraphicSettings SetProjectionFillColor(Color c) { fillColor = c; return this; }
    }

    public class ViewPlan : View
    {
        public ViewPlan(Document document, ViewType viewType, Level level) : base(document, viewType)
        {
            GenLevel = level;
            LevelId = level?.Id ?? ElementId.InvalidElementId;
        }
        public static ViewPlan Create(Document document, ElementId viewFamilyTypeId, ElementId levelId)
        {
            var vft = document.GetElement(viewFamilyTypeId) as ViewFamilyType;
            var level = document.GetElement(levelId) as Level;
            var type = vft?.ViewFamily == ViewFamily.CeilingPlan ? ViewType.CeilingPlan : vft?.ViewFamily == ViewFamily.StructuralPlan ? ViewType.EngineeringPlan : ViewType.FloorPlan;
            return new ViewPlan(document, type, level) { Name = level?.Name ?? "Plan", typeId = viewFamilyTypeId };
        }
        public static ViewPlan CreateAreaPlan(Document document, ElementId areaSchemeId, ElementId levelId)
        {
            var level = document.GetElement(levelId) as Level;
            return new ViewPlan(document, ViewType.AreaPlan, level) { Name = (level?.Name ?? "Area Plan") };
        }
        public PlanViewRange GetViewRange() => viewRange;
        public void SetViewRange(PlanViewRange range) => viewRange = range;
        private PlanViewRange viewRange = new PlanViewRange();
        protected override View Clone() => new ViewPlan(Document, ViewType, GenLevel) { Scale = Scale };
    }


    public class View3D : View
    {
        public View3D(Document document) : base(document, ViewType.ThreeD) { }
        public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId) => new View3D(document) { Name = "{3D}", typeId = viewFamilyTypeId };
        protected override View Clone() => new View3D(Document) { Scale = Scale };
        public BoundingBoxXYZ GetSectionBox() => sectionBox;
        public void SetSectionBox(BoundingBoxXYZ box) => sectionBox = box;
        private BoundingBoxXYZ sectionBox = new BoundingBoxXYZ();
    }

    public class ViewDrafting : View
    {
        public ViewDrafting(Document document) : base(document, ViewType.DraftingView) { }
        public static ViewDrafting Create(Document document, ElementId viewFamilyTypeId) => new ViewDrafting(document) { Name = "Drafting 1", typeId = viewFamilyTypeId };
        protected override View Clone() => new ViewDrafting(Document) { Scale = Scale };
    }

    public class ViewSchedule : View
    {
        public ViewSchedule(Document document) : base(document, ViewType.Schedule) { }
        public bool IsTitleblockRevisionSchedule { get; set; }
        public ElementId TitleTextTypeId { get; set; } = ElementId.InvalidElementId;
        public ElementId HeaderTextTypeId { get; set; } = ElementId.InvalidElementId;
        public ElementId BodyTextTypeId { get; set; } = ElementId.InvalidElementId;
    }

    public class ViewSheet : View
    {
        public ViewSheet(Document document) : base(document, ViewType.DrawingSheet)
        {
            new Parameter(this, BuiltInParameter.SHEET_NUMBER, StorageType.String).value = string.Empty;
        }
        /// <summary>A sheet numbered after the last one, with a title block instance when a title block type is given.</summary>
        public static ViewSheet Create(Document document, ElementId titleBlockTypeId)
        {
            var n = document.Elements.OfType<ViewSheet>().Count() + 1;
            var s = new ViewSheet(document) { Name = "Unnamed", SheetNumber = "A" + n.ToString("000") };
            var tb = document.GetElement(titleBlockTypeId) as FamilySymbol;
            if (tb != null) new FamilyInstance(document, tb, XYZ.Zero) { OwnerViewId = s.Id };
            return s;
        }
        public string SheetNumber
        {
            get => get_Parameter(BuiltInParameter.SHEET_NUMBER).AsString();
            // This stub accepts any number, while Revit throws when another sheet already uses
            // that number.
            set => get_Parameter(BuiltInParameter.SHEET_NUMBER).Set(value ?? string.Empty);
        }
        public bool IsPlaceholder { get; set; }
        /// <summary>The current revision's number, description and date: empty, since nothing here issues revisions on sheets.</summary>
        internal override IEnumerable<Parameter> BuiltIns() => base.BuiltIns().Concat(new[]
        {
            new Parameter(this, BuiltInParameter.SHEET_CURRENT_REVISION, StorageType.String, () => string.Empty, null),
            new Parameter(this, BuiltInParameter.SHEET_CURRENT_REVISION_DESCRIPTION, StorageType.String, () => string.Empty, null),
            new Parameter(this, BuiltInParameter.SHEET_CURRENT_REVISION_DATE, StorageType.String, () => string.Empty, null),
        });
        public ICollection<ElementId> GetAllPlacedViews() => GetAllViewports().Select(id => ((Viewport)Document.GetElement(id)).ViewId).ToList();
        public ICollection<ElementId> GetAllViewports() => Document.Elements.OfType<Viewport>().Where(v => v.SheetId == Id).Select(v => v.Id).ToList();
        protected override View Clone() => new ViewSheet(Document);
    }

    public class Viewport : Element
    {
        public Viewport(Document document, ElementId sheetId, ElementId viewId, XYZ point) : base(document)
        {
            SheetId = sheetId; ViewId = viewId; center = point; OwnerViewId = sheetId;
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Viewports);
        }
        internal XYZ center;
        public ElementId SheetId { get; }
        public ElementId ViewId { get; }
        public XYZ GetBoxCenter() => center;
        /// <summary>
        /// This stub gives an outline of zero size at the centre, while Revit gives the viewport's
        /// extent on the sheet.
        /// </summary>
        public Outline GetBoxOutline() => new Outline(center, center);
        /// <summary>A view may be placed once, on one sheet (schedules and legends aside).</summary>
        internal static bool CanAddViewToSheet(Document document, ElementId viewSheetId, ElementId viewId) =>
            document.GetElement(viewSheetId) is ViewSheet && document.GetElement(viewId) is View v && !(v is ViewSheet) &&
            (v.ViewType == ViewType.Legend || !document.Elements.OfType<Viewport>().Any(p => p.ViewId == viewId));
        public static Viewport Create(Document document, ElementId viewSheetId, ElementId viewId, XYZ point)
        {
            if (!CanAddViewToSheet(document, viewSheetId, viewId))
                throw new Exceptions.ArgumentException("The view cannot be added to the sheet.");
            return new Viewport(document, viewSheetId, viewId, point);
        }
    }

    public class ScheduleSheetInstance : Element
    {
        public ScheduleSheetInstance(Document document, ElementId sheetId, ElementId scheduleId, XYZ point) : base(document)
        {
            OwnerViewId = sheetId; ScheduleId = scheduleId; Point = point;
        }
        public ElementId ScheduleId { get; }
        public XYZ Point { get; set; }
        public bool IsTitleblockRevisionSchedule => (Document.GetElement(ScheduleId) as ViewSchedule)?.IsTitleblockRevisionSchedule ?? false;
        public static ScheduleSheetInstance Create(Document document, ElementId viewSheetId, ElementId scheduleId, XYZ origin) =>
            new ScheduleSheetInstance(document, viewSheetId, scheduleId, origin);
    }

    public class ViewFamilyType : ElementType
    {
        public ViewFamilyType(Document document, ViewFamily viewFamily) : base(document) { ViewFamily = viewFamily; }
        public ViewFamily ViewFamily { get; }
    }

    /// <summary>A marker with no elevation views: nothing here makes them.</summary>
    public class ElevationMarker : Element
    {
        public ElevationMarker(Document document) : base(document) { }
        public bool HasElevations() => false;
    }

    public enum PlanViewPlane { TopClipPlane, CutPlane, BottomClipPlane, ViewDepthPlane }

    /// <summary>The planes of a plan's view range: a level and an offset from it for each.</summary>
    public class PlanViewRange
    {
        private readonly Dictionary<PlanViewPlane, ElementId> levels = new Dictionary<PlanViewPlane, ElementId>();
        private readonly Dictionary<PlanViewPlane, double> offsets = new Dictionary<PlanViewPlane, double>();
        public void SetLevelId(PlanViewPlane plane, ElementId id) => levels[plane] = id;
        public void SetOffset(PlanViewPlane plane, double offset) => offsets[plane] = offset;
    }

    public class ViewSet : IEnumerable
    {
        private readonly List<View> items = new List<View>();
        public int Size => items.Count;
        public bool Insert(View v) { if (items.Contains(v)) return false; items.Add(v); return true; }
        public bool Contains(View v) => items.Contains(v);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class BrowserOrganization : Element
    {
        internal BrowserOrganization(Document document) : base(document) { }
        public static BrowserOrganization GetCurrentBrowserOrganizationForViews(Document document) =>
            document.Elements.OfType<BrowserOrganization>().FirstOrDefault() ?? new BrowserOrganization(document);
        /// <summary>
        /// This stub always gives an empty list, while Revit gives the folders that the browser
        /// organization assigns to the element.
        /// </summary>
        public IList<FolderItemInfo> GetFolderItems(ElementId elementId) => new List<FolderItemInfo>();
    }

    public class FolderItemInfo
    {
        public string Name { get; set; } = string.Empty;
        public ElementId ElementId { get; set; } = ElementId.InvalidElementId;
    }
}
