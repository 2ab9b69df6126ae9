/*
 * Queries the active AutoCAD drawing through its Editor. Most methods build a SelectionFilter from
 * DXF group codes, call SelectAll, and then open the returned ObjectIds in a transaction to read
 * endpoints, count matches or erase entities. The erase helpers open each object for read and
 * upgrade it to write only when pblnErase is true. Three methods are registered as commands
 * ("lstl", "gpss", "MergeSelectionSets"); the rest are called by other code. VPSelectManager
 * shares the saved SELECTIONCYCLING value between SelectViewport and _reset, so the value is
 * written back only after SelectViewport has captured it.
 */
using System;
using System.Linq;
using System.Text;

// AutoCAD Geometry namespace
using Autodesk.AutoCAD.Geometry;

// AutoCAD Database namespace
using Autodesk.AutoCAD.DatabaseServices;

// AutoCAD Editor namespace
using Autodesk.AutoCAD.EditorInput;

// Runtime namespace
using Autodesk.AutoCAD.Runtime;

//GeometryExtensions namespace
using Realtime.AutoCAD.GeometryExtensions;

using Document = Autodesk.AutoCAD.ApplicationServices.Document;
using Realtime.Common.Toolkit;
using Realtime.AutoCAD.CTBReader;
namespace Realtime.AutoCAD.Toolkit
{
  class SelectionTools
  {
    /// <summary>
    /// Returns an N×2 array in SelectAll order, where row i holds the i-th LINE's start at [i,0]
    /// and end at [i,1]. Three lines give a Point3d[3,2]. Any exception is reported to the command
    /// line and turns into a null return, so callers must test for null.
    /// </summary>
    public static Point3d[,] getAllLinesEndpoints()
    {
      Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
      Database db = doc.Database;
      Editor ed = doc.Editor;
      // Declared outside the try so that the catch block can report how far the loop got and how
      // many lines were found.
      int iCounter= 0;
      int iTotal = 0;
      using (Autodesk.AutoCAD.DatabaseServices.Transaction tr = db.TransactionManager.StartTransaction())
      {
        try
        {
          // Group code 0 (DxfCode.Start) matches the entity type name, so only LINE entities are
          // returned and the cast to Line below succeeds.
          SelectionFilter lineFilter = new SelectionFilter(new TypedValue[]
                                {new TypedValue((int)DxfCode.Start, "LINE"),});
          ObjectId[] systemIds = ed.SelectAll(lineFilter).Value.GetObjectIds();
          int iLINECount = systemIds.Count();
          Point3d[,] pntEndPoints = new Point3d[iLINECount, 2];
          iTotal = iLINECount;
          int iIndex = 0;
          foreach (ObjectId systemId in systemIds)
          {


            Line line = tr.GetObject(systemId, OpenMode.ForRead) as Line;

            pntEndPoints[iIndex, 0] = line.StartPoint;
            pntEndPoints[iIndex, 1] = line.EndPoint;
            iIndex = iIndex + 1;
            // Mirrors iIndex so that after a failure the message shows how many lines were read.
            iCounter = iIndex;
          }
          // Nothing was modified, so committing only ends the read transaction.
          tr.Commit();
          return pntEndPoints;

        }
        catch (System.Exception systemEx)
        {
          ed.WriteMessage($"i = {iCounter.ToString()}\niTotal iTotal = {iTotal.ToString()}\n" + systemEx.Message + "\n" + systemEx.StackTrace);
        }
      }
      // Reached only after the catch block has run.
      return null;
    }

    /// <summary>
    /// Prompts for a single entity. AddAllowedClass with exactMatch false also accepts subclasses
    /// of pentType, and picks of other types show pstrRejectMessage and prompt again.
    /// SetRejectMessage must come before AddAllowedClass, as it does here, or AutoCAD throws.
    /// Cancel or any other non-OK status returns ObjectId.Null.
    /// </summary>
    public static ObjectId GetObjectId( string pstrPrompt, string pstrRejectMessage, Type pentType )
    {
      Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
      Database db = doc.Database;
      Editor ed = doc.Editor;
      ObjectId retVal = ObjectId.Null;
      PromptEntityOptions peo = new PromptEntityOptions("\n" + pstrPrompt);
      peo.SetRejectMessage(pstrRejectMessage);
      peo.AddAllowedClass(pentType, false);

      PromptEntityResult per = ed.GetEntity(peo);
      if( per.Status == PromptStatus.OK )
      {
        retVal = per.ObjectId;
      }
      return retVal;
    }

