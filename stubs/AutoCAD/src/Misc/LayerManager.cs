// Plain stand-in for the AutoCAD .NET API: Autodesk.AutoCAD.LayerManager (layer filters kept as a tree).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.LayerManager
{
  public class LayerFilterTree
  {
    public LayerFilterTree() : this(new LayerFilter { Name = "All", AllowDelete = false }, null) { }
    public LayerFilterTree(LayerFilter root, LayerFilter current) { Root = root; Current = current ?? root; }
    public LayerFilter Root { get; }
    public LayerFilter Current { get; set; }
  }

  public class LayerFilterCollection : IEnumerable<LayerFilter>
  {
    private readonly List<LayerFilter> items = new List<LayerFilter>();
    public int Count => items.Count;
    public LayerFilter this[int index] => items[index];
    public void Add(LayerFilter filter) => items.Add(filter);
    public void Remove(LayerFilter filter) => items.Remove(filter);
    public IEnumerator<LayerFilter> GetEnumerator() => items.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }

  /// <summary>A named filter; its expression is tested on NAME, COLOR, LOCKED, OFF, FROZEN and LINETYPE (== and or).</summary>
  public class LayerFilter
  {
    public string Name { get; set; } = "";
    public string FilterExpression { get; set; } = "";
    public bool AllowDelete { get; set; } = true;
    public LayerFilterCollection NestedFilters { get; } = new LayerFilterCollection();
    public virtual bool Filter(LayerTableRecord layer)
    {
      if (string.IsNullOrWhiteSpace(FilterExpression)) return true;
      // Splits on " or " or " OR " only, then on " and " or " AND ", so parentheses do not group
      // terms. For example, NAME=="A*" and OFF=="False" makes the pattern ^A.*$, which matches
      // layer "Axle" ignoring case, if that layer is on.
      return FilterExpression.Split(new[] { " or ", " OR " }, StringSplitOptions.None)
        .Any(alt => alt.Split(new[] { " and ", " AND " }, StringSplitOptions.None).All(t => Term(layer, t.Trim())));
    }
    private static bool Term(LayerTableRecord l, string term)
    {
      var neg = term.Contains("!=");
      var parts = term.Split(new[] { "==", "!=" }, StringSplitOptions.None);
      // A malformed term, and an unrecognised key below, both count as a match, so such parts of
      // the expression never filter a layer out.
      if (parts.Length != 2) return true;
      var key = parts[0].Trim().ToUpperInvariant();
      var pattern = parts[1].Trim().Trim('"');
      string value;
      switch (key)
      {
        case "NAME": value = l.Name; break;
        case "COLOR": value = l.Color.ColorIndex.ToString(); break;
        case "LOCKED": value = l.IsLocked ? "True" : "False"; break;
        case "OFF": value = l.IsOff ? "True" : "False"; break;
        case "FROZEN": value = l.IsFrozen ? "True" : "False"; break;
        case "LINETYPE": value = l.LinetypeObjectId.Target is LinetypeTableRecord lt ? lt.Name : ""; break;
        default: return true;
      }
      var re = "^" + System.Text.RegularExpressions.Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
      return System.Text.RegularExpressions.Regex.IsMatch(value, re, System.Text.RegularExpressions.RegexOptions.IgnoreCase) != neg;
    }
  }

  public class LayerGroup : LayerFilter
  {
    public ObjectIdCollection LayerIds { get; } = new ObjectIdCollection();
    public override bool Filter(LayerTableRecord layer) => LayerIds.Contains(layer.ObjectId);
  }
}
