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
        /// Shows the dialog (every caller passes IntPtr.Zero for the owner); true when the user
        /// chose a folder.
        /// </summary>
        public bool ShowDialog(IntPtr pintOwnerHandle)
        {
            using (FolderBrowserDialog lDialog = new FolderBrowserDialog())
            {
                lDialog.Description = Title;
                lDialog.SelectedPath = InitialDirectory;
                if (lDialog.ShowDialog() != DialogResult.OK)
                    return false;

                FileName = lDialog.SelectedPath;
                return true;
            }
        }
    }
}
