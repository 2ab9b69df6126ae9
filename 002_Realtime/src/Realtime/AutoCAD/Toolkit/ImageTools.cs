/*
 * Works on raster images and DWF underlays in the active drawing through the named object
 * dictionary. It can erase every image definition, report how many images use each definition,
 * insert an image under a fixed key, switch off image frames and list DWF underlay files. Each
 * method opens its own transaction on the active document's database. Images inserted by
 * CmdInsertImage are tied to their definition through a reactor, and ImageCount counts exactly
 * those reactors.
 */
using System;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;

using System.Windows.Forms;
using Acad = Autodesk.AutoCAD.ApplicationServices.Application;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;
using System.Linq;
using System.Collections.Generic;

namespace Realtime.AutoCAD.Toolkit
{
    public class ImageTools
    {
        /// <summary>
        /// Removes every image definition from the image dictionary and erases it, one entry at a
        /// time, in one transaction.
        /// </summary>
        public static void RasterRemoveAll()
        {
            Document acDoc = AcApp.DocumentManager.MdiActiveDocument;
            Editor acDedit = acDoc.Editor;

            Database orignalDatabase = acDoc.Database;


            // The finally block commits this transaction and prints the completion message on
            // every path, including the early returns and a caught AutoCAD exception.
            using (Transaction transaction = orignalDatabase.TransactionManager.StartTransaction())
            {
                try
                {
                    RasterImage rasterImage = new RasterImage();
                    rasterImage.Dispose();

                    DBDictionary database = transaction.GetObject(orignalDatabase.NamedObjectsDictionaryId, OpenMode.ForRead) as DBDictionary;
                    // If the named object dictionary has no image dictionary, there are no image
                    // definitions to remove, so the method stops here.
                    if (!database.Contains("ACAD_IMAGE_DICT"))
                        return;

                    ObjectId RasterImageDef_id;
                    RasterImageDef_id = RasterImageDef.GetImageDictionary(orignalDatabase);
                    DBDictionary AceImageDict_id = transaction.GetObject(RasterImageDef_id, OpenMode.ForRead) as DBDictionary;

                    if (AceImageDict_id.Count == 0)
                        return;

                    // The dictionary must be open for write before entries can be removed from it.
                    AceImageDict_id.UpgradeOpen();

                    // erase imagedef objects from the dictionary and database 
                    foreach (DBDictionaryEntry entry in AceImageDict_id.Cast<DBDictionaryEntry>().ToList())
                    {
                        //jump into the imagedefs dictionary 
                        ObjectId enteryId = entry.Value;
                        //Just remove the objects from the Dictionary but not delete them 
                        AceImageDict_id.Remove(enteryId);
                        //Get ImageDefs Object
                        RasterImageDef imageDef = transaction.GetObject(enteryId, OpenMode.ForWrite) as RasterImageDef;
                        //Erase that object all together from the database 
                        imageDef.Erase();
                    }
                }

                catch (Autodesk.AutoCAD.Runtime.Exception err)
                {
                    // Only AutoCAD runtime exceptions are caught here. They are reported in a
                    // message box built from the method name and the drawing's file name.
                    MessageBox.Show(Realtime.Common.Toolkit.UtilityLibrary.ErrorMessage(err, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), orignalDatabase.Filename.ToString()), "Error");
                }
                finally
                {
                    // The commit runs after a caught error as well, so any removals made before
                    // the failure are kept.
                    transaction.Commit();
                    acDedit.WriteMessage(System.Environment.NewLine + "Function complete: [" + System.Reflection.MethodBase.GetCurrentMethod().Name.ToString() + "]");
                }
            }
        }
        /// <summary>
        /// this function lists the attached or overlayed images in the dwg 
        /// </summary>
        public static void ImageCount()
        {
            Document acDoc = AcApp.DocumentManager.MdiActiveDocument;
            Database acdb = acDoc.Database;
            Editor ed = acDoc.Editor;

            // GetImageDictionary returns ObjectId.Null when the drawing has no image dictionary,
            // which is reported as having no images.
            ObjectId imageDictionaryId = RasterImageDef.GetImageDictionary(acdb);
            if (imageDictionaryId == ObjectId.Null)
            {
                ed.WriteMessage("No images in the drawing.\n");
                return;
            }

            using (Transaction tr = acdb.TransactionManager.StartTransaction())
            {
                DBDictionary imageDictionary = tr.GetObject(imageDictionaryId, OpenMode.ForRead) as DBDictionary;
                ObjectIdCollection rasterIds = new ObjectIdCollection();
                foreach (DBDictionaryEntry de in imageDictionary)
                {
                    RasterImageDef imageDef = (RasterImageDef)tr.GetObject(de.Value, OpenMode.ForRead);
                    // Each image attached to a definition is linked to it through an
                    // IMAGEDEF_REACTOR object in the definition's persistent reactors.
                    foreach (ObjectId id in imageDef.GetPersistentReactorIds())
                    {
                        DBObject obj = tr.GetObject(id, OpenMode.ForRead);
                        string s = obj.GetRXClass().DxfName;
                        if (string.Compare(s, "IMAGEDEF_REACTOR", true) == 0)
                        {
                            // The reactor is owned by the RasterImage entity, so its owner is the
                            // image. Owners that have been erased are not counted.
                            if (!obj.OwnerId.IsErased)
                            {
                                DBObject rasterObj = tr.GetObject(obj.OwnerId, OpenMode.ForRead);
                                RasterImage ri = rasterObj as RasterImage;
                                if (ri != null)
                                {
                                    rasterIds.Add(rasterObj.ObjectId);
                                }
                            }
                        }
                    }
                    // A definition with reactors from three live images prints "is used 3 times".
                    // Definitions with no live images print nothing.
                    if (rasterIds.Count > 0)
                        ed.WriteMessage("Raster image file " + imageDef.ActiveFileName
                          + "  is used " + rasterIds.Count.ToString() + " times\n");
                    // The collection is cleared so that each definition's count starts again from
                    // zero.
                    rasterIds.Clear();
                }
                tr.Commit();
            }
        }
        /// <summary>
        /// this function inserts a raster image to the current drawing
        /// </summary>
        public void CmdInsertImage()
        {
            // A fixed dictionary key, so after the first run every insertion reuses the same image
            // definition instead of showing the file dialog again.
            string imageKey = "MY_IMAGE_NAME";
            RasterImageDef imageDef = null;
            ObjectId imageDefId = new ObjectId();
            Database db = AcApp.DocumentManager.MdiActiveDocument.Database;
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                try
                {
                    // Open the RasterImageDef dictionary or create one if it does not exist
                    ObjectId imageDictId = RasterImageDef.GetImageDictionary(db);
                    // Creates the image dictionary when the drawing does not have one yet, so the
                    // lookup below always has a dictionary.
                    if (imageDictId.IsNull)
                        imageDictId = RasterImageDef.CreateImageDictionary(db);

                    DBDictionary imageDict = (DBDictionary)trans.GetObject(imageDictId, OpenMode.ForRead);

                    // If the named imageDef exists, use it, otherwise create a new one
                    if (imageDict.Contains(imageKey))
                    {
                        imageDefId = imageDict.GetAt(imageKey);
                        imageDef = (RasterImageDef)trans.GetObject(imageDefId, OpenMode.ForWrite);
                    }
                    else
                    {
                        // The dialog allows multiple files to be selected, but only its Filename
                        // property is read below.
                        Autodesk.AutoCAD.Windows.OpenFileDialog dlg = new Autodesk.AutoCAD.Windows.OpenFileDialog("Open an Image file",
                        null, "jpg; gif; tif; bmp", "Image File",
                        Autodesk.AutoCAD.Windows.OpenFileDialog.OpenFileDialogFlags.AllowMultiple);
                        DialogResult acDialogResult;
                        acDialogResult = dlg.ShowDialog();

                        // Cancelling returns before the commit, so the transaction is disposed and
                        // its changes are discarded.
                        if (acDialogResult != DialogResult.OK) { return; }

                        // Create and load the new image def
                        imageDef = new RasterImageDef();
                        imageDef.SourceFileName = dlg.Filename;
                        // Load reads the selected file into the definition before the definition
                        // is added to the dictionary under imageKey.
                        imageDef.Load();
                        imageDict.UpgradeOpen();
                        imageDefId = imageDict.SetAt(imageKey, imageDef);
                        trans.AddNewlyCreatedDBObject(imageDef, true);
                    }

                    // Create the image, set it's properties and add it to the drawing
                    RasterImage image = new RasterImage();

                    image.ImageDefId = imageDefId;

                    Vector3d width = new Vector3d(1.5, 0.0, 0.0);
                    Vector3d height = new Vector3d(0.0, 1.0, 0.0);

                    // Places the image's lower-left corner at the world origin, with a width
                    // vector of length 1.5 along X and a height vector of length 1 along Y.
                    CoordinateSystem3d cs = new CoordinateSystem3d(Point3d.Origin, width, height);
                    image.Orientation = cs;
                    image.ImageTransparency = true;
                    image.ShowImage = true;

                    BlockTable bt = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                    BlockTableRecord btr = trans.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                    btr.AppendEntity(image);
                    trans.AddNewlyCreatedDBObject(image, true);
                    // Reactors are switched on before the image is associated with its definition.
                    // This creates the IMAGEDEF_REACTOR link that ImageCount follows.
                    RasterImage.EnableReactors(true);
                    image.AssociateRasterDef(imageDef);
                    trans.Commit();
                }
                catch (System.Exception ex)
                {
                    // Any failure is reported on the command line, and because the commit was
                    // skipped, the transaction's changes are discarded.
                    ed.WriteMessage(System.Environment.NewLine + "Unable to insert image: " + ex.Message + System.Environment.NewLine);
                }
            }
        }
        /// <summary>
        /// this function turns of the iamge frame in the current drawing 
        /// </summary>
        public void CmdImageFrameOff()
        {
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Database acCurDb = doc.Database;

            // Start a transaction
            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
            {
                try
                {
                    // Open the RasterVariables dictionary or create one if it does not exist
                    DBDictionary acNOD =
                    acTrans.GetObject(acCurDb.NamedObjectsDictionaryId, OpenMode.ForRead) as
                    DBDictionary;

                    RasterVariables acRasVar = null;
                    string strVarDictName = "ACAD_IMAGE_VARS";

                    // RasterVariables sits in the named object dictionary under ACAD_IMAGE_VARS.
                    // It is opened for write when present and created and registered when not.
                    if (acNOD.Contains(strVarDictName))
                    {
                        ObjectId acObjId = acNOD.GetAt(strVarDictName);

                        acRasVar = (RasterVariables)acTrans.GetObject(acObjId, OpenMode.ForWrite);
                    }
                    else
                    {
                        acRasVar = new RasterVariables();
                        acNOD.UpgradeOpen();

                        acNOD.SetAt(strVarDictName, acRasVar);
                        acTrans.AddNewlyCreatedDBObject(acRasVar, true);
                    }

                    // Turn off image frame display
                    acRasVar.ImageFrame = FrameSetting.ImageFrameOff;





                    // Save and close the transaction
                    acTrans.Commit();
                }
                catch
                {
                    // Do nothing
                }
            }
        }
        /// <summary>
        /// this function list all the attached DWF underlayers in the current drawing 
        /// </summary>
        public static void DWFUnderlayList()
        {
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // Open the named objects dictionary
                DBDictionary nod = tr.GetObject(db.NamedObjectsDictionaryId, OpenMode.ForRead) as DBDictionary;

                // Check whether a DWF underlay dictionary exists
                string strUnderlayDict = UnderlayDefinition.GetDictionaryKey(typeof(DwfDefinition));
                if (nod.Contains(strUnderlayDict))
                {
                    // Get the underlay dictionary
                    DBDictionary underLayDict = tr.GetObject(nod.GetAt(strUnderlayDict), OpenMode.ForRead) as DBDictionary;
                    foreach (DBDictionaryEntry dbEntry in underLayDict)
                    {
                        DwfDefinition dwfDef = tr.GetObject(dbEntry.Value, OpenMode.ForRead) as DwfDefinition;
                        ed.WriteMessage(dwfDef.ActiveFileName + "\n");

                    }
                }
                else
                    ed.WriteMessage("No DWF underlay in the drawing file\n");
                tr.Commit();
            }
        }
    }
}
