// Plain stand-in for the AutoCAD .NET API: Autodesk.AutoCAD.DatabaseServices.Database (objects kept in memory by id).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
  public enum DwgVersion { Current = 29, AC1027 = 31, MC0To0 = 0 }
  public enum FileOpenMode { OpenTryForReadShare = 1, OpenForReadAndReadShare = 1, OpenForReadAndWriteNoShare = 2, OpenForReadAndAllShare = 3 }
  public enum DuplicateRecordCloning { NotApplicable = 0, Ignore = 1, Replace = 2, XrefMangleName = 3, MangleName = 4 }
  public enum FindFileHint { Default = 0 }
  public class SecurityParameters { }

  /// <summary>A drawing held in memory: symbol tables, named-object dictionary, layouts and entities, all by id.</summary>
  public class Database : RXObject, IDisposable
  {
    private readonly Dictionary<long, DBObject> objects = new Dictionary<long, DBObject>();
    private long nextHandle = 0x20;
    private static long lastIdPtr = 0x10000;
    private ObjectId clayer, celtype, textstyle, dimstyle;

    public Database() : this(true, true) { }
    /// <summary>
    /// Both flags are ignored, so the default tables, layers and layouts are always built. In
    /// AutoCAD, buildDefaultDrawing false gives an empty database meant to be filled by
    /// ReadDwgFile.
    /// </summary>
    public Database(bool buildDefaultDrawing, bool noDocument)
    {
      TransactionManager = new TransactionManager(this);
      BuildDefault();
    }

    public TransactionManager TransactionManager { get; protected set; }
    public string Filename { get; private set; } = "";
    public DwgVersion LastSavedAsVersion { get; private set; } = DwgVersion.Current;
    public bool RetainOriginalThumbnailBitmap { get; set; }
    public SecurityParameters SecurityParameters => null;
    public LayerManager.LayerFilterTree LayerFilters { get; set; } = new LayerManager.LayerFilterTree();
    public LayerStateManager LayerStateManager { get; private set; }

    public ObjectId BlockTableId { get; private set; }
    public ObjectId LayerTableId { get; private set; }
    public ObjectId LinetypeTableId { get; private set; }
    public ObjectId TextStyleTableId { get; private set; }
    public ObjectId DimStyleTableId { get; private set; }
    public ObjectId RegAppTableId { get; private set; }
    public ObjectId UcsTableId { get; private set; }
    public ObjectId ViewTableId { get; private set; }
    public ObjectId ViewportTableId { get; private set; }
    public ObjectId NamedObjectsDictionaryId { get; private set; }
    public ObjectId LayoutDictionaryId => NamedEntry("ACAD_LAYOUT");
    public ObjectId GroupDictionaryId => NamedEntry("ACAD_GROUP");
    public ObjectId LayerZero { get; private set; }
    public ObjectId ContinuousLinetype { get; private set; }
    public ObjectId ByLayerLinetype { get; private set; }
    public ObjectId ByBlockLinetype { get; private set; }
    public ObjectId CmlstyleID { get; set; }
    public ObjectId Clayer { get => clayer; set => clayer = value; }
    public ObjectId Celtype { get => celtype; set => celtype = value; }
    public ObjectId Textstyle { get => textstyle; set => textstyle = value; }
    public ObjectId Dimstyle { get => dimstyle; set => dimstyle = value; }
    public Color Cecolor { get; set; } = Color.FromColorIndex(ColorMethod.ByLayer, 256);
    public LineWeight Celweight { get; set; } = LineWeight.ByLayer;
    public double Celtscale { get; set; } = 1;
    public double Ltscale { get; set; } = 1;
    public bool TileMode
    {
      get => CurrentLayout()?.ModelType ?? true;
      set { if (value != TileMode) LayoutManager.For(this).CurrentLayout = value ? "Model" : FirstPaperLayout(); }
    }
    public bool Regenmode { get; set; } = true;
    public int Lunits { get; set; } = 2;
    public int Luprec { get; set; } = 4;
    public int Pdmode { get; set; }
    public double Pdsize { get; set; }
    public Point3d Insbase { get; set; }
    public Point3d Extmin { get; private set; } = new Point3d(1e20, 1e20, 1e20);
    public Point3d Extmax { get; private set; } = new Point3d(-1e20, -1e20, -1e20);
    public Point3d Pextmin => SpaceExtents(BlockTableRecord.PaperSpace)?.MinPoint ?? new Point3d(1e20, 1e20, 1e20);
    public Point3d Pextmax => SpaceExtents(BlockTableRecord.PaperSpace)?.MaxPoint ?? new Point3d(-1e20, -1e20, -1e20);
    public Point2d Limmin { get; set; } = new Point2d(0, 0);
    public Point2d Limmax { get; set; } = new Point2d(420, 297);
    public Point3d Ucsorg { get; set; }
    public ObjectId CurrentSpaceId => CurrentLayout()?.BlockTableRecordId ?? ObjectId.Null;

    public event ObjectEventHandler ObjectAppended;
    public event ObjectErasedEventHandler ObjectErased;

    #region object store
    internal ObjectId AddObject(DBObject obj, ObjectId ownerId)
    {
      if (obj.Database == this && !obj.ObjectId.IsNull) return obj.ObjectId;
      obj.Database = this;
      obj.Handle = new Handle(nextHandle++);
      obj.IdPtr = ++lastIdPtr;
      obj.ObjectId = new ObjectId(obj);
      obj.OwnerId = ownerId;
      objects[obj.Handle.Value] = obj;
      TransactionManager.Track(obj);
      ObjectAppended?.Invoke(this, new ObjectEventArgs(obj));
      return obj.ObjectId;
    }
    internal void Remove(DBObject obj)
    {
      objects.Remove(obj.Handle.Value);
      if (obj.OwnerId.Target is BlockTableRecord btr) btr.Entities.Remove(obj.ObjectId);
      else if (obj.OwnerId.Target is SymbolTable st) st.Records.Remove(obj.ObjectId);
      else if (obj.OwnerId.Target is DBDictionary d) d.RemoveId(obj.ObjectId);
      obj.MarkRemoved();
    }
    internal void OnErased(DBObject obj, bool erased) => ObjectErased?.Invoke(this, new ObjectErasedEventArgs(obj, erased));
    internal IEnumerable<DBObject> AllObjects => objects.Values;
    internal T Table<T>(ObjectId id) where T : DBObject => (T)id.Target;
    internal BlockTableRecord ModelSpace => (BlockTableRecord)Table<BlockTable>(BlockTableId)[BlockTableRecord.ModelSpace].Target;
    private ObjectId NamedEntry(string name)
    {
      var nod = Table<DBDictionary>(NamedObjectsDictionaryId);
      return nod.Contains(name) ? nod.GetAt(name) : ObjectId.Null;
    }
    internal DBDictionary NamedDictionary(string name)
    {
      var nod = Table<DBDictionary>(NamedObjectsDictionaryId);
      if (!nod.Contains(name)) nod.SetAt(name, new DBDictionary());
      return (DBDictionary)nod.GetAt(name).Target;
    }
    #endregion

    #region default drawing
    private void BuildDefault()
    {
      var nod = new DBDictionary();
      NamedObjectsDictionaryId = AddObject(nod, ObjectId.Null);
      BlockTableId = AddObject(new BlockTable(), ObjectId.Null);
      LayerTableId = AddObject(new LayerTable(), ObjectId.Null);
      LinetypeTableId = AddObject(new LinetypeTable(), ObjectId.Null);
      TextStyleTableId = AddObject(new TextStyleTable(), ObjectId.Null);
      DimStyleTableId = AddObject(new DimStyleTable(), ObjectId.Null);
      RegAppTableId = AddObject(new RegAppTable(), ObjectId.Null);
      UcsTableId = AddObject(new UcsTable(), ObjectId.Null);
      ViewTableId = AddObject(new ViewTable(), ObjectId.Null);
      ViewportTableId = AddObject(new ViewportTable(), ObjectId.Null);
      var ltt = Table<LinetypeTable>(LinetypeTableId);
      ByLayerLinetype = ltt.Add(new LinetypeTableRecord { Name = "ByLayer" });
      ByBlockLinetype = ltt.Add(new LinetypeTableRecord { Name = "ByBlock" });
      ContinuousLinetype = ltt.Add(new LinetypeTableRecord { Name = "Continuous" });
      LayerZero = Table<LayerTable>(LayerTableId).Add(new LayerTableRecord { Name = "0", Color = Color.FromColorIndex(ColorMethod.ByAci, 7), LinetypeObjectId = ContinuousLinetype });
      clayer = LayerZero;
      celtype = ByLayerLinetype;
      textstyle = Table<TextStyleTable>(TextStyleTableId).Add(new TextStyleTableRecord { Name = "Standard", FileName = "txt.shx" });
      dimstyle = Table<DimStyleTable>(DimStyleTableId).Add(new DimStyleTableRecord { Name = "Standard" });
      Table<RegAppTable>(RegAppTableId).Add(new RegAppTableRecord { Name = "ACAD" });
      Table<ViewportTable>(ViewportTableId).Add(new ViewportTableRecord { Name = "*Active" });
      nod.SetAt("ACAD_GROUP", new DBDictionary());
      nod.SetAt("ACAD_LAYOUT", new DBDictionary());
      nod.SetAt("ACAD_PLOTSETTINGS", new DBDictionary());
      nod.SetAt("ACAD_MLINESTYLE", new DBDictionary());
      var bt = Table<BlockTable>(BlockTableId);
      var ms = new BlockTableRecord { Name = BlockTableRecord.ModelSpace };
      var ps = new BlockTableRecord { Name = BlockTableRecord.PaperSpace };
      bt.Add(ms);
      bt.Add(ps);
      var layouts = NamedDictionary("ACAD_LAYOUT");
      var model = new Layout { LayoutName = "Model", TabOrder = 0 };
      layouts.SetAt("Model", model);
      model.AttachTo(ms);
      var layout1 = new Layout { LayoutName = "Layout1", TabOrder = 1 };
      layouts.SetAt("Layout1", layout1);
      layout1.AttachTo(ps);
      CurrentLayoutId = model.ObjectId;
      LayerStateManager = new LayerStateManager(this);
    }
    #endregion

    #region layouts
    private ObjectId currentLayoutId, lastPaperLayoutId;
    internal ObjectId CurrentLayoutId
    {
      get => currentLayoutId;
      set { var old = currentLayoutId; TransactionManager.OnUndo(() => currentLayoutId = old); currentLayoutId = value; if (value.Target is Layout l && !l.ModelType) lastPaperLayoutId = value; }
    }
    internal Layout CurrentLayout() => CurrentLayoutId.Target as Layout;
    internal string CurrentLayoutName() => CurrentLayout()?.LayoutName ?? "Model";
    private string FirstPaperLayout() =>
      lastPaperLayoutId.Target is Layout last && !last.IsErased ? last.LayoutName :
      Table<DBDictionary>(LayoutDictionaryId).Entries.Select(e => (Layout)e.Value.Target)
        .Where(l => !l.ModelType).OrderBy(l => l.TabOrder).Select(l => l.LayoutName).FirstOrDefault() ?? "Model";
    #endregion

    #region files
    public void SaveAs(string fileName, DwgVersion version) => SaveAs(fileName, false, version, null);
    /// <summary>
    /// This writes a one-line text file naming the version and object count, not a DWG as AutoCAD
    /// does. bBakAndRename and security are ignored.
    /// </summary>
    public void SaveAs(string fileName, bool bBakAndRename, DwgVersion version, SecurityParameters security)
    {
      var dir = Path.GetDirectoryName(Path.GetFullPath(fileName));
      if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
      File.WriteAllText(fileName, "Stand-in drawing " + version + ", " + objects.Count + " objects\n");
      Filename = fileName;
      LastSavedAsVersion = version;
    }
    public void ReadDwgFile(string fileName, FileOpenMode mode, bool allowCPConversion, string password) => ReadFile(fileName);
    public void ReadDwgFile(string fileName, FileShare share, bool allowCPConversion, string password) => ReadFile(fileName);
    /// <summary>
    /// This only checks that the file exists and records its name. Nothing is loaded, whereas
    /// AutoCAD reads the drawing's objects into this database.
    /// </summary>
    private void ReadFile(string fileName)
    {
      if (!File.Exists(fileName)) throw new Runtime.Exception(ErrorStatus.FileNotFound, fileName);
      Filename = fileName;
    }
    /// <summary>
    /// This does nothing here. AutoCAD loads every object still in the file and, when asked, closes
    /// it.
    /// </summary>
    public void CloseInput(bool closeFile) { }
    /// <summary>
    /// This adds an empty block record marked as external and never reads the file. AutoCAD loads
    /// the referenced drawing's objects into the xref block.
    /// </summary>
    public ObjectId AttachXref(string fileName, string blockName)
    {
      var btr = new BlockTableRecord { Name = blockName, PathName = fileName, IsFromExternalReference = true };
      return Table<BlockTable>(BlockTableId).Add(btr);
    }
    public XrefGraph GetHostDwgXrefGraph(bool includeGhosts) => new XrefGraph(this);
    /// <summary>Makes the xref blocks ordinary blocks of this drawing.</summary>
    public void BindXrefs(ObjectIdCollection xrefIds, bool insertBind)
    {
      foreach (ObjectId id in xrefIds)
        if (id.Target is BlockTableRecord btr) { btr.IsFromExternalReference = false; btr.PathName = ""; }
    }
    /// <summary>
    /// fileName is never opened: a bare record carrying only the name is added, and a name with *
    /// loads nothing. AutoCAD reads the definitions from the file, and a wildcard loads every
    /// match.
    /// </summary>
    public void LoadLineTypeFile(string linetypeName, string fileName)
    {
      var ltt = Table<LinetypeTable>(LinetypeTableId);
      if (linetypeName.Contains("*")) return;
      if (!ltt.Has(linetypeName)) ltt.Add(new LinetypeTableRecord { Name = linetypeName });
    }
    #endregion

    #region cloning
    /// <summary>A copy of the whole drawing: tables, blocks, model space and the paper layouts.</summary>
    public Database Wblock()
    {
      var target = new Database(true, true);
      foreach (var tableId in new[] { LayerTableId, LinetypeTableId, TextStyleTableId, DimStyleTableId, RegAppTableId, UcsTableId, ViewTableId })
        foreach (ObjectId id in Table<SymbolTable>(tableId)) target.ImportRecord(id);
      foreach (ObjectId id in Table<BlockTable>(BlockTableId))
        if (!((BlockTableRecord)id.Target).IsLayout) target.ImportRecord(id);
      foreach (ObjectId id in ModelSpace) target.AppendCopy(target.ModelSpace, (Entity)id.Target, null);
      var manager = LayoutManager.For(target);
      var paper = Table<DBDictionary>(LayoutDictionaryId).Entries.Select(e => (Layout)e.Value.Target).Where(l => !l.ModelType).OrderBy(l => l.TabOrder).ToList();
      for (int i = 0; i < paper.Count; i++)
      {
        if (i == 0) manager.RenameLayout("Layout1", paper[i].LayoutName); else manager.CreateLayout(paper[i].LayoutName);
        var copy = (Layout)manager.GetLayoutId(paper[i].LayoutName).Target;
        copy.CopyFrom(paper[i]);
        var btr = (BlockTableRecord)copy.BlockTableRecordId.Target;
        foreach (ObjectId id in (BlockTableRecord)paper[i].BlockTableRecordId.Target) target.AppendCopy(btr, (Entity)id.Target, null);
      }
      target.clayer = target.ImportRecord(clayer);
      return target;
    }
    /// <summary>A new drawing whose model space holds copies of a block's entities.</summary>
    public Database Wblock(ObjectId blockId)
    {
      var target = new Database(true, true);
      foreach (ObjectId id in (BlockTableRecord)blockId.Target) target.AppendCopy(target.ModelSpace, (Entity)id.Target, null);
      return target;
    }
    public void Wblock(Database target, ObjectIdCollection ids, Point3d basePoint, DuplicateRecordCloning cloning)
    {
      foreach (var id in ids) if (id.Target is Entity e) target.AppendCopy(target.ModelSpace, e, null);
    }
    public void WblockCloneObjects(ObjectIdCollection ids, ObjectId ownerId, IdMapping mapping, DuplicateRecordCloning cloning, bool deferTranslation) =>
      ownerId.Database.CloneInto(ids, ownerId, mapping, cloning);
    public void DeepCloneObjects(ObjectIdCollection ids, ObjectId ownerId, IdMapping mapping, bool deferTranslation) =>
      CloneInto(ids, ownerId, mapping, DuplicateRecordCloning.Ignore);
    /// <summary>Defines a block of this drawing from the model space of another.</summary>
    public ObjectId Insert(string blockName, Database source, bool preserveSourceDatabase)
    {
      var btr = new BlockTableRecord { Name = blockName };
      var id = Table<BlockTable>(BlockTableId).Add(btr);
      foreach (ObjectId e in source.ModelSpace) AppendCopy(btr, (Entity)e.Target, null);
      return id;
    }
    /// <summary>Copies the objects into an owner of this drawing (a block, a symbol table or a dictionary).</summary>
    private void CloneInto(IEnumerable<ObjectId> ids, ObjectId ownerId, IdMapping mapping, DuplicateRecordCloning cloning)
    {
      var owner = ownerId.Target;
      foreach (var id in ids)
      {
        var src = id.Target;
        if (owner is SymbolTable table && src is SymbolTableRecord rec)
        {
          if (table.Has(rec.Name) && cloning == DuplicateRecordCloning.Replace)
          {
            var old = (SymbolTableRecord)table[rec.Name].Target;
            old.CopyPropertiesFrom(rec);
            if (old is BlockTableRecord oldBtr && rec is BlockTableRecord srcBtr)
            {
              foreach (var e in oldBtr.Entities.ToList()) e.Target.Erase();
              foreach (ObjectId e in srcBtr) mapping.Add(new IdPair(e, AppendCopy(oldBtr, (Entity)e.Target, null), false));
            }
            mapping.Add(new IdPair(id, old.ObjectId));
          }
          else if (table.Has(rec.Name) && cloning != DuplicateRecordCloning.MangleName)
            mapping.Add(new IdPair(id, table[rec.Name]));
          else
            mapping.Add(new IdPair(id, ImportRecord(id, table.Has(rec.Name) ? "$0$" + rec.Name : rec.Name)));
        }
        else if (owner is BlockTableRecord btr && src is Entity ent)
          AppendCopy(btr, ent, mapping);
        else if (owner is DBDictionary dict && src != null)
        {
          var name = src.OwnerId.Target is DBDictionary sd ? sd.NameAt(id) : "*A" + id.Handle;
          if (dict.Contains(name) && cloning != DuplicateRecordCloning.Replace)
            mapping.Add(new IdPair(id, dict.GetAt(name)));
          else
            mapping.Add(new IdPair(id, dict.SetAt(name, (DBObject)src.Clone())));
        }
      }
    }
    /// <summary>
    /// Appends a copy of an entity to a block of this drawing. From another drawing its layer,
    /// text style and block definition come along by name; a block reference's attributes are copied.
    /// </summary>
    internal ObjectId AppendCopy(BlockTableRecord owner, Entity source, IdMapping mapping)
    {
      var copy = (Entity)source.Clone();
      var from = source.Database;
      if (from != null && from != this)
      {
        EnsureLayer(source.Layer, from);
        if (copy is BlockReference br) br.BlockTableRecord = ImportRecord(br.BlockTableRecord);
        if (copy is DBText t) t.TextStyleId = ImportRecord(t.TextStyleId);
        if (copy is MText m) m.TextStyleId = ImportRecord(m.TextStyleId);
      }
      var id = owner.AppendEntity(copy);
      mapping?.Add(new IdPair(source.ObjectId, id));
      if (source is BlockReference sbr)
        foreach (ObjectId a in sbr.AttributeCollection)
        {
          var att = (AttributeReference)((Entity)a.Target).Clone();
          if (from != this) att.TextStyleId = ImportRecord(att.TextStyleId);
          ((BlockReference)copy).AttributeCollection.AppendAttribute(att);
        }
      return id;
    }
    /// <summary>The record of this drawing with the same name as a record of another drawing, copied in when missing.</summary>
    internal ObjectId ImportRecord(ObjectId sourceId, string name = null)
    {
      if (!(sourceId.Target is SymbolTableRecord rec) || rec.Database == this || rec.Database == null) return sourceId;
      var table = (SymbolTable)(rec is LayerTableRecord ? LayerTableId : rec is LinetypeTableRecord ? LinetypeTableId : rec is TextStyleTableRecord ? TextStyleTableId
        : rec is DimStyleTableRecord ? DimStyleTableId : rec is RegAppTableRecord ? RegAppTableId : rec is UcsTableRecord ? UcsTableId
        : rec is ViewTableRecord ? ViewTableId : rec is BlockTableRecord ? BlockTableId : ViewportTableId).Target;
      name = name ?? rec.Name;
      if (table.Has(name)) return table[name];
      var copy = (SymbolTableRecord)rec.Clone();
      copy.Name = name;
      if (copy is LayerTableRecord l) l.LinetypeObjectId = ImportRecord(((LayerTableRecord)rec).LinetypeObjectId);
      var id = table.Add(copy);
      if (rec is BlockTableRecord srcBtr)
        foreach (ObjectId e in srcBtr) AppendCopy((BlockTableRecord)copy, (Entity)e.Target, null);
      return id;
    }
    internal void EnsureLayer(string name, Database from)
    {
      var lt = Table<LayerTable>(LayerTableId);
      if (string.IsNullOrEmpty(name) || lt.Has(name)) return;
      var src = from?.Table<LayerTable>(from.LayerTableId);
      if (src != null && from != this && src.Has(name)) ImportRecord(src[name]);
      else lt.Add(new LayerTableRecord { Name = name });
    }
    #endregion

    #region misc
    /// <summary>
    /// createIfNotFound and identifier are ignored, so an unknown handle always gives
    /// ObjectId.Null. With createIfNotFound set, AutoCAD creates an id for such a handle.
    /// </summary>
    public ObjectId GetObjectId(bool createIfNotFound, Handle handle, int identifier) =>
      objects.TryGetValue(handle.Value, out var o) ? o.ObjectId : ObjectId.Null;
    public void UpdateExt(bool bestFit)
    {
      var ext = SpaceExtents(BlockTableRecord.ModelSpace);
      if (ext != null) { Extmin = ext.Value.MinPoint; Extmax = ext.Value.MaxPoint; }
    }
    /// <summary>Extents of the entities of a space block (a layout's own paper-space viewport left out); null when there are none.</summary>
    private Extents3d? SpaceExtents(string space)
    {
      Extents3d? ext = null;
      foreach (ObjectId id in (BlockTableRecord)Table<BlockTable>(BlockTableId)[space].Target)
        if (!(id.Target is Viewport vp && vp.Number == 1) && ((Entity)id.Target).TryGetExtents(out var x)) { var e = ext ?? x; e.AddExtents(x); ext = e; }
      return ext;
    }
    public void Purge(ObjectIdCollection ids)
    {
      // A record is in use when a live entity (one whose block is not erased) or a live layer names it.
      var used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      foreach (var e in objects.Values.OfType<Entity>().Where(x => !x.IsErased && !x.OwnerId.IsErased))
      {
        used.Add(e.Layer); used.Add(e.Linetype);
        if (e is BlockReference br) used.Add(br.Name);
        if (e is DBText t && t.TextStyleId.Target is SymbolTableRecord ts) used.Add(ts.Name);
        if (e is MText m && m.TextStyleId.Target is SymbolTableRecord ms) used.Add(ms.Name);
      }
      foreach (var l in objects.Values.OfType<LayerTableRecord>().Where(x => !x.IsErased))
        if (l.LinetypeObjectId.Target is SymbolTableRecord lt) used.Add(lt.Name);
      // Any other object (a dictionary entry) is in use when the data of a live xrecord (it and its
      // owners not erased) holds its id.
      var referred = new HashSet<ObjectId>();
      foreach (var xr in objects.Values.OfType<Xrecord>().Where(o => { for (DBObject x = o; x != null; x = x.OwnerId.Target) if (x.IsErased) return false; return true; }))
        if (xr.Data != null) foreach (TypedValue tv in xr.Data) if (tv.Value is ObjectId r) referred.Add(r);
      foreach (var id in ids.ToList())
      {
        var r = id.Target as SymbolTableRecord;
        if (r == null ? referred.Contains(id) : used.Contains(r.Name) || r.ObjectId == LayerZero || r.ObjectId == clayer || r.Name.StartsWith("*") ||
            r.ObjectId == ContinuousLinetype || r.ObjectId == ByLayerLinetype || r.ObjectId == ByBlockLinetype || r.ObjectId == textstyle || r.ObjectId == dimstyle)
          ids.Remove(id);
      }
    }
    /// <summary>
    /// This does nothing here. AutoCAD erases the empty objects, such as zero-length curves or
    /// empty text, that the flags select.
    /// </summary>
    public void EraseEmptyObjects(int flags) { }
    /// <summary>Dimension styles of the drawing, the current one first.</summary>
    public ObjectIdCollection GetDimRecentStyleList() =>
      new ObjectIdCollection(new[] { dimstyle }.Concat(Table<DimStyleTable>(DimStyleTableId).Where(i => i != dimstyle)).ToArray());
    /// <summary>
    /// The style is ignored here. AutoCAD copies its dimension settings into the drawing's current
    /// dimension variables.
    /// </summary>
    public void SetDimstyleData(DimStyleTableRecord style) { }
    public new void Dispose() { base.Dispose(); }
    #endregion
  }

  /// <summary>The host's services: the working database, file search and the user-break test.</summary>
  public class HostApplicationServices
  {
    private static Database working;
    public static Database WorkingDatabase
    {
      get => working ?? (working = new Database(true, false));
      set => working = value;
    }
    public static HostApplicationServices Current { get; } = new HostApplicationServices();
    /// <summary>
    /// This always returns false, so a user break is never reported. AutoCAD returns true once the
    /// user has pressed Esc.
    /// </summary>
    public bool UserBreak() => false;
    /// <summary>
    /// Only the path as given and the application's base directory are searched. AutoCAD also
    /// searches the support file paths and the drawing's folder.
    /// </summary>
    public string FindFile(string fileName, Database database, FindFileHint hint)
    {
      if (File.Exists(fileName)) return Path.GetFullPath(fileName);
      var beside = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.GetFileName(fileName));
      if (File.Exists(beside)) return beside;
      throw new Runtime.Exception(ErrorStatus.FileNotFound, fileName);
    }
  }

  public class IdPair
  {
    internal IdPair(ObjectId key, ObjectId value, bool isPrimary = true) { Key = key; Value = value; IsPrimary = isPrimary; }
    /// <summary>True for an object the caller asked to clone, false for one cloned along with it.</summary>
    public bool IsPrimary { get; }
    public ObjectId Key { get; }
    public ObjectId Value { get; }
  }

  public class IdMapping : RXObject, IEnumerable<IdPair>
  {
    private readonly List<IdPair> pairs = new List<IdPair>();
    public void Add(IdPair pair) { pairs.RemoveAll(p => p.Key == pair.Key); pairs.Add(pair); }
    public IdPair this[ObjectId key] => pairs.FirstOrDefault(p => p.Key == key) ?? throw new Runtime.Exception(ErrorStatus.KeyNotFound);
    public bool Contains(ObjectId key) => pairs.Any(p => p.Key == key);
    public IdPair Lookup(ObjectId key) => this[key];
    public IEnumerator<IdPair> GetEnumerator() => pairs.GetEnumerator();
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => pairs.GetEnumerator();
  }
}
