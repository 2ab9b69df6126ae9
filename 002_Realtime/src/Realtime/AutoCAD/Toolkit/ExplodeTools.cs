/*
 * Explodes block references, groups and other entities in the active drawing. The superBurst path
 * takes block references from a selection, rewrites their attributes as plain text and explodes
 * their geometry into the current space. It recurses into nested blocks, erases every reference it
 * explodes and counts them. ExplodeBlock does a similar depth-first pass using ExplodeToOwnerSpace
 * and an ObjectAppended hook. ExplodeObjectAll and ExplodeEntities explode arbitrary selected
 * entities and append the pieces, and ExplodeGroups dissolves every group while leaving its
 * members in the drawing.
 */
using System;
using System.Linq;
using System.Reflection;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

using Realtime.Common.Toolkit;
using System.Collections.Generic;

namespace Realtime.AutoCAD.Toolkit
{
   
    public class ExplodeTools
    {

        //Ref: http://www.theswamp.org/index.php?topic=39028.300
        static string[] PropsToCopy = new string[] { "VerticalMode", "HorizontalMode", "Position", "Normal", "Rotation", "Height", "WidthFactor", "Thickness", "TextStyle", "TextStyleId", "TextString", "Oblique", "AlignmentPoint" };

        /// <summary>
        /// Copies one property by reflection. If either type lacks p, GetProperty returns null and
        /// the resulting exception is swallowed, as is any exception from the getter or setter, so
        /// one failed property never stops the rest.
        /// </summary>
        static void tryCopyProp(object target, object source, string p)
        {
            try
            {
                object v = source.GetType().GetProperty(p).GetValue(source, null);
                target.GetType().GetProperty(p).SetValue(target, v, null);
            }
            catch { }
        }
        /// <summary>
        /// Copies the names in array order, each one independently of the others.
        /// </summary>
        static void copyProps(object target, object source, string[] names)
        {
            foreach (string p in names)
                tryCopyProp(target, source, p);
        }

        /// <summary>
        /// Replaces block with its attributes as DBText and its exploded geometry in cspace,
        /// recursing into nested references, then erases block. Returns 1 for block plus the count
        /// from each nested reference, so a block holding two plain nested blocks returns 3. A
        /// failed explode returns 0.
        /// </summary>
        static int deepExplode(Database db, Transaction tr, BlockTableRecord cspace, BlockReference block)
        {
            List<DBText> texts = new List<DBText>();
            foreach (ObjectId subid in block.AttributeCollection)
            {
                AttributeReference aref = tr.GetObject(subid, OpenMode.ForRead) as AttributeReference;
                DBText t = new DBText();
                // Defaults and alignment are set before copying, so any property the attribute
                // does not supply keeps the database value.
                t.SetDatabaseDefaults(db);
                t.AdjustAlignment(db);
                copyProps(t, aref, PropsToCopy);
                // Colour index 0 is ByBlock, so colour and layer come from the block reference.
                // 256 is ByLayer, so both come from the attribute. 1 to 255 is an explicit index
                // copied as ColorIndex. Any other value leaves the defaults.
                int cindex = aref.ColorIndex; if (cindex == 0) copyProps(t, block, new string[] { "Color", "Layer" });
                else if (cindex == 256) copyProps(t, aref, new string[] { "Color", "Layer" });
                else if (cindex > 0 && cindex < 256) copyProps(t, aref, new string[] { "ColorIndex", "Layer" });
                cspace.AppendEntity(t);
                tr.AddNewlyCreatedDBObject(t, true);
                texts.Add(t);
            }

            int exploded = 1;
            using (DBObjectCollection objs = new DBObjectCollection())
            {
                // On a failed explode nothing is appended for the geometry. The attribute text
                // already added is erased again and the block is kept.
                try { block.Explode(objs); } catch { foreach (DBText txt in texts) txt.Erase(); return 0; }
                foreach (DBObject obj in objs)
                {
                    // Attribute definitions in the block produce no output, because the attributes
                    // were already turned into text above.
                    if (obj as AttributeDefinition != null)
                        continue;
                    Entity ent = obj as Entity;
                    // Geometry set to ByBlock takes the reference's colour and layer, so it keeps
                    // the look it had inside the block.
                    if (ent.ColorIndex == 0) copyProps(ent, block, new string[] { "Color", "Layer" });
                    cspace.AppendEntity(ent);
                    tr.AddNewlyCreatedDBObject(ent, true);
                    BlockReference br = obj as BlockReference;
                    // The nested reference is appended first, then exploded and erased by the
                    // recursive call. If that explode fails, it stays in the space as a block and
                    // adds 0.
                    if (br != null) exploded += deepExplode(db, tr, cspace, br);
                }
            }

            // The caller opened block for read, so it must be upgraded before Erase.
            block.UpgradeOpen();
            block.Erase();

            return exploded;
        }

