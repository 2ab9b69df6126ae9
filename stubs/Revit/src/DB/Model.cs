// Plain stand-in for the Revit API: model and annotation elements kept by a document.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class Level : Element
    {
        public Level(Document document) : base(document) { Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Levels); }
        public double Elevation { get; set; }
    }

    public class Grid : Element
    {
        public Grid(Document document, Curve curve) : base(document) { Curve = curve; Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Grids); }
        public Curve Curve { get; }
    }

    public class HostObject : Element { public HostObject(Document document) : base(document) { } }

    public class WallType : HostObjAttributes { public WallType(Document document) : base(document) { } }
    public class HostObjAttributes : ElementType { public HostObjAttributes(Document document) : base(document) { } }

    public class Wall : HostObject
    {
        public Wall(Document document, Curve curve, ElementId levelId) : base(document)
        {
            Location = new LocationCurve(curve); LevelId = levelId;
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Walls);
            new Parameter(this, BuiltInParameter.WALL_USER_HEIGHT_PARAM, StorageType.Double);
            new Parameter(this, BuiltInParameter.WALL_BASE_OFFSET, StorageType.Double);
        }
        /// <summary>
        /// The structural flag is ignored in this stub, while Revit's Wall.Create uses it to make
        /// the new wall structural.
        /// </summary>
        public static Wall Create(Document document, Curve curve, ElementId levelId, bool structural) => new Wall(document, curve, levelId);
        public CurtainGrid CurtainGrid { get; set; }
        public double Width { get; set; }
    }

    public class CurtainGrid { }

    public class Floor : HostObject
    {
        public Floor(Document document) : base(document) { Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Floors); }
    }

    public class GroupType : ElementType { public GroupType(Document document) : base(document) { } public GroupSet Groups => new GroupSet(Document.Elements.OfType<Group>().Where(g => g.typeId == Id)); }
    public class GroupSet : IEnumerable
    {
        private readonly List<Group> items;
        internal GroupSet(IEnumerable<Group> g) { items = g.ToList(); }
        public int Size => items.Count;
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class Group : Element
    {
        private readonly List<ElementId> members;
        public Group(Document document, ICollection<ElementId> memberIds) : base(document)
        {
            members = memberIds.ToList();
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_IOSModelGroups);
            foreach (var id in members) { var e = document.GetElement(id); if (e != null) e.GroupId = Id; }
        }
        public GroupType GroupType { get => Document.GetElement(typeId) as GroupType; set => typeId = value.Id; }
        public IList<ElementId> GetMemberIds() => members.Where(id => Document.GetElement(id) != null).ToList();
    }

    public class TextElement : Element
    {
        public TextElement(Document document) : base(document) { }
        public string Text { get; set; } = string.Empty;
        public XYZ Coord { get; set; } = XYZ.Zero;
        public double Width { get; set; }
    }

    public class TextNoteType : ElementType
    {
        public TextNoteType(Document document) : base(document)
        {
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_TextNotes);
            new Parameter(this, BuiltInParameter.TEXT_FONT, StorageType.String).value = "Arial";
            new Parameter(this, BuiltInParameter.TEXT_SIZE, StorageType.Double).value = 2.5 / 304.8;
            new Parameter(this, BuiltInParameter.TEXT_STYLE_BOLD, StorageType.Integer);
            new Parameter(this, BuiltInParameter.TEXT_STYLE_ITALIC, StorageType.Integer);
            new Parameter(this, BuiltInParameter.TEXT_STYLE_UNDERLINE, StorageType.Integer);
            new Parameter(this, BuiltInParameter.TEXT_WIDTH_SCALE, StorageType.Double).value = 1.0;
            new Parameter(this, BuiltInParameter.LINE_PEN, StorageType.Integer).value = 1;
            new Parameter(this, BuiltInParameter.LEADER_ARROWHEAD, StorageType.ElementId);
        }
        /// <summary>
        /// This stub does not check the new name, while Revit's ElementType.Duplicate throws when
        /// the name is already taken by a type of the same kind.
        /// </summary>
        public override ElementType Duplicate(string name)
        {
            var copy = new TextNoteType(Document) { Name = name };
            foreach (var p in parameters) { var c = copy.get_Parameter(((InternalDefinition)p.Definition).BuiltInParameter); if (c != null) c.value = p.value; }
            return copy;
        }
    }

    public class TextNote : TextElement
    {
        public TextNote(Document document, ElementId viewId, XYZ position, string text, ElementId typeId) : base(document)
        {
            OwnerViewId = viewId; Coord = position; Text = text; this.typeId = typeId;
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_TextNotes);
        }
        public TextNoteType TextNoteType { get => Document.GetElement(typeId) as TextNoteType; set => typeId = value.Id; }
    }


    public class IndependentTag : Element
    {
        public IndependentTag(Document document, ElementId viewId, Reference reference, XYZ head) : base(document)
        {
            OwnerViewId = viewId; TaggedLocalElementId = reference?.ElementId ?? ElementId.InvalidElementId; TagHeadPosition = head;
        }
        public ElementId TaggedLocalElementId { get; }
        public bool IsOrphaned => Document.GetElement(TaggedLocalElementId) == null;
        public XYZ TagHeadPosition { get; set; }
        public bool HasLeader { get; set; }
        public XYZ LeaderEnd { get; set; } = XYZ.Zero;
        public XYZ LeaderElbow { get; set; } = XYZ.Zero;
        public LeaderEndCondition LeaderEndCondition { get; set; }
        /// <summary>
        /// This stub gives the tagged element's name, while Revit gives the text that the tag's
        /// label shows.
        /// </summary>
        public string TagText => Document.GetElement(TaggedLocalElementId)?.Name ?? string.Empty;
    }

    public class ReferencePlane : Element
    {
        public ReferencePlane(Document document) : base(document) { Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_CLines); }
    }

    public class RevitLinkType : ElementType
    {
        public RevitLinkType(Document document, string path) : base(document)
        {
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_RvtLinks);
            Name = System.IO.Path.GetFileName(path.Replace('\\', '/'));
            reference = new ExternalFileReference(ExternalFileReferenceType.RevitLink, ModelPathUtils.ConvertUserVisiblePathToModelPath(path));
        }
        private readonly ExternalFileReference reference;
        public ExternalFileReference GetExternalFileReference() => reference;
    }

    public class RevitLinkInstance : Element
    {
        public RevitLinkInstance(Document document, RevitLinkType type, Document linkDocument) : base(document)
        {
            typeId = type?.Id ?? ElementId.InvalidElementId; LinkDocument = linkDocument;
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_RvtLinks);
            Name = type?.Name ?? string.Empty;
        }
        public Document GetLinkDocument() => LinkDocument;
        internal Document LinkDocument;
        /// <summary>
        /// This stub always gives the identity transform, while Revit gives the link's actual
        /// placement in the host model.
        /// </summary>
        public Transform GetTransform() => Transform.Identity;
    }

    public class ImportInstance : Element
    {
        public ImportInstance(Document document) : base(document) { Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_ImportObjectStyles); }
        public bool IsLinked { get; set; }
        /// <summary>Named after its file, an import's category is its own subcategory of Import Object Styles of that name.</summary>
        public override string Name
        {
            get => base.Name;
            set
            {
                base.Name = value;
                var parent = Document.Settings.Categories.get_Item(BuiltInCategory.OST_ImportObjectStyles);
                Category = Name.Length == 0 ? parent : parent.SubCategories.get_Item(Name) ?? Document.Settings.Categories.NewSubcategory(parent, Name);
            }
        }
    }

    public class CurveElement : Element
    {
        public CurveElement(Document document, Curve curve) : base(document)
        {
            GeometryCurve = curve; Location = new LocationCurve(curve);
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
        }
        public Curve GeometryCurve { get; set; }
        public Element LineStyle
        {
            get => Document.GetElement(lineStyleId) ?? Category?.GetGraphicsStyle();
            set => lineStyleId = value?.Id ?? ElementId.InvalidElementId;
        }
        private ElementId lineStyleId = ElementId.InvalidElementId;
        public ICollection<ElementId> GetLineStyleIds() =>
            Document.Settings.Categories.get_Item(BuiltInCategory.OST_Lines).SubCategories.Items.Select(c => c.Id).ToList();
        /// <summary>The line styles a curve element may take, as the callers ask for them.</summary>
        public static IList<ElementId> GetLineStyleIds(CurveElement curve) => curve.GetLineStyleIds().ToList();
    }
    public class ModelCurve : CurveElement { public ModelCurve(Document document, Curve curve) : base(document, curve) { } }
    public class ModelLine : ModelCurve { public ModelLine(Document document, Curve curve) : base(document, curve) { } }
    public class DetailCurve : CurveElement { public DetailCurve(Document document, Curve curve, ElementId viewId) : base(document, curve) { OwnerViewId = viewId; } }
    public class DetailLine : DetailCurve { public DetailLine(Document document, Curve curve, ElementId viewId) : base(document, curve, viewId) { } }

    public class SketchPlane : Element
    {
        public SketchPlane(Document document, Plane plane) : base(document) { this.plane = plane; }
        private readonly Plane plane;
        public static SketchPlane Create(Document document, Plane plane) => new SketchPlane(document, plane);
        /// <summary>
        /// This stub always uses the Z axis as the plane normal and takes only the picked point,
        /// while Revit builds the sketch plane from the referenced face's own plane.
        /// </summary>
        public static SketchPlane Create(Document document, Reference planarFace) => new SketchPlane(document, new Plane(XYZ.BasisZ, planarFace?.GlobalPoint ?? XYZ.Zero));
    }

    public class Phase : Element { public Phase(Document document) : base(document) { } }

    public class Revision : Element { public Revision(Document document) : base(document) { } }

    public class DesignOption : Element
    {
        public DesignOption(Document document) : base(document) { }
        public bool IsPrimary { get; set; }
    }

    public class AreaScheme : Element { public AreaScheme(Document document) : base(document) { } public bool IsGrossBuildingArea { get; set; } }

    public class AssemblyInstance : Element
    {
        public AssemblyInstance(Document document) : base(document) { }
        public ICollection<ElementId> GetMemberIds() => Document.Elements.Where(e => e.GroupId == Id).Select(e => e.Id).ToList();
        public Transform GetTransform() => Transform.CreateTranslation((Location as LocationPoint)?.Point ?? XYZ.Zero);
    }

    public class FillPatternElement : Element { public FillPatternElement(Document document) : base(document) { } }

    public class FilterElement : Element { public FilterElement(Document document) : base(document) { } }

    public class ParameterFilterElement : FilterElement
    {
        public ParameterFilterElement(Document document, string name, ICollection<ElementId> categories) : base(document) { Name = name; this.categories = categories.ToList(); }
        private readonly List<ElementId> categories;
    }

    public class LinePattern
    {
        public LinePattern(string name) { Name = name; }
        public string Name { get; set; }
        private readonly List<LinePatternSegment> segments = new List<LinePatternSegment>();
        public void SetSegments(IList<LinePatternSegment> s) { segments.Clear(); segments.AddRange(s); }
    }

    public class LinePatternSegment
    {
        public LinePatternSegment() { }
        public LinePatternSegment(LinePatternSegmentType type, double length) { Type = type; Length = length; }
        public LinePatternSegmentType Type { get; set; }
        public double Length { get; set; }
    }

    public class LinePatternElement : Element
    {
        public LinePatternElement(Document document, LinePattern pattern) : base(document) { this.pattern = pattern; Name = pattern.Name; }
        private LinePattern pattern;
        public LinePattern GetLinePattern() => pattern;
        public static LinePatternElement Create(Document document, LinePattern pattern) => new LinePatternElement(document, pattern);
    }

    public class ProjectInfo : Element
    {
        public ProjectInfo(Document document) : base(document) { }
        public string Number { get; set; } = string.Empty;
    }

    public class ProjectLocation : Element
    {
        private readonly Dictionary<string, ProjectPosition> positions = new Dictionary<string, ProjectPosition>();
        public ProjectLocation(Document document) : base(document) { }
        /// <summary>
        /// This stub keeps only positions that were set for the same point, matched by its text
        /// form, and gives zeros for any other point, while Revit works the position out from the
        /// project's shared coordinates.
        /// </summary>
        public ProjectPosition get_ProjectPosition(XYZ point) => positions.TryGetValue(point.ToString(), out var p) ? p : new ProjectPosition(0, 0, 0, 0);
        public void set_ProjectPosition(XYZ point, ProjectPosition position) => positions[point.ToString()] = position;
        public SiteLocation SiteLocation => Document.SiteLocation;
    }

    public class ProjectPosition
    {
        public ProjectPosition(double eastWest, double northSouth, double elevation, double angle) { EastWest = eastWest; NorthSouth = northSouth; Elevation = elevation; Angle = angle; }
        public double EastWest { get; set; }
        public double NorthSouth { get; set; }
        public double Elevation { get; set; }
        public double Angle { get; set; }
    }

    public class SiteLocation : Element
    {
        public SiteLocation(Document document) : base(document) { }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double TimeZone { get; set; }
        public double Elevation { get; set; }
    }

    /// <summary>Sweeps and blends are kept as plain elements: no solid is built.</summary>
    public class GenericForm : Element { public GenericForm(Document document) : base(document) { } public bool IsSolid { get; set; } = true; }
    public class Sweep : GenericForm
    {
        public Sweep(Document document) : base(document) { }
        public FamilySymbol ProfileSymbol { get; set; }
        public Sketch ProfileSketch { get; set; }
        public Sketch PathSketch { get; set; }
        public Path3d Path3d { get; set; }
    }
    public class Sketch : Element { public Sketch(Document document, CurveArrArray profile) : base(document) { Profile = profile; } public CurveArrArray Profile { get; } }
    public class Path3d { public Path3d(CurveArrArray loops) { AllCurveLoops = loops; } public CurveArrArray AllCurveLoops { get; } }
    public class SweptBlend : GenericForm { public SweptBlend(Document document) : base(document) { } }

    public class Extrusion : GenericForm { public Extrusion(Document document) : base(document) { } }
    public class Blend : GenericForm { public Blend(Document document) : base(document) { } }
    public class Revolution : GenericForm { public Revolution(Document document) : base(document) { } }

    public class SweepProfile { }
    public class CurveLoopsProfile : SweepProfile { internal CurveLoopsProfile(CurveArrArray loops) { Profile = loops; } public CurveArrArray Profile { get; } }

    public class Reference
    {
        public Reference(Element element) { ElementId = element.Id; }
        internal Reference(ElementId id) { ElementId = id; }
        public ElementId ElementId { get; }
        public XYZ GlobalPoint { get; set; }
        public UV UVPoint { get; set; }
        public ElementReferenceType ElementReferenceType { get; set; } = ElementReferenceType.REFERENCE_TYPE_NONE;
        /// <summary>
        /// This stub gives only the element id as text, while Revit's stable form is built from the
        /// element's unique id and the geometry reference within it.
        /// </summary>
        public string ConvertToStableRepresentation(Document document) => ElementId.ToString();
    }

    public class ReferenceArray : IEnumerable
    {
        private readonly List<Reference> items = new List<Reference>();
        public int Size => items.Count;
        public void Append(Reference r) => items.Add(r);
        public Reference get_Item(int index) => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class ReferenceWithContext
    {
        internal ReferenceWithContext(Reference reference, double proximity) { this.reference = reference; Proximity = proximity; }
        private readonly Reference reference;
        public double Proximity { get; }
        public Reference GetReference() => reference;
    }


    /// <summary>No geometry kernel: a ray meets elements only through their location points lying on it.</summary>
    public class ReferenceIntersector
    {
        private readonly View3D view;
        public ReferenceIntersector(View3D view) { this.view = view; }
        public IList<ReferenceWithContext> Find(XYZ origin, XYZ direction)
        {
            var d = direction.Normalize();
            var found = new List<ReferenceWithContext>();
            foreach (var e in view.Document.Elements)
            {
                if (!(e.Location is LocationPoint lp)) continue;
                var v = lp.Point - origin;
                var t = v.DotProduct(d);
                if (t >= 0 && (v - d * t).GetLength() < 1e-6)
                    found.Add(new ReferenceWithContext(new Reference(e) { GlobalPoint = lp.Point }, t));
            }
            return found.OrderBy(r => r.Proximity).ToList();
        }
    }

    public class ElementSet : IEnumerable
    {
        private readonly List<Element> items = new List<Element>();
        public int Size => items.Count;
        public bool Insert(Element e) { if (items.Contains(e)) return false; items.Add(e); return true; }
        public bool Contains(Element e) => items.Contains(e);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class DocumentSet : IEnumerable
    {
        private readonly List<Document> items = new List<Document>();
        public int Size => items.Count;
        public bool Insert(Document d) { if (items.Contains(d)) return false; items.Add(d); return true; }
        internal bool Remove(Document d) => items.Remove(d);
        public bool Contains(Document d) => items.Contains(d);
        public IEnumerator GetEnumerator() => items.ToList().GetEnumerator();
    }

    public class PlanTopology { public ElementId LevelId { get; internal set; } public PlanCircuitSet Circuits { get; } = new PlanCircuitSet(); }
    public class PlanTopologySet : List<PlanTopology> { public int Size => Count; }
    public class PlanCircuit { public double Area { get; internal set; } }
    public class PlanCircuitSet : List<PlanCircuit> { public int Size => Count; }
}
