/*
 * Asks for a point, traces the boundary enclosing it and adds the traced objects to model space in
 * red.
 */
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;

namespace Realtime.AutoCAD.Toolkit
{
    class BoundaryTools
    {
        public static void BoundaryTest()
        {
            Document doc =
                  Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            PromptPointOptions ppo = new PromptPointOptions("Select point ");
            ppo.AllowNone = false;

            PromptPointResult ppr = ed.GetPoint(ppo);

            if (ppr.Status != PromptStatus.OK)
                return;
            else
            {
                // The true argument asks TraceBoundary to detect islands. The returned objects are
                // not in the database yet, so each one must be appended and registered with the
                // transaction. If no boundary is found, the collection is empty and nothing is
                // added.
                DBObjectCollection dbc = ed.TraceBoundary(ppr.Value, true);
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    ObjectId objid =
                        SymbolUtilityServices.GetBlockModelSpaceId(db);
                    foreach (DBObject dbobj in dbc)
                    {
                        Entity ent = dbobj as Entity;
                        if (ent != null)
                        {
                            // Colour index 1 is red in the AutoCAD Color Index.
                            ent.ColorIndex = 1;
                            (tr.GetObject(objid, OpenMode.ForWrite) as BlockTableRecord)
                            .AppendEntity(ent);
                            tr.AddNewlyCreatedDBObject(ent, true);
                        }
                    }
                    tr.Commit();
                }
            }
        }
    }
}
