using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Purge of unused named objects, as AutoCAD's PURGE ALL does.
    /// </summary>
    public class PurgeTools
    {
        /// <summary>
        /// Erases the unreferenced blocks, layers, linetypes, text styles, dimension styles and
        /// registered applications, in the caller's transaction. With pblnRepeat the pass repeats
        /// until nothing more can go, since erasing a block can free what it used. The objects
        /// AutoCAD keeps (layer 0 and Defpoints, the current layer and styles, ByLayer, ByBlock,
        /// Continuous, Standard, ACAD, model and paper space) are never erased. Returns the summary;
        /// with pblnReport it is also written to the command line.
        /// </summary>
        public static string PurgeAllMaster(Database pdb, Transaction ptr, bool pblnRepeat, bool pblnReport)
        {
            int lintTotal = 0;
            int lintPass;
            do
            {
                ObjectIdCollection ids = new ObjectIdCollection();
                AddPurgeCandidates(pdb, ptr, pdb.BlockTableId, ids);
                AddPurgeCandidates(pdb, ptr, pdb.LayerTableId, ids);
                AddPurgeCandidates(pdb, ptr, pdb.LinetypeTableId, ids);
                AddPurgeCandidates(pdb, ptr, pdb.TextStyleTableId, ids);
                AddPurgeCandidates(pdb, ptr, pdb.DimStyleTableId, ids);
                AddPurgeCandidates(pdb, ptr, pdb.RegAppTableId, ids);

                // Purge keeps only the ids that nothing references.
                pdb.Purge(ids);
                lintPass = 0;
                foreach (ObjectId id in ids)
                {
                    DBObject obj = ptr.GetObject(id, OpenMode.ForWrite);
                    obj.Erase();
                    lintPass++;
                }
                lintTotal += lintPass;
            } while (pblnRepeat && lintPass > 0);

            string lstrResult = "Purged objects: [" + lintTotal.ToString() + "]";
            if (pblnReport)
                Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n" + lstrResult);
            return lstrResult;
        }

        private static void AddPurgeCandidates(Database pdb, Transaction ptr, ObjectId ptableId, ObjectIdCollection pids)
        {
            List<ObjectId> lstKeep = new List<ObjectId> { pdb.Clayer, pdb.Textstyle, pdb.Dimstyle, pdb.Celtype };
            SymbolTable st = ptr.GetObject(ptableId, OpenMode.ForRead) as SymbolTable;
            foreach (ObjectId id in st)
            {
                if (id.IsErased || lstKeep.Contains(id)) continue;
                SymbolTableRecord str = ptr.GetObject(id, OpenMode.ForRead) as SymbolTableRecord;
                if (IsKept(str)) continue;
                pids.Add(id);
            }
        }

        private static bool IsKept(SymbolTableRecord pstr)
        {
            BlockTableRecord btr = pstr as BlockTableRecord;
            if (btr != null) return btr.IsLayout || btr.IsFromExternalReference || btr.IsDependent;
            if (pstr.IsDependent) return true;
            switch (pstr.Name.ToUpper())
            {
                case "0":
                case "DEFPOINTS":
                case "BYLAYER":
                case "BYBLOCK":
                case "CONTINUOUS":
                case "STANDARD":
                case "ACAD":
                    return true;
            }
            return false;
        }
    }
}
