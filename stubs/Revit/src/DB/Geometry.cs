// Plain stand-in for the Revit API: points, vectors, transforms and curves with plain vector arithmetic (no geometry kernel).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public XYZ() { }
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double this[int i] => i == 0 ? X : i == 1 ? Y : Z;
        public static XYZ Zero => new XYZ(0, 0, 0);
        public static XYZ BasisX => new XYZ(1, 0, 0);
        public static XYZ BasisY => new XYZ(0, 1, 0);
        public static XYZ BasisZ => new XYZ(0, 0, 1);
        public XYZ Add(XYZ o) => new XYZ(X + o.X, Y + o.Y, Z + o.Z);
        public XYZ Subtract(XYZ o) => new XYZ(X - o.X, Y - o.Y, Z - o.Z);
        public XYZ Multiply(double f) => new XYZ(X * f, Y * f, Z * f);
        public XYZ Divide(double f) => new XYZ(X / f, Y / f, Z / f);
        public XYZ Negate() => new XYZ(-X, -Y, -Z);
        public double DotProduct(XYZ o) => X * o.X + Y * o.Y + Z * o.Z;
        public XYZ CrossProduct(XYZ o) => new XYZ(Y * o.Z - Z * o.Y, Z * o.X - X * o.Z, X * o.Y - Y * o.X);
        public double GetLength() => Math.Sqrt(X * X + Y * Y + Z * Z);
        public bool IsZeroLength() => GetLength() < 1e-9;
        public XYZ Normalize() { var l = GetLength(); return l == 0 ? new XYZ() : Divide(l); }
        public double DistanceTo(XYZ o) => Subtract(o).GetLength();
        public bool IsAlmostEqualTo(XYZ o) => DistanceTo(o) < 1e-9;
        public bool IsAlmostEqualTo(XYZ o, double tolerance) => DistanceTo(o) < tolerance;
        public static XYZ operator +(XYZ a, XYZ b) => a.Add(b);
        public static XYZ operator -(XYZ a, XYZ b) => a.Subtract(b);
        public static XYZ operator -(XYZ a) => a.Negate();
        public static XYZ operator *(XYZ a, double f) => a.Multiply(f);
        public static XYZ operator *(double f, XYZ a) => a.Multiply(f);
        public static XYZ operator /(XYZ a, double f) => a.Divide(f);
        public override string ToString() => $"({X:0.000000000}, {Y:0.000000000}, {Z:0.000000000})";
    }

    public class UV
    {
        public UV() { }
        public UV(double u, double v) { U = u; V = v; }
        public double U { get; }
        public double V { get; }
        public static UV Zero => new UV(0, 0);
        public static UV operator -(UV a, UV b) => new UV(a.U - b.U, a.V - b.V);
        public override string ToString() => $"({U:0.000000000}, {V:0.000000000})";
    }

    public class Transform
    {
        private Transform() { }
        public XYZ Origin { get; set; } = XYZ.Zero;
        public XYZ BasisX { get; set; } = XYZ.BasisX;
        public XYZ BasisY { get; set; } = XYZ.BasisY;
        public XYZ BasisZ { get; set; } = XYZ.BasisZ;
        public static Transform Identity => new Transform();
        public XYZ OfVector(XYZ v) => BasisX * v.X + BasisY * v.Y + BasisZ * v.Z;
        public XYZ OfPoint(XYZ p) => Origin + OfVector(p);
        public static Transform CreateTranslation(XYZ v) => new Transform { Origin = v };
        public static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ point)
        {
            var a = axis.Normalize();
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            var t1 = new Transform
            {
                BasisX = new XYZ(t * a.X * a.X + c, t * a.X * a.Y + s * a.Z, t * a.X * a.Z - s * a.Y),
                BasisY = new XYZ(t * a.X * a.Y - s * a.Z, t * a.Y * a.Y + c, t * a.Y * a.Z + s * a.X),
                BasisZ = new XYZ(t * a.X * a.Z + s * a.Y, t * a.Y * a.Z - s * a.X, t * a.Z * a.Z + c),
            };
            t1.Origin = point - t1.OfVector(point);
            return t1;
        }
        public Transform Inverse
        {
            get
            {
                // the inverse of the 3x3 basis by its adjugate
                XYZ x = BasisX, y = BasisY, z = BasisZ;
                var det = x.DotProduct(y.CrossProduct(z));
                var r0 = y.CrossProduct(z) / det; var r1 = z.CrossProduct(x) / det; var r2 = x.CrossProduct(y) / det;
                var inv = new Transform
                {
                    BasisX = new XYZ(r0.X, r1.X, r2.X),
                    BasisY = new XYZ(r0.Y, r1.Y, r2.Y),
                    BasisZ = new XYZ(r0.Z, r1.Z, r2.Z),
                };
                inv.Origin = -inv.OfVector(Origin);
                return inv;
            }
        }
        public Transform Multiply(Transform right) => new Transform
        {
            Origin = OfPoint(right.Origin), BasisX = OfVector(right.BasisX), BasisY = OfVector(right.BasisY), BasisZ = OfVector(right.BasisZ)
        };
        public static Transform operator *(Transform a, Transform b) => a.Multiply(b);
    }


    public class GeometryObject { }

    public abstract class Curve : GeometryObject
    {
        public abstract XYZ GetEndPoint(int index);
        public abstract double Length { get; }
        public bool IsBound { get; protected set; } = true;
        public abstract XYZ Evaluate(double parameter, bool normalized);
        public abstract Curve CreateTransformed(Transform transform);
        public Reference Reference => null;
        /// <summary>The nearest point of the curve; Parameter is its distance along the curve from the start.</summary>
        public IntersectionResult Project(XYZ point)
        {
            var t = ProjectParameter(point);
            var p = Evaluate(t, true);
            return new IntersectionResult { XYZPoint = p, Parameter = t * Length };
        }
        protected virtual double ProjectParameter(XYZ point) => 0;
        /// <summary>
        /// In this stub every curve pair is Disjoint and the result array stays empty, unlike
        /// Revit, which computes the actual intersections.
        /// </summary>
        public SetComparisonResult Intersect(Curve other) => SetComparisonResult.Disjoint;
        public SetComparisonResult Intersect(Curve other, out IntersectionResultArray results)
        { results = new IntersectionResultArray(); return SetComparisonResult.Disjoint; }
    }

    public class Line : Curve
    {
        private readonly XYZ p0, p1;
        private Line(XYZ a, XYZ b, bool bound) { p0 = a; p1 = b; IsBound = bound; }
        /// <summary>
        /// Any two points are accepted here, even coincident ones, unlike Revit, which throws when
        /// the line would be shorter than its short-curve tolerance.
        /// </summary>
        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2) => new Line(endpoint1, endpoint2, true);
        public static Line CreateUnbound(XYZ origin, XYZ direction) => new Line(origin, origin + direction, false);
        public XYZ Origin => p0;
        public XYZ Direction => (p1 - p0).Normalize();
        /// <summary>
        /// Any index other than 0 gives the second point, and unbound lines still answer, unlike
        /// Revit, which throws for an index outside 0 and 1 or for an unbound curve.
        /// </summary>
        public override XYZ GetEndPoint(int index) => index == 0 ? p0 : p1;
        public override double Length => p0.DistanceTo(p1);
        public override XYZ Evaluate(double parameter, bool normalized) =>
            p0 + (p1 - p0).Normalize() * (normalized ? parameter * Length : parameter);
        public override Curve CreateTransformed(Transform t) => new Line(t.OfPoint(p0), t.OfPoint(p1), IsBound);
        protected override double ProjectParameter(XYZ point)
        {
            var l = Length;
            if (l == 0) return 0;
            var f = (point - p0).DotProduct(Direction) / l;
            return IsBound ? Math.Max(0, Math.Min(1, f)) : f;
        }
    }

    public class Arc : Curve
    {
        private readonly XYZ start, end, mid;
        private Arc(XYZ a, XYZ b, XYZ m) { start = a; end = b; mid = m; }
        /// <summary>An arc through its two ends and a point on it.</summary>
        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc) => new Arc(end0, end1, pointOnArc);
        public static Arc Create(Plane plane, double radius, double startAngle, double endAngle) =>
            Create(plane.Origin, radius, startAngle, endAngle, plane.XVec, plane.YVec);
        public static Arc Create(XYZ center, double radius, double startAngle, double endAngle, XYZ xAxis, XYZ yAxis)
        {
            XYZ P(double a) => center + xAxis.Normalize() * (radius * Math.Cos(a)) + yAxis.Normalize() * (radius * Math.Sin(a));
            return new Arc(P(startAngle), P(endAngle), P((startAngle + endAngle) / 2));
        }
        public XYZ Center
        {
            get
            {
                // circumcentre of the three points
                XYZ a = start - mid, b = end - mid, axb = a.CrossProduct(b);
                var d = 2 * axb.DotProduct(axb);
                if (d == 0) return mid;
                var c = (b * a.DotProduct(a) - a * b.DotProduct(b)).CrossProduct(axb) / d;
                return mid + c;
            }
        }
        public double Radius => Center.DistanceTo(start);
        public XYZ Normal => (mid - start).CrossProduct(end - mid).Normalize();
        private double Sweep
        {
            get
            {
                XYZ c = Center, n = Normal, u = start - c, v = end - c;
                var ang = Math.Atan2(u.CrossProduct(v).DotProduct(n), u.DotProduct(v));
                return ang <= 0 ? ang + 2 * Math.PI : ang;
            }
        }
        public override XYZ GetEndPoint(int index) => index == 0 ? start : end;
        public override double Length => Radius * Sweep;
        public override XYZ Evaluate(double parameter, bool normalized)
        {
            var angle = normalized ? parameter * Sweep : parameter / Math.Max(Radius, 1e-12);
            var r = Transform.CreateRotationAtPoint(Normal, angle, Center);
            return r.OfPoint(start);
        }
        public override Curve CreateTransformed(Transform t) => new Arc(t.OfPoint(start), t.OfPoint(end), t.OfPoint(mid));
    }

    public enum SetComparisonResult { Disjoint }

    public class IntersectionResult
    {
        public XYZ XYZPoint { get; set; }
        public UV UVPoint { get; set; }
        public double Parameter { get; set; }
    }

    public class IntersectionResultArray : IEnumerable
    {
        private readonly List<IntersectionResult> items = new List<IntersectionResult>();
        public int Size => items.Count;
        public IntersectionResult get_Item(int index) => items[index];
        public void Append(IntersectionResult r) => items.Add(r);
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> curves = new List<Curve>();
        public void Append(Curve c) => curves.Add(c);
        public IEnumerator<Curve> GetEnumerator() => curves.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => curves.GetEnumerator();
    }

    public class CurveArray : IEnumerable
    {
        private readonly List<Curve> items = new List<Curve>();
        public int Size => items.Count;
        public void Append(Curve c) => items.Add(c);
        public Curve get_Item(int index) => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class CurveArrArray : IEnumerable
    {
        private readonly List<CurveArray> items = new List<CurveArray>();
        public int Size => items.Count;
        public void Append(CurveArray c) => items.Add(c);
        public CurveArray get_Item(int index) => items[index];
        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public class BoundingBoxXYZ
    {
        public XYZ Min { get; set; } = XYZ.Zero;
        public XYZ Max { get; set; } = XYZ.Zero;
        public Transform Transform { get; set; } = Transform.Identity;
        public bool Enabled { get; set; } = true;
        private readonly bool[] minEnabled = { true, true, true }, maxEnabled = { true, true, true };
        public void set_MinEnabled(int dimension, bool value) => minEnabled[dimension] = value;
        public void set_MaxEnabled(int dimension, bool value) => maxEnabled[dimension] = value;
    }

    public class BoundingBoxUV
    {
        public UV Min { get; set; } = UV.Zero;
        public UV Max { get; set; } = UV.Zero;
    }

    public class Outline
    {
        public Outline(XYZ minimumPoint, XYZ maximumPoint) { MinimumPoint = minimumPoint; MaximumPoint = maximumPoint; }
        public XYZ MinimumPoint { get; set; }
        public XYZ MaximumPoint { get; set; }
        public bool Contains(XYZ p, double tolerance) =>
            p.X >= MinimumPoint.X - tolerance && p.X <= MaximumPoint.X + tolerance &&
            p.Y >= MinimumPoint.Y - tolerance && p.Y <= MaximumPoint.Y + tolerance &&
            p.Z >= MinimumPoint.Z - tolerance && p.Z <= MaximumPoint.Z + tolerance;
    }

    public class Plane : GeometryObject
    {
        public Plane(XYZ normal, XYZ origin) { Normal = normal.Normalize(); Origin = origin; }
        public XYZ Normal { get; }
        public XYZ Origin { get; }
        public XYZ XVec => Math.Abs(Normal.Z) > 0.9 ? XYZ.BasisX : XYZ.BasisZ.CrossProduct(Normal).Normalize();
        public XYZ YVec => Normal.CrossProduct(XVec);
    }

    /// <summary>No geometry kernel: solids, faces and edges are plain empty objects.</summary>
    public class Solid : GeometryObject
    {
        public EdgeArray Edges { get; } = new EdgeArray();
    }
    /// <summary>
    /// Edges here have no curve (AsCurve gives null) and each GetFace call gives a new empty face,
    /// unlike Revit, which returns the edge's real curve and faces.
    /// </summary>
    public class Edge : GeometryObject { public Curve AsCurve() => null; public Reference Reference => null; public Face GetFace(int index) => new Face(); }
    public class EdgeArray : List<Edge> { public int Size => Count; }
    public class Face : GeometryObject { public double Area => 0; public Reference Reference => null; }

    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        internal readonly List<GeometryObject> Items = new List<GeometryObject>();
        public IEnumerator<GeometryObject> GetEnumerator() => Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => Items.GetEnumerator();
    }

    public class GeometryInstance : GeometryObject
    {
        public Transform Transform { get; set; } = Transform.Identity;
        /// <summary>
        /// Each call gives a new empty element, unlike Revit, which returns the symbol's actual
        /// geometry.
        /// </summary>
        public GeometryElement SymbolGeometry => new GeometryElement();
    }

    public class Options
    {
        public bool ComputeReferences { get; set; }
        public View View { get; set; }
    }


    public static class GeometryCreationUtilities
    {
        /// <summary>
        /// The profile, direction and distance are ignored and an empty solid comes back, unlike
        /// Revit, which builds the extruded solid.
        /// </summary>
        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist) => new Solid();
    }
}
