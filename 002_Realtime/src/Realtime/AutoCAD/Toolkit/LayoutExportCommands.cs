using System.IO;
using System.Collections.Generic;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Layout export to separate drawings (RTL2D).
    /// </summary>
    public class LayoutExportCommands
    {
        /// <summary>
        /// Writes one drawing per paper space layout into the folder "Layouts_&lt;drawing&gt;" beside
        /// the drawing, named after the layout. Each is a copy of the whole drawing from which
        /// the other layouts are deleted; the open drawing is not changed.
        /// </summary>
        public static void ExportLayouts2TT()
        {
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            if ((short)AcApp.GetSystemVariable("DWGTITLED") == 0)
            {
                ed.WriteMessage("\nCommand cannot be used on an unnamed drawing");
                return;
            }

            string lstrFolder = Path.Combine(Path.GetDirectoryName(doc.Name), "Layouts_" + Path.GetFileNameWithoutExtension(doc.Name));
            Directory.CreateDirectory(lstrFolder);

            int lintFound = 0;
            List<string> lstLayouts = LayoutTools.GetAllLayoutNames(doc, ref lintFound);

            int lintCount = 0;
            foreach (string lstrLayout in lstLayouts)
            {
                string lstrFileName = Path.Combine(lstrFolder, lstrLayout + ".dwg");
                using (Database dbCopy = db.Wblock())
                {
                    // LayoutManager works on the working database, so the copy is made working
                    // while its other layouts are deleted.
                    Database dbWorking = HostApplicationServices.WorkingDatabase;
                    HostApplicationServices.WorkingDatabase = dbCopy;
                    try
                    {
                        foreach (string lstrOther in lstLayouts)
                        {
                            if (lstrOther != lstrLayout) LayoutManager.Current.DeleteLayout(lstrOther);
                        }
                    }
                    finally
                    {
                        HostApplicationServices.WorkingDatabase = dbWorking;
                    }
                    dbCopy.SaveAs(lstrFileName, DwgVersion.Current);
                }
                lintCount++;
                ed.WriteMessage("\nLayout [" + lstrLayout + "] written to " + lstrFileName);
            }
            ed.WriteMessage("\nLayouts exported: [" + lintCount.ToString() + "]");
        }
    }
}
