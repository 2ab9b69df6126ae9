/*
 * Batch helpers that open drawings as side databases, not as editor documents, then change or
 * re-save them and write them to disk. Where a method relies on services that read
 * HostApplicationServices.WorkingDatabase, it points that property at the side database during the
 * work and then restores the previous one. The purge command and DoSomeWorkExt01 do this restore
 * in a finally block. DGNPURGEEXT drives the main flow: it picks a file, loads it, runs the purge
 * in one transaction through PurgeDgnLinetypesInDb, and saves a copy beside the original.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.PlottingServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Realtime.Common.Toolkit;
using Autodesk.AutoCAD.GraphicsSystem;
using Autodesk.AutoCAD.Runtime;

namespace Realtime.AutoCAD.Toolkit
{
    class BatchTools
    {
        public void testReadDwgFile(string SourceFileName, string DestinationFileName)
        {
            Database DefaultDB = HostApplicationServices.WorkingDatabase;
            // The arguments create an empty database with no document: it has no default drawing
            // and loads the template read below.
            using (Database acDb = new Database(false, true))
            {
                acDb.ReadDwgFile(@"c:\temp\sample.dwt", FileOpenMode.OpenForReadAndWriteNoShare, true, "");
                // Reads the whole file into memory and releases it, so the database no longer
                // depends on the source file.
                acDb.CloseInput(true);
                // Returns the id of the xref's block definition, which the block reference below
                // points to.
                ObjectId acNewXId = acDb.AttachXref(@"c:\temp\test.dwg", "test");
                // SetDatabaseDefaults takes its defaults from the working database, so the side
                // database must be the working one at that point.
                HostApplicationServices.WorkingDatabase = acDb;
                using (BlockReference acBlkRef = new BlockReference(new Point3d(0, 0, 0), acNewXId))
                {
                    acBlkRef.SetDatabaseDefaults();
                    acBlkRef.Layer = "0";
                    using (BlockTable acBlkTbl = acDb.BlockTableId.GetObject(OpenMode.ForRead) as BlockTable)
                    using (BlockTableRecord acBlkTblRec = (acBlkTbl[BlockTableRecord.ModelSpace].GetObject(
                        OpenMode.ForWrite) as BlockTableRecord))
                    {
                        acBlkTblRec.AppendEntity(acBlkRef);
                    }
                }
                HostApplicationServices.WorkingDatabase = DefaultDB;

                acDb.SaveAs(@"c:\temp\dwgs\XrefTest.dwg", DwgVersion.Current);
            }
        }


        [CommandMethod("DGNPURGEEXT")]
        public static void PurgeDgnLinetypesExt()
        {
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;
            PromptOpenFileOptions fopts = new PromptOpenFileOptions("\nSelect file to purge");

            // avoid prompts from GetFileNameForOpen if in AutoCAD's executeString equivalent
            short fileDia = (short)Application.GetSystemVariable("FILEDIA");
            short cmdActive = (short)Application.GetSystemVariable("CMDACTIVE");
            // The command line is used when FILEDIA is 0 or when CMDACTIVE has any of the bits in
            // 36 set.
            fopts.PreferCommandLine = (fileDia == 0 || ((cmdActive & 36) > 0));

            fopts.Filter = "DWG (*.dwg)|*.dwg|All files (*.*)|*.*";

            PromptFileNameResult fres = ed.GetFileNameForOpen(fopts);
            if (fres.Status == PromptStatus.OK)
            {
                if (File.Exists(fres.StringResult) == false)
                {
                    ed.WriteMessage("\nCould not find file: \"{0}\".", fres.StringResult);
                    return;
                }
                try
                {
                    // For C:\dwg\plan.dwg the output is C:\dwg\plan_Purged.dwg, so the source file
                    // is never overwritten.
                    string outFilename = Path.GetDirectoryName(fres.StringResult) + "\\" +
                        Path.GetFileNameWithoutExtension(fres.StringResult) +
                        "_Purged" + Path.GetExtension(fres.StringResult);

                    using (Database db = new Database(false, true))
                    {
                        db.ReadDwgFile(fres.StringResult, FileOpenMode.OpenForReadAndReadShare, false, "");
                        // Keeps the drawing's existing preview thumbnail in the saved copy.
                        db.RetainOriginalThumbnailBitmap = true;

                        // need to set WorkingDatabase because it's used during linetype loading
                        Database currentdb = HostApplicationServices.WorkingDatabase;
                        HostApplicationServices.WorkingDatabase = db;

                        try
                        {
                            if (PurgeDgnLinetypesInDb(db, ed))
                            {
                                // A drawing read from a file normally has a real saved version,
                                // which is reused so the copy keeps its original format. The
                                // MC0To0 value falls back to the current format.
                                DwgVersion dwgVersion = db.LastSavedAsVersion == DwgVersion.MC0To0 ? DwgVersion.Current : db.LastSavedAsVersion;
                                db.SaveAs(outFilename, dwgVersion);
                                ed.WriteMessage("\nSaved purged file to \"{0}\".", outFilename);
                            }
                        }
                        finally
                        {
                            // restore WorkingDatabase
                            HostApplicationServices.WorkingDatabase = currentdb;
                        }
                    }
                }
                catch (Autodesk.AutoCAD.Runtime.Exception e)
                {
                    ed.WriteMessage("\nException: {0}", e.Message);
                }
            }
        }

        /// <summary>
        /// Runs PurgeDGNTools.PurgeDgnLinetypes in one committed transaction and echoes the message
        /// it fills through the ref argument. It always returns true, so the caller always saves.
        /// </summary>
        static bool PurgeDgnLinetypesInDb(Database db, Editor ed)
        {
            string lstrMessage = string.Empty;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                PurgeDGNTools.PurgeDgnLinetypes(db, tr, ref lstrMessage);
                tr.Commit();
            }
            ed.WriteMessage(lstrMessage);
            return true;
        }

        /// <summary>
        /// Opens a database and executes a process on it.
        /// </summary>
        public static void DoSomeWorkExt01(string DwgToProcess)
        {
            // Reads the drawing fully and releases the file with CloseInput(true). That release is
            // what lets SaveAs overwrite the same path.
            using (Database db = new Database(false, true))
            {
                db.ReadDwgFile(DwgToProcess, FileOpenMode.OpenForReadAndReadShare, false, "");
                db.CloseInput(true);
                Database WorkingDB = HostApplicationServices.WorkingDatabase;
                HostApplicationServices.WorkingDatabase = db;

                try
                {
                    // Re-saves the drawing to its own path in the current DWG format.
                    db.SaveAs(DwgToProcess, DwgVersion.Current);
                }
                finally
                {
                    HostApplicationServices.WorkingDatabase = WorkingDB;
                }
            }
        }
        public static void DoSomeWorkExt02(string DwgToProcess)
        {
            // The second argument is false, so this database is not marked as document-free,
            // unlike the other side databases here. The third argument of ReadDwgFile allows code
            // page conversion. The working database is left unchanged.
            using (Database db = new Database(false, false))
            {
                db.ReadDwgFile(DwgToProcess, FileOpenMode.OpenForReadAndReadShare, true, "");
                db.CloseInput(true);
                db.SaveAs(DwgToProcess, DwgVersion.Current);
            }
        }
    }
}
