using System.Collections;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// The sheets of a register, in the order they were added.
    /// </summary>
    public class DrawingSheets : CollectionBase
    {
        public void Add(DrawingSheet drawingSheet)
        {
            List.Add(drawingSheet);
        }

        public DrawingSheet Item(int Index)
        {
            return (DrawingSheet)List[Index];
        }
    }
}
