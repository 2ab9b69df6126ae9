// Plain stand-in for the AutoCAD .NET API: dictionaries, xdata values, groups and xrecords.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
  public struct DBDictionaryEntry
  {
    public DBDictionaryEntry(string key, ObjectId value) { Key = key; Value = value; }
    public string Key { get; }
    public ObjectId Value { get; }
    public static implicit operator DictionaryEntry(DBDictionaryEntry e) => new DictionaryEntry(e.Key, e.Value);
  }

  /// <summary>A named dictionary of objects; names compare without case.</summary>
  public class DBDictionary : DBObject, IEnumerable<DBDictionaryEntry>
  {
    private List<DBDictionaryEntry> entries = new List<DBDictionaryEntry>();
    internal IEnumerable<DBDictionaryEntry> Entries => entries.Where(e => !e.Value.IsErased).ToList();
    protected override void CopyLists() { entries = new List<DBDictionaryEntry>(); }
    private int IndexOf(string name) => entries.FindIndex(e => !e.Value.IsErased && string.Equals(e.Key, name, StringComparison.OrdinalIgnoreCase));
    public int Count => Entries.Count();
    public bool Contains(string name) => IndexOf(name) >= 0;
    public bool Contains(ObjectId id) => Entries.Any(e => e.Value == id);
    public ObjectId GetAt(string name)
    {
      var i = IndexOf(name);
      if (i < 0) throw new Runtime.Exception(ErrorStatus.KeyNotFound, name);
      return entries[i].Value;
    }
    public ObjectId SetAt(string name, DBObject obj)
    {
      if (Database == null) throw new Runtime.Exception(ErrorStatus.NotApplicable, "dictionary is not in a database");
      var id = obj.Database == Database && !obj.ObjectId.IsNull ? obj.ObjectId : Database.AddObject(obj, ObjectId);
      var i = IndexOf(name);
      if (i >= 0) entries[i] = new DBDictionaryEntry(name, id); else entries.Add(new DBDictionaryEntry(name, id));
      if (obj is Layout l && string.IsNullOrEmpty(l.LayoutName)) l.LayoutName = name;
      return id;
    }
    public string NameAt(ObjectId id) => entries.Where(e => e.Value == id).Select(e => e.Key).FirstOrDefault() ?? throw new Runtime.Exception(ErrorStatus.KeyNotFound);
    public ObjectId Remove(string name)
    {
      var i = IndexOf(name);
      if (i < 0) throw new Runtime.Exception(ErrorStatus.KeyNotFound, name);
      var id = entries[i].Value;
      entries.RemoveAt(i);
      return id;
    }
    public void Remove(ObjectId id) => RemoveId(id);
    internal void RemoveId(ObjectId id) => entries.RemoveAll(e => e.Value == id);
    public void SetName(string oldName, string newName)
    {
      var i = IndexOf(oldName);
      if (i < 0) throw new Runtime.Exception(ErrorStatus.KeyNotFound, oldName);
      if (Contains(newName)) throw new Runtime.Exception(ErrorStatus.DuplicateKey, newName);
      entries[i] = new DBDictionaryEntry(newName, entries[i].Value);
    }
    public IEnumerator<DBDictionaryEntry> GetEnumerator() => Entries.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }

  public enum DxfCode
  {
    Invalid = -9999, Operator = -4, Start = 0, Text = 1, XRefPath = 1, ShapeName = 2, BlockName = 2, AttributeTag = 2,
    SymbolTableName = 2, MlineStyleName = 2, SymbolTableRecordName = 2, AttributePrompt = 3, DimStyleName = 3,
    LinetypeProse = 3, TextFontFile = 3, Description = 3, DimPostString = 3, TextBigFontFile = 4, DimensionAlternativePrefixSuffix = 4,
    CurrentVPortName = 4, Handle = 5, DimensionBlock = 5, LinetypeName = 6, DimBlk1 = 6, TextStyleName = 7, DimBlk2 = 7,
    LayerName = 8, CLShapeText = 9, XCoordinate = 10, YCoordinate = 20, ZCoordinate = 30, Elevation = 38, Thickness = 39,
    Real = 40, TxtSize = 40, ViewportHeight = 40, CircleRadius = 40, TxtStyleXScale = 41, ViewWidth = 41, ViewportAspect = 41,
    TxtStylePSize = 42, ViewLensLength = 42, ViewFrontClip = 43, ViewBackClip = 44, ShapeXOffset = 44, ShapeYOffset = 45,
    ViewHeight = 45, ShapeScale = 46, PixelScale = 47, LinetypeScale = 48, DashLength = 49, MlineOffset = 49, LinetypeElement = 49,
    Angle = 50, ViewportSnapAngle = 50, ViewportTwist = 51, Visibility = 60, LayerLinetype = 61, Color = 62,
    HasSubentities = 66, ViewportVisibility = 67, ViewportActive = 68, ViewportNumber = 69, Int16 = 70, ViewMode = 71,
    TxtStyleFlags = 71, RegAppFlags = 71, CircleSides = 72, LinetypeAlign = 72, ViewportZoom = 73, LinetypePdc = 73,
    ViewportIcon = 74, ViewportSnap = 75, ViewportGrid = 76, ViewportSnapStyle = 77, ViewportSnapPair = 78,
    Int32 = 90, Subclass = 100, EmbeddedObjectStart = 101, ControlString = 102, DimVarHandle = 105, UcsOrg = 110,
    UcsOrientationX = 111, UcsOrientationY = 112, XReal = 140, ViewBrightness = 141, ViewContrast = 142, Int64 = 160,
    XInt16 = 170, NormalX = 210, NormalY = 220, NormalZ = 230, XXInt16 = 270, Int8 = 280, RenderMode = 281, Bool = 290,
    XTextString = 300, BinaryChunk = 310, ArbitraryHandle = 320, SoftPointerId = 330, HardPointerId = 340,
    SoftOwnershipId = 350, HardOwnershipId = 360, LineWeight = 370, PlotStyleNameType = 380, PlotStyleNameId = 390,
    ExtendedInt16 = 400, LayoutName = 410, ColorRgb = 420, ColorName = 430, Alpha = 440, GradientObjType = 450,
    GradientPatType = 451, GradientTintType = 452, GradientColCount = 453, GradientAngle = 460, GradientShift = 461,
    GradientTintVal = 462, GradientColVal = 463, GradientName = 470, Comment = 999,
    ExtendedDataAsciiString = 1000, ExtendedDataRegAppName = 1001, ExtendedDataControlString = 1002,
    ExtendedDataLayerName = 1003, ExtendedDataBinaryChunk = 1004, ExtendedDataHandle = 1005,
    ExtendedDataXCoordinate = 1010, ExtendedDataWorldXCoordinate = 1011, ExtendedDataWorldXDisp = 1012,
    ExtendedDataWorldXDir = 1013, ExtendedDataYCoordinate = 1020, ExtendedDataWorldYCoordinate = 1021,
    ExtendedDataWorldYDisp = 1022, ExtendedDataWorldYDir = 1023, ExtendedDataZCoordinate = 1030,
    ExtendedDataWorldZCoordinate = 1031, ExtendedDataWorldZDisp = 1032, ExtendedDataWorldZDir = 1033,
    ExtendedDataReal = 1040, ExtendedDataDist = 1041, ExtendedDataScale = 1042, ExtendedDataInteger16 = 1070,
    ExtendedDataInteger32 = 1071
  }

  public struct TypedValue
  {
    public TypedValue(int typeCode) : this(typeCode, null) { }
    public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
    public short TypeCode { get; }
    public object Value { get; }
    public override string ToString() => "(" + TypeCode + "," + Value + ")";
    public override bool Equals(object o) => o is TypedValue t && t.TypeCode == TypeCode && Equals(t.Value, Value);
    public override int GetHashCode() => TypeCode ^ (Value?.GetHashCode() ?? 0);
    public static bool operator ==(TypedValue a, TypedValue b) => a.Equals(b);
    public static bool operator !=(TypedValue a, TypedValue b) => !a.Equals(b);
  }

  public class ResultBuffer : DisposableWrapper, IEnumerable<TypedValue>
  {
    private readonly List<TypedValue> values = new List<TypedValue>();
    public ResultBuffer() { }
    public ResultBuffer(params TypedValue[] values) { this.values.AddRange(values); }
    public void Add(TypedValue value) => values.Add(value);
    public void Add(object value) => values.Add((TypedValue)value);
    public int Count => values.Count;
    public TypedValue[] AsArray() => values.ToArray();
    public ResultBufferEnumerator GetEnumerator() => new ResultBufferEnumerator(values);
    IEnumerator<TypedValue> IEnumerable<TypedValue>.GetEnumerator() => values.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => values.GetEnumerator();
    public override string ToString() => "(" + string.Join(" ", values) + ")";
  }

  public class ResultBufferEnumerator : IEnumerator<TypedValue>
  {
    private readonly List<TypedValue> values;
    private int index = -1;
    internal ResultBufferEnumerator(List<TypedValue> values) { this.values = values; }
    public TypedValue Current => values[index];
    object IEnumerator.Current => Current;
    public bool MoveNext() => ++index < values.Count;
    public void Reset() => index = -1;
    public void Dispose() { }
  }

  public class Xrecord : DBObject
  {
    public ResultBuffer Data { get; set; }
  }

  /// <summary>A named set of entities kept in the ACAD_GROUP dictionary.</summary>
  public class Group : DBObject
  {
    private List<ObjectId> members = new List<ObjectId>();
    public Group() { }
    public Group(string description, bool selectable) { Description = description; Selectable = selectable; }
    protected override void CopyLists() { members = new List<ObjectId>(members); }
    public string Description { get; set; } = "";
    public bool Selectable { get; set; } = true;
    public string Name => OwnerId.Target is DBDictionary d ? d.NameAt(ObjectId) : "";
    public bool IsAnonymous => Name.StartsWith("*");
    public void Append(ObjectId id) { if (!members.Contains(id)) members.Add(id); }
    public void Append(ObjectIdCollection ids) { foreach (ObjectId id in ids) Append(id); }
    public void InsertAt(int index, ObjectId id) => members.Insert(index, id);
    public void InsertAt(int index, ObjectIdCollection ids) => members.InsertRange(index, ids.Where(i => !members.Contains(i)));
    public void Remove(ObjectId id) => members.Remove(id);
    public void Remove(ObjectIdCollection ids) { foreach (ObjectId id in ids) members.Remove(id); }
    public void Clear() => members.Clear();
    public bool Has(Entity entity) => members.Contains(entity.ObjectId);
    public ObjectId[] GetAllEntityIds() => members.Where(id => !id.IsErased).ToArray();
  }
}
