// Plain stand-in for the AutoCAD .NET API: lines, circles, arcs, polylines and points.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
  public class Line : Curve
  {
    public Line() { }
    public Line(Point3d start, Point3d end) { StartPoint = start; EndPoint = end; }
    private Point3d start, end;
    public override Point3d StartPoint { get => start; set => start = value; }
    public override Point3d EndPoint { get => end; set => end = value; }
    public override bool Closed { get => false; set { } }
    public double Length => start.DistanceTo(end);
    public double Angle { get { var a = Math.Atan2(end.Y - start.Y, end.X - start.X); return a < 0 ? a + 2 * Math.PI : a; } }
    public double Thickness { get; set; }
    internal override List<Point3d> Samples() => new List<Point3d> { start, end };
    internal override void Transform(Matrix3d m) { start = start.TransformBy(m); end = end.TransformBy(m); }
    internal override IEnumerable<Point3d> GripPoints() => new[] { start, start + (end - start) * 0.5, end };
  }

  public class Circle : Curve
  {
    public Circle() { }
    public Circle(Point3d center, Vector3d normal, double radius) { Center = center; Normal = normal; Radius = radius; }
    public Point3d Center { get; set; }
    public double Radius { get; set; }
    public override double Area => Math.PI * Radius * Radius;
    public double Thickness { get; set; }
    public override bool Closed { get => true; set { } }
    internal override List<Point3d> Samples() => ArcSamples(Center, Radius, 0, 2 * Math.PI);
    internal override IEnumerable<Point3d> ExtentPoints() => new[] { Center + new Vector3d(-Radius, -Radius, 0), Center + new Vector3d(Radius, Radius, 0) };
    /// <summary>
    /// A non-uniform scale still yields a circle here, with its radius measured along X. AutoCAD
    /// rejects such a matrix with eCannotScaleNonUniformly.
    /// </summary>
    internal override void Transform(Matrix3d m)
    {
      var p = (Center + Vector3d.XAxis * Radius).TransformBy(m);
      Center = Center.TransformBy(m);
      Radius = Center.DistanceTo(p);
    }
    internal override IEnumerable<Point3d> GripPoints() => new[] { Center, Center + new Vector3d(Radius, 0, 0), Center + new Vector3d(0, Radius, 0), Center - new Vector3d(Radius, 0, 0), Center - new Vector3d(0, Radius, 0) };
    /// <summary>
    /// Samples always lie in a plane parallel to XY at the center's Z, whatever Normal is. AutoCAD
    /// places a circle or arc in the plane of its normal.
    /// </summary>
    internal static List<Point3d> ArcSamples(Point3d c, double r, double a0, double a1)
    {
      if (a1 < a0) a1 += 2 * Math.PI;
      int n = Math.Max(8, (int)Math.Ceiling((a1 - a0) / (Math.PI / 90)));
      var pts = new List<Point3d>();
      for (int i = 0; i <= n; i++) { var a = a0 + (a1 - a0) * i / n; pts.Add(new Point3d(c.X + r * Math.Cos(a), c.Y + r * Math.Sin(a), c.Z)); }
      return pts;
    }
  }

  public class Arc : Curve
  {
    public Arc() { }
    public Arc(Point3d center, double radius, double startAngle, double endAngle) { Center = center; Radius = radius; StartAngle = startAngle; EndAngle = endAngle; }
    public Arc(Point3d center, Vector3d normal, double radius, double startAngle, double endAngle) : this(center, radius, startAngle, endAngle) { Normal = normal; }
    public Point3d Center { get; set; }
    public double Radius { get; set; }
    public double StartAngle { get; set; }
    public double EndAngle { get; set; }
    public double TotalAngle { get { var t = EndAngle - StartAngle; return t < 0 ? t + 2 * Math.PI : t; } }
    public double Length => Radius * TotalAngle;
    public double Thickness { get; set; }
    public override Point3d StartPoint { get => Center + new Vector3d(Radius * Math.Cos(StartAngle), Radius * Math.Sin(StartAngle), 0); set { } }
    public override Point3d EndPoint { get => Center + new Vector3d(Radius * Math.Cos(EndAngle), Radius * Math.Sin(EndAngle), 0); set { } }
    public override bool Closed { get => false; set { } }
    internal override List<Point3d> Samples() => Circle.ArcSamples(Center, Radius, StartAngle, StartAngle + TotalAngle);
    internal override void Transform(Matrix3d m)
    {
      var s = StartPoint.TransformBy(m);
      var e = EndPoint.TransformBy(m);
      var c = Center.TransformBy(m);
      var mirrored = m.Determinant() < 0;
      Center = c;
      Radius = c.DistanceTo(s);
      var a0 = Math.Atan2(s.Y - c.Y, s.X - c.X);
      var a1 = Math.Atan2(e.Y - c.Y, e.X - c.X);
      StartAngle = Norm(mirrored ? a1 : a0);
      EndAngle = Norm(mirrored ? a0 : a1);
    }
    private static double Norm(double a) => a < 0 ? a + 2 * Math.PI : a;
  }

  /// <summary>The plug-in only names this type (selection filters); it holds no geometry.</summary>
  public class Ellipse : Curve
  {
    /// <summary>
    /// Every instance reports the origin as its only point, and transforms leave it unchanged. An
    /// AutoCAD ellipse keeps and transforms real geometry.
    /// </summary>
    internal override List<Point3d> Samples() => new List<Point3d> { Point3d.Origin };
    internal override void Transform(Matrix3d m) { }
  }

  /// <summary>The plug-in only names this type (selection filters); it holds no geometry.</summary>
  public class Spline : Curve
  {
    internal override List<Point3d> Samples() => new List<Point3d> { Point3d.Origin };
    internal override void Transform(Matrix3d m) { }
  }

  /// <summary>A lightweight polyline: 2D vertices with bulges at an elevation.</summary>
  public class Polyline : Curve
  {
    private class Vertex { public Point2d Point; public double Bulge, StartWidth, EndWidth; }
    private List<Vertex> vertices = new List<Vertex>();
    private bool closed;
    public Polyline() { }
    public Polyline(int vertices) { }
    protected override void CopyLists() { vertices = vertices.Select(v => new Vertex { Point = v.Point, Bulge = v.Bulge, StartWidth = v.StartWidth, EndWidth = v.EndWidth }).ToList(); }
    public int NumberOfVertices => vertices.Count;
    public override bool Closed { get => closed; set => closed = value; }
    public double Elevation { get; set; }
    public double Thickness { get; set; }
    public bool HasBulges => vertices.Any(v => v.Bulge != 0);
    public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth) =>
      vertices.Insert(index, new Vertex { Point = pt, Bulge = bulge, StartWidth = startWidth, EndWidth = endWidth });
    public Point2d GetPoint2dAt(int index) => vertices[index].Point;
    /// <summary>
    /// The 2D point is lifted by Elevation only, as if the polyline lay in the XY plane. AutoCAD
    /// maps it from the polyline's own coordinate system through its Normal.
    /// </summary>
    public Point3d GetPoint3dAt(int index) => new Point3d(vertices[index].Point.X, vertices[index].Point.Y, Elevation);
    public void SetPointAt(int index, Point2d pt) => vertices[index].Point = pt;
    public void Reset(bool reuse, int vertices) { if (!reuse) this.vertices.Clear(); else if (vertices < this.vertices.Count) this.vertices.RemoveRange(vertices, this.vertices.Count - vertices); }
    private int SegmentCount => vertices.Count < 2 ? 0 : closed ? vertices.Count : vertices.Count - 1;
    /// <summary>Points of one segment; an arc segment (bulge) is sampled.</summary>
    private List<Point3d> SegmentSamples(int i)
    {
      var a = GetPoint3dAt(i); var b = GetPoint3dAt((i + 1) % vertices.Count);
      var bulge = vertices[i].Bulge;
      if (bulge == 0 || a.IsEqualTo(b)) return new List<Point3d> { a, b };
      var theta = 4 * Math.Atan(bulge);
      var chord = a.DistanceTo(b);
      var r = chord / (2 * Math.Sin(Math.Abs(theta) / 2));
      var mid = a + (b - a) * 0.5;
      var n = new Vector3d(-(b.Y - a.Y), b.X - a.X, 0).GetNormal();
      var h = r * Math.Cos(theta / 2) * Math.Sign(bulge);
      var c = mid + n * h;
      var a0 = Math.Atan2(a.Y - c.Y, a.X - c.X);
      var pts = new List<Point3d>();
      int steps = Math.Max(4, (int)Math.Ceiling(Math.Abs(theta) / (Math.PI / 90)));
      for (int k = 0; k <= steps; k++) { var t = a0 + theta * k / steps; pts.Add(new Point3d(c.X + r * Math.Cos(t), c.Y + r * Math.Sin(t), Elevation)); }
      pts[pts.Count - 1] = b;
      return pts;
    }
    internal override List<Point3d> Samples()
    {
      if (vertices.Count == 0) return new List<Point3d> { Point3d.Origin };
      var pts = new List<Point3d> { GetPoint3dAt(0) };
      for (int i = 0; i < SegmentCount; i++) pts.AddRange(SegmentSamples(i).Skip(1));
      return pts;
    }
    internal override IEnumerable<Point3d> ExtentPoints() => vertices.Count == 0 ? Enumerable.Empty<Point3d>() : Samples();
    internal override IEnumerable<Point3d> GripPoints() => Enumerable.Range(0, vertices.Count).Select(GetPoint3dAt);
    public override Point3d StartPoint { get => GetPoint3dAt(0); set => SetPointAt(0, Flat(value)); }
    public override Point3d EndPoint { get => closed ? GetPoint3dAt(0) : GetPoint3dAt(vertices.Count - 1); set => SetPointAt(vertices.Count - 1, Flat(value)); }
    public double Length => TotalLength();
    /// <summary>Shoelace area of the closed outline (bulges sampled).</summary>
    public override double Area
    {
      get
      {
        if (vertices.Count < 3 && !HasBulges) return 0;
        var s = Samples();
        double a = 0;
        for (int i = 0; i < s.Count; i++) { var p = s[i]; var q = s[(i + 1) % s.Count]; a += p.X * q.Y - q.X * p.Y; }
        return Math.Abs(a) / 2;
      }
    }
    private double SegLen(int i) { var s = SegmentSamples(i); double l = 0; for (int k = 0; k + 1 < s.Count; k++) l += s[k].DistanceTo(s[k + 1]); return l; }
    internal override void Transform(Matrix3d m)
    {
      var mirrored = m.Determinant() < 0;
      foreach (var v in vertices)
      {
        var p = new Point3d(v.Point.X, v.Point.Y, Elevation).TransformBy(m);
        v.Point = new Point2d(p.X, p.Y);
        if (mirrored) v.Bulge = -v.Bulge;
      }
      if (vertices.Count > 0) Elevation = new Point3d(0, 0, Elevation).TransformBy(m).Z;
    }
    /// <summary>
    /// Each segment becomes a straight Line even where it has a bulge, and widths are dropped.
    /// AutoCAD's explode gives an Arc for a bulged segment.
    /// </summary>
    internal override IEnumerable<Entity> ExplodePieces()
    {
      for (int i = 0; i < SegmentCount; i++)
        yield return new Line(GetPoint3dAt(i), GetPoint3dAt((i + 1) % vertices.Count));
    }
  }

  /// <summary>Old-style polylines and their vertex objects: the plug-in only names these types.</summary>
  public class Polyline2d : Curve
  {
    internal override List<Point3d> Samples() => new List<Point3d> { Point3d.Origin };
    internal override void Transform(Matrix3d m) { }
  }

  public class Polyline3d : Curve
  {
    internal override List<Point3d> Samples() => new List<Point3d> { Point3d.Origin };
    internal override void Transform(Matrix3d m) { }
  }

  public abstract class Vertex : Entity
  {
    public Point3d Position { get; set; }
    internal override IEnumerable<Point3d> ExtentPoints() => new[] { Position };
    internal override void Transform(Matrix3d m) { Position = Position.TransformBy(m); }
  }

  public class Vertex2d : Vertex { }
  public class PolylineVertex3d : Vertex { }

  public class DBPoint : Entity
  {
    public DBPoint() { }
    public DBPoint(Point3d position) { Position = position; }
    public Point3d Position { get; set; }
    public double Thickness { get; set; }
    public Vector3d Normal { get; set; } = Vector3d.ZAxis;
    internal override IEnumerable<Point3d> ExtentPoints() => new[] { Position };
    internal override void Transform(Matrix3d m) { Position = Position.TransformBy(m); }
  }
}
