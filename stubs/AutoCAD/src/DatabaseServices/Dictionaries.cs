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
    private void KeepEntries() { var old = entries.ToList(); OnUndo(() => entries = old); }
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
      KeepEntries();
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
      KeepEntries();
      entries.RemoveAt(i);
      return id;
    }
    public void Remove(ObjectId id) => RemoveId(id);
    internal void RemoveId(ObjectId id) { KeepEntries(); entries.RemoveAll(e => e.Value == id); }
    public void SetName(string oldName, string newName)
    {
      var i = IndexOf(oldName);
      if (i < 0) throw new Runtime.Exception(ErrorStatus.KeyNotFound, oldName);
      if (Contains(newName)) throw new Runtime.Exception(ErrorStatus.DuplicateKey, newName);
      KeepEntries();
      entries[i] = new DBDictionaryEntry(newName, entries[i].Value);
    }
    public IEnumerator<DBDictionaryEntry> GetEnumerator() => Entries.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }

  public enum DxfCode { Operator = -4, Start = 0, BlockName = 2, LayerName = 8, XCoordinate = 10, CircleRadius = 40, ExtendedDataAsciiString = 1000, ExtendedDataRegAppName = 1001 }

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
