using System;
using System.IO;
using System.Reflection;

using Realtime.Common.Resources;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Version and build date of this add-in, as shown in window titles and the About box.
    /// </summary>
    public static class AssemblyInfo
    {
        /// <summary>The add-in assembly's version, e.g. "1.0.0.0".</summary>
        public static string AssemblyVersion
        {
            get { return typeof(AssemblyInfo).Assembly.GetName().Version.ToString(); }
        }

        /// <summary>The date the add-in assembly was built (its file's write date), yyyy-MM-dd.</summary>
        public static string ApplicationDate
        {
            get
            {
                string lstrLocation = typeof(AssemblyInfo).Assembly.Location;
                if (string.IsNullOrEmpty(lstrLocation) || !File.Exists(lstrLocation))
                    return string.Empty;
                return File.GetLastWriteTime(lstrLocation).ToString("yyyy-MM-dd");
            }
        }

        /// <summary>
        /// A form's title: "Realtime Toolkit - Purge (2021 v1.0.0.0)".
        /// </summary>
        public static string GetFormTitle(string pstrFormName)
        {
            return "Realtime Toolkit - " + pstrFormName + " (" + Globals.ProductYear.ToString() + " v" + AssemblyVersion + ")";
        }
    }
}
