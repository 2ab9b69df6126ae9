/*
 * Interactive and batch door edits on the active Revit document. FlipRoom and DoorWallOffset loop
 * over pick prompts and apply each change in its own transaction until the user cancels.
 * TagDoorToRoom renumbers every door's Mark from its to-room number in a single transaction.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Realtime.Revit.Toolkit
{
    class DoorTools
    {

        //flipping doors by selecting a door, then the room it should open to
        public void FlipRoom(
          UIApplication uiapp)
        {
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Document doc = uiapp.ActiveUIDocument.Document;
            FamilyInstance instance = null;

            string mark = "";

            while (true)
            {
                try
                {
                    Reference pickObj = uidoc.Selection.PickObject(
                        Autodesk.Revit.UI.Selection.ObjectType.Element, "Select a door or door tag");

                    Element elem = doc.GetElement(pickObj);
                    if (elem is FamilyInstance)
                    {
                        instance = (elem as FamilyInstance);
                    }
                    else if (elem is IndependentTag)
                    {
                        IndependentTag tag = (elem as IndependentTag);
                        // A tag resolves to the element it tags. That element is cast to a door
                        // and becomes null if it is not a family instance.
                        instance = (doc.GetElement(tag.TaggedLocalElementId) as FamilyInstance);
                    }
                    // The Mark is read only to label the room prompt and the transaction name.
                    mark = instance.LookupParameter("Mark").AsString();
                }
                catch
                {
                    break;
                }

                Reference pickRoom = uidoc.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, "Select To Room for door " + mark);
                Element eRoom = doc.GetElement(pickRoom);
                Room room = null;
                // The user may pick a room or a room tag. Any other element leaves room null, and
                // no change is made.
                if (eRoom is RoomTag)
                {
                    room = (eRoom as RoomTag).Room;
                }
                else if (eRoom is Room)
                {
                    room = (eRoom as Room);
                }
                if (room != null)
                {
                    // Rooms are compared by integer id. The door is flipped only when its ToRoom
                    // is not already the picked room, so picking the current to-room does nothing.
                    if (instance.ToRoom == null || instance.ToRoom.Id.IntegerValue != room.Id.IntegerValue)
                    {
                        using (Transaction tr = new Transaction(doc, "Door " + mark + " to room = " + room.Number))
                        {
                            tr.Start();
                            instance.FlipFromToRoom();
                            tr.Commit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets each door's Mark to its to-room number plus a letter. Doors with no to-room use
        /// "XX". All marks are set in one transaction, and any exception rolls every change back
        /// and returns Failed.
        /// </summary>
        public static Result TagDoorToRoom(UIApplication uiapp)
        {
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Document doc = uiapp.ActiveUIDocument.Document;
            // Holds every mark assigned so far in this run. Uniqueness is checked only within this
            // run, against this list.
            List<string> MarkList = new List<string>();

            FilteredElementCollector collector = new FilteredElementCollector(doc);
            collector.OfCategory(BuiltInCategory.OST_Doors).OfClass(typeof(FamilyInstance));

            Transaction tr = new Transaction(doc, "Tag Door To Room");
            tr.Start();

            try
            {
                foreach (FamilyInstance door in collector)
                {

                    //get from room and to room for this door
                    Room fromRoom = door.FromRoom;
                    Room toRoom = door.ToRoom;
                    string XX = "XX";
                    if (toRoom != null)
                    {
                        XX = toRoom.LookupParameter("Number").AsString();
                    }
                    string letter = "A";
                    string mark = XX + letter;
                    // On a clash, the letter is advanced with StringTools.IncrementChar until the
                    // mark is unused. The first door into room 101 gets "101A", and later doors
                    // get further letters in collector order.
                    if (MarkList.Contains(mark))
                    {
                        while (MarkList.Contains(mark))
                        {
                            letter = Common.Toolkit.StringTools.IncrementChar(letter);
                            mark = XX + letter;
                        }
                        MarkList.Add(mark);
                    }
                    else
                    {
                        MarkList.Add(mark);
                    }
                    // Only the first parameter whose name matches "MARK" case-insensitively is
                    // set.
                    foreach (Parameter p in door.Parameters)
                    {
                        if (p.Definition.Name.ToUpper() == "MARK")
                        {
                            p.Set(mark);
                            break;
                        }
                    }
                }
                tr.Commit();
            }
            catch (Exception ex)
            {
                tr.RollBack();
                MessageBox.Show("Error: " + ex.Message);
                return Result.Failed;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Repeatedly asks for a door and then a wall, and slides the door along its host wall. The
        /// door edge facing the picked wall ends up 1/32 of a unit past that wall's half-width from
        /// the wall's centerline. Any exception, including cancelling a pick, ends the loop
        /// silently.
        /// </summary>
        public void DoorWallOffset(UIDocument uidoc)
        {
            Document doc = uidoc.Document;
            double nudge = 1.0 / 32.0;

            try
            {
                while (true)
                {
                    Reference r = uidoc.Selection.PickObject(
                      Autodesk.Revit.UI.Selection.ObjectType.Element, "Select a door. ESC when finished.");
                    Element elem = doc.GetElement(r.ElementId);
                    FamilyInstance door = elem as FamilyInstance;
                    // The width comes from the door's type, so all doors of one type use the same
                    // value.
                    double doorWidth = door.Symbol.get_Parameter(BuiltInParameter.DOOR_WIDTH).AsDouble();

                    r = uidoc.Selection.PickObject(
                      Autodesk.Revit.UI.Selection.ObjectType.Element, "Select a wall. ESC when finished.");
                    elem = doc.GetElement(r.ElementId);
                    Wall wall = elem as Wall;
                    double wallWidth = wall.Width;
                    Curve wallOrigCurve = (wall.Location as LocationCurve).Curve;
                    Curve hostWallCurve = ((door.Host as Wall).Location as LocationCurve).Curve;

                    IntersectionResultArray iResArray = new IntersectionResultArray();
                    // The picked wall's location line is intersected with the door's host wall
                    // line, and only the first intersection point is used.
                    wallOrigCurve.Intersect(hostWallCurve, out iResArray);

                    System.Collections.IEnumerator i = iResArray.GetEnumerator();
                    i.MoveNext();
                    XYZ pt = (i.Current as IntersectionResult).XYZPoint;
                    // Both the intersection and the door's location point are projected onto the
                    // host curve. The arithmetic below treats these raw parameters as distances
                    // along that curve.
                    double intPar = hostWallCurve.Project(pt).Parameter;
                    XYZ dPoint = (door.Location as LocationPoint).Point;
                    double coverDistParam = hostWallCurve.Project(dPoint).Parameter;
                    XYZ dNewPoint = null;
                    XYZ pt1 = null;
                    XYZ vec = null;
                    // This branch runs when the wall lies ahead of the door. Example with
                    // intersection at 20, door at 10, wall width 0.5 and door width 3: the target
                    // is 20 - 0.03125 - 0.25 = 19.71875 and the door edge is at 11.5, so the door
                    // moves 8.21875 toward the wall.
                    if (intPar > coverDistParam)
                    {
                        pt1 = hostWallCurve.Evaluate(intPar - nudge - wallWidth / 2, false);
                        dNewPoint = hostWallCurve.Evaluate(coverDistParam + doorWidth / 2, false);
                        vec = pt1.Subtract(dNewPoint);
                    }
                    else
                    {
                        pt1 = hostWallCurve.Evaluate(intPar + nudge + wallWidth / 2, false);
                        dNewPoint = hostWallCurve.Evaluate(coverDistParam - doorWidth / 2, false);
                        // Negating dNewPoint - pt1 gives pt1 - dNewPoint, the same form as the
                        // other branch. It moves the door's lower edge back onto the target just
                        // beyond the wall.
                        vec = dNewPoint.Subtract(pt1).Negate();
                    }
                    using (Transaction trans = new Transaction(doc, "move door"))
                    {
                        trans.Start();
                        ElementTransformUtils.MoveElement(doc, door.Id, vec);
                        trans.Commit();
                    }
                }
            }
            catch
            {
            }
        }
    }
}