        /// <summary>
        /// Runs every selected reference through deepExplode in one transaction on the working
        /// database and sums their counts. Each selected id is cast straight to BlockReference, so
        /// the selection must hold only block references.
        /// </summary>
        static int superBurst(SelectionSet sset)
        {
            var db = HostApplicationServices.WorkingDatabase;
            int count = 0;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var cspace = tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite) as BlockTableRecord;

                foreach (SelectedObject sobj in sset)
                {
                    BlockReference block = (BlockReference)tr.GetObject(sobj.ObjectId, OpenMode.ForRead);
                    count += deepExplode(db, tr, cspace, block);
                }

                tr.Commit();
            }
            return count;
        }
        public static void superBurstCmd()
        {
            var ed = Application.DocumentManager.MdiActiveDocument.Editor;
            ed.WriteMessage("\nSelect block(s) for SuperBurst...");
            // Start group code with INSERT limits the selection to block references, which
            // superBurst requires.
            var tv = new TypedValue[] { new TypedValue((int)(DxfCode.Start), "INSERT") };
            PromptSelectionResult psr = ed.GetSelection(new SelectionFilter(tv));
            if (psr.Status == PromptStatus.OK && psr.Value.Count > 0)
            {
                int cnt = superBurst(psr.Value);
                ed.WriteMessage("\nNumber of block(s) exploded [{0}] ", cnt);
            }
        }

        public static void superBurstAll()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            
            SelectionFilter selfilter = new SelectionFilter(new TypedValue[]   {
                    new TypedValue((int)(DxfCode.Start), "INSERT")   });
            
            // SelectAll takes every matching block reference without prompting, and superBurst
            // still appends the pieces to the current space.
            PromptSelectionResult psr = ed.SelectAll(selfilter);
            
            if (psr.Status == PromptStatus.OK && psr.Value.Count > 0)
            {
                int cnt = superBurst(psr.Value);                
                ed.WriteMessage(Environment.NewLine + "Function complete: [" + System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + "]");
                ed.WriteMessage(Environment.NewLine + "Number of block(s) exploded [{0}] ", cnt);
            }
        }

        /// <summary>
        /// pstrDXFCode is a DXF entity type name such as LWPOLYLINE. Every entity of that type is
        /// opened for write and handed to ExplodeObject, which runs its own nested transaction on
        /// the same database. The outer commit in finally keeps all entities exploded before any
        /// caught exception.
        /// </summary>
        public static void ExplodeObjectAll(string pstrDXFCode)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    TypedValue[] tvs = new TypedValue[1] { new TypedValue((int)(DxfCode.Start), pstrDXFCode) };
                    
                    SelectionFilter selFilter = new SelectionFilter(tvs);

                    PromptSelectionResult result = ed.SelectAll(selFilter);

                    if (result.Status == PromptStatus.OK)
                    {
                        if (result.Value.Count > 0)
                        {
                            // Chooses the ending by count: 1 prints entity, 3 prints entities.
                            ed.WriteMessage("\nFound {0} entit{1}.", result.Value.Count, (result.Value.Count == 1 ? "y" : "ies"));

                            foreach (SelectedObject so in result.Value)
                            {
                                if (so != null)
                                {
                                    Entity ent = tr.GetObject(so.ObjectId, OpenMode.ForWrite) as Entity;
                                    if (ent != null)
                                    {
                                        ExplodeObject(ent);
                                    }
                                }
                            }
                        }
                    }
                }

                catch (Autodesk.AutoCAD.Runtime.Exception excp)
                {
                    System.Windows.Forms.MessageBox.Show(UtilityLibrary.ErrorMessage(excp, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(),db.Filename.ToString()), "Error");
                }
                finally
                {
                    tr.Commit();
                    ed.WriteMessage(Environment.NewLine + "Function complete: [" + System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + ": " + pstrDXFCode + "]");

                }

            }
        }

        /// <summary>
        /// pEnt must already be open for write in an enclosing transaction, because Erase is called
        /// without UpgradeOpen. The pieces go to model space wherever pEnt lived. The returned
        /// collection holds those same objects, now in the database.
        /// </summary>
        public static DBObjectCollection ExplodeObject(Entity pEnt)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            DBObjectCollection dboc = new DBObjectCollection();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord ms = tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                    pEnt.Explode(dboc);
                    foreach (Entity ent in dboc)
                    {
                        ms.AppendEntity(ent);
                        tr.AddNewlyCreatedDBObject(ent, true);
                    }
                    pEnt.Erase();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception excp)
                {
                    System.Windows.Forms.MessageBox.Show(UtilityLibrary.ErrorMessage(excp, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
                finally
                {
                    tr.Commit();
                }
            }
            return dboc;
        }

        public static void ExplodeEntities()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // Rejecting objects from other spaces keeps the selection to the current space, where
            // all exploded pieces are appended below.
            PromptSelectionOptions opts = new PromptSelectionOptions();
            opts.MessageForAdding = "\nSelect objects to explode: ";
            opts.AllowDuplicates = false;
            opts.AllowSubSelections = true;
            opts.RejectObjectsFromNonCurrentSpace = true;
            opts.RejectObjectsOnLockedLayers = false;
            PromptSelectionResult res = ed.GetSelection(opts);

            if (res.Status != PromptStatus.OK)
                return;

            bool erase = false;
            if (res.Value.Count > 0)
            {
                PromptKeywordOptions kwopt = new PromptKeywordOptions("\nErase original objects?");
                kwopt.AllowNone = true;
                kwopt.Keywords.Add("Yes");
                kwopt.Keywords.Add("No");
                kwopt.Keywords.Default = "No";
                PromptResult kwres = ed.GetKeywords(kwopt);

                // Any status other than OK ends the command before anything is exploded.
                if (kwres.Status != PromptStatus.OK)
                    return;

                // Only the keyword Yes sets erase, and any other answer leaves the originals in
                // place.
                erase = (kwres.StringResult == "Yes");
            }
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                    try
                    {
                        DBObjectCollection objs = new DBObjectCollection();

                        foreach (SelectedObject so in res.Value)
                        {
                            Entity ent = tr.GetObject(so.ObjectId, OpenMode.ForRead) as Entity;

                            // Explode adds the new pieces to the shared objs collection without
                            // changing ent. Pieces from all selected entities build up there and
                            // are appended together after the loop.
                            ent.Explode(objs);

                            if (erase)
                            {
                                // ent was opened for read, so it is upgraded before erasing.
                                ent.UpgradeOpen();
                                ent.Erase();
                            }
                        }

                        BlockTableRecord cspace = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                        foreach (Object item in objs)
                        {
                            Entity tient = (item as Entity);
                            cspace.AppendEntity(tient);
                            tr.AddNewlyCreatedDBObject(tient, true);
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception excp)
                    {
                        System.Windows.Forms.MessageBox.Show(UtilityLibrary.ErrorMessage(excp, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(),db.Filename.ToString()), "Error");
                    }
                    finally
                    {
                        tr.Commit();
                    }
            }
        }

        //Ref: https://forums.autodesk.com/autodesk/attachments/autodesk/152/143635/1/how%20to%20Explode%20Group%20Object.txt
        public static void ExplodeGroups()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    // Groups live in the ACAD_GROUP dictionary under the named objects dictionary,
                    // and a drawing without that entry has no groups to dissolve.
                    DBDictionary acadGroupDictionary = (DBDictionary)tr.GetObject(
                                    db.NamedObjectsDictionaryId, OpenMode.ForRead, false, false);
                    if (acadGroupDictionary.Contains("ACAD_GROUP"))
                    {
                        DBDictionary dc = (DBDictionary)tr.GetObject(acadGroupDictionary.GetAt("ACAD_GROUP"),
                                                                           OpenMode.ForWrite, false, false);
                        foreach (DBDictionaryEntry item in dc)
                        {
                            var dictEntry = (System.Collections.DictionaryEntry)item;
                            ObjectId id = dc.GetAt(dictEntry.Key.ToString());
                            // Each group is emptied of its member ids and then erased. The member
                            // entities stay in the drawing and are only ungrouped.
                            Group g = (Group)tr.GetObject(id, OpenMode.ForWrite, false, false);
                            ObjectId[] objIds = g.GetAllEntityIds();
                            for (int i = 0; i < objIds.Length; i++)
                            {
                                g.Remove(objIds[i]);
                            }
                            g.Erase();
                        }
                    }
                    else
                    {
                        ed.WriteMessage("No Groups found");
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception excp)
                {
                    SimpleLogger.SimpleLog.Log(excp);
                    System.Windows.Forms.MessageBox.Show(UtilityLibrary.ErrorMessage(excp, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(),db.Filename.ToString()), "Error");
                }
                finally
                {
                    tr.Commit();                    
                }
            }
        }

        /// <summary>
        /// Prompts for one block reference, with subclasses allowed because exactMatch is false. It
        /// explodes the reference fully, nested blocks included, then commits.
        /// </summary>
        public static void ExplodeBock()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            if (doc == null)
                return;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            PromptEntityOptions peo = new PromptEntityOptions("\nSelect block to explode");
            peo.SetRejectMessage("Must be a block.");
            peo.AddAllowedClass(typeof(BlockReference), false);
            PromptEntityResult per = ed.GetEntity(peo);

            if (per.Status != PromptStatus.OK)
                return;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                ExplodeBlock(tr, db, per.ObjectId);
                tr.Commit();
            }
        }

        /// <summary>
        /// Explodes the reference into its owner space, then, depth first, every block reference
        /// that explode creates. With erase true, each reference is erased after its nested ones:
        /// for A holding B holding C, C is exploded and erased, then B is erased, then A.
        /// </summary>
        private static void ExplodeBlock(Transaction tr, Database db, ObjectId id, bool erase = true)
        {
            BlockReference br = tr.GetObject(id, OpenMode.ForRead) as BlockReference;
            ObjectIdCollection toExplode = new ObjectIdCollection();

            // Collects the ids of block references appended while this level explodes, because
            // ExplodeToOwnerSpace returns no list of what it created.
            ObjectEventHandler handler = (s, e) =>
            {
                if (e.DBObject is BlockReference)
                    toExplode.Add(e.DBObject.ObjectId);
            };

            db.ObjectAppended += handler;
            br.ExplodeToOwnerSpace();
            // Detached before recursing, so appends made by nested calls reach only their own
            // handlers and toExplode does not change while it is iterated.
            db.ObjectAppended -= handler;

            foreach (ObjectId bid in toExplode)
                ExplodeBlock(tr, db, bid, erase);
            toExplode.Clear();

            if (erase)
            {
                // br was opened for read, so it is upgraded for Erase and downgraded back
                // afterwards.
                br.UpgradeOpen();
                br.Erase();
                br.DowngradeOpen();
            }
        }
    }
}
