// Plain stand-in for the AutoCAD .NET API: Autodesk.AutoCAD.Interop (the COM preferences and application, plain objects).
using System;

namespace Autodesk.AutoCAD.Interop
{
  public interface AcadPreferencesFiles
  {
    string PrinterStyleSheetPath { get; set; }
  }

  public interface AcadPreferences
  {
    AcadPreferencesFiles Files { get; }
  }

  public class AcadPreferencesFilesClass : AcadPreferencesFiles
  {
    public string PrinterStyleSheetPath { get; set; } = AppDomain.CurrentDomain.BaseDirectory;
  }

  public class AcadPreferencesClass : AcadPreferences
  {
    public AcadPreferencesFiles Files { get; } = new AcadPreferencesFilesClass();
  }

  public class AcadApplicationClass
  {
    public void ZoomExtents() { }
    public string Version => "24.3s";
  }
}
