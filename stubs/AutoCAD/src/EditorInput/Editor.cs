// Plain stand-in for the AutoCAD .NET API: Autodesk.AutoCAD.EditorInput.Editor, answering prompts from a queue.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.EditorInput
{
  /// <summary>
  /// The command line of a document. Every prompt takes the next entry of <see cref="Answers"/>:
  /// a string (text, keyword, file name; "" = Enter), a number, a Point3d, an ObjectId (a pick),
  /// an ObjectId[] (a selection, or for a nested pick the containers then the entity) or the
  /// string "ALL" for a selection. An empty queue answers Cancel.
  /// </summary>
  public sealed class Editor
  {
    public static Queue<object> Answers { get; } = new Queue<object>();

    internal Editor(Document document) { Document = document; }
    public Document Document { get; }
    private Database Db => Document.Database;
    public Matrix3d CurrentUserCoordinateSystem { get; set; } = Matrix3d.Identity;
    public event SelectionAddedEventHandler SelectionAdded;

    #region messages
    public void WriteMessage(string message) => Console.Write(message);
    public void WriteMessage(string message, params object[] parameter) =>
      Console.Write(parameter == null || parameter.Length == 0 ? message : string.Format(message, parameter));
    /// <summary>
    /// These three do nothing in this stub, while in AutoCAD they refresh the display.
    /// </summary>
    public void Regen() { }
    public void UpdateScreen() { }
    public void UpdateTiledViewportsFromDatabase() { }
    public PromptStatus Command(params object[] args) => RunCommand(args);
    /// <summary>Runs a command sent by the plug-in; the stand-in only echoes it.</summary>
    internal PromptStatus RunCommand(object[] args)
    {
      Console.WriteLine("Command: " + string.Join(" ", (args ?? new object[0]).Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))));
      return PromptStatus.OK;
    }
    #endregion

    #region answers
    private static bool Next(string prompt, out object answer)
    {
      if (!string.IsNullOrEmpty(prompt)) Console.Write(prompt);
      if (Answers.Count == 0) { Console.WriteLine(" *Cancel*"); answer = null; return false; }
      answer = Answers.Dequeue();
      if (!string.IsNullOrEmpty(prompt)) Console.WriteLine(" " + Describe(answer));
      return true;
    }
    private static string Describe(object a) => a is ObjectId[] ids ? ids.Length + " object(s)" : Convert.ToString(a, CultureInfo.InvariantCulture);
    private static bool TryNumber(object a, out double d)
    {
      switch (a)
      {
        case double x: d = x; return true;
        case int i: d = i; return true;
        case float f: d = f; return true;
        case long l: d = l; return true;
        case string s: return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        default: d = 0; return false;
      }
    }
    private static bool TryPoint(object a, out Point3d p)
    {
      p = default(Point3d);
      if (a is Point3d q) { p = q; return true; }
      if (a is Point2d q2) { p = new Point3d(q2.X, q2.Y, 0); return true; }
      if (a is string s)
      {
        var parts = s.Split(',');
        if (parts.Length < 2 || parts.Length > 3) return false;
        var v = new double[3];
        for (int i = 0; i < parts.Length; i++)
          if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i])) return false;
        p = new Point3d(v); return true;
      }
      return false;
    }
    private static string Prompt(PromptOptions o) =>
      o.Message + (o.AppendKeywordsToMessage && o.Keywords.Count > 0 ? " " + o.Keywords.GetDisplayString(false) : "");
    #endregion

    #region text, numbers, keywords, points
    public PromptResult GetString(string message) => GetString(new PromptStringOptions(message));
    public PromptResult GetString(PromptStringOptions options)
    {
      if (!Next(options.Message, out var a)) return new PromptResult(PromptStatus.Cancel, null);
      var s = Convert.ToString(a, CultureInfo.InvariantCulture);
      if (s == "" && options.UseDefaultValue) s = options.DefaultValue;
      if (!options.AllowSpaces && s.Contains(" ")) s = s.Substring(0, s.IndexOf(' '));
      return new PromptResult(PromptStatus.OK, s);
    }
    public PromptResult GetKeywords(string message, params string[] globalKeywords)
    {
      var o = new PromptKeywordOptions(message);
      foreach (var k in globalKeywords) o.Keywords.Add(k);
      return GetKeywords(o);
    }
    public PromptResult GetKeywords(PromptKeywordOptions options)
    {
      if (!Next(Prompt(options), out var a)) return new PromptResult(PromptStatus.Cancel, null);
      var s = Convert.ToString(a, CultureInfo.InvariantCulture);
      if (s == "")
      {
        if (!string.IsNullOrEmpty(options.Keywords.Default)) return new PromptResult(PromptStatus.OK, options.Keywords.Default);
        return new PromptResult(options.AllowNone ? PromptStatus.None : PromptStatus.Error, "");
      }
      var k = options.Keywords.Match(s);
      if (k != null) return new PromptResult(PromptStatus.OK, k);
      return options.AllowArbitraryInput ? new PromptResult(PromptStatus.OK, s) : new PromptResult(PromptStatus.Error, s);
    }
    /// <summary>Shared handling of "" (Enter) and keywords for number and point prompts.</summary>
    private static PromptStatus? Special(object a, PromptOptions o, bool allowNone, bool useDefault, out string keyword)
    {
      keyword = null;
      if (a is string s && !TryNumber(s, out _) && !TryPoint(s, out _))
      {
        if (s == "")
        {
          if (useDefault) return null;
          if (!string.IsNullOrEmpty(o.Keywords.Default)) { keyword = o.Keywords.Default; return PromptStatus.Keyword; }
          return allowNone ? PromptStatus.None : PromptStatus.Error;
        }
        keyword = o.Keywords.Match(s);
        return keyword != null ? PromptStatus.Keyword : PromptStatus.Error;
      }
      return null;
    }
    public PromptIntegerResult GetInteger(string message) => GetInteger(new PromptIntegerOptions(message));
    public PromptIntegerResult GetInteger(PromptIntegerOptions options)
    {
      if (!Next(Prompt(options), out var a)) return new PromptIntegerResult(PromptStatus.Cancel, 0);
      var st = Special(a, options, options.AllowNone, options.UseDefaultValue, out var kw);
      if (st != null) return new PromptIntegerResult(st.Value, 0, kw);
      if (a is string e && e == "") return new PromptIntegerResult(PromptStatus.OK, options.DefaultValue);
      if (!TryNumber(a, out var d) || d != Math.Floor(d)) return new PromptIntegerResult(PromptStatus.Error, 0);
      var v = (int)d;
      if (v < options.LowerLimit || v > options.UpperLimit || (!options.AllowZero && v == 0) || (!options.AllowNegative && v < 0))
        return new PromptIntegerResult(PromptStatus.Error, v);
      return new PromptIntegerResult(PromptStatus.OK, v);
    }
    public PromptDoubleResult GetDouble(string message) => GetDouble(new PromptDoubleOptions(message));
    public PromptDoubleResult GetDouble(PromptDoubleOptions options) => GetNumber(options);
    public PromptDoubleResult GetDistance(string message) => GetDistance(new PromptDistanceOptions(message));
    public PromptDoubleResult GetDistance(PromptDistanceOptions options)
    {
      if (Answers.Count > 0 && TryPoint(Answers.Peek(), out var p) && !(Answers.Peek() is string s0 && TryNumber(s0, out _)))
      {
        Next(Prompt(options), out _);
        if (options.UseBasePoint) return new PromptDoubleResult(PromptStatus.OK, options.BasePoint.DistanceTo(p));
        if (!Next("", out var second) || !TryPoint(second, out var q)) return new PromptDoubleResult(PromptStatus.Cancel, 0);
        return new PromptDoubleResult(PromptStatus.OK, p.DistanceTo(q));
      }
      return GetNumber(options);
    }
    private PromptDoubleResult GetNumber(PromptDoubleOptions options)
    {
      if (!Next(Prompt(options), out var a)) return new PromptDoubleResult(PromptStatus.Cancel, 0);
      var st = Special(a, options, options.AllowNone, options.UseDefaultValue, out var kw);
      if (st != null) return new PromptDoubleResult(st.Value, 0, kw);
      if (a is string e && e == "") return new PromptDoubleResult(PromptStatus.OK, options.DefaultValue);
      if (!TryNumber(a, out var d)) return new PromptDoubleResult(PromptStatus.Error, 0);
      if ((!options.AllowZero && d == 0) || (!options.AllowNegative && d < 0)) return new PromptDoubleResult(PromptStatus.Error, d);
      return new PromptDoubleResult(PromptStatus.OK, d);
    }
    public PromptPointResult GetPoint(string message) => GetPoint(new PromptPointOptions(message));
    public PromptPointResult GetPoint(PromptPointOptions options)
    {
      if (!Next(Prompt(options), out var a)) return new PromptPointResult(PromptStatus.Cancel, default(Point3d));
      if (TryPoint(a, out var p)) return new PromptPointResult(PromptStatus.OK, p);
      var st = Special(a, options, options.AllowNone, false, out var kw);
      return new PromptPointResult(st ?? PromptStatus.Error, default(Point3d), kw);
    }
    public PromptFileNameResult GetFileNameForOpen(string message) => GetFileNameForOpen(new PromptOpenFileOptions(message));
    public PromptFileNameResult GetFileNameForOpen(PromptOpenFileOptions options)
    {
      if (!Next(options.Message, out var a)) return new PromptFileNameResult(PromptStatus.Cancel, null);
      var s = Convert.ToString(a, CultureInfo.InvariantCulture);
      return new PromptFileNameResult(s == "" ? PromptStatus.None : PromptStatus.OK, s);
    }
    #endregion

    #region picks
    /// <summary>Entities of the layout blocks (model and paper spaces), or of the current space only.</summary>
    private IEnumerable<Entity> Entities(bool currentSpaceOnly)
    {
      var bt = (BlockTable)Db.BlockTableId.Target;
      foreach (ObjectId btrId in bt)
      {
        var btr = (BlockTableRecord)btrId.Target;
        if (!btr.IsLayout || (currentSpaceOnly && btrId != Db.CurrentSpaceId)) continue;
        foreach (ObjectId id in btr) yield return (Entity)id.Target;
      }
    }
    /// <summary>The entity of the current space nearest to a point, within one drawing unit.</summary>
    private Entity EntityAt(Point3d p)
    {
      // A hit is judged within one drawing unit, and anything that is not a curve is judged by its
      // bounding box, whereas AutoCAD tests the actual geometry under its on-screen pickbox.
      Entity best = null; double bestD = 1.0;
      foreach (var e in Entities(true))
      {
        double d;
        if (e is Curve c) d = c.GetClosestPointTo(p, false).DistanceTo(p);
        else if (e.TryGetExtents(out var x)) d = Math.Max(0, Math.Max(Math.Max(x.MinPoint.X - p.X, p.X - x.MaxPoint.X), Math.Max(x.MinPoint.Y - p.Y, p.Y - x.MaxPoint.Y)));
        else continue;
        if (d <= bestD) { bestD = d; best = e; }
      }
      return best;
    }
    private static Point3d PickPointOf(ObjectId id) =>
      id.Target is Curve c ? c.StartPoint : id.Target is Entity e && e.TryGetExtents(out var x) ? x.MinPoint + (x.MaxPoint - x.MinPoint) * 0.5 : Point3d.Origin;

    public PromptEntityResult GetEntity(string message) => GetEntity(new PromptEntityOptions(message));
    public PromptEntityResult GetEntity(PromptEntityOptions options)
    {
      while (Next(Prompt(options), out var a))
      {
        ObjectId id = ObjectId.Null; Point3d picked = default(Point3d);
        if (a is ObjectId oid) { id = oid; picked = PickPointOf(oid); }
        else if (TryPoint(a, out var p)) { id = EntityAt(p)?.ObjectId ?? ObjectId.Null; picked = p; }
        else if (a is string s)
        {
          if (s == "" && options.AllowNone) return new PromptEntityResult(PromptStatus.None, ObjectId.Null, default(Point3d));
          var kw = options.Keywords.Match(s);
          if (kw != null) return new PromptEntityResult(PromptStatus.Keyword, ObjectId.Null, default(Point3d), kw);
        }
        if (id.IsNull || id.IsErased) { Console.WriteLine("Nothing selected."); continue; }
        if (!options.Allows(id.Target)) { Console.WriteLine(options.RejectMessage); continue; }
        return new PromptEntityResult(PromptStatus.OK, id, picked);
      }
      return new PromptEntityResult(PromptStatus.Cancel, ObjectId.Null, default(Point3d));
    }
    public PromptNestedEntityResult GetNestedEntity(string message) => GetNestedEntity(new PromptNestedEntityOptions(message));
    public PromptNestedEntityResult GetNestedEntity(PromptNestedEntityOptions options)
    {
      while (Next(Prompt(options), out var a))
      {
        ObjectId[] chain = a is ObjectId[] arr ? arr : a is ObjectId one ? new[] { one } : null;
        if (chain == null && TryPoint(a, out var p)) { var e = EntityAt(p); if (e != null) chain = new[] { e.ObjectId }; }
        if (chain == null || chain.Length == 0)
        {
          if (a is string s && s == "" && options.AllowNone) return new PromptNestedEntityResult(PromptStatus.None, ObjectId.Null, default(Point3d), null, Matrix3d.Identity);
          Console.WriteLine("Nothing selected.");
          continue;
        }
        var id = chain[chain.Length - 1];
        var containers = chain.Take(chain.Length - 1).Reverse().ToArray();
        var m = Matrix3d.Identity;
        foreach (var c in chain.Take(chain.Length - 1)) if (c.Target is BlockReference br) m = m * br.BlockTransform;
        if (!options.Allows(id.Target)) { Console.WriteLine(options.RejectMessage); continue; }
        return new PromptNestedEntityResult(PromptStatus.OK, id, PickPointOf(id).TransformBy(m), containers, m);
      }
      return new PromptNestedEntityResult(PromptStatus.Cancel, ObjectId.Null, default(Point3d), null, Matrix3d.Identity);
    }
    #endregion

    #region selections
    private PromptSelectionResult Selected(IEnumerable<ObjectId> ids, SelectionFilter filter, SelectionMethod method)
    {
      var list = ids.Where(i => !i.IsNull && !i.IsErased && i.Target is Entity && (filter == null || filter.Matches((Entity)i.Target))).Distinct().ToList();
      if (list.Count == 0) return new PromptSelectionResult(PromptStatus.Error, null);
      return new PromptSelectionResult(PromptStatus.OK, new SelectionSet(list, method));
    }
    public PromptSelectionResult GetSelection() => GetSelection(new PromptSelectionOptions(), null);
    public PromptSelectionResult GetSelection(SelectionFilter filter) => GetSelection(new PromptSelectionOptions(), filter);
    public PromptSelectionResult GetSelection(PromptSelectionOptions options) => GetSelection(options, null);
    public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
    {
      if (!Next(options.MessageForAdding == "" ? "Select objects:" : options.MessageForAdding, out var a))
        return new PromptSelectionResult(PromptStatus.Cancel, null);
      IEnumerable<ObjectId> ids;
      if (a is ObjectId[] arr) ids = arr;
      else if (a is ObjectIdCollection coll) ids = coll;
      else if (a is ObjectId one) ids = new[] { one };
      else if (a is string s && s.Equals("ALL", StringComparison.OrdinalIgnoreCase)) ids = Entities(false).Select(e => e.ObjectId);
      else if (TryPoint(a, out var p)) ids = new[] { EntityAt(p)?.ObjectId ?? ObjectId.Null };
      else return new PromptSelectionResult(PromptStatus.Error, null);
      // Every object is marked PickPoint however it was chosen, unlike AutoCAD, which records the
      // actual selection method.
      var picked = ids.Select(i => new SelectedObject(i, SelectionMethod.PickPoint, IntPtr.Zero)).ToList();
      if (SelectionAdded != null)
      {
        var args = new SelectionAddedEventArgs(picked);
        SelectionAdded(this, args);
        ids = args.Result.ToList();
      }
      else ids = picked.Select(x => x.ObjectId);
      if (options.SingleOnly) ids = ids.Take(1);
      return Selected(ids, filter, SelectionMethod.PickPoint);
    }
    public PromptSelectionResult SelectAll() => SelectAll(null);
    public PromptSelectionResult SelectAll(SelectionFilter filter) => Selected(Entities(false).Select(e => e.ObjectId), filter, SelectionMethod.NonGraphical);
    /// <summary>Entities of the current space whose extents meet the polygon's bounding box.</summary>
    public PromptSelectionResult SelectCrossingPolygon(Point3dCollection polygon) => SelectCrossingPolygon(polygon, null);
    public PromptSelectionResult SelectCrossingPolygon(Point3dCollection polygon, SelectionFilter filter)
    {
      if (polygon == null || polygon.Count == 0) return new PromptSelectionResult(PromptStatus.Error, null);
      var box = Extents3d.Of(polygon);
      return Selected(Entities(true).Where(e => e.TryGetExtents(out var x) && Overlap(x, box)).Select(e => e.ObjectId), filter, SelectionMethod.Crossing);
    }
    private static bool Overlap(Extents3d e, Extents3d box) =>
      e.MinPoint.X <= box.MaxPoint.X && e.MaxPoint.X >= box.MinPoint.X && e.MinPoint.Y <= box.MaxPoint.Y && e.MaxPoint.Y >= box.MinPoint.Y;
    /// <summary>Copies of the closed curves of the current space around the point, smallest first.</summary>
    public DBObjectCollection TraceBoundary(Point3d seedPoint, bool detectIslands)
    {
      var result = new DBObjectCollection();
      // Returns at most one copy, the smallest enclosing closed curve, and ignores detectIslands;
      // AutoCAD builds the boundary from any surrounding objects and can add islands.
      var hit = Entities(true).OfType<Curve>().Where(c => c.Closed && Inside(c.Samples(), seedPoint)).OrderBy(c => c.Area).FirstOrDefault();
      if (hit != null) result.Add((DBObject)hit.Clone());
      return result;
    }
    private static bool Inside(List<Point3d> poly, Point3d p)
    {
      bool inside = false;
      for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
        if ((poly[i].Y > p.Y) != (poly[j].Y > p.Y) && p.X < (poly[j].X - poly[i].X) * (p.Y - poly[i].Y) / (poly[j].Y - poly[i].Y) + poly[i].X) inside = !inside;
      return inside;
    }
    #endregion

    #region views and spaces
    public ObjectId CurrentViewportObjectId
    {
      get
      {
        var layout = Db.CurrentLayout();
        if (layout == null || layout.ModelType) return ActiveViewportId;
        var vps = layout.GetViewports();
        return vps.Contains(floatingViewport) ? floatingViewport : vps.Count > 0 ? vps[0] : ObjectId.Null;
      }
      // The setter is empty here, unlike AutoCAD, where setting it makes that viewport current.
      set { }
    }
    public ObjectId ActiveViewportId => ((ViewportTable)Db.ViewportTableId.Target)["*Active"];
    private ObjectId floatingViewport;
    private ViewTableRecord view = new ViewTableRecord { CenterPoint = new Point2d(210, 148.5), Height = 297, Width = 420 };
    public ViewTableRecord GetCurrentView() => (ViewTableRecord)view.Clone();
    public void SetCurrentView(ViewTableRecord value) { view = (ViewTableRecord)value.Clone(); }
    public void SwitchToModelSpace()
    {
      if (Db.TileMode) return;
      var vps = Db.CurrentLayout().GetViewports();
      if (vps.Count > 1 && !vps.Contains(floatingViewport)) floatingViewport = vps[1];
    }
    public void SwitchToPaperSpace() { floatingViewport = ObjectId.Null; }
    /// <summary>Makes the viewport with this number current (1 = paper space), as setting CVPORT does.</summary>
    internal void SetCurrentViewport(int number)
    {
      var layout = Db.CurrentLayout();
      if (layout == null || layout.ModelType) return;
      floatingViewport = ObjectId.Null;
      foreach (ObjectId id in layout.GetViewports())
        if (number > 1 && ((Viewport)id.Target).Number == number) floatingViewport = id;
    }
    public void ZoomExtents() { }
    #endregion

    #region jigs
    /// <summary>
    /// Samples once and updates once, whereas AutoCAD keeps sampling as the cursor moves until the
    /// user accepts or cancels; a DrawJig's WorldDraw is never called here.
    /// </summary>
    public PromptResult Drag(Jig jig)
    {
      var prompts = new JigPrompts();
      jig.RunSampler(prompts);
      if (prompts.LastStatus != PromptStatus.OK) return new PromptResult(prompts.LastStatus, null);
      jig.RunUpdate();
      return new PromptResult(PromptStatus.OK, null);
    }
    #endregion
  }

  public enum SamplerStatus { OK = 0, NoChange = 1, Cancel = 2 }

  public abstract class Jig
  {
    protected abstract SamplerStatus Sampler(JigPrompts prompts);
    internal SamplerStatus RunSampler(JigPrompts prompts) => Sampler(prompts);
    internal virtual void RunUpdate() { }
  }

  public abstract class DrawJig : Jig
  {
    protected abstract bool WorldDraw(GraphicsInterface.WorldDraw draw);
  }

  public abstract class EntityJig : Jig
  {
    protected EntityJig(Entity entity) { Entity = entity; }
    public Entity Entity { get; }
    public Entity GetEntity() => Entity;
    protected abstract bool Update();
    internal override void RunUpdate() => Update();
  }

  public abstract class JigPromptOptions : PromptOptions
  {
    protected JigPromptOptions(string message) : base(message) { }
    public UserInputControls UserInputControls { get; set; }
    public CursorType Cursor { get; set; }
  }

  public class JigPromptPointOptions : JigPromptOptions
  {
    public JigPromptPointOptions() : base("") { }
    public JigPromptPointOptions(string message) : base(message) { }
    public Point3d BasePoint { get; set; }
    public bool UseBasePoint { get; set; }
  }

  public class JigPromptAngleOptions : JigPromptOptions
  {
    public JigPromptAngleOptions() : base("") { }
    public JigPromptAngleOptions(string message) : base(message) { }
    public Point3d BasePoint { get; set; }
    public bool UseBasePoint { get; set; }
  }


  /// <summary>Acquires drag input from the editor's answer queue.</summary>
  public class JigPrompts
  {
    internal PromptStatus LastStatus { get; private set; } = PromptStatus.OK;
    private object Take(string message)
    {
      if (!string.IsNullOrEmpty(message)) Console.Write(message);
      if (Editor.Answers.Count == 0) { Console.WriteLine(" *Cancel*"); LastStatus = PromptStatus.Cancel; return null; }
      var a = Editor.Answers.Dequeue();
      Console.WriteLine(" " + Convert.ToString(a, CultureInfo.InvariantCulture));
      LastStatus = PromptStatus.OK;
      return a;
    }
    public PromptPointResult AcquirePoint(JigPromptPointOptions options)
    {
      var a = Take(options.Message);
      if (a is Point3d p) return new PromptPointResult(PromptStatus.OK, p);
      if (a is string s && s.Split(',').Length >= 2)
      {
        var v = s.Split(',').Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
        return new PromptPointResult(PromptStatus.OK, new Point3d(v));
      }
      if (a != null) LastStatus = PromptStatus.Error;
      return new PromptPointResult(LastStatus, options.BasePoint);
    }
    /// <summary>
    /// The angle is taken straight from a queued number, not measured from the base point to the
    /// cursor as AutoCAD does.
    /// </summary>
    public PromptDoubleResult AcquireAngle(JigPromptAngleOptions options) => AcquireNumber(options.Message);
    private PromptDoubleResult AcquireNumber(string message)
    {
      var a = Take(message);
      if (a == null) return new PromptDoubleResult(PromptStatus.Cancel, 0);
      if (a is double d || (a is string s && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d))) return new PromptDoubleResult(PromptStatus.OK, d);
      LastStatus = PromptStatus.Error;
      return new PromptDoubleResult(PromptStatus.Error, 0);
    }
  }
}
