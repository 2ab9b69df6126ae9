/*
 * Helpers for the text in the active AutoCAD drawing. They edit text style records (font files,
 * new annotative styles), create single-line text in model space, and run interactive commands
 * that strip MText formatting, change case, add a prefix and suffix, explode entities and measure
 * a string. Each method gets the active document's Database and Editor itself and works inside its
 * own transaction, so calls share no state. The style and creation methods catch AutoCAD runtime
 * exceptions, show a message box (most also log to SimpleLog), and commit in a finally block,
 * which keeps changes made before a failure. Most interactive methods prompt first and return
 * before opening a transaction if the prompt is not OK.
 */
using System;
using System.Text;
using System.Reflection;
using System.Windows.Media.Animation;
using SolriVan.AutoCAD.DatabaseServices;
using SolriVan.AutoCAD.EditorInput;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using System.Runtime.InteropServices;
using Autodesk.AutoCAD.GraphicsInterface;
using Autodesk.AutoCAD.Runtime;
using Realtime.Common.Toolkit;
using SimpleLogger;
using System.Security.Policy;
using Realtime.AutoCAD.CTBReader;

namespace Realtime.AutoCAD.Toolkit
{
  public class TextTools
  {
    /// <summary>
    /// Binds a native export that fills a graphics-interface TextStyle from a text style record id.
    /// TextStrWidthMethod passes the managed wrapper's UnmanagedObject pointer and measures only
    /// when the call returns ErrorStatus.OK.
    /// </summary>
    [DllImport("acdb19.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl, EntryPoint = "?fromAcDbTextStyle@@YA?AW4ErrorStatus@Acad@@AEAVAcGiTextStyle@@AEBVAcDbObjectId@@@Z")]
    private static extern ErrorStatus fromAcDbTextStyle(IntPtr style, ref ObjectId id);

    #region Text Styles

    /// <summary>
    /// Method use to assign a different font to a text style.
    /// </summary>
    public static void ChangeTextStyleFont(string pstrTextStyleName, string pstrFontFileNameNew)
    {
      Document doc = Application.DocumentManager.MdiActiveDocument;
      Editor ed = doc.Editor;
      Database db = doc.Database;

      using (Transaction tr = db.TransactionManager.StartTransaction())
      {
        try
        {
          // The table is opened read-only; only the matching record is later upgraded to write.
          TextStyleTable tst = tr.GetObject(db.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;


          // A missing name leaves the drawing unchanged, although the transaction still commits in
          // finally.
          if (tst.Has(pstrTextStyleName))
          {
            // id.GetObject opens each record through the top transaction started above, so the
            // records close when it ends.
            foreach (ObjectId id in tst)
            {
              TextStyleTableRecord tstr = id.GetObject(OpenMode.ForRead) as TextStyleTableRecord;
              if (tstr.Name == pstrTextStyleName)
              {
                // UpgradeOpen switches the already-open record to write so FileName can be set;
                // break stops the loop at the first exact name match.
                tstr.UpgradeOpen();
                tstr.FileName = pstrFontFileNameNew;
                break;
              }
            }
          }
        }
        catch (Autodesk.AutoCAD.Runtime.Exception exception)
        {
          // Unlike the other methods, this handler shows the message without writing to SimpleLog.
          System.Windows.Forms.MessageBox.Show(UtilityLibrary.ErrorMessage(exception, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
        }
        finally
        {
          // Commit sits in finally, so it also runs after a caught exception and keeps any record
          // already changed.
          tr.Commit();
        }
      }
    }

    /// <summary>
    /// Method use to assign a different font to all text styles.
    /// </summary>
    public static void ChangeTextStyleFontAll(string pstrFontFileName)
    {
      Document doc = Application.DocumentManager.MdiActiveDocument;
      Editor ed = doc.Editor;
      Database db = doc.Database;

      using (Transaction tr = db.TransactionManager.StartTransaction())
      {
        try
        {

          TextStyleTable tst = tr.GetObject(db.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;

          // Every record in the table is upgraded and given the same font file, whatever its
          // current font.
          foreach (ObjectId id in tst)
          {
            TextStyleTableRecord tstr = id.GetObject(OpenMode.ForRead) as TextStyleTableRecord;
            tstr.UpgradeOpen();
            tstr.FileName = pstrFontFileName;
          }
        }
        catch (Autodesk.AutoCAD.Runtime.Exception exception)
        {
          SimpleLog.Log(exception);
          System.Windows.Forms.MessageBox.Show(UtilityLibrary.ErrorMessage(exception, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
        }
        finally
        {
          tr.Commit();
        }
      }
    }

    /// <summary>
    /// Method use to assign a different font to all text styles replacing this existing font.
    /// </summary>
    public static void ChangeTextStyleFontReplace(string pstrFontFileNameOld, string pstrFontFileNameNew)
    {
      Document doc = Application.DocumentManager.MdiActiveDocument;
      Editor ed = doc.Editor;
      Database db = doc.Database;

      using (Transaction tr = db.TransactionManager.StartTransaction())
      {
        try
        {

          TextStyleTable tst = tr.GetObject(db.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;

          foreach (ObjectId id in tst)
          {
            TextStyleTableRecord tstr = id.GetObject(OpenMode.ForRead) as TextStyleTableRecord;
            // C# string equality is case-sensitive, so "Arial.ttf" does not match "arial.ttf";
            // only matching records are upgraded to write.
            if (tstr.FileName == pstrFontFileNameOld)
            {
              tstr.UpgradeOpen();
              tstr.FileName = pstrFontFileNameNew;
            }
          }
        }
        catch (Autodesk.AutoCAD.Runtime.Exception exception)
        {
          SimpleLog.Log(exception);
          System.Windows.Forms.MessageBox.Show(UtilityLibrary.ErrorMessage(exception, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
        }
        finally
        {
          tr.Commit();
        }
      }
    }

    /// <summary>
    /// Method creates a Text Style when it does not exist yet
    /// and optionally sets it as the current Text Style.
    /// </summary>
    public static ObjectId CreateTextStyle(string pstrTextStyleName, string pstrFontName,
      bool pblnFontBold, double pdblFontHeight, bool pblnSetCurrent)
    {
      Document doc = Application.DocumentManager.MdiActiveDocument;
      Database db = doc.Database;
      ObjectId textstyleId = ObjectId.Null;

      using (Transaction tr = db.TransactionManager.StartTransaction())
      {
        try
        {
          // A Null result is treated as "style not present". An existing style is returned as it
          // is, with none of the font or height arguments applied to it.
          textstyleId = db.TextStyleTableId.GetTableRecordId(pstrTextStyleName);

          if (textstyleId == ObjectId.Null)
          {
            TextStyleTable tt = tr.GetObject(db.TextStyleTableId, OpenMode.ForWrite, false) as TextStyleTable;

            TextStyleTableRecord ttr = new TextStyleTableRecord();
            ttr.Name = pstrTextStyleName;
            // Add runs before the remaining properties are set and before AddNewlyCreatedDBObject,
            // and ttr.ObjectId is read only after Add.
            tt.Add(ttr);
            ttr.FileName = pstrFontName;
            ttr.IsShapeFile = false;
            ttr.XScale = 1;
            ttr.TextSize = pdblFontHeight;
            // New styles always get these fixed values: annotative, width factor 1, no obliquing,
            // not vertical, not a shape file.
            ttr.Annotative = AnnotativeStates.True;
            ttr.PriorSize = 00.20;
            ttr.ObliquingAngle = 0.0;
            ttr.IsVertical = false;

            textstyleId = ttr.ObjectId;
            tr.AddNewlyCreatedDBObject(ttr, true);
          }

          // This makes the style current whether it was just created or already existed.
          if (pblnSetCurrent)
            db.Textstyle = textstyleId;

        }
        catch (Autodesk.AutoCAD.Runtime.Exception exception)
        {
          SimpleLog.Log(exception);
          System.Windows.Forms.MessageBox.Show(UtilityLibrary.ErrorMessage(exception, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
        }
        finally
        {
          tr.Commit();
        }
      }
      // Returns ObjectId.Null if an exception was caught before an id was obtained, for example
      // when the lookup itself throws.
      return textstyleId;
    }

    /// <summary>
    /// Create Single Line Text
    /// </summary>
    public static ObjectId CreateTextSingle(
      Point3d       ppntInsertPoint,
      AttachmentPoint  pjusJustification,
      ObjectId      poidTextStyleId,
      double        pdblTextHeight,    
      string        pstrTextString,
      string        pstrLayerName)
    {
      Document doc = Application.DocumentManager.MdiActiveDocument;
      Database db = doc.Database;
      Editor ed = doc.Editor; ;
      // The DBText is created outside the transaction and becomes database-resident only through
      // AppendEntity below.
      DBText dbText = new DBText();
      ObjectId dbTextID = ObjectId.Null;

      using (Transaction tr = db.TransactionManager.StartTransaction())
      {
        try
        {
          BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead, false) as BlockTable;
          // Text always goes into model space, whatever space is current.
          BlockTableRecord btr = tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite, false) as BlockTableRecord;

          dbText.TextString = pstrTextString;
          dbText.Position = ppntInsertPoint;
          dbText.Justify = pjusJustification;
          // For a non-default justification AutoCAD places text by its AlignmentPoint, so setting
          // both points to ppntInsertPoint keeps the text at that point for every justification.
          dbText.AlignmentPoint = ppntInsertPoint;
          dbText.Rotation = 0;
          dbText.TextStyleId = poidTextStyleId;
          dbText.Height = pdblTextHeight;
          // pstrLayerName is expected to name a layer that already exists in the drawing.
          dbText.Layer = pstrLayerName;

          dbTextID = btr.AppendEntity(dbText);
          tr.AddNewlyCreatedDBObject(dbText, true);
        }
        catch (Autodesk.AutoCAD.Runtime.Exception exception)
        {
          SimpleLog.Log(exception);
          System.Windows.Forms.MessageBox.Show(UtilityLibrary.ErrorMessage(exception, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
        }
        finally
        {
          tr.Commit();
        }
      }
      // Stays ObjectId.Null if AppendEntity was never reached.
      return dbTextID;
    }
    
#endregion Text Styles

    #region Methods
    public static void StripMTextFormattingAll()
    {
      Document doc = Application.DocumentManager.MdiActiveDocument;
      Database db = doc.Database;
      Editor ed = doc.Editor;
      //Define a selection filter, to filter out mtext entities only
      TypedValue[] tvs = new TypedValue[1] { new TypedValue((int)DxfCode.Start, "MTEXT") };
      SelectionFilter sf = new SelectionFilter(tvs);

      using (Transaction trans = db.TransactionManager.StartTransaction())
      {
        try
        {
          // SelectAll with the MTEXT filter gathers matching entities without prompting the user.
          PromptSelectionResult res = ed.SelectAll(sf);

          if (res.Status == PromptStatus.OK && res.Value.Count >= 1)
          {
            foreach (SelectedObject obj in res.Value)
            {
              //Make sure we have all valid properties
              if (obj == null)
                return;

              MText mt = trans.GetObject(obj.ObjectId, OpenMode.ForWrite) as MText;

              if (mt == null)
                return;

              // The TextEditor works on the MText opened for write. SelectAll followed by
              // RemoveAllFormatting clears the inline formatting, and Close with UpdateChanges
              // writes the result back into the entity.
              TextEditor txteditor = TextEditor.CreateTextEditor(mt);

              if (txteditor == null)
                return;

              txteditor.SelectAll();
              txteditor.Selection.RemoveAllFormatting();
              txteditor.Close(TextEditor.ExitStatus.UpdateChanges);
            }
          }
        }
        catch (Autodesk.AutoCAD.Runtime.Exception exception)
        {
          SimpleLog.Log(exception);
          System.Windows.Forms.MessageBox.Show(UtilityLibrary.ErrorMessage(exception, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
        }
        finally
        {
          // Both the commit and the completion message are in finally, so they also run after an
          // error.
          trans.Commit();

          //Display a message that this command is complete
          ed.WriteMessage(Environment.NewLine + "Function complete: [" + MethodBase.GetCurrentMethod().Name.ToString() + "]");
        }
      }
    }

    public void StripMTextFormatting()
    {
      Document doc = Application.DocumentManager.MdiActiveDocument;
      Database db = doc.Database;
      Editor ed = doc.Editor;

      PromptEntityOptions peo = new PromptEntityOptions("\nSelect MText to strip of formatting: ");
      // SetRejectMessage must be called before AddAllowedClass; passing false as the exact-match
      // flag also accepts classes derived from MText.
      peo.SetRejectMessage("\nObject must be MText");
      peo.AddAllowedClass(typeof(MText), false);

      PromptEntityResult per = ed.GetEntity(peo);

      if (per.Status != PromptStatus.OK)
        return;

      using (Transaction tr = doc.TransactionManager.StartTransaction())
      {
        // Opened for write as the editor changes it; Commit is skipped on each early return,
        // so the transaction is disposed without committing.
        MText mt = tr.GetObject(per.ObjectId, OpenMode.ForWrite, false) as MText;

        if (mt == null)
          return;

        TextEditor txteditor = TextEditor.CreateTextEditor(mt);

        if (txteditor == null)
          return;

        txteditor.SelectAll();
        txteditor.Selection.RemoveAllFormatting();
        txteditor.Close(TextEditor.ExitStatus.UpdateChanges);

        tr.Commit();
      }
    }

    /// <summary>
    /// Method to explode 
    /// </summary>
    public static void ExplodeEntities()
    {
      Document doc = Application.DocumentManager.MdiActiveDocument;
      Database db = doc.Database;
      Editor ed = doc.Editor;

      PromptSelectionOptions pso = new PromptSelectionOptions();
      pso.MessageForAdding = "\nSelect objects to explode: ";
      pso.AllowDuplicates = false;
      pso.AllowSubSelections = true;
      // Limiting the selection to the current space matches the later step, which appends the
      // exploded pieces to db.CurrentSpaceId.
      pso.RejectObjectsFromNonCurrentSpace = true;
      pso.RejectObjectsOnLockedLayers = false;

      PromptSelectionResult res = ed.GetSelection(pso);

      // If the prompt status is OK, objects were selected
      if (res.Status != PromptStatus.OK)
        return;

      bool isEraseCheckedOK = false;
      bool isExplodeMText = false;

      if (res.Value.Count > 0)
      {
        // The same keyword options are reused for the second question by changing only Message.
        // With AllowNone and a default of "No", pressing Enter is accepted.
        PromptKeywordOptions pko = new PromptKeywordOptions("\nErase original objects?");
        pko.AllowNone = true;
        pko.Keywords.Add("Yes");
        pko.Keywords.Add("No");
        pko.Keywords.Default = "No";
        PromptResult pr = ed.GetKeywords(pko);

        if (pr.Status != PromptStatus.OK)
          return;

        // Only the exact keyword "Yes" turns the option on.
        isEraseCheckedOK = (pr.StringResult == "Yes");

        pko.Message = "\nExplode MText?";
        pr = ed.GetKeywords(pko);

        if (pr.Status != PromptStatus.OK)
          return;

        isExplodeMText = (pr.StringResult == "Yes");
      }

      using (Transaction tr = db.TransactionManager.StartTransaction())
      {
        // Pieces from all exploded entities collect in this one collection and are appended
        // together after the loop.
        DBObjectCollection oc = new DBObjectCollection();

        foreach (SelectedObject so in res.Value)
        {
          Entity ent = (Entity)tr.GetObject(so.ObjectId, OpenMode.ForRead);

          MText mt = ent as MText;

          if (mt != null)
          {
            // The callback writes each fragment's text to the command line, and returning Continue
            // moves on to the next fragment; this runs for every MText, whether or not it is then
            // exploded.
            MTextFragmentCallback del = delegate(MTextFragment frag, object obj)
            {
              ed.WriteMessage("\nMText fragment found: {0}", frag.Text);
              return MTextFragmentCallbackStatus.Continue;
            };
            mt.ExplodeFragments(del);
          }

          // Non-MText entities are always exploded; MText is exploded only if the user answered
          // Yes to the second question.
          if (mt == null || isExplodeMText)
          {
            // Use a try/catch, as some entities will not explode without
            // returning a valid collection

            try
            {
              // Explode puts new, non-resident entities into oc and leaves ent unchanged. If it
              // throws, continue skips this entity, so it is neither exploded nor erased.
              ent.Explode(oc);
            }
            catch { continue; }

            if (isEraseCheckedOK)
            {
              // The entity was opened for read, so it must be upgraded before Erase.
              ent.UpgradeOpen();
              ent.Erase();
            }
          }
        }

        BlockTableRecord btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

        // Step through the newly exploded objects (if any)
        foreach (DBObject obj in oc)
        {
          Entity ent = (Entity)obj;

          // Append the entity to the database and the transaction

          btr.AppendEntity(ent);
          // Each piece must be appended to the block and then registered with the transaction, or
          // it would not become part of the drawing.
          tr.AddNewlyCreatedDBObject(ent, true);
        }

        tr.Commit();
      }
    }

    public static void ChangeCase(bool pblnToUpper)
    {
      Document doc = Application.DocumentManager.MdiActiveDocument;
      Database db = doc.Database;
      Editor ed = doc.Editor;

      PromptEntityOptions peo = new PromptEntityOptions(string.Format("\nSelect MText to change to {0}case: ",
          (pblnToUpper ? "upper" : "lower")));
      peo.SetRejectMessage("\nObject must be MText.");
      peo.AddAllowedClass(typeof(MText), false);

      PromptEntityResult per = ed.GetEntity(peo);

      if (per.Status != PromptStatus.OK)
        return;

      using (Transaction tr = doc.TransactionManager.StartTransaction())
      {
        MText mt = tr.GetObject(per.ObjectId, OpenMode.ForWrite, false) as MText;

        if (mt == null)
          return;

        TextEditor txteditor = TextEditor.CreateTextEditor(mt);

        if (txteditor == null)
          return;

        txteditor.SelectAll();

        TextEditorSelection sel = txteditor.Selection;

        if (sel == null)
          return;

        // If the selection cannot change case, the editor is still closed with UpdateChanges and
        // the transaction commits without any change.
        if (sel.CanChangeCase)
        {
          if (pblnToUpper)
            sel.ChangeToUppercase();
          else
            sel.ChangeToLowercase();
        }

        txteditor.Close(TextEditor.ExitStatus.UpdateChanges);

        tr.Commit();
      }
    }

    public static void AddPrefixSuffix()
    {
      Document doc = Application.DocumentManager.MdiActiveDocument;
      Database db = doc.Database;
      Editor ed = doc.Editor;

      // GetStringDflt returns String.Empty if the prompt is cancelled, so that side then adds
      // nothing.
      string prefix = GetStringDflt(ed, "Enter a Prefix: ", "A-");
      string suffix = GetStringDflt(ed, "Enter a Suffix: ", "-B");

      using (Transaction tr = db.TransactionManager.StartTransaction())
        try
        {
          Entity ent;
          // Loops until a selection is not OK (Esc or Enter ends it); all edits then commit
          // together.
          while (true)
          {
            PromptEntityOptions opts = new PromptEntityOptions("\nSelect Text >>");
            opts.SetRejectMessage("\nMust be selected a Text or Mtext only!");
            opts.AddAllowedClass(typeof(DBText), false);
            opts.AddAllowedClass(typeof(MText), false);
            PromptEntityResult result = ed.GetEntity(opts);
            if (result.Status != PromptStatus.OK)
              break;

            ObjectId id = result.ObjectId;
            // The entity opens read-only through the surrounding transaction and is upgraded only
            // for the edit.
            ent = id.GetObject(OpenMode.ForRead) as Entity;
            ed.WriteMessage("\nObject Selected:\t{0}", ent.GetRXClass().DxfName);
            if (!(ent is DBText || ent is MText)) { ed.WriteMessage("\nNot a Text or MText"); continue; }


            DBText dbText = ent as DBText;
            if (dbText != null)
            {
              dbText.UpgradeOpen();
              string oriText = dbText.TextString;
              // With the defaults, a text "101" becomes "A-101-B".
              dbText.TextString = prefix + oriText + suffix;
              dbText.DowngradeOpen();
            }

            MText mText = ent as MText;
            if (mText != null)
            {
              mText.UpgradeOpen();
              string contents = mText.Contents;
              // Contents holds the raw MText string with its formatting codes, so the prefix goes
              // in front of any leading codes.
              mText.Contents = prefix + contents + suffix;
              mText.DowngradeOpen();
            }

            // The graphics flush shows each edit on screen before the next prompt, even though
            // nothing is committed until the loop ends.
            db.TransactionManager.QueueForGraphicsFlush();
          }
          tr.Commit();
        }
        catch (Autodesk.AutoCAD.Runtime.Exception ex)
        {
          // No Commit runs on this path, so disposing the transaction discards every edit made in
          // the loop.
          ed.WriteMessage("\n" + ex.StackTrace + "\n" + ex.Message);
        }
    }

    public static string GetStringDflt(Editor ed, string msg, string dflt)
    {
       var result = String.Empty;
       var pso = new PromptStringOptions("\n" + msg);
       // A non-empty default is offered so that pressing Enter returns it; for example, Enter at
       // "Enter a Prefix: " yields "A-".
       if (dflt != String.Empty) {
          pso.DefaultValue = dflt;
          pso.UseDefaultValue = true;
       }
       // AllowSpaces makes the space bar type a space instead of ending input.
       pso.AllowSpaces = true;
       var pr = ed.GetString(pso);
       // Any status other than OK, such as a cancel, leaves result as String.Empty.
       if (pr.Status == PromptStatus.OK) {
          result = pr.StringResult;
       }
       return result;
    }
    #endregion

    #region Fragments
    /// <summary>
    /// Fragment callback used by ExplodeFragments. It shows each fragment's text in an alert dialog
    /// and returns Continue so the enumeration moves on to the next fragment; data receives the
    /// object passed to ExplodeFragments.
    /// </summary>
    public static MTextFragmentCallbackStatus Fragments(MTextFragment Param, object data)
    {
      Application.ShowAlertDialog(Param.Text);

      return MTextFragmentCallbackStatus.Continue;
    }

    public static void ExplodeFragments()
    {
      Document doc = Application.DocumentManager.MdiActiveDocument;
      Database db = doc.Database;
      Editor ed = doc.Editor;

      PromptEntityOptions peo = new PromptEntityOptions("\nSelect a Mtext");
      peo.SetRejectMessage("\nSelect only Mtext");
      peo.AddAllowedClass(typeof(MText), false);

      PromptEntityResult per = ed.GetEntity(peo);
      if (per.Status != PromptStatus.OK) return;

      using (Transaction tr = db.TransactionManager.StartTransaction())
      {
        // The MText is only read here. An exception of any type is caught and aborts the
        // transaction.
        try
        {
          (tr.GetObject(per.ObjectId, OpenMode.ForRead) as MText).ExplodeFragments(Fragments, "Test");

          tr.Commit();
        }
        catch { tr.Abort(); }

      }//end using
    }
    #endregion
    public void TextAlign()
    {
      Document doc = Application.DocumentManager.MdiActiveDocument;
      bool useWorkingDb = false;

      Database db = doc.Database;
      using (Transaction tr =
                 db.TransactionManager.StartTransaction())
      {
        BlockTable bt =
          tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;

        BlockTableRecord btr =
          tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

        DBText txt = new DBText();
        // SetDatabaseDefaults copies db's current defaults, such as text style and layer, onto the
        // new text.
        txt.SetDatabaseDefaults(db);
        txt.Position = Point3d.Origin;
        txt.Height = 5;
        txt.TextString = "Autodesk";
        // With a center horizontal mode the text is placed by AlignmentPoint; AdjustAlignment then
        // recalculates Position from it.
        txt.HorizontalMode = TextHorizontalMode.TextCenter;
        txt.AlignmentPoint = Point3d.Origin;

        if (useWorkingDb)
        {
          // In this branch the working database points at db while AdjustAlignment runs, and the
          // previous working database is restored afterwards.
          Database workingDb =
            HostApplicationServices.WorkingDatabase;

          HostApplicationServices.WorkingDatabase = db;

          txt.AdjustAlignment(db);

          HostApplicationServices.WorkingDatabase = workingDb;
        }
        else
        {
          txt.AdjustAlignment(db);
        }

        btr.AppendEntity(txt);
        tr.AddNewlyCreatedDBObject(txt, true);
        tr.Commit();
      }

      if (useWorkingDb)
      {
        db.SaveAs("C:\\Temp\\Test.dwg", DwgVersion.AC1027);
        db.Dispose();
      }
    }

    public void TextStrWidthMethod()
    {
      Document doc = Application.DocumentManager.MdiActiveDocument;
      Database db = doc.Database;
      Editor ed = doc.Editor;

      PromptResult pr = ed.GetString("\nEnter a string: ");
      if (pr.Status != PromptStatus.OK)
        return;

      // Only the "Standard" style is measured; if the drawing lacks it, nothing is printed.
      string styleName = "Standard";
      ObjectId styleId = ObjectId.Null;
      double width = 0.0;
      double height = 0.0;

      using (Transaction tr = db.TransactionManager.StartTransaction())
      {
        // Set up a graphics TextStyle object
        // to fill with the AutoCAD TextStyle
        TextStyleTable styles =
          tr.GetObject(db.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;

        if (styles.Has(styleName))
        {
          styleId = styles[styleName];

          // This graphics-interface TextStyle is empty until the native call fills it from the
          // database record.
          TextStyle ts = new TextStyle();
          if (fromAcDbTextStyle(ts.UnmanagedObject, ref styleId) ==
            ErrorStatus.OK)
          {
            // Use its ExtentsBox method to calculate our extents
            Extents2d ext = ts.ExtentsBox(pr.StringResult, false, true, null);
            // Width and height are the extents box spans. For example, MinPoint (0,-0.2) and
            // MaxPoint (3.5,1.0) give a width of 3.5 and a height of 1.2.
            width = ext.MaxPoint.X - ext.MinPoint.X;
            height = ext.MaxPoint.Y - ext.MinPoint.Y;
            ed.WriteMessage(
              string.Format("\nWidth - {0}\nHeight - {1}",
                width, height
              )
            );
          }

        }
        tr.Commit();
      }
    }
  }
}
