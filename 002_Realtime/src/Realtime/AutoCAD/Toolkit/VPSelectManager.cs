using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using System.Windows;
using System;

using Application = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Realtime.AutoCAD.Toolkit
{
  /// <summary>
  /// Defines class to handle viewport selection where circle entity is used
  /// to select viewport instead of clipping boundary
  /// </summary>
  public class VPSelectManager
  {
    /// <summary>
    /// Holds the SELECTIONCYCLING value read at the start of SelectViewport, so _reset can put it
    /// back on every exit path.
    /// </summary>
    private short m_selCycleState;
    private string m_acadVersion;

    /// <summary>
    /// Default constructor
    /// </summary>
    public VPSelectManager()
    {
      m_selCycleState = 0;
      m_acadVersion = string.Format("{0}.{1}", Application.Version.Major, Application.Version.Minor);
    }

    /// <summary>
    /// Private method to reset before exiting
    /// </summary>
    private void _reset()
    {
      // Only restores on the release where the value was changed, so other releases never have the
      // variable written.
      if (m_acadVersion == "18.1")
        Application.SetSystemVariable("SELECTIONCYCLING", m_selCycleState);
    }

    /// <summary>
    /// Public method to invoke viewport selection
    /// </summary>
    /// <param name="vpId"></param>
    /// <returns></returns>
    public PromptStatus SelectViewport(out ObjectId vpId)
    {
      Document doc = Application.DocumentManager.MdiActiveDocument;
      Database db = doc.Database;
      Editor ed = doc.Editor;
      // The transaction is committed on every return path, including cancel and exception, and
      // never disposed or aborted.
      Transaction tr = db.TransactionManager.StartTransaction();
      ed.SwitchToPaperSpace();

      // Manipulate selection cycling
      if (m_acadVersion == "18.1")
      {
        // Remembered before switching off so a later _reset restores the user's setting rather
        // than forcing zero.
        m_selCycleState = (short)Application.GetSystemVariable("SELECTIONCYCLING");
        if (m_selCycleState != 0)
        {
          Application.SetSystemVariable("SELECTIONCYCLING", 0);
          ed.WriteMessage("\nSELECTIONCYCLING turned off...");
        }
      }

      vpId = ObjectId.Null;
      // Loops until a viewport id is resolved, so picking a plain shape that clips nothing prompts
      // again instead of returning.
      while (vpId == ObjectId.Null)
      {
        // Selection of a viewport
        PromptEntityOptions peo = new PromptEntityOptions(
          "\nSelect a viewport: "
        );
        peo.AllowNone = false;
        peo.SetRejectMessage(
          "\nNeed to select a viewport!"
        );

        // The true flag accepts derived classes too, and the shape classes below let a
        // non-rectangular viewport be picked by its clipping entity.
        peo.AddAllowedClass(
          typeof(Viewport), true
        );

        // Allowing others enables the entity-based approach
        peo.AddAllowedClass(
          typeof(Circle), true
        );
        peo.AddAllowedClass(
          typeof(Polyline), true
        );
        peo.AddAllowedClass(
          typeof(Polyline2d), true
        );
        peo.AddAllowedClass(
          typeof(Polyline3d), true
        );
        peo.AddAllowedClass(
          typeof(Ellipse), true
        );
        peo.AddAllowedClass(
          typeof(Region), true
        );
        peo.AddAllowedClass(
          typeof(Spline), true
        );
        peo.AddAllowedClass(
          typeof(Face), true
        );

        PromptEntityResult per = ed.GetEntity(peo);

        // If we get a CANCEL, then end the command
        if (per.Status != PromptStatus.OK)
        {
          _reset();
          tr.Commit();
          return per.Status;
        }

        try
        {
          Entity ent =
            per.ObjectId.GetObject(OpenMode.ForRead)
            as Entity;
          // An exact type match means a class derived from Viewport goes down the clip lookup
          // path.
          if (ent.GetType() == typeof(Viewport))
            vpId = ent.Id;
          else
          {
            // Convert clipping boundary to main viewport object id
            vpId =
              LayoutManager.Current.GetNonRectangularViewportIdFromClipId(ent.Id);
          }
          if (vpId == ObjectId.Null)
            ed.WriteMessage(
              "\nNeed to select a viewport!"
            );
        }
        catch
        {
          _reset();
          tr.Commit();
          ed.WriteMessage(
            "\nException in SelectViewport()"
          );
          return PromptStatus.Error;
        }
      }

      // Reset selection cyle before exiting
      _reset();
      tr.Commit();
      return PromptStatus.OK;
    }
  }
}
