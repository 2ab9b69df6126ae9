// Plain stand-in for the AutoCAD .NET API: DXF names of the stand-in's object types.
using System;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.DatabaseServices
{
  internal static class DxfNames
  {
    private static readonly Dictionary<Type, string> names = new Dictionary<Type, string>
    {
      { typeof(Line), "LINE" }, { typeof(Circle), "CIRCLE" }, { typeof(Arc), "ARC" }, { typeof(Polyline), "LWPOLYLINE" },
      { typeof(Polyline2d), "POLYLINE" }, { typeof(Polyline3d), "POLYLINE" }, { typeof(PolyFaceMesh), "POLYLINE" },
      { typeof(DBText), "TEXT" }, { typeof(MText), "MTEXT" }, { typeof(BlockReference), "INSERT" },
      { typeof(AttributeDefinition), "ATTDEF" }, { typeof(AttributeReference), "ATTRIB" }, { typeof(Viewport), "VIEWPORT" },
      { typeof(DBPoint), "POINT" }, { typeof(Solid3d), "3DSOLID" }, { typeof(Region), "REGION" }, { typeof(Dimension), "DIMENSION" },
      { typeof(Leader), "LEADER" }, { typeof(MLeader), "MULTILEADER" },
      { typeof(Ellipse), "ELLIPSE" }, { typeof(Spline), "SPLINE" }, { typeof(RasterImage), "IMAGE" }, { typeof(Face), "3DFACE" },
      { typeof(Mline), "MLINE" }, { typeof(Hatch), "HATCH" }, { typeof(Vertex2d), "VERTEX" }, { typeof(PolylineVertex3d), "VERTEX" },
      { typeof(Group), "GROUP" }, { typeof(Layout), "LAYOUT" }, { typeof(DBDictionary), "DICTIONARY" }, { typeof(Xrecord), "XRECORD" },
      { typeof(RasterImageDef), "IMAGEDEF" }, { typeof(BlockTableRecord), "BLOCK_RECORD" }, { typeof(LayerTableRecord), "LAYER" },
    };
    public static string Of(Type type)
    {
      for (var t = type; t != null; t = t.BaseType)
        if (names.TryGetValue(t, out var n)) return n;
      return type.Name.ToUpperInvariant();
    }
  }
}
