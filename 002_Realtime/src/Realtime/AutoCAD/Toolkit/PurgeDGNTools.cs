using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Clean-up of the line styles that DGN imports leave behind: the stroke components kept in
    /// the named objects dictionary under ACAD_DGNLINESTYLECOMP hold on to the linetypes that use
    /// them, so those linetypes cannot be purged.
    /// </summary>
    public class PurgeDGNTools
    {
        private const string DgnLineStyleDictionaryName = "ACAD_DGNLINESTYLECOMP";

        /// <summary>
        /// In the caller's transaction: erases the linetypes that no entity or layer uses and
        /// that refer to DGN stroke components, then the DGN stroke components nothing refers to
        /// any more. Appends the counts to pstrMessage and returns them.
        /// </summary>
        public static string PurgeDgnLinetypes(Database pdb, Transaction ptr, ref string pstrMessage)
        {
            DBDictionary nod = ptr.GetObject(pdb.NamedObjectsDictionaryId, OpenMode.ForRead) as DBDictionary;
            if (!nod.Contains(DgnLineStyleDictionaryName))
            {
                string lstrNone = "\nNo DGN linestyles found.";
                pstrMessage += lstrNone;
                return lstrNone;
            }
            DBDictionary dgnDict = ptr.GetObject(nod.GetAt(DgnLineStyleDictionaryName), OpenMode.ForRead) as DBDictionary;
            List<ObjectId> lstComponents = new List<ObjectId>();
            foreach (DBDictionaryEntry entry in dgnDict)
                lstComponents.Add(entry.Value);

            // Linetypes that are DGN styles: their extension dictionary names a stroke component.
            ObjectIdCollection ltIds = new ObjectIdCollection();
            LinetypeTable lt = ptr.GetObject(pdb.LinetypeTableId, OpenMode.ForRead) as LinetypeTable;
            foreach (ObjectId ltId in lt)
            {
                LinetypeTableRecord ltr = ptr.GetObject(ltId, OpenMode.ForRead) as LinetypeTableRecord;
                if (ltr.ExtensionDictionary.IsNull) continue;
                DBDictionary extDict = ptr.GetObject(ltr.ExtensionDictionary, OpenMode.ForRead) as DBDictionary;
                if (extDict.Contains("DGNLSDEF")) ltIds.Add(ltId);
            }
            pdb.Purge(ltIds);
            int lintLinetypes = 0;
            foreach (ObjectId ltId in ltIds)
            {
                ptr.GetObject(ltId, OpenMode.ForWrite).Erase();
                lintLinetypes++;
            }

            ObjectIdCollection compIds = new ObjectIdCollection(lstComponents.ToArray());
            pdb.Purge(compIds);
            int lintComponents = 0;
            foreach (ObjectId compId in compIds)
            {
                ptr.GetObject(compId, OpenMode.ForWrite).Erase();
                lintComponents++;
            }

            string lstrResult = "\nDGN linetypes purged: [" + lintLinetypes.ToString() + "] DGN linestyle components purged: [" + lintComponents.ToString() + "]";
            pstrMessage += lstrResult;
            return lstrResult;
        }
    }
}
