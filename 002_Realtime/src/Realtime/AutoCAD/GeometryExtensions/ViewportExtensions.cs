using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Realtime.AutoCAD.GeometryExtensions
{
    /// <summary>
    /// Coordinate transforms of a paper space viewport, built from its view properties. ViewportTools
    /// maps a sheet point to model space with vp.DCS2WCS() * vp.PSDCS2DCS().
    /// </summary>
    public static class ViewportExtensions
    {
        /// <summary>
        /// Display coordinates of the viewport to world coordinates: the view plane is placed on
        /// the view direction, moved to the view target and turned back by the twist angle.
        /// </summary>
        public static Matrix3d DCS2WCS(this Viewport pVp)
        {
            return Matrix3d.Rotation(-pVp.TwistAngle, pVp.ViewDirection, pVp.ViewTarget) *
                   Matrix3d.Displacement(pVp.ViewTarget.GetAsVector()) *
                   Matrix3d.PlaneToWorld(pVp.ViewDirection);
        }

        /// <summary>
        /// Paper space display coordinates to the viewport's display coordinates: sizes are divided
        /// by the custom scale about the viewport centre, which then goes to the view centre. For example,
        /// at scale 0.01 a point 10 units right of the centre lands 1000 units right of the view
        /// centre.
        /// </summary>
        public static Matrix3d PSDCS2DCS(this Viewport pVp)
        {
            Point3d lpntViewCenter = new Point3d(pVp.ViewCenter.X, pVp.ViewCenter.Y, 0.0);
            return Matrix3d.Displacement(pVp.CenterPoint.GetVectorTo(lpntViewCenter)) *
                   Matrix3d.Scaling(1.0 / pVp.CustomScale, pVp.CenterPoint);
        }
    }
}
