using System.IO;
using System.Reflection;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Where the plug-in assembly was loaded from.
    /// </summary>
    public static class AssemblyInfo
    {
        /// <summary>
        /// The folder of this DLL, ending with a backslash, so FileTools.GetDirectoryName gives the
        /// folder itself (CleanupOptionsForm opens its help file there).
        /// </summary>
        public static string GetDLLFolder()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\";
        }
    }
}