    /// <summary>
    /// Prompt the user for a layer name and then show the number of 
    /// entities on that layer.
    /// </summary>
    [CommandMethod("lstl")]
    public static void EntitiesOnLayer()
    {
      Autodesk.AutoCAD.ApplicationServices.Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
      Editor ed = doc.Editor;
      PromptResult pr = ed.GetString("\nEnter name of layer: ");

      // Escape or an empty reply skips the count entirely, so no message is written.
      if( pr.Status == PromptStatus.OK )
      {

        ObjectIdCollection layerEntsIds =
            SelectionTools.getEntitiesOnLayer(pr.StringResult);

        // The suffix gives "entity" for a count of exactly 1 and "entities" otherwise, including
        // 0.
        ed.WriteMessage("\nFound {0} entit{1} on layer {2}",
            layerEntsIds.Count,
            layerEntsIds.Count == 1 ? "y" : "ies",
            pr.StringResult);
      }
    }

    /// <summary>
    /// Given a string representing a layer name, select all entities on
    /// that layer (from the current space), and return the resulting
    /// ObjectIds.
    /// </summary>
    /// <param name="layerName"></param>
    /// <returns></returns>
    private static ObjectIdCollection getEntitiesOnLayer(string layerName)
    {
      Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

      // Define a TypedValue for a SelectionFilter. We'll filter for entities
      // on a named layer.

      TypedValue[] filterList = new TypedValue[1] {
                                new TypedValue((int)DxfCode.LayerName, layerName) };


      // The layer name is passed as a filter pattern, so selection-filter wildcards in it match
      // several layers.
      SelectionFilter filter = new SelectionFilter(filterList);

      // Call SelectAll using our defined SelectionFilter. SelectAll will
      // select all entities in the current space - either model or paper.

      PromptSelectionResult psr = ed.SelectAll(filter);

      // Returning an empty collection rather than null when nothing matches lets EntitiesOnLayer
      // read Count without a check.
      if( psr.Status == PromptStatus.OK )
      {
        return new ObjectIdCollection(psr.Value.GetObjectIds());
      }
      return new ObjectIdCollection();
    }


    /// <summary>
    /// Prompt the user to select a set of entities on which we wish to perform
    /// operations on properties (layer, type, color, etc.)
    /// </summary>
    [CommandMethod("gpss")]
    public static void SelectEntitiesWithProperties()
    {
      Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
      // The operator pairs encode (layer "0" AND LINE) OR (CIRCLE AND radius >= 10.0), and the
      // ">=" entry applies to the CircleRadius value after it. A circle of radius 10 matches, one
      // of radius 9.5 does not, and a LINE on another layer does not.
      SelectionFilter filter = new SelectionFilter(
                                new TypedValue[] {
                                new TypedValue((int)DxfCode.Operator, "<or"),
                                    new TypedValue((int)DxfCode.Operator, "<and"),
                                        new TypedValue((int)DxfCode.LayerName, "0"),
                                        new TypedValue((int)DxfCode.Start, "LINE"),
                                    new TypedValue((int)DxfCode.Operator, "and>"),
                                    new TypedValue((int)DxfCode.Operator, "<and"),
                                        new TypedValue((int)DxfCode.Start, "CIRCLE"),
                                        new TypedValue((int)DxfCode.Operator, ">="),
                                        new TypedValue((int)DxfCode.CircleRadius, 10.0),
                                    new TypedValue((int)DxfCode.Operator, "and>"),
                                 new TypedValue((int)DxfCode.Operator, "or>") });

      PromptSelectionResult psr = ed.SelectAll(filter);
      // Value is checked as well as Status so that a failed selection counts as 0 instead of
      // throwing.
      int iCount = ( psr.Status == PromptStatus.OK && psr.Value != null ) ? psr.Value.Count : 0;

      ed.WriteMessage("\nFound {0} entit{1}.",
          iCount,
          iCount == 1 ? "y" : "ies");
    }



    /// <summary>
    /// Returns the raw selection result, so the caller must check Status before reading Value. The
    /// type name is upper-cased, so "line" becomes "LINE", and code 1001 keeps only entities
    /// carrying xdata registered under pstrXDataAppName. A null type name throws.
    /// </summary>
    public static PromptSelectionResult SelectEntitiesWithXdata(string pstrEntityType, string pstrXDataAppName)
    {
      Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;

      SelectionFilter filter = new SelectionFilter(new TypedValue[] {
                                                        new TypedValue((int)DxfCode.Operator, "<and"),
                                                        new TypedValue((int)DxfCode.Start, pstrEntityType.ToUpper()) , 
                                                        new TypedValue((int)DxfCode.ExtendedDataRegAppName, pstrXDataAppName),
                                                         new TypedValue((int)DxfCode.Operator, "and>") });

      return ed.SelectAll(filter);

    }


