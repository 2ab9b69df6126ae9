// Plain stand-in for the AutoCAD .NET API: symbol tables and their records.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
  public enum LineWeight
  {
    ByLineWeightDefault = -3, ByBlock = -2, ByLayer = -1, LineWeight000 = 0, LineWeight005 = 5, LineWeight009 = 9,
    LineWeight013 = 13, LineWeight015 = 15, LineWeight018 = 18, LineWeight020 = 20, LineWeight025 = 25, LineWeight030 = 30,
    LineWeight035 = 35, LineWeight040 = 40, LineWeight050 = 50, LineWeight053 = 53, LineWeight060 = 60, LineWeight070 = 70,
    LineWeight080 = 80, LineWeight090 = 90, LineWeight100 = 100, LineWeight106 = 106, LineWeight120 = 120,
    LineWeight140 = 140, LineWeight158 = 158, LineWeight200 = 200, LineWeight211 = 211
  }

  /// <summary>A named table: records kept in insertion order, looked up by name without case.</summary>
  public abstract class SymbolTable : DBObject, IEnumerable<ObjectId>
  {
    internal readonly List<ObjectId> Records = new List<ObjectId>();
    private IEnumerable<ObjectId> Live => Records.Where(id => !id.IsErased);
    public ObjectId this[string name] => Find(name) ?? throw new Runtime.Exception(ErrorStatus.KeyNotFound, name);
    private ObjectId? Find(string name)
    {
      foreach (var id in Live)
        if (string.Equals(((SymbolTableRecord)id.Target).Name, name, StringComparison.OrdinalIgnoreCase)) return id;
      return null;
    }
    public bool Has(string name) => Find(name) != null;
    public bool Has(ObjectId id) => Live.Contains(id);
    public ObjectId Add(SymbolTableRecord record)
    {
      if (Database == null) throw new Runtime.Exception(ErrorStatus.NotApplicable, "table is not in a database");
      if (string.IsNullOrEmpty(record.Name)) throw new Runtime.Exception(ErrorStatus.InvalidInput, "record has no name");
      if (Has(record.Name)) throw new Runtime.Exception(ErrorStatus.DuplicateKey, record.Name);
      var id = Database.AddObject(record, ObjectId);
      Records.Add(id);
      record.Added();
      return id;
    }
    public IEnumerator<ObjectId> GetEnumerator() => Live.ToList().GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }

  public abstract class SymbolTableRecord : DBObject
  {
    private string name = "";
    public string Name { get => name; set { var old = name; OnUndo(() => name = old); name = value ?? ""; } }
    public bool IsDependent => name.Contains("|");
    /// <summary>
    /// Always true in this stub, whereas in AutoCAD an xref-dependent record reports whether its
    /// xref is resolved.
    /// </summary>
    public bool IsResolved => true;
    internal virtual void Added() { }
    internal virtual void CopyPropertiesFrom(SymbolTableRecord other) { }
  }

  public class BlockTable : SymbolTable { }
  public class LayerTable : SymbolTable
  {
  }
  public class LinetypeTable : SymbolTable { }
  public class TextStyleTable : SymbolTable { }
  public class DimStyleTable : SymbolTable { }
  public class RegAppTable : SymbolTable { }
  public class UcsTable : SymbolTable { }
  public class ViewTable : SymbolTable { }
  public class ViewportTable : SymbolTable { }

  /// <summary>A block definition: iterating it gives the ids of its live entities.</summary>
  public class BlockTableRecord : SymbolTableRecord, IEnumerable<ObjectId>
  {
    public const string ModelSpace = "*Model_Space";
    public const string PaperSpace = "*Paper_Space";
    internal List<ObjectId> Entities = new List<ObjectId>();
    public ObjectId AppendEntity(Entity entity)
    {
      if (Database == null) throw new Runtime.Exception(ErrorStatus.NotApplicable, "block is not in a database");
      var id = Database.AddObject(entity, ObjectId);
      Entities.Add(id);
      entity.Appended();
      return id;
    }
    protected override void CopyLists() { Entities = new List<ObjectId>(); }
    public bool IsLayout => Name.StartsWith("*Model_Space", StringComparison.OrdinalIgnoreCase) || Name.StartsWith("*Paper_Space", StringComparison.OrdinalIgnoreCase);
    public ObjectId LayoutId { get; set; }
    public bool IsAnonymous => Name.StartsWith("*") && !IsLayout;
    public bool IsFromExternalReference { get; set; }
    public bool IsFromOverlayReference { get; set; }
    public new bool IsResolved => !IsFromExternalReference || System.IO.File.Exists(PathName);
    public XrefStatus XrefStatus => !IsFromExternalReference ? XrefStatus.NotAnXref : IsResolved ? XrefStatus.Resolved : XrefStatus.FileNotFound;
    public bool IsDynamicBlock { get; set; }
    public string PathName { get; set; } = "";
    public Point3d Origin { get; set; }
    public bool HasAttributeDefinitions => this.Any(id => id.Target is AttributeDefinition);
    public ObjectId DrawOrderTableId { get; private set; }
    /// <summary>
    /// Both flags are ignored, and only references whose BlockTableRecord is this block are found.
    /// References nested inside other blocks are therefore missed, while AutoCAD includes them when
    /// directOnly is false.
    /// </summary>
    public ObjectIdCollection GetBlockReferenceIds(bool directOnly, bool forceValidity)
    {
      var result = new ObjectIdCollection();
      if (Database == null) return result;
      foreach (var br in Database.AllObjects.OfType<BlockReference>())
        if (!br.IsErased && br.BlockTableRecord == ObjectId) result.Add(br.ObjectId);
      return result;
    }
    /// <summary>
    /// Always an empty collection here, whereas AutoCAD returns the anonymous blocks made from a
    /// dynamic block definition.
    /// </summary>
    public ObjectIdCollection GetAnonymousBlockIds() => new ObjectIdCollection();
    /// <summary>
    /// Does nothing in this stub, while AutoCAD refreshes the anonymous blocks of a dynamic block.
    /// </summary>
    public void UpdateAnonymousBlocks() { }
    public IEnumerator<ObjectId> GetEnumerator() => Entities.Where(id => !id.IsErased).ToList().GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    internal override void CopyPropertiesFrom(SymbolTableRecord other)
    {
      Origin = ((BlockTableRecord)other).Origin;
    }
  }

  public class LayerTableRecord : SymbolTableRecord
  {
    public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 7);
    public ObjectId LinetypeObjectId { get; set; }
    public LineWeight LineWeight { get; set; } = LineWeight.ByLineWeightDefault;
    public bool IsFrozen { get; set; }
    public bool IsOff { get; set; }
    public bool IsLocked { get; set; }
    public bool IsPlottable { get; set; } = true;
    public string Description { get; set; } = "";
    internal override void Added() { if (LinetypeObjectId.IsNull) LinetypeObjectId = Database.ContinuousLinetype; }
    internal override void CopyPropertiesFrom(SymbolTableRecord other)
    {
      var o = (LayerTableRecord)other;
      Color = o.Color; LineWeight = o.LineWeight; IsFrozen = o.IsFrozen; IsOff = o.IsOff; IsLocked = o.IsLocked;
      IsPlottable = o.IsPlottable; Description = o.Description;
    }
  }

  public class LinetypeTableRecord : SymbolTableRecord
  {
    public int NumDashes { get; set; }
    /// <summary>
    /// The index is ignored and these always give 0 and Null, unlike AutoCAD, which reads the shape
    /// of each dash of the linetype.
    /// </summary>
    public int ShapeNumberAt(int index) => 0;
    public ObjectId ShapeStyleAt(int index) => ObjectId.Null;
  }

  public class TextStyleTableRecord : SymbolTableRecord
  {
    public string FileName { get; set; } = "";
    public double TextSize { get; set; }
    public double XScale { get; set; } = 1;
    public double ObliquingAngle { get; set; }
    public double PriorSize { get; set; } = 2.5;
    public bool IsShapeFile { get; set; }
    public bool IsVertical { get; set; }
    public AnnotativeStates Annotative { get; set; } = AnnotativeStates.False;
    internal override void CopyPropertiesFrom(SymbolTableRecord other)
    {
      var o = (TextStyleTableRecord)other;
      FileName = o.FileName; TextSize = o.TextSize; XScale = o.XScale;
    }
  }

  public class DimStyleTableRecord : SymbolTableRecord
  {
  }

  public class RegAppTableRecord : SymbolTableRecord { }

  public class UcsTableRecord : SymbolTableRecord
  {
    public Point3d Origin { get; set; }
    public Vector3d XAxis { get; set; } = Vector3d.XAxis;
    public Vector3d YAxis { get; set; } = Vector3d.YAxis;
  }

  public abstract class AbstractViewTableRecord : SymbolTableRecord
  {
    public Point2d CenterPoint { get; set; }
    public double Height { get; set; } = 297;
    public double Width { get; set; } = 420;
    public Point3d Target { get; set; }
    public Vector3d ViewDirection { get; set; } = Vector3d.ZAxis;
    public double ViewTwist { get; set; }
    public Point3d Ucsorg { get; set; }
    public ObjectId UcsName { get; set; }
    /// <summary>
    /// Only the origin is kept and the axes are ignored, whereas AutoCAD stores the UCS axes as
    /// well.
    /// </summary>
    public void SetUcs(Point3d origin, Vector3d xAxis, Vector3d yAxis) { Ucsorg = origin; }
    public void SetUcsToWorld() { Ucsorg = Point3d.Origin; UcsName = ObjectId.Null; }
  }

  public class ViewTableRecord : AbstractViewTableRecord
  {
    public bool IsPaperspaceView { get; set; }
    public bool IsUcsAssociatedToView { get; set; }
    public ObjectId Layout { get; set; }
  }

  public class ViewportTableRecord : AbstractViewTableRecord
  {
    public bool IconAtOrigin { get; set; }
    public bool IconEnabled { get; set; }
    public void SetUcs(ObjectId ucsId)
    {
      if (ucsId.Target is UcsTableRecord u) { Ucsorg = u.Origin; UcsName = ucsId; }
    }
    public int Number { get; set; } = 2;
  }

  public static class SymbolUtilityServices
  {
    public static ObjectId GetBlockModelSpaceId(Database db) => db.Table<BlockTable>(db.BlockTableId)[BlockTableRecord.ModelSpace];
    public static ObjectId GetBlockPaperSpaceId(Database db) => db.Table<BlockTable>(db.BlockTableId)[BlockTableRecord.PaperSpace];
    public static void ValidateSymbolName(string name, bool allowVerticalBar)
    {
      if (string.IsNullOrEmpty(name) || name.IndexOfAny("<>/\\\":;?*=`".ToCharArray()) >= 0 || (!allowVerticalBar && name.Contains("|")))
        throw new Runtime.Exception(ErrorStatus.InvalidInput, "invalid symbol name: " + name);
    }
  }

  [Flags]
  public enum LayerStateMasks
  {
    None = 0, On = 1, Frozen = 2, Lock = 4, Plot = 8, NewViewport = 16, Color = 32, LineType = 64, LineWeight = 128,
    PlotStyle = 256, CurrentViewport = 512, Transparency = 1024, All = 0xFFFF
  }

  /// <summary>Named layer states: a snapshot of each layer's properties under a name.</summary>
  public class LayerStateManager : RXObject
  {
    private readonly Database db;
    private readonly Dictionary<string, List<LayerTableRecord>> states = new Dictionary<string, List<LayerTableRecord>>(StringComparer.OrdinalIgnoreCase);
    internal LayerStateManager(Database db) { this.db = db; }
    public ObjectId LayerStatesDictionaryId(bool createIfNotPresent) => db.NamedDictionary("ACAD_LAYERSTATES").ObjectId;
    public bool HasLayerState(string name) => states.ContainsKey(name);
    /// <summary>
    /// States live only in this object's memory, and the mask and viewport are ignored, so every
    /// layer property is captured; AutoCAD writes layer states into the drawing's layer-states
    /// dictionary.
    /// </summary>
    public void SaveLayerState(string name, LayerStateMasks mask, ObjectId viewportId) =>
      states[name] = db.Table<LayerTable>(db.LayerTableId).Select(id => (LayerTableRecord)((LayerTableRecord)id.Target).Clone()).ToList();
    /// <summary>
    /// restoreFlags and mask are ignored here and every saved property is copied back, while
    /// AutoCAD restores only what the mask selects.
    /// </summary>
    public void RestoreLayerState(string name, ObjectId viewportId, int restoreFlags, LayerStateMasks mask)
    {
      if (!states.TryGetValue(name, out var saved)) throw new Runtime.Exception(ErrorStatus.KeyNotFound, name);
      var lt = db.Table<LayerTable>(db.LayerTableId);
      foreach (var s in saved)
        if (lt.Has(s.Name)) ((LayerTableRecord)lt[s.Name].Target).CopyPropertiesFrom(s);
    }
    public void DeleteLayerState(string name) => states.Remove(name);
  }
}
