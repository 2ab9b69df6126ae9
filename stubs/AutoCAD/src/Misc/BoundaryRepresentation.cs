// Plain stand-in for the AutoCAD .NET API: Autodesk.AutoCAD.BoundaryRepresentation (a box mesh of the entity's extents).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.BoundaryRepresentation
{
  public class Brep : IDisposable
  {
    public Brep(Entity entity) { Entity = entity; }
    internal Entity Entity { get; }
    public void Dispose() { }
  }

  public class Mesh2dControl : IDisposable
  {
    public double MaxNodeSpacing { get; set; }
    public int MaxSubdivisions { get; set; }
    public void Dispose() { }
  }

  public class Mesh2dFilter : IDisposable
  {
    internal readonly List<Brep> Breps = new List<Brep>();
    /// <summary>
    /// The control is ignored here. Its MaxNodeSpacing and MaxSubdivisions never change the result,
    /// whereas AutoCAD's mesher applies them to the real faces of the Brep.
    /// </summary>
    public void Insert(Brep brep, Mesh2dControl control) => Breps.Add(brep);
    public void Dispose() { }
  }

  public class Node : IDisposable
  {
    internal Node(Point3d point) { Point = point; }
    public Point3d Point { get; }
    public void Dispose() { }
  }

  public class Element2d : IDisposable
  {
    internal Element2d(IEnumerable<Point3d> points) { Nodes = points.Select(p => new Node(p)).ToList(); }
    public IEnumerable<Node> Nodes { get; }
    public void Dispose() { }
  }

  /// <summary>Two triangles per face of each entity's bounding box.</summary>
  public class Mesh2d : IDisposable
  {
    /// <summary>
    /// Each entity with extents always gives twelve triangles, whatever its shape.
    /// </summary>
    public Mesh2d(Mesh2dFilter filter)
    {
      var list = new List<Element2d>();
      foreach (var b in filter.Breps)
      {
        if (!b.Entity.TryGetExtents(out var e)) continue;
        var c = e.Corners().ToArray();
        int[][] faces = { new[] { 0, 1, 3, 2 }, new[] { 4, 6, 7, 5 }, new[] { 0, 4, 5, 1 }, new[] { 2, 3, 7, 6 }, new[] { 0, 2, 6, 4 }, new[] { 1, 5, 7, 3 } };
        foreach (var f in faces)
        {
          list.Add(new Element2d(new[] { c[f[0]], c[f[1]], c[f[2]] }));
          list.Add(new Element2d(new[] { c[f[0]], c[f[2]], c[f[3]] }));
        }
      }
      Element2ds = list;
    }
    public IEnumerable<Element2d> Element2ds { get; }
    public void Dispose() { }
  }
}
