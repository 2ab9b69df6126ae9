/*
 * Registers MYOVERKILL, which runs the command-line OVERKILL on all objects and accepts the
 * default options.
 */
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using AcAp = Autodesk.AutoCAD.ApplicationServices.Application;
using Realtime.Common.Toolkit;

namespace Realtime.AutoCAD.Toolkit
{
    public static class OverkillTools
    {
        [CommandMethod("MYOVERKILL")]
        public static void MyOverkill()
        {
            Autodesk.AutoCAD.EditorInput.Editor ed = AcAp.DocumentManager.MdiActiveDocument.Editor;

            // The "." prefix forces the built-in command, "_" uses the English name, and "-" runs
            // the command-line form. The two empty strings press Enter to accept the defaults.
            ed.Command("._-OVERKILL", "_ALL", "", "");
        }
    }
}
