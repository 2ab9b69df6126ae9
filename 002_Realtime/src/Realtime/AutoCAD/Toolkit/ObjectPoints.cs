/*
 * A typed wrapper over CollectionBase for ObjectPoint items. Add and Item cast to and from the
 * untyped inner List. Remove checks the index first and shows a WPF message box instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Autodesk.AutoCAD.Geometry;

namespace Realtime.AutoCAD.Toolkit
{
    public class ObjectPoints : CollectionBase
    {
        public void Add(ObjectPoint objectPoint)
        {
            List.Add(objectPoint);
        }

        public void Sort()
        {
        }

        public void Sort(IComparer<ObjectPoint> comparer)
        {
            
        }

        public void Sort(int index, int count, IComparer comparer)
        {
        }

        public void Remove(int index)
        {
            // The valid range is 0 to Count-1. On an empty collection every index is rejected.
            if (index > Count - 1 || index < 0)
            {
                System.Windows.MessageBox.Show("Index not valid!");
                return;
            }
            List.RemoveAt(index);
        }

        public ObjectPoint Item(int Index)
        {
            return (ObjectPoint)List[Index];
        }
    }
}
