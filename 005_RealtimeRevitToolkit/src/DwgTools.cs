using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Imported AutoCAD drawings: import into the active view, list, delete, and the DWG export
    /// setups written out as .exp files.
    /// </summary>
    public static class DwgTools
    {
        /// <summary>
        /// Imports the drawing into the active view only; Cancelled when the file is missing,
        /// Failed when the import does not succeed.
        /// </summary>
        public static Result importDwgToView(UIApplication puiApp, string pstrDWGFileName, ImportUnit pImportUnit, out ElementId pElementId)
        {
            pElementId = ElementId.InvalidElementId;
            if (!File.Exists(pstrDWGFileName))
                return Result.Cancelled;

            Document doc = puiApp.ActiveUIDocument.Document;
            DWGImportOptions lOptions = new DWGImportOptions();
            lOptions.Unit = pImportUnit;
            lOptions.ThisViewOnly = true;

            using (Transaction t = new Transaction(doc, "Import Dwg"))
            {
                t.Start();
                ElementId lId;
                if (!doc.Import(pstrDWGFileName, lOptions, doc.ActiveView, out lId))
                {
                    t.RollBack();
                    return Result.Failed;
                }
                t.Commit();
                pElementId = lId;
            }
            return Result.Succeeded;
        }

        private static IList<ImportInstance> GetImportInstances(Document pDoc)
        {
            return new FilteredElementCollector(pDoc).OfClass(typeof(ImportInstance)).Cast<ImportInstance>().Where(i => !i.IsLinked).ToList();
        }

        /// <summary>
        /// Deletes every imported (not linked) drawing.
        /// </summary>
        public static Result DeleteImportInstances(Document pDoc, out int pintCount)
        {
            int lintCount = 0;
            using (Transaction t = new Transaction(pDoc, "Delete Imports"))
            {
                t.Start();
                foreach (ImportInstance lImport in GetImportInstances(pDoc))
                {
                    pDoc.Delete(lImport.Id);
                    lintCount += 1;
                }
                t.Commit();
            }
            pintCount = lintCount;
            return Result.Succeeded;
        }

        /// <summary>
        /// "Name (id=...)" of each imported drawing; its category carries the drawing's file name.
        /// </summary>
        public static IList<string> ListImportInstances(Document pDoc)
        {
            return GetImportInstances(pDoc)
                .Select(i => string.Format("{0} (id={1})", i.Category == null ? i.Name : i.Category.Name, i.Id.ToString()))
                .ToList();
        }

        /// <summary>
        /// Writes each DWG export setup of the model to "&lt;folder&gt;\&lt;setup&gt;.exp", one
        /// "Option=Value" line per export option; Failed when the model has no setup.
        /// </summary>
        public static Result GetDWGExportSettings(Document pDoc, string pstrExportFolder, bool pblnDisplayDebugMessages)
        {
            List<ExportDWGSettings> lSetups = new FilteredElementCollector(pDoc).OfClass(typeof(ExportDWGSettings)).Cast<ExportDWGSettings>().ToList();
            if (lSetups.Count == 0)
                return Result.Failed;

            foreach (ExportDWGSettings lSetup in lSetups)
            {
                DWGExportOptions lOptions = lSetup.GetDWGExportOptions();
                List<string> lstLines = new List<string>();
                foreach (PropertyInfo pi in lOptions.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).OrderBy(p => p.Name))
                {
                    if (pi.CanRead && pi.GetIndexParameters().Length == 0)
                        lstLines.Add(pi.Name + "=" + Convert.ToString(pi.GetValue(lOptions, null)));
                }
                File.WriteAllLines(Path.Combine(pstrExportFolder, lSetup.Name + ".exp"), lstLines);
            }
            return Result.Succeeded;
        }
    }
}
