// Plain stand-in for the AutoCAD .NET API: Autodesk.AutoCAD.Colors.
namespace Autodesk.AutoCAD.Colors
{
  public enum ColorMethod { ByAci = 195, ByBlock = 193, ByColor = 194, ByLayer = 192, ByPen = 197, Foreground = 198, None = 200 }

  /// <summary>A colour by index (ACI), by layer/block, or by true RGB.</summary>
  public sealed class Color
  {
    private Color(ColorMethod method, short index, byte r, byte g, byte b)
    { ColorMethod = method; ColorIndex = index; Red = r; Green = g; Blue = b; }
    public ColorMethod ColorMethod { get; }
    public short ColorIndex { get; }
    public byte Red { get; }
    public byte Green { get; }
    public byte Blue { get; }
    public System.Drawing.Color ColorValue =>
      ColorMethod == ColorMethod.ByColor ? System.Drawing.Color.FromArgb(Red, Green, Blue) : AciToRgb(ColorIndex);
    public static Color FromColorIndex(ColorMethod method, short index)
    {
      if (method == ColorMethod.ByLayer) index = 256;
      else if (method == ColorMethod.ByBlock) index = 0;
      return new Color(method, index, 0, 0, 0);
    }
    public static Color FromRgb(byte red, byte green, byte blue) => new Color(ColorMethod.ByColor, 0, red, green, blue);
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
    public override bool Equals(object obj) => obj is Color c && c.ColorMethod == ColorMethod && c.ColorIndex == ColorIndex && c.Red == Red && c.Green == Green && c.Blue == Blue;
    public override int GetHashCode() => ((int)ColorMethod << 24) ^ ColorIndex ^ (Red << 16) ^ (Green << 8) ^ Blue;
    public override string ToString() =>
      ColorMethod == ColorMethod.ByLayer ? "BYLAYER" : ColorMethod == ColorMethod.ByBlock ? "BYBLOCK" :
      ColorMethod == ColorMethod.ByColor ? Red + "," + Green + "," + Blue : ColorIndex.ToString();
  }
}
