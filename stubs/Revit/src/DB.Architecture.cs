// Plain stand-in for the Revit API: rooms, areas and room tags (Autodesk.Revit.DB.Architecture and the spatial elements of Autodesk.Revit.DB).
namespace Autodesk.Revit.DB
{
    public class SpatialElement : Element
    {
        public SpatialElement(Document document) : base(document) { }
        public string Number { get; set; } = string.Empty;
        public double Area { get; set; }
        public double Perimeter { get; set; }
        public Level Level => Document.GetElement(LevelId) as Level;
    }

    public class Area : SpatialElement
    {
        public Area(Document document) : base(document) { Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Areas); }
        public AreaScheme AreaScheme { get; set; }
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class Room : SpatialElement
    {
        public Room(Document document) : base(document) { Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Rooms); }
        internal override IEnumerable<Parameter> BuiltIns() => base.BuiltIns().Concat(new[]
        {
            new Parameter(this, BuiltInParameter.ROOM_NUMBER, StorageType.String, () => Number, v => Number = (string)v),
        });
        /// <summary>No boundary geometry: a room is the box set in Outline.</summary>
        public Outline Outline { get; set; }
        public bool IsPointInRoom(XYZ point) => Outline != null && Outline.Contains(point, 0);
    }

    /// <summary>A topography: its points only (no surface is built).</summary>
    public class TopographySurface : Element
    {
        private readonly List<XYZ> points;
        public TopographySurface(Document document, IList<XYZ> points) : base(document) { this.points = points.ToList(); }
        public IList<XYZ> GetPoints() => points.ToList();
        /// <summary>Sets the elevation of the given points (matched by position in plan).</summary>
        public void ChangePointsElevation(IList<XYZ> pointsToChange, double elevation)
        {
            for (var i = 0; i < points.Count; i++)
                if (pointsToChange.Any(p => Math.Abs(p.X - points[i].X) < 1e-9 && Math.Abs(p.Y - points[i].Y) < 1e-9))
                    points[i] = new XYZ(points[i].X, points[i].Y, elevation);
        }
    }

    /// <summary>An edit session on a topography; its changes stand once committed.</summary>
    public class TopographyEditScope : IDisposable
    {
        public TopographyEditScope(Document document, string transactionName) { }
        public ElementId Start(ElementId topoSurfaceId) => topoSurfaceId;
        public TransactionStatus Commit(IFailuresPreprocessor preprocessor) => TransactionStatus.Committed;
        public void Dispose() { }
    }

    public class RoomFilter : ElementFilter
    {
        protected override bool Test(Element e) => e is Room;
    }

    public class RoomTag : Element
    {
        public RoomTag(Document document, Room room, ElementId viewId) : base(document)
        {
            Room = room; OwnerViewId = viewId;
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_RoomTags);
        }
        public Room Room { get; }
    }
}
