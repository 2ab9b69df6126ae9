/*
 * Holds one entity's integer id, handle, type name, start point and end point. These are set only
 * through the constructor and exposed read-only. Instances compare by handle string.
 */
using System;
using Autodesk.AutoCAD.Geometry;

namespace Realtime.AutoCAD.Toolkit
{
    public class ObjectPoint : IComparable<ObjectPoint>
    {
        private int _id;
        private string _handle;
        private string _entityType;
        private Point3d _startPoint;
        private Point3d _endPoint;

        public int CompareTo(ObjectPoint other)
        {
            // Handles are compared as culture-sensitive text, not as hex numbers. For example,
            // "1A" sorts before "9" even though 0x1A is greater than 9.
            return this.Handle.CompareTo(other.Handle);
        }

        /// <summary>
        /// This constructor leaves the handle null, so calling CompareTo on such an instance
        /// throws.
        /// </summary>
        public ObjectPoint()
        {
        }

        public ObjectPoint(int id, string handle, string entityType, Point3d startPoint, Point3d endPoint)
        {
            _id = id;
            _handle = handle;
            _entityType = entityType;
            _startPoint = startPoint;
            _endPoint = endPoint;
        }

        public int Id
        {
            get { return _id; }
        }

        public string Handle
        {
            get { return _handle; }
        }

        public string EntityType
        {
            get { return _entityType; }
        }

        public Point3d StartPoint
        {
            get { return _startPoint; }
        }

        public Point3d EndPoint
        {
            get { return _endPoint; }
        }
    }
}
