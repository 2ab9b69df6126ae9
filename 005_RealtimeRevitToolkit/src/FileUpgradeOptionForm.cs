/*
 * Runs a batch upgrade of Revit files from a source folder tree into a destination folder, driven
 * from a WinForms dialog hosted in Revit. Pressing Process first checks
 * SecurityTools.CommandProceed, then saves the form state and asks for confirmation.
 * FileUpgradeProcess then validates the folders, builds the chosen extensions into m_fileTypes,
 * counts candidates with GetFilesList to size the progress form, and hands off to FileUpgradeAll.
 * FileUpgradeAll walks each folder and calls FileUpgrade for every file. FileUpgrade saves Revit
 * documents into the destination or copies other files, updating the shared counters m_intSuccess
 * and m_intFailed, and every outcome becomes a results row and a CSV line that ProcessClick can
 * write to a log file.
 */
#pragma warning disable CA1416 // Validate platform compatibility

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Realtime.Common.Forms;
using Realtime.Common.Resources;
using Realtime.Common.Resources.Enums;
using Realtime.Common.Toolkit;
using SimpleLogger;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Realtime.Revit.Toolkit
{
    public partial class FileUpgradeOptionForm : Form
    {
        /// <summary>
        /// Set true the first time FileUpgradeAll descends into a subfolder. While it is false,
        /// FileUpgradeAll resets the overall progress bar on entry. Nothing in this class sets it
        /// back to false.
        /// </summary>
        bool m_blnRecursiveSubFolder;

        /// <summary>
        /// Holds the last folder picked with the source browse button, or the text restored by the
        /// constructor. chkSameAsCurrent_CheckedChanged puts this value back into the box when the
        /// current-document option is unticked.
        /// </summary>
        string m_strFolderNameSource = string.Empty;
        /// <summary>
        /// Only the constructor and the destination browse button write this field. Processing
        /// reads txtDestPath directly instead.
        /// </summary>
        string m_strFolderNameDestination = string.Empty;
        /// <summary>
        /// Full path of the CSV log, fixed once in the constructor. It is shown on the Log Results
        /// box, written after a run and opened by the log button.
        /// </summary>
        string m_strLogFileNameFull = string.Empty;

        /// <summary>
        /// Extensions to upgrade, each in lower case with its leading dot, rebuilt from the four
        /// type boxes at the start of every run. ArrayList.Contains compares with Equals, so
        /// matching is case-sensitive: a file ending ".RVT" is not treated as a chosen type.
        /// </summary>
        ArrayList m_fileTypes = new ArrayList();

        /// <summary>
        /// Candidates gathered by GetFilesList. Their count sets the maximum of the overall
        /// progress bar, and FileUpgrade searches them to decide whether a .txt file has a matching
        /// companion file.
        /// </summary>
        IList<FileInfo> m_FilesList = new List<FileInfo>();

        UIApplication m_uiApp;
        /// <summary>
        /// The document that was active when the form opened. Its path feeds the Same As Current
        /// option, the log file name and the results header.
        /// </summary>
        Autodesk.Revit.DB.Document m_doc;

        /// <summary>
        /// Per-run counters, reset in FileUpgradeProcess. Success counts every file upgraded or
        /// copied and is reported as Total Files Processed. Failed counts FileUpgrade exceptions
        /// and a destination folder that cannot be created. If both are still zero after a run, it
        /// reports that no files were found.
        /// </summary>
        int m_intSuccess;
        int m_intFailed;

        /// <summary>
        /// Describes only the file FileUpgrade is currently handling and is cleared at the start of
        /// each call. True means the file was upgraded or copied, which adds one to m_intSuccess.
        /// </summary>
        bool addInfo;

        /// <summary>
        /// Collects a message for each file whose upgrade threw. The list is only collected, and it
        /// is cleared after any run that counted a success or a failure.
        /// </summary>
        IList<string> m_strFailedFiles = new List<string>();

        /// <summary>
        /// The document opened and activated for the previous Revit file. FileUpgrade saves and
        /// closes it once the next file is active, so the last file upgraded in a run stays open in
        /// Revit.
        /// </summary>
        UIDocument m_uiPreviousDoc;

        /// <summary>
        /// Requires puiApp to have an active document, because its Document is read at once.
        /// SetupForm restores the saved control values before the two path boxes are copied into
        /// the folder fields, so those fields start with the restored paths. The debug boxes and
        /// the log button are hidden afterwards, whatever the saved state held.
        /// </summary>
        public FileUpgradeOptionForm(UIApplication puiApp)
        {
            InitializeComponent();

            m_uiApp = puiApp;
            m_doc = puiApp.ActiveUIDocument.Document;

            m_uiPreviousDoc = null;
            m_strLogFileNameFull = UserLogTools.GetLogFileNameFull(m_doc, true, "FileUpgrade", "_", ".csv");

            SetupForm();
            m_strFolderNameSource = txtSrcPath.Text;
            m_strFolderNameDestination = txtDestPath.Text;

            chkDisplayDebugMessages.Checked = false;
            chkCommandLineMessages.Checked = false;
            chkDisplayDebugMessages.Visible = false;
            chkCommandLineMessages.Visible = false;

            cmdLogFileOpen.Visible = false;
        }

        /// <summary>
        /// Sets the title, then loads the control values that SaveClick wrote to the per-version
        /// state file, if that file exists. Returns false only when either step throws; the
        /// exception is logged and the form opens with the designer defaults.
        /// </summary>
        bool SetupForm()
        {
            bool rblnRetVal = true;

            try
            {
                Text = AssemblyInfo.GetFormTitle("Upgrade");

                string lstrFormSerialiseName = FileTools.GetWinFormStateFileNameFull("Revit", ApplicationInfo.GetVersionYear(), Name);
                if (System.IO.File.Exists(lstrFormSerialiseName))
                {
                    FormSerialisor.Deserialise(this, lstrFormSerialiseName);
                }
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
                rblnRetVal = false;
            }

            return rblnRetVal;
        }

        #region "Click Events"

        /// <summary>
        /// Persists the current settings and confirms with a message; the bool result is discarded.
        /// </summary>
        private void cmdSave_Click(object sender, EventArgs e)
        {
            _ = SaveClick(true);
        }

        /// <summary>
        /// The designer hides cmdHelp, so this handler runs only if the button is made visible.
        /// </summary>
        private void cmdHelp_Click(object sender, EventArgs e)
        {
            _ = HelpTools.ShowAboutDialog();
        }

        /// <summary>
        /// Ticking fills the source box with the current document's folder, or leaves it empty if
        /// that document has never been saved. Unticking restores m_strFolderNameSource only when
        /// the box still shows the document's folder; if the user has edited the text, it is kept.
        /// Example: document in C:\Proj, last browsed C:\Lib. Ticking gives C:\Proj and unticking
        /// gives C:\Lib back, but an edited C:\Other stays as typed.
        /// </summary>
        private void chkSameAsCurrent_CheckedChanged(object sender, EventArgs e)
        {
            string lstrSrcPath = txtSrcPath.Text;
            string lstrFolderNameSource = m_strFolderNameSource;
            string lstrCurrentDocFolderName = string.IsNullOrEmpty(m_doc.PathName)
                ? string.Empty : System.IO.Path.GetDirectoryName(m_doc.PathName);

            if (chkSameAsCurrent.CheckState == CheckState.Checked)
            {
                txtSrcPath.Text = lstrCurrentDocFolderName;
            }
            else
            {
                if (lstrSrcPath == lstrCurrentDocFolderName)
                {
                    txtSrcPath.Text = lstrFolderNameSource;
                }
                else
                {
                    txtSrcPath.Text = lstrSrcPath;
                }
            }
        }

        /// <summary>
        /// Ctrl plus double-click shows or hides the two debug check boxes. ModifierKeys must equal
        /// Control exactly, so Ctrl+Shift does nothing.
        /// </summary>
        private void FileUpgradeOptionForm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                UtilityLibrary.ToggleVisibility(chkDisplayDebugMessages);
                UtilityLibrary.ToggleVisibility(chkCommandLineMessages);
            }
        }

        /// <summary>
        /// FolderBrowseClick returns an empty string when the user cancels, so cancelling clears
        /// both the box and the stored source folder.
        /// </summary>
        private void cmdSource_Click(object sender, System.EventArgs e)
        {
            string lstrInitialDirectory = txtSrcPath.Text;
            string lstrFolderName = FolderBrowseClick(lstrInitialDirectory);
            txtSrcPath.Text = lstrFolderName;
            m_strFolderNameSource = lstrFolderName;
        }

        /// <summary>
        /// Works like the source button: a cancelled browse empties the destination box.
        /// </summary>
        private void cmdDestination_Click(object sender, System.EventArgs e)
        {
            string lstrInitialDirectory = txtDestPath.Text;
            string lstrFolderName = FolderBrowseClick(lstrInitialDirectory);
            txtDestPath.Text = lstrFolderName;
            m_strFolderNameDestination = lstrFolderName;
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Close();
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// If SecurityTools.CommandProceed returns false, nothing is saved or processed. Otherwise
        /// the settings are saved without a message, and ProcessClick then asks for confirmation
        /// before doing the work.
        /// </summary>
        private void cmdProcess_Click(object sender, System.EventArgs e)
        {
            int intProductYear = Realtime.Common.Resources.Globals.ProductYear;
            string lstrProductCode = Realtime.Common.Resources.Globals.ProductCode;
            string lstrProductSerialNumber = Realtime.Common.Resources.Globals.ProductSerialNumber;
            if (!SecurityTools.CommandProceed(lstrProductCode, intProductYear, lstrProductSerialNumber, chkDisplayDebugMessages.Checked))
            {
                return;
            }
            _ = SaveClick(false);
            _ = ProcessClick(m_doc, chkLogResults.Checked);
        }

        /// <summary>
        /// Opens a folder picker at the given folder, or at the user's Documents folder when the
        /// given path is empty. Returns the chosen folder, or an empty string if the dialog is
        /// cancelled. The owner handle passed is zero.
        /// </summary>
        string FolderBrowseClick(string pstrInitialDirectory)
        {
            string lstrRetVal = string.Empty;
            string lstrInitialDirectory = pstrInitialDirectory;

            if (lstrInitialDirectory == string.Empty)
            {
                lstrInitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            var fileBrowser = new FolderSelectDialog
            {
                Title = "Revit File Folder",
                InitialDirectory = lstrInitialDirectory
            };

            if (fileBrowser.ShowDialog(IntPtr.Zero))
            {
                lstrRetVal = fileBrowser.FileName;
            }

            return lstrRetVal;
        }

        /// <summary>
        /// Returns Failed at once if the user answers No. After a successful run it puts a summary,
        /// the current document path and the elapsed time in front of the CSV lines, writes them to
        /// the log when asked, and shows the summary. When input is invalid, FileUpgradeProcess has
        /// already shown its own message and no summary appears.
        /// </summary>
        Result ProcessClick(Autodesk.Revit.DB.Document pDoc, bool pblnLogResults)
        {
            Result lmwmRetVal = Result.Failed;

            if (MessageBox.Show("Do you wish to upgrade all Revit files as selected?", "Help", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                return lmwmRetVal;
            }

            string lstrCurrentDocFolderName = pDoc.PathName;
            string lstrResults = string.Empty;
            DateTime ldtStartTime = DateTime.Now;
            string lstrFolderNameSource = string.Empty;

            string lstrCurrentDoc = "RevitPathName=" + pDoc.PathName;

            int intObjectsProcessed = 0;
            bool lblnSubFolders;

            lblnSubFolders = UtilityLibrary.CheckStateToBoolean(chkSubfolders.CheckState);

            bool lblnOverwrite;
            lblnOverwrite = UtilityLibrary.CheckStateToBoolean(chkOverwriteExisting.CheckState);

            // lstrResults comes back as the CSV header plus one line per file; intObjectsProcessed
            // is the final m_intSuccess.
            lmwmRetVal = FileUpgradeProcess(pDoc, lblnSubFolders, lblnOverwrite, out lstrResults, out intObjectsProcessed);

            if (lmwmRetVal == Result.Succeeded)
            {
                string lstrMsgSummary;
                string lstrMsgTotal;
                string lstrMsgTime;
                string lstrMsg;

                lstrMsgSummary = "Realtime Toolkit - File Upgrader" + Environment.NewLine + Environment.NewLine + "Total Files Processed: " + intObjectsProcessed.ToString();

                lstrMsgTime = TimeTools.TimeSpanMessage(ldtStartTime, "Total time to process: ");
                string lstrLogUser = Environment.UserName.ToLower();
                string lstrLogDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                lstrMsgTotal = $"Refer Log File: {(pblnLogResults ? m_strLogFileNameFull : "No log file created")}";
                lstrMsg = lstrMsgSummary + Environment.NewLine + Environment.NewLine + lstrMsgTotal + Environment.NewLine + Environment.NewLine + lstrMsgTime;
                lstrResults = lstrMsgSummary + Environment.NewLine + Environment.NewLine + lstrCurrentDoc + Environment.NewLine + Environment.NewLine + lstrMsgTime + Environment.NewLine + Environment.NewLine + lstrResults;

                if (pblnLogResults)
                {
                    // The log button stays hidden until a log has been written during this session
                    // of the form.
                    FileTools.WriteTextFile(m_strLogFileNameFull, true, lstrResults);
                    cmdLogFileOpen.Visible = true;
                }

                // At this point lstrMsg always holds the summary, so the Results box appears after
                // every successful run.
                if (lstrMsg != "")
                {
                    _ = MessageBox.Show(lstrMsg, "Results");
                }
            }

            return lmwmRetVal;
        }

        /// <summary>
        /// Serialises the form's control state to the same per-version file, named after the form,
        /// that SetupForm reads. Returns true only when the write succeeds; errors are logged but
        /// not shown to the user.
        /// </summary>
        bool SaveClick(bool pblnShowSaveMsg)
        {
            bool blnRetVal = false;

            string lstrFormName = Name;
            string lstrFormSerialiseName = FileTools.GetWinFormStateFileNameFull("Revit", ApplicationInfo.GetVersionYear(), lstrFormName);

            if (chkDisplayDebugMessages.Checked)
            {
                _ = MessageBox.Show("lstrFormName = " + lstrFormName + Environment.NewLine + "lstrFormSerialiseName = " + lstrFormSerialiseName);
            }

            try
            {
                FormSerialisor.Serialise(this, lstrFormSerialiseName);
                if (pblnShowSaveMsg)
                {
                    _ = MessageBox.Show("Settings saved", "Realtime Toolkit");
                }
                blnRetVal = true;
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }

            return blnRetVal;
        }

        #endregion

        #region "Sub and Functions"

        #region "File Folder Description"
        /// <summary>
        /// Handles one source folder against one destination folder and, when pblnSubFolders is
        /// set, recurses into each subfolder with a matching destination subfolder. Every file
        /// whose name passes the filter gets a results row and a CSV line. The log text is passed
        /// by ref, so lines from nested folders accumulate in walk order. The file type is not
        /// checked here; FileUpgrade decides whether to upgrade, copy or ignore each file.
        /// </summary>
        public void FileUpgradeAll(DirectoryInfo pdiFolderSource, DirectoryInfo pdiFolderDestination, bool pblnSubFolders, bool pblnOverwrite, ProgressFormMulti pf, string pstrCaptionOverall, string pstrCaptionCurrent, ref string pstrLogFileText)
        {
            string lstrLogFileText = pstrLogFileText + Environment.NewLine;
            string lstrFileNameNoExtension = string.Empty;
            string lstrFileType = string.Empty;
            string lstrStatus = string.Empty;
            string lstrDirectory = string.Empty;
            string lstrDestination = string.Empty;
            string lstrCaptionOverall = string.Empty;
            // The destination path, shortened to 40 characters, is shown in brackets in the
            // overall progress captions.
            string lstrDestinationShort = " [" + StringTools.ShortenString(pdiFolderDestination.FullName, 40) + "]";
            string lstrCaptionCurrent = string.Empty;

            // Processes pending window messages so the form and progress display repaint while
            // this work runs on the UI thread.
            Application.DoEvents();

            //check if destinationFolder exists, else create the folder
            try
            {
                if (!Directory.Exists(pdiFolderDestination.FullName))
                {
                    Directory.CreateDirectory(pdiFolderDestination.FullName);
                }

            }
            catch (Exception ex)
            {
                // If the destination cannot be created, the run counts one failure, logs a single
                // Unknown line with the first line of the error, warns the user, and skips this
                // folder together with all its subfolders.
                lstrFileNameNoExtension = "Unknown";
                lstrFileType = "Unknown";
                lstrDirectory = "Unknown";
                lstrDestination = pdiFolderDestination.FullName;

                string lstrError = ex.Message.GetStringBeforeAfter(Environment.NewLine, true);
                lstrStatus = "Error-Fail-" + lstrError;
                lstrLogFileText = lstrLogFileText + Environment.NewLine + lstrFileNameNoExtension + "," + lstrFileType + "," + lstrStatus + "," + lstrDirectory + "," + lstrDestination;
                m_intFailed += 1;
                pstrLogFileText = lstrLogFileText;

                _ = MessageBox.Show("Cannot create destination folder:" + Environment.NewLine + lstrDestination + Environment.NewLine + "Check access rights" + Environment.NewLine + Environment.NewLine + ex.Message, "Error");

                return;
            }

            try
            {
                // ResetOverall runs only while m_blnRecursiveSubFolder is still false, which is
                // before any subfolder has been entered.
                if (!m_blnRecursiveSubFolder)
                {
                    pf.ResetOverall(lstrCaptionOverall, lstrDestinationShort);
                }

                // GetFiles lists only this folder; its subfolders are handled by the recursion
                // further down.
                foreach (FileInfo fi in pdiFolderSource.GetFiles())
                {
                    // The progress form's abort flag ends this folder's file loop; the subfolder
                    // loop checks the flag again.
                    if (pf.GetAbortFlag())
                    {
                        break;
                    }

                    string lstrFileName = Path.GetFileNameWithoutExtension(fi.FullName);
                    lstrFileNameNoExtension = lstrFileName;

                    lstrFileType = fi.Extension;
                    lstrDirectory = fi.DirectoryName;
                    lstrDestination = pdiFolderDestination.FullName;
                    lstrCaptionCurrent = " [" + fi.Name + "]";

                    // The filter is tested against the name without its extension, reading the
                    // filter text and the Match Case box for each file.
                    if (lstrFileName.FilterPass(txtFilterName.Text, UtilityLibrary.CheckStateToBoolean(chkFilterNameMatchCase.CheckState)))
                    {

                        pf.ResetCurrent(pstrCaptionCurrent, lstrCaptionCurrent);

                        // A file whose access rules are protected is not opened. It is listed as
                        // "Error-Fail" and advances overall progress, but m_intFailed is not
                        // incremented.
                        if (!fi.GetAccessControl().AreAccessRulesProtected)
                        {
                            // Files that FileTools.IsBackupRevitFile flags are neither upgraded
                            // nor counted in overall progress.
                            if (!FileTools.IsBackupRevitFile(fi))
                                {
                                if (!FileTools.AlreadyExists(pdiFolderDestination, fi))
                                {
                                    FileUpgrade(fi, pdiFolderDestination.FullName, pblnOverwrite, out lstrStatus);
                                }
                                else
                                {
                                    // When the destination already holds the file, the row shows
                                    // "Exists-Overwrite" in place of FileUpgrade's own status.
                                    // With overwrite off, it shows "Exists-Skip" and FileUpgrade
                                    // is never called.
                                    if (pblnOverwrite)
                                    {
                                        FileUpgrade(fi, pdiFolderDestination.FullName, pblnOverwrite, out lstrStatus);
                                        lstrStatus = "Exists-Overwrite";
                                    }
                                    else
                                    {
                                        lstrStatus = "Exists-Skip";
                                    }

                                }
                                pf.IncrementOverall(pstrCaptionOverall, lstrDestinationShort);
                            }

                        }
                        else
                        {
                            lstrStatus = "Error-Fail";
                            pf.IncrementOverall(pstrCaptionOverall, lstrDestinationShort);
                        }


                        // The sub-items follow the designer's column order: Name, Type, Status,
                        // Source, Destination.
                        var lvwTemp = new ListViewItem(lstrFileNameNoExtension);
                        lvwTemp.SubItems.Add(lstrFileType);
                        lvwTemp.SubItems.Add(lstrStatus);
                        lvwTemp.SubItems.Add(lstrDirectory);
                        lvwTemp.SubItems.Add(lstrDestination);

                        lsvResults.Items.Add(lvwTemp);

                        // Fields are joined with commas as they stand, with no quoting.
                        lstrLogFileText = lstrLogFileText + Environment.NewLine + lstrFileNameNoExtension + "," + lstrFileType + "," + lstrStatus + "," + lstrDirectory + "," + lstrDestination;

                        pf.IncrementCurrent(pstrCaptionCurrent, lstrCaptionCurrent);

                    }

                }

                Application.DoEvents();

                // Deletes any files in the destination folder that FileTools.IsBackupRevitFile
                // flags, once the folder's files have been saved.
                foreach (FileInfo fi in pdiFolderDestination.GetFiles())
                {
                    if (FileTools.IsBackupRevitFile(fi))
                    {
                        File.Delete(fi.FullName);
                    }
                }

                if (pblnSubFolders)
                {
                    foreach (DirectoryInfo Dir in pdiFolderSource.GetDirectories())
                    {
                        if (pf.GetAbortFlag())
                        {
                            break;
                        }

                        // CreateSubdirectory returns the folder even when it already exists, so
                        // reruns reuse existing destination subfolders.
                        DirectoryInfo Dir1 = pdiFolderDestination.CreateSubdirectory(Dir.Name);

                        m_blnRecursiveSubFolder = true;
                        FileUpgradeAll(Dir, Dir1, pblnSubFolders, pblnOverwrite, pf, pstrCaptionOverall, pstrCaptionCurrent, ref lstrLogFileText);

                        // A destination subfolder that ends up with no files and no folders is
                        // removed, so source folders without output leave no empty copies behind.
                        if (Dir1.GetFiles().Length == 0 && Dir1.GetDirectories().Length == 0)
                        {
                            System.IO.Directory.Delete(Dir1.FullName);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Any other error stops the rest of this folder. One Unknown row records the
                // message, and overall progress advances by one.
                lstrFileNameNoExtension = "Unknown";
                lstrFileType = "Unknown";
                lstrStatus = "Error-Fail-" + ex.Message;
                lstrDirectory = "Unknown";
                lstrDestination = "Unknown";

                var lvwTemp = new ListViewItem(lstrFileNameNoExtension);
                lvwTemp.SubItems.Add(lstrFileType);
                lvwTemp.SubItems.Add(lstrStatus);
                lvwTemp.SubItems.Add(lstrDirectory);
                lvwTemp.SubItems.Add(lstrDestination);

                lsvResults.Items.Add(lvwTemp);

                lstrLogFileText = lstrLogFileText + Environment.NewLine + lstrFileNameNoExtension + "," + lstrFileType + "," + lstrStatus + "," + lstrDirectory + "," + lstrDestination;

                pf.IncrementOverall(pstrCaptionOverall, lstrDestinationShort);
            }

            // Hands back the accumulated text, including the lines added by nested calls.
            pstrLogFileText = lstrLogFileText;
        }

        /// <summary>
        /// Fills m_FilesList with the candidates used to size the progress bar. At root level it
        /// reads the folder's own files. At every level it then reads the files of each direct
        /// subfolder whose access rules are not protected, and recurses with pblnRootLevel false,
        /// so each folder's files are read once. It descends through all nested folders regardless
        /// of the Include Subfolders box. A file is kept when it passes the name filter, is not a
        /// backup, and has a chosen extension or is a matching .txt file.
        /// </summary>
        void GetFilesList(DirectoryInfo pdiFolderSource, bool pblnRootLevel)
        {
            try
            {
                if (pblnRootLevel)
                {
                    foreach (FileInfo fi in pdiFolderSource.GetFiles())
                    {
                        string lstrFileName = Path.GetFileNameWithoutExtension(fi.FullName);

                        if (lstrFileName.FilterPass(txtFilterName.Text, UtilityLibrary.CheckStateToBoolean(chkFilterNameMatchCase.CheckState)) && !FileTools.IsBackupRevitFile(fi))
                        {
                            // A .txt file is kept only when .rfa is chosen and another file in the
                            // same folder has the same name apart from the extension. Remove drops
                            // the last four characters, so "Door.txt" and "Door.rfa" both become
                            // "Door" and match.
                            if (m_fileTypes.Contains(fi.Extension) || fi.Extension.Equals(".txt"))
                            {
                                if (fi.Extension.Equals(".txt"))
                                {
                                    if (m_fileTypes.Contains(".rfa"))
                                    {
                                        foreach (FileInfo item in pdiFolderSource.GetFiles())
                                        {
                                            if (item.Name.Remove(item.Name.Length - 4, 4).Equals(fi.Name.Remove(fi.Name.Length - 4, 4)) && !(item.Extension.Equals(fi.Extension)))
                                            {
                                                m_FilesList.Add(fi);
                                                break;
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    m_FilesList.Add(fi);
                                }
                            }

                        }

                    }
                }

                foreach (DirectoryInfo Dir in pdiFolderSource.GetDirectories())
                {
                    if (!Dir.GetAccessControl().AreAccessRulesProtected)
                    {
                        foreach (FileInfo fi in Dir.GetFiles())
                        {
                            string lstrFileName = Path.GetFileNameWithoutExtension(fi.FullName);

                            if (lstrFileName.FilterPass(txtFilterName.Text, UtilityLibrary.CheckStateToBoolean(chkFilterNameMatchCase.CheckState)) && !FileTools.IsBackupRevitFile(fi))
                            {

                                if (m_fileTypes.Contains(fi.Extension) || fi.Extension.Equals(".txt"))
                                {

                                    if (fi.Extension.Equals(".txt"))
                                    {
                                        if (m_fileTypes.Contains(".rfa"))
                                        {
                                            foreach (FileInfo item in Dir.GetFiles())
                                            {
                                                if (item.Name.Remove(item.Name.Length - 4, 4).Equals(fi.Name.Remove(fi.Name.Length - 4, 4)) && !(item.Extension.Equals(fi.Extension)))
                                                {
                                                    m_FilesList.Add(fi);
                                                    break;
                                                }
                                            }

                                        }
                                    }
                                    else
                                    {
                                        m_FilesList.Add(fi);
                                    }

                                }
                            }
                        }

                        // The recursive call passes false, so Dir's own files are not read again;
                        // this loop has already read them.
                        GetFilesList(Dir, false);

                    }
                }

            }
            catch (Exception ex)
            {
                // An error is logged and ends the listing at that point; files already added
                // remain in the list.
                SimpleLog.Log(ex);
            }
        }

        /// <summary>
        /// Resets the counters, rebuilds m_fileTypes from the type boxes, and checks the paths and
        /// IsInputValid. It then lists candidates and runs FileUpgradeAll inside a progress form.
        /// Returns Succeeded whenever the input was valid, even if every file failed; invalid input
        /// shows an error and returns Failed. Both out values are set on every path.
        /// </summary>
        Result FileUpgradeProcess(Autodesk.Revit.DB.Document pDoc, bool pblnSubFolders, bool pblnOverwrite, out string pstrLogFileText, out int pintObjectsProcessed)
        {
            Result lmwmRetVal;

            lmwmRetVal = Result.Failed;
            m_intSuccess = 0;
            m_intFailed = 0;

            m_fileTypes.Clear();

            // CSV header row; FileUpgradeAll appends one line per file below it.
            string lstrLogFileText = "Name,Type,Status,Source,Destination";

            if (chkRFA.Checked)
            {
                m_fileTypes.Add(".rfa");
            }

            if (chkRVT.Checked)
            {
                m_fileTypes.Add(".rvt");
            }

            if (chkRTE.Checked)
            {
                m_fileTypes.Add(".rte");
            }

            if (chkRFT.Checked)
            {
                m_fileTypes.Add(".rft");
            }

            bool lblnIsInputValid = true;
            string lstrMsg = string.Empty;

            string lstrFolderNameSource = txtSrcPath.Text;
            string lstrFolderNameDestination = txtDestPath.Text;
            DirectoryInfo ldirSource = null;
            DirectoryInfo ldirDestination = null;

            // Empty boxes never reach DirectoryInfo, which throws on an empty path. A path that
            // DirectoryInfo rejects is logged and reported as missing.
            if (txtSrcPath.Text.Length > 0 && txtDestPath.Text.Length > 0)
            {
                try
                {
                    ldirSource = new DirectoryInfo(lstrFolderNameSource);
                    ldirDestination = new DirectoryInfo(lstrFolderNameDestination);
                }
                catch (Exception ex)
                {
                    SimpleLog.Log(ex);
                    lblnIsInputValid = false;
                }
            }
            else
            {
                lblnIsInputValid = false;
            }

            if (lblnIsInputValid)
            {
                lblnIsInputValid = IsInputValid(pDoc, ldirSource, ldirDestination, ref lstrMsg);
            }
            else
            {
                lstrMsg = "Source or Destination folders are missing" + Environment.NewLine + "Please select a valid folder";
            }


            if (!lblnIsInputValid)
            {
                _ = MessageBox.Show(lstrMsg, "Error");
            }
            else
            {
                lsvResults.Items.Clear();
                m_FilesList.Clear();

                // The year subfolder is created and written back to the text box. Saved settings
                // therefore keep the longer path, so the year is not appended again when the
                // destination already ends with the year folder.
                if (UtilityLibrary.CheckStateToBoolean(chkAppendYear.CheckState) && !string.Equals(ldirDestination.Name, ApplicationInfo.GetVersionYear(), StringComparison.OrdinalIgnoreCase))
                {
                    string LstrFolderVersion = System.IO.Path.Combine(lstrFolderNameDestination, ApplicationInfo.GetVersionYear());
                    FileTools.CreateFolderFull(LstrFolderVersion);
                    Application.DoEvents();
                    ldirDestination = new DirectoryInfo(LstrFolderVersion);
                    txtDestPath.Text = ldirDestination.FullName;
                    lstrFolderNameDestination = ldirDestination.FullName;
                }

                GetFilesList(ldirSource, true);
                // ifcCount is the overall bar's maximum. "File" becomes plural only when the count
                // is above one, for example "{0} of 5 Files Complete".
                int ifcCount = m_FilesList.Count;
                string lstrProcessObject = "File";

                if (ifcCount > 1)
                {
                    lstrProcessObject = StringTools.PluralString(lstrProcessObject);
                }

                string lstrProcessOverallTotalDetail = "{0} of " + ifcCount.ToString() + " " + lstrProcessObject + " Complete";
                string lstrProcessOverall = "Overall Process: ";
                string lstrProcessOverallFolder = " [" + StringTools.ShortenString(lstrFolderNameDestination, 40) + "]";


                // The current-task bar always has a total of one, because each file is its own
                // task.
                int idcCount = 1;

                lstrProcessObject = "File";
                if (idcCount > 1)
                {
                    lstrProcessObject = StringTools.PluralString(lstrProcessObject);
                }
                string lstrProcessCurrentTotalDetail = "{0} of " + idcCount.ToString() + " " + lstrProcessObject;
                string lstrProcessCurrent = "Current Task: ";
                string lstrProcessCurrentFolder = string.Empty;

                using (var lfrmProgress = new ProgressFormMulti(lstrProcessOverall, lstrProcessOverallTotalDetail, ifcCount, lstrProcessCurrent, lstrProcessCurrentTotalDetail, idcCount))
                {
                    //'Create destination folder and return matching file type paths
                    FileUpgradeAll(new DirectoryInfo(ldirSource.FullName), new DirectoryInfo(ldirDestination.FullName), pblnSubFolders, pblnOverwrite, lfrmProgress, lstrProcessOverall, lstrProcessCurrent, ref lstrLogFileText);

                    // Both counters are zero when nothing was upgraded, copied or failed. Listed
                    // files that were all ignored, skipped or protected still produce this
                    // message.
                    if (m_intFailed.Equals(0) && m_intSuccess.Equals(0))
                    {

                        lstrMsg = "No files of type found to upgrade";
                        _ = MessageBox.Show(lstrMsg, "Error");
                    }
                    else
                    {
                        if (m_strFailedFiles.Count > 0)
                        {
                            m_strFailedFiles.Clear();
                        }
                    }

                    lfrmProgress.Close();

                }

                lmwmRetVal = Result.Succeeded;
            }

            pintObjectsProcessed = m_intSuccess;
            pstrLogFileText = lstrLogFileText;

            return lmwmRetVal;
        }

        /// <summary>
        /// Checks in order: at least one type chosen, source exists, destination exists,
        /// destination not the source when overwriting, destination not inside the source. Only
        /// the first failure's message is returned.
        /// </summary>
        bool IsInputValid(Autodesk.Revit.DB.Document pDoc, DirectoryInfo pDirSrc, DirectoryInfo pDirDest, ref string pstrMsg)
        {
            bool lblnRetVal = true;
            string lstrMsg = string.Empty;

            if (m_fileTypes.Count == 0)
            {
                lstrMsg = "No File Types selected" + Environment.NewLine + "Please select at least one file type";
                lblnRetVal = false;
            }
            else
            {
                // Neither folder is null here, because FileUpgradeProcess calls this only after
                // both DirectoryInfo objects were built.
                if (!pDirSrc.Exists)
                {
                    lstrMsg = "Source folder does not exist" + Environment.NewLine + "Please select a valid source folder";
                    lblnRetVal = false;
                }
                else
                {
                    if (!pDirDest.Exists)
                    {
                        lstrMsg = "Destination folder does not exist" + Environment.NewLine + "Please select a valid destination folder";
                        lblnRetVal = false;
                    }
                    else
                    {
                        // The same folder is refused only when its files would be overwritten in
                        // place, that is with overwrite on and no year folder appended.
                        bool lblnYearFolderAppended = UtilityLibrary.CheckStateToBoolean(chkAppendYear.CheckState) && !string.Equals(pDirDest.Name, ApplicationInfo.GetVersionYear(), StringComparison.OrdinalIgnoreCase);
                        // TrimEnd makes "C:\A\" and "C:\A" compare equal, and the comparison
                        // ignores case.
                        if (UtilityLibrary.CheckStateToBoolean(chkOverwriteExisting.CheckState) && !lblnYearFolderAppended
                            && string.Equals(pDirSrc.FullName.TrimEnd('\\', '/'), pDirDest.FullName.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase))
                        {
                            lstrMsg = "Selected Destination folder:" + Environment.NewLine + pDirDest.Name + Environment.NewLine + "is the same as the Source folder." + Environment.NewLine + "Please select a Destination folder outside the Source folder";
                            lblnRetVal = false;
                        }
                        // This is a plain substring test on full paths. For example, source C:\A
                        // with subfolder C:\A\B rejects destination C:\A\B\Out, because it
                        // contains "C:\A\B". A destination equal to the source itself is
                        // caught by the test above instead.
                        else if (pDirSrc.EnumerateDirectories("*").Where(nestedDirs => pDirDest.FullName.Contains(nestedDirs.FullName)).Count() > 0)
                        {
                            lstrMsg = "Selected Destination folder:" + Environment.NewLine + pDirDest.Name + Environment.NewLine + "is contained in the Source folder." + Environment.NewLine + "Please select a Destination folder outside the Source folder";
                            lblnRetVal = false;
                        }
                    }

                }

            }

            pstrMsg = lstrMsg;

            return lblnRetVal;
        }

        /// <summary>
        /// Handles one file according to its extension. A chosen Revit type other than .rft is
        /// opened and activated, saved into the destination under the same name, and left open
        /// until the next file. An .rft file is opened without activation, regenerated, saved and
        /// closed. A .txt file is copied when non-Revit files are allowed or when it matches a
        /// listed file. Any other file is copied only when Copy Non-Revit Files is ticked;
        /// otherwise its status is "Ignored".
        /// </summary>
        void FileUpgrade(FileInfo pfiFileInfo, string pstrFolderNameDestination, bool pblnOverwrite, out string pstrStatus)
        {
            bool lblnFileType = false;
            string lstrStatus = string.Empty;
            addInfo = false;

            if (m_fileTypes.Contains(pfiFileInfo.Extension) || pfiFileInfo.Extension.Equals(".txt"))
            {
                try
                {
                    if (pfiFileInfo.Extension.Equals(".txt"))
                    {
                        if (chkNonRevitFiles.Checked)
                        {
                            lblnFileType = true;
                        }
                        else
                        {
                            if (m_fileTypes.Contains(".rfa"))
                            {
                                // Any listed file with the same base name and a different
                                // extension qualifies, not only a .rfa file.
                                foreach (FileInfo item in m_FilesList)
                                {
                                    if (item.Name.Remove(item.Name.Length - 4, 4).Equals(pfiFileInfo.Name.Remove(pfiFileInfo.Name.Length - 4, 4)) && !(item.Extension.Equals(pfiFileInfo.Extension)))
                                    {
                                        lblnFileType = true;
                                        break;
                                    }
                                }
                            }
                        }

                        if (lblnFileType)
                        {
                            // With overwrite off, File.Copy throws if the target exists; the catch
                            // below then records the file as a failure.
                            if (pblnOverwrite)
                            {
                                System.IO.File.Copy(pfiFileInfo.DirectoryName + "\\" + pfiFileInfo.Name, pstrFolderNameDestination + "\\" + pfiFileInfo.Name, true);
                            }
                            else
                            {
                                System.IO.File.Copy(pfiFileInfo.DirectoryName + "\\" + pfiFileInfo.Name, pstrFolderNameDestination + "\\" + pfiFileInfo.Name, false);
                            }

                            addInfo = true;
                            lstrStatus = "Copy";
                        }

                    }
                    else if (pfiFileInfo.Extension.Equals(".rft"))
                    {
                        var aDoc = m_uiApp.Application.OpenDocumentFile(pfiFileInfo.FullName);
                        string Dirpath = pstrFolderNameDestination + "\\" + pfiFileInfo.Name;

                        // The document is regenerated inside its own committed transaction before
                        // it is saved.
                        var trans = new Autodesk.Revit.DB.Transaction(aDoc, "T1");
                        trans.Start();
                        aDoc.Regenerate();
                        trans.Commit();

                        // With overwrite off, an existing target is left untouched, yet the file
                        // still reports "Upgraded" and counts as a success.
                        if (System.IO.File.Exists(Dirpath))
                        {
                            if (pblnOverwrite)
                            {
                                System.IO.File.Delete(Dirpath);
                                aDoc.SaveAs(Dirpath);
                            }
                        }

                        else
                        {
                            aDoc.SaveAs(Dirpath);
                        }

                        aDoc.Close();
                        addInfo = true;
                        lstrStatus = "Upgraded";
                    }

                    else
                    {
                        var lUidoc = m_uiApp.OpenAndActivateDocument(pfiFileInfo.FullName);
                        var aDoc = lUidoc.Document;

                        // The previous document is closed only after the new one has become
                        // active, so SaveAndClose never acts on the active document. It saves to
                        // the document's current path, which after SaveAs is the destination copy.
                        if (m_uiPreviousDoc != null)
                        {
                            m_uiPreviousDoc.SaveAndClose();
                        }

                        string Dirpath = pstrFolderNameDestination + "\\" + pfiFileInfo.Name;

                        if (System.IO.File.Exists(Dirpath))
                        {
                            if (pblnOverwrite)
                            {
                                System.IO.File.Delete(Dirpath);
                                aDoc.SaveAs(Dirpath);
                            }

                        }
                        else
                        {
                            aDoc.SaveAs(Dirpath);
                        }

                        m_uiPreviousDoc = lUidoc;
                        addInfo = true;
                        lstrStatus = "Upgraded";
                    }
                }
                catch (Exception ex)
                {
                    m_strFailedFiles.Add(pfiFileInfo.FullName + " could not be upgraded: " + ex.Message);
                    string lstrError = ex.Message.GetStringBeforeAfter(Environment.NewLine, true);
                    lstrStatus = "Error-Fail-" + lstrError;
                    m_intFailed += 1;
                }
            }
            else
            {
                // This copy runs outside the try, so a failing copy, such as an existing target
                // with overwrite off, reaches FileUpgradeAll's catch and ends that folder.
                if (chkNonRevitFiles.Checked)
                {
                    if (pblnOverwrite)
                    {
                        System.IO.File.Copy(pfiFileInfo.DirectoryName + "\\" + pfiFileInfo.Name, pstrFolderNameDestination + "\\" + pfiFileInfo.Name, true);
                    }
                    else
                    {
                        System.IO.File.Copy(pfiFileInfo.DirectoryName + "\\" + pfiFileInfo.Name, pstrFolderNameDestination + "\\" + pfiFileInfo.Name, false);
                    }

                    addInfo = true;
                    lstrStatus = "Copy";
                }
                else
                {
                    lstrStatus = "Ignored";
                }
            }

            // Only files that were upgraded or copied add to m_intSuccess; ignored files and
            // failures do not.
            if (addInfo)
            {
                m_intSuccess += 1;
            }

            pstrStatus = lstrStatus;
        }

        #endregion

        #endregion

        #region "Other Form Control Events"

        private void chkAppendYear_CheckedChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Unticked, the box shows its plain label and no tooltip. Ticked, it shows the log path
        /// cut to 50 characters, with the full path in the tooltip.
        /// </summary>
        private void chkLogResults_CheckedChanged(object sender, EventArgs e)
        {
            if (chkLogResults.CheckState == CheckState.Unchecked)
            {
                chkLogResults.Text = "Log Results";
                toolTip1.SetToolTip(chkLogResults, null);
            }
            else
            {
                chkLogResults.Text = StringTools.ShortenString($"Log File: {m_strLogFileNameFull}", 50);
                toolTip1.SetToolTip(chkLogResults, m_strLogFileNameFull);
            }
        }

        /// <summary>
        /// Opens the log in Notepad without waiting for it. The check guards only against an empty
        /// path, not against a file that has not been written yet.
        /// </summary>
        private void cmdLogFileOpen_Click(object sender, EventArgs e)
        {

            if (string.IsNullOrWhiteSpace(m_strLogFileNameFull))
            {
                _ = MessageBox.Show("Log file not saved. Please confirm settings", "Error");
                return;
            }

            _ = System.Diagnostics.Process.Start("notepad.exe", m_strLogFileNameFull);

        }

        /// <summary>
        /// Raised by F1 on the form; opens the HTML help for the upgrader.
        /// </summary>
        private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpTools.HelpClick(HelpFileType.UpgraderHtml);
        }
        #endregion
    }
}
