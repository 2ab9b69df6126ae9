using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace Realtime.Common.Toolkit
{
    /// <summary>
    /// One line of a space frame: its start and end points.
    /// </summary>
    public class ObjectPoint
    {
        public ObjectPoint(Point3D pStartPoint, Point3D pEndPoint)
        {
            StartPoint = pStartPoint;
            EndPoint = pEndPoint;
        }

        /// <summary>The line's start point.</summary>
        public Point3D StartPoint { get; }

        /// <summary>The line's end point.</summary>
        public Point3D EndPoint { get; }
    }

    /// <summary>
    /// The lines of a space frame, in the order read.
    /// </summary>
    public class ObjectPoints : List<ObjectPoint>
    {
    }
}
