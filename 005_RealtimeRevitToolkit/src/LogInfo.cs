using System;

using Realtime.Common.Resources;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// The diagnostic line written to the log when the add-in has loaded.
    /// </summary>
    public static class LogInfo
    {
        /// <summary>
        /// Product, toolkit version and build, user, machine and the add-in and user folders.
        /// </summary>
        public static string GetErrorLogInfo()
        {
            return "Realtime Toolkit " + Globals.ToolkitVersion + " (" + Globals.ToolkitBuild + ")"
                + ", Product: " + Globals.ProductCode + " " + Globals.ProductYear.ToString()
                + ", User: " + Environment.UserName
                + ", Machine: " + Environment.MachineName
                + ", AddinRoot: " + Globals.FolderAddinRoot
                + ", ConfigUser: " + Globals.FolderConfigUser
                + ", DataLog: " + (Globals.RevitDataLogOn ? Globals.RevitDataLogFileName : "off");
        }
    }
}
