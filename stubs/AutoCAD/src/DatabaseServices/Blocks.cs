// Plain stand-in for the AutoCAD .NET API: block references, attributes and viewports.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.DatabaseServices
{
  /// <summary>The attribute ids of a block reference; iterating gives ObjectIds.</summary>
  public class AttributeCollection : IEnumerable<ObjectId>
  {
    private readonly BlockReference owner;
    internal List<ObjectId> Ids = new List<ObjectId>();
    internal AttributeCollection(BlockReference owner) { this.owner = owner; }
    private List<ObjectId> Live => Ids.Where(i => !i.IsErased).ToList();
    public int Count => Live.Count;
    public ObjectId this[int index] => Live[index];
    public ObjectId AppendAttribute(AttributeReference attribute)
    {
      if (owner.Database == null) throw new Runtime.Exception(ErrorStatus.NotApplicable, "block reference is not in a database");
      var id = owner.Database.AddObject(attribute, owner.ObjectId);
      Ids.Add(id);
      return id;
    }
    public IEnumerator<ObjectId> GetEnumerator() => Live.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
  }

  public class BlockReference : Entity
  {
    public BlockReference() { AttributeCollection = new AttributeCollection(this); }
    public BlockReference(Point3d position, ObjectId blockTableRecord) : this() { Position = position; BlockTableRecord = blockTableRecord; }
    public AttributeCollection AttributeCollection { get; private set; }
    protected override void CopyLists() { AttributeCollection = new AttributeCollection(this); }
    public Point3d Position { get; set; }
    public ObjectId BlockTableRecord { get; set; }
    public double Rotation { get; set; }
    public Scale3d ScaleFactors { get; set; } = new Scale3d(1);
    public Vector3d Normal { get; set; } = Vector3d.ZAxis;
    public string Name => BlockTableRecord.Target is BlockTableRecord b ? b.Name : "";
    public bool IsDynamicBlock => BlockTableRecord.Target is BlockTableRecord b && b.IsDynamicBlock;
    /// <summary>
    /// Always the same as BlockTableRecord here; in AutoCAD, an anonymous dynamic-block instance
    /// gives the dynamic definition it came from.
    /// </summary>
    public ObjectId DynamicBlockTableRecord => BlockTableRecord;
    public Matrix3d BlockTransform
    {
      get
      {
        var origin = BlockTableRecord.Target is BlockTableRecord b ? b.Origin : Point3d.Origin;
        var s = ScaleFactors;
        var scale = new Matrix3d(new[] { s.X, 0, 0, 0, 0, s.Y, 0, 0, 0, 0, s.Z, 0, 0, 0, 0, 1.0 });
        return Matrix3d.Displacement(Position.GetAsVector()) * Matrix3d.Rotation(Rotation, Normal, Point3d.Origin) * scale * Matrix3d.Displacement(-origin.GetAsVector());
      }
      set
      {
        var o = Point3d.Origin.TransformBy(value);
        var x = Vector3d.XAxis.TransformBy(value);
        var y = Vector3d.YAxis.TransformBy(value);
        var z = Vector3d.ZAxis.TransformBy(value);
        Position = o;
        Rotation = Math.Atan2(x.Y, x.X);
        ScaleFactors = new Scale3d(x.Length, y.Length, z.Length);
      }
    }
    private IEnumerable<Entity> DefinitionEntities() =>
      BlockTableRecord.Target is BlockTableRecord b ? b.Select(id => (Entity)id.Target) : Enumerable.Empty<Entity>();
    internal override IEnumerable<Point3d> ExtentPoints()
    {
      var m = BlockTransform;
      var pts = new List<Point3d>();
      foreach (var e in DefinitionEntities())
      {
        if (e is AttributeDefinition) continue;
        if (e.TryGetExtents(out var x)) { x.TransformBy(m); pts.Add(x.MinPoint); pts.Add(x.MaxPoint); }
      }
      foreach (ObjectId id in AttributeCollection)
        if (((Entity)id.Target).TryGetExtents(out var x)) { pts.Add(x.MinPoint); pts.Add(x.MaxPoint); }
      if (pts.Count == 0) pts.Add(Position);
      return pts;
    }
    internal override void Transform(Matrix3d m)
    {
      BlockTransform = m * BlockTransform;
      foreach (ObjectId id in AttributeCollection) ((Entity)id.Target).TransformBy(m);
    }
    /// <summary>Copies of the definition's entities placed by the block transform (attribute definitions left out).</summary>
    internal override IEnumerable<Entity> ExplodePieces()
    {
      var m = BlockTransform;
      var list = new List<Entity>();
      foreach (var e in DefinitionEntities())
      {
        if (e is AttributeDefinition ad && !ad.Constant) continue;
        var copy = (Entity)e.Clone();
        copy.Transform(m);
        list.Add(copy);
      }
      return list;
    }
    public void ExplodeToOwnerSpace()
    {
      var owner = (BlockTableRecord)OwnerId.Target;
      foreach (var e in ExplodePieces()) owner.AppendEntity(e);
    }
  }




  /// <summary>A paper-space viewport showing model space at a scale.</summary>
  public class Viewport : Entity
  {
    private List<ObjectId> frozen = new List<ObjectId>();
    protected override void CopyLists() { frozen = new List<ObjectId>(frozen); }
    public Point3d CenterPoint { get; set; }
    public double Width { get; set; } = 100;
    public double Height { get; set; } = 100;
    public Point2d ViewCenter { get; set; }
    public double ViewHeight { get; set; } = 100;
    public Point3d ViewTarget { get; set; }
    public Vector3d ViewDirection { get; set; } = Vector3d.ZAxis;
    public double TwistAngle { get; set; }
    public double CustomScale { get => Height == 0 ? 1 : Height / ViewHeight; set { if (value != 0) ViewHeight = Height / value; } }
    public int Number { get; set; } = -1;
    public bool On { get; set; } = true;
    public bool Locked { get; set; }
    public bool NonRectClipOn { get; set; }
    public ObjectId NonRectClipEntityId { get; set; }
    /// <summary>
    /// Does nothing here; in AutoCAD it updates the viewport's display.
    /// </summary>
    public void UpdateDisplay() { }
    /// <summary>Numbers a new viewport after those already in its layout (the paper-space viewport is 1).</summary>
    internal override void Appended()
    {
      base.Appended();
      if (Number <= 0 && OwnerId.Target is BlockTableRecord btr) Number = 1 + btr.Select(id => id.Target).OfType<Viewport>().Where(v => v != this).Select(v => v.Number).Concat(new[] { 1 }).Max();
    }
    /// <summary>
    /// Both UCS setters do nothing here, so no UCS is kept on the viewport; in AutoCAD they set the
    /// viewport's UCS.
    /// </summary>
    public void SetUcs(Point3d origin, Vector3d xAxis, Vector3d yAxis) { }
    public void SetUcsToWorld() { }
    public void FreezeLayersInViewport(IEnumerator layerIds) { while (layerIds.MoveNext()) { var id = (ObjectId)layerIds.Current; if (!frozen.Contains(id)) frozen.Add(id); } }
    public void ThawLayersInViewport(IEnumerator layerIds) { while (layerIds.MoveNext()) frozen.Remove((ObjectId)layerIds.Current); }
    public bool IsLayerFrozenInViewport(ObjectId layerId) => frozen.Contains(layerId);
    public ObjectIdCollection GetFrozenLayers() => new ObjectIdCollection(frozen.ToArray());
    internal override IEnumerable<Point3d> ExtentPoints() =>
      new[] { CenterPoint - new Vector3d(Width / 2, Height / 2, 0), CenterPoint + new Vector3d(Width / 2, Height / 2, 0) };
    /// <summary>The four corners.</summary>
    internal override IEnumerable<Point3d> GripPoints() =>
      new[] { -1, 1 }.SelectMany(y => new[] { -1, 1 }.Select(x => CenterPoint + new Vector3d(x * Width / 2, y * Height / 2, 0)));
    internal override void Transform(Matrix3d m)
    {
      var c = CenterPoint.TransformBy(m);
      var s = Vector3d.XAxis.TransformBy(m).Length;
      CenterPoint = c; Width *= s; Height *= s;
    }
  }
}
