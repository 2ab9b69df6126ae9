/*
 * Manages the paper-space layouts of AutoCAD drawings: renaming, deleting, copying, creating,
 * sorting, activating, and saving each layout to its own drawing. Most methods take the active
 * document, open a transaction on its database, walk the layout dictionary and skip the Model
 * layout by name. Creation, deletion, renaming and switching go through LayoutManager.Current.
 * Many helpers take their names from GetLayoutNames, which reads the working database and leaves
 * Model out. SplitLayouts2Dwgs calls LayoutsRemoveAllSave once per layout; each call deletes the
 * other layouts, saves, then aborts so the drawing keeps every layout for the next pass.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.PlottingServices;
using Autodesk.AutoCAD.Runtime;
using BlockReference = Autodesk.AutoCAD.DatabaseServices.BlockReference;
using Exception = Autodesk.AutoCAD.Runtime.Exception;
using Layout = Autodesk.AutoCAD.DatabaseServices.Layout;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Realtime.Common.Toolkit;
using SimpleLogger;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Holds no fields; instance and static methods alike reach drawings through the application's
    /// DocumentManager or the working database, so an instance carries no state between calls.
    /// </summary>
    public class LayoutTools
    {
        /// <summary>
        /// Appends pstrSuffix to every paper layout's name by walking the block table and following
        /// each layout block's LayoutId, writing LayoutName directly rather than through
        /// LayoutManager; for example "Sheet" with suffix "_A" becomes "Sheet_A".
        /// </summary>
        public void TestRenameAllLayouts1(string pstrSuffix)
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument;

            Database acCurDb = acDoc.Database;

            Editor ed = acDoc.Editor;

            // Start a transaction
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Open the Block table for read
                BlockTable acLayoutTbl;
                acLayoutTbl = acTrans.GetObject(acCurDb.BlockTableId,
                                                OpenMode.ForRead) as BlockTable;

                foreach (ObjectId acObjId in acLayoutTbl)
                {
                    BlockTableRecord btr = acTrans.GetObject(acObjId, OpenMode.ForRead) as BlockTableRecord;
                    // IsLayout picks out the block records that own a layout, model and paper
                    // spaces alike; ordinary block definitions are skipped.
                    if (btr.IsLayout)
                    {
                        Layout layout = acTrans.GetObject(btr.LayoutId, OpenMode.ForWrite) as Layout;
                        // This Model test is case-sensitive, unlike the ToUpper comparisons used
                        // elsewhere in the class.
                        if (!layout.LayoutName.Equals("Model"))
                        {
                            layout.LayoutName = layout.LayoutName + pstrSuffix;
                        }
                    }
                }
                // Commit changes made to database
                acTrans.Commit();
            }
        }

        /// <summary>
        /// Gives the same suffix renaming as TestRenameAllLayouts1, but iterates the layout
        /// dictionary and renames through LayoutManager.RenameLayout, passing the old and new
        /// names.
        /// </summary>
        public void TestRenameAllLayouts2(string pstrSuffix)
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument;

            Database acCurDb = acDoc.Database;

            Editor ed = acDoc.Editor;

            // Start a transaction
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Open the Layout Dictionary for read
                DBDictionary layoutDict = acTrans.GetObject(acCurDb.LayoutDictionaryId, OpenMode.ForRead)
                                                as DBDictionary;

                LayoutManager acLayoutMgr = LayoutManager.Current;

                foreach (DBDictionaryEntry entry in layoutDict)
                {
                    // entry.Value.GetObject opens the layout through the top transaction, the one
                    // started above whose Commit ends this method.
                    Layout layout = entry.Value.GetObject(OpenMode.ForRead) as Layout;
                    if (!layout.LayoutName.Equals("Model"))
                    {
                        // UpgradeOpen switches the layout, opened for read above, to write mode
                        // before the rename.
                        layout.UpgradeOpen();
                        acLayoutMgr.RenameLayout(layout.LayoutName, layout.LayoutName + pstrSuffix);
                    }
                }
                // Commit changes made to database
                acTrans.Commit();
            }
        }

        /// <summary>
        /// Replaces every occurrence of pstrSearchFor in each paper layout name with
        /// pstrReplaceWith, case-sensitively; "Plan-01-Plan" with "Plan" → "Sheet" becomes
        /// "Sheet-01-Sheet", while a layout named "PLAN" is left alone.
        /// </summary>
        public static void RenameAllLayouts(string pstrSearchFor, string pstrReplaceWith)
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument;

            Database acCurDb = acDoc.Database;

            Editor ed = acDoc.Editor;

            // Start a transaction
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Open the Layout Dictionary for read
                DBDictionary layoutDict = acTrans.GetObject(acCurDb.LayoutDictionaryId, OpenMode.ForRead)
                                                as DBDictionary;
                LayoutManager acLayoutMgr = LayoutManager.Current;

                foreach (DBDictionaryEntry entry in layoutDict)
                {
                    Layout layout = entry.Value.GetObject(OpenMode.ForRead) as Layout;
                    if (!layout.LayoutName.Equals("Model"))
                    {
                        string strOriginal = layout.LayoutName;

                        // Only layouts containing the search text are upgraded to write. An empty
                        // search string passes this test, because IndexOf returns 0, and
                        // string.Replace then throws ArgumentException; a null one throws
                        // ArgumentNullException.
                        if (strOriginal.IndexOf(pstrSearchFor) != -1)
                        {
                            layout.UpgradeOpen();
                            string strNew = strOriginal.Replace(pstrSearchFor, pstrReplaceWith);
                            layout.LayoutName = strNew;
                        }
                    }
                }
                // Commit changes made to database
                acTrans.Commit();
            }
            // Regenerates the drawing once the renames are committed.
            ed.Regen();
        }

        /// <summary>
        /// For each paper layout, finds block references whose name matches pstrBlockName
        /// case-insensitively and hands each to BlockTools.EditAttributes with pstrAttributeTag and
        /// that layout's name as the third argument. Message boxes report the dictionary count,
        /// each layout, each block reference and each match along the way.
        /// </summary>
        public static void EditAttEachLayoutName(string pstrBlockName, string pstrAttributeTag)
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.
                            Core.Application.DocumentManager.MdiActiveDocument;

            Database acCurDb = acDoc.Database;

            Editor acDocEd = acDoc.Editor;

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                try
                {
                    acDoc.TransactionManager.EnableGraphicsFlush(true);
                    // Open the Layout Dictionary for read
                    DBDictionary layoutDict = acTrans.GetObject(acCurDb.LayoutDictionaryId, OpenMode.ForRead) as DBDictionary;
                    MessageBox.Show("layoutDict.count: " + layoutDict.Count);

                    foreach (DBDictionaryEntry entry in layoutDict)
                    {
                        // Every layout, Model included, is opened for write before the name test;
                        // only the block table record lookup is limited to paper layouts.
                        Layout layout = acTrans.GetObject(entry.Value, OpenMode.ForWrite) as Layout;
                        MessageBox.Show("ltr.LayoutName: " + layout.LayoutName);
                        if (layout.LayoutName.ToUpper() != "MODEL")
                        {
                            BlockTableRecord btr = acTrans.GetObject(layout.BlockTableRecordId, OpenMode.ForWrite) as BlockTableRecord;
                            foreach (ObjectId objId in btr)
                            {
                                // The as cast yields null for entities that are not block
                                // references, which both null checks below rely on.
                                BlockReference br = acTrans.GetObject(objId, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.BlockReference;
                                if (br != null)
                                {
                                    MessageBox.Show("br.Name.: " + br.Name);
                                }
                                // The match ignores case, so "titleblock" finds a reference named
                                // "TitleBlock".
                                if (br != null && br.Name.ToUpper() == pstrBlockName.ToUpper())
                                {
                                    MessageBox.Show("br.Name.ToUpper() == pstrBlockName.ToUpper: " + br.Name);
                                    // The reference is raised to write for the EditAttributes call
                                    // and lowered afterwards, so it is read-only again for the
                                    // rest of the loop.
                                    br.UpgradeOpen();
                                    BlockTools.EditAttributes(objId, pstrAttributeTag, layout.LayoutName);
                                    br.DowngradeOpen();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // AutoCAD exceptions are shown in a dialog built by
                    // UtilityLibrary.ErrorMessage from the exception, the method name and the
                    // drawing's file name.
                    MessageBox.Show(UtilityLibrary.ErrorMessage(ex, MethodBase.GetCurrentMethod().Name.ToString(), acCurDb.Filename.ToString()), "Error");
                }
                finally
                {
                    // Commit sits in finally, so attribute edits made before a failure are still
                    // kept.
                    acTrans.Commit();
                    acDocEd.WriteMessage(Environment.NewLine + "Function complete: [" + System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + "]");
                }
            }
        }

        /// <summary>
        /// Deletes every paper layout of the active drawing. Afterwards, if no layout called
        /// Layout1 remains, it renames the first other paper layout in the dictionary to Layout1.
        /// Finally it switches to model space.
        /// </summary>
        public static void EraseAllLayouts()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor acDocEd = doc.Editor;
            Database acCurDb = doc.Database;

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                try
                {
                    // GetLayoutNames returns an array snapshot taken in its own transaction, so
                    // deleting layouts here does not change the collection being looped over.
                    foreach (string strLayoutName in GetLayoutNames())
                    {
                        if (strLayoutName.ToUpper() != "MODEL")
                        {
                            LayoutManager.Current.DeleteLayout(strLayoutName);
                        }
                    }

                    // The dictionary is read after the deletions, so it lists only what
                    // LayoutManager left in place.
                    DBDictionary layoutDict = acTrans.GetObject(acCurDb.LayoutDictionaryId, OpenMode.ForRead) as DBDictionary;
                    MessageBox.Show("layoutDict.Count: " + layoutDict.Count);

                    int cnt = 0;
                    // This loop only displays each remaining entry with its position.
                    foreach (DBDictionaryEntry entry in layoutDict)
                    {
                        MessageBox.Show(cnt + " LayoutName: " + entry.Key);
                        cnt++;
                    }

                    cnt = 0;
                    foreach (DBDictionaryEntry entry in layoutDict)
                    {
                        string strLayoutName = entry.Key;

                        MessageBox.Show(cnt + " LayoutName: " + strLayoutName);
                        cnt++;

                        // Renames at most one layout: the first entry that is neither Model nor
                        // Layout1, and only while LayoutExists finds no Layout1. That check
                        // ignores case and makes a fresh GetLayoutNames read. With remaining
                        // entries Model and Sheet2, Sheet2 becomes Layout1, and break ends the
                        // loop.
                        if (strLayoutName.ToUpper() != "MODEL" && strLayoutName.ToUpper() != "LAYOUT1" && LayoutExists("Layout1") == false)
                        {
                            MessageBox.Show("LayoutName old : " + strLayoutName);
                            LayoutManager.Current.RenameLayout(strLayoutName, "Layout1");
                            break;
                        }
                    }
                }
                catch (Exception exp)
                {
                    SimpleLogger.SimpleLog.Log(exp);
                }
                finally
                {
                    // TILEMODE 1 makes model space current; it runs in finally, before the commit,
                    // whether or not the body threw.
                    Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("TILEMODE", 1);
                    acTrans.Commit();
                    acDocEd.WriteMessage(Environment.NewLine + "Function complete: [" + System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + "]");
                }
            }
        }

        /// <summary>
        /// Deletes every layout of pDb except Model and pstrLayoutToKeep, compared
        /// case-insensitively, inside the caller's transaction pTr, which this method neither
        /// commits nor aborts.
        /// </summary>
        public static void EraseAllLayouts(Database pDb, Transaction pTr, string pstrLayoutToKeep)
        {
            MessageBox.Show("pDb.Filename: " + pDb.Filename);
            // The current working database is remembered so that the finally block can restore it
            // even when a deletion throws.
            Database prevDb = HostApplicationServices.WorkingDatabase;
            try
            {
                // LayoutManager.Current acts on the working database, so pDb is made the working
                // database for the deletions.
                HostApplicationServices.WorkingDatabase = pDb;
                DBDictionary layoutDict = pTr.GetObject(pDb.LayoutDictionaryId, OpenMode.ForRead) as DBDictionary;
                foreach (DBDictionaryEntry entry in layoutDict)
                {
                    string strLayoutName1 = entry.Key;
                    // With pstrLayoutToKeep "sheet1", a layout named "Sheet1" is kept and "Sheet2"
                    // is deleted.
                    if ((strLayoutName1.ToUpper() != "MODEL") && (strLayoutName1.ToUpper() != (pstrLayoutToKeep.ToUpper())))
                    {
                        LayoutManager.Current.DeleteLayout(strLayoutName1);
                    }
                }
            }
            catch (Exception exp)
            {
                SimpleLogger.SimpleLog.Log(exp);
            }
            finally
            {
                HostApplicationServices.WorkingDatabase = prevDb;
            }
        }

        /// <summary>
        /// Prompts for a layout name and, if the layout dictionary has that key, draws a circle of
        /// radius 10 centred on the origin in that layout's space and makes the layout current.
        /// </summary>
        public static void EntAddToLayout()
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument;

            Database acCurDb = acDoc.Database;

            Editor acDocEd = acDoc.Editor;

            PromptStringOptions pso = new PromptStringOptions("Enter Layout name");
            // AllowSpaces lets names such as "Sheet 1" be typed; without it, the space bar would
            // end the input.
            pso.AllowSpaces = true;
            PromptResult pr = acDocEd.GetString(pso);
            // Any status other than OK returns before a transaction is started.
            if (pr.Status != PromptStatus.OK)
            {
                return;
            }

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                DBDictionary layout = acTrans.GetObject(acCurDb.LayoutDictionaryId, OpenMode.ForRead) as DBDictionary;
                // An unknown name skips the drawing step, and the empty transaction is still
                // committed.
                if (layout.Contains(pr.StringResult))
                {
                    ObjectId layoutId = layout.GetAt(pr.StringResult);
                    Autodesk.AutoCAD.DatabaseServices.Layout acLayout =
                        acTrans.GetObject(layoutId, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Layout;

                    BlockTableRecord btr =
                        acTrans.GetObject(acLayout.BlockTableRecordId, OpenMode.ForWrite) as BlockTableRecord;

                    Circle acCirc = new Circle(Point3d.Origin, Vector3d.ZAxis, 10);
                    btr.AppendEntity(acCirc);
                    // AddNewlyCreatedDBObject registers the appended circle with the transaction
                    // so it is committed together with the other changes.
                    acTrans.AddNewlyCreatedDBObject(acCirc, true);
                    // The layout is made current before the commit, while the transaction is still
                    // open.
                    LayoutManager.Current.CurrentLayout = pr.StringResult;
                }
                acTrans.Commit();
            }
        }

        /// <summary>
        /// Writes a line to the command line for each paper layout saying whether it is
        /// initialized, judged only by whether it has any viewports yet.
        /// </summary>
        public static void Testlayout()
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument;
            Database db = acDoc.Database;
            Editor ed = acDoc.Editor;

            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                DBDictionary layouts = acTrans.GetObject(db.LayoutDictionaryId, OpenMode.ForRead) as DBDictionary;
                Autodesk.AutoCAD.DatabaseServices.Layout layout = null;

                foreach (DBDictionaryEntry entry in layouts)
                {
                    layout = acTrans.GetObject(entry.Value, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Layout;

                    // ModelType filters out the model layout by its flag rather than by its name.
                    if (!layout.ModelType)
                    {
                        // A viewport count of zero is reported as not initialized; any count above
                        // zero is reported as initialized.
                        if (layout.GetViewports().Count == 0)
                        {
                            ed.WriteMessage(layout.LayoutName + " is not initialized\n");
                        }
                        else
                        {
                            ed.WriteMessage(layout.LayoutName + " is initialized\n");
                        }
                    }
                }
                acTrans.Commit();
            }
        }

        /// <summary>
        /// Builds a new drawing in memory and creates a layout named "newLayout" in it. It copies
        /// the plot settings and all entities of the active drawing's "Layout1" into that layout,
        /// then saves the drawing to a fixed path.
        /// </summary>
        public void CopyLayoutToNewDwg()
        {
            Layout lay = new Layout();
            string copyName = "Layout1";
            Editor ed = Autodesk.AutoCAD.ApplicationServices.
            Core.Application.DocumentManager.MdiActiveDocument.Editor;
            ObjectId layId;
            Database CurrentDb = Autodesk.AutoCAD.ApplicationServices.
            Core.Application.DocumentManager.MdiActiveDocument.Database;
            // Database(true, false) builds the default drawing objects, so the new database has
            // its own layout dictionary and block table without being opened as a document.
            Database NewDb = new Database(true, false);

            using (NewDb)
            using (Transaction tran = NewDb.TransactionManager.StartTransaction())
            {
                // Making NewDb the working database directs LayoutManager.Current.CreateLayout at
                // NewDb rather than at the active drawing.
                Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase = NewDb;

                ObjectId newLayId = LayoutManager.Current.CreateLayout("newLayout");
                Layout newLay =
                    (Layout)tran.GetObject(newLayId, OpenMode.ForWrite);

                // The working database is switched back before Layout1 is read, so GetLayoutId
                // below looks in the active drawing.
                Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase = CurrentDb;

                using (Transaction tran2 = CurrentDb.TransactionManager.StartTransaction())
                {
                    DBDictionary layoutDic =
                     tran2.GetObject(CurrentDb.LayoutDictionaryId, OpenMode.ForRead) as DBDictionary;

                    if (!layoutDic.Contains(copyName))
                    {
                        ed.WriteMessage("Layout named \"Layout1\" does not exist in current dwg");

                        // Returning here leaves both transactions uncommitted; the using blocks
                        // abort them and dispose NewDb, and nothing is saved.
                        return;
                    }
                    layId = LayoutManager.Current.GetLayoutId(copyName);
                    lay = (Layout)tran2.GetObject(layId, OpenMode.ForRead);

                    // CopyFrom copies Layout1's layout and plot settings onto the new layout; its
                    // entities are copied separately below.
                    newLay.CopyFrom(lay);

                    BlockTableRecord blockTableRecord =
                    tran2.GetObject(lay.BlockTableRecordId, OpenMode.ForRead) as BlockTableRecord;

                    ObjectIdCollection objIdCollection = new ObjectIdCollection();

                    // Gathers the id of every entity in Layout1's paper-space block, viewports
                    // included.
                    foreach (ObjectId layoutId in blockTableRecord)
                    {
                        objIdCollection.Add(layoutId);
                    }

                    IdMapping IdMap = new IdMapping();
                    // WblockCloneObjects copies the entities across databases into the new
                    // layout's block record. MangleName renames incoming symbol records whose
                    // names clash in NewDb, and IdMap records the old-to-new ids.
                    CurrentDb.WblockCloneObjects(objIdCollection, newLay.BlockTableRecordId,
                            IdMap, DuplicateRecordCloning.MangleName, false);
                    tran2.Commit();
                }

                tran.Commit();

                // Saves in the AC1027 format, after both transactions have committed.
                NewDb.SaveAs("D:\\newLayout.dwg", DwgVersion.AC1027);
            }
        }

        /// <summary>
        /// Creates layout pstrNewName as a copy of pstrCopyName in the active drawing and returns
        /// its id, or returns the existing id if pstrNewName is already a layout. It returns
        /// ObjectId.Null after setting pstrErrorMessage when the new name fails
        /// AutoCADUtilities.ValidName or the template is missing. On other paths pstrErrorMessage
        /// keeps its incoming value.
        /// </summary>
        public static ObjectId CopyLayout(string pstrCopyName, string pstrNewName, ref string pstrErrorMessage)
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument;

            Editor acDocEd = acDoc.Editor;

            // The document stays locked for the whole operation; the early return and the finally
            // block below each dispose the lock.
            DocumentLock docLock = acDoc.LockDocument();

            Database db = acDoc.Database;

            ObjectId idlayout = ObjectId.Null;

            // Both names are trimmed, so " Layout1 " finds "Layout1".
            string strTemplateLayoutName = pstrCopyName.Trim();

            string strNewLayoutName = pstrNewName.Trim();

            if (AutoCADUtilities.ValidName(strNewLayoutName) != true)
            {
                pstrErrorMessage = "Invalid filename specified for new Layout";
                docLock.Dispose();
                return ObjectId.Null;
            }

            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    BlockTableRecord pBlkTblRec = acTrans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;

                    LayoutManager acLayoutMgr = LayoutManager.Current;

                    DBDictionary layoutDic = acTrans.GetObject(db.LayoutDictionaryId, OpenMode.ForRead) as DBDictionary;
                    // First check the template layout (e.g. Layout1) still exists.
                    if (layoutDic.Contains(strTemplateLayoutName) == false)
                    {
                        pstrErrorMessage = "Template Layout named: [" + pstrCopyName + "] does not exist in current dwg";
                    }
                    // If the new layout already exists, use it.
                    else if (layoutDic.Contains(strNewLayoutName) == true)
                    {
                        // An existing layout is returned as is, without copying, switching space
                        // or regenerating.
                        idlayout = acLayoutMgr.GetLayoutId(strNewLayoutName);
                    }
                    else
                    {
                        // Copy the new layout from the template layout
                        acLayoutMgr.CopyLayout(strTemplateLayoutName, strNewLayoutName);

                        // LayoutManager.CopyLayout returns nothing, so the new layout's id is
                        // looked up by name afterwards.
                        idlayout = acLayoutMgr.GetLayoutId(strNewLayoutName);

                        acTrans.GetObject(idlayout, OpenMode.ForWrite);

                        // Setting TileMode to false turns paper space on, and the editor then
                        // switches to it so the copied layout is shown.
                        db.TileMode = false;

                        acDocEd.SwitchToPaperSpace();

                        acDocEd.Regen();
                    }
                }
                catch (Exception ex)
                {
                    // After a logged exception, idlayout keeps the value it had when the throw
                    // happened, so the caller may get ObjectId.Null or the new id.
                    SimpleLogger.SimpleLog.Log(ex);
                }
                finally
                {
                    // Commit, regen and lock release run in finally on every path through the try,
                    // including the missing-template one.
                    acTrans.Commit();
                    acDocEd.Regen();
                    docLock.Dispose();
                    acDocEd.WriteMessage(Environment.NewLine + "Function complete: [" + System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + "]");
                }
            }
            return idlayout;
        }

        /// <summary>
        /// Command "Test" prompts until the user gives a name that is not yet a layout. It creates
        /// that layout, makes it current, and adds a viewport sized to the printable area of its
        /// paper.
        /// </summary>
        [CommandMethod("Test")]
        public void Test()
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.
            Core.Application.DocumentManager.MdiActiveDocument.Editor;

            Database CurrentDb = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;

            try
            {
                using (Transaction tran = CurrentDb.TransactionManager.StartTransaction())
                {
                    DBDictionary layoutDic = tran.GetObject(CurrentDb.LayoutDictionaryId,
                     OpenMode.ForWrite) as DBDictionary;

                    PromptStringOptions pso = new PromptStringOptions("\nEnter the layout name: ");
                    pso.AllowSpaces = true;

                    PromptResult psr;
                    string lyname;
                    // The prompt repeats while the typed name already exists. Cancelling returns,
                    // and leaving the using block then aborts the transaction.
                    do
                    {
                        psr = ed.GetString(pso);
                        if (psr.Status != PromptStatus.OK)

                            return;
                        lyname = psr.StringResult;
                    } while(layoutDic.Contains(lyname));
                    ObjectId newLayId = LayoutManager.Current.CreateLayout(lyname);
                    
                    LayoutManager.Current.CurrentLayout = lyname;

                    Layout newLay =
                    (Layout)tran.GetObject(newLayId, OpenMode.ForWrite);

                    // PlotPaperMargins holds the unprintable margins, MinPoint for left and bottom
                    // and MaxPoint for right and top, so both are subtracted from the paper size.
                    Point2d minMargin = newLay.PlotPaperMargins.MinPoint;
                    Point2d maxMargin = newLay.PlotPaperMargins.MaxPoint;
                    Point2d size = newLay.PlotPaperSize;


                    double width;
                    double height;
                    // PlotRotation values 0 and 2 are 0° and 180°, and 1 and 3 are 90° and 270°,
                    // so an odd value swaps paper X and Y. Take paper 297 x 210 with margins (5,5)
                    // and (5,17): unrotated gives width 297−5−5 = 287 and height 210−17−5 = 188;
                    // at 90° the width is 188 and the height 287.
                    if ((int)newLay.PlotRotation % 2 == 0)
                    {
                        width = size.X - maxMargin.X - minMargin.X;
                        height = size.Y - maxMargin.Y - minMargin.Y;
                    }
                    else
                    {
                        width = size.Y - maxMargin.Y - minMargin.Y;
                        height =size.X - maxMargin.X - minMargin.X;
                    }

                    BlockTableRecord btr =
                    tran.GetObject(newLay.BlockTableRecordId, OpenMode.ForWrite) as BlockTableRecord;

                    Viewport vp = new Viewport();
                    vp.Width = width;
                    vp.Height = height;
                    // Centring at half the width and half the height puts the viewport's
                    // lower-left corner at the paper-space origin.
                    vp.CenterPoint =
                        new Point3d(width / 2, height / 2, 0);

                    btr.AppendEntity(vp);
                    tran.AddNewlyCreatedDBObject(vp, true);
                    tran.Commit();
                }
            }
            catch (System.Exception ex)
            {
                // System.Exception is caught here, so any failure, not only an AutoCAD one, is
                // written to the command line.
                ed.WriteMessage("\nError: " + ex.Message);
            }
        }

        /// <summary>
        /// Makes each paper layout current in turn and switches to paper space, so every layout is
        /// activated once and the last one in dictionary order stays current.
        /// </summary>
        public static void ActivateAllLayouts()
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument;

            Database acCurDb = acDoc.Database;

            Editor acDocEd = acDoc.Editor;

            // Start a transaction
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Open the Layout Dictionary for read
                DBDictionary layoutDict = acCurDb.LayoutDictionaryId.GetObject(OpenMode.ForRead) as DBDictionary;
                try
                {
                    foreach (DBDictionaryEntry entry in layoutDict)
                    {
                        // The layout is opened through the top transaction only to read its name
                        // for CurrentLayout.
                        string strLayoutName = (entry.Value.GetObject(OpenMode.ForRead) as Layout).LayoutName;
                        if (strLayoutName.ToUpper() != "MODEL")
                        {
                            LayoutManager.Current.CurrentLayout = strLayoutName;

                            acDoc.Editor.SwitchToPaperSpace();
                        }
                    }
                }
                catch (Exception exp)
                {
                    SimpleLogger.SimpleLog.Log(exp);
                    MessageBox.Show(UtilityLibrary.ErrorMessage(exp, MethodBase.GetCurrentMethod().Name.ToString(), acCurDb.Filename.ToString()), "Error");
                }
                finally
                {
                    acTrans.Commit();
                }
            }
        }

        /// <summary>
        /// Makes pstrLayoutName the current layout and switches to paper space; an AutoCAD
        /// exception is only logged, and the transaction is committed either way.
        /// </summary>
        public static void ActivateLayout(string pstrLayoutName)
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument;

            Database acCurDb = acDoc.Database;

            Editor acDocEd = acDoc.Editor;

            // Start a transaction
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                try
                {
                    LayoutManager.Current.CurrentLayout = pstrLayoutName;
                    acDoc.Editor.SwitchToPaperSpace();
                }
                catch (Exception exp)
                {
                    SimpleLogger.SimpleLog.Log(exp);
                }
                finally
                {
                    acTrans.Commit();
                }
            }
        }

        /// <summary>
        /// Creates layout name and initializes it. It gives the layout plot settings for the "DWG
        /// to PDF.pc3" device with the named A3 media, 0° rotation and millimetre units, then makes
        /// it current in paper space.
        /// </summary>
        private void CreateNewLayout(string name)
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument;

            Editor acDocEd = acDoc.Editor;

            DocumentLock docLock = acDoc.LockDocument();

            Database db = acDoc.Database;

            try
            {
                using (Transaction t = db.TransactionManager.StartTransaction())
                {
                    LayoutManager lm = LayoutManager.Current;
                    try
                    {
                        ObjectId id = lm.CreateLayout(name);
                        Autodesk.AutoCAD.DatabaseServices.Layout pLayout =
                            t.GetObject(id, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Layout;

                        // The new layout is initialized before its plot settings are copied out
                        // below.
                        pLayout.Initialize();

                        PlotInfo plotInfo = new PlotInfo();
                        plotInfo.Layout = pLayout.ObjectId;
                        // PlotSettings(false) creates paper-space settings to match a paper
                        // layout. CopyFrom fills them from the layout, so only the fields set
                        // below change.
                        PlotSettings pltset = new PlotSettings(false);

                        pltset.CopyFrom(pLayout);

                        // The validator sets the device and media together, then the rotation,
                        // then the paper units on pltset.
                        PlotSettingsValidator psv = PlotSettingsValidator.Current;

                        psv.SetPlotConfigurationName(pltset, "DWG to PDF.pc3", "ISO_A3_(420.00_x_297.00_MM)");

                        psv.SetPlotRotation(pltset, PlotRotation.Degrees000);
                        psv.SetPlotPaperUnits(pltset, PlotPaperUnit.Millimeters);

                        // Copying the edited settings back onto the layout is what applies them;
                        // pltset itself is never added to the database.
                        pLayout.CopyFrom(pltset);

                        //Commit the transaction after the plotInfo has been created
                        t.Commit();


                        // The layout switch, tile mode change and regen come after Commit, so they
                        // run outside the committed work.
                        lm.CurrentLayout = name;

                        db.TileMode = false;

                        acDocEd.SwitchToPaperSpace();

                        acDocEd.Regen();
                    }
                    catch (Exception exp)
                    {
                        SimpleLogger.SimpleLog.Log(exp);
                        // Abort rolls back the creation only when the failure came before Commit.
                        t.Abort();

                        acDocEd.Regen();
                    }
                }
            }
            catch (Exception exp)
            {
                SimpleLogger.SimpleLog.Log(exp);
            }
            finally
            {
                docLock.Dispose();
            }
        }

        /// <summary>
        /// Asks for Asc or Desc and renumbers the tab order of the paper layouts by name. It
        /// returns true only when a keyword was accepted; otherwise it prints *Cancel*.
        /// </summary>
        public static bool SortLayoutsByName()
        {
            Editor acDocEd = Autodesk.AutoCAD.ApplicationServices.
            Core.Application.DocumentManager.MdiActiveDocument.Editor;

            bool blnSuccessful = false;

            PromptKeywordOptions pko = new PromptKeywordOptions("\nEnter sorting order: ");
            pko.Keywords.Add("Asc");
            pko.Keywords.Add("Desc");
            // AppendKeywordsToMessage adds the keyword list to the prompt text.
            pko.AppendKeywordsToMessage = true;

            PromptResult pr = acDocEd.GetKeywords(pko);

            if (pr.Status == PromptStatus.OK)
            {
                // pr.StringResult holds the chosen keyword, which the private SetLayoutOrder
                // compares case-insensitively with "ASC"; any other value sorts descending.
                SetLayoutOrder(pr.StringResult);
                acDocEd.Regen();

                blnSuccessful = true;
            }
            else
            {
                acDocEd.WriteMessage("\n*Cancel*\n");
            }
            return blnSuccessful;
        }

        /// <summary>
        /// Prompts for a name and creates that layout unless it already exists. AllowSpaces is left
        /// at its default of false, so a space ends the input.
        /// </summary>
        public static void CreateNewLayout()
        {
            Editor acDocEd = Autodesk.AutoCAD.ApplicationServices.
            Core.Application.DocumentManager.MdiActiveDocument.Editor;

            PromptStringOptions pso = new PromptStringOptions("\nEnter a new layout name: ");

            PromptResult pr;

            pr = pr = acDocEd.GetString(pso);

            if (pr.Status == PromptStatus.OK)
            {
                CreateLayout(pr.StringResult);
                acDocEd.Regen();
            }
            else
            {
                acDocEd.WriteMessage("\n*Cancel*\n");
            }
        }

        /// <summary>
        /// Deletes all paper layouts through ClearLayouts, then always prints the removal message.
        /// </summary>
        public static void ClearAllLayout()
        {
            Editor acDocEd = Autodesk.AutoCAD.ApplicationServices.
            Core.Application.DocumentManager.MdiActiveDocument.Editor;

            ClearLayouts();
            acDocEd.WriteMessage("All layouts have been removed.");
        }

        /// <summary>
        /// Returns the names of every layout except Model, in dictionary order. They are read in a
        /// short transaction of its own on HostApplicationServices.WorkingDatabase, which may
        /// differ from the database a caller holds.
        /// </summary>
        private static string[] GetLayoutNames()
        {
            List<Autodesk.AutoCAD.DatabaseServices.Layout> layoutCollection = new List<Autodesk.AutoCAD.DatabaseServices.Layout>();
            Database CurrentDb = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
            string[] names;

            using (Transaction tran = CurrentDb.TransactionManager.StartTransaction())
            {
                DBDictionary layoutDic =
                   tran.GetObject(CurrentDb.LayoutDictionaryId, OpenMode.ForRead) as DBDictionary;

                foreach (DBDictionaryEntry entry in layoutDic)
                {
                    ObjectId layoutObjId = entry.Value;

                    layoutCollection.Add(tran.GetObject(layoutObjId, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Layout);
                }
                // Model is filtered out case-insensitively, so a drawing with only Model yields an
                // empty array.
                names = layoutCollection.Where(l => l.LayoutName.ToUpper() != "MODEL")
                                        .Select(l => l.LayoutName).ToArray();
                tran.Commit();
            }

            int cnt = layoutCollection.Count;

            return names;
        }

        /// <summary>
        /// Returns the non-Model layout names of pDoc's database in dictionary order, read in a
        /// transaction of its own.
        /// </summary>
        public static List<string> GetAllLayoutNames(Autodesk.AutoCAD.ApplicationServices.Document pDoc, ref int pintTotalFound)
        {
            Database CurrentDb = pDoc.Database;

            List<Autodesk.AutoCAD.DatabaseServices.Layout> layoutCollection = new List<Autodesk.AutoCAD.DatabaseServices.Layout>();

            List<string> alllayoutCollection = new List<string>();

            using (Transaction tran = CurrentDb.TransactionManager.StartTransaction())
            {
                DBDictionary layoutDic =
                   tran.GetObject(CurrentDb.LayoutDictionaryId, OpenMode.ForRead) as DBDictionary;

                foreach (DBDictionaryEntry entry in layoutDic)
                {
                    ObjectId layoutObjId = entry.Value;

                    layoutCollection.Add(tran.GetObject(layoutObjId, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Layout);
                }
                foreach (Autodesk.AutoCAD.DatabaseServices.Layout l in layoutCollection)
                {
                    if (l.LayoutName.ToUpper() != "MODEL")
                    {
                        alllayoutCollection.Add(l.LayoutName);
                    }
                }
                tran.Commit();
            }

            int totalFound = layoutCollection.Count;

            return alllayoutCollection;
        }

        /// <summary>
        /// Opens id for read in tran and returns null when the object is not a Layout.
        /// </summary>
        private static Autodesk.AutoCAD.DatabaseServices.Layout GetLayoutFromId(ObjectId id, Transaction tran)
        {
            return tran.GetObject(id, OpenMode.ForRead) as Autodesk.AutoCAD.DatabaseServices.Layout;
        }



        /// <summary>
        /// Creates layoutName through LayoutManager.Current only when no layout matches it
        /// case-insensitively; an existing name returns silently.
        /// </summary>
        private static void CreateLayout(string layoutName)
        {
            string[] layouts = GetLayoutNames();

            if (LayoutExists(layoutName, layouts))
            {
                return;
            }

            LayoutManager.Current.CreateLayout(layoutName);
        }

        /// <summary>
        /// Deletes every non-Model layout through LayoutManager.Current without starting a
        /// transaction; the names are a snapshot from GetLayoutNames.
        /// </summary>
        public static void ClearLayouts()
        {
            string[] layouts = GetLayoutNames();

            foreach (string strLayoutName in layouts)
            {
                LayoutManager.Current.DeleteLayout(strLayoutName);
            }
        }


        /// <summary>
        /// Deletes every layout of the active drawing except Model and pstrLayoutToKeep, compared
        /// case-insensitively. The commit runs only when the whole loop finishes; on an AutoCAD
        /// exception a message box shows it and the transaction is disposed without a commit.
        /// </summary>
        public static void ClearLayouts(string pstrLayoutToKeep)
        {
            string[] layouts = GetLayoutNames();

            Document acDoc = Autodesk.AutoCAD.ApplicationServices.
            Core.Application.DocumentManager.MdiActiveDocument;

            Editor acDocEd = acDoc.Editor;

            Database acCurDb = acDoc.Database;

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                try
                {
                    DBDictionary layoutDict = acTrans.GetObject(acCurDb.LayoutDictionaryId, OpenMode.ForRead) as DBDictionary;
                    foreach (DBDictionaryEntry entry in layoutDict)
                    {
                        string strLayoutName = entry.Key;
                        if ((strLayoutName.ToUpper() != "MODEL") && (strLayoutName.ToUpper() != pstrLayoutToKeep.ToUpper()))
                        {
                            LayoutManager.Current.DeleteLayout(strLayoutName);
                        }
                    }
                    acTrans.Commit();
                }
                catch (Exception exp)
                {
                    MessageBox.Show(exp.Message);
                }
            }
        }


        /// <summary>
        /// Locks the active document and deletes every layout except Model and pstrLayoutToKeep
        /// inside a committed transaction, then regenerates. Failures are logged and shown with the
        /// drawing's file name.
        /// </summary>
        public static void LayoutsRemoveAll(string pstrLayoutToKeep)
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument.Editor;

            Database db = ed.Document.Database;

            Document acDoc = Autodesk.AutoCAD.ApplicationServices.
            Core.Application.DocumentManager.MdiActiveDocument;

            try
            {
                using (acDoc.LockDocument())
                {
                    using (Transaction tran = db.TransactionManager.StartTransaction())
                    {
                        // The names are a snapshot array from the working database, so the
                        // deletions do not alter the collection being iterated.
                        string[] layouts = GetLayoutNames();

                        foreach (string strLayoutName in layouts)
                        {
                            if ((strLayoutName.ToUpper() != "MODEL") && (strLayoutName.ToUpper() != pstrLayoutToKeep.ToUpper()))
                            {
                                LayoutManager.Current.DeleteLayout(strLayoutName);
                            }
                        }

                        tran.Commit();
                        ed.Regen();
                    }
                }
            }
            catch (Exception exp)
            {
                SimpleLogger.SimpleLog.Log(exp);
                MessageBox.Show(UtilityLibrary.ErrorMessage(exp, MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
            }
        }

        /// <summary>
        /// Performs the same deletion as the other overload, without the closing Regen. It uses a
        /// transaction started here on the active document's database and committed before the lock
        /// is released.
        /// </summary>
        public static void LayoutsRemoveAll(Transaction pTr, string pstrLayoutToKeep)
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.
                Core.Application.DocumentManager.MdiActiveDocument.Editor;

            Database db = ed.Document.Database;

            Document acDoc = Autodesk.AutoCAD.ApplicationServices.
            Core.Application.DocumentManager.MdiActiveDocument;


            try
            {
                using (acDoc.LockDocument())
                {
                    using (pTr = db.TransactionManager.StartTransaction())
                    {
                        string[] layouts = GetLayoutNames();

                        foreach (string strLayoutName in layouts)
                        {
                            if ((strLayoutName.ToUpper() != "MODEL") && (strLayoutName.ToUpper() != pstrLayoutToKeep.ToUpper()))
                            {
                                LayoutManager.Current.DeleteLayout(strLayoutName);
                            }
                        }

                        pTr.Commit();
                    }
                }
            }
            catch (Exception exp)
            {
                SimpleLogger.SimpleLog.Log(exp);
                MessageBox.Show(UtilityLibrary.ErrorMessage(exp, MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
            }
        }

        /// <summary>
        /// Saves pDb to filename with only pstrLayoutToKeep left among the paper layouts, then
        /// undoes the deletions in memory. The names come from GetLayoutNames on the working
        /// database, and the deletions go through LayoutManager.Current.
        /// </summary>
        public static void LayoutsRemoveAllSave(Database pDb, string filename, string pstrLayoutToKeep)
        {
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.
            Core.Application.DocumentManager.GetDocument(pDb);

            Editor ed = acDoc.Editor;

            try
            {

                using (acDoc.LockDocument())
                {
                    using (Transaction tran = pDb.TransactionManager.StartTransaction())
                    {
                        string[] layouts = GetLayoutNames();

                        foreach (string strLayoutName in layouts)
                        {
                            // No Model test is made here because GetLayoutNames already leaves
                            // Model out; the keep comparison ignores case.
                            if (strLayoutName.ToUpper() != (pstrLayoutToKeep.ToUpper()))
                            {
                                MessageBox.Show("pstrLayoutToKeep: " + pstrLayoutToKeep);
                                MessageBox.Show("DeleteLayout(LayoutName): " + strLayoutName);
                                LayoutManager.Current.DeleteLayout(strLayoutName);
                            }
                        }

                        MessageBox.Show("pDb.SaveAs(filename: " + filename);
                        // SaveAs runs while the deletions are still pending in the open
                        // transaction, reusing the security parameters of the document's own
                        // database.
                        pDb.SaveAs(filename, true, DwgVersion.AC1027, acDoc.Database.SecurityParameters);
                        // Abort instead of Commit rolls the deletions back, so pDb again has all
                        // its layouts for the next call from SplitLayouts2Dwgs.
                        tran.Abort();

                        ed.Regen();
                    }
                }
            }
            catch (Exception exp)
            {
                SimpleLogger.SimpleLog.Log(exp);
                MessageBox.Show(UtilityLibrary.ErrorMessage(exp, MethodBase.GetCurrentMethod().Name.ToString(), pDb.Filename.ToString()), "Error");
            }
        }


        /// <summary>
        /// True when any entry of layouts equals pstrLayoutName ignoring case, so "layout1" matches
        /// "Layout1". Model never matches when the list comes from GetLayoutNames, which excludes
        /// it.
        /// </summary>
        private static bool LayoutExists(string pstrLayoutName, string[] layouts)
        {
            int foundCount = layouts.Where(l => l.ToUpper() == pstrLayoutName.ToUpper()).Count();

            return foundCount > 0;
        }

        /// <summary>
        /// Makes the same case-insensitive test against a fresh GetLayoutNames read of the working
        /// database.
        /// </summary>
        public static bool LayoutExists(string pstrLayoutName)
        {
            int foundCount = GetLayoutNames().Where(l => l.ToUpper() == pstrLayoutName.ToUpper()).Count();

            return foundCount > 0;
        }
        /// <summary>
        /// Sorts the non-Model names and writes TabOrder 1, 2, 3 and so on in that order; "ASC" in
        /// any case sorts ascending, and any other value sorts descending. orderby uses the
        /// culture-aware default string comparer, so Sheet2, sheet1, Sheet3 sorted ascending get
        /// tabs sheet1 = 1, Sheet2 = 2, Sheet3 = 3.
        /// </summary>
        private static void SetLayoutOrder(string order)
        {
            string[] layouts = GetLayoutNames();

            string[] orderedlayouts;

            if (order.ToUpper() == "ASC")
            {
                orderedlayouts =
            (from l in layouts orderby l select l).ToArray();
            }
            else
            {
                orderedlayouts =
            (from l in layouts orderby l descending select l).ToArray();
            }

            using (Transaction tran =
            Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                LayoutManager acLayoutMgr = LayoutManager.Current;
                // Counting from 1 leaves position 0 to the Model layout, which is absent from the
                // names.
                int i = 1;
                foreach (string layout in orderedlayouts)
                {
                    ObjectId laytId = acLayoutMgr.GetLayoutId(layout);

                    Autodesk.AutoCAD.DatabaseServices.Layout lay =
               tran.GetObject(laytId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Layout;

                    // Each layout is opened for write to take its new TabOrder, and the single
                    // commit below applies the whole order together.
                    lay.TabOrder = i;
                    i++;
                }

                tran.Commit();

            }

        }

        /// <summary>
        /// Renumbers tabs exactly as the private overload does, with the direction given by
        /// pblnAscending instead of a keyword.
        /// </summary>
        public static void SetLayoutOrder(bool pblnAscending)
        {
            string[] layouts = GetLayoutNames();

            string[] orderedlayouts;

            if (pblnAscending)
            {
                orderedlayouts =
            (from l in layouts orderby l select l).ToArray();
            }
            else
            {
                orderedlayouts =
            (from l in layouts orderby l descending select l).ToArray();
            }

            using (Transaction tran =
            Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                LayoutManager acLayoutMgr = LayoutManager.Current;
                int i = 1;
                foreach (string layout in orderedlayouts)
                {
                    ObjectId laytId = acLayoutMgr.GetLayoutId(layout);

                    Autodesk.AutoCAD.DatabaseServices.Layout lay =
               tran.GetObject(laytId, OpenMode.ForWrite) as Autodesk.AutoCAD.DatabaseServices.Layout;

                    lay.TabOrder = i;
                    i++;
                }

                tran.Commit();

            }

        }

        /// <summary>
        /// Adds a paper-space named view called pstrViewName that covers the drawing limits and is
        /// tied to the current layout; nothing is added if the view already exists.
        /// </summary>
        public void CreateLayoutView(string pstrViewName)
        {
            // Get the current document and database
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;

            Editor ed = acDoc.Editor;

            // Start a transaction
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                // Open the View table for read
                ViewTable acViewTbl;
                acViewTbl = acTrans.GetObject(acCurDb.ViewTableId, OpenMode.ForRead) as ViewTable;

                // Check to see if the View table record exists
                if (acViewTbl.Has(pstrViewName) == false)
                {
                    // Get the lower left and upper right coordinates of the drawing limits
                    Point2d ptLL = (Point2d)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("LIMMIN");
                    Point2d ptUR = (Point2d)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("LIMMAX");

                    // Create the new ViewTableRecord object
                    ViewTableRecord acView = new ViewTableRecord();

                    // Assign the View's attributes
                    acView.CenterPoint = ptLL + (ptUR - ptLL) * 0.5;
                    acView.Height = ptUR.Y - ptLL.Y;
                    acView.Width = ptUR.X - ptLL.X;
                    acView.ViewDirection = new Vector3d(0, 0, 1);
                    acView.SetUcsToWorld();
                    acView.Name = pstrViewName;
                    acView.IsPaperspaceView = true;

                    // The view table was opened for read for the Has check and is raised to write
                    // only when a view is about to be added.
                    acViewTbl.UpgradeOpen();

                    // and add it to the View table and transaction
                    acViewTbl.Add(acView);

                    LayoutManager acLayoutMgr = LayoutManager.Current;
                    // The view is attached to whichever layout is current at the time of the call.
                    ObjectId idLayout = acLayoutMgr.GetLayoutId(acLayoutMgr.CurrentLayout);
                    acView.Layout = idLayout;

                    acTrans.AddNewlyCreatedDBObject(acView, true);
                }
                // Commit changes made to database
                acTrans.Commit();
            }
        }

        /// <summary>
        /// Makes layout ln current within a transaction on the active drawing, committed right
        /// away.
        /// </summary>
        public static void SetCurrentLayout(string ln)
        {
            using (Transaction CurrentTr =
                Autodesk.AutoCAD.ApplicationServices.Core.
                Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction())
            {
                LayoutManager.Current.CurrentLayout = ln;
                CurrentTr.Commit();
            }
        }

        /// <summary>
        /// Saves one drawing per paper layout of pDb's document, each keeping only that layout, in
        /// the source file's folder. An unnamed drawing gets a command-line message and nothing is
        /// written.
        /// </summary>
        public static void SplitLayouts2Dwgs(Database pDb)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.
                Application.DocumentManager.GetDocument(pDb);

            Editor ed = doc.Editor;

            try
            {
                // DWGTITLED is 0 until the drawing has a file name, and without one there is no
                // folder or base name to build the output paths from.
                if ((short)Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("DWGTITLED") == 0)
                {
                    ed.WriteMessage("\nCommand cannot be used on an unnamed drawing");
                    return;
                }

                // For a drawing "Plan.dwg" and layout "A1", string.Format on this pattern gives
                // "Plan_A1.dwg" in the same folder.
                var pattern = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(doc.Name),
                                                     System.IO.Path.GetFileNameWithoutExtension(doc.Name)) + "_{0}.dwg";
                foreach (string ln in GetLayoutNames())
                {
                    var filename = string.Format(pattern, ln);
                    MessageBox.Show("1: " + ln);
                    MessageBox.Show("filename: " + filename);
                    // Each call aborts its deletions after saving, so every pass starts from the
                    // full layout list taken before the loop.
                    LayoutsRemoveAllSave(pDb, filename, ln);
                }
            }
            catch (Exception exp)
            {
                SimpleLogger.SimpleLog.Log(exp);
                MessageBox.Show(UtilityLibrary.ErrorMessage(exp, MethodBase.GetCurrentMethod().Name.ToString(), pDb.Filename.ToString()), "Error");
            }
        }
    }
}
