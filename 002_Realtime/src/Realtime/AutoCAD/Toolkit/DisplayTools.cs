using Autodesk.AutoCAD.DatabaseServices;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Layer visibility per layout viewport (Krooki layouts: one layout per ID).
    /// </summary>
    public class DisplayTools
    {
        /// <summary>
        /// Freezes the layer in the viewports of every layout except the one named after the Krooki
        /// ID (as MakeKrookiLayouts names it, trimmed, case ignored), so each ID's layers show only
        /// on its own sheet. Model space and the layouts' own paper space viewports are left alone.
        /// </summary>
        public static void LayerFreezeAllViewports(ObjectId poidLayer, string pstrKrookiIdName)
        {
            Database db = poidLayer.Database;
            ObjectId[] layer = new ObjectId[] { poidLayer };
            string lstrKeepLayout = pstrKrookiIdName.Trim().ToUpper();

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                DBDictionary layouts = (DBDictionary)tr.GetObject(db.LayoutDictionaryId, OpenMode.ForRead);
                foreach (DBDictionaryEntry item in layouts)
                {
                    if (item.Key.ToUpper() == "MODEL" || item.Key.ToUpper() == lstrKeepLayout) continue;

                    Layout lay = (Layout)tr.GetObject(item.Value, OpenMode.ForRead);
                    ObjectIdCollection ids = lay.GetViewports();
                    // The first id is the layout's own paper space viewport.
                    for (int i = 1; i < ids.Count; i++)
                    {
                        Viewport vp = (Viewport)tr.GetObject(ids[i], OpenMode.ForWrite);
                        vp.FreezeLayersInViewport(layer.GetEnumerator());
                    }
                }
                tr.Commit();
            }
        }
    }
}
