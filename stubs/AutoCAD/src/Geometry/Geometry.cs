// Plain stand-in for the AutoCAD .NET API: Autodesk.AutoCAD.Geometry (plain vector arithmetic).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Autodesk.AutoCAD.Geometry
{
  public struct Point2d
  {
    public Point2d(double x, double y) { X = x; Y = y; }
    public Point2d(double[] xy) : this(xy[0], xy[1]) { }
    public double X { get; }
    public double Y { get; }
    public static Point2d Origin => new Point2d(0, 0);
    public double this[int i] => i == 0 ? X : Y;
    public double GetDistanceTo(Point2d p) => Math.Sqrt((X - p.X) * (X - p.X) + (Y - p.Y) * (Y - p.Y));
    public Vector2d GetVectorTo(Point2d p) => new Vector2d(p.X - X, p.Y - Y);
    public Vector2d GetAsVector() => new Vector2d(X, Y);
    public double[] ToArray() => new[] { X, Y };
    public static Point2d operator +(Point2d p, Vector2d v) => new Point2d(p.X + v.X, p.Y + v.Y);
    public static Point2d operator -(Point2d p, Vector2d v) => new Point2d(p.X - v.X, p.Y - v.Y);
    public static Vector2d operator -(Point2d a, Point2d b) => new Vector2d(a.X - b.X, a.Y - b.Y);
    public static bool operator ==(Point2d a, Point2d b) => a.X == b.X && a.Y == b.Y;
    public static bool operator !=(Point2d a, Point2d b) => !(a == b);
    public override bool Equals(object o) => o is Point2d p && p == this;
    public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 31);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1})", X, Y);
  }

  public struct Vector2d
  {
    public Vector2d(double x, double y) { X = x; Y = y; }
    public double X { get; }
    public double Y { get; }
    public double Length => Math.Sqrt(X * X + Y * Y);
    public double Angle => Math.Atan2(Y, X) < 0 ? Math.Atan2(Y, X) + 2 * Math.PI : Math.Atan2(Y, X);
    public static Vector2d XAxis => new Vector2d(1, 0);
    public static Vector2d YAxis => new Vector2d(0, 1);
    public Vector2d GetNormal() { var l = Length; return l == 0 ? this : new Vector2d(X / l, Y / l); }
    public static Vector2d operator *(double s, Vector2d v) => new Vector2d(v.X * s, v.Y * s);
    public static Vector2d operator *(Vector2d v, double s) => new Vector2d(v.X * s, v.Y * s);
    public static Vector2d operator +(Vector2d a, Vector2d b) => new Vector2d(a.X + b.X, a.Y + b.Y);
    public static Vector2d operator -(Vector2d a, Vector2d b) => new Vector2d(a.X - b.X, a.Y - b.Y);
    public static Vector2d operator -(Vector2d a) => new Vector2d(-a.X, -a.Y);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1})", X, Y);
  }

  public struct Point3d
  {
    public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
    public Point3d(double[] xyz) : this(xyz[0], xyz[1], xyz.Length > 2 ? xyz[2] : 0) { }
    public double X { get; }
    public double Y { get; }
    public double Z { get; }
    public static Point3d Origin => new Point3d(0, 0, 0);
    public double this[int i] => i == 0 ? X : i == 1 ? Y : Z;
    public double DistanceTo(Point3d p) => (p - this).Length;
    public Vector3d GetVectorTo(Point3d p) => p - this;
    public Vector3d GetAsVector() => new Vector3d(X, Y, Z);
    public double[] ToArray() => new[] { X, Y, Z };
    public Point3d TransformBy(Matrix3d m) => m.Apply(this);
    public Point3d Add(Vector3d v) => this + v;
    public Point3d MultiplyBy(double s) => new Point3d(X * s, Y * s, Z * s);
    public Point3d DivideBy(double s) => new Point3d(X / s, Y / s, Z / s);
    public bool IsEqualTo(Point3d p) => DistanceTo(p) <= 1e-10;
    public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
    public static Point3d operator -(Point3d p, Vector3d v) => new Point3d(p.X - v.X, p.Y - v.Y, p.Z - v.Z);
    public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
    public static Point3d operator *(Matrix3d m, Point3d p) => m.Apply(p);
    public static Point3d operator *(double s, Point3d p) => p.MultiplyBy(s);
    public static Point3d operator *(Point3d p, double s) => p.MultiplyBy(s);
    public static Point3d operator /(Point3d p, double s) => p.DivideBy(s);
    public static bool operator ==(Point3d a, Point3d b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
    public static bool operator !=(Point3d a, Point3d b) => !(a == b);
    public override bool Equals(object o) => o is Point3d p && p == this;
    public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 31) ^ (Z.GetHashCode() * 961);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
  }

  public struct Vector3d
  {
    public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
    public Vector3d(double[] xyz) : this(xyz[0], xyz[1], xyz.Length > 2 ? xyz[2] : 0) { }
    public double X { get; }
    public double Y { get; }
    public double Z { get; }
    public static Vector3d XAxis => new Vector3d(1, 0, 0);
    public static Vector3d YAxis => new Vector3d(0, 1, 0);
    public static Vector3d ZAxis => new Vector3d(0, 0, 1);
    public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
    public Vector3d GetNormal() { var l = Length; return l == 0 ? this : new Vector3d(X / l, Y / l, Z / l); }
    public double DotProduct(Vector3d v) => X * v.X + Y * v.Y + Z * v.Z;
    public Vector3d CrossProduct(Vector3d v) => new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
    public Vector3d GetPerpendicularVector()
    {
      var n = GetNormal();
      var basis = Math.Abs(n.X) < 1.0 / 64 && Math.Abs(n.Y) < 1.0 / 64 ? YAxis : ZAxis;
      return basis.CrossProduct(n).GetNormal();
    }
    public Vector3d TransformBy(Matrix3d m) => m.ApplyVector(this);
    public Vector3d RotateBy(double angle, Vector3d axis) => TransformBy(Matrix3d.Rotation(angle, axis, Point3d.Origin));
    public Vector3d MultiplyBy(double s) => new Vector3d(X * s, Y * s, Z * s);
    public Vector3d Negate() => new Vector3d(-X, -Y, -Z);
    public double[] ToArray() => new[] { X, Y, Z };
    public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
    public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
    public static Vector3d operator -(Vector3d a) => a.Negate();
    public static Vector3d operator *(double s, Vector3d v) => v.MultiplyBy(s);
    public static Vector3d operator *(Vector3d v, double s) => v.MultiplyBy(s);
    public static Vector3d operator /(Vector3d v, double s) => v.MultiplyBy(1 / s);
    public static Vector3d operator *(Matrix3d m, Vector3d v) => m.ApplyVector(v);
    public static bool operator ==(Vector3d a, Vector3d b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
    public static bool operator !=(Vector3d a, Vector3d b) => !(a == b);
    public override bool Equals(object o) => o is Vector3d v && v == this;
    public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 31) ^ (Z.GetHashCode() * 961);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
  }

  public struct Scale3d
  {
    public Scale3d(double s) : this(s, s, s) { }
    public Scale3d(double x, double y, double z) { X = x; Y = y; Z = z; }
    public double X { get; }
    public double Y { get; }
    public double Z { get; }
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
  }

  /// <summary>A 4x4 row-major affine matrix acting on column points.</summary>
  public struct Matrix3d
  {
    /// <summary>
    /// Matrix3d has only the array field, so a default Matrix3d whose array is null acts as the
    /// identity through M.
    /// </summary>
    private readonly double[] m;
    public Matrix3d(double[] data) { m = (double[])data.Clone(); }
    private double[] M => m ?? IdentityData();
    private static double[] IdentityData() => new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
    public static Matrix3d Identity => new Matrix3d(IdentityData());
    public double this[int row, int col] => M[row * 4 + col];
    public double[] ToArray() => (double[])M.Clone();
    internal Point3d Apply(Point3d p)
    {
      var a = M;
      return new Point3d(a[0] * p.X + a[1] * p.Y + a[2] * p.Z + a[3], a[4] * p.X + a[5] * p.Y + a[6] * p.Z + a[7], a[8] * p.X + a[9] * p.Y + a[10] * p.Z + a[11]);
    }
    internal Vector3d ApplyVector(Vector3d v)
    {
      var a = M;
      return new Vector3d(a[0] * v.X + a[1] * v.Y + a[2] * v.Z, a[4] * v.X + a[5] * v.Y + a[6] * v.Z, a[8] * v.X + a[9] * v.Y + a[10] * v.Z);
    }
    public CoordinateSystem3d CoordinateSystem3d =>
      new CoordinateSystem3d(Apply(Point3d.Origin), ApplyVector(Vector3d.XAxis), ApplyVector(Vector3d.YAxis));
    public static Matrix3d operator *(Matrix3d a, Matrix3d b)
    {
      var x = a.M; var y = b.M; var r = new double[16];
      for (int i = 0; i < 4; i++)
        for (int j = 0; j < 4; j++)
        {
          double s = 0;
          for (int k = 0; k < 4; k++) s += x[i * 4 + k] * y[k * 4 + j];
          r[i * 4 + j] = s;
        }
      return new Matrix3d(r);
    }
    public Matrix3d PreMultiplyBy(Matrix3d left) => left * this;
    /// <summary>
    /// Uses only the upper-left 3x3 block, so it equals the full 4x4 determinant only when the
    /// bottom row is 0 0 0 1, as in every matrix built by the static factories here. AutoCAD's
    /// determinant covers the whole matrix, so the two can differ for a matrix passed to the array
    /// constructor.
    /// </summary>
    public double Determinant()
    {
      var a = M;
      return a[0] * (a[5] * a[10] - a[6] * a[9]) - a[1] * (a[4] * a[10] - a[6] * a[8]) + a[2] * (a[4] * a[9] - a[5] * a[8]);
    }
    public Matrix3d Inverse()
    {
      var a = (double[])M.Clone(); var inv = IdentityData();
      for (int c = 0; c < 4; c++)
      {
        int p = c;
        for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r * 4 + c]) > Math.Abs(a[p * 4 + c])) p = r;
        if (Math.Abs(a[p * 4 + c]) < 1e-300) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput, "singular matrix");
        for (int k = 0; k < 4; k++)
        {
          var t = a[c * 4 + k]; a[c * 4 + k] = a[p * 4 + k]; a[p * 4 + k] = t;
          t = inv[c * 4 + k]; inv[c * 4 + k] = inv[p * 4 + k]; inv[p * 4 + k] = t;
        }
        var d = a[c * 4 + c];
        for (int k = 0; k < 4; k++) { a[c * 4 + k] /= d; inv[c * 4 + k] /= d; }
        for (int r = 0; r < 4; r++)
        {
          if (r == c) continue;
          var f = a[r * 4 + c];
          for (int k = 0; k < 4; k++) { a[r * 4 + k] -= f * a[c * 4 + k]; inv[r * 4 + k] -= f * inv[c * 4 + k]; }
        }
      }
      return new Matrix3d(inv);
    }
    private static Matrix3d FromAxes(Point3d o, Vector3d x, Vector3d y, Vector3d z) =>
      new Matrix3d(new[] { x.X, y.X, z.X, o.X, x.Y, y.Y, z.Y, o.Y, x.Z, y.Z, z.Z, o.Z, 0, 0, 0, 1.0 });
    public static Matrix3d Displacement(Vector3d v) => FromAxes(new Point3d(v.X, v.Y, v.Z), Vector3d.XAxis, Vector3d.YAxis, Vector3d.ZAxis);
    public static Matrix3d Scaling(double s, Point3d c) =>
      new Matrix3d(new[] { s, 0, 0, c.X * (1 - s), 0, s, 0, c.Y * (1 - s), 0, 0, s, c.Z * (1 - s), 0, 0, 0, 1.0 });
    public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
    {
      var u = axis.GetNormal(); double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
      var r = new Matrix3d(new[] {
        t * u.X * u.X + c, t * u.X * u.Y - s * u.Z, t * u.X * u.Z + s * u.Y, 0,
        t * u.X * u.Y + s * u.Z, t * u.Y * u.Y + c, t * u.Y * u.Z - s * u.X, 0,
        t * u.X * u.Z - s * u.Y, t * u.Y * u.Z + s * u.X, t * u.Z * u.Z + c, 0, 0, 0, 0, 1.0 });
      return Displacement(center.GetAsVector()) * r * Displacement(-center.GetAsVector());
    }
    public static Matrix3d AlignCoordinateSystem(Point3d fromOrigin, Vector3d fromX, Vector3d fromY, Vector3d fromZ,
      Point3d toOrigin, Vector3d toX, Vector3d toY, Vector3d toZ) =>
      FromAxes(toOrigin, toX, toY, toZ) * FromAxes(fromOrigin, fromX, fromY, fromZ).Inverse();
    public static Matrix3d PlaneToWorld(Vector3d normal)
    {
      var z = normal.GetNormal();
      var x = (Math.Abs(z.X) < 1.0 / 64 && Math.Abs(z.Y) < 1.0 / 64 ? Vector3d.YAxis : Vector3d.ZAxis).CrossProduct(z).GetNormal();
      return FromAxes(Point3d.Origin, x, z.CrossProduct(x).GetNormal(), z);
    }
    public override string ToString() => string.Join(",", Array.ConvertAll(M, d => d.ToString(CultureInfo.InvariantCulture)));
  }

  public struct CoordinateSystem3d
  {
    public CoordinateSystem3d(Point3d origin, Vector3d xAxis, Vector3d yAxis) { Origin = origin; Xaxis = xAxis; Yaxis = yAxis; }
    public Point3d Origin { get; }
    public Vector3d Xaxis { get; }
    public Vector3d Yaxis { get; }
  }

  /// <summary>An unbounded line through a point along a direction.</summary>
  public class Line3d : IDisposable
  {
    private readonly Point3d origin;
    private readonly Vector3d direction;
    public Line3d(Point3d point, Vector3d direction) { origin = point; this.direction = direction; }
    public void Dispose() { }
    public double GetDistanceTo(Point3d point)
    {
      var d = direction.GetNormal();
      var v = point - origin;
      return (v - d * v.DotProduct(d)).Length;
    }
  }

  public class Point3dCollection : List<Point3d>
  {
    public Point3dCollection() { }
    public Point3dCollection(Point3d[] points) : base(points) { }
    public new void Add(Point3d p) => base.Add(p);
    public new void Remove(Point3d p) => base.Remove(p);
  }

  public class Point2dCollection : List<Point2d>
  {
    public Point2dCollection() { }
    public Point2dCollection(Point2d[] points) : base(points) { }
  }

  public class IntegerCollection : List<int>
  {
    public IntegerCollection() { }
    public IntegerCollection(int[] values) : base(values) { }
  }
}
