using System.Text;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// External references of the active drawing: bind them, and report their nesting graph.
    /// </summary>
    public class XrefTools
    {
        /// <summary>
        /// Binds every resolved xref into the drawing (as BIND Insert: names without the xref
        /// prefix). Unresolved ones are reported and left.
        /// </summary>
        public static void XrefBindAll()
        {
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            ObjectIdCollection xrefIds = new ObjectIdCollection();

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                foreach (ObjectId btrId in bt)
                {
                    BlockTableRecord btr = tr.GetObject(btrId, OpenMode.ForRead) as BlockTableRecord;
                    if (!btr.IsFromExternalReference) continue;
                    if (btr.IsResolved)
                        xrefIds.Add(btrId);
                    else
                        ed.WriteMessage("\nXref not resolved, not bound: " + btr.Name);
                }
                tr.Commit();
            }

            if (xrefIds.Count > 0)
                db.BindXrefs(xrefIds, true);
            ed.WriteMessage("\nXrefs bound: [" + xrefIds.Count.ToString() + "]");
        }

        /// <summary>
        /// Lists every node of the drawing's xref graph with its status and how many drawings
        /// it references and is referenced by.
        /// </summary>
        public static void AnalyseXRefGraphMethod()
        {
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            XrefGraph graph = doc.Database.GetHostDwgXrefGraph(true);

            StringBuilder sb = new StringBuilder();
            sb.Append("\nXref graph: [" + graph.NumNodes.ToString() + "] node(s)");
            for (int i = 0; i < graph.NumNodes; i++)
            {
                XrefGraphNode node = graph.GetXrefNode(i);
                sb.Append("\n" + node.Name + " | Status: " + node.XrefStatus.ToString() +
                          " | References: " + node.NumOut.ToString() + " | Referenced by: " + node.NumIn.ToString());
            }
            ed.WriteMessage(sb.ToString());
        }

        /// <summary>
        /// Writes the xref nesting as an indented tree, from the host drawing down.
        /// </summary>
        public static void XrefGraph()
        {
            Document doc = AcApp.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            XrefGraph graph = doc.Database.GetHostDwgXrefGraph(true);

            StringBuilder sb = new StringBuilder();
            WriteXrefNode(graph.HostDrawing, 0, sb);
            ed.WriteMessage(sb.ToString());
        }

        private static void WriteXrefNode(XrefGraphNode pnode, int pintDepth, StringBuilder psb)
        {
            psb.Append("\n" + new string(' ', pintDepth * 2) + pnode.Name + " (" + pnode.XrefStatus.ToString() + ")");
            // A circular reference would recurse without end, so the depth is limited.
            if (pintDepth > 32) return;
            for (int i = 0; i < pnode.NumOut; i++)
            {
                WriteXrefNode(pnode.Out(i) as XrefGraphNode, pintDepth + 1, psb);
            }
        }
    }
}
