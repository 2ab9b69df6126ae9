/*
 * Lets the user pick a paper-space viewport and selects the model-space entities inside it with a
 * crossing polygon built from the viewport's corner grips. Each picked entity's grip points are
 * then mapped into paper space and marked with a point entity. The corner points go through the
 * native `acedTrans` conversion, and a scale and offset derived from the viewport frame complete
 * the mapping.
 */
using System;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Realtime.AutoCAD.Toolkit
{
  public class MS2PS_TEST
  {
    /// <summary>
    /// Native coordinate conversion: converts `point` between the coordinate systems described by
    /// the two result buffers and writes the converted point into `result`.
    /// </summary>
    [DllImport("accore.dll", EntryPoint = "acedTrans", CallingConvention = CallingConvention.Cdecl)]
    private static extern int acedTrans(double[] point, IntPtr fromRb, IntPtr toRb, int disp, double[] result);

    [CommandMethod("testAcadMS2PS")]
    public void CmdTestAcadMS2PS()
    {
      Database db = Application.DocumentManager.MdiActiveDocument.Database;
      Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

      PromptEntityOptions peo = new PromptEntityOptions("Pick PS Viewport");
      peo.SetRejectMessage("Must select PS Viewport objects only");
      peo.AddAllowedClass(typeof(Viewport), false);

      // Any status other than OK, such as a cancel, ends the command without starting a
      // transaction.
      PromptEntityResult per = ed.GetEntity(peo);
      if (per.Status == PromptStatus.OK)
      {
        using (Transaction t = db.TransactionManager.StartTransaction())
        {
          int vpnum = 0;
          Point3dCollection p3dc = new Point3dCollection();
          using (Viewport vp = t.GetObject(per.ObjectId, OpenMode.ForRead) as Viewport)
          {
            vpnum = vp.Number;

            // The viewport's grip points fill `p3dc`, and later steps index 0 to 2, so at least
            // three grips must come back.
            vp.GetGripPoints(p3dc, new IntegerCollection(), new IntegerCollection());
          }

          // Swaps the second and third grips; this order sets both the crossing polygon's vertex
          // order and which pair gives the scale distance.
          Point3d temp = p3dc[2];
          p3dc[2] = p3dc[1];
          p3dc[1] = temp;

          ed.SwitchToModelSpace();

          // Makes the picked viewport current so the points are translated to, and the crossing
          // polygon is tested in, its view.
          Application.SetSystemVariable("CVPORT", vpnum);

          ResultBuffer rbFrom = new ResultBuffer(new TypedValue(5003, 3));
          ResultBuffer rbTo = new ResultBuffer(new TypedValue(5003, 2));

          double[] db2PS = new double[3];
          Point3dCollection new3dp = new Point3dCollection();
          foreach (Point3d p3d in p3dc)
          {
            // Converts each grip with the same buffer pair, so `new3dp[i]` stays matched to
            // `p3dc[i]`.
            acedTrans(p3d.ToArray(), rbFrom.UnmanagedObject, rbTo.UnmanagedObject, 0, db2PS);
            Point3d p3dNew = new Point3d(db2PS);
            new3dp.Add(p3dNew);
          }

          double d = p3dc[1].DistanceTo(p3dc[0]);
          // Ratio of the frame edge before and after conversion; for example, 100 / 50 gives a
          // factor of 2.
          double scaleFactor = d / new3dp[1].DistanceTo(new3dp[0]);

          Point3d pPS = new3dp[0].TransformBy(Matrix3d.Scaling(scaleFactor, Point3d.Origin));
          // After scaling, this offset carries converted corner 0 back onto the viewport's own
          // grip 0.
          Vector3d vMove = pPS.GetVectorTo(p3dc[0]);

          // Runs while still in model space, so the polygon is tested in the current viewport's
          // view.
          PromptSelectionResult psr = ed.SelectCrossingPolygon(new3dp);

          ed.SwitchToPaperSpace();

          // After the switch, the current space is the paper-space layout, so the new points land
          // there.
          BlockTableRecord btr = t.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;
          if (psr.Status == PromptStatus.OK)
          {
            foreach (SelectedObject selObj in psr.Value)
            {
              Entity entity = t.GetObject(selObj.ObjectId, OpenMode.ForRead) as Entity;
              Point3dCollection entityPoints = new Point3dCollection();
              entity.GetGripPoints(entityPoints, new IntegerCollection(), new IntegerCollection());

              foreach (Point3d p3d in entityPoints)
              {
                // Every grip is scaled about the origin and then shifted by `vMove`, the same
                // mapping that sends corner 0 onto the frame.
                Point3d pNEW = p3d.TransformBy(Matrix3d.Scaling(scaleFactor, Point3d.Origin));

                DBPoint newPoint = new DBPoint(pNEW.TransformBy(Matrix3d.Displacement(vMove)));
                btr.AppendEntity(newPoint);
                t.AddNewlyCreatedDBObject(newPoint, true);
              }
            }
          }
          // Commits even when the selection found nothing, which ends the transaction with no
          // points added.
          t.Commit();
        }
      }
    }
  }
}
