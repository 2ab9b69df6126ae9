/*
 * Helpers that work on a drawing database. They load linetypes from acad.lin, make a named
 * dimension style current, and copy dimension styles in from a separate DWG file.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using System.IO;

namespace Realtime.AutoCAD.Toolkit
{
    internal class DimensionTools
    {
        /// <summary>
        /// Loads each linetype whose name matches "Acad*" from acad.lin into the active drawing.
        /// Every exception is swallowed, so callers get no failure signal.
        /// </summary>
        public static void LoadLineTypeAcad()
        {
            var db = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;

            try
            {
                db.LoadLineTypeFile("Acad*", "acad.lin");
            }
            catch
            {
            }
        }

        private void setDimStyle(string dimStyleName)
        {
            var db = HostApplicationServices.WorkingDatabase;

            using (var tr = db.TransactionManager.StartTransaction())
            {
                var dst = tr.GetObject(db.DimStyleTableId, OpenMode.ForRead) as DimStyleTable;

                // An unknown style name leaves the current dimension style and its variables
                // unchanged.
                if (dst.Has(dimStyleName))
                {
                    var dimstyle = tr.GetObject(dst[dimStyleName], OpenMode.ForRead) as DimStyleTableRecord;

                    if (dimstyle.ObjectId != db.Dimstyle)
                        db.Dimstyle = dimstyle.ObjectId;

                    // Copies the style's values into the database's dimension variables, in
                    // addition to making the style current.
                    db.SetDimstyleData(dimstyle);
                }
            }
        }

        public static void importStyles()
        {
            // file must be dwg even if it is the equivalent of a dwt

            using (var tempDb = new Database(false, false))
            {
            tempDb.ReadDwgFile(@"C:\Styles.dwg", FileShare.Read, true, "");

            // Only the styles in the source file's recent dimension style list are taken.
            var tempObjectIds = tempDb.GetDimRecentStyleList();
            var currentDb = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Database;

            var targetDimStyleId = currentDb.DimStyleTableId;

            var mapping = new IdMapping();
            // Replace makes styles with the same name in the active drawing take the incoming
            // definitions.
            tempDb.WblockCloneObjects(tempObjectIds, targetDimStyleId, mapping, DuplicateRecordCloning.Replace, false);
            }
        }
    }
}
