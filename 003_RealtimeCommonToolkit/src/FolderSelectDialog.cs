using System;
using System.Windows.Forms;

namespace Realtime.Common.Toolkit
{
    /// <summary>
    /// A folder picker with a title and a starting folder; FileName holds the folder chosen.
    /// </summary>
    public class FolderSelectDialog
    {
        /// <summary>The text shown above the folder tree.</summary>
        public string Title { get; set; } = string.Empty;

        /// <summary>The folder selected when the dialog opens.</summary>
        public string InitialDirectory { get; set; } = string.Empty;

        /// <summary>The folder chosen; empty until the user confirms one.</summary>
        public string FileName { get; set; } = string.Empty;

        /// <summary>
        /// Shows the dialog over the owner window (none for IntPtr.Zero); true when the user
        /// chose a folder.
        /// </summary>
        public bool ShowDialog(IntPtr pintOwnerHandle)
        {
            using (FolderBrowserDialog lDialog = new FolderBrowserDialog())
            {
                lDialog.Description = Title;
                lDialog.SelectedPath = InitialDirectory;
                lDialog.ShowNewFolderButton = true;

                NativeWindow lOwner = null;
                if (pintOwnerHandle != IntPtr.Zero)
                {
                    lOwner = new NativeWindow();
                    lOwner.AssignHandle(pintOwnerHandle);
                }

                try
                {
                    if (lDialog.ShowDialog(lOwner) != DialogResult.OK)
                        return false;
                }
                finally
                {
                    lOwner?.ReleaseHandle();
                }

                FileName = lDialog.SelectedPath;
                return true;
            }
        }
    }
}
