// Plain stand-in for the AutoCAD .NET API: the external-reference graph of a database.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
  public enum XrefStatus { NotAnXref = 0, Resolved = 1, Unloaded = 2, Unreferenced = 3, FileNotFound = 4, Unresolved = 5 }

  public class GraphNode
  {
    internal readonly List<GraphNode> OutNodes = new List<GraphNode>();
    internal readonly List<GraphNode> InNodes = new List<GraphNode>();
    public int NumOut => OutNodes.Count;
    public int NumIn => InNodes.Count;
    public GraphNode Out(int index) => OutNodes[index];
    public GraphNode In(int index) => InNodes[index];
  }

  public class XrefGraphNode : GraphNode
  {
    internal XrefGraphNode(string name, ObjectId btrId, XrefStatus status) { Name = name; BlockTableRecordId = btrId; XrefStatus = status; }
    public string Name { get; }
    public ObjectId BlockTableRecordId { get; }
    public XrefStatus XrefStatus { get; }
  }

  /// <summary>The host drawing and one node per xref block it holds.</summary>
  public class XrefGraph
  {
    private readonly List<XrefGraphNode> nodes = new List<XrefGraphNode>();
    /// <summary>
    /// Only xref blocks held directly by the host are added, and each is either Resolved or
    /// FileNotFound; AutoCAD also lists nested xrefs and reports unloaded ones.
    /// </summary>
    internal XrefGraph(Database db)
    {
      var host = new XrefGraphNode(Path.GetFileNameWithoutExtension(db.Filename), ObjectId.Null, XrefStatus.NotAnXref);
      nodes.Add(host);
      foreach (ObjectId id in (BlockTable)db.BlockTableId.Target)
      {
        var btr = (BlockTableRecord)id.Target;
        if (!btr.IsFromExternalReference) continue;
        var node = new XrefGraphNode(btr.Name, id, btr.IsResolved ? XrefStatus.Resolved : XrefStatus.FileNotFound);
        host.OutNodes.Add(node);
        node.InNodes.Add(host);
        nodes.Add(node);
      }
    }
    public int NumNodes => nodes.Count;
    public XrefGraphNode HostDrawing => nodes[0];
    public XrefGraphNode GetXrefNode(int index) => nodes[index];
    public XrefGraphNode GetXrefNode(string name) => nodes.FirstOrDefault(n => n.Name == name);
  }
}