    /// <summary>
    /// Merge two (or more) existing selection sets. Similar to creating two
    /// selection sets within AutoCAD (sel1 and sel2), then entering:
    /// 
    /// Command: select sel1 sel2
    /// </summary>
    [CommandMethod("MergeSelectionSets")]
    public static void MergeSelectionSets()
    {
      Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;


      // First get our working selection set to save off all the objects 
      // in the first selection.

      PromptSelectionResult psr = ed.GetSelection();
      // Starting from an empty collection keeps the final Count valid when the first prompt is
      // cancelled.
      ObjectIdCollection workingSSet = new ObjectIdCollection();

      if( psr.Status == PromptStatus.OK )
      {
        workingSSet = new ObjectIdCollection(psr.Value.GetObjectIds());
      }

      // Now add the second selection to the working selection set. 

      psr = ed.GetSelection();

      if( psr.Status == PromptStatus.OK )
      {
        SelectionSet ss = psr.Value;

        // With no first selection the second simply becomes the working set; otherwise its ids are
        // appended one by one.
        if( workingSSet.Count == 0 )
        {
          workingSSet = new ObjectIdCollection(ss.GetObjectIds());
        }
        else
        {
          foreach( ObjectId objId in ss.GetObjectIds() )
          {

            workingSSet.Add(objId);
          }
        }
      }
      // If the second prompt is cancelled, the count reflects only the first selection.
      Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("Number of objects selected: " + workingSSet.Count);
    }



    /// <summary>
    /// Selects TEXT whose group-10 point equals ppntTextInsert. It returns the SelectionSet, or
    /// null when nothing matches or an AutoCAD exception was shown in a message box.
    /// </summary>
    public static Autodesk.AutoCAD.EditorInput.SelectionSet getTextByInsertPoint(Point3d ppntTextInsert, Editor ed)
    {
      try
      {

        TypedValue[] filterList = new TypedValue[2];

        // SetValue fills fixed slots 0 and 1 of the two-element array, so both conditions apply
        // together.
        filterList.SetValue(new TypedValue((int)DxfCode.Start, "TEXT"), 0);
        filterList.SetValue(new TypedValue((int)DxfCode.XCoordinate, ppntTextInsert), 1);
        SelectionFilter filter = new SelectionFilter(filterList);
        // Call SelectAll using our defined SelectionFilter. SelectAll will
        // select all entities in the current space - either model or paper.
        PromptSelectionResult psr = ed.SelectAll(filter);
        if( psr.Status == PromptStatus.OK )
        {
          return psr.Value;
        }
      }
      catch( Autodesk.AutoCAD.Runtime.Exception exErr )
      {
        System.Windows.Forms.MessageBox.Show(Realtime.Common.Toolkit.UtilityLibrary.ErrorMessage(exErr, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), ed.Document.Name.ToString()), "Error");
      }
      return null;
    }

