// Plain stand-in for the AutoCAD .NET API: Autodesk.AutoCAD.DatabaseServices (ids, objects, transactions).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
  public enum OpenMode { ForRead = 0, ForWrite = 1, ForNotify = 2 }

  public struct Handle : IComparable<Handle>
  {
    public Handle(long value) { Value = value; }
    public long Value { get; }
    public int CompareTo(Handle other) => Value.CompareTo(other.Value);
    public static bool operator ==(Handle a, Handle b) => a.Value == b.Value;
    public static bool operator !=(Handle a, Handle b) => a.Value != b.Value;
    public override bool Equals(object o) => o is Handle h && h.Value == Value;
    public override int GetHashCode() => Value.GetHashCode();
    public override string ToString() => Value.ToString("X");
  }

  /// <summary>Refers to an object of a stand-in database; equal when it names the same object.</summary>
  public struct ObjectId : IComparable<ObjectId>
  {
    internal readonly DBObject Target;
    internal ObjectId(DBObject target) { Target = target; }
    public static ObjectId Null => default(ObjectId);
    public bool IsNull => Target == null;
    public bool IsValid => Target != null;
    public bool IsErased => Target != null && Target.IsErased;
    public Database Database => Target?.Database;
    public Handle Handle => Target?.Handle ?? default(Handle);
    /// <summary>The object's own pointer, unique in the session (what field codes name an object by).</summary>
    public IntPtr OldIdPtr => Target == null ? IntPtr.Zero : new IntPtr(Target.IdPtr);
    public RXClass ObjectClass => Target == null ? null : RXClass.GetClass(Target.GetType());
    public DBObject GetObject(OpenMode mode) => GetObject(mode, false, false);
    public DBObject GetObject(OpenMode mode, bool openErased) => GetObject(mode, openErased, false);
    /// <summary>
    /// Returns the target with no transaction needed and forceOpenOnLockedLayer ignored. AutoCAD's
    /// ObjectId.GetObject needs a top transaction, and it throws eOnLockedLayer when an entity on a
    /// locked layer is opened for write without that flag.
    /// </summary>
    public DBObject GetObject(OpenMode mode, bool openErased, bool forceOpenOnLockedLayer)
    {
      if (Target == null) throw new Runtime.Exception(ErrorStatus.NullObjectId);
      if (Target.IsErased && !openErased) throw new Runtime.Exception(ErrorStatus.WasErased);
      Target.OpenedFor = mode;
      return Target;
    }
    /// <summary>
    /// These overloads behave like GetObject and keep no open state. In AutoCAD, Open works outside
    /// transactions and the object stays open until Close or Dispose.
    /// </summary>
    public DBObject Open(OpenMode mode) => GetObject(mode);
    public DBObject Open(OpenMode mode, bool openErased) => GetObject(mode, openErased);
    public DBObject Open(OpenMode mode, bool openErased, bool forceOpenOnLockedLayer) => GetObject(mode, openErased);
    public int CompareTo(ObjectId other) => Handle.CompareTo(other.Handle);
    public static bool operator ==(ObjectId a, ObjectId b) => ReferenceEquals(a.Target, b.Target);
    public static bool operator !=(ObjectId a, ObjectId b) => !ReferenceEquals(a.Target, b.Target);
    public static bool operator <(ObjectId a, ObjectId b) => a.CompareTo(b) < 0;
    public static bool operator >(ObjectId a, ObjectId b) => a.CompareTo(b) > 0;
    public override bool Equals(object o) => o is ObjectId id && id == this;
    public override int GetHashCode() => Target == null ? 0 : Target.GetHashCode();
    public override string ToString() => "(" + (Target == null ? "0" : Target.Handle.Value.ToString()) + ")";
  }

  public class ObjectIdCollection : IList<ObjectId>, IList
  {
    private readonly List<ObjectId> items = new List<ObjectId>();
    public ObjectIdCollection() { }
    public ObjectIdCollection(ObjectId[] ids) { items.AddRange(ids); }
    public int Count => items.Count;
    public bool IsReadOnly => false;
    public ObjectId this[int index] { get => items[index]; set => items[index] = value; }
    public int Add(ObjectId id) { items.Add(id); return items.Count - 1; }
    void ICollection<ObjectId>.Add(ObjectId id) => items.Add(id);
    public void AddRange(IEnumerable<ObjectId> ids) => items.AddRange(ids);
    public bool Contains(ObjectId id) => items.Contains(id);
    public int IndexOf(ObjectId id) => items.IndexOf(id);
    public void Insert(int index, ObjectId id) => items.Insert(index, id);
    public bool Remove(ObjectId id) => items.Remove(id);
    public void RemoveAt(int index) => items.RemoveAt(index);
    public void Clear() => items.Clear();
    public void CopyTo(ObjectId[] array, int index) => items.CopyTo(array, index);
    public IEnumerator<ObjectId> GetEnumerator() => items.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    public void Dispose() { }
    bool IList.IsFixedSize => false;
    bool ICollection.IsSynchronized => false;
    object ICollection.SyncRoot => items;
    object IList.this[int index] { get => items[index]; set => items[index] = (ObjectId)value; }
    int IList.Add(object value) => Add((ObjectId)value);
    bool IList.Contains(object value) => value is ObjectId id && Contains(id);
    int IList.IndexOf(object value) => value is ObjectId id ? IndexOf(id) : -1;
    void IList.Insert(int index, object value) => Insert(index, (ObjectId)value);
    void IList.Remove(object value) { if (value is ObjectId id) Remove(id); }
    void ICollection.CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
  }

  public class DBObjectCollection : List<DBObject>, IDisposable
  {
    public new int Add(DBObject obj) { base.Add(obj); return Count - 1; }
    public void Dispose() { }
  }

  public delegate void ObjectEventHandler(object sender, ObjectEventArgs e);
  public delegate void ObjectErasedEventHandler(object sender, ObjectErasedEventArgs e);
  public class ObjectEventArgs : EventArgs
  {
    public ObjectEventArgs(DBObject obj) { DBObject = obj; }
    public DBObject DBObject { get; }
  }
  public class ObjectErasedEventArgs : ObjectEventArgs
  {
    public ObjectErasedEventArgs(DBObject obj, bool erased) : base(obj) { Erased = erased; }
    public bool Erased { get; }
  }

  /// <summary>Base of every database object: identity, owner, erase flag, xdata and extension dictionary.</summary>
  public abstract class DBObject : GraphicsInterface.Drawable
  {
    private ResultBuffer xdata;
    /// <summary>
    /// This value is only recorded and nothing here checks it. AutoCAD throws eNotOpenForWrite when
    /// an object opened for read is modified.
    /// </summary>
    internal OpenMode OpenedFor = OpenMode.ForWrite;
    public ObjectId ObjectId { get; internal set; }
    public ObjectId OwnerId { get; internal set; }
    public Database Database { get; internal set; }
    public Handle Handle { get; internal set; }
    internal long IdPtr;
    public override ObjectId Id => ObjectId;
    public bool IsErased { get; private set; }
    public bool IsNewObject { get; internal set; } = true;
    public bool IsWriteEnabled => OpenedFor == OpenMode.ForWrite;
    public ObjectId ExtensionDictionary { get; private set; }
    public event ObjectErasedEventHandler Erased;
    public event EventHandler Modified;

    public void Erase() => Erase(true);
    public virtual void Erase(bool erasing)
    {
      if (IsErased == erasing) return;
      OnUndo(() => IsErased = !erasing);
      IsErased = erasing;
      Erased?.Invoke(this, new ObjectErasedEventArgs(this, erasing));
      Database?.OnErased(this, erasing);
    }
    /// <summary>Leaves the ids of an object taken out of its database (an aborted addition) erased.</summary>
    internal void MarkRemoved() => IsErased = true;
    /// <summary>Gives the top transaction the way back from a change about to be made.</summary>
    internal void OnUndo(Action restore) => Database?.TransactionManager.OnUndo(restore);
    public void UpgradeOpen() { OpenedFor = OpenMode.ForWrite; }
    public void DowngradeOpen() { OpenedFor = OpenMode.ForRead; }
    /// <summary>
    /// Both methods are empty here. In AutoCAD, Close ends an Open, and Cancel ends it and also
    /// discards the changes made since.
    /// </summary>
    public void Close() { }
    public void Cancel() { }
    public void RecordGraphicsModified(bool setModified) { Modified?.Invoke(this, EventArgs.Empty); }

    /// <summary>Extended data: groups each starting with a 1001 application name.</summary>
    public ResultBuffer XData
    {
      get => xdata == null || xdata.Count == 0 ? null : new ResultBuffer(xdata.AsArray());
      // Any application name is accepted here. AutoCAD throws eRegappIdNotFound when the name is
      // not in the RegAppTable.
      set
      {
        if (value == null) return;
        var groups = SplitXData(xdata);
        foreach (var g in SplitXData(value))
        {
          groups.RemoveAll(x => string.Equals((string)x[0].Value, (string)g[0].Value, StringComparison.OrdinalIgnoreCase));
          if (g.Count > 1) groups.Add(g);
        }
        xdata = new ResultBuffer(groups.SelectMany(x => x).ToArray());
      }
    }
    private static List<List<TypedValue>> SplitXData(ResultBuffer rb)
    {
      var groups = new List<List<TypedValue>>();
      if (rb == null) return groups;
      foreach (TypedValue tv in rb)
      {
        if (tv.TypeCode == (short)DxfCode.ExtendedDataRegAppName) groups.Add(new List<TypedValue> { tv });
        else if (groups.Count > 0) groups[groups.Count - 1].Add(tv);
      }
      return groups;
    }
    public ResultBuffer GetXDataForApplication(string applicationName)
    {
      var g = SplitXData(xdata).FirstOrDefault(x => string.Equals((string)x[0].Value, applicationName, StringComparison.OrdinalIgnoreCase));
      return g == null ? null : new ResultBuffer(g.ToArray());
    }
    public void CreateExtensionDictionary()
    {
      if (!ExtensionDictionary.IsNull) return;
      var dict = new DBDictionary();
      if (Database != null) Database.AddObject(dict, ObjectId);
      ExtensionDictionary = dict.ObjectId;
    }
    /// <summary>Objects that refer to this one: groups holding it, images using it.</summary>
    public ObjectIdCollection GetPersistentReactorIds()
    {
      var ids = new ObjectIdCollection();
      if (Database == null) return ids;
      foreach (var o in Database.AllObjects.Where(x => !x.IsErased))
        if ((o is Group g && g.GetAllEntityIds().Contains(ObjectId)) || (o is RasterImage r && r.ImageDefId == ObjectId)) ids.Add(o.ObjectId);
      return ids;
    }
    /// <summary>Attaches a field to the object, kept in its extension dictionary.</summary>
    public ObjectId SetField(Field field)
    {
      CreateExtensionDictionary();
      var dict = (DBDictionary)ExtensionDictionary.Target;
      if (dict == null) return ObjectId.Null;
      var id = dict.SetAt("ACAD_FIELD", field);
      if (this is MText m) m.Contents = field.GetStringValue();
      else if (this is DBText t) t.TextString = field.GetStringValue();
      return id;
    }

    public virtual object Clone()
    {
      var copy = (DBObject)MemberwiseClone();
      copy.ObjectId = ObjectId.Null;
      copy.OwnerId = ObjectId.Null;
      copy.Database = null;
      copy.Handle = default(Handle);
      copy.IsErased = false;
      copy.IsNewObject = true;
      copy.ExtensionDictionary = ObjectId.Null;
      copy.Erased = null;
      copy.Modified = null;
      copy.xdata = xdata == null ? null : new ResultBuffer(xdata.AsArray());
      copy.CopyLists();
      return copy;
    }
    /// <summary>Copies the settable properties of an object of the same type.</summary>
    public virtual void CopyFrom(RXObject source)
    {
      if (source == null || source.GetType() != GetType()) throw new Runtime.Exception(ErrorStatus.WrongObjectType);
      foreach (var p in GetType().GetProperties())
        if (p.DeclaringType != typeof(DBObject) && p.CanRead && p.CanWrite && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0)
          p.SetValue(this, p.GetValue(source));
    }
    /// <summary>Gives a clone its own copies of the lists it holds.</summary>
    protected virtual void CopyLists() { }
  }

  /// <summary>One transaction of a database; aborting undoes its changes and removes the objects it added.</summary>
  public class Transaction : RXObject, IDisposable
  {
    private readonly TransactionManager manager;
    private readonly List<DBObject> added = new List<DBObject>();
    private readonly List<Action> undo = new List<Action>();
    private bool done, aborting;
    internal Transaction(TransactionManager manager) { this.manager = manager; }
    public TransactionManager TransactionManager => manager;
    public DBObject GetObject(ObjectId id, OpenMode mode) => id.GetObject(mode, false);
    public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) => id.GetObject(mode, openErased);
    public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased, bool forceOpenOnLockedLayer) => id.GetObject(mode, openErased);
    public void AddNewlyCreatedDBObject(DBObject obj, bool add)
    {
      if (obj == null) throw new ArgumentNullException(nameof(obj));
      if (!add) added.Remove(obj); else if (!added.Contains(obj)) added.Add(obj);
    }
    internal void Track(DBObject obj) { if (!added.Contains(obj)) added.Add(obj); }
    internal void OnUndo(Action restore) { if (!aborting) undo.Add(restore); }
    public void Commit()
    {
      foreach (var o in added) o.IsNewObject = false;
      added.Clear();
      undo.Clear();
      End();
    }
    public void Abort()
    {
      aborting = true;
      for (int i = undo.Count - 1; i >= 0; i--) undo[i]();
      undo.Clear();
      foreach (var o in added) o.Database?.Remove(o);
      added.Clear();
      End();
    }
    private void End()
    {
      if (done) return;
      done = true;
      manager.Pop(this);
    }
    public new void Dispose()
    {
      if (!done) Abort();
      base.Dispose();
    }
  }

  public class TransactionManager : RXObject
  {
    private readonly List<Transaction> stack = new List<Transaction>();
    internal TransactionManager(Database db) { Database = db; }
    internal Database Database { get; }
    public Transaction TopTransaction => stack.Count == 0 ? null : stack[stack.Count - 1];
    public Transaction StartTransaction() { var t = new Transaction(this); stack.Add(t); return t; }
    internal void Pop(Transaction t) { stack.Remove(t); }
    internal void Track(DBObject o) => TopTransaction?.Track(o);
    internal void OnUndo(Action restore) => TopTransaction?.OnUndo(restore);
    public DBObject GetObject(ObjectId id, OpenMode mode) => id.GetObject(mode, false);
    public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased) => id.GetObject(mode, openErased);
    public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased, bool forceOpenOnLockedLayer) => id.GetObject(mode, openErased);
    public void AddNewlyCreatedDBObject(DBObject obj, bool add) => TopTransaction?.AddNewlyCreatedDBObject(obj, add);
    /// <summary>
    /// These are no-ops here. In AutoCAD they queue pending entity graphics and push them to the
    /// screen.
    /// </summary>
    public void QueueForGraphicsFlush() { }
    public void FlushGraphics() { }
    public void EnableGraphicsFlush(bool enable) { }
  }
}
