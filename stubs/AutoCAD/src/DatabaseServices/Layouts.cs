// Plain stand-in for the AutoCAD .NET API: layouts, the layout manager and plot settings.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
  public enum PlotRotation { Degrees000 = 0, Degrees090 = 1, Degrees180 = 2, Degrees270 = 3 }
  public enum PlotPaperUnit { Inches = 0, Millimeters = 1, Pixels = 2 }

  public class PlotSettings : DBObject
  {
    public PlotSettings() { }
    public PlotSettings(bool modelType) { ModelType = modelType; }
    public bool ModelType { get; internal set; }
    public string PlotConfigurationName { get; internal set; } = "None";
    public string CanonicalMediaName { get; internal set; } = "ISO_A3_(420.00_x_297.00_MM)";
    public PlotRotation PlotRotation { get; internal set; }
    public PlotPaperUnit PlotPaperUnits { get; internal set; } = PlotPaperUnit.Millimeters;
    public Point2d PlotPaperSize { get; internal set; } = new Point2d(420, 297);
    public Extents2d PlotPaperMargins { get; internal set; } = new Extents2d(0, 0, 0, 0);
    public void CopyFrom(PlotSettings other)
    {
      PlotConfigurationName = other.PlotConfigurationName; CanonicalMediaName = other.CanonicalMediaName;
      PlotRotation = other.PlotRotation; PlotPaperUnits = other.PlotPaperUnits;
      PlotPaperSize = other.PlotPaperSize; PlotPaperMargins = other.PlotPaperMargins;
    }
  }

  public class Layout : PlotSettings
  {
    private string layoutName = "";
    /// <summary>The layout's name; renaming also renames its ACAD_LAYOUT entry.</summary>
    public string LayoutName
    {
      get => layoutName;
      set
      {
        if (OwnerId.Target is DBDictionary d && d.Contains(ObjectId) && !string.Equals(d.NameAt(ObjectId), value, StringComparison.OrdinalIgnoreCase))
          d.SetName(d.NameAt(ObjectId), value);
        var old = layoutName;
        OnUndo(() => layoutName = old);
        layoutName = value;
      }
    }
    private int tabOrder;
    public int TabOrder { get => tabOrder; set { var old = tabOrder; OnUndo(() => tabOrder = old); tabOrder = value; } }
    public ObjectId BlockTableRecordId { get; internal set; }
    public Extents3d Extents { get; set; }
    public bool Annotative { get; set; }
    internal void AttachTo(BlockTableRecord btr)
    {
      BlockTableRecordId = btr.ObjectId;
      btr.LayoutId = ObjectId;
      ModelType = btr.Name.Equals(BlockTableRecord.ModelSpace, StringComparison.OrdinalIgnoreCase);
    }
    /// <summary>Viewport ids of the layout's block, the overall paper-space viewport first.</summary>
    public ObjectIdCollection GetViewports()
    {
      var ids = new ObjectIdCollection();
      if (BlockTableRecordId.Target is BlockTableRecord btr)
        ids.AddRange(btr.Where(id => id.Target is Viewport).OrderBy(id => ((Viewport)id.Target).Number));
      return ids;
    }
    public void Initialize()
    {
      if (ModelType || GetViewports().Cast<ObjectId>().Any(id => ((Viewport)id.Target).Number == 1)) return;
      var btr = (BlockTableRecord)BlockTableRecordId.Target;
      // The viewport is always A3, 420 by 297 centred at (210, 148.5), whatever PlotPaperSize
      // holds, while AutoCAD fits the default paper-space viewport to the layout's paper.
      btr.AppendEntity(new Viewport { CenterPoint = new Point3d(210, 148.5, 0), Width = 420, Height = 297, Number = 1, ViewCenter = new Point2d(210, 148.5), ViewHeight = 297 });
    }
  }

  /// <summary>Layouts of the working database, looked up by name in ACAD_LAYOUT.</summary>
  public class LayoutManager : RXObject
  {
    private static readonly LayoutManager current = new LayoutManager(null);
    private readonly Database fixedDb;
    private LayoutManager(Database db) { fixedDb = db; }
    internal static LayoutManager For(Database db) => new LayoutManager(db);
    public static LayoutManager Current => current;
    private Database Db => fixedDb ?? HostApplicationServices.WorkingDatabase;
    private DBDictionary Dict => (DBDictionary)Db.LayoutDictionaryId.Target;
    private IEnumerable<Layout> Layouts => Dict.Entries.Select(e => (Layout)e.Value.Target);
    private Layout Find(string name) => Layouts.FirstOrDefault(l => string.Equals(l.LayoutName, name, StringComparison.OrdinalIgnoreCase));
    private Layout Get(string name) => Find(name) ?? throw new Runtime.Exception(ErrorStatus.KeyNotFound, name);

    public string CurrentLayout
    {
      get => Db.CurrentLayoutName();
      set
      {
        var l = Get(value);
        Db.CurrentLayoutId = l.ObjectId;
        if (l.ModelType) return;
        // The current paper layout's block is the one named *Paper_Space; the block that had that
        // name takes the other's.
        var btr = (BlockTableRecord)l.BlockTableRecordId.Target;
        var ps = (BlockTableRecord)((BlockTable)Db.BlockTableId.Target)[BlockTableRecord.PaperSpace].Target;
        if (btr != ps) { ps.Name = btr.Name; btr.Name = BlockTableRecord.PaperSpace; }
        l.Initialize();
      }
    }
    public int LayoutCount => Dict.Count;
    public ObjectId GetLayoutId(string name) => Find(name)?.ObjectId ?? ObjectId.Null;
    public bool LayoutExists(string name) => Find(name) != null;
    public ObjectId CreateLayout(string name)
    {
      if (Find(name) != null) throw new Runtime.Exception(ErrorStatus.DuplicateKey, name);
      var bt = (BlockTable)Db.BlockTableId.Target;
      int n = 0;
      while (bt.Has(BlockTableRecord.PaperSpace + n)) n++;
      var btr = new BlockTableRecord { Name = BlockTableRecord.PaperSpace + n };
      bt.Add(btr);
      var layout = new Layout { LayoutName = name, TabOrder = Layouts.Count() };
      var id = Dict.SetAt(name, layout);
      layout.AttachTo(btr);
      return id;
    }
    /// <summary>Deletes a paper layout and its block; when it was the last one a new "LayoutN" takes its place.</summary>
    public void DeleteLayout(string name)
    {
      var l = Get(name);
      if (l.ModelType) throw new Runtime.Exception(ErrorStatus.NotApplicable, "Model cannot be deleted");
      var btr = (BlockTableRecord)l.BlockTableRecordId.Target;
      var wasCurrent = Db.CurrentLayoutId == l.ObjectId;
      Dict.Remove(l.ObjectId);
      foreach (ObjectId id in btr) id.Target.Erase();
      l.Erase();
      var wasPaperSpace = btr.Name.Equals(BlockTableRecord.PaperSpace, StringComparison.OrdinalIgnoreCase);
      btr.Name += "$" + btr.Handle;
      btr.Erase();
      if (!Layouts.Any(x => !x.ModelType))
      {
        int n = 1;
        while (Find("Layout" + n) != null) n++;
        CreateLayout("Layout" + n);
      }
      var paper = Layouts.Where(x => !x.ModelType).OrderBy(x => x.TabOrder).ToList();
      if (wasPaperSpace) ((BlockTableRecord)paper[0].BlockTableRecordId.Target).Name = BlockTableRecord.PaperSpace;
      if (wasCurrent) Db.CurrentLayoutId = paper[0].ObjectId;
      int i = 0;
      foreach (var x in Layouts.OrderBy(x => x.TabOrder)) x.TabOrder = i++;
    }
    public void RenameLayout(string oldName, string newName)
    {
      var l = Get(oldName);
      if (l.ModelType) throw new Runtime.Exception(ErrorStatus.NotApplicable, "Model cannot be renamed");
      if (!string.Equals(oldName, newName, StringComparison.OrdinalIgnoreCase) && Find(newName) != null) throw new Runtime.Exception(ErrorStatus.DuplicateKey, newName);
      l.LayoutName = newName;
    }
    public void CopyLayout(string copyName, string newName)
    {
      var src = Get(copyName);
      var id = CreateLayout(newName);
      var copy = (Layout)id.Target;
      copy.CopyFrom(src);
      var srcBtr = (BlockTableRecord)src.BlockTableRecordId.Target;
      var dstBtr = (BlockTableRecord)copy.BlockTableRecordId.Target;
      foreach (ObjectId e in srcBtr) Db.AppendCopy(dstBtr, (Entity)e.Target, null);
    }
    public ObjectId GetNonRectangularViewportIdFromClipId(ObjectId clipId)
    {
      if (clipId.Database == null) return ObjectId.Null;
      foreach (var vp in clipId.Database.AllObjects.OfType<Viewport>())
        if (!vp.IsErased && vp.NonRectClipEntityId == clipId) return vp.ObjectId;
      return ObjectId.Null;
    }
  }

  /// <summary>Applies plot settings; device and media names are kept as given.</summary>
  public class PlotSettingsValidator
  {
    public static PlotSettingsValidator Current { get; } = new PlotSettingsValidator();
    public void SetPlotConfigurationName(PlotSettings ps, string deviceName, string mediaName)
    { ps.PlotConfigurationName = deviceName; if (mediaName != null) ps.CanonicalMediaName = mediaName; }
    public void SetPlotPaperUnits(PlotSettings ps, PlotPaperUnit units) => ps.PlotPaperUnits = units;
    public void SetPlotRotation(PlotSettings ps, PlotRotation rotation) => ps.PlotRotation = rotation;
  }
}
