/*
 * Wraps three ZOOM variants as static helpers; each passes the command name, an option keyword and
 * its points or height to CommandLine.Command and returns that call's int result.
 */
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace SolriVan.ApplicationServices
{
  public class Examples
  {
    public static int ZoomExtents()
    {
      return CommandLine.Command("._ZOOM", "_E");
    }

    public static int ZoomCenter(Point3d center, double height)
    {
      return CommandLine.Command("._ZOOM", "_C", center, height);
    }

    public static int ZoomWindow(Point3d corner1, Point3d corner2)
    {
      return CommandLine.Command("._ZOOM", "_W", corner1, corner2);
    }
  }
}
