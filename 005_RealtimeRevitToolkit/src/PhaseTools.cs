/*
 * Recreates rooms of one phase in another phase. For each room whose Phase parameter names the
 * source phase, it creates a room in the target phase. It then places that room in the plan
 * circuit that contains the original room's location point. Each placement attempt runs in its own
 * transaction, which is kept only when the circuit holds the point.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;


namespace Realtime.Revit.Toolkit
{
  class PhaseTools
  {
    public void CopyRoomPhase(Document doc)
    {
      string sourcePhaseName = "New Construction";
      string targetPhaseName = "Existing";
      Phase targetPhase = new FilteredElementCollector(doc)
        .OfClass(typeof(Phase))
        .Cast<Phase>()
        .FirstOrDefault(q => q.Name == targetPhaseName);
      Phase sourcePhase = new FilteredElementCollector(doc)
        .OfClass(typeof(Phase))
        .Cast<Phase>()
        .FirstOrDefault(q => q.Name == sourcePhaseName);
      IList<Element> roomsergo = new FilteredElementCollector(doc).OfClass(typeof(SpatialElement))
        .OfCategory(BuiltInCategory.OST_Rooms)
        .ToList();
      // The topology set is read once inside a committed transaction and reused for every room
      // below.
      PlanTopologySet t = null;
      using (Transaction trans = new Transaction(doc, "get topology"))
      {
        trans.Start();
        t = doc.PlanTopologies;
        trans.Commit();
      }
      foreach (Element e in roomsergo)
      {
        // Rooms without a LocationPoint, such as unplaced ones with no location, are skipped.
        LocationPoint lp = e.Location as LocationPoint;
        if (lp == null)
        {
          continue;
        }
        XYZ exact = lp.Point;
        Parameter ph = e.LookupParameter("Phase");
        // The Phase parameter holds an ElementId, so the phase element is resolved and then
        // matched by exact name.
        if (doc.GetElement(ph.AsElementId()).Name == sourcePhaseName)
        {

          Room newroom = null;
          using (Transaction trans_subroom = new Transaction(doc, "New Room"))
          {
            trans_subroom.Start();
            newroom = doc.Create.NewRoom(targetPhase);
            trans_subroom.Commit();
          }

          // enough skips the remaining topologies once a circuit is accepted, because break only
          // leaves the inner loop.
          bool enough = false;
          foreach (PlanTopology topology in t)
          {
            if (enough == false)
            {
              foreach (PlanCircuit circuit in topology.Circuits.Cast<PlanCircuit>())
              {
                using (Transaction trans_Placeroom = new Transaction(doc, "Place Room"))
                {
                  trans_Placeroom.Start();
                  Room room = doc.Create.NewRoom(newroom, circuit);
                  // Regenerate is needed so the placed room has geometry before IsPointInRoom
                  // tests the point.
                  doc.Regenerate();
                  if (room.IsPointInRoom(exact))
                  {
                    trans_Placeroom.Commit();
                    enough = true;
                    break;
                  }

                  // Rolling back undoes this placement so the next circuit can be tried. If no
                  // circuit contains the point, the room from the earlier transaction stays
                  // unplaced.
                  trans_Placeroom.RollBack();
                }
              }
            }
          }
        }
      }
    }
  }
}
