namespace Realtime.AutoCAD.Toolkit
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using Autodesk.AutoCAD.ApplicationServices;
    using Autodesk.AutoCAD.ApplicationServices.Core;
    using Autodesk.AutoCAD.Colors;
    using Autodesk.AutoCAD.EditorInput;
    using Autodesk.AutoCAD.DatabaseServices;
    using Autodesk.AutoCAD.Runtime;
    using Autodesk.AutoCAD.PlottingServices;
    using Autodesk.AutoCAD.LayerManager;
    using System.Windows.Forms;
    using Realtime.Common.Toolkit;
    using Realtime.OpenXML.Toolkit;
    using AcAp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
    using Color = Autodesk.AutoCAD.Colors.Color;
    using Exception = Autodesk.AutoCAD.Runtime.Exception;

    /// <summary> 
    /// Provides AutoCAD intuitive (friendly & familiar to AutoCAD Users) easy to use commands for 
    /// managing (editing) Layers and their Layer properties, originally designed to control an Xref Overlay via Plan Details (Grey->Black) Layer
    /// and extended to handle general Layer Property Management.
    /// </summary>
    public class LayerTools
    {
        #region AutoCAD Viewport Layer Managers
        private void ListFrozenLayersInVP()
        {
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            PromptEntityOptions peo = new PromptEntityOptions("Select a viewport : ");
            peo.SetRejectMessage("Sorry, Not a viewport");
            peo.AddAllowedClass(typeof(Viewport), true);
            PromptEntityResult per = ed.GetEntity(peo);

            if (per.Status != PromptStatus.OK)
                return;
            ObjectId id = per.ObjectId;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Viewport vp = tr.GetObject(id, OpenMode.ForRead) as Viewport;

                // Layers frozen in a viewport are stored in its extended data as ASCII strings. A
                // viewport with no extended data has none frozen.
                ResultBuffer rb = vp.XData;

                if (rb == null)
                {
                    ed.WriteMessage("No layers frozen in this viewport");
                }
                else
                {
                    ResultBufferEnumerator cli = rb.GetEnumerator();
                    while (cli.MoveNext())
                    {
                        TypedValue rt = cli.Current;
                        // check that the object in the record is a string
                        if (rt.TypeCode == (int)DxfCode.ExtendedDataAsciiString)
                        {
                            ed.WriteMessage(string.Format("{0}{1}", Environment.NewLine, rt.Value.ToString()));
                        }
                    }
                }
                tr.Commit();
            }
        }

        /// <summary>
        /// Freeze or Thaw a specified layer in the current viewport
        /// </summary>
        /// <param name="db">AutoCAD database as Database object</param>
        /// <param name="ed">AutoCAD editor as Editor object</param>
        /// <param name="pstrLayerName">Layer name as String morph to reference PropertySets.RevitLayers</param>
        /// <param name="pblnFreeze">Boolean to set true or false, true for freeze, false for thaw IsThawed ? Opposite of IsFrozen in the class LayerTableRecord</param>
        public static void LayerVPFreezeThaw(Database db, Editor ed, string pstrLayerName, bool pblnFreeze)
        {
            ObjectId layerId = ObjectId.Null;

            // The transaction is disposed in finally and is committed only at the end. An early
            // return for a missing layer, or an exception, therefore discards the change.
            Transaction tr = db.TransactionManager.StartTransaction();
            try
            {
                // Get the object table
                ObjectId layTblId = db.LayerTableId;
                LayerTable lt = tr.GetObject(layTblId, OpenMode.ForRead) as LayerTable;

                // Validate the provided symbol table name
                if (lt.Has(pstrLayerName))
                {
                    // Open the block of the name passed as a parameter
                    layerId = StyleTools.GetSymbolTableRecId(typeof(LayerTableRecord), pstrLayerName, db);
                }
                else
                {
                    ed.WriteMessage("Layer: " + pstrLayerName + " not existing");
                    return;
                }

                // get the collection of layers
                ObjectIdCollection layerIds = new ObjectIdCollection();
                layerIds.Add(layerId);

                // get the current viewport
                ObjectId currentVpId = ed.CurrentViewportObjectId;
                // The current viewport must be a layout viewport. In model space the cast gives
                // null, and the resulting exception is swallowed below.
                Viewport vp = tr.GetObject(currentVpId, OpenMode.ForWrite) as Viewport;

                if (pblnFreeze)
                {
                    // The frozen state is checked first so that a layer is frozen or thawed only
                    // when this changes it.
                    if (!vp.IsLayerFrozenInViewport(layerId))
                    {
                        vp.FreezeLayersInViewport(layerIds.GetEnumerator());
                    }
                }
                else
                {
                    if (vp.IsLayerFrozenInViewport(layerId))
                    {
                        vp.ThawLayersInViewport(layerIds.GetEnumerator());
                    }
                }

                tr.Commit();
            }
            catch
            {
                // Any failure returns without a message, and the viewport is left as it was.
                return;
            }
            finally
            {
                if (tr != null)
                {
                    tr.Dispose();
                }
            }
        }
        /// <summary>
        /// Toggle a specified layer between frozen and thawed in the current viewport
        /// </summary>
        /// <param name="pstrLayerName">Layer name as String morph to reference PropertySets.RevitLayers</param>
        /// <param name="pblnFreeze">Not used; the current frozen state of the layer is toggled</param>
        public void VPFreezeAndThaw(string pstrLayerName, bool pblnFreeze)
        {
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;

            ObjectId layerId;

            Transaction tr = db.TransactionManager.StartTransaction();
            try
            {
                // Get the object table
                ObjectId layTblId = db.LayerTableId;
                LayerTable lt = tr.GetObject(layTblId, OpenMode.ForRead) as LayerTable;

                // Validate the provided symbol table name
                if (lt.Has(pstrLayerName))
                {
                    // Open the block of the name passed as a parameter
                    layerId = StyleTools.GetSymbolTableRecId(typeof(LayerTableRecord), pstrLayerName, db);
                }
                else
                {
                    ed.WriteMessage("Layer: " + pstrLayerName + " not available");
                    return;
                }

                // get the collection of layers

                ObjectIdCollection layerIds = new ObjectIdCollection();

                layerIds.Add(layerId);

                // get the current viewport

                ObjectId currentVpId = ed.CurrentViewportObjectId;
                Viewport vp = tr.GetObject(currentVpId, OpenMode.ForWrite) as Viewport;

                // pblnFreeze is ignored. The layer's current state in the viewport is toggled.
                if (!vp.IsLayerFrozenInViewport(layerId))
                {
                    vp.FreezeLayersInViewport(layerIds.GetEnumerator());
                }
                else
                {
                    vp.ThawLayersInViewport(layerIds.GetEnumerator());
                }

                tr.Commit();
            }
            catch
            {
                return;
            }
            finally
            {
                if (tr != null)
                {
                    tr.Dispose();
                }
            }
        }
        #endregion
        #region AutoCAD Editing Manager
        /// <summary>
        /// Get a sub entity's layer name
        /// </summary>
        /// <param name="Msg">Message to be passed to the PromptNestedEntityOptions class object</param>
        /// <returns>A string value representing the layer name of the sub entity</returns>
        public string GetSubEntityLayerName(string Msg)
        {
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            PromptNestedEntityOptions peo = new PromptNestedEntityOptions("\n" + Msg);
            PromptNestedEntityResult pner = ed.GetNestedEntity(peo);
            if (pner.Status != PromptStatus.OK)
                return "";
            ObjectId[] ids = pner.GetContainers();

            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                Entity ent = tr.GetObject(pner.ObjectId, OpenMode.ForRead) as Entity;

                // Highlighting depends on the prompt text being exactly "Select objects". In
                // GetLayerNameNested below the text is fixed, so the entity is always highlighted.
                if (Msg == "Select objects")
                    ent.Highlight();

                string lstrLayerName = ent.Layer;

                // Both comparisons are exact and case-sensitive, and the single | evaluates both.
                // Only entities on exactly "0" or exactly "defpoints" are traced up to a
                // containing block.
                if (string.Compare(lstrLayerName, "0", false) == 0 | string.Compare(lstrLayerName, "defpoints", false) == 0)
                {
                    // An entity picked outside any block has no containers, so its own layer is
                    // returned.
                    if (ids.Length == 0)
                        return ent.Layer;

                    Entity outerEnt = tr.GetObject(ids[0], OpenMode.ForRead) as Entity;

                    if (outerEnt.GetType() == typeof(BlockReference))
                    {
                        // When the first container is a block on a real layer, that layer is
                        // returned straight away.
                        if (outerEnt.Layer != "0")
                            return outerEnt.Layer;

                        // The search continues through the containers until a block reference on a
                        // layer other than "0" is found. If every one is on "0", the name left is
                        // the layer of the last block reference checked, which is "0".
                        for (int i = 0; i < ids.Length; i++)
                        {
                            outerEnt = tr.GetObject(ids[i], OpenMode.ForRead) as Entity;
                            if (outerEnt.GetType() == typeof(BlockReference))
                            {
                                lstrLayerName = outerEnt.Layer;
                                if (lstrLayerName != "0")
                                {
                                    break;
                                }
                            }
                        }

                    }


                }
                return lstrLayerName;
            }
        }

        public static string GetLayerNameNested()
        {
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            string Msg = "Select objects";

            PromptNestedEntityOptions peo = new PromptNestedEntityOptions("\n" + Msg);
            PromptNestedEntityResult pner = ed.GetNestedEntity(peo);
            if (pner.Status != PromptStatus.OK)
                return "";
            ObjectId[] ids = pner.GetContainers();

            using (Transaction tr = doc.TransactionManager.StartTransaction())
            {
                Entity ent = tr.GetObject(pner.ObjectId, OpenMode.ForRead) as Entity;

                if (Msg == "Select objects")
                    ent.Highlight();

                string lstrLayerName = ent.Layer;

                if (string.Compare(lstrLayerName, "0", false) == 0 | string.Compare(lstrLayerName, "defpoints", false) == 0)
                {
                    if (ids.Length == 0)
                        return ent.Layer;

                    Entity outerEnt = tr.GetObject(ids[0], OpenMode.ForRead) as Entity;

                    if (outerEnt.GetType() == typeof(BlockReference))
                    {
                        if (outerEnt.Layer != "0")
                            return outerEnt.Layer;

                        for (int i = 0; i < ids.Length; i++)
                        {
                            outerEnt = tr.GetObject(ids[i], OpenMode.ForRead) as Entity;
                            if (outerEnt.GetType() == typeof(BlockReference))
                            {
                                lstrLayerName = outerEnt.Layer;
                                if (lstrLayerName != "0")
                                {
                                    break;
                                }
                            }
                        }

                    }


                }
                return lstrLayerName;
            }
        }
        #endregion

        #region AutoCAD Standard Layer Manager
        /// <summary>
        /// Renames all layers in the currently active drawing
        /// </summary>
        /// <param name="pstrSearchFor">Search for this string value in each layer</param>
        /// <param name="pstrReplaceWith">Replace with this string value</param>
        public static void RenameAllLayers(string pstrSearchFor, string pstrReplaceWith)
        {
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            // The document is locked because this method changes the layer table and may be called
            // from outside the command context, for example from a form.
            using (doc.LockDocument())
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    try
                    {
                        // Get the layer table from the drawing
                        LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;

                        // Step through the Layer table and rename each matching layer
                        foreach (ObjectId ltrId in lt)
                        {
                            // Erased records are opened as well, since the flag is false, and are
                            // then skipped by the IsErased test.
                            LayerTableRecord ltr = tr.GetObject(ltrId, OpenMode.ForWrite, false) as LayerTableRecord;

                            if (!ltr.IsErased)
                            {
                                // Let' rename layer
                                // Search for the pstrSearchFor string
                                string strLayerName = ltr.Name;
                                // Contains and Replace are case-sensitive, and every match in the
                                // name is replaced, not just the first.
                                if (strLayerName.Contains(pstrSearchFor))
                                {
                                    // Replace pstrSearchFor with pstrReplaceWith
                                    string strNewLayerName = strLayerName.Replace(pstrSearchFor, pstrReplaceWith);

                                    // check whether strNewLayerName already exists in layer table
                                    // if it does, leave the layer name unchanged
                                    if (!lt.Has(strNewLayerName))
                                    {
                                        ltr.Name = strNewLayerName;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                    }
                    finally
                    {
                        // Commit in finally keeps the renames made before an exception.
                        tr.Commit();
                        ed.WriteMessage(System.Environment.NewLine + "Function complete: [" + MethodBase.GetCurrentMethod().Name.ToString() + "]");
                    }
                }
            }
            // The regen runs after the document lock has been released and the transaction has
            // ended, so the display shows the committed names.
            ed.Regen();
        }
        /// <summary>
        /// Reset all layers in the current drawing (thaw, turn on and unlock) and reset the current object properties
        /// </summary>
        public static void LayerResetAll()
        {
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    ObjectId lytblId = db.LayerTableId;

                    foreach (ObjectId lyrId in (LayerTable)lytblId.GetObject(OpenMode.ForRead))
                    {
                        // Each record is opened for read and upgraded only when a flag must
                        // change, so layers already in the right state are not modified.
                        LayerTableRecord ltrec = lyrId.GetObject(OpenMode.ForRead) as LayerTableRecord;

                        if (ltrec != null)
                        {
                            // Freezing the current layer is not possible, so after a reset every
                            // layer is thawed, on and unlocked, and layer "0" can safely be made
                            // current.
                            if (ltrec.IsFrozen)
                            {
                                ltrec.UpgradeOpen();
                                ltrec.IsFrozen = false;
                            }
                            if (ltrec.IsOff)
                            {
                                ltrec.UpgradeOpen();
                                ltrec.IsOff = false;
                            }
                            if (ltrec.IsLocked)
                            {
                                ltrec.UpgradeOpen();
                                ltrec.IsLocked = false;
                            }
                        }
                    }
                    // [6] Program Complete -> Write Current Layer
                    /////////////////////////////////////////////////////////////////
                    AcAp.SetSystemVariable("CLAYER", "0");
                    AcAp.SetSystemVariable("CECOLOR", "BYLAYER");
                    AcAp.SetSystemVariable("CELTYPE", "BYLAYER");

                    short scale = Convert.ToInt16(1);
                    // A scale of 1 means new objects use the global linetype scale unchanged.
                    AcAp.SetSystemVariable("CELTSCALE", (double)scale);

                    short width = Convert.ToInt16(-1);
                    // -1 is the ByLayer lineweight, so new objects take their lineweight from
                    // their layer.
                    AcAp.SetSystemVariable("CELWEIGHT", width);
                }
                catch (Exception ex)
                {
                    SimpleLogger.SimpleLog.Log(ex, true, 0);
                    MessageBox.Show(UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
                finally
                {
                    tr.Commit();
                    ed.WriteMessage(System.Environment.NewLine + "Function complete: [" + MethodBase.GetCurrentMethod().Name.ToString() + "]");
                }
            }
        }
        /// <summary>
        /// Creates the standard Revit layers
        /// </summary>
        public static void LayerRevitMake()
        {
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    string[] lstrLayers = new string[] { 
    	            "RTI_02", 
    	            "RTI_04", 
    	            "RTI_07", 
    	            "RTI_08", 
    	            "RTI_10",
    	            "RTI_12", 
    	            "RTI_13"
    	            };

                    for (int i = 0; i < lstrLayers.Length; i++)
                    {
                        string strLayerName = lstrLayers[i];
                        // Each pen layer is made white (ACI 7), continuous and plottable. Layers
                        // that already exist are left as they are.
                        LayerTools.CreateLayer(db, strLayerName, 7, "CONTINUOUS", true);
                    }
                }
                catch (Exception ex)
                {
                    SimpleLogger.SimpleLog.Log(ex, true, 0);
                    MessageBox.Show(UtilityLibrary.ErrorMessage(ex, MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
                finally
                {
                    tr.Commit();
                    ed.WriteMessage(System.Environment.NewLine + "Function complete: [" + MethodBase.GetCurrentMethod().Name.ToString() + "]");
                }
            }
        }
        /// <summary>
        /// Create a layer in the current drawing
        /// </summary>
        /// <param name="pdb">AutoCAD database as Database object</param>
        /// <param name="pstrLayerName">Layer name as String</param>
        /// <param name="pshtACI">Layer colour as short (ACI)</param>
        /// <param name="pstrLinetypeName">Layer line type name as Stirng</param>
        /// <param name="pblnIsPlottable">Is this layer to be plottable (boolean)</param>
        /// <returns>(Updates the current layer) Return the AutoCAD id of the layer object as ObjectId</returns>
        public static ObjectId CreateLayer(Database pdb, string pstrLayerName, short pshtACI, string pstrLinetypeName, bool pblnIsPlottable)
        {
            ObjectId oLayerId = ObjectId.Null;
            using (Transaction tr = pdb.TransactionManager.StartTransaction())
            {
                try
                {
                    LayerTable lt = tr.GetObject(pdb.LayerTableId, OpenMode.ForRead) as LayerTable;

                    // An existing layer is returned as it is. Its colour, linetype and plot flag
                    // are not updated to match the arguments.
                    if (!lt.Has(pstrLayerName))
                    {
                        //Create a new Layer
                        LayerTableRecord ltr = new LayerTableRecord();

                        //set the name and colour of the layer
                        ltr.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(ColorMethod.ByAci, pshtACI);
                        ltr.Name = pstrLayerName;
                        ltr.IsPlottable = pblnIsPlottable;

                        //Get the id of the linetype you want to assign to the layer
                        ltr.LinetypeObjectId = GetOrLoadLinetypeId(pstrLinetypeName, pdb);

                        //add the layer to the layer table and record that with the transaction
                        lt.UpgradeOpen();
                        oLayerId = lt.Add(ltr);
                        tr.AddNewlyCreatedDBObject(ltr, true);
                    }
                    else
                    {
                        oLayerId = StyleTools.GetSymbolTableRecId(typeof(LayerTableRecord), pstrLayerName, pdb);
                    }
                }
                catch (Exception ex)
                {
                    SimpleLogger.SimpleLog.Log(ex, true, 0);
                    MessageBox.Show(UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), pdb.Filename.ToString()), "Error");
                }
                finally
                {
                    tr.Commit();
                }

            }
            return oLayerId;
        }

        /// <summary>
        /// Create a layer in the current drawing
        /// </summary>
        /// <param name="pdb">AutoCAD database as Database object</param>
        /// <param name="pstrLayerName">Layer name as String</param>
        /// <param name="pshtACI">Layer colour as short (ACI)</param>
        /// <param name="pstrLinetypeName">Layer line type name as Stirng</param>
        /// <param name="pblnIsPlottable">Is this layer to be plottable (boolean)</param>
        /// <param name="pblnOff">Is this recond to be turned on or off (boolean)</param>
        /// <param name="pblnFrozen">Is this layer to be frozen (boolean)</param>
        /// <param name="pintLWeight">Layer lineweight as int</param>
        /// <param name="pstrDescription">Layer description as String</param>
        /// <returns>(Updates the current layer) Return the AutoCAD id of the layer object as ObjectId</returns>
        public static ObjectId CreateLayer(Database pdb, string pstrLayerName, short pshtACI, string pstrLinetypeName, bool pblnIsPlottable, bool pblnOff, bool pblnFrozen, int pintLWeight, string pstrDescription)
        {
            ObjectId oLayerId = ObjectId.Null;
            using (Transaction tr = pdb.TransactionManager.StartTransaction())
            {
                try
                {
                    // An empty name creates nothing and returns ObjectId.Null. A null name passes
                    // this test.
                    if (pstrLayerName != string.Empty)
                    {
                        LayerTable lt = tr.GetObject(pdb.LayerTableId, OpenMode.ForRead) as LayerTable;

                        if (!lt.Has(pstrLayerName))
                        {
                            //Create a new Layer
                            LayerTableRecord ltr = new LayerTableRecord();

                            //set the name and colour of the layer
                            ltr.Name = pstrLayerName;
                            ltr.Color = Autodesk.AutoCAD.Colors.Color.FromColorIndex(ColorMethod.ByAci, pshtACI);

                            //Get the id of the linetype you want to assign to the layer
                            ltr.LinetypeObjectId = GetOrLoadLinetypeId(pstrLinetypeName, pdb);

                            ltr.IsPlottable = pblnIsPlottable;
                            ltr.IsOff = pblnOff;
                            ltr.IsFrozen = pblnFrozen;
                            // The integer is cast straight to the LineWeight enum. Values such as
                            // 25 or -3 match named members, while other values become unnamed enum
                            // values.
                            ltr.LineWeight = (LineWeight)pintLWeight;

                            //add the layer to the layer table and record that with the transaction
                            lt.UpgradeOpen();
                            oLayerId = lt.Add(ltr);
                            tr.AddNewlyCreatedDBObject(ltr, true);

                            // Let's set the description property
                            ltr.Description = pstrDescription;

                        }
                        else
                        {
                            oLayerId = StyleTools.GetSymbolTableRecId(typeof(LayerTableRecord), pstrLayerName, pdb);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("pstrLayerName: " + pstrLayerName + Environment.NewLine +
                        "ColorACI : " + pshtACI.ToString() + Environment.NewLine +
                        "pstrLinetypeName: " + pstrLinetypeName + Environment.NewLine +
                        "pblnIsPlottable: " + pblnIsPlottable.ToString() + Environment.NewLine +
                        "pblnOff : " + pblnOff.ToString() + Environment.NewLine +
                        "pblnFrozen : " + pblnFrozen.ToString() + Environment.NewLine +
                        "pintLWeight: " + pintLWeight.ToString() + Environment.NewLine +
                        "pstrDescription: " + pstrDescription + Environment.NewLine
                        + " " + UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), pdb.Filename.ToString()), "Error");
                }
                finally
                {
                    // CreateLayer runs its own transaction. When the caller already has a
                    // transaction open, this one is nested inside it and is kept only if the outer
                    // one commits.
                    tr.Commit();
                }

            }
            return oLayerId;
        }
        /// <summary>
        /// Create a layer in the current drawing
        /// </summary>
        /// <param name="pDb">AutoCAD database as Database object</param>
        /// <param name="pEd">AutoCAD editor as Editor object</param>
        /// <param name="pstrLayerName">Layer name as String</param>
        /// <param name="pblnMakeCurrent">Boolean to determine whether to make this layer (created) to be the active (current) layer</param>
        /// <returns>Updates the current layer & Return the AutoCAD id of the layer object as ObjectId</returns>
        public static ObjectId CreateLayer(Database pDb, Editor pEd, string pstrLayerName, bool pblnMakeCurrent)
        {
            ObjectId oLayerId = ObjectId.Null;


            // Get an entity to use as a guide for the new layer
            PromptSelectionOptions pso = new PromptSelectionOptions();
            pso.MessageForRemoval = "Incorrect, pick again";
            pso.MessageForAdding = "Select single object to copy layer properties: ";
            pso.SingleOnly = true;
            pso.SinglePickInSpace = true;
            PromptSelectionResult psr = pEd.GetSelection(pso);
            if (psr.Status != PromptStatus.OK)
                return oLayerId;
            // SingleOnly with an OK status guarantees at least one id, so index 0 is present.
            ObjectId id = psr.Value.GetObjectIds()[0];


            using (Transaction tr = pDb.TransactionManager.StartTransaction())
            {
                try
                {
                    if (pstrLayerName != string.Empty)
                    {
                        LayerTable lt = tr.GetObject(pDb.LayerTableId, OpenMode.ForRead) as LayerTable;

                        if (!lt.Has(pstrLayerName))
                        {
                            // The guide object is read only when the new name does not exist yet.
                            // For an existing layer the pick has no effect beyond being required.
                            string strLayerName = (tr.GetObject(id, OpenMode.ForRead) as Entity).Layer;
                            LayerTableRecord ltref = tr.GetObject(lt[strLayerName], OpenMode.ForRead) as LayerTableRecord;
                            //Create a new Layer
                            lt.UpgradeOpen();
                            LayerTableRecord ltr = new LayerTableRecord();
                            // CopyFrom takes colour, linetype, lineweight, plot and state from the
                            // picked object's layer. The name is set afterwards, so the copied
                            // name is replaced.
                            ltr.CopyFrom(ltref); // Copy all the properties from the layer selected
                            ltr.Name = pstrLayerName;

                            oLayerId = lt.Add(ltr);
                            tr.AddNewlyCreatedDBObject(ltr, true);
                        }
                        else
                        {
                            oLayerId = StyleTools.GetSymbolTableRecId(typeof(LayerTableRecord), pstrLayerName, pDb);
                        }
                        if (pblnMakeCurrent)
                        {
                            // The layer is made current both when it was just created and when it
                            // already existed.
                            pDb.Clayer = oLayerId;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("pstrLayerName: " + pstrLayerName
                        + " " + UtilityLibrary.ErrorMessage(ex, MethodBase.GetCurrentMethod().Name.ToString(), pDb.Filename.ToString()), "Error");
                }
                finally
                {
                    tr.Commit();
                }
            }
            return oLayerId;
        }
        #endregion
        #region AutoCAD Line Type Manager
        /// <summary>
        /// Get (Object Type Identifier) or Load (from an external AutoCAD Line Type Library File) the line type specified
        /// </summary>
        /// <param name="ltypeName">Line type name</param>
        /// <param name="db">Database of Current Drawing</param>
        /// <returns>An ObjectId value</returns>
        public static ObjectId GetOrLoadLinetypeId(string ltypeName, Database db)
        {
            ObjectId ltId = StyleTools.GetSymbolTableRecId(typeof(LinetypeTableRecord), ltypeName, db);
            try
            {
                if (ltId.IsNull)
                {
                    //Handle the case where the line type is not currently loaded
                    //So let us limit the possible values to the standard AutoCAD Line Type Library files   
                    string[] ltypeFiles = new string[] { "acadiso.lin", "acad.lin", "ltypeshp.lin" };
                    int fileCount = ltypeFiles.Length;
                    for (int i = 0; i < fileCount; i++)
                    {
                        // If a name is missing from a file, LoadLineTypeFile throws. The catch
                        // below then ends the search, so later files are only tried when an
                        // earlier file loaded nothing and threw nothing.
                        db.LoadLineTypeFile(ltypeName, ltypeFiles[i]);
                        ltId = StyleTools.GetSymbolTableRecId(typeof(LinetypeTableRecord), ltypeName, db);
                        if (!ltId.IsNull) return ltId;  //Let us exit the subroutine with a return value to indicate success
                    }
                    // Continuous is used as the fallback so that a layer always receives a valid
                    // linetype id.
                    ltId = db.ContinuousLinetype; //Blimey, nothing! Set the return value to the Style used
                }  //as a means to validate more early than sooner type of thing
            }
            catch
            {
                // Any failure in the lookup or the load also yields Continuous, so this method
                // never returns a null id.
                ltId = db.ContinuousLinetype; //Blimey, Second time for failure for us! Set the return value to the Style used
            }        //as a means to validate more early than sooner type of thing
            return ltId;
        }
        #endregion
        #region AutoCAD Colour Manager & Other ADMS
        /// <summary>
        /// Convert layer colour (ACI) to Revit Layers based on a Max Colour (ACI) to Pen Weight Specification, 
        /// but, at the same time, replace ACI to red colour for example with 256 or layer RTI_ linetype properties.
        /// </summary>
        /// <param name="pstrCTBFileName"> the full name of the Ctb file (as a string) specifie. </param>
        public static void ObjectColourToRevitLayer(string pstrCTBFileName)
        {
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            ObjectIdCollection layoutIds = new ObjectIdCollection();

            ObjectId msId = SymbolUtilityServices.GetBlockModelSpaceId(db);
            int lintObjectColourACI = 0;

            // Get the color to AutoCADObject type (so as to be able to use the related function names, Texts will read 256 for BYLAYER, so no help there )
            // Sourced from CTB File, not registry, however it does not tell if in Solid or Screen mode
            // For now, let us assume just primary white & not other user plot styles which could make the lintObjectColourACI variable value in the final IF condition jump to values like 2,3...255

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    // Get the Colour Array Properties of the ACTB File
                    string[] lararrColourArray = CTBTools.getCTBACILayer(pstrCTBFileName);
                    string lstrLayerName = string.Empty;

                    // Get all objects in modelspace
                    foreach (ObjectId id in (BlockTableRecord)tr.GetObject(msId, OpenMode.ForWrite))
                    {
                        Entity entity = (Entity)tr.GetObject(id, OpenMode.ForWrite);

                        string lstrACILineType = string.Empty;
                        string lstrLinetype;
                        string lstrRevitLayer;
                        string newLayerName;

                        // A ByLayer linetype is resolved through the entity's layer. Otherwise the
                        // suffix would always come from the literal text "BYLAYER", which falls
                        // through to "_Dash".
                        if (entity.Linetype.ToUpper() == "BYLAYER")
                        {
                            ObjectId ltiId = (tr.GetObject(entity.LayerId, OpenMode.ForRead) as LayerTableRecord).LinetypeObjectId;
                            lstrACILineType = ((LinetypeTableRecord)tr.GetObject(ltiId, OpenMode.ForRead)).Name;
                        }
                        else
                        {
                            lstrACILineType = entity.Linetype;
                        }

                        // Get the Overlay Line Type to be replaced to bylayer
                        lstrLinetype = LayerTools.GetRevitLineType(lstrACILineType);

                        // From ColourArrayStr get the ACI from string value (ie. Red) given Pen Number is -> Overlay
                        if (entity.ColorIndex == 256)
                        {
                            // For a ByLayer entity the pen is taken from its layer's colour. A
                            // layer's colour index is never ByLayer, but a true-colour layer can
                            // report a value outside 1 to 255, and the clamp handles that.
                            lintObjectColourACI = (tr.GetObject(entity.LayerId, OpenMode.ForRead) as LayerTableRecord).Color.ColorIndex;

                            // Colour index 0 is ByBlock and 256 is ByLayer. Neither names a pen in
                            // the plot style table, so both fall back to 255. This keeps the index
                            // used below within 1 to 255.
                            if (lintObjectColourACI > 255 || lintObjectColourACI == 0)
                            {
                                lintObjectColourACI = 255;
                            }
                        }
                        else
                        {
                            Color lcolColorName = entity.Color; // for testing only
                            lintObjectColourACI = entity.ColorIndex;

                            if (lintObjectColourACI > 255 || lintObjectColourACI == 0)
                            {
                                lintObjectColourACI = 255;
                            }
                        }

                        // Revit ACI Based Colour Changes !!!!!!!!!!!!!!!!!!!!!
                        // Get the ACI from LayerTableRecord (ie. Red) given Pen Number from CTB
                        lstrRevitLayer = string.Empty;

                        // Pens that the plot style table marks as using the object's lineweight
                        // are grouped by the entity's lineweight. All other pens take their layer
                        // from the table's entry for that colour.
                        if (CTBTools.CTBColourByObjectLineWeight(pstrCTBFileName, lintObjectColourACI))
                        {
                            lstrRevitLayer = GetRevitLayerFromPenWeight(AutoCADUtilities.getLineWeight(entity.LineWeight));
                        }
                        else
                        {
                            // The array returned from the plot style table is indexed directly by
                            // ACI, so it must have at least 256 entries for index 255 to be valid.
                            lstrRevitLayer = lararrColourArray[lintObjectColourACI];
                        }

                        // The new layer name is the Revit layer followed by the linetype suffix
                        newLayerName = lstrRevitLayer + lstrLinetype;

                        // Create the layer if it does not already exist
                        // Get the database object id & if the object does not exist, create a new one.
                        CreateLayer(db, newLayerName, 7, "CONTINUOUS", true);

                        ////////////////////////////////////////////////////////////////////////
                        
                        // Layer By Layer
                        entity.Layer = newLayerName;
                        entity.ColorIndex = 256;
                        entity.Linetype = "BYLAYER";
                        entity.LineWeight = LineWeight.ByLayer;
                    }
                }
                catch (Exception ex)
                {
                    SimpleLogger.SimpleLog.Log(ex, true, 0);
                    MessageBox.Show(UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), "lintObjectColourACI: " + lintObjectColourACI.ToString() + " " + db.Filename.ToString()), "Error");
                }
                finally
                {
                    // Commit is in finally, so entities changed before an exception keep their new
                    // layer and properties.
                    tr.Commit();
                    ed.WriteMessage(System.Environment.NewLine + "Function complete: [" + MethodBase.GetCurrentMethod().Name.ToString() + "]");
                }
            }
        }
        /// <summary>
        /// Finally, for every object in model space, remove the object colour, linetype and lineweight and
        /// replace them with by Layer references
        /// </summary>
        public static void ObjectPropsByLayer()
        {
            //Set global variables
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            ObjectIdCollection layoutIds = new ObjectIdCollection();

            ObjectId msId = SymbolUtilityServices.GetBlockModelSpaceId(db);

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    // Step through all objects in model space
                    foreach (ObjectId id in (BlockTableRecord)tr.GetObject(msId, OpenMode.ForWrite))
                    {
                        Entity entity = (Entity)tr.GetObject(id, OpenMode.ForWrite);

                        //Set the object properties to bylayer (for linetype & ACI) 
                        string lstrLayerName = string.Empty;

                        // [10.0] Finally, remove the RGB & change things to ByLayer

                        if (entity.Linetype.ToUpper() != "BYLAYER")
                        {
                            entity.Linetype = "BYLAYER";
                        }
                        if (entity.ColorIndex != 256)
                        {
                            entity.ColorIndex = 256;
                        }

                        if ((int)entity.LineWeight != (int)LineWeight.ByLayer)
                        {
                            entity.LineWeight = LineWeight.ByLayer;
                        }
                    }

                }
                catch (Exception ex)
                {
                    SimpleLogger.SimpleLog.Log(ex, true, 0);
                    MessageBox.Show(UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
                finally
                {
                    tr.Commit();
                    ed.WriteMessage(System.Environment.NewLine + "Function complete: [" + MethodBase.GetCurrentMethod().Name.ToString() + "]");
                }
            }
        }
        /// <summary>
        /// Return the Revit Colour based on a Max Colour (ACI) to Pen Weight Specification to simplify colour 
        /// properties management
        /// </summary>
        /// <param name="pdblPenWeight">Pen weight value</param>
        public static string GetRevitLayerFromPenWeight(double pdblPenWeight)
        {
            string strLayerName = string.Empty;

            // Each bound is an exclusive upper limit, so a value exactly on a boundary goes to the
            // heavier layer. 0.18 gives RTI_04 and 0.35 gives RTI_08. Any negative value, such as
            // a ByLayer or default lineweight turned into a number, gives RTI_01.
            if (pdblPenWeight < 0.13)
            {
                return "RTI_01";
            }
            else if (pdblPenWeight < 0.18)
            {
                return "RTI_02";
            }
            else if (pdblPenWeight < 0.25)
            {
                return "RTI_04";
            }
            else if (pdblPenWeight < 0.35)
            {
                return "RTI_07";
            }
            else if (pdblPenWeight < 0.5)
            {
                return "RTI_08";
            }
            else if (pdblPenWeight < 0.7)
            {
                return "RTI_10";
            }
            else if (pdblPenWeight < 1.0)
            {
                return "RTI_12";
            }
            else if (pdblPenWeight < 1.4)
            {
                return "RTI_13";
            }
            else if (pdblPenWeight < 2.0)
            {
                return "RTI_14";
            }
            else
            {
                return "RTI_15";
            }
        }

        /// <summary>
        /// Return the Revit linetype prefix depending on the name of line type in the autocad drawing
        /// </summary>
        /// <param name="pstrLineTypeName">String value containing the linetype name to return Revit linetype prefix from </param>
        /// <returns>String value containing the linetype prefix required for Revit layering</returns>
        public static string GetRevitLineType(string pstrLineTypeName)
        {
            string lstrReturn;
            // The match ignores case because the name is upper-cased first. Only the exact name
            // CONTINUOUS maps to "_Solid".
            string lstrLineType = pstrLineTypeName.ToUpper();

            // The order of these tests matters because they match substrings. "DASHDOT" must be
            // tested before "DASH" and before "DOT". "CENTER" and "CENTER2" both match "CENT".
            // Names that match nothing get "_Dash".
            if (lstrLineType == "CONTINUOUS")
            {
                lstrReturn = "_Solid";
            }
            else if (lstrLineType.IndexOf("DASHDOT") > -1)
            {
                lstrReturn = "_DashDot";
            }
            else if (lstrLineType.IndexOf("PHANTOM") > -1)
            {
                lstrReturn = "_DashDot";
            }
            else if (lstrLineType.IndexOf("DASH") > -1)
            {
                lstrReturn = "_Dash";
            }
            else if (lstrLineType.IndexOf("CENT") > -1)
            {
                lstrReturn = "_Centre";
            }
            else if (lstrLineType.IndexOf("HIDDEN") > -1)
            {
                lstrReturn = "_Hidden";
            }
            else if (lstrLineType.IndexOf("BORDER") > -1)
            {
                lstrReturn = "_DashDot";
            }
            else if (lstrLineType.IndexOf("DOT") > -1)
            {
                lstrReturn = "_Hidden";
            }
            else
            {
                lstrReturn = "_Dash";
            }
            return lstrReturn;
        }
        #endregion

        #region XLS DATA LOADER TOOLS
        /// <summary>
        /// Import all layers for a new drawing project from an Microsoft XLS file
        /// </summary>
        public static void LayerImportProcess(string pstrXLSFileName, string pstrXLSWorkSheetName, int pintExcelRowFirst, int pintExcelRowLast, ref int pintTotalLayersProcessed)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            Database db = AcAp.DocumentManager.MdiActiveDocument.Database;
            string[] lstrColumnExcel = { "A", "B", "C", "D", "E", "F", "G", "H", "I" };
            bool lblnEmptyCellFoundError = false;
            string lstrCellPosExcel = string.Empty;
            string lstrCellValue = string.Empty;

            // Let us check the cell address
            try
            {
                // When debug messages are on, the column list, every cell and every parsed row are
                // shown in modal boxes. An import of many rows then needs one click per cell.
                bool lblnCheckCellAddress = PropertySets.ExcelDataOptionsProps.DisplayDebugMessages;
                if (lblnCheckCellAddress)
                {
                    string lstrDisplayColumn = string.Empty;
                    for (int intcolumn = 0; intcolumn < lstrColumnExcel.Length; intcolumn++)
                    {
                        string lstrColumnEXCEL = lstrColumnExcel[intcolumn];
                        lstrDisplayColumn = lstrDisplayColumn + Environment.NewLine + lstrColumnEXCEL;
                    }
                    MessageBox.Show(lstrDisplayColumn);
                }

                // Both row bounds are inclusive. First 2 and last 10 read nine rows, and each row
                // makes nine cell reads, one for each of columns A to I.
                for (int intRow = pintExcelRowFirst; intRow <= pintExcelRowLast; intRow++)
                {
                    // Read each entry and create the layer in the drawing
                    string lstrLayerName = string.Empty;
                    Int16 lshtACI = 7;
                    string lstrLineTypeName = "Continuous";
                    bool lblnIsPlottable = true;
                    bool lblnOff = false;
                    bool lblnFrozen = false;
                    int lintLineWeight = 0;
                    string lstrDescription = string.Empty;
                    string lstrPlotStyleName = string.Empty;

                    // Loop through each line from column A, B, C, D, E, F, G
                    for (int intColumn = 0; intColumn < lstrColumnExcel.Length; intColumn++)
                    {
                        // Layer Name is A, C3 for eg, Layer name = linex
                        // Layer ACI is B, C3 for eg, Layer ACI = 255
                        // Layer line type name is C, C3 for eg, Line Type Name = hidden
                        // Is layer Plottable is D, C3 for eg, True
                        // Is layer Off is E, C3 for eg, False
                        // Is layer Frozen is F, C3 for eg, False
                        // Layer Lineweight is G, C3 for eg, 25
                        // Layer Description is H, C3 for eg, Revit Hidden Linetype Layer

                        string lstrColumnEXCEL = lstrColumnExcel[intColumn];
                        lstrCellPosExcel = lstrColumnEXCEL + intRow.ToString();
                        // The file is opened again for every cell. The empty-cell flag is
                        // overwritten on each read and is not checked afterwards.
                        lstrCellValue = Realtime.OpenXML.Toolkit.ExcelTools.GetCellValue(pstrXLSFileName, pstrXLSWorkSheetName, lstrCellPosExcel, true, out lblnEmptyCellFoundError);
                        lstrCellValue = lstrCellValue.Trim();

                        if (lblnCheckCellAddress)
                        {
                            MessageBox.Show("lstrCellAddress: " + lstrCellPosExcel + ", lstrCellValue: " + lstrCellValue, "Error");
                        }

                        switch (lstrColumnEXCEL)
                        {
                            case "A": // Layer Name
                                lstrLayerName = lstrCellValue;
                                break;
                            case "B": // ACI
                                // Text that cannot be read as a number gives -1. The narrowing
                                // cast keeps it at -1, and that value is passed on to the layer
                                // colour.
                                lshtACI = (Int16)Realtime.Common.Toolkit.StringTools.StringToInteger(lstrCellValue, -1);
                                break;
                            case "C": // Linetype
                                // A blank linetype cell keeps the "Continuous" default instead of
                                // passing an empty name to the linetype lookup.
                                if (lstrCellValue != string.Empty)
                                {
                                    lstrLineTypeName = lstrCellValue;
                                }
                                break;
                            case "D": // Is plottable
                                lblnIsPlottable = Realtime.Common.Toolkit.StringTools.StringToBoolean(lstrCellValue);
                                break;
                            case "E": // Is Off
                                lblnOff = Realtime.Common.Toolkit.StringTools.StringToBoolean(lstrCellValue);
                                break;
                            case "F": // Is Frozen
                                lblnFrozen = Realtime.Common.Toolkit.StringTools.StringToBoolean(lstrCellValue);
                                break;
                            case "G": // Lineweight
                                // The cell holds millimetres and the layer takes hundredths of a
                                // millimetre, so "0.35" becomes 35. Text that cannot be read as a
                                // number falls back to 0.25, which gives 25.
                                lintLineWeight = Convert.ToInt32(Realtime.Common.Toolkit.StringTools.StringToDouble(lstrCellValue, 0.25) * 100);
                                break;
                            case "H": // Layer description
                                lstrDescription = lstrCellValue;
                                break;
                            case "I": // Layer plotstyle
                                lstrPlotStyleName = lstrCellValue;
                                break;
                        }
                    }
                    // Layer Name is A, C3 for eg, Layer name = linex
                    if (lblnCheckCellAddress)
                    {
                        MessageBox.Show("lstrLayerName: " + lstrLayerName + Environment.NewLine +
                        "lshtACI: " + lshtACI.ToString() + Environment.NewLine +
                        "lstrLineTypeName: " + lstrLineTypeName + Environment.NewLine +
                        "lblnIsPlottable: " + lblnIsPlottable.ToString() + Environment.NewLine +
                        "lblnOff: " + lblnOff.ToString() + Environment.NewLine +
                        "lblnFrozen: " + lblnFrozen.ToString() + Environment.NewLine +
                        "lintLineWeight: " + lintLineWeight.ToString() + Environment.NewLine +
                        "lstrDescription: " + lstrDescription + Environment.NewLine +
                        "lstrPlotStyleName: " + lstrPlotStyleName, "Error");
                    }

                    // Only rows with a layer name create a layer
                    if (lstrLayerName != string.Empty)
                    {
                        CreateLayer(db, lstrLayerName, lshtACI, lstrLineTypeName, lblnIsPlottable, lblnOff, lblnFrozen, lintLineWeight, lstrDescription);
                        pintTotalLayersProcessed++;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), "lstrDWGFileName"), "Error");
            }
            finally
            {
                // The wait cursor is restored in finally so that a failed read does not leave it
                // on.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        #endregion

        #region DEVELOPMENT FUNCTIONS TESTING - UNDER DEVELOPMENT & NOT YET TESTED FULLY

        public void GetRGB()
        {
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                try
                {
                    LayerTable lt = tr.GetObject(db.LayerTableId, OpenMode.ForRead) as LayerTable;

                    foreach (ObjectId ltrId in lt)
                    {
                        LayerTableRecord ltr = tr.GetObject(ltrId, OpenMode.ForRead) as LayerTableRecord;
                        Color color = ltr.Color;

                        ed.WriteMessage("\nThe name of the layer is: " + ltr.Name.ToString());
                        ed.WriteMessage("\nRed: " + color.ColorValue.R.ToString());
                        ed.WriteMessage("\nGreen: " + color.ColorValue.G.ToString());
                        ed.WriteMessage("\nBlue: " + color.ColorValue.B.ToString());
                        ed.WriteMessage("\nColor Index value of the layer is:" + color.ColorIndex.ToString() + "\n");

                    }
                    // The transaction is committed once, in finally.
                }
                catch (Exception ex)
                {
                    SimpleLogger.SimpleLog.Log(ex, true, 0);
                    MessageBox.Show(UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), db.Filename.ToString()), "Error");
                }
                finally
                {
                    tr.Commit();
                    ed.WriteMessage(System.Environment.NewLine + "Function complete: [" + MethodBase.GetCurrentMethod().Name.ToString() + "]");
                }
            }
        }
        private void PrintColor(Color color)
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            if (color.ColorMethod == ColorMethod.ByColor)
            {
                System.Drawing.Color enty = color.ColorValue;
                ed.WriteMessage("\n[" + enty.R.ToString() + ", " + enty.G.ToString() + ", " + enty.B.ToString() + "]");
            }
        }

        public void GetEntityColor()
        {
            //Set global variables
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            PromptEntityOptions peo = new PromptEntityOptions("\nSelect entity: ");
            PromptEntityResult per = ed.GetEntity(peo);
            if (per.Status != PromptStatus.OK) return;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Entity ent = tr.GetObject(per.ObjectId, OpenMode.ForRead) as Entity;
                switch (ent.Color.ColorMethod)
                {
                    // ByBlock and other colour methods print nothing. ByLayer prints the layer's
                    // colour, and PrintColor prints only true colours.
                    case ColorMethod.ByLayer:
                        LayerTableRecord ltr =
                           tr.GetObject(ent.LayerId, OpenMode.ForRead)
                              as LayerTableRecord;
                        PrintColor(ltr.Color);
                        break;
                    case ColorMethod.ByAci:
                    case ColorMethod.ByColor:
                        PrintColor(ent.Color);
                        break;
                }
                tr.Commit();
            }
        }
        public void LineTypeName()
        {
            //Set global variables
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            PromptEntityOptions peo = new PromptEntityOptions("\nSelect curve : ");
            peo.SetRejectMessage("\nSelect only curves");
            peo.AddAllowedClass(typeof(Curve), false);
            PromptEntityResult per = ed.GetEntity(peo);
            if (per.Status != PromptStatus.OK)
                return;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Curve curve = tr.GetObject(per.ObjectId, OpenMode.ForRead) as Curve;
                ObjectId ltId = curve.LinetypeId;
                // A ByLayer linetype is resolved to the linetype of the curve's layer so that a
                // real name is printed.
                if (ltId == db.ByLayerLinetype)
                {
                    ObjectId layId = curve.LayerId;
                    ltId = (tr.GetObject(layId, OpenMode.ForRead) as LayerTableRecord).LinetypeObjectId;
                }
                LinetypeTableRecord ltr =
                   tr.GetObject(ltId, OpenMode.ForRead)
                      as LinetypeTableRecord;
                ed.WriteMessage(
                   "Line type used by curve is " +
                   ltr.Name + "\n"
                );
                tr.Commit();
            }
        }
        /// <summary>
        /// Must not be xref, write the saved layer state names to an alert dialog
        /// </summary>
        /// <remarks></remarks>
        public static void GetLayerStates()
        {
            Database db = AcAp.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                LayerStateManager lsm = db.LayerStateManager;

                // Passing true creates the layer states dictionary when it is missing, so the loop
                // always has a dictionary to read.
                DBDictionary lstDict = (tr.GetObject(lsm.LayerStatesDictionaryId(true), OpenMode.ForRead) as DBDictionary);
                string strLayerStates = "";
                foreach (DBDictionaryEntry entry in lstDict)
                {
                    strLayerStates += "\n" + entry.Key;
                }
                AcAp.ShowAlertDialog("The saved layer settings in this drawing are:" + strLayerStates);
                tr.Commit();
            }
        }
        /// <summary>
        /// Saves the layer states to the drawing database
        /// </summary>
        /// <remarks>An existing layer state of the same name is left unchanged</remarks>
        /// <param name="pstrLayerStateName">Proposed name for the layer state as String</param>
        public static void SaveLayerStateAllProps(string pstrLayerStateName)
        {
            LayerStateManager lsm = AcAp.DocumentManager.MdiActiveDocument.Database.LayerStateManager;
            // An existing state of the same name is kept. To replace it, remove it first.
            if (!lsm.HasLayerState(pstrLayerStateName))
            {
                // The masks choose which layer properties the state records, including freeze
                // settings for new and current viewports. A null viewport id saves the state
                // without tying it to a viewport.
                lsm.SaveLayerState
                    (
                    pstrLayerStateName,
                    LayerStateMasks.On |
                    LayerStateMasks.Frozen |
                    LayerStateMasks.Lock |
                    LayerStateMasks.Color |
                    LayerStateMasks.LineType |
                    LayerStateMasks.LineWeight |
                    LayerStateMasks.Plot |
                    LayerStateMasks.PlotStyle |
                    LayerStateMasks.NewViewport |
                    LayerStateMasks.CurrentViewport,
                    ObjectId.Null
                    );
            }
        }
        /// <summary>
        /// Restore saved layer state to reverse the effect of the shading process
        /// </summary>
        /// <param name="pstrLayerStateName">Layer state name as String</param> 
        public static void SetLayerStateAllProps(string pstrLayerStateName)
        {
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            LayerStateManager lsm = db.LayerStateManager;

            if (lsm.HasLayerState(pstrLayerStateName))
            {
                // The same masks as the save are restored. Flags 0 apply the default restore
                // behaviour, and the null id means no viewport is given.
                lsm.RestoreLayerState
                (
                pstrLayerStateName,
                ObjectId.Null,
                0,
                LayerStateMasks.On |
                LayerStateMasks.Frozen |
                LayerStateMasks.Lock |
                LayerStateMasks.Color |
                LayerStateMasks.LineType |
                LayerStateMasks.LineWeight |
                LayerStateMasks.Plot |
                LayerStateMasks.PlotStyle |
                LayerStateMasks.NewViewport |
                LayerStateMasks.CurrentViewport
                );
            }
            else
            {
                ed.WriteMessage(pstrLayerStateName + " Layer State does not exist");
            }
        }
        /// <summary>
        /// Removes the layer states from the drawing database
        /// </summary>
        /// <param name="pDoc">The Document with the Database containing the layer state</param>
        /// <param name="pstrLayerStateName">The proposed name of the layer state as String</param>
        public static void RemoveLayerState(Document pDoc, string pstrLayerStateName)
        {
            LayerStateManager lsm = pDoc.Database.LayerStateManager;
            if (lsm.HasLayerState(pstrLayerStateName))
            {
                // A state that does not exist is ignored without a message.
                lsm.DeleteLayerState(pstrLayerStateName);
            }
        }
        #region Development Layer Filter Tools
        [CommandMethod("LLFS")]
        public static void ListLayerFilters()
        {
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            LayerFilterCollection lfc = db.LayerFilters.Root.NestedFilters;

            for (int idx = 0; idx < lfc.Count; idx++)
            {
                LayerFilter lf = lfc[idx];
                ed.WriteMessage(
                    "\n{0} - {1} (can{2} be deleted)",
                    idx + 1, lf.Name, (lf.AllowDelete ? "" : "not")
                );
            }
        }
        // Create some filters

        [CommandMethod("CLFS")]
        public static void CreateLayerFilters()
        {
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            try
            {
                // Get the root layer filter of the drawing
                LayerFilterTree lft = db.LayerFilters;

                // We'll add to the list of nested filters
                // (This time directly to the root)
                LayerFilterCollection lfc = lft.Root.NestedFilters;

                // Construct a first filter based on the state
                LayerFilter lf1 = new LayerFilter();
                lf1.Name = "Unlocked Layers";
                // Filter expressions compare properties as quoted strings, for example COLOR=="7"
                // for white.
                lf1.FilterExpression = "LOCKED==\"False\"";

                // And a second on the color
                LayerFilter lf2 = new LayerFilter();
                lf2.Name = "White Layers";
                lf2.FilterExpression = "COLOR==\"7\"";

                LayerFilter lf3 = new LayerFilter();
                lf3.Name = "Visible Layers";
                lf3.FilterExpression =
                    "OFF==\"False\" AND FROZEN==\"False\"";

                // Add all three to the collection
                lfc.Add(lf1);
                lfc.Add(lf2);
                lfc.Add(lf3);

                // Assign the layer filters back to the db
                db.LayerFilters = lft;

                // List the filters the drawing
                ListLayerFilters();
            }
            catch (Exception ex)
            {
                ed.WriteMessage("\nException: {0}", ex.Message);
            }
        }

        // Deleting a layer filter

        [CommandMethod("DLF")]
        public static void DeleteLayerFilter()
        {
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // Let's get the current list of filters
            ListLayerFilters();
            try
            {
                // Get the root layer filter of the drawing
                LayerFilterTree lft = db.LayerFilters;

                // Let's work with the nested filters
                LayerFilterCollection lfc = lft.Root.NestedFilters;

                // Ask the user which one to remove
                PromptIntegerOptions pio =
                   new PromptIntegerOptions(
                      "\n\nEnter index of filter to delete"
                   );
                pio.LowerLimit = 1;
                // The limits keep the answer within the 1-based numbers printed by
                // ListLayerFilters.
                pio.UpperLimit = lfc.Count;

                PromptIntegerResult pir = ed.GetInteger(pio);
                if (pir.Status != PromptStatus.OK)
                    return;

                // Let's get the corresponding filter (-1 for our 0-based array)
                LayerFilter lf = lfc[pir.Value - 1];

                // Just in case this exercise is run for a drawing with a layer standard applied
                if (!lf.AllowDelete)
                {
                    ed.WriteMessage(
                        "\nLayer filter cannot be deleted."
                    );
                }
                else
                {
                    // Remove it
                    lfc.Remove(lf);

                    // Reassign our updated list to the db
                    db.LayerFilters = lft;

                    // Display our final list
                    ListLayerFilters();
                }
            }
            catch (Exception ex)
            {
                ed.WriteMessage("\nException: {0}", ex.Message);
            }
        }
        /// <summary>
        /// Changes entities belonging to 1 layer to another whilst iterating through a defined object type
        /// Working, but a proof of concept with little validation checking
        /// </summary>
        public void ChangeLayerEntities()
        {
            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // Ask for the name of the layer from which to move the entities
            PromptStringOptions pso = new PromptStringOptions("\nEnter name of layer to search for: ");
            pso.AllowSpaces = true;
            PromptResult pr = ed.GetString(pso);
            if (pr.Status != PromptStatus.OK) return;

            string strLayer = pr.StringResult;

            // Let's build a selection filter to search through the drawing
            TypedValue[] tvs = new TypedValue[] { new TypedValue((int)DxfCode.LayerName, strLayer) };

            // And build the corresponding filter object
            SelectionFilter sf = new SelectionFilter(tvs);

            // Tell the user what we're doing and ask them for their intention
            PromptSelectionResult psr = ed.SelectAll(sf);

            int intCount = 0;
            // SelectAll reports Error when nothing matches, so the count stays 0 and the "found 0"
            // message is still shown.
            if (psr.Status == PromptStatus.OK) intCount = psr.Value.Count;
            if (psr.Status == PromptStatus.OK || psr.Status == PromptStatus.Error)
            {
                ed.WriteMessage(
                    "\nFound {0} entit{1} on layer \"{2}\".",
                    intCount, (intCount == 1 ? "y" : "ies"), strLayer
                );
            }
            // Assuming we have objects on the specified layer...
            if (intCount > 0)
            {
                // Then we'll need another layer name
                pso.Message = "\nEnter new layer for these entities or return to leave them alone: ";
                pr = ed.GetString(pso);
                // An empty answer or a cancel leaves the entities on their layer.
                if (pr.Status != PromptStatus.OK || pr.StringResult == "") return;

                // Start a transaction on the drawing
                string strNewLayer = pr.StringResult;
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {

                    // First we need to check the new layer actually exists in the drawing
                    LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);

                    // The target layer must already exist. This method never creates one.
                    if (!lt.Has(strNewLayer))
                    {
                        ed.WriteMessage("\nLayer not found.");
                        return;
                    }
                    // Move the objects to the new layer
                    int count = 0;
                    ObjectId idLayerTo = lt[strNewLayer];  //Define object to use as parameter: [strNewLayer]
                    foreach (ObjectId id in psr.Value.GetObjectIds())
                    {
                        Entity ent = tr.GetObject(id, OpenMode.ForWrite) as Entity;
                        ent.LayerId = idLayerTo;
                        count++;
                    }
                    // Report on the movement
                    ed.WriteMessage(
                        "\nChanged {0} entit{1} from layer \"{2}\" to layer \"{3}\".",
                        count, (count == 1 ? "y" : "ies"), strLayer, strNewLayer
                    );

                    // Commit the changes
                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Adds a test layer and freezes it in every layout viewport
        /// </summary>
        public static void Test()
        {
            Database db = AcAp.DocumentManager.MdiActiveDocument.Database;
            // Start a transaction on the drawing
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Add a new layer

                ObjectId layerId = new ObjectId();

                LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);

                // An existing "Test" layer is reused, so the freeze is applied without adding a
                // second record.
                if (!lt.Has("Test"))
                {
                    LayerTableRecord ltr = new LayerTableRecord();

                    ltr.Color = Color.FromColorIndex(ColorMethod.ByAci, 30);
                    ltr.Name = "Test";

                    layerId = lt.Add(ltr);
                    tr.AddNewlyCreatedDBObject(ltr, true);
                }
                else
                {
                    layerId = lt["Test"];
                }

                ObjectId[] layer = new ObjectId[] { layerId };

                // Freeze it in any layout viewport that exists

                DBDictionary layouts = (DBDictionary)tr.GetObject(db.LayoutDictionaryId, OpenMode.ForRead);

                foreach (DBDictionaryEntry item in layouts)
                {
                    // The model layout is skipped because it has no layout viewports. The layout
                    // name is upper-cased so the comparison ignores case.
                    if (item.Key.ToUpper() != "MODEL")
                    {
                        Layout lay = (Layout)tr.GetObject(item.Value, OpenMode.ForRead);

                        // GetViewports also returns the paper space viewport of each layout, so
                        // that viewport is opened for write and frozen along with the others.
                        ObjectIdCollection ids = lay.GetViewports();

                        foreach (ObjectId id in ids)
                        {
                            Viewport vp = (Viewport)tr.GetObject(id, OpenMode.ForWrite);

                            vp.FreezeLayersInViewport(layer.GetEnumerator());
                        }
                    }
                }
                tr.Commit();
            }

        }
        /// <summary>
        /// Imports the layer filters (and their layers) from a drawing file into the current drawing
        /// </summary>
        [CommandMethod("ImportLayerFilters")]
        public static void ImportLayerFilters()
        {
            string lstrFileName = "D:\\\\\\\\Temp\\\\\\\\Test1.dwg";
            if (!File.Exists(lstrFileName)) return;

            Document doc = AcAp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            LayerFilterTree lft = db.LayerFilters;
            // The side database is built empty and without a document so that ReadDwgFile can fill
            // it. It is disposed at the end of the using block, after the cloning has copied what
            // is needed.
            using (Database db1 = new Database(false, false))
            {
                db1.ReadDwgFile(lstrFileName, FileOpenMode.OpenForReadAndAllShare, false, string.Empty);
                ImportNestedFilters(db1.LayerFilters.Root, lft.Root, db1, db);
            }

            // The filter tree is written back to the database because changes to the tree obtained
            // from db.LayerFilters take effect only when it is assigned again.
            db.LayerFilters = lft;
        }


        public static void ImportNestedFilters(LayerFilter srcFilter, LayerFilter destFilter, Database srcDb, Database destDb)
        {
            using (Transaction tr = srcDb.TransactionManager.StartTransaction())
            {
                // The source layer table is read once and then tested against every filter at each
                // level of the recursion.
                LayerTable ltbl = (LayerTable)tr.GetObject(srcDb.LayerTableId, OpenMode.ForRead, false);

                foreach (LayerFilter lf in srcFilter.NestedFilters)
                {
                    ObjectIdCollection lyrIds = new ObjectIdCollection();

                    foreach (ObjectId lyrId in ltbl)
                    {
                        LayerTableRecord ltr = (LayerTableRecord)tr.GetObject(lyrId, OpenMode.ForRead, false);
                        // Each filter's own expression decides which source layers are copied for
                        // it. For a group filter this also decides which member ids can be mapped.
                        if (lf.Filter(ltr))
                            lyrIds.Add(lyrId);
                    }

                    IdMapping idMapping = new IdMapping();
                    if (lyrIds.Count > 0)
                        srcDb.WblockCloneObjects(lyrIds, destDb.LayerTableId, idMapping, DuplicateRecordCloning.Replace, false);

                    LayerFilter destLf = null;
                    // A destination filter is reused by name so that running the import twice does
                    // not add a second copy of the same filter.
                    foreach (LayerFilter currDestLf in destFilter.NestedFilters)
                    {
                        // Name matching here is an exact, case-sensitive comparison, so "Walls"
                        // and "WALLS" count as different filters.
                        if (currDestLf.Name.Equals(lf.Name))
                        {
                            destLf = currDestLf;
                            break;
                        }
                    }

                    if (destLf == null)
                    {
                        if (lf is LayerGroup)
                        {
                            // special treatment for group filters: 
                            // copy the layer filter and map the layer ids 
                            LayerGroup srcGroup = lf as LayerGroup;
                            LayerGroup destGroup = new LayerGroup();
                            destGroup.Name = lf.Name;
                            destLf = destGroup;
                            foreach (ObjectId srcLyrId in srcGroup.LayerIds)
                            {
                                // Group members are stored as source-database ids, so each one is
                                // translated through the clone mapping. Members that were not
                                // cloned have no entry and are left out of the new group.
                                if (idMapping.Contains(srcLyrId))
                                {
                                    IdPair pair = idMapping[srcLyrId];
                                    destGroup.LayerIds.Add(pair.Value);
                                }
                            }

                            destFilter.NestedFilters.Add(destLf);
                        }
                        else
                        {
                            // not a group: just duplicate the filter 
                            destLf = new LayerFilter();
                            destLf.Name = lf.Name;
                            destLf.FilterExpression = lf.FilterExpression;
                            destFilter.NestedFilters.Add(destLf);
                        }
                    }
                    // descend recursively into nested filters 
                    ImportNestedFilters(lf, destLf, srcDb, destDb);
                }
                tr.Commit();
            }
        }
        #endregion

        #endregion

    }
}
