// Plain stand-in for the AutoCAD .NET API: namespaces the plug-in imports but whose types it does not use.
namespace Autodesk.AutoCAD.GraphicsSystem
{
  /// <summary>The graphics system manager; the stand-in draws nothing.</summary>
  public class Manager { }
}

namespace Autodesk.AutoCAD.Internal
{
  public static class Utils { }
}

namespace Autodesk.AutoCAD.Internal.Windows
{
  public class TaskDialog { }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
  /// <summary>Named in an alias by the plug-in; the stand-in gives it no members.</summary>
  public static class View { }
}
