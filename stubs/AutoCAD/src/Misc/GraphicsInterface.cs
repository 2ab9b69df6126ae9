// Plain stand-in for the AutoCAD .NET API: Autodesk.AutoCAD.GraphicsInterface (nothing is drawn).
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.GraphicsInterface
{
  public abstract class Drawable : RXObject
  {
    public virtual ObjectId Id => ObjectId.Null;
  }

  public enum FillType { FillAlways = 1, FillNever = 2 }

  public class SubEntityTraits
  {
    public short Color { get; set; }
    public FillType FillType { get; set; } = FillType.FillNever;
    public ObjectId Layer { get; set; }
    public ObjectId LineType { get; set; }
    public LineWeight LineWeight { get; set; }
  }

  /// <summary>Accepts drawing calls and draws nothing.</summary>
  public class Geometry
  {
    public bool Circle(Point3d center, double radius, Vector3d normal) => true;
    public bool Polyline(Point3dCollection points, Vector3d normal, IntPtr subEntityMarker) => true;
    public bool Text(Point3d position, Vector3d normal, Vector3d direction, double height, double width, double oblique, string message) => true;
    public bool Text(Point3d position, Vector3d normal, Vector3d direction, string message, bool raw, TextStyle textStyle) => true;
    public bool Draw(Drawable value) => true;
  }

  public class Viewport
  {
    /// <summary>
    /// Both values are fixed here, a plan view and one pixel per unit, whatever the real view or
    /// zoom.
    /// </summary>
    public Vector3d ViewDirection => Vector3d.ZAxis;
    public Point2d GetNumPixelsInUnitSquare(Point3d point) => new Point2d(1, 1);
  }

  public abstract class CommonDraw
  {
    public Geometry Geometry { get; } = new Geometry();
    public SubEntityTraits SubEntityTraits { get; } = new SubEntityTraits();
  }

  public class WorldDraw : CommonDraw { }
  public class ViewportDraw : CommonDraw
  {
    public Viewport Viewport { get; } = new Viewport();
  }

  public class TextStyle : DisposableWrapper
  {
    public double TextSize { get; set; } = 1;
    public double XScale { get; set; } = 1;
    public string FileName { get; set; } = "";
    /// <summary>
    /// The width is an estimate of 0.8 × TextSize × XScale per character, ignoring the font. For
    /// example, "ABC" at size 2.5 and XScale 1 gives a box 6 wide and 2.5 high, where AutoCAD
    /// measures the actual glyphs.
    /// </summary>
    public Extents2d ExtentsBox(string text, bool bigFontDisabled, bool raw, WorldDraw draw) =>
      new Extents2d(0, 0, TextSize * XScale * 0.8 * (text ?? "").Length, TextSize);
  }
}
