using Autodesk.AutoCAD.EditorInput;

namespace SolriVan.ApplicationServices
{
    /// <summary>
    /// Runs AutoCAD commands synchronously from code (Examples: ZOOM).
    /// </summary>
    public static class CommandLine
    {
        /// <summary>
        /// Passes the arguments to the active editor as successive command-line inputs and
        /// returns the resulting prompt status as a number.
        /// </summary>
        public static int Command(params object[] args)
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument.Editor;
            return (int)ed.Command(args);
        }
    }
}
