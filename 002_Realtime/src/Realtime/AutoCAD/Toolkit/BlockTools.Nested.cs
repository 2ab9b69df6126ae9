using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace Realtime.AutoCAD.Toolkit
{
    partial class BlockTools
    {
        /// <summary>
        /// Second part of the rotate jig: the state that Sampler and WorldDraw read. Nothing in the
        /// project creates the jig, so no constructor fills it.
        /// </summary>
        public partial class BRotateJig
        {
            private Point3d _insPoint;
            private ObjectId _btrId;
            private double _brefAngle;
            private Extents3d _attExts;
            private Dictionary<string, Vector3d> _attDisps = new Dictionary<string, Vector3d>();
            private Dictionary<string, Point3d> _attPos = new Dictionary<string, Point3d>();
        }

        /// <summary>
        /// Puts every entity inside the picked block, and inside the blocks nested in it, on layer
        /// "0", so they show on the layer of the reference that holds them.
        /// </summary>
        public static void ChangeNestedLayer()
        {
            ChangeNestedPicked(ent => ent.Layer = "0");
        }

        /// <summary>
        /// Sets every entity inside the picked block, and inside the blocks nested in it, to colour
        /// ByBlock (= 0).
        /// </summary>
        public static void ChangeNestedColor()
        {
            ChangeNestedPicked(ent => ent.Color = Color.FromColorIndex(ColorMethod.ByBlock, 0));
        }

        /// <summary>
        /// Sets every entity of every block definition (not the layouts) to the colour index, nested
        /// blocks included since each definition is visited.
        /// </summary>
        public static void ChangeNestedColorBlockDeep(short pshtColourIndex)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acDb = acDoc.Database;
            Editor acEd = acDoc.Editor;
            int lintCount = 0;

            using (Transaction acTrans = acDb.TransactionManager.StartTransaction())
            {
                try
                {
                    foreach (BlockTableRecord btr in GetBlockDefinitions(acDb, acTrans))
                    {
                        foreach (ObjectId objID in btr)
                        {
                            Entity ent = acTrans.GetObject(objID, OpenMode.ForWrite) as Entity;
                            if (ent == null) continue;
                            ent.Color = Color.FromColorIndex(ColorMethod.ByAci, pshtColourIndex);
                            lintCount++;
                        }
                    }
                    acTrans.Commit();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Err)
                {
                    acEd.WriteMessage(Err.ToString());
                }
            }
            acEd.WriteMessage("\nEntities in blocks set to colour " + pshtColourIndex.ToString() + ": " + lintCount.ToString());
        }

        /// <summary>
        /// Explodes the block references found inside block definitions (not the layouts), so each
        /// definition ends up holding only plain entities. Exploded pieces stay in the definition
        /// that held the reference; the passes repeat until no nested reference is left.
        /// </summary>
        public static void ExplodeNestedBlocks()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acDb = acDoc.Database;
            Editor acEd = acDoc.Editor;
            int lintCount = 0;

            using (Transaction acTrans = acDb.TransactionManager.StartTransaction())
            {
                try
                {
                    bool lblnFound = true;
                    // A block that contains itself through its nesting would never run out of
                    // references, so the passes are capped.
                    for (int lintPass = 0; lblnFound && lintPass < 100; lintPass++)
                    {
                        lblnFound = false;
                        foreach (BlockTableRecord btr in GetBlockDefinitions(acDb, acTrans))
                        {
                            List<ObjectId> lstRefs = new List<ObjectId>();
                            foreach (ObjectId objID in btr)
                            {
                                if (acTrans.GetObject(objID, OpenMode.ForRead) is BlockReference)
                                    lstRefs.Add(objID);
                            }
                            if (lstRefs.Count == 0) continue;

                            btr.UpgradeOpen();
                            foreach (ObjectId refId in lstRefs)
                            {
                                BlockReference bref = acTrans.GetObject(refId, OpenMode.ForWrite) as BlockReference;
                                DBObjectCollection acDBObjColl = new DBObjectCollection();
                                bref.Explode(acDBObjColl);
                                foreach (DBObject obj in acDBObjColl)
                                {
                                    Entity ent = obj as Entity;
                                    if (ent == null) continue;
                                    btr.AppendEntity(ent);
                                    acTrans.AddNewlyCreatedDBObject(ent, true);
                                }
                                bref.Erase();
                                lintCount++;
                                lblnFound = true;
                            }
                        }
                    }
                    acTrans.Commit();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Err)
                {
                    acEd.WriteMessage(Err.ToString());
                }
            }
            acEd.WriteMessage("\nNested blocks exploded: " + lintCount.ToString());
        }

        /// <summary>
        /// Asks for a block reference and applies pChange to every entity of its definition and of
        /// the definitions nested in it, each definition once.
        /// </summary>
        private static void ChangeNestedPicked(System.Action<Entity> pChange)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acDb = acDoc.Database;
            Editor acEd = acDoc.Editor;

            ObjectId brefId = SelectionTools.GetObjectId("Select a block:", "\nMust select a block.", typeof(BlockReference));
            if (brefId.IsNull)
                return;

            using (Transaction acTrans = acDb.TransactionManager.StartTransaction())
            {
                try
                {
                    BlockReference bref = acTrans.GetObject(brefId, OpenMode.ForRead) as BlockReference;
                    List<ObjectId> lstDone = new List<ObjectId>();
                    Stack<ObjectId> stkToDo = new Stack<ObjectId>();
                    stkToDo.Push(bref.BlockTableRecord);
                    while (stkToDo.Count > 0)
                    {
                        ObjectId btrId = stkToDo.Pop();
                        if (lstDone.Contains(btrId)) continue;
                        lstDone.Add(btrId);

                        BlockTableRecord btr = acTrans.GetObject(btrId, OpenMode.ForRead) as BlockTableRecord;
                        foreach (ObjectId objID in btr)
                        {
                            Entity ent = acTrans.GetObject(objID, OpenMode.ForWrite) as Entity;
                            if (ent == null) continue;
                            pChange(ent);
                            BlockReference nested = ent as BlockReference;
                            if (nested != null)
                                stkToDo.Push(nested.BlockTableRecord);
                        }
                    }
                    acTrans.Commit();
                }
                catch (Autodesk.AutoCAD.Runtime.Exception Err)
                {
                    acEd.WriteMessage(Err.ToString());
                }
            }
            acEd.Regen();
        }

        /// <summary>
        /// The block definitions of the drawing: not model or paper space, not xrefs or their
        /// dependents.
        /// </summary>
        private static List<BlockTableRecord> GetBlockDefinitions(Database pdb, Transaction ptr)
        {
            List<BlockTableRecord> lstBlocks = new List<BlockTableRecord>();
            BlockTable bt = ptr.GetObject(pdb.BlockTableId, OpenMode.ForRead) as BlockTable;
            foreach (ObjectId btrId in bt)
            {
                BlockTableRecord btr = ptr.GetObject(btrId, OpenMode.ForRead) as BlockTableRecord;
                if (btr.IsLayout || btr.IsFromExternalReference || btr.IsDependent) continue;
                lstBlocks.Add(btr);
            }
            return lstBlocks;
        }
    }
}
