/*
 * Sorts ObjectPoint items in descending order of handle by calling CompareTo with the arguments
 * swapped.
 */
using System;
using System.Collections.Generic;

namespace Realtime.AutoCAD.Toolkit
{
    public class MyListSorter:System.Collections.Generic.IComparer<ObjectPoint>
    {
        #region IComparer<ObjectPoint> Members

        public int Compare(ObjectPoint obj1, ObjectPoint obj2)
        {
            return obj2.CompareTo(obj1);
        }

        #endregion
    }
}
