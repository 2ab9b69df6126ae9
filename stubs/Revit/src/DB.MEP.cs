// Plain stand-in for the Revit API: conduits (Autodesk.Revit.DB.Electrical) and pipes (Autodesk.Revit.DB.Plumbing).
namespace Autodesk.Revit.DB
{
    public class MEPCurve : Element
    {
        public MEPCurve(Document document, XYZ start, XYZ end, ElementId levelId) : base(document)
        {
            Location = new LocationCurve(Line.CreateBound(start, end));
            LevelId = levelId;
        }
    }
    public class MEPCurveType : ElementType { public MEPCurveType(Document document) : base(document) { } }
}

namespace Autodesk.Revit.DB.Electrical
{
    public class ConduitType : MEPCurveType { public ConduitType(Document document) : base(document) { } }

    public class Conduit : MEPCurve
    {
        public Conduit(Document document, ElementId typeId, XYZ start, XYZ end, ElementId levelId) : base(document, start, end, levelId)
        {
            this.typeId = typeId;
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Conduit);
        }
        public static Conduit Create(Document document, ElementId conduitTypeId, XYZ startPoint, XYZ endPoint, ElementId levelId) =>
            new Conduit(document, conduitTypeId, startPoint, endPoint, levelId);
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public class PipeType : MEPCurveType { public PipeType(Document document) : base(document) { } }
    public class PipingSystemType : MEPCurveType { public PipingSystemType(Document document) : base(document) { } }

    public class Pipe : MEPCurve
    {
        /// <summary>
        /// systemTypeId is ignored, so the pipe gets no piping system type, whereas Revit's
        /// Pipe.Create assigns the given piping system type to the new pipe.
        /// </summary>
        public Pipe(Document document, ElementId systemTypeId, ElementId pipeTypeId, XYZ start, XYZ end, ElementId levelId) : base(document, start, end, levelId)
        {
            typeId = pipeTypeId;
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_PipeCurves);
        }
        public static Pipe Create(Document document, ElementId systemTypeId, ElementId pipeTypeId, ElementId levelId, XYZ startPoint, XYZ endPoint) =>
            new Pipe(document, systemTypeId, pipeTypeId, startPoint, endPoint, levelId);
    }
}
