/*
 * Provides static and instance helpers that read and change block attributes and block definitions
 * in AutoCAD drawing databases. Each method opens its own transaction on a passed database, the
 * active document's database or a side database read from a file, except DeleteAttributesToBlock,
 * which works inside the caller's transaction. The usual path is to change attribute definitions
 * or attribute references, then walk the affected definition's references from
 * GetBlockReferenceIds and call RecordGraphicsModified so the display updates. Most failures are
 * caught and reported with a message box or an editor message rather than passed to the caller.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.EditorInput;
using Realtime.Common.Toolkit;
using AcadApp = Autodesk.AutoCAD.ApplicationServices;
using AcadLib = Autodesk.AutoCAD.LayerManager;
using AcadGeo = Autodesk.AutoCAD.Geometry;

namespace Realtime.AutoCAD.Toolkit
{
    internal partial class BlockTools
    {
		#region RotateAttributesAll
		/// <summary>
		/// Sets the rotation of every non-erased attribute reference on every block reference in
		/// every block table record, including layouts and block definitions, to the value derived
		/// from pAng. It returns how many attributes were set. For example, three block references
		/// with two attributes each return 6. The rotation is assigned, not added, so calling twice
		/// with the same pAng gives the same result.
		/// </summary>
		public static int RotateAttributesAll(Database pdb, double pAng)
		{
			// Counts every attribute whose rotation was set; this is the return value.
			int iProc = 0;

			// The passed-in database stays open; the caller or its document owns it.
			{
				try
				{
					// One transaction covers the whole walk, so either every rotation is committed
					// at the end or none is.
					using (Transaction tr = pdb.TransactionManager.StartTransaction())
					{
						// Used only to pass pAng through DegreeToRadian before it is assigned to
						// each attribute.
						MathTools mt = new MathTools();
						BlockTable bt = tr.GetObject(pdb.BlockTableId, OpenMode.ForRead) as BlockTable;
						foreach (ObjectId btrId in bt)
						{
							//Get a reference to a Block Table Record.
							BlockTableRecord btr = tr.GetObject(btrId, OpenMode.ForRead) as BlockTableRecord;

							//Check the entities in this block table record
							foreach (ObjectId entId in btr)
							{
								// Opened with openErased true, so erased entities come back as
								// well; the IsErased check below filters them out. Every entity is
								// opened for write, not only block references.
								Entity ent = tr.GetObject(entId, OpenMode.ForWrite, false, true) as Entity;

								// Only block references carry an AttributeCollection, so all other
								// entities are passed over.
								if (ent is BlockReference)
								{
									BlockReference br = ent as BlockReference;
									// Erased references are skipped so their attributes are left
									// alone.
									if (!br.IsErased)
									{
										//'upgrade the block reference to "ForWrite"
										if (!br.IsWriteEnabled) br.UpgradeOpen();

										//'Get anyreferences held within the AttributeCollection object of the BlockReference
										foreach (ObjectId attribId in br.AttributeCollection)
										{
											// Erased ids are skipped because the GetObject call
											// below is made with openErased false.
											if (!attribId.IsErased)
											{
												// ObjectId.GetObject opens the object through the
												// top transaction, which here is tr.
												AttributeReference attrib = attribId.GetObject(OpenMode.ForWrite, false) as AttributeReference;
												attrib.Rotation = mt.DegreeToRadian(pAng);

												iProc++;
											}
										}
									}
								}
							}

							// directOnly false also returns references nested inside other blocks.
							// Each one is flagged so its graphics are regenerated with the rotated
							// attributes.
							ObjectIdCollection brIds = btr.GetBlockReferenceIds(false, true);
							foreach (ObjectId brId in brIds)
							{
								if (!brId.IsErased)
								{
									BlockReference br = tr.GetObject(brId, OpenMode.ForWrite, false, true) as BlockReference;
									br.RecordGraphicsModified(true);
								}
							}
						}
						tr.Commit();
					}
				}
				catch
				{
					// Any exception skips the commit. The transaction is disposed uncommitted, so
					// every rotation is rolled back, yet iProc still holds the count reached
					// before the failure.
					System.Windows.Forms.MessageBox.Show("Oops 2");
				}
			}
            return iProc;
		}
        #endregion

        #region RemoveAttributes
        /// <summary>
        /// Erases every attribute definition in the block definition of pent and every attribute
        /// reference on the definition's direct references, all inside the caller's transaction
        /// ptr. The caller must commit. It returns the number of objects erased. For example, a
        /// definition with 2 attribute definitions and 3 references carrying 2 attributes each
        /// returns 2 + 6 = 8. If pent is not a block reference, it returns 0.
        /// </summary>
        public static int DeleteAttributesToBlock(Database pdb, Transaction ptr, Entity pent)
		{
			int iProc = 0;
			Transaction tr = ptr;
			Entity ent = pent;

			//' Check the entity is a block with attributes
			if (ent is BlockReference)
			{
				BlockReference br = ent as BlockReference;
				// pent must already be open in ptr for this upgrade to work.
				br.UpgradeOpen();

				//'		**********************************************************
				//'		' Step through the blockDefinition & erase the AttributeDefinitions
				BlockTableRecord btr = tr.GetObject(br.BlockTableRecord, OpenMode.ForWrite, false) as BlockTableRecord;
				// Iterates every entity in the definition; only attribute definitions are acted
				// on.
				foreach (ObjectId attribDefId in btr)
				{
					if (!attribDefId.IsErased)
					{
						//'try to open the id as an AttributeDefinition
						//'if it is not an AttributeDefinition it will return Nothing
						AttributeDefinition attrib = tr.GetObject(attribDefId, OpenMode.ForRead, false) as AttributeDefinition;
						// The as-cast yields null for ordinary geometry, so lines, text and other
						// entities in the definition stay untouched.
						if (attrib != null)
						{
							// The object is first opened for read, so only actual attribute
							// definitions are upgraded to write.
							attrib.UpgradeOpen();
							attrib.Erase();
							iProc++;
						}
					}
				}

				//'		**********************************************************
				//'		' Erase the AttributeReferences of every block reference too
				ObjectIdCollection brIds = btr.GetBlockReferenceIds(true, true);
				// Attribute references are separate objects owned by each block reference, so
				// erasing the definitions above does not remove them. Each direct reference,
				// including pent itself, is opened and its attributes are erased.
				foreach (ObjectId brId in brIds)
				{
					br = tr.GetObject(brId, OpenMode.ForWrite, false) as BlockReference;
					foreach (ObjectId attribId in br.AttributeCollection)
					{
						if (!attribId.IsErased)
						{
							AttributeReference attrib = tr.GetObject(attribId, OpenMode.ForWrite, false) as AttributeReference;
							attrib.Erase();
							iProc++;
						}
					}
				}

				//'		**********************************************************
				//'		' Regen screen too
				brIds = btr.GetBlockReferenceIds(false, true);
				// directOnly false here widens the redraw to nested references, which the erase
				// pass above did not visit.
				foreach (ObjectId brId in brIds)
				{
					br = tr.GetObject(brId, OpenMode.ForWrite, false, true) as BlockReference;
					br.RecordGraphicsModified(true);
				}
			}
            return iProc;
		}
        #endregion

        #region EraseAttribute
		/// <summary>
		/// Prompts the user to pick an attribute inside a block or an attribute definition, then
		/// erases it. When a reference is picked, the definition with the same tag in its block
		/// definition is erased, along with the first attribute with that tag on every direct
		/// reference. When a definition is picked, only that definition is erased, followed by a
		/// regen.
		/// </summary>
		public static void EraseAttributeSingle()
		{
			AcadApp.Document acDoc = AcadApp.Core.Application.DocumentManager.MdiActiveDocument;
			Database acCurDb = acDoc.Database;
			Editor acEd = acDoc.Editor;

			// The active document's database is owned by the document and is not disposed here.
			{
				using (Transaction tr = acCurDb.TransactionManager.StartTransaction())
				{
					try
					{
						ObjectId attId;
						Type entType;
						// The prompt repeats until an attribute reference or definition is picked
						// or the prompt is cancelled.
						while (true)

						{
							// A nested pick reaches entities inside block references, which is how
							// a single attribute reference can be selected.
							PromptNestedEntityOptions peo = new PromptNestedEntityOptions
								("\nSelect attribute to delete: ");
							peo.AllowNone = false;
							PromptEntityResult per = acEd.GetNestedEntity(peo);
							// Any status other than OK, such as a cancel, leaves before anything
							// has been changed; the using block disposes the uncommitted
							// transaction.
							if (per.Status != PromptStatus.OK)
							{
								//Escape has been pressed
								return;
							}
							attId = per.ObjectId;
							//See if we have picked an attribute or a definition

							entType = tr.GetObject(attId, OpenMode.ForRead).GetType();

							// This is an exact type comparison rather than an is check, so only
							// these two concrete types end the loop.
							if (entType == typeof(AttributeReference) || entType == typeof(AttributeDefinition))
							{
								//We've got what we're looking for - now we handle it in the rest of
								//the code outside the while loop
								break;
							}
							else
							{
								acEd.WriteMessage("\nNot an Attribute");
							}
						}

						// entType can only be one of the two attribute types here, because the
						// loop breaks for nothing else.
						if (entType == typeof(AttributeReference))
						{
							//If we were right and the ID returned was that of an attribute reference,
							//we then need to erase that attribute reference in the actual block reference
							AttributeReference attRef = tr.GetObject(attId, OpenMode.ForWrite, false) as AttributeReference;

							// An attribute reference's owner is the block reference that carries
							// it.
							BlockReference br = tr.GetObject(attRef.OwnerId, OpenMode.ForWrite, false) as BlockReference;

							BlockTableRecord btr = tr.GetObject(br.BlockTableRecord, OpenMode.ForWrite, false) as BlockTableRecord;

							foreach (ObjectId attribDefId in btr)
							{
								if (!attribDefId.IsErased)
								{
									AttributeDefinition attDefTest = tr.GetObject(attribDefId, OpenMode.ForRead, false) as AttributeDefinition;
									if (attDefTest != null)
									{
										// The tag comparison is case-sensitive, so "A" does not
										// match "a". Only the first matching definition is erased
										// because of the break.
										if (attDefTest.Tag == attRef.Tag)
										{
											attDefTest.UpgradeOpen();
											attDefTest.Erase();
											break;
										}
									}
								}
							}

							// Only direct references are visited. The break after the first tag
							// match means a second attribute with the same tag on one reference
							// survives.
							ObjectIdCollection brIds = btr.GetBlockReferenceIds(true, true);
							foreach (ObjectId brId in brIds)
							{
								br = tr.GetObject(brId, OpenMode.ForWrite, false) as BlockReference;
								foreach (ObjectId attribId in br.AttributeCollection)
								{
									if (!attribId.IsErased)
									{
										AttributeReference attrib = tr.GetObject(attribId, OpenMode.ForWrite, false) as AttributeReference;
										if (attrib.Tag == attRef.Tag)
										{
											attrib.Erase();
											break;
										}
									}
								}
							}

							//' Regen screen too
							brIds = btr.GetBlockReferenceIds(false, true);
							// Nested references are included in the redraw, unlike the erase pass
							// above.
							foreach (ObjectId brId in brIds)
							{
								br = tr.GetObject(brId, OpenMode.ForWrite, false, true) as BlockReference;
								br.RecordGraphicsModified(true);
							}
						}
						else
						{
							//We know already that the selected item is an attdef,
							//so it's a lot easier :)
							if (!attId.IsErased)
							{
								// Erasing a definition does not touch attribute references that
								// already exist. Regen redraws the whole drawing instead of
								// individual references.
								AttributeDefinition attDef = tr.GetObject(attId, OpenMode.ForWrite, false) as AttributeDefinition;
								attDef.Erase();
								acEd.Regen();
							}
						}
					}
					catch
					{
						// After the message, control falls through to the commit below, so
						// anything erased before the exception is kept.
						System.Windows.Forms.MessageBox.Show("Oops");
					}
					// Reached both after success and after a caught exception.
					tr.Commit();
					return;
				}
			}
		}
        #endregion

        #region AddAttribute
        /// <summary>
        /// Appends a new attribute definition to the block definition named pstrBlockName, using
        /// the drawing's current text style. It is placed at (0,2,0) in block coordinates with
        /// height 2.5, on layer "0", with colour index 0 and the Continuous linetype. Existing
        /// references of the block are not touched here.
        /// </summary>
        public static void AddAttribute(string pstrBlockName,
                                        string pstrAttTag,
                                        string pstrAttPrompt,
                                        string pstrAttValue)
        {
            AcadApp.Document acDoc = AcadApp.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acEd = acDoc.Editor;
            //Start a transaction to open the block table record for write//
            using (Transaction tr = acCurDb.TransactionManager.StartTransaction())
            {
                //Create a new Attribute DefInition object///
                AttributeDefinition attDef = new AttributeDefinition(new Point3d(0, 2, 0), pstrAttValue, pstrAttTag, pstrAttPrompt, acCurDb.Textstyle);
                //Set the text height for attributes
                attDef.Height = 2.5;
                //Set the layer to the layer "0"
                attDef.Layer = "0";
                //Set the color of the new text to ByBlock//
                attDef.Color = Color.FromColorIndex(ColorMethod.ByAci, 0);
                //Assign the line type of the Attribute Definition object as "Continuous"
                attDef.LinetypeId = acCurDb.ContinuousLinetype;

                //Open the block table for write purposes//

                BlockTable bt = tr.GetObject(acCurDb.BlockTableId, OpenMode.ForWrite) as BlockTable;

                // If the block is missing, the method returns before anything is appended; the
                // transaction is disposed uncommitted.
                if (!bt.Has(pstrBlockName))
                {
                    return;
                }

                // The indexer is used only after Has confirms the name exists.
                ObjectId blkDefId = bt[pstrBlockName];

                //Open the block table record for read, then upgrade it for write//

                BlockTableRecord btr = tr.GetObject(blkDefId, OpenMode.ForRead, false) as BlockTableRecord;
                // The definition is upgraded to write just for the append and downgraded again
                // before the commit.
                btr.UpgradeOpen();

                //Add the Attribute Definition object to the block table record//
                btr.AppendEntity(attDef);

                //Add the Attribute Definition object to the transaction//
                tr.AddNewlyCreatedDBObject(attDef, true);
                btr.DowngradeOpen();

                // The new definition becomes part of the database only when this commit runs.
                tr.Commit();
            }
        }
        #endregion

        #region EditLayoutAttributes
        /// <summary>
        /// Walks every layout except the one named "Model". In each, it finds block references
        /// drawn directly in that layout whose block name matches pstrBlockName, ignoring case.
        /// Every attribute whose tag matches pstrAttTag, also ignoring case, gets the layout's name
        /// as its text. For example, a matching title block on layout "Sheet1" gets "Sheet1".
        /// </summary>
        public static void EditLayoutAttributes(string pstrBlockName, string pstrAttTag)
        {
            AcadApp.Document acDoc = AcadApp.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acEd = acDoc.Editor;

            int intSheetCount = LayoutManager.Current.LayoutCount;
            //Start a transaction//

            using (Transaction tr = acCurDb.TransactionManager.StartTransaction())
            {
                try
                {
                    // LID holds the block table id first; inside the loop it is reused for each
                    // layout id.
                    ObjectId LID = acCurDb.BlockTableId;
                    // ObjectId.GetObject opens through the top transaction, which is tr.
                    foreach (ObjectId btrId in LID.GetObject(OpenMode.ForRead) as BlockTable)
                    {
                        BlockTableRecord btr = btrId.GetObject(OpenMode.ForRead) as BlockTableRecord;
                        // IsLayout is true for the model space and paper space records; model
                        // space is excluded by name on the next check.
                        if (btr.IsLayout)
                        {
                            LID = btr.LayoutId;
                            Layout lo = LID.GetObject(OpenMode.ForRead) as Layout;
                            // This is an exact, case-sensitive comparison with "Model".
                            if (lo.LayoutName != "Model")
                            {
                                // Only entities drawn directly in the layout are examined;
                                // references nested inside other blocks are not reached.
                                foreach (ObjectId entId in btr)
                                {
                                    DBObject odbCurObj = entId.GetObject(OpenMode.ForRead);
                                    if (odbCurObj is BlockReference)
                                    {
                                        BlockReference aBlockRef = odbCurObj as BlockReference;
                                        if (aBlockRef.Name.Equals(pstrBlockName,
                                            StringComparison.OrdinalIgnoreCase))
                                        {
                                            // References without attributes are skipped before
                                            // their collection is walked.
                                            if (aBlockRef.AttributeCollection.Count != 0)
                                            {
                                                foreach (ObjectId objAttID in aBlockRef.AttributeCollection)
                                                {
                                                    // Each attribute is opened for write even when its
                                                    // tag does not match.
                                                    AttributeReference aAttrRef = objAttID.GetObject(OpenMode.ForWrite) as AttributeReference;
                                                    // ToUpper on both sides makes the tag match
                                                    // case-insensitive under the current culture.
                                                    if (aAttrRef.Tag.ToUpper() == pstrAttTag.ToUpper())
                                                    {
                                                        aAttrRef.TextString = lo.LayoutName;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // The error is reported, then the finally block still commits, so edits made
                    // before the exception are kept.
                    acEd.WriteMessage("Error!");
                }
                finally
                {
                    // The commit runs on every path through the try, whether or not it failed.
                    tr.Commit();
                }
            }
        }
        #endregion

        #region EditAttributes
        /// <summary>
        /// Uses the same walk as EditLayoutAttributes, but only in the layout whose name equals
        /// pstrLayoutName exactly. There, matching attributes get pstrAttValue. Because there is no
        /// model space exclusion, passing "Model" edits model space.
        /// </summary>
        public static void EditAttributes(string pstrLayoutName, string pstrBlockName, string pstrAttTag, string pstrAttValue)
        {
            AcadApp.Document acDoc = AcadApp.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acEd = acDoc.Editor;

            int intSheetCount = LayoutManager.Current.LayoutCount;
            //Start a transaction//

            using (Transaction tr = acCurDb.TransactionManager.StartTransaction())
            {
                try
                {
                    ObjectId LID = acCurDb.BlockTableId;
                    foreach (ObjectId btrId in LID.GetObject(OpenMode.ForRead) as BlockTable)
                    {
                        BlockTableRecord btr = btrId.GetObject(OpenMode.ForRead) as BlockTableRecord;
                        if (btr.IsLayout)
                        {
                            LID = btr.LayoutId;
                            Layout lo = LID.GetObject(OpenMode.ForRead) as Layout;
                            // This is a case-sensitive name match. Several layouts are only
                            // visited if their names are equal.
                            if (lo.LayoutName == pstrLayoutName)
                            {
                                foreach (ObjectId entId in btr)
                                {
                                    DBObject odbCurObj = entId.GetObject(OpenMode.ForRead);
                                    if (odbCurObj is BlockReference)
                                    {
                                        BlockReference aBlockRef = odbCurObj as BlockReference;
                                        if (aBlockRef.Name.Equals(pstrBlockName, StringComparison.OrdinalIgnoreCase))
                                        {
                                            if (aBlockRef.AttributeCollection.Count != 0)
                                            {
                                                // Every matching attribute on the reference is set,
                                                // not just the first.
                                                foreach (ObjectId objAttID in aBlockRef.AttributeCollection)
                                                {
                                                    AttributeReference aAttrRef = (objAttID.GetObject(OpenMode.ForWrite) as AttributeReference);
                                                    if (aAttrRef.Tag.ToUpper() == pstrAttTag.ToUpper())
                                                    {
                                                        aAttrRef.TextString = pstrAttValue;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                    acEd.WriteMessage("Error!");
                }
                finally
                {
                    // Like the method above, it commits even after a caught exception.
                    tr.Commit();
                }
            }
        }
        #endregion

        #region MyCommand20090823 old
        /// <summary>
        /// Runs up to 500 passes. Each pass reads the same drawing file into a side database, finds
        /// every reference to a named block and writes each reference's attributes as one line of
        /// (tag . value) pairs to a text file. The progress meter advances once per pass, and the
        /// elapsed seconds are reported at the end.
        /// </summary>
        public void MyCommand20090823()
        {
            AcadApp.Document acDoc = AcadApp.Core.Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor acEd = acDoc.Editor;

            // {0} is replaced by a newline on both sides of the message.
            acEd.WriteMessage("{0} This will take a couple of minutes... {0}", Environment.NewLine);
            DateTime startTime = DateTime.Now;

            StringBuilder sb = new StringBuilder();
            string filename = @"D:\Temp\Test20090823.dwg";
            string blockRef = "BBL_V8";
            string textFile = @"D:\Temp\Test20090823.txt";

            //Set up the streamwriter first though.

            StreamWriter sw = null;
            // cnt counts completed passes up to max; max also sets the progress meter limit.
            int cnt = 0;
            int max = 500;
            ProgressMeter rndm = new ProgressMeter();
            rndm.Start("Extracting Attributes");
            rndm.SetLimit(max);

            try
            {
                while (cnt < max)
                {
                    try
                    {
                        // Pressing Escape raises a UserBreak runtime exception. The catch below
                        // reports it and returns, after the finally blocks close the writer and
                        // stop the meter.
                        if (HostApplicationServices.Current.UserBreak())
                        {
                            throw new Autodesk.AutoCAD.Runtime.Exception(ErrorStatus.UserBreak, "ESCAPE pressed");
                        }

                        //Refresh the AutoCAD screen to prevent
                        //the drawing area from appearing frozen.
                        AcadApp.Core.Application.UpdateScreen();
                        rndm.MeterProgress();
                        cnt += 1;


                        // A new writer with append false is created on every pass, so the file is
                        // truncated each time and only the last pass's output remains. ASCII
                        // encoding turns characters outside ASCII into '?'.
                        sw = new StreamWriter(textFile, false, System.Text.Encoding.ASCII);
                        sw.AutoFlush = true;

                        // No default drawing is built and no document is attached, so the database
                        // only holds what ReadDwgFile loads.
                        using (Database db1 = new Database(false, true))
                        {
                            try
                            {
                                // FileShare.None keeps other processes from opening the file while
                                // it is being read.
                                db1.ReadDwgFile(filename, FileShare.None, false, "");
                                using (Transaction tr = db1.TransactionManager.StartTransaction())
                                {
                                    BlockTable bt = tr.GetObject(db1.BlockTableId, OpenMode.ForRead) as BlockTable;
                                    // A missing block returns from the whole method. The finally
                                    // blocks close the writer and stop the meter, and the timing
                                    // message is skipped.
                                    if (!bt.Has(blockRef))
                                    {
                                        return;
                                    }

                                    // Get the block definition of interest

                                    ObjectId blkDefId = bt[blockRef];

                                    // Get the references to this block

                                    ObjectIdCollection blkRefIds = (tr.GetObject(blkDefId, OpenMode.ForRead, false) as BlockTableRecord).GetBlockReferenceIds(false, false);

                                    // Follow reference Ids to the block references themselves, get their attribute ids,
                                    // follow those to the attribute references, then the value string from each attribute,
                                    // and write them to the text file

                                    if (blkRefIds == null || blkRefIds.Count == 0)
                                    {
                                        // No references also ends the whole method rather than
                                        // just this pass.
                                        return;
                                    }

                                    // directOnly false was passed above, so references nested in
                                    // other blocks are included.
                                    foreach (ObjectId objId in blkRefIds)
                                    {
                                        AttributeCollection ac = (tr.GetObject(objId, OpenMode.ForRead, false) as BlockReference).AttributeCollection;

                                        // References without attributes are reported and skipped,
                                        // so they produce no line in the file.
                                        if (ac == null || ac.Count == 0)
                                        {
                                            acEd.WriteMessage("{0}F.U.B.B. : Failed getting AttributeCollection! Continuing...", Environment.NewLine);
                                            continue;
                                        }
                                        else
                                        {
                                            foreach (ObjectId attrId in ac)
                                            {
                                                AttributeReference pRef = tr.GetObject(attrId, OpenMode.ForRead, false) as AttributeReference;

                                                if (pRef == null)
                                                {
                                                    acEd.WriteMessage("{0}F.U.B.B. : Failed to open an AttributeReference! Continuing...", Environment.NewLine);
                                                }
                                                else
                                                {
                                                    // A tag NO with value 12 appends "(NO . 12)". A
                                                    // reference with a second attribute REV of value A
                                                    // becomes the line "((NO . 12)(REV . A))".
                                                    sb.AppendFormat("{0}{1} . {2}{3}", "(", pRef.Tag, pRef.TextString, ")");
                                                }
                                            }

                                            sw.Write("(");
                                            sw.Write(sb.ToString());

                                            // The builder is cleared so the next reference's line
                                            // starts empty.
                                            sb.Remove(0, sb.Length);
                                            sw.Write(")" + Environment.NewLine);
                                        }
                                    }

                                }
                            }
                            catch (Autodesk.AutoCAD.Runtime.Exception es)
                            {
                                // An exception while reading or scanning the file is shown in an
                                // alert, and the loop continues with the next pass.
                                AcadApp.Core.Application.ShowAlertDialog("The following exception was caught:\n" + es.Message);
                            }
                        }
                    }
                    catch (Autodesk.AutoCAD.Runtime.Exception es)
                    {
                        acEd.WriteMessage("{0}AutoCAD Runtime Exception: {1}", Environment.NewLine, es.Message);
                        return;
                    }
                    catch (System.Exception es)
                    {
                        acEd.WriteMessage("{0}System Runtime Exception: {1}", Environment.NewLine, es.ToString());
                        return;
                    }
                    finally
                    {
                        // The writer is closed at the end of every pass, whatever its outcome.
                        if (sw != null)
                        {
                            sw.Close();
                        }
                    }
                }

                // Total duration in seconds
                TimeSpan ts = DateTime.Now - startTime;
                // Reached only when all passes finish without returning early.
                acEd.WriteMessage("\nEnd eval...Process time: " + ts.TotalSeconds.ToString() + " Seconds for " + max.ToString() + " files.\n");

            }
            catch (Autodesk.AutoCAD.Runtime.Exception es)
            {
                acEd.WriteMessage("{0}AutoCAD Runtime Exception: {1}", Environment.NewLine, es.Message);
            }
            catch (System.Exception es)
            {
                acEd.WriteMessage("{0}System Runtime Exception: {1}", Environment.NewLine, es.ToString());
            }
            finally
            {
                // Stops the meter on every exit path, including early returns and exceptions.
                if (rndm != null)
                    rndm.Stop();

                if (sw != null)
                {
                    sw.Close();
                }
            }
        }
        #endregion

        #region ReplaceBlock
        /// <summary>
        /// Reads a drawing file into a side database and inserts it into the active drawing as the
        /// block definition blkName. Database.Insert with that name creates or redefines the block,
        /// so existing references pick up the new geometry once they are flagged for redraw.
        /// </summary>
        public void ReplaceBlock()
        {

            AcadApp.Document doc = AcadApp.Core.Application.DocumentManager.MdiActiveDocument;
            Database damaged = doc.Database;

            string blkName = "TEST";

            Database source = new Database(false, true);
            // The file is opened with read sharing, and code page conversion is allowed.
            source.ReadDwgFile("C:\\\\Temp\\\\TEST.dwg", System.IO.FileShare.Read, true, "");

            // Start a transaction to add and redefine
            using (Transaction tr = damaged.TransactionManager.StartTransaction())
            {

                // Open the block table
                tr.GetObject(damaged.BlockTableId, OpenMode.ForRead, false, true);

                // Insert block def
                ObjectId newBlkTableRecId = damaged.Insert(blkName, source, true);

                // Add regen call
                if (newBlkTableRecId != ObjectId.Null)
                {
                    // The returned id is that of the inserted or redefined block definition.
                    BlockTableRecord newBlkTableRec = tr.GetObject(newBlkTableRecId, OpenMode.ForRead, false, true) as BlockTableRecord;
                    // Nested references are included so that every instance is redrawn.
                    ObjectIdCollection blkRefIds = newBlkTableRec.GetBlockReferenceIds(false, true);

                    foreach (ObjectId entId in blkRefIds)
                    {
                        BlockReference ent = tr.GetObject(entId, OpenMode.ForWrite, false, true) as BlockReference;
                        ent.RecordGraphicsModified(true);
                    }
                }
                tr.Commit();
            }
            // The source database is disposed only after the transaction has been committed.
            source.Dispose();
        }
        #region ReplaceBlock
        /// <summary>
        /// If the named definition exists, erases every entity in it, appends one line from
        /// (50,50,0) to (100,100,0) in its place, and flags every reference, nested ones included,
        /// for redraw. If the name is missing, nothing is changed.
        /// </summary>
        public void ReplaceBlock(string pstrBlockName)
        {
            AcadApp.Document adDoc = AcadApp.Core.Application.DocumentManager.MdiActiveDocument;
            Database adDb = adDoc.Database;

            // Start a transaction
            using (Transaction tr = adDb.TransactionManager.StartTransaction())
            {
                // Open the Block table for read
                BlockTable bt = tr.GetObject(adDb.BlockTableId, OpenMode.ForRead, false, true) as BlockTable;

                // The commit sits inside this branch. When the block is missing, the transaction
                // is disposed uncommitted, which changes nothing.
                if (bt.Has(pstrBlockName))
                {
                    // Open the block definition for write
                    BlockTableRecord btr = tr.GetObject(bt[pstrBlockName], OpenMode.ForWrite, false, true) as BlockTableRecord;

                    //' Wipe the block definition
                    foreach (ObjectId entId in btr)
                    {
                        // ObjectId.GetObject opens through the top transaction, tr, so the erase
                        // is part of the same commit.
                        Entity ent = entId.GetObject(OpenMode.ForWrite) as Entity;
                        ent.Erase();
                    }

                    //Create a line object - simply as a demo
                    Line acLine = new Line(new Point3d(50, 50, 0), new Point3d(100, 100, 0));
                    // The new line is appended and registered with the transaction before the
                    // commit, so it becomes part of the definition.
                    btr.AppendEntity(acLine);
                    tr.AddNewlyCreatedDBObject(acLine, true);

                    ObjectIdCollection blkRefIds = btr.GetBlockReferenceIds(false, true);

                    foreach (ObjectId entId in blkRefIds)
                    {
                        BlockReference ent = tr.GetObject(entId, OpenMode.ForWrite, false, true) as BlockReference;
                        ent.RecordGraphicsModified(true);
                    }
                    // The erase, the new line and the redraw flags all become permanent together
                    // here.
                    tr.Commit();
                }
            }
        }
        #endregion ReplaceBlock
        #endregion
    }
}