    /// <summary>
    /// This function can be use to erase entities based on their text content
    /// AND the layer they are on.
    /// </summary>
    /// <param name="db"></param>
    /// <param name="ed"></param>
    /// <param name="pstrLayerName"></param>
    /// <param name="pstrTextContent"></param>
    /// <param name="pstrTextContent2"></param>
    /// <param name="pblnErase"></param>
    public static void eraseTextByLayerContent(Database db, Editor ed, string pstrLayerName, string pstrTextContent, string pstrTextContent2, bool pblnErase)
    {
      // Erases TEXT on pstrLayerName whose string contains both substrings, using a case-sensitive
      // Contains. For example, "ROOM 101" matches "ROOM" and "101". With pblnErase false the loop
      // only reads and nothing changes.
      TypedValue[] filterList = new TypedValue[2];

      filterList.SetValue(new TypedValue((int)DxfCode.Start, "TEXT"), 0);
      filterList.SetValue(new TypedValue((int)DxfCode.LayerName, pstrLayerName), 1);
      SelectionFilter filter = new SelectionFilter(filterList);
      // Call SelectAll using our defined SelectionFilter. SelectAll will
      // select all entities in the current space - either model or paper.
      PromptSelectionResult psr = ed.SelectAll(filter);
      if( psr.Status == PromptStatus.OK )
      {
        ObjectIdCollection objTextList = new ObjectIdCollection(psr.Value.GetObjectIds());
        using( Transaction tr = db.TransactionManager.StartTransaction() )
        {
          try
          {
            foreach( ObjectId objText in objTextList )
            {
              DBText ent = tr.GetObject(objText, OpenMode.ForRead, false) as DBText;

              if( ent.TextString.Contains(pstrTextContent) && ent.TextString.Contains(pstrTextContent2) )
              {
                if( pblnErase )
                {
                  // The object was opened for read, so it must be upgraded to write before Erase
                  // is allowed.
                  ent.UpgradeOpen();
                  ent.Erase();
                  ent.Dispose();
                }
              }
            }
          }
          catch( Autodesk.AutoCAD.Runtime.Exception exErr )
          {
            System.Windows.Forms.MessageBox.Show(Realtime.Common.Toolkit.UtilityLibrary.ErrorMessage(exErr, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
          }
          finally
          {
            // Because the commit sits in finally, erasures made before an exception are kept even
            // though the loop stops at the failing object.
            tr.Commit();
          }
        }
      }

    }




    /// <summary>
    /// Works inside the caller's transaction ptr and never commits it, so the caller decides
    /// whether the erasures persist. pstrLayerName "*" drops the layer condition and matches every
    /// layer.
    /// </summary>
    public static void eraseEntitiesByType(Database pdb, Transaction ptr, Editor ped, string pstrEntityType, string pstrLayerName, bool pblnErase)
    {
      SelectionFilter filter;
      if( pstrLayerName != "*" )
      {
        filter = new SelectionFilter(
                 new TypedValue[] {
                        new TypedValue((int)DxfCode.Start, pstrEntityType),
                        new TypedValue((int)DxfCode.LayerName, pstrLayerName)});
      }
      else
      {
        filter = new SelectionFilter(
               new TypedValue[] {
                        new TypedValue((int)DxfCode.Start, pstrEntityType) } );
      }
      PromptSelectionResult psr = ped.SelectAll(filter);
      // When nothing matches, the method returns without touching ptr.
      if( psr.Status == PromptStatus.OK )
      {
        ObjectIdCollection objEntList = new ObjectIdCollection(psr.Value.GetObjectIds());
        try
        {
          foreach( ObjectId objEnt in objEntList )
          {
            Entity ent = ptr.GetObject(objEnt, OpenMode.ForRead) as Entity;
            if( pblnErase )
            {
              ent.UpgradeOpen();
              ent.Erase();
              ent.Dispose();
            }
          }
        }
        catch( Autodesk.AutoCAD.Runtime.Exception exErr )
        {
          // After an AutoCAD exception, the ids after the failing one are left unprocessed. The
          // error is both logged and shown to the user.
          SimpleLogger.SimpleLog.Log(exErr);
          System.Windows.Forms.MessageBox.Show(Realtime.Common.Toolkit.UtilityLibrary.ErrorMessage(exErr, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), pdb.Filename.ToString()), "Error");
        }
      }

    }



    /// <summary>
    /// Given a filter on Entity type and Layername, select specific text string to add filter.
    /// </summary>
    /// <param name="pEntType"></param>
    /// <param name="pstrLayerName"></param>
    /// <param name="pstrTextToFind"></param>
    /// <param name="pblnErase"></param>
    public static void SSFilter(string pEntType, string pstrLayerName, string pstrTextToFind, bool pblnErase)
    {
      // The editor comes from the active document, while the transaction uses the working
      // database.
      Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
      Database db = HostApplicationServices.WorkingDatabase;

      // The two TypedValues without operators are combined as AND: the type and the layer must
      // both match.
      SelectionFilter filter = new SelectionFilter(
                               new TypedValue[] {
                                  new TypedValue((int)DxfCode.Start, pEntType),
                                  new TypedValue((int)DxfCode.LayerName, pstrLayerName),
                               });

      // Call SelectAll using our defined SelectionFilter. SelectAll will
      // select all entities in the current space - either model or paper.

      PromptSelectionResult psr = ed.SelectAll(filter);

      // Leaves before starting a transaction when the selection fails or is empty.
      if( psr.Status != PromptStatus.OK )
      {
        return;
      }
      ObjectIdCollection objTextList = new ObjectIdCollection(psr.Value.GetObjectIds());

      using( Transaction tr = db.TransactionManager.StartTransaction() )
      {

        foreach( ObjectId objText in objTextList )
        {
          // The cast and the TextString read assume pEntType selects DBText entities such as
          // "TEXT".
          DBText ent = tr.GetObject(objText, OpenMode.ForRead, false) as DBText;

          if( ent.TextString.Contains(pstrTextToFind) )
          {
            if( pblnErase )
            {
              ent.UpgradeOpen();
              ent.Erase();
              ent.Dispose();
            }
          }
        }
        tr.Commit();
      }
    }

    /// <summary>
    /// Lets the user pick a paper-space viewport either directly or through the entity that clips a
    /// non-rectangular viewport. When the host version string is "18.1", SELECTIONCYCLING is
    /// switched off during the pick and restored afterwards.
    /// </summary>
    public class VPSelectManager
    {

      /// <summary>
      /// Holds the SELECTIONCYCLING value read in SelectViewport so that _reset can write it back.
      /// It stays 0 until SelectViewport reads it.
      /// </summary>
      short m_selCycleState;

      string m_acadVersion;

      public VPSelectManager()
      {
        m_selCycleState = 0;
        // Built as "major.minor"; for example, Major 18 and Minor 1 give "18.1", the only value
        // compared against.
        m_acadVersion = string.Format("{0}.{1}", Autodesk.AutoCAD.ApplicationServices.Core.Application.Version.Major, Autodesk.AutoCAD.ApplicationServices.Core.Application.Version.Minor);
      }

      private void _reset()
      {
        if( m_acadVersion == "18.1" )
        {
          //restore SELECTIONCYCLING value
          Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("SELECTIONCYCLING", m_selCycleState);
        }
      }

      public PromptStatus SelectViewport(out ObjectId vpId)
      {

        Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
        Database db = doc.Database;
        Editor ed = doc.Editor;

        // ObjectId.GetObject below uses the top transaction, so one must be open. It is committed
        // on each of the three return paths.
        Transaction tr = db.TransactionManager.StartTransaction();
        // Viewports and their clip entities are picked in the layout, so paper space is made
        // current first.
        ed.SwitchToPaperSpace();
        if( m_acadVersion == "18.1" )
        {
          // The old value is captured before it is changed, so _reset restores the user's setting
          // on every exit.
          m_selCycleState = (short)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("SELECTIONCYCLING");

          //Turn off SELECTIONCYCLING
          if( m_selCycleState != 0 )
          {
            Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("SELECTIONCYCLING", 0);
            ed.WriteMessage("\nSELECTIONCYCLING turned off...");
          }
        }

        vpId = ObjectId.Null;
        // Repeats until the pick resolves to a viewport; a clip entity with no viewport leaves
        // vpId Null and prompts again.
        while( vpId == ObjectId.Null )
        {
          PromptEntityOptions peo = new PromptEntityOptions("\nSelect a viewport: ");
          peo.AllowNone = false;
          peo.SetRejectMessage("\nNeed to select a viewport!");
          // exactMatch true admits only these exact classes. Apart from Viewport, they are entity
          // types passed to the clip-id lookup below.
          peo.AddAllowedClass(typeof(Viewport), true);
          peo.AddAllowedClass(typeof(Circle), true);
          peo.AddAllowedClass(typeof(Polyline), true);
          peo.AddAllowedClass(typeof(Polyline2d), true);
          peo.AddAllowedClass(typeof(Polyline3d), true);
          peo.AddAllowedClass(typeof(Ellipse), true);
          peo.AddAllowedClass(typeof(Region), true);
          peo.AddAllowedClass(typeof(Spline), true);
          peo.AddAllowedClass(typeof(Face), true);
          PromptEntityResult per = ed.GetEntity(peo);
          // Cancel or any other non-OK status restores the setting and returns that status, with
          // vpId still Null.
          if( per.Status != PromptStatus.OK )
          {
            _reset();
            tr.Commit();
            return per.Status;
          }

          try
          {
            Entity ent = (Entity)per.ObjectId.GetObject(OpenMode.ForRead);
            if( ent.GetType() == typeof(Viewport) )
            {
              vpId = ent.Id;
            }
            else
            {
              // Maps a clip boundary to the viewport it clips, or to ObjectId.Null when it clips
              // none.
              vpId = LayoutManager.Current.GetNonRectangularViewportIdFromClipId(ent.Id);
            }

            if( vpId == ObjectId.Null )
            {
              ed.WriteMessage("\nNeed to select a viewport!");
            }
          }
          catch
          {
            _reset();
            tr.Commit();
            ed.WriteMessage("\nException in SelectViewport()");
            return PromptStatus.Error;
          }
        }

        _reset();
        tr.Commit();

        return PromptStatus.OK;
      }

    }


  }
}
