// Plain stand-in for the AutoCAD .NET API: solids, regions, meshes, dimensions and leaders, images, draw order, associative objects and overrules.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
  /// <summary>A planar area bounded by one closed curve, kept as its outline points.</summary>
  public class Region : Entity
  {
    private List<Point3d> outline = new List<Point3d>();
    protected override void CopyLists() { outline = new List<Point3d>(outline); }
    internal IReadOnlyList<Point3d> Outline => outline;
    public double Area
    {
      get
      {
        double a = 0;
        for (int i = 0; i < outline.Count; i++) { var p = outline[i]; var q = outline[(i + 1) % outline.Count]; a += p.X * q.Y - q.X * p.Y; }
        return Math.Abs(a) / 2;
      }
    }
    /// <summary>
    /// Always the Z axis in this stub; AutoCAD gives the normal of the region's own plane.
    /// </summary>
    public Vector3d Normal => Vector3d.ZAxis;
    public static DBObjectCollection CreateFromCurves(DBObjectCollection curveSegments)
    {
      var result = new DBObjectCollection();
      // Only curves that are closed on their own become regions and open segments are skipped,
      // unlike AutoCAD, which joins connected segments into closed loops.
      foreach (var c in curveSegments.OfType<Curve>())
        if (c.Closed) result.Add(new Region { outline = c.Samples() });
      if (result.Count == 0) throw new Runtime.Exception(ErrorStatus.InvalidInput, "no closed curve");
      return result;
    }
    internal override IEnumerable<Point3d> ExtentPoints() => outline;
    internal override void Transform(Matrix3d m) { outline = outline.Select(p => p.TransformBy(m)).ToList(); }
  }

  public class RevolveOptions { }

  public class RevolveOptionsBuilder
  {
    public bool CloseToAxis { get; set; }
    public double DraftAngle { get; set; }
    public double TwistAngle { get; set; }
    /// <summary>
    /// CloseToAxis, DraftAngle and TwistAngle are dropped here, so the options carry nothing,
    /// unlike AutoCAD's builder.
    /// </summary>
    public RevolveOptions ToRevolveOptions() => new RevolveOptions();
  }

  /// <summary>A solid kept as the corners of its bounding box; how it was made is not modelled.</summary>
  public class Solid3d : Entity
  {
    private List<Point3d> corners = new List<Point3d>();
    protected override void CopyLists() { corners = new List<Point3d>(corners); }
    public bool RecordHistory { get; set; }
    public bool ShowHistory { get; set; }
    public void Extrude(Region region, double height, double taperAngle)
    {
      // The outline is swept straight along Z and taperAngle is ignored, unlike AutoCAD, which
      // extrudes along the region's normal and tapers the sides by that angle.
      corners = region.Outline.SelectMany(p => new[] { p, p + Vector3d.ZAxis * height }).ToList();
    }
    public void CreateRevolvedSolid(Entity profile, Point3d axisPoint, Vector3d axisDir, double revAngle, double startAngle, RevolveOptions options)
    {
      var pts = profile.ExtentPoints().ToList();
      // revAngle, startAngle and options are ignored; the corners are each profile point widened
      // by r along every axis, r being the largest distance of a profile point from the axis.
      double r = pts.Count == 0 ? 0 : pts.Max(p => { var v = p - axisPoint; var along = v.DotProduct(axisDir.GetNormal()); return (v - axisDir.GetNormal() * along).Length; });
      corners = pts.SelectMany(p => new[] { p + new Vector3d(r, r, r), p - new Vector3d(r, r, r) }).ToList();
    }
    internal override IEnumerable<Point3d> ExtentPoints() => corners;
    internal override void Transform(Matrix3d m) { corners = corners.Select(p => p.TransformBy(m)).ToList(); }
  }

  public class Face : Entity
  {
    private Point3d[] v = new Point3d[4];
    public Face() { }
    /// <summary>
    /// The edge visibility flags e0 to e3 are not kept, unlike AutoCAD's Face, which stores them
    /// per edge.
    /// </summary>
    public Face(Point3d p0, Point3d p1, Point3d p2, Point3d p3, bool e0, bool e1, bool e2, bool e3) { v = new[] { p0, p1, p2, p3 }; }
    protected override void CopyLists() { v = (Point3d[])v.Clone(); }
    internal override IEnumerable<Point3d> ExtentPoints() => v;
    internal override void Transform(Matrix3d m) { v = v.Select(p => p.TransformBy(m)).ToArray(); }
  }

  public class PlaneSurface : Entity
  {
    /// <summary>
    /// No extents, and Transform leaves it unchanged, while an AutoCAD surface moves with the
    /// matrix.
    /// </summary>
    internal override IEnumerable<Point3d> ExtentPoints() => Enumerable.Empty<Point3d>();
    internal override void Transform(Matrix3d m) { }
  }

  public class PolyFaceMeshVertex : Vertex
  {
    public PolyFaceMeshVertex() { }
    public PolyFaceMeshVertex(Point3d position) { Position = position; }
  }

  public class FaceRecord : Vertex
  {
    private readonly short[] indices;
    public FaceRecord() : this(0, 0, 0, 0) { }
    public FaceRecord(short vertex0, short vertex1, short vertex2, short vertex3) { indices = new[] { vertex0, vertex1, vertex2, vertex3 }; }
  }

  /// <summary>A mesh of vertices and faces, each a sub-object of the mesh.</summary>
  public class PolyFaceMesh : Entity
  {
    private List<ObjectId> children = new List<ObjectId>();
    protected override void CopyLists() { children = new List<ObjectId>(); }
    private ObjectId AppendChild(Vertex v)
    {
      if (Database == null) throw new Runtime.Exception(ErrorStatus.NotApplicable, "mesh is not in a database");
      var id = Database.AddObject(v, ObjectId);
      children.Add(id);
      return id;
    }
    public ObjectId AppendVertex(PolyFaceMeshVertex vertex) => AppendChild(vertex);
    public ObjectId AppendFaceRecord(FaceRecord face) => AppendChild(face);
    internal override IEnumerable<Point3d> ExtentPoints() => children.Select(i => i.Target).OfType<PolyFaceMeshVertex>().Select(v => v.Position);
    internal override void Transform(Matrix3d m) { foreach (var v in children.Select(i => i.Target).OfType<PolyFaceMeshVertex>()) v.Position = v.Position.TransformBy(m); }
  }

  public class Mline : Entity
  {
    private List<Point3d> points = new List<Point3d>();
    protected override void CopyLists() { points = new List<Point3d>(points); }
    public ObjectId Style { get; set; }
    public Vector3d Normal { get; set; } = Vector3d.ZAxis;
    public double Scale { get; set; } = 1;
    public int NumberOfVertices => points.Count;
    public void AppendSegment(Point3d p) => points.Add(p);
    internal override IEnumerable<Point3d> ExtentPoints() => points;
    internal override void Transform(Matrix3d m) { points = points.Select(p => p.TransformBy(m)).ToList(); }
  }


  /// <summary>A dimension: its text shows the measurement (four decimals, as the Standard style) in place of "" or "&lt;&gt;".</summary>
  public abstract class Dimension : Entity
  {
    public string DimensionText { get; set; } = "";
    internal abstract double Measurement { get; }
    internal string ShownText
    {
      get { var m = Measurement.ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture); return string.IsNullOrEmpty(DimensionText) ? m : DimensionText.Replace("<>", m); }
    }
  }

  /// <summary>A dimension measuring between two points along the line through them; it explodes into its lines and its text.</summary>
  public class AlignedDimension : Dimension
  {
    /// <summary>
    /// dimStyle is ignored, and the shown text always has four decimals; AutoCAD applies the given
    /// style to the new dimension and formats its text by that style.
    /// </summary>
    public AlignedDimension(Point3d xLine1Point, Point3d xLine2Point, Point3d dimLinePoint, string dimText, ObjectId dimStyle)
    { XLine1Point = xLine1Point; XLine2Point = xLine2Point; DimLinePoint = dimLinePoint; DimensionText = dimText ?? ""; }
    public Point3d XLine1Point { get; set; }
    public Point3d XLine2Point { get; set; }
    public Point3d DimLinePoint { get; set; }
    internal override double Measurement => XLine1Point.DistanceTo(XLine2Point);
    /// <summary>The ends of the dimension line: the measured points moved across to the line through DimLinePoint.</summary>
    private Point3d[] DimLine()
    {
      var along = (XLine2Point - XLine1Point).GetNormal();
      var across = (DimLinePoint - XLine1Point) - along * (DimLinePoint - XLine1Point).DotProduct(along);
      return new[] { XLine1Point + across, XLine2Point + across };
    }
    internal override IEnumerable<Point3d> ExtentPoints() => new[] { XLine1Point, XLine2Point }.Concat(DimLine());
    internal override void Transform(Matrix3d m) { XLine1Point = XLine1Point.TransformBy(m); XLine2Point = XLine2Point.TransformBy(m); DimLinePoint = DimLinePoint.TransformBy(m); }
    /// <summary>The two extension lines, the dimension line and the text at its middle.</summary>
    internal override IEnumerable<Entity> ExplodePieces()
    {
      var d = DimLine();
      return new Entity[] { new Line(XLine1Point, d[0]), new Line(XLine2Point, d[1]), new Line(d[0], d[1]),
        new MText { Contents = ShownText, Location = d[0] + (d[1] - d[0]) * 0.5, Direction = d[1] - d[0] } };
    }
  }

  /// <summary>A leader through its vertices; it explodes into one line a segment.</summary>
  public class Leader : Curve
  {
    private List<Point3d> vertices = new List<Point3d>();
    protected override void CopyLists() { vertices = new List<Point3d>(vertices); }
    public bool AppendVertex(Point3d pt) { vertices.Add(pt); return true; }
    internal override List<Point3d> Samples() => vertices.Count == 0 ? new List<Point3d> { Point3d.Origin } : new List<Point3d>(vertices);
    internal override void Transform(Matrix3d m) { vertices = vertices.Select(p => p.TransformBy(m)).ToList(); }
    internal override IEnumerable<Entity> ExplodePieces() => Enumerable.Range(0, Math.Max(0, vertices.Count - 1)).Select(i => (Entity)new Line(vertices[i], vertices[i + 1])).ToList();
  }

  /// <summary>A multileader: leader lines from their arrow points to its text; it explodes into the lines and the text.</summary>
  public class MLeader : Entity
  {
    private List<Point3d> arrows = new List<Point3d>();
    protected override void CopyLists() { arrows = new List<Point3d>(arrows); MText = (MText)MText?.Clone(); }
    public MText MText { get; set; }
    public int AddLeaderLine(Point3d point) { arrows.Add(point); return arrows.Count - 1; }
    private Point3d Landing => MText?.Location ?? Point3d.Origin;
    internal override IEnumerable<Point3d> ExtentPoints() => arrows.Concat(MText?.ExtentPoints() ?? new[] { Landing });
    internal override void Transform(Matrix3d m) { arrows = arrows.Select(p => p.TransformBy(m)).ToList(); MText?.Transform(m); }
    internal override IEnumerable<Entity> ExplodePieces() =>
      arrows.Select(a => (Entity)new Line(a, Landing)).Concat(MText == null ? new Entity[0] : new Entity[] { (MText)MText.Clone() }).ToList();
  }

  public enum FrameSetting { ImageFrameOff = 0, ImageFrameAbove = 1, ImageFrameBelow = 2, ImageFrameOnNoPlot = 3 }

  public class RasterVariables : DBObject
  {
    public FrameSetting ImageFrame { get; set; } = FrameSetting.ImageFrameAbove;
    public static RasterVariables Create() => new RasterVariables();
  }

  /// <summary>The definition of a raster image file, kept in the ACAD_IMAGE_DICT dictionary.</summary>
  public class RasterImageDef : DBObject
  {
    public string SourceFileName { get; set; } = "";
    public string ActiveFileName => SourceFileName;
    public Vector2d Size { get; set; } = new Vector2d(1, 1);
    /// <summary>
    /// Nothing is read, so Size stays as set (1 by 1 by default), unlike AutoCAD, which loads the
    /// file and takes its size from it.
    /// </summary>
    public void Load() { }
    public static ObjectId GetImageDictionary(Database db)
    {
      var nod = (DBDictionary)db.NamedObjectsDictionaryId.Target;
      return nod.Contains("ACAD_IMAGE_DICT") ? nod.GetAt("ACAD_IMAGE_DICT") : ObjectId.Null;
    }
    public static ObjectId CreateImageDictionary(Database db) => db.NamedDictionary("ACAD_IMAGE_DICT").ObjectId;
  }

  public class RasterImage : Entity
  {
    public ObjectId ImageDefId { get; set; }
    public CoordinateSystem3d Orientation { get; set; } = new CoordinateSystem3d(Point3d.Origin, Vector3d.XAxis, Vector3d.YAxis);
    public bool ImageTransparency { get; set; }
    public bool ShowImage { get; set; } = true;
    public double Rotation { get; set; }
    public string Path => ImageDefId.Target is RasterImageDef d ? d.SourceFileName : "";
    public static void EnableReactors(bool enable) { }
    public void AssociateRasterDef(RasterImageDef imageDef) { ImageDefId = imageDef.ObjectId; }
    internal override IEnumerable<Point3d> ExtentPoints()
    {
      var o = Orientation;
      return new[] { o.Origin, o.Origin + o.Xaxis, o.Origin + o.Yaxis, o.Origin + o.Xaxis + o.Yaxis };
    }
    internal override void Transform(Matrix3d m)
    {
      var o = Orientation;
      Orientation = new CoordinateSystem3d(o.Origin.TransformBy(m), o.Xaxis.TransformBy(m), o.Yaxis.TransformBy(m));
    }
  }

  public abstract class UnderlayDefinition : DBObject
  {
    public string SourceFileName { get; set; } = "";
    public string ActiveFileName => SourceFileName;
    public void Load(string password) { }
    public static string GetDictionaryKey(Type underlayDefinitionType) =>
      underlayDefinitionType == typeof(DwfDefinition) ? "ACAD_DWFDEFINITIONS" : "ACAD_" + underlayDefinitionType.Name.Replace("Definition", "").ToUpperInvariant() + "DEFINITIONS";
  }

  public class DwfDefinition : UnderlayDefinition { }

  /// <summary>The drawing order of a block's entities.</summary>
  public class DrawOrderTable : DBObject
  {
    private List<ObjectId> order;
    internal BlockTableRecord Block => OwnerId.Target as BlockTableRecord;
    private List<ObjectId> Order => order ?? (order = Block?.Cast<ObjectId>().ToList() ?? new List<ObjectId>());
    /// <summary>
    /// honorSortentsMask is ignored; AutoCAD uses it to decide which sort settings the returned
    /// order follows.
    /// </summary>
    public ObjectIdCollection GetFullDrawOrder(byte honorSortentsMask) =>
      new ObjectIdCollection(Order.Concat(Block?.Cast<ObjectId>().Where(i => !Order.Contains(i)) ?? Enumerable.Empty<ObjectId>()).Where(i => !i.IsErased).ToArray());
    public void SetRelativeDrawOrder(ObjectIdCollection ids)
    {
      var positions = ids.Select(i => Order.IndexOf(i)).Where(i => i >= 0).OrderBy(i => i).ToList();
      var list = ids.Where(i => Order.Contains(i)).ToList();
      for (int k = 0; k < positions.Count; k++) Order[positions[k]] = list[k];
      foreach (var id in ids) if (!Order.Contains(id)) Order.Add(id);
    }
  }

  public class AssocDependency : DBObject
  {
    public ObjectId DependentOnObject { get; set; }
  }
  public class AssocGeomDependency : AssocDependency { }
  public class AssocValueDependency : AssocDependency { }
  public class AssocVariable : DBObject
  {
    public string Name { get; set; } = "";
    public string Expression { get; set; } = "";
    public string Value { get; set; } = "";
    public string Description { get; set; } = "";
  }

  public class ExplicitConstraint
  {
    public ObjectId DimDependencyId { get; set; }
    public ObjectId ValueDependencyId { get; set; }
    public ConstrainedGeometry[] ConnectedGeometries { get; set; } = new ConstrainedGeometry[0];
  }

  public class ConstrainedGeometry
  {
    public ObjectId GeomDependencyId { get; set; }
    public ConstrainedGeometry[] ConnectedGeometries { get; set; } = new ConstrainedGeometry[0];
  }

  /// <summary>Registered overrules; the stand-in keeps them but draws nothing.</summary>
  public abstract class Overrule : RXObject
  {
    private static readonly List<Tuple<RXClass, Overrule>> registered = new List<Tuple<RXClass, Overrule>>();
    public static bool Overruling { get; set; }
    /// <summary>
    /// addAtHead is ignored and the overrule is always appended, while AutoCAD can put it at the
    /// head of the list.
    /// </summary>
    public static void AddOverrule(RXClass targetClass, Overrule overrule, bool addAtHead) => registered.Add(Tuple.Create(targetClass, overrule));
    public static void RemoveOverrule(RXClass targetClass, Overrule overrule) => registered.RemoveAll(t => t.Item1 == targetClass && t.Item2 == overrule);
    public void SetCustomFilter() { }
    public virtual bool IsApplicable(RXObject overruledSubject) => true;
  }

  public class GripData
  {
    public enum DrawType { WcsType = 0, DcsType = 1, NoDraw = 2 }
    public Point3d GripPoint { get; set; }
    public virtual bool ViewportDraw(GraphicsInterface.ViewportDraw worldDraw, ObjectId entityId, DrawType type, Point3d? imageGripPoint, int gripSizeInPixels) => false;
    public virtual bool WorldDraw(GraphicsInterface.WorldDraw worldDraw, ObjectId entityId, DrawType type, Point3d? imageGripPoint, double dGripSize) => false;
  }

  public class GripDataCollection : List<GripData> { }

  public class GripOverrule : Overrule
  {
    public virtual void GetGripPoints(Entity entity, GripDataCollection grips, double curViewUnitSize, int gripSize, Vector3d curViewDir, GetGripPointsFlags bitFlags) =>
      entity.GetGripPoints(grips, curViewUnitSize, gripSize, curViewDir, bitFlags);
    public virtual void GetGripPoints(Entity entity, Point3dCollection gripPoints, IntegerCollection snapModes, IntegerCollection geometryIds) =>
      entity.GetGripPoints(gripPoints, snapModes, geometryIds);
    public virtual void MoveGripPointsAt(Entity entity, GripDataCollection grips, Vector3d offset, MoveGripPointsFlags bitFlags) =>
      entity.MoveGripPointsAt(grips, offset, bitFlags);
    public virtual void MoveGripPointsAt(Entity entity, IntegerCollection indices, Vector3d offset) => entity.MoveGripPointsAt(indices, offset);
  }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
  public enum HatchPatternType { UserDefined = 0, PreDefined = 1, CustomDefined = 2 }
  [System.Flags]
  public enum HatchLoopTypes { Outermost = 16 }

  /// <summary>A hatch: its pattern and the boundary loops (copies of the boundary outlines).</summary>
  public class Hatch : Entity
  {
    private List<List<Point3d>> loops = new List<List<Point3d>>();
    protected override void CopyLists() { loops = loops.Select(l => new List<Point3d>(l)).ToList(); }
    public HatchPatternType PatternType { get; private set; }
    public string PatternName { get; private set; } = "";
    public bool Associative { get; set; }
    public void SetHatchPattern(HatchPatternType patternType, string patternName) { PatternType = patternType; PatternName = patternName; }
    public void AppendLoop(HatchLoopTypes loopType, ObjectIdCollection dbObjIds)
    {
      // loopType is ignored and only curves are sampled into loops; AutoCAD keeps each loop's
      // type.
      foreach (ObjectId id in dbObjIds) if (id.Target is Curve c) loops.Add(c.Samples());
    }
    /// <summary>
    /// Does nothing, unlike AutoCAD, which computes the hatch's pattern lines here.
    /// </summary>
    public void EvaluateHatch(bool underEstimateNumLines) { }
    /// <summary>The first loop's area less the others.</summary>
    public double Area => loops.Select((l, i) => (i == 0 ? 1 : -1) * Shoelace(l)).Sum();
    private static double Shoelace(List<Point3d> l)
    {
      double a = 0;
      for (int i = 0; i < l.Count; i++) { var p = l[i]; var q = l[(i + 1) % l.Count]; a += p.X * q.Y - q.X * p.Y; }
      return System.Math.Abs(a) / 2;
    }
    internal override IEnumerable<Point3d> ExtentPoints() => loops.SelectMany(l => l);
    internal override void Transform(Matrix3d m) { loops = loops.Select(l => l.Select(p => p.TransformBy(m)).ToList()).ToList(); }
  }
}
