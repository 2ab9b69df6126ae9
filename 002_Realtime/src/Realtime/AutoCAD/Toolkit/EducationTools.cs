using Autodesk.AutoCAD.DatabaseServices;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Checks for the educational-version stamp (EDU).
    /// </summary>
    public class EducationTools
    {
        private const string EducationStampText = "EDUCATIONAL PRODUCT";

        /// <summary>
        /// True when a text or mtext in any space or block carries the educational stamp, the text
        /// "PRODUCED BY AN ... EDUCATIONAL PRODUCT" (case ignored).
        /// </summary>
        public static bool GetEducationStampStatus(Database pdb)
        {
            using (Transaction tr = pdb.TransactionManager.StartTransaction())
            {
                BlockTable bt = tr.GetObject(pdb.BlockTableId, OpenMode.ForRead) as BlockTable;
                foreach (ObjectId btrId in bt)
                {
                    BlockTableRecord btr = tr.GetObject(btrId, OpenMode.ForRead) as BlockTableRecord;
                    foreach (ObjectId id in btr)
                    {
                        DBObject obj = tr.GetObject(id, OpenMode.ForRead);
                        string lstrText = obj is DBText ? ((DBText)obj).TextString : obj is MText ? ((MText)obj).Contents : null;
                        if (lstrText != null && lstrText.ToUpper().Contains(EducationStampText))
                            return true;
                    }
                }
                tr.Commit();
            }
            return false;
        }
    }
}
