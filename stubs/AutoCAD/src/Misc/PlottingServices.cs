// Plain stand-in for the AutoCAD .NET API: Autodesk.AutoCAD.PlottingServices (a plot writes a small marker file, no drawing).
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.PlottingServices
{
  public enum ProcessPlotState { NotPlotting = 0, ForegroundPlotting = 1, BackgroundPlotting = 2 }
  public enum MatchingPolicy { MatchDisabled = 1, MatchEnabled = 2, MatchEnabledCustom = 3, MatchEnabledTmpCustom = 4 }

  public class PlotInfo
  {
    public ObjectId Layout { get; set; }
    public PlotSettings OverrideSettings { get; set; }
    public string DeviceOverride { get; set; }
  }

  public class PlotInfoValidator
  {
    public MatchingPolicy MediaMatchingPolicy { get; set; } = MatchingPolicy.MatchDisabled;
    /// <summary>
    /// Only checks that a layout is set, whereas AutoCAD's validator also checks the device and
    /// media in the plot settings against each other.
    /// </summary>
    public void Validate(PlotInfo info)
    {
      if (info.Layout.IsNull) throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput, "plot info has no layout");
    }
  }

  public class PlotPageInfo { }

  public static class PlotFactory
  {
    public static ProcessPlotState ProcessPlotState { get; internal set; } = ProcessPlotState.NotPlotting;
    public static PlotEngine CreatePublishEngine() => new PlotEngine();
  }

  /// <summary>Collects the plotted pages; EndDocument writes a marker file naming them.</summary>
  public class PlotEngine : IDisposable
  {
    private readonly List<string> pages = new List<string>();
    private string fileName;
    internal PlotEngine() { }
    public void BeginPlot(object progressDialog, object parameters) { PlotFactory.ProcessPlotState = ProcessPlotState.ForegroundPlotting; }
    /// <summary>
    /// The copies count and document name are ignored. With plotToFile false no file name is kept,
    /// so EndDocument writes nothing.
    /// </summary>
    public void BeginDocument(PlotInfo plotInfo, string documentName, object parameters, int copies, bool plotToFile, string fileName)
    { this.fileName = plotToFile ? fileName : null; pages.Clear(); }
    public void BeginPage(PlotPageInfo pageInfo, PlotInfo plotInfo, bool lastPage, object parameters) =>
      pages.Add(plotInfo.Layout.Target is Layout l ? l.LayoutName : "?");
    public void BeginGenerateGraphics(object parameters) { }
    public void EndGenerateGraphics(object parameters) { }
    public void EndPage(object parameters) { }
    public void EndDocument(object parameters)
    {
      if (string.IsNullOrEmpty(fileName)) return;
      var dir = Path.GetDirectoryName(Path.GetFullPath(fileName));
      if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
      File.WriteAllText(fileName, "Stand-in plot: " + string.Join(", ", pages) + "\n");
    }
    public void EndPlot(object parameters) { PlotFactory.ProcessPlotState = ProcessPlotState.NotPlotting; }
    public void Dispose() { PlotFactory.ProcessPlotState = ProcessPlotState.NotPlotting; }
  }
}
