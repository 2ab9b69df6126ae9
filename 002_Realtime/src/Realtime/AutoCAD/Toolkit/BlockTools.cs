/*
 * Places, edits, searches and exports block references and definitions in AutoCAD drawings. Each
 * method opens its own transaction on the database it is given, or on the active document's
 * database, and commits it before returning. InsertBlockToAllLayouts drives InsertBlockToLayout
 * once per paper-space layout; the layout insert pulls a missing definition from a same-named
 * drawing file on the search path. The other methods look up block references through the block
 * table or by ObjectId, change attribute text, or write block definitions out to separate drawing
 * files. Most methods report AutoCAD runtime errors in a message box and still commit whatever
 * changes were made before the error.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Colors;
using AcCoreApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using Realtime.Common.Toolkit;
using SimpleLogger;
using System.Reflection;

namespace Realtime.AutoCAD.Toolkit
{
    partial class BlockTools
    {
        /// <summary>
        /// Inserts one reference of the named block into every layout except Model, each at the
        /// same point, by calling InsertBlockToLayout once per layout name.
        /// </summary>
        public static void InsertBlockToAllLayouts(Database pdb, string pstrBlockName, Point3d ppntInsPt)
        {
            // This outer transaction stays open while each InsertBlockToLayout call starts and
            // commits its own nested transaction on the same database.
            using (Transaction acTrans = pdb.TransactionManager.StartTransaction())
            {
                try
                {
                    DBDictionary pLayouts = (DBDictionary)acTrans.GetObject(pdb.LayoutDictionaryId, OpenMode.ForRead);
                    foreach (DBDictionaryEntry de in pLayouts)
                    {
                        Layout pLayout = (Layout)acTrans.GetObject(de.Value, OpenMode.ForWrite);
                        // The name is upper-cased before comparing, so "Model" or "model" is
                        // skipped as well as "MODEL".
                        if (pLayout.LayoutName.ToUpper() != "MODEL")
                        {
                            InsertBlockToLayout(pdb, pLayout.LayoutName, pstrBlockName, ppntInsPt);

                        }
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception exp)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(exp, MethodBase.GetCurrentMethod().Name.ToString(), pdb.Filename.ToString()), "Error");
                }
                finally
                {
                    // Because the commit sits in finally, layouts handled before an error keep
                    // their inserted references.
                    acTrans.Commit();
                }
            }
        }

        /// <summary>
        /// Returns the id of the block definition that was used, not the id of the new reference.
        /// It returns ObjectId.Null when no layout name matches or when the definition is missing
        /// and no drawing file can be found for it.
        /// </summary>
        public static ObjectId InsertBlockToLayout(Database pdb, string pstrLoName, string pstrBlockName, Point3d ppntInsPt)
        {
            ObjectId objBlockId = ObjectId.Null;
            using (Transaction acTrans = pdb.TransactionManager.StartTransaction())
            {
                DBDictionary pLayouts = (DBDictionary)acTrans.GetObject(pdb.LayoutDictionaryId, OpenMode.ForRead);
                // Enumerates through the non-generic interface, so each entry's key is the layout
                // name and its value is the layout's ObjectId.
                foreach (DictionaryEntry de in pLayouts)
                {
                    // The comparison ignores case, so asking for "layout1" matches a layout stored
                    // as "Layout1" (si is 0).
                    int si = String.Compare((string)de.Key, pstrLoName, true);

                    if (si.Equals(0))
                    {
                        Layout pLayout = (Layout)acTrans.GetObject((ObjectId)de.Value, OpenMode.ForWrite);
                        BlockTable pBlockTable = (BlockTable)acTrans.GetObject(pdb.BlockTableId, OpenMode.ForRead);
                        // The layout's own block table record is where the new reference is
                        // appended, so it appears on that layout.
                        BlockTableRecord pBlockTableRecord = (BlockTableRecord)acTrans.GetObject(pLayout.BlockTableRecordId, OpenMode.ForRead);
                        objBlockId = AutoCADUtilities.GetNonErasedTableRecordId(pBlockTable.Id, pstrBlockName);
                        // No usable definition exists yet, so the method looks for "<block
                        // name>.dwg" on the host's file search paths and imports it.
                        if (objBlockId.IsNull)
                        {
                            string strResFile = HostApplicationServices.Current.FindFile(pstrBlockName + ".dwg", pdb, FindFileHint.Default);
                            if (String.IsNullOrEmpty(strResFile))
                                return objBlockId;
                            pBlockTable.UpgradeOpen();
                            // The drawing is read into a side database with no document attached,
                            // and the whole drawing is inserted as a block definition under
                            // pstrBlockName.
                            using (Database database = new Database(false, true))
                            {
                                database.ReadDwgFile(strResFile, FileShare.Read, true, null);
                                pdb.Insert(pstrBlockName, database, false);
                            }
                            // The lookup is repeated after the insert so the new reference points
                            // at the freshly created definition.
                            objBlockId = AutoCADUtilities.GetNonErasedTableRecordId(pBlockTable.Id, pstrBlockName);
                        }
                        pBlockTableRecord.UpgradeOpen();
                        // The reference is created with default scale and rotation at ppntInsPt.
                        BlockReference pBlockReference = new BlockReference(ppntInsPt, objBlockId);
                        pBlockTableRecord.AppendEntity(pBlockReference);
                        acTrans.AddNewlyCreatedDBObject(pBlockReference, true);
                        BlockTableRecord acBlkTblRec = (BlockTableRecord)acTrans.GetObject(objBlockId, OpenMode.ForRead);
                        // Attribute references are not created automatically; each attribute
                        // definition needs a matching reference built from the block transform.
                        // This loop includes constant definitions.
                        if (acBlkTblRec.HasAttributeDefinitions)
                        {
                            foreach (ObjectId arId in acBlkTblRec)
                            {
                                AttributeDefinition acAtt = acTrans.GetObject(arId, OpenMode.ForRead) as AttributeDefinition;
                                if (acAtt != null)
                                {
                                    AttributeReference acAttRef = new AttributeReference();
                                    acAttRef.SetAttributeFromBlock(acAtt, pBlockReference.BlockTransform);
                                    pBlockReference.AttributeCollection.AppendAttribute(acAttRef);
                                    acTrans.AddNewlyCreatedDBObject(acAttRef, true);

                                }
                            }
                        }
                        // The commit happens inside the loop, right after the matching layout has
                        // been handled.
                        acTrans.Commit();
                    }
                }
            }
            return objBlockId;
        }

        /// <summary>
        /// Copies one named block definition from a drawing file on disk into pdb's block table
        /// without placing any reference. If the source drawing has no block of that name, nothing
        /// is copied.
        /// </summary>
        public static void InsertBlockFromOtherDwg(Database pdb, string pstrDwgNameFull, string pstrBlockName)
        {
            using (Database sourceDb = new Database(false, true))
            {
                // The source file is opened with shared read/write access and an empty password
                // string.
                sourceDb.ReadDwgFile(pstrDwgNameFull, System.IO.FileShare.ReadWrite, true, "");
                ObjectIdCollection blockIds = new ObjectIdCollection();
                using (Transaction tr = sourceDb.TransactionManager.StartTransaction())
                {
                    BlockTable bt = (BlockTable)tr.GetObject(sourceDb.BlockTableId, OpenMode.ForRead);
                    if (bt.Has(pstrBlockName))
                    {
                        blockIds.Add(bt[pstrBlockName]);
                    }
                    tr.Commit();
                }
                if (blockIds.Count > 0)
                {
                    IdMapping mapping = new IdMapping();
                    // With DuplicateRecordCloning.Ignore, a definition of the same name that
                    // already exists in pdb is kept, and the source copy is not applied over it.
                    sourceDb.WblockCloneObjects(blockIds, pdb.BlockTableId, mapping, DuplicateRecordCloning.Ignore, false);
                }
            }
        }
        /// <summary>
        /// Places one reference of an existing block definition in the active drawing's paper space
        /// and fills up to three attributes, matched by tag, with a point number, northing and
        /// easting.
        /// </summary>
        public static void InsertBlockSiteCoord(string pstrBlockName, Point3d ppntInsertPoint,
                    string pstrPointNumberTag, string pstrPointNumberText,
                    string pstrPointNorthingTag, string pstrPointNorthingText,
                    string pstrPointEastingTag, string pstrPointEastingText)
        {
            Document doc = AcCoreApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // ObjectId.GetObject opens objects through the top transaction, which is the one
                // started just above.
                BlockTable bltbl = (BlockTable)db.BlockTableId.GetObject(OpenMode.ForRead);
                // The block must already be defined in the drawing; the name is looked up directly
                // through the block table indexer.
                BlockTableRecord pSourceBlock = (BlockTableRecord)bltbl[pstrBlockName].GetObject(OpenMode.ForRead);
                BlockTableRecord pModelSpace =
                     (BlockTableRecord)bltbl[BlockTableRecord.ModelSpace].GetObject(OpenMode.ForWrite);
                BlockTableRecord pPSpace =
                     (BlockTableRecord)bltbl[BlockTableRecord.PaperSpace].GetObject(OpenMode.ForWrite);
                BlockReference br = new BlockReference(ppntInsertPoint, pSourceBlock.ObjectId);
                // The reference goes into the BlockTableRecord.PaperSpace record, the current
                // paper-space block.
                pPSpace.AppendEntity(br);
                tr.AddNewlyCreatedDBObject(br, true);
                foreach (ObjectId arId in pSourceBlock)
                {
                    AttributeDefinition acAtt = arId.GetObject(OpenMode.ForRead) as AttributeDefinition;
                    // Constant attribute definitions are skipped, because their text is fixed in
                    // the definition.
                    if (acAtt != null && acAtt.Constant == false)
                    {
                        AttributeReference acAttRef = new AttributeReference();
                        acAttRef.SetAttributeFromBlock(acAtt, br.BlockTransform);
                        // Each new attribute first gets a time-based text; "\P" is a paragraph
                        // break, so the text spans three lines. Attributes whose tags are not
                        // matched below keep this text.
                        acAttRef.TextString = "MilliSeconds : " + DateTime.Now.Millisecond.ToString() +
                            "\\PSeconds : " + DateTime.Now.Second.ToString() +
                            "\\PMinutes : " + DateTime.Now.Minute.ToString();
                        br.AttributeCollection.AppendAttribute(acAttRef);
                        tr.AddNewlyCreatedDBObject(acAttRef, true);
                    }
                }
                // The second pass overwrites the text of attributes whose tags match, ignoring
                // case. For example, with tags "PNT", "N" and "E", an attribute tagged "n"
                // receives the northing text.
                foreach (ObjectId id in br.AttributeCollection)
                {
                    AttributeReference att = (AttributeReference)tr.GetObject(id, OpenMode.ForWrite);
                    string sTag = att.Tag;
                    if (sTag.Equals(pstrPointNumberTag, StringComparison.OrdinalIgnoreCase))
                    {
                        att.TextString = pstrPointNumberText;
                    }
                    else if (sTag.Equals(pstrPointNorthingTag, StringComparison.OrdinalIgnoreCase))
                    {
                        att.TextString = pstrPointNorthingText;
                    }
                    else if (sTag.Equals(pstrPointEastingTag, StringComparison.OrdinalIgnoreCase))
                    {
                        att.TextString = pstrPointEastingText;
                    }
                }

                tr.Commit();
            }
        }
        /// <summary>
        /// Writes every named, non-layout block definition in the active drawing to its own .dwg
        /// file in a folder next to the drawing.
        /// </summary>
        public static void ExportAllBlocks()
        {
            Document doc = AcCoreApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            // The drawing has to be saved because its file name and folder are used to build the
            // output folder.
            if (!AutoCADUtilities.isDrawingSaved())
            {
                MessageBox.Show("Current drawing must be saved to continue");
                return;
            }
            string strNewDWGFullName = string.Empty;
            int i = 0;
            string strCurrentFileFullName = db.Filename;
            string strCurrentDirectory = Path.GetDirectoryName(db.Filename);
            string strCurrentFileShort = Path.GetFileNameWithoutExtension(db.Filename);
            // For a drawing named Site.dwg, the output folder is "WBlocks_Site" in the same
            // directory.
            string strNewDirectory = Path.Combine(strCurrentDirectory, "WBlocks_" + strCurrentFileShort);
            DialogResult verif = MessageBox.Show("All blocks will be exported to: " + Environment.NewLine
                + "[" + strNewDirectory + "]" + Environment.NewLine
                + "Note! All existing files will be replaced" + Environment.NewLine + "Proceed?",
                "Realtime Help", MessageBoxButtons.OKCancel);
            if (verif == DialogResult.Cancel)
                return;
            try
            {
                // File.Exists only detects a file, not a folder. A plain file with the folder's
                // name is removed so the folder can be created. An existing folder is reused.
                if (File.Exists(strNewDirectory)) File.Delete(strNewDirectory);
                System.IO.Directory.CreateDirectory(strNewDirectory);

            }
            catch (Autodesk.AutoCAD.Runtime.Exception exp)
            {
                SimpleLog.Log(exp);
                MessageBox.Show(UtilityLibrary.ErrorMessage(exp, MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
            }
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    ArrayList array = new ArrayList();
                    BlockTable pBlockTable = (BlockTable)acTrans.GetObject(db.BlockTableId, OpenMode.ForRead);
                    foreach (ObjectId pBlockTableRecordId in pBlockTable)
                    {
                        BlockTableRecord pBlockTableRecord = (BlockTableRecord)acTrans.GetObject(pBlockTableRecordId, OpenMode.ForRead);
                        // Layout records and anonymous blocks (such as dynamic block variants) are
                        // left out, and a name is added only once.
                        if (!pBlockTableRecord.IsLayout && !pBlockTableRecord.IsAnonymous && !array.Contains(pBlockTableRecord.Name))
                        {
                            array.Add(pBlockTableRecord.Name);
                        }
                    }
                    foreach (string blockname in array)
                    {
                        // Wblock builds a new database holding the block definition's contents,
                        // and that database is saved as "<block name>.dwg". An existing file of
                        // that name is replaced.
                        Database newDb = db.Wblock(pBlockTable[blockname]);
                        string strNewFileShort = blockname + ".dwg";
                        strNewDWGFullName = Path.Combine(strNewDirectory, strNewFileShort);
                        newDb.SaveAs(strNewDWGFullName, DwgVersion.Current);
                        // i counts only files that were saved. An error stops the loop, and the
                        // message shows the file that was being written.
                        i++;
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception exp)
                {
                    MessageBox.Show(strNewDWGFullName + Environment.NewLine +
                        UtilityLibrary.ErrorMessage(exp, MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
                finally
                {
                    // The commit and the summary run even after an error, so the count reports how
                    // many files were written before the loop stopped.
                    acTrans.Commit();
                    MessageBox.Show("Total [" + i.ToString() + "] exported to: " + Environment.NewLine + "[" + strNewDirectory + "]");

                }
            }
        }
        /// <summary>
        /// Does the same as ExportAllBlocks, but exports only the blocks that have a reference
        /// placed directly in model space, into the same "WBlocks_" folder.
        /// </summary>
        public static void ExportAllBlocksMS()
        {
            Document doc = AcCoreApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            if (!AutoCADUtilities.isDrawingSaved())
            {
                MessageBox.Show("Current drawing must be saved to continue");
                return;
            }
            string strNewDWGFullName = string.Empty;
            int i = 0;
            string strCurrentFileFullName = db.Filename;
            string strCurrentDirectory = Path.GetDirectoryName(db.Filename);
            string strCurrentFileShort = Path.GetFileNameWithoutExtension(db.Filename);
            string strNewDirectory = Path.Combine(strCurrentDirectory, "WBlocks_" + strCurrentFileShort);
            DialogResult verif = MessageBox.Show("All blocks will be exported to: " + Environment.NewLine
                + "[" + strNewDirectory + "]" + Environment.NewLine
                + "Note! All existing files will be replaced" + Environment.NewLine + "Proceed?",
                "Realtime Help", MessageBoxButtons.OKCancel);
            if (verif == DialogResult.Cancel)
                return;
            try
            {
                if (File.Exists(strNewDirectory)) File.Delete(strNewDirectory);
                System.IO.Directory.CreateDirectory(strNewDirectory);
            }
            catch (Autodesk.AutoCAD.Runtime.Exception exp)
            {
                MessageBox.Show(UtilityLibrary.ErrorMessage(exp, MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
            }

            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    ObjectId btrBlockId = SymbolUtilityServices.GetBlockModelSpaceId(db);
                    BlockTable pBlockTable = (BlockTable)db.BlockTableId.GetObject(OpenMode.ForRead);
                    BlockTableRecord pBlockTableRecord = (BlockTableRecord)btrBlockId.GetObject(OpenMode.ForRead);
                    ArrayList array = new ArrayList();
                    // Only top-level entities of model space are examined; references inside other
                    // block definitions are not visited.
                    foreach (ObjectId id in pBlockTableRecord)
                    {
                        Entity pEnt = id.GetObject(OpenMode.ForRead) as Entity;
                        if (pEnt is BlockReference)
                        {
                            id.GetObject(OpenMode.ForRead);
                            string strBlockName = GetBlockName(id);
                            // The name from GetBlockName is used for deduplication, so several
                            // references to one block give one exported file.
                            if (!array.Contains(GetBlockName(id)))
                            {
                                array.Add(GetBlockName(id));
                            }
                        }
                    }
                    foreach (string blockname in array)
                    {
                        // Each collected name is looked up in the block table to get the
                        // definition that Wblock copies out.
                        Database newDb = db.Wblock(pBlockTable[blockname]);
                        string strNewFileShort = blockname + ".dwg";
                        strNewDWGFullName = Path.Combine(strNewDirectory, strNewFileShort);
                        newDb.SaveAs(strNewDWGFullName, DwgVersion.Current);
                        i++;
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception exp)
                {
                    MessageBox.Show(strNewDWGFullName + Environment.NewLine +
                        UtilityLibrary.ErrorMessage(exp, MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
                finally
                {
                    acTrans.Commit();
                    MessageBox.Show("Total [" + i.ToString() + "] exported to: " + Environment.NewLine + "[" + strNewDirectory + "]");

                }
            }
        }

        
        /// <summary>
        /// Sets the given attribute text on every direct reference of the named block whose
        /// attribute tag matches. The tag comparison is case-sensitive.
        /// </summary>
        public static void EditAttributes(string pstrBlockName, string pstrAttTag, string pstrAttValue)
        {
            Document doc = AcCoreApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    BlockTable blockTable = (BlockTable)acTrans.GetObject(db.BlockTableId, OpenMode.ForRead, false);
                    // If the block is not defined, nothing is changed and the empty transaction is
                    // still committed.
                    if (blockTable.Has(pstrBlockName))
                    {
                        // GetBlockReferenceIds(false, false) returns the references to this
                        // definition without forcing a validity check of each one.
                        ObjectIdCollection idc = ((BlockTableRecord)acTrans.GetObject(blockTable[pstrBlockName], OpenMode.ForWrite)).GetBlockReferenceIds(false, false);
                        if (idc.Count > 0)
                        {
                            foreach (ObjectId item in idc)
                            {
                                foreach (ObjectId oid in ((BlockReference)acTrans.GetObject(item, OpenMode.ForWrite)).AttributeCollection)
                                {
                                    AttributeReference att = (AttributeReference)acTrans.GetObject(oid, OpenMode.ForWrite);
                                    // Equals without a comparison option matches tags exactly, so
                                    // "NAME" does not match "Name". The ObjectId overload below
                                    // ignores case instead.
                                    if (pstrAttTag.Equals(att.Tag))
                                    {
                                        att.TextString = pstrAttValue;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception exp)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(exp, MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
                finally
                {
                    acTrans.Commit();
                }
            }
        }

        /// <summary>
        /// Writes pstrAttValue straight into the attribute reference identified by poidAttId. It
        /// does not check that the attribute belongs to poidBlockId.
        /// </summary>
        public static void EditAttributes(ObjectId poidBlockId, ObjectId poidAttId, string pstrAttValue)
        {
            Document doc = AcCoreApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    BlockTable blockTable = (BlockTable)acTrans.GetObject(db.BlockTableId, OpenMode.ForRead, false);
                    BlockReference br = (BlockReference)acTrans.GetObject(poidBlockId, OpenMode.ForWrite);
                    acTrans.GetObject(poidBlockId, OpenMode.ForWrite);
                    AttributeReference att = (AttributeReference)acTrans.GetObject(poidAttId, OpenMode.ForWrite);
                    att.TextString = pstrAttValue;

                }
                catch (Autodesk.AutoCAD.Runtime.Exception exp)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(exp, MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
                finally
                {
                    acTrans.Commit();
                    // The completion message is written from finally, so it also appears after an
                    // error message.
                    ed.WriteMessage(Environment.NewLine + "Function complete: [" + MethodBase.GetCurrentMethod().Name.ToString() + "]");

                }
            }
        }

        /// <summary>
        /// Edit an attribute of a block
        /// </summary>
        public static bool EditAttributes(ObjectId poidBlockId, string pstrAttTag, string pstrAttValue)
        {
            Document doc = AcCoreApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            bool blnFlag = false;
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    BlockTable blockTable = (BlockTable)acTrans.GetObject(db.BlockTableId, OpenMode.ForRead, false);
                    BlockReference br = (BlockReference)acTrans.GetObject(poidBlockId, OpenMode.ForWrite);
                    {
                        // The attribute collection holds ObjectIds, so each attribute reference
                        // has to be opened for write before its text can change.
                        foreach (ObjectId oid in ((BlockReference)acTrans.GetObject(poidBlockId, OpenMode.ForWrite)).AttributeCollection)
                        {
                            AttributeReference att = (AttributeReference)acTrans.GetObject(oid, OpenMode.ForWrite);
                            if (pstrAttTag.Equals(att.Tag, StringComparison.OrdinalIgnoreCase))
                            {
                                att.TextString = pstrAttValue;
                                // If an error occurs after a match, the flag stays true and the
                                // commit in finally keeps the edits made so far.
                                blnFlag = true;
                            }
                        }
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception exp)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(exp, MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
                finally
                {
                    acTrans.Commit();
                    ed.WriteMessage(Environment.NewLine + "Function complete: [" + MethodBase.GetCurrentMethod().Name.ToString() + "]");

                }
            }
            return blnFlag;
        }

        /// <summary>
        /// Finds references of the named block that have an attribute with exactly this tag and
        /// text. It returns the first such reference and reports the number of matches through
        /// pintTotalFound.
        /// </summary>
        public static ObjectId GetBlockIdByAttributeValue(string pstrBlockName, string pstrAttTag, string pstrAttValue, ref int pintTotalFound)
        {
            Document doc = AcCoreApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            ObjectId objReturn = ObjectId.Null;
            int intDups = 0;
            using (Transaction acTrans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    BlockTable blockTable = (BlockTable)acTrans.GetObject(db.BlockTableId, OpenMode.ForRead, false);
                    if (blockTable.Has(pstrBlockName))
                    {
                        ObjectIdCollection idc = ((BlockTableRecord)acTrans.GetObject(blockTable[pstrBlockName], OpenMode.ForWrite)).GetBlockReferenceIds(false, false);
                        if (idc.Count > 0)
                        {
                            foreach (ObjectId item in idc)
                            {
                                foreach (ObjectId oid in ((BlockReference)acTrans.GetObject(item, OpenMode.ForWrite)).AttributeCollection)
                                {
                                    AttributeReference att = (AttributeReference)acTrans.GetObject(oid, OpenMode.ForWrite);
                                    // Both tag and value are compared case-sensitively. Every
                                    // matching attribute counts, so a reference with two matching
                                    // attributes adds two.
                                    if (pstrAttTag.Equals(att.Tag) && att.TextString == pstrAttValue)
                                    {
                                        intDups++;
                                        // Only the first match is returned, in the order
                                        // GetBlockReferenceIds gives. For example, three matching
                                        // references return the first one and set the total to 3.
                                        if (objReturn == ObjectId.Null)
                                            objReturn = item;
                                    }
                                }
                            }

                        }
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception exp)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(exp, MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                    // This return happens before pintTotalFound is assigned, so the caller's count
                    // keeps its earlier value. The finally block still commits and writes the
                    // completion message.
                    return ObjectId.Null;
                }
                finally
                {
                    acTrans.Commit();
                    ed.WriteMessage(Environment.NewLine + "Function complete: [" + MethodBase.GetCurrentMethod().Name.ToString() + "]");
                }
            }
            // The count is written only on the normal path, after the transaction has been
            // disposed.
            pintTotalFound = intDups;
            return objReturn;
        }
    }
}
