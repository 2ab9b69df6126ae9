using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using Realtime.Common.Resources;
using Realtime.Common.Resources.Enums;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// The About box and the help files opened from the forms' Help buttons.
    /// </summary>
    public static class HelpTools
    {
        /// <summary>
        /// Shows the product, version, build and serial number; true once it has been shown.
        /// </summary>
        public static bool ShowAboutDialog()
        {
            string lstrText = "Realtime Toolkit for Revit " + Globals.ProductYear.ToString() + Environment.NewLine
                + "Version: " + AssemblyInfo.AssemblyVersion + "  Last Build: " + AssemblyInfo.ApplicationDate + Environment.NewLine
                + "Serial: " + Globals.ProductSerialNumber + Environment.NewLine
                + "Realtime International";
            return MessageBox.Show(lstrText, "About", MessageBoxButtons.OK) == DialogResult.OK;
        }

        /// <summary>
        /// Every help topic is in the one help file of the add-in root (Globals.HelpFile).
        /// </summary>
        public static void HelpClick(HelpFileType penumHelpFileType)
        {
            OpenHelpFile(Globals.HelpFile);
        }

        /// <summary>
        /// Opens a help document of the add-in's Help folder, or the file or address given in full.
        /// </summary>
        public static void HelpClick(string pstrHelpFileName)
        {
            string lstrFile = pstrHelpFileName;
            if (!Path.IsPathRooted(lstrFile) && !lstrFile.Contains("://"))
                lstrFile = Path.Combine(Globals.FolderAddinRoot, "Help", pstrHelpFileName);
            OpenHelpFile(lstrFile);
        }

        private static void OpenHelpFile(string pstrFileName)
        {
            if (!pstrFileName.Contains("://") && !File.Exists(pstrFileName))
            {
                MessageBox.Show("Help file not found:" + Environment.NewLine + pstrFileName, "Help");
                return;
            }
            Process.Start(pstrFileName);
        }
    }
}
