// Plain stand-in for the AutoCAD .NET API: Autodesk.AutoCAD.EditorInput prompt options and results.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
  public enum PromptStatus { None = 5000, Modeless = 5027, Other = 5028, Keyword = -5005, Cancel = -5002, Error = -5001, OK = 5100 }

  [Flags]
  public enum UserInputControls { NullResponseAccepted = 1, NoZeroResponseAccepted = 16, Accept3dCoordinates = 64 }

  public enum CursorType { RubberBand = 3 }

  public class Keyword
  {
    public Keyword(string globalName, string localName, string displayName) { GlobalName = globalName; LocalName = localName; DisplayName = displayName; }
    public string GlobalName { get; }
    public string LocalName { get; }
    public string DisplayName { get; }
    public bool Visible { get; set; } = true;
    public bool Enabled { get; set; } = true;
  }

  public class KeywordCollection : IEnumerable<Keyword>
  {
    private readonly List<Keyword> items = new List<Keyword>();
    public void Add(string globalName) => Add(globalName, globalName, globalName);
    public void Add(string globalName, string localName) => Add(globalName, localName, localName);
    public void Add(string globalName, string localName, string displayName) => items.Add(new Keyword(globalName, localName, displayName));
    public void Add(string globalName, string localName, string displayName, bool visible, bool enabled) =>
      items.Add(new Keyword(globalName, localName, displayName) { Visible = visible, Enabled = enabled });
    public void Clear() => items.Clear();
    public int Count => items.Count;
    public Keyword this[int index] => items[index];
    public string Default { get; set; }
    public string GetDisplayString(bool showNoDefault) => "[" + string.Join("/", items.Select(k => k.DisplayName)) + "]";
    /// <summary>The keyword an answer names: a whole name, else the only name it starts.</summary>
    internal string Match(string answer)
    {
      var exact = items.FirstOrDefault(k => string.Equals(k.GlobalName, answer, StringComparison.OrdinalIgnoreCase) || string.Equals(k.LocalName, answer, StringComparison.OrdinalIgnoreCase));
      if (exact != null) return exact.GlobalName;
      var starts = items.Where(k => answer.Length > 0 && k.LocalName.StartsWith(answer, StringComparison.OrdinalIgnoreCase)).ToList();
      return starts.Count == 1 ? starts[0].GlobalName : null;
    }
    public IEnumerator<Keyword> GetEnumerator() => items.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }

  public abstract class PromptOptions
  {
    protected PromptOptions(string message) { Message = message ?? ""; }
    public string Message { get; set; }
    public KeywordCollection Keywords { get; } = new KeywordCollection();
    public bool AppendKeywordsToMessage { get; set; } = true;
    public bool IsReadOnly => false;
    public void SetMessageAndKeywords(string messageAndKeywords, string globalKeywords)
    {
      var open = messageAndKeywords.IndexOf('[');
      Message = open >= 0 ? messageAndKeywords.Substring(0, open) : messageAndKeywords;
      foreach (var k in globalKeywords.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) Keywords.Add(k);
    }
  }

  public class PromptStringOptions : PromptOptions
  {
    public PromptStringOptions(string message) : base(message) { }
    public bool AllowSpaces { get; set; }
    public string DefaultValue { get; set; } = "";
    public bool UseDefaultValue { get; set; }
  }

  public class PromptKeywordOptions : PromptOptions
  {
    public PromptKeywordOptions(string message) : base(message) { }
    public PromptKeywordOptions(string messageAndKeywords, string globalKeywords) : base("") { SetMessageAndKeywords(messageAndKeywords, globalKeywords); }
    public bool AllowNone { get; set; }
    public bool AllowArbitraryInput { get; set; }
  }

  public abstract class PromptNumericalOptions : PromptOptions
  {
    protected PromptNumericalOptions(string message) : base(message) { }
    public bool AllowNone { get; set; }
    public bool AllowZero { get; set; } = true;
    public bool AllowNegative { get; set; } = true;
    public bool AllowArbitraryInput { get; set; }
    public bool UseDefaultValue { get; set; }
  }

  public class PromptIntegerOptions : PromptNumericalOptions
  {
    public PromptIntegerOptions(string message) : base(message) { }
    public PromptIntegerOptions(string message, int defaultValue, int lowerLimit, int upperLimit) : base(message)
    { DefaultValue = defaultValue; LowerLimit = lowerLimit; UpperLimit = upperLimit; UseDefaultValue = true; }
    public int DefaultValue { get; set; }
    public int LowerLimit { get; set; } = int.MinValue;
    public int UpperLimit { get; set; } = int.MaxValue;
  }

  public class PromptDoubleOptions : PromptNumericalOptions
  {
    public PromptDoubleOptions(string message) : base(message) { }
    public double DefaultValue { get; set; }
  }

  public class PromptDistanceOptions : PromptDoubleOptions
  {
    public PromptDistanceOptions(string message) : base(message) { }
    public Point3d BasePoint { get; set; }
    public bool UseBasePoint { get; set; }
    public bool UseDashedLine { get; set; }
  }


  public class PromptPointOptions : PromptOptions
  {
    public PromptPointOptions(string message) : base(message) { }
    public PromptPointOptions(string messageAndKeywords, string globalKeywords) : base("") { SetMessageAndKeywords(messageAndKeywords, globalKeywords); }
    public bool AllowNone { get; set; }
    public bool AllowArbitraryInput { get; set; }
    public Point3d BasePoint { get; set; }
    public bool UseBasePoint { get; set; }
    public bool UseDashedLine { get; set; }
  }


  public class PromptEntityOptions : PromptOptions
  {
    private readonly List<Tuple<Type, bool>> allowed = new List<Tuple<Type, bool>>();
    public PromptEntityOptions(string message) : base(message) { }
    public bool AllowNone { get; set; }
    internal string RejectMessage { get; private set; } = "";
    public void SetRejectMessage(string message) => RejectMessage = message;
    /// <summary>
    /// No check is made here. AutoCAD throws if SetRejectMessage has not been called before the
    /// first AddAllowedClass.
    /// </summary>
    public void AddAllowedClass(Type type, bool exactMatch) => allowed.Add(Tuple.Create(type, exactMatch));
    internal bool Allows(DBObject obj) =>
      allowed.Count == 0 || allowed.Any(t => t.Item2 ? obj.GetType() == t.Item1 : t.Item1.IsInstanceOfType(obj));
  }

  public class PromptNestedEntityOptions : PromptEntityOptions
  {
    public PromptNestedEntityOptions(string message) : base(message) { }
  }

  public class PromptSelectionOptions
  {
    public string MessageForAdding { get; set; } = "";
    public string MessageForRemoval { get; set; } = "";
    public bool SingleOnly { get; set; }
    public bool SinglePickInSpace { get; set; }
    public bool AllowDuplicates { get; set; }
    public bool AllowSubSelections { get; set; }
    public bool RejectObjectsOnLockedLayers { get; set; }
    public bool RejectObjectsFromNonCurrentSpace { get; set; }
    public KeywordCollection Keywords { get; } = new KeywordCollection();
  }

  public class PromptOpenFileOptions : PromptOptions
  {
    public PromptOpenFileOptions(string message) : base(message) { }
    public string Filter { get; set; } = "";
    public string InitialDirectory { get; set; } = "";
    public bool PreferCommandLine { get; set; }
    public bool SearchPath { get; set; }
  }


  public class PromptResult
  {
    internal PromptResult(PromptStatus status, string stringResult) { Status = status; StringResult = stringResult ?? ""; }
    public PromptStatus Status { get; }
    public string StringResult { get; }
    public override string ToString() => "(" + Status + "," + StringResult + ")";
  }

  public class PromptIntegerResult : PromptResult
  {
    internal PromptIntegerResult(PromptStatus status, int value, string s = null) : base(status, s) { Value = value; }
    public int Value { get; }
  }

  public class PromptDoubleResult : PromptResult
  {
    internal PromptDoubleResult(PromptStatus status, double value, string s = null) : base(status, s) { Value = value; }
    public double Value { get; }
  }

  public class PromptPointResult : PromptResult
  {
    internal PromptPointResult(PromptStatus status, Point3d value, string s = null) : base(status, s) { Value = value; }
    public Point3d Value { get; }
  }

  public class PromptEntityResult : PromptResult
  {
    internal PromptEntityResult(PromptStatus status, ObjectId id, Point3d picked, string s = null) : base(status, s) { ObjectId = id; PickedPoint = picked; }
    public ObjectId ObjectId { get; }
    public Point3d PickedPoint { get; }
  }

  public class PromptNestedEntityResult : PromptEntityResult
  {
    private readonly ObjectId[] containers;
    internal PromptNestedEntityResult(PromptStatus status, ObjectId id, Point3d picked, ObjectId[] containers, Matrix3d transform, string s = null)
      : base(status, id, picked, s) { this.containers = containers ?? new ObjectId[0]; Transform = transform; }
    public Matrix3d Transform { get; }
    public ObjectId[] GetContainers() => (ObjectId[])containers.Clone();
  }

  public class PromptSelectionResult : PromptResult
  {
    internal PromptSelectionResult(PromptStatus status, SelectionSet value) : base(status, null) { Value = value; }
    public SelectionSet Value { get; }
  }

  public class PromptFileNameResult : PromptResult
  {
    internal PromptFileNameResult(PromptStatus status, string fileName) : base(status, fileName) { }
  }

  public enum SelectionMethod { NonGraphical = 0, PickPoint = 1, Crossing = 3 }

  public class SelectedObject
  {
    /// <summary>
    /// The gsMarker argument is dropped, and there is no GraphicsSystemMarker property, which
    /// AutoCAD's SelectedObject exposes.
    /// </summary>
    public SelectedObject(ObjectId id, SelectionMethod method, IntPtr gsMarker) { ObjectId = id; SelectionMethod = method; }
    public SelectedObject(ObjectId id, SelectionMethod method, long gsMarker) : this(id, method, IntPtr.Zero) { }
    public ObjectId ObjectId { get; }
    public SelectionMethod SelectionMethod { get; }
  }

  public class SelectionSet : IEnumerable<SelectedObject>
  {
    private readonly List<SelectedObject> items;
    internal SelectionSet(IEnumerable<ObjectId> ids, SelectionMethod method) { items = ids.Select(i => new SelectedObject(i, method, IntPtr.Zero)).ToList(); }
    public int Count => items.Count;
    public SelectedObject this[int index] => items[index];
    public ObjectId[] GetObjectIds() => items.Select(i => i.ObjectId).ToArray();
    public IEnumerator<SelectedObject> GetEnumerator() => items.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }

  public delegate void SelectionAddedEventHandler(object sender, SelectionAddedEventArgs e);

  public class SelectionAddedEventArgs : EventArgs
  {
    private readonly List<SelectedObject> added;
    internal SelectionAddedEventArgs(List<SelectedObject> added) { this.added = added; }
    public SelectionSet AddedObjects => new SelectionSet(added.Select(a => a.ObjectId), SelectionMethod.NonGraphical);
    internal IEnumerable<ObjectId> Result => added.Select(a => a.ObjectId);
    public void Add(SelectedObject value) => added.Add(value);
    public void Remove(int index) => added.RemoveAt(index);
  }

  /// <summary>Picks objects by DXF group codes as a selection filter does (type, layer, block name, xdata application, ...).</summary>
  public class SelectionFilter
  {
    private readonly TypedValue[] values;
    public SelectionFilter(TypedValue[] value) { values = value ?? new TypedValue[0]; }
    internal bool Matches(Entity e)
    {
      int i = 0;
      return All(e, ref i, null);
    }
    private bool All(Entity e, ref int i, string closer)
    {
      bool ok = true;
      foreach (var r in Terms(e, ref i, closer)) ok &= r;
      return ok;
    }
    private List<bool> Terms(Entity e, ref int i, string closer)
    {
      var results = new List<bool>();
      string relation = null;
      while (i < values.Length)
      {
        var tv = values[i++];
        if (tv.TypeCode == -4)
        {
          var op = ((string)tv.Value).Trim().ToLowerInvariant();
          if (op == closer) return results;
          if (op.StartsWith("<") && op.Length > 1 && char.IsLetter(op[1]))
          {
            var name = op.Substring(1);
            var inner = Terms(e, ref i, name + ">");
            results.Add(name == "and" ? inner.All(x => x) : name == "or" ? inner.Any(x => x) : name == "xor" ? inner.Count(x => x) == 1 : !inner.All(x => x));
          }
          else relation = op;
          continue;
        }
        results.Add(Test(e, tv, relation));
        relation = null;
      }
      return results;
    }
    private static bool Test(Entity e, TypedValue tv, string relation)
    {
      switch (tv.TypeCode)
      {
        case 0: return Wildcard.Matches(DxfNames.Of(e.GetType()), tv.Value as string);
        case 8: return Wildcard.Matches(e.Layer, tv.Value as string);
        case 6: return Wildcard.Matches(e.Linetype, tv.Value as string);
        case 2: return e is BlockReference br && Wildcard.Matches(br.Name, tv.Value as string);
        case 7: return Wildcard.Matches(e is DBText t ? t.TextStyleName : e is MText m ? m.TextStyleName : "", tv.Value as string);
        case 1001: return ((string)tv.Value).Split(',').Any(app => app.Trim() == "*" ? e.XData != null : e.GetXDataForApplication(app.Trim()) != null);
        case 62: return Compare(e.ColorIndex, Convert.ToDouble(tv.Value), relation);
        case 40: return e is Circle c ? Compare(c.Radius, Convert.ToDouble(tv.Value), relation) : e is DBText dt ? Compare(dt.Height, Convert.ToDouble(tv.Value), relation) : false;
        // Only an equality test is made on a point. Any other relation, such as a per-coordinate
        // one like "<,<,*", always matches here, while AutoCAD compares each coordinate by its own
        // operator.
        case 10:
          var p = e is DBText d ? d.Position : e is BlockReference b ? b.Position : e is DBPoint pt ? pt.Position : e is Circle ci ? ci.Center : e is Line l ? l.StartPoint : e is MText mt ? mt.Location : (Point3d?)null;
          return p.HasValue && tv.Value is Point3d q && (relation == null || relation == "=" || relation == "*" ? p.Value.DistanceTo(q) <= 1e-6 : true);
        case 1: return Wildcard.Matches(e is DBText t1 ? t1.TextString : e is MText m1 ? m1.Contents : "", tv.Value as string);
        case 67: return Convert.ToInt32(tv.Value) == ((e.OwnerId.Target as BlockTableRecord)?.Name.Equals(BlockTableRecord.ModelSpace, StringComparison.OrdinalIgnoreCase) == true ? 0 : 1);
        case 410: return Wildcard.Matches(LayoutName(e), tv.Value as string);
        // Any group code not handled above matches every entity in this stub, whereas AutoCAD
        // filters on it.
        default: return true;
      }
    }
    private static string LayoutName(Entity e) => (e.OwnerId.Target as BlockTableRecord)?.LayoutId.Target is Layout l ? l.LayoutName : "";
    private static bool Compare(double a, double b, string relation)
    {
      switch (relation)
      {
        case "<": return a < b;
        case "<=": return a <= b;
        case ">": return a > b;
        case ">=": return a >= b;
        case "!=": case "/=": case "<>": return a != b;
        case "*": return true;
        // The bitwise relations "&" and "&=" fall through to plain equality here, unlike AutoCAD,
        // which tests the bits.
        default: return a == b;
      }
    }
  }

  /// <summary>AutoCAD wildcards: * ? # @ . ~ ` and comma lists, case-insensitive.</summary>
  internal static class Wildcard
  {
    public static bool Matches(string value, string pattern)
    {
      if (pattern == null) return false;
      value = value ?? "";
      foreach (var part in pattern.Split(','))
      {
        var neg = part.StartsWith("~");
        var body = neg ? part.Substring(1) : part;
        var re = "^";
        for (int i = 0; i < body.Length; i++)
        {
          var c = body[i];
          // A [...] character set is matched literally here, since '[' and ']' are escaped, while
          // AutoCAD reads it as a set of allowed characters.
          if (c == '`' && i + 1 < body.Length) re += System.Text.RegularExpressions.Regex.Escape(body[++i].ToString());
          else if (c == '*') re += ".*";
          else if (c == '?') re += ".";
          else if (c == '#') re += "[0-9]";
          else if (c == '@') re += "[A-Za-z]";
          else if (c == '.') re += "[^A-Za-z0-9]";
          else re += System.Text.RegularExpressions.Regex.Escape(c.ToString());
        }
        var hit = System.Text.RegularExpressions.Regex.IsMatch(value, re + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        if (hit != neg) return true;
      }
      return false;
    }
  }
}
