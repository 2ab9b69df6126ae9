/*
 * Moves a column by a fixed offset of (10, 20, 30) in model units and shows its Z coordinate
 * before and after the move in a Revit task dialog.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;

namespace Realtime.Revit.Toolkit
{
    class TransformTools
    {
        public void MoveColumn(Document pDoc, FamilyInstance column)
        {
            LocationPoint curLocation = column.Location as LocationPoint;
            XYZ curPoint = curLocation.Point;

            XYZ offset = new XYZ(10, 20, 30);

            ElementTransformUtils.MoveElement(pDoc, column.Id, offset);

            // The location is read again after the move, so the dialog compares the old Z with the
            // moved Z.
            LocationPoint newLocation = column.Location as LocationPoint;

            XYZ newPoint = newLocation.Point;

            string message = @"Original Z location: " + curPoint.Z.ToString() + "\nNew Z location: " + newPoint.Z.ToString();

            TaskDialog.Show("Revit", message);
        }
    }
}
