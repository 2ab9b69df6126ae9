// Plain stand-in for the Revit API: Autodesk.Revit.Creation (factories that add elements to a stand-in document).
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace Autodesk.Revit.Creation
{
    public class Application
    {
        internal Application(ApplicationServices.Application app) { }
        public Plane NewPlane(XYZ normal, XYZ origin) => new Plane(normal, origin);
        /// <summary>The plane through three points.</summary>
        public Plane NewPlane(XYZ a, XYZ b, XYZ c) => new Plane((b - a).CrossProduct(c - a), a);
        public ProjectPosition NewProjectPosition(double eastWest, double northSouth, double elevation, double angle) => new ProjectPosition(eastWest, northSouth, elevation, angle);
        public InstanceBinding NewInstanceBinding(CategorySet categories) => new InstanceBinding(categories);
        public TypeBinding NewTypeBinding(CategorySet categories) => new TypeBinding(categories);
        public ReferenceArray NewReferenceArray() => new ReferenceArray();
        public SweepProfile NewCurveLoopsProfile(CurveArrArray loops) => new CurveLoopsProfile(loops);
    }

    /// <summary>Makes elements in a project document.</summary>
    public class Document
    {
        private readonly DB.Document doc;
        internal Document(DB.Document doc) { this.doc = doc; }

        public ModelCurve NewModelCurve(Curve curve, SketchPlane sketchPlane) =>
            curve is Line ? new ModelLine(doc, curve) : new ModelCurve(doc, curve);
        public DetailCurve NewDetailCurve(View view, Curve curve) =>
            curve is Line ? new DetailLine(doc, curve, view.Id) : new DetailCurve(doc, curve, view.Id);
        public Level NewLevel(double elevation) => new Level(doc) { Elevation = elevation, Name = "Level " + doc.Elements.OfType<Level>().Count() };
        /// <summary>
        /// The phase is ignored in this stub, whereas Revit creates the unplaced room in that
        /// phase.
        /// </summary>
        public Room NewRoom(Phase phase) => new Room(doc);
        /// <summary>Places an unplaced room in a plan circuit (a circuit has no geometry here).</summary>
        public Room NewRoom(Room room, PlanCircuit circuit) { room.Area = circuit.Area; return room; }
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, XYZ referenceDirection, Element host, DB.Structure.StructuralType structuralType) =>
            new FamilyInstance(doc, symbol, location) { Host = host, StructuralType = structuralType };
        /// <summary>Groups the elements under a new group type named "Group N".</summary>
        public Group NewGroup(System.Collections.Generic.ICollection<ElementId> elementIds)
        {
            var type = new GroupType(doc) { Name = "Group " + (doc.Elements.OfType<GroupType>().Count() + 1) };
            var g = new Group(doc, elementIds);
            g.GroupType = type;
            return g;
        }
        public TextNote NewTextNote(View view, XYZ origin, XYZ baseVec, XYZ upVec, double lineWidth, TextAlignFlags textAlign, string strText)
        {
            var type = doc.Elements.OfType<TextNoteType>().FirstOrDefault();
            return new TextNote(doc, view.Id, origin, strText, type?.Id ?? ElementId.InvalidElementId) { Width = lineWidth };
        }
    }

    /// <summary>Makes family geometry: forms are kept as plain elements with no solid.</summary>
    public class FamilyItemFactory : Document
    {
        private readonly DB.Document doc;
        internal FamilyItemFactory(DB.Document doc) : base(doc) { this.doc = doc; }
        public Extrusion NewExtrusion(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, double end) => new Extrusion(doc) { IsSolid = isSolid };
        public Blend NewBlend(bool isSolid, CurveArray topProfile, CurveArray baseProfile, SketchPlane sketchPlane) => new Blend(doc) { IsSolid = isSolid };
        public Revolution NewRevolution(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, Line axis, double startAngle, double endAngle) => new Revolution(doc) { IsSolid = isSolid };
        public Sweep NewSweep(bool isSolid, CurveArray path, SketchPlane pathPlane, SweepProfile profile, int profileLocationCurveIndex, ProfilePlaneLocation profilePlaneLocation) => new Sweep(doc) { IsSolid = isSolid, ProfileSketch = Sketch(profile), PathSketch = new Sketch(doc, Loop(path)) };
        public Sweep NewSweep(bool isSolid, ReferenceArray path, SweepProfile profile, int profileLocationCurveIndex, ProfilePlaneLocation profilePlaneLocation) => new Sweep(doc) { IsSolid = isSolid, ProfileSketch = Sketch(profile) };
        private Sketch Sketch(SweepProfile profile) => profile is CurveLoopsProfile c ? new Sketch(doc, c.Profile) : null;
        private static CurveArrArray Loop(CurveArray path) { var a = new CurveArrArray(); a.Append(path); return a; }
        public SweptBlend NewSweptBlend(bool isSolid, Curve path, SketchPlane pathPlane, SweepProfile bottomProfile, SweepProfile topProfile) => new SweptBlend(doc) { IsSolid = isSolid };
    }
}
