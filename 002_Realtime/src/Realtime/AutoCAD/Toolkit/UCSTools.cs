using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// User coordinate system of the active drawing.
    /// </summary>
    public class UCSTools
    {
        /// <summary>
        /// Sets the current UCS to World (the identity transform).
        /// </summary>
        public static void UCS2World()
        {
            Editor ed = AcApp.DocumentManager.MdiActiveDocument.Editor;
            ed.CurrentUserCoordinateSystem = Matrix3d.Identity;
            ed.WriteMessage("\nUCS set to World.");
        }
    }
}
