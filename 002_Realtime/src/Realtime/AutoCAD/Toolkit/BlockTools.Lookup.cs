/*
 * Looks up, counts, copies and recolours blocks in AutoCAD drawings through the managed .NET API.
 * Most methods take the active document, open the block table and its records inside a transaction
 * started on that document's database, and commit when done. Methods that interact with the user
 * prompt through the Editor first and return early on any status other than OK. Other methods copy
 * entities into a new database with Wblock, or clone a block definition from a drawing file into
 * the current one. RunTest chains three methods in order: CreateDrawing builds the new database,
 * CreateViewport adds a viewport inside a transaction on that database, and ZoomExtents fits the
 * viewport to the drawing's extents.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Windows;
using Autodesk.AutoCAD.Runtime;


namespace Realtime.AutoCAD.Toolkit
{
    partial class BlockTools
    {
        /// <summary>
        /// Collects the distinct names of block references that carry an attribute whose tag equals
        /// pstrAttTag, using case-sensitive string equality. Every record in the block table is
        /// searched, so references nested inside block definitions count as well as those in model
        /// space and layouts. The name is read straight from each reference, with no dynamic-block
        /// lookup of the kind GetBlockName does. pintTotalFound is incremented once for each newly
        /// added name and is never reset. For example, three references named A, A and B, each
        /// carrying the tag, give {A, B} and add 2 to the caller's count.
        /// </summary>
        public static List<string> GetBlockNamesByAttributeTag(Document pDoc, string pstrAttTag, ref int pintTotalFound)
        {
            // Get the current document and database
 
            Database acCurDb = pDoc.Database;
            // The list also serves as the duplicate check through Contains, which scans the whole
            // list, so the result keeps the order in which names were first found.
            List<string> lstBlockNames = new List<string>();

            // The document owns its database, so it is not disposed here.
            {
                try
                {
                    using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                    {
                        // Enumerating the block table yields one ObjectId per record. Each record
                        // is then opened and enumerated in turn to reach its entities.
                        foreach (ObjectId oBlock in (BlockTable)acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForRead))
                        {
                           
                            //Get the block table record
                            
                            foreach (ObjectId id in (BlockTableRecord)acTrans.GetObject(oBlock, OpenMode.ForRead))
                            {
                          
                                //Open the blockrefercne for read
                                Entity obE = acTrans.GetObject(id, OpenMode.ForRead) as Entity;

                                // The as cast gives null for objects that are not entities, and
                                // the is test is false for null, so those objects are skipped
                                // along with every other non-reference entity.
                                if (obE is BlockReference)
                                {
                                    
                                    BlockReference oBR = (BlockReference)obE as BlockReference;

                                    if (!oBR.IsErased)
                                    {
                                        AttributeCollection attCol = oBR.AttributeCollection;
                                        if (oBR.AttributeCollection.Count > 0)
                                            foreach (ObjectId attId in attCol)
                                            {
                                                // ObjectId.GetObject opens the object through the
                                                // database's top transaction, which here is acTrans.
                                                // Passing false keeps erased attributes from being
                                                // opened.
                                                if (attId.IsErased == false)
                                                {
                                                    //Open the attribute reference
                                                    AttributeReference oAR = attId.GetObject(OpenMode.ForRead, false) as AttributeReference;

                                                    if (oAR.Tag == pstrAttTag)
                                                    {
                                                        if (!lstBlockNames.Contains(oBR.Name))
                                                        {
                                                            lstBlockNames.Add(oBR.Name);
                                                            pintTotalFound = pintTotalFound + 1;
                                                        }
                                                    }
                                                }
                                            }
                                    }

                                }
                            } //foreach
                        } //foreach
                        // Nothing was opened for write, so committing ends the transaction without
                        // changing the drawing.
                        acTrans.Commit();
                    } // using
                } //try
                catch
                {
                    // Any exception lands here. Names gathered before the failure are still
                    // returned, and the counter keeps the increments made so far.
                    System.Windows.Forms.MessageBox.Show("Oops 2");
                }
            }


            return lstBlockNames;
        }
        /// <summary>
        /// Runs the same search as the overload above, but against the active document found
        /// through the document manager instead of a passed-in document.
        /// </summary>
        public static List<string> GetBlockNamesByAttributeTag(string pstrAttTag, ref int pintTotalFound)
        {
            // Get the current document and database
            Document acDoc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            List<string> lstBlockNames = new List<string>();

            // The document owns its database, so it is not disposed here.
            {
                try
                {
                    using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId oBlock in (BlockTable)acTrans.GetObject(acCurDb.BlockTableId, OpenMode.ForRead))
                        {

                            //Get the block table record

                            foreach (ObjectId id in (BlockTableRecord)acTrans.GetObject(oBlock, OpenMode.ForRead))
                            {

                                //Open the blockrefercne for read
                                Entity obE = acTrans.GetObject(id, OpenMode.ForRead) as Entity;

                                if (obE is BlockReference)
                                {

                                    BlockReference oBR = (BlockReference)obE as BlockReference;

                                    if (!oBR.IsErased)
                                    {
                                        AttributeCollection attCol = oBR.AttributeCollection;
                                        if (oBR.AttributeCollection.Count > 0)
                                            foreach (ObjectId attId in attCol)
                                            {
                                                if (attId.IsErased == false)
                                                {
                                                    //Open the attribute reference
                                                    AttributeReference oAR = attId.GetObject(OpenMode.ForRead, false) as AttributeReference;

                                                    if (oAR.Tag == pstrAttTag)
                                                    {
                                                        if (!lstBlockNames.Contains(oBR.Name))
                                                        {
                                                            lstBlockNames.Add(oBR.Name);
                                                            pintTotalFound = pintTotalFound + 1;
                                                        }
                                                    }
                                                }
                                            }
                                    }

                                }
                            } //foreach
                        } //foreach
                        acTrans.Commit();
                    } // using
                } //try
                catch
                {
                    System.Windows.Forms.MessageBox.Show("Oops 2");
                }
            }


            return lstBlockNames;
        }

        /// <summary>
        /// Builds a dictionary keyed by the name of each block definition that is not erased, not
        /// anonymous, not from an external reference or overlay, and not a layout. Each key starts
        /// with an empty ArrayList. Block table names are unique, so Dictionary.Add does not meet a
        /// duplicate key here.
        /// </summary>
        public void GetBlockWithAtt(Document pDoc, string pstrAttTag, ref int pintTotalFound)
        {
            //Get the current drawing editor
            Editor oEd = pDoc.Editor;
        //Get the drawing database
        Database oDb = pDoc.Database;

        //Create a collection to store the data, the key is the blockname, the value an array list of attributes
        Dictionary<string, ArrayList> dicBlocks = new Dictionary<string, ArrayList>();

        // Step through the symbol table getting the block names and handles
        // Use a closure to fetch the values for dynamic and regular blocks, each under its own name
        Func<BlockTableRecord, string> fx = x => x.Name;
        // For a dynamic reference, this returns the name of the dynamic definition the reference
        // comes from. Otherwise it returns the reference's own name.
        Func<BlockReference, string> bfx = x =>
        {
            if (x.IsDynamicBlock)
            {
                // GetObject on an ObjectId needs an active transaction on the database, so this
                // closure may only be called while one is open.
                BlockTableRecord tR = (BlockTableRecord)x.DynamicBlockTableRecord.GetObject(OpenMode.ForRead);
                return tR.Name;
            }
            else
            {
                return x.Name;
            }
        };
        //Open the drawing in a transaction
        using (Transaction oTrans = oDb.TransactionManager.StartTransaction())
        {
            //Loop through the blocktable
            foreach (ObjectId objID in (BlockTable)oTrans.GetObject(oDb.BlockTableId, OpenMode.ForRead))
            {
                //Open the BTR
                BlockTableRecord oBTR = oTrans.GetObject(objID, OpenMode.ForRead) as BlockTableRecord;

                //Get the name of the block; a dynamic block's definition keeps its own name
                string strName = fx(oBTR);

                // The flags tested below exclude anonymous records, records from external
                // references or overlays, and layout records such as model space and paper space.
                if (oBTR.IsErased == false)
                {
                    // Skip over *paperspace
                    // Skip over XREFS
                    if (!oBTR.IsAnonymous && !oBTR.IsFromExternalReference && !oBTR.IsFromOverlayReference && !oBTR.IsLayout)
                    {
                        //Add the block record to the dictionary, use the Name property for the key
                        dicBlocks.Add(strName, new ArrayList());
                    }
                }
            }
            oTrans.Commit();
        }
        
        }
        /// <summary>
        /// CreateDrawing returns null when its selection fails. A using statement accepts null and
        /// disposes nothing, so the early return below is all that happens in that case.
        /// </summary>
        public void RunTest() {
            // Create the drawing that we going to serilise
            using (Database acDb = CreateDrawing())
            {
                // An empty drawing gives no copy to save.
                if (acDb == null) return;
                // The transaction is started on the new database. CreateViewport opens objects
                // through ObjectId.GetObject and registers the viewport with
                // AddNewlyCreatedDBObject, and both need a top transaction on that database.
                using (Transaction acTrans = acDb.TransactionManager.StartTransaction())
                {
                    // Create a new Viewport that we can after we have
                    // made our Zoom Extents
                    Viewport oVP = CreateViewport(acDb);
                  
                    //Adjust the viewport to the extent of the drawing
                    ZoomExtents(oVP);

                    // Commit our changes
                    acTrans.Commit();
                }

                // Save our drawing to disk
                acDb.SaveAs("C:\\\\temp.dwg", DwgVersion.AC1027);
            }
        }

        /// <summary>
        /// Entry point for our serilisation
        /// </summary>
        public Database CreateDrawing()
        {
            // Selects everything through the Editor and copies it into a fresh database. Returns
            // null if the selection is not OK. The caller owns the returned database and must
            // dispose it, as RunTest does with its using block.
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            //Get the selected items
            PromptSelectionResult oRes = ed.SelectAll();
            //If we don't have anything return
            if (oRes.Status != PromptStatus.OK) { return null; }
            Database db = ed.Document.Database;
            // The first argument builds a default drawing so the copy has the standard tables. The
            // second marks the database as having no document.
            Database nDB = new Database(true, true);
            //Group the block objects
            ObjectIdCollection oIDC = new ObjectIdCollection(oRes.Value.GetObjectIds());
            //Wblock the objects
            db.Wblock(nDB, oIDC, Point3d.Origin, DuplicateRecordCloning.Replace);
            // Wblock copies the selected objects, and the records they depend on, into nDB
            // relative to the origin. Replace makes incoming duplicate records overwrite those
            // already present.
            return nDB;
        }

        /// <summary>
        /// Opens paper space for write, appends a 100 by 100 viewport and registers it with db's
        /// top transaction, so the caller must have a transaction open on db. Once appended, the
        /// viewport belongs to db, and ZoomExtents relies on this through vp.Database.
        /// </summary>
        public Viewport CreateViewport(Database db)
        {
            ObjectId blkRecId = db.BlockTableId;

            blkRecId = ((BlockTable)blkRecId.GetObject(OpenMode.ForRead))[BlockTableRecord.PaperSpace];

            BlockTableRecord pBr = blkRecId.GetObject(OpenMode.ForWrite) as BlockTableRecord;

            Viewport viewPort = new Viewport();
            viewPort.Height = 100.0;
            viewPort.Width = 100.0;
            pBr.AppendEntity(viewPort);
            db.TransactionManager.AddNewlyCreatedDBObject(viewPort, true);
            return viewPort;
        }

        /// <summary>
        /// Sets the viewport's view so the drawing's whole extents fit inside it. The extents are
        /// moved into the viewport's eye coordinates, then the view centre and view height are set
        /// from them. The viewport must already belong to a database.
        /// </summary>
        public void ZoomExtents(Viewport vp)
        {

            Database db = vp.Database;

            var ratio = 0.0;

            // Width over height of the viewport itself. It is 1 for the 100 by 100 viewport from
            // CreateViewport.
            ratio = vp.Width / vp.Height;

            

            // Recomputes Extmin and Extmax before they are read. Passing true asks for a best-fit
            // calculation.
            db.UpdateExt(true);
            Point3d max = db.Extmax;
            Point3d min = db.Extmin;

            
            Extents3d ext = new Extents3d(min, max);

            
            Matrix3d worldToEye;

            worldToEye = default(Matrix3d);

            
            // These steps build the eye-to-world transform of the view: the plane normal to the
            // view direction, moved to the view target and rotated back by the twist angle. The
            // inverse then maps world points into eye coordinates.
            worldToEye = Matrix3d.PlaneToWorld(vp.ViewDirection);

            
            worldToEye = Matrix3d.Displacement(vp.ViewTarget - Point3d.Origin) * worldToEye;

            
            worldToEye = Matrix3d.Rotation(-vp.TwistAngle, vp.ViewDirection, vp.ViewTarget) * worldToEye;

            
            worldToEye = worldToEye.Inverse();

            
            // After this transform, X and Y of the box are measured in the viewport's own screen
            // plane, so width and height below match what the viewport shows.
            ext.TransformBy(worldToEye);

            var width = 0.0;

            width = ext.MaxPoint.X - ext.MinPoint.X;

            var height = 0.0;

            height = ext.MaxPoint.Y - ext.MinPoint.Y;

            
            Point2d center = new Point2d(((ext.MaxPoint.X + ext.MinPoint.X) * 0.5), ((ext.MaxPoint.Y + ext.MinPoint.Y) * 0.5));

            // Widens the view height when the extents are relatively wider than the viewport.
            // Example with ratio 1: extents 200 wide and 50 high give height 200 and a view height
            // of 202. Extents 50 wide and 200 high keep height 200, which also gives 202.
            if (width > (height * ratio)) height = width / ratio;

            // The factor 1.01 leaves a 1% margin around the extents.
            vp.ViewHeight = height * 1.01;

            vp.ViewCenter = center;
            
            // The viewport is made visible and switched on, then its display is refreshed so the
            // new view takes effect.
            vp.Visible = true;

            vp.On = true;

            vp.UpdateDisplay();
            
        }
        /// <summary>
        /// Prompts for a selection and writes the selected objects into a new database, which is
        /// then saved to a fixed path. Ignore keeps existing records when a duplicate is met. If
        /// the selection is cancelled, nothing is written.
        /// </summary>
        public static void wblockEntity()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor acDe = acDoc.Editor;
            Database acDb = acDoc.Database;
            PromptSelectionResult acSSPrompt = acDe.GetSelection();
            if (acSSPrompt.Status != PromptStatus.OK) return;
            // Get the selected set and cast to an ObjectIdCollection
            ObjectIdCollection acObjIdColl = new ObjectIdCollection();
            foreach (ObjectId acObjectId in acSSPrompt.Value.GetObjectIds())
            {
                acObjIdColl.Add(acObjectId);
            }
            // The first argument builds a default drawing. The using block disposes the database
            // after SaveAs, whether or not the save succeeds.
            using (Database acDb1 = new Database(true, false))
            {
                acDb.Wblock(acDb1, acObjIdColl, Point3d.Origin, DuplicateRecordCloning
                    .Ignore);
                string strFile = @"C:\temp\wblock.dwg";
                acDb1.SaveAs(strFile, DwgVersion.AC1027);
            }
        }
        /// <summary>
        /// Prompts for a block name and prints how many references its definition reports through
        /// GetBlockReferenceIds. The first argument asks only for references that point directly at
        /// this record. If the name is not in the block table, nothing is printed.
        /// </summary>
        public static void BlockRefCount()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acDb = acDoc.Database;
            Editor acEd = acDoc.Editor;
            PromptStringOptions pStrOpts = new PromptStringOptions("Enter block name");
            // Allowing spaces lets block names that contain spaces be typed at the prompt.
            pStrOpts.AllowSpaces = true;
            PromptResult pStrRes = acEd.GetString(pStrOpts);
            if (pStrRes.Status != PromptStatus.OK)
                return;
            using (Transaction acTrans = acDb.TransactionManager.StartTransaction())
            {
                BlockTable acBlkTbl = acTrans.GetObject(acDb.BlockTableId, OpenMode.ForRead) as BlockTable;
                if (acBlkTbl.Has(pStrRes.StringResult))
                {
                    ObjectIdCollection refs = (acTrans.GetObject(acBlkTbl[pStrRes.StringResult], OpenMode.ForRead) as BlockTableRecord).GetBlockReferenceIds(true, true);
                    acEd.WriteMessage("Number of reference is " + refs.Count.ToString() + "\n");
                }
                acTrans.Commit();
            }
        }
        /// <summary>
        /// Reads a drawing from a fixed path into a side database. If that drawing has a block
        /// named TEST, its definition is cloned into the active document's block table.
        /// </summary>
        public static void CloneBlock()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            //Create a temporary database(option 2) to read a dwg with table in it
            using (Database acDb = new Database(false, true)) //acDb
            {
                // FileShare.ReadWrite lets the file be read while others have it open. The true
                // argument allows code-page conversion, and the empty string is the password.
                acDb.ReadDwgFile(@"c:\temp\test.dwg",
                    System.IO.FileShare.ReadWrite,
                    true, "");
                ObjectIdCollection acObjIdColl = new ObjectIdCollection();
                using (Transaction acTrans = acDb.TransactionManager.StartTransaction())
                {
                    BlockTable acBlkTbl = acTrans.GetObject(acDb.BlockTableId, OpenMode.ForRead) as BlockTable;
                    if (acBlkTbl.Has("TEST"))
                        acObjIdColl.Add(acBlkTbl["TEST"]);
                    acTrans.Commit();
                }
                if (acObjIdColl.Count > 0)
                {
                    Database destDb = acDoc.Database;
                    IdMapping iMap = new IdMapping();
                    // With Ignore, an existing definition named TEST in the destination is kept
                    // and the incoming one is not applied. The final false means translation of
                    // object ids is not deferred.
                    acDb.WblockCloneObjects(acObjIdColl, destDb.BlockTableId, iMap,
                        DuplicateRecordCloning.Ignore, false);
                }

            }
        }

        /// <summary>
        /// Returns the definition name behind a block reference id, which must belong to the active
        /// document's database. A dynamic reference whose record is an anonymous copy is resolved
        /// to its dynamic definition. For example, a door reference pointing at an anonymous copy
        /// returns the name of the door's definition. If the resolved record is still anonymous, an
        /// empty string is returned and nothing is printed.
        /// </summary>
        public static string GetBlockName(ObjectId pBlockId)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acDb = acDoc.Database;
            Editor acEd = acDoc.Editor;
            string blkName = string.Empty;
            using (Transaction acTrans = acDb.TransactionManager.StartTransaction())
            {
                BlockReference acBlkRef = acTrans.GetObject(pBlockId, OpenMode.ForRead) as BlockReference;
                BlockTableRecord btr;
                if(acBlkRef.IsDynamicBlock)
                {
                    btr = acTrans.GetObject(acBlkRef.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
                    if(btr.IsAnonymous)
                    {
                        btr = acTrans.GetObject(acBlkRef.DynamicBlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
                    }
                }
                else
                {
                    btr = acTrans.GetObject(acBlkRef.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
                }
                
                if (btr != null)
                {
                    if(btr.IsAnonymous)
                    {
                        blkName = string.Empty;
                    }
                    else
                    {
                        acEd.WriteMessage("Block name is : " + btr.Name + "\n");
                        blkName = btr.Name;
                    }
                    
                }
                acTrans.Commit();
            }
            return blkName;
        }
        /// <summary>
        /// Prompts the user to pick a block reference and resolves its definition name the same way
        /// as the overload above. Unlike that overload, an anonymous name is printed and returned
        /// as is. A cancelled prompt returns the empty string.
        /// </summary>
        public static string GetBlockName()
        {
            // Get the current document and database, and start a transaction
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acEd = acDoc.Editor;
            string blkName = string.Empty;
            PromptEntityOptions peo =
    new PromptEntityOptions("\nSelect block reference");
            peo.SetRejectMessage("\nSelect only block reference");
            // With false, classes derived from BlockReference are also accepted at the prompt.
            peo.AddAllowedClass(typeof(BlockReference), false);

            PromptEntityResult per = acEd.GetEntity(peo);
            if (per.Status != PromptStatus.OK)
                return blkName;

            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                BlockReference acBlkRef = acTrans.GetObject(per.ObjectId, OpenMode.ForRead) as BlockReference;
                BlockTableRecord btr;
                if (acBlkRef.IsDynamicBlock)
                {
                    //Anonymous block
                    btr = acTrans.GetObject(acBlkRef.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
                    if (btr.IsAnonymous)
                    {
                        btr = acTrans.GetObject(acBlkRef.DynamicBlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
                    }
                }
                else
                {
                    // Open the block table record
                    btr = acTrans.GetObject(acBlkRef.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
                }
                if(btr != null)
                {
                    acEd.WriteMessage("Block name is : " + btr.Name + "\n");
                    blkName = btr.Name;
                }

                acTrans.Commit();
            }
            return blkName;
        }

        /// <summary>
        /// Prompts for a dynamic block name, gathers the names of its anonymous copies, and selects
        /// every reference to the definition or to any of those copies. It then prints the count. A
        /// missing block or a block that is not dynamic returns early, disposing the transaction
        /// without commit, which changes nothing since all opens were for read.
        /// </summary>
        public static void SelectDynamicBlocks()
        {
            var doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            var ed = doc.Editor;

            var opts = new PromptStringOptions("\nName of dynamic block to search for");
            opts.AllowSpaces = true;
            var res = ed.GetString(opts);
            if (res.Status != PromptStatus.OK)
                return;

            var blkName = res.StringResult;

            // When searching for a dynamic block's anonymous "children", we need
            // to add their own names to the list we're using in the filter.

            var names = new List<string>();
            names.Add(blkName);
            using (var tr = doc.TransactionManager.StartTransaction())
            {
                var bt = (BlockTable)tr.GetObject(
                  doc.Database.BlockTableId,
                  OpenMode.ForRead
                );
                if (!bt.Has(blkName))
                {
                    ed.WriteMessage("\nCannot find block called \"{0}\".", blkName);
                    return;
                }
                var btr = (BlockTableRecord)tr.GetObject(bt[blkName], OpenMode.ForRead);
                if (!btr.IsDynamicBlock)
                {
                    ed.WriteMessage(
                      "\nCannot find a dynamic block called \"{0}\".",
                      blkName
                    );
                    return;
                }
                // When a dynamic reference has its properties changed, it points at an anonymous
                // copy instead of the definition. Adding those copies' names is what lets the
                // filter find such references.
                foreach (var oid in btr.GetAnonymousBlockIds())
                {
                    var btrTemp = (BlockTableRecord)tr.GetObject(
                      oid,
                      OpenMode.ForRead
                    );
                    names.Add(btrTemp.Name);
                }
                tr.Commit();
            }

            // Set the selection set to contain everything in blkName
            var blkFilter = new SelectionFilter(CreateFilterListForBlocks(names));
            var blkRes = ed.SelectAll(blkFilter);
            if (blkRes.Status != PromptStatus.OK)
                return;

            // Picks "y" or "ies" so that one match prints "Found 1 entity." and three print "Found
            // 3 entities.".
            ed.WriteMessage(
              "\nFound {0} entit{1}.",
              blkRes.Value.Count,
              blkRes.Value.Count == 1 ? "y" : "ies"
            );


        }
        /// <summary>
        /// Builds selection filter values that match references by block name. An empty list
        /// returns null, one name returns a single block-name test, and more names are wrapped in
        /// the -4 "&lt;or" and "or&gt;" operators. Names starting with * get a backquote prefix
        /// because * is a wildcard in filter strings. For example, DOOR and *U5 give &lt;or, DOOR,
        /// `*U5, or&gt;.
        /// </summary>
        private static TypedValue[] CreateFilterListForBlocks(List<string> blkNames)
        {
            var blkCount = blkNames.Count;
            if (blkCount == 0) { return null; }
            else if (blkCount == 1)
            {
                return
                    new TypedValue[] {
        new TypedValue((int)DxfCode.BlockName,blkNames[0])
          };
            }
            else
            {
                // The two extra slots hold the opening and closing or operators.
                var values = new List<TypedValue>(blkCount + 2);
                values.Add(new TypedValue(-4, "<or"));
                // Need to be careful of anonymous blocks, which need the
                // "`*" prefix
                blkNames.ForEach(
                  s =>
                    values.Add(
                      new TypedValue(
                        (int)DxfCode.BlockName,
                        (s.StartsWith("*") ? "`" + s : s)
                      )
                    )
                );
                values.Add(new TypedValue(-4, "or>"));
                return values.ToArray();
            }
        }

        /// <summary>
        /// Prompts the user to pick a block reference and a colour. The reference gets the chosen
        /// colour and every entity in its definition is set to ByBlock, so they display in the
        /// reference's colour. The definition is shared, so every other reference of the same block
        /// changes too.
        /// </summary>
        public static void ChangeNestedColorBlock()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acDb = acDoc.Database;
            Editor acEd = acDoc.Editor;

            PromptEntityOptions peo =
            new PromptEntityOptions("\nSelect a block:");
            peo.AllowNone = false;
            peo.SetRejectMessage("\nMust select a block.");

            peo.AddAllowedClass(typeof(BlockReference), false);

            PromptEntityResult per = acEd.GetEntity(peo);

            if (per.Status != PromptStatus.OK)
                return;

            ColorDialog acColorDlg = new ColorDialog();
            // Lets the dialog offer ByBlock and ByLayer as well as ordinary colours.
            acColorDlg.IncludeByBlockByLayer = true;
            if (acColorDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;

            // Set the block to the chosen colour and its child objects to BYBLOCK
            using (Transaction acTrans = acDb.TransactionManager.StartTransaction())
            {
                try
                {
                    BlockReference bref = acTrans.GetObject(per.ObjectId, OpenMode.ForRead, false) as BlockReference;
                    if (bref != null)
                    {
                        // The reference was opened for read, so it must be upgraded before its
                        // colour can be set.
                        bref.UpgradeOpen();
                        bref.Color = acColorDlg.Color;
                        BlockTableRecord br = acTrans.GetObject(bref.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
                        foreach (ObjectId objID in br)
                        {
                            Entity ent = acTrans.GetObject(objID,OpenMode.ForWrite) as Entity;
                            // Index 0 with ByBlock is the standard ACI value for BYBLOCK.
                            ent.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(ColorMethod.ByBlock,0);
                        }//for
                        
                    }//if bref.. 
                    
                    acTrans.Commit();
                }//try
                catch (Autodesk.AutoCAD.Runtime.Exception Err)
                {
                    // Only AutoCAD runtime exceptions are caught. The transaction is then disposed
                    // without commit, so every colour change made in it is rolled back.
                    acEd.WriteMessage(Err.ToString());
                }//catch
            }
        }

        /// <summary>
        /// Works like the dialog version above but takes a colour index instead. The index is
        /// applied as an ACI colour to both the picked reference and every entity in its shared
        /// definition, so all references of that block show those entities in this colour.
        /// </summary>
        public static void ChangeNestedColorBlock(short pshtColourIndex)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acDb = acDoc.Database;
            Editor acEd = acDoc.Editor;

            PromptEntityOptions peo =
            new PromptEntityOptions("\nSelect a block:");
            peo.AllowNone = false;
            peo.SetRejectMessage("\nMust select a block.");

            peo.AddAllowedClass(typeof(BlockReference), false);

            PromptEntityResult per = acEd.GetEntity(peo);

            if (per.Status != PromptStatus.OK)
                return;

            // Set the block and all its child objects to the colour built from pshtColourIndex
            using (Transaction acTrans = acDb.TransactionManager.StartTransaction())
            {
                try
                {
                    BlockReference bref = acTrans.GetObject(per.ObjectId, OpenMode.ForRead, false) as BlockReference;
                    if (bref != null)
                    {
                        bref.UpgradeOpen();
                        bref.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(ColorMethod.ByAci, pshtColourIndex);
                        BlockTableRecord btr = acTrans.GetObject(bref.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;
                        foreach (ObjectId objID in btr)
                        {
                            Entity ent = acTrans.GetObject(objID, OpenMode.ForWrite) as Entity;
                            ent.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(ColorMethod.ByAci, pshtColourIndex);
                        }//for

                    }//if bref.. 

                    acTrans.Commit();
                }//try
                catch (Autodesk.AutoCAD.Runtime.Exception Err)
                {
                    acEd.WriteMessage(Err.ToString());
                }//catch
            }
        }
    }
}
