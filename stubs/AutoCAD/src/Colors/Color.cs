// Plain stand-in for the AutoCAD .NET API: Autodesk.AutoCAD.Colors.
namespace Autodesk.AutoCAD.Colors
{
  public enum ColorMethod { ByAci = 195, ByBlock = 193, ByColor = 194, ByLayer = 192, ByPen = 197, Foreground = 198, None = 200 }

  /// <summary>A colour by index (ACI) or by layer/block.</summary>
  public sealed class Color
  {
    private Color(ColorMethod method, short index) { ColorMethod = method; ColorIndex = index; }
    public ColorMethod ColorMethod { get; }
    public short ColorIndex { get; }
    public System.Drawing.Color ColorValue => AciToRgb(ColorIndex);
    public static Color FromColorIndex(ColorMethod method, short index)
    {
      if (method == ColorMethod.ByLayer) index = 256;
      else if (method == ColorMethod.ByBlock) index = 0;
      return new Color(method, index);
    }
    /// <summary>
    /// Only indexes 1–6, 8 and 9 get their own colour; any other index, including 7, gives White
    /// here, whereas AutoCAD maps every index to its palette colour.
    /// </summary>
    private static System.Drawing.Color AciToRgb(short i)
    {
      switch (i)
      {
        case 1: return System.Drawing.Color.Red;
        case 2: return System.Drawing.Color.Yellow;
        case 3: return System.Drawing.Color.Lime;
        case 4: return System.Drawing.Color.Cyan;
        case 5: return System.Drawing.Color.Blue;
        case 6: return System.Drawing.Color.Magenta;
        case 8: return System.Drawing.Color.Gray;
        case 9: return System.Drawing.Color.LightGray;
        default: return System.Drawing.Color.White;
      }
    }
    public override bool Equals(object obj) => obj is Color c && c.ColorMethod == ColorMethod && c.ColorIndex == ColorIndex;
    public override int GetHashCode() => ((int)ColorMethod << 16) ^ ColorIndex;
    public override string ToString() =>
      ColorMethod == ColorMethod.ByLayer ? "BYLAYER" : ColorMethod == ColorMethod.ByBlock ? "BYBLOCK" : ColorIndex.ToString();
  }
}
