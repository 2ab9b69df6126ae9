/*
 * Copies drawing content between databases with WblockCloneObjects. CopySpaceToExtDWG clones every
 * model space entity of the active drawing into a new in-memory drawing and saves it to a fixed
 * path. importStyles clones the dimension styles listed by a style file's recent list into the
 * active drawing. The WTEST command clones one named block definition from a file and passes the
 * resulting IdMapping to SetBlockDrawOrder, which reproduces the source block's draw order on the
 * copy. Replace cloning overwrites same-named records in the target in each case.
 */
using System;
using System.Windows.Forms;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using System.IO;

using System.Linq;
using Realtime;

namespace Realtime.AutoCAD.Toolkit
{
    class CloneTools
    {
        public static void CopySpaceToExtDWG()
        {
            //An attempt to copy a space in one drawing to another

            Autodesk.AutoCAD.DatabaseServices.Database db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            try
            {

                // Builds a drawing with default tables, including model space, that has no
                // document; it is disposed after saving.
                using (Database curdb = new Database(true, true))
                {

                    ObjectId cb = SymbolUtilityServices.GetBlockModelSpaceId(db);
                    ObjectId sb = SymbolUtilityServices.GetBlockModelSpaceId(curdb);

                    ObjectIdCollection IdCollection = new ObjectIdCollection();
                    // Opened with Open rather than a transaction, and disposing the record closes
                    // it.
                    using (BlockTableRecord btr = cb.Open(OpenMode.ForRead) as BlockTableRecord)
                    {
                        foreach (ObjectId id in btr)
                        {
                            IdCollection.Add(id);
                        }
                    }
                    IdMapping iMap = new IdMapping();
                    // The owner is the new drawing's model space, so the cloned entities are
                    // placed there.
                    db.WblockCloneObjects(
                        IdCollection, sb, iMap,
                      DuplicateRecordCloning.Replace, false
                    );
                    curdb.SaveAs("c:\\temp\\dwgs\\CopyTest.dwg", DwgVersion.AC1027);
                    
                }

            }
             catch (System.Exception ex) { System.Windows.Forms.MessageBox.Show(ex.ToString()); }
        }
        public static void importStyles()
        {
            // An empty database that ReadDwgFile fills from the file.
            using (Database sourcedb = new Autodesk.AutoCAD.DatabaseServices.Database(false, false))
            {
            sourcedb.ReadDwgFile(@"C:\Styles.dwg", System.IO.FileShare.Read, true, "");

            // Only the ids in this list are cloned, so styles that are missing from it are not
            // imported.
            ObjectIdCollection dimIds = sourcedb.GetDimRecentStyleList();

            Database targetdb = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;
            ObjectId to = targetdb.DimStyleTableId;
            IdMapping iMap = new IdMapping();
            // The owner is the active drawing's dimension style table, so same-named styles are
            // overwritten.
            sourcedb.WblockCloneObjects(dimIds, to, iMap, DuplicateRecordCloning.Replace, false);
            }

        }

        [CommandMethod("WTEST")]
        public void MyWTEST()
        {
            string blockname = "CP_STERN_SY";
            string sourcefile = @"C:\VESSELBLOCKS.dwg";

            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            using (Autodesk.AutoCAD.DatabaseServices.Database sourcedb = new Autodesk.AutoCAD.DatabaseServices.Database(false, false))
            {
                sourcedb.ReadDwgFile(sourcefile, System.IO.FileShare.ReadWrite, true, "");
                ObjectIdCollection collection = new ObjectIdCollection();
                ObjectId sourceBlockId = ObjectId.Null;
                using (Transaction tr = sourcedb.TransactionManager.StartTransaction())
                {
                    BlockTable bt = (BlockTable)tr.GetObject(sourcedb.BlockTableId,
                                                         OpenMode.ForRead);
                    // A missing block leaves the collection empty and sourceBlockId Null, so the
                    // clone and draw order steps are skipped.
                    if (bt.Has(blockname))
                    {
                        collection.Add(bt[blockname]);
                        sourceBlockId = bt[blockname];
                    }
                    if (collection.Count > 0)
                    {
                        Database targetdb = doc.Database;
                        IdMapping iMap = new IdMapping();
                        // iMap maps each source id to its copy, including the entities inside the
                        // block, which SetBlockDrawOrder relies on.
                        sourcedb.WblockCloneObjects(collection, targetdb.BlockTableId, iMap, DuplicateRecordCloning.Replace, false);

                        using (Transaction tr2 = targetdb.TransactionManager.StartTransaction())
                        {
                            ObjectId targeBlockId = ObjectId.Null;
                            BlockTable bt2 = (BlockTable)tr2.GetObject(targetdb.BlockTableId, OpenMode.ForRead);
                            // If the name is not found after cloning, targeBlockId stays Null.
                            if (bt2.Has(blockname))
                            {
                                targeBlockId = bt2[blockname];
                            }
                            // SetBlockDrawOrder opens its own transaction on the working database,
                            // which nests inside tr2 when the active drawing is the working one.
                            SetBlockDrawOrder(sourceBlockId, targeBlockId, iMap);
                            tr2.Commit();
                        }
                    }
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Reads the full draw order of the source block, translates each id to its clone through
        /// iMap, and applies that sequence to the target block's draw order table.
        /// </summary>
        public void SetBlockDrawOrder(ObjectId sourceBlockId, ObjectId targetBlockId, IdMapping iMap)
        {
            using (Transaction tr = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                // open the source block record 
                // get a draw order table 
                // get the full draw order list 
                BlockTableRecord sourceBtr = (BlockTableRecord)tr.GetObject(sourceBlockId, OpenMode.ForRead);
                // The true argument opens the table even if it is erased.
                DrawOrderTable sourceDot = (DrawOrderTable)tr.GetObject(sourceBtr.DrawOrderTableId, OpenMode.ForRead, true);

                ObjectIdCollection fullDwgOrder = new ObjectIdCollection();
                ObjectIdCollection dwgOrder = sourceDot.GetFullDrawOrder(0);

                // open the target block record 
                // get a draw order table 
                // set the new draw order in target drawing 
                BlockTableRecord targetBtr = (BlockTableRecord)tr.GetObject(targetBlockId, OpenMode.ForRead);
                DrawOrderTable targetDot = (DrawOrderTable)tr.GetObject(targetBtr.DrawOrderTableId, OpenMode.ForWrite, true);
                // we need to translate object id in another database to specific object id in this database 
                // this is where iMap helps you
                ObjectIdCollection dwgiMapedOrder = new ObjectIdCollection();

                // Ids with no clone are dropped while the order of the rest is kept; for example,
                // source order a, b, c with only a and c mapped gives a', c'.
                foreach (ObjectId id in dwgOrder)
                {
                    if (iMap.Contains(id))
                    {
                        IdPair pair = iMap.Lookup(id);
                        dwgiMapedOrder.Add(pair.Value);
                    }
                }

                // Only the mapped entities are reordered, relative to each other, in the given
                // sequence.
                targetDot.SetRelativeDrawOrder(dwgiMapedOrder);

                // commit the dot object 
                tr.Commit();
            }
        }
    }
}
