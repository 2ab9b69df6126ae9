/*
 * Shows a modal dialog where the user picks a Revit RVT file, checks it, and stores it as the
 * setting for later link re-pathing. The constructor fills the file box from the stored settings,
 * and browsing fills it through an open-file dialog that remembers its last choice. Save and
 * Process both run SaveClick, which checks the name with CheckRVTFile before writing it through
 * SettingsTools. Process closes the dialog with OK only after a successful save, and that is the
 * only way LinkRePathOptionsShowDialog returns true.
 */
using System;
using System.Security.AccessControl;
using System.Windows.Forms;

using Realtime.Common.Toolkit;
using Realtime.Common.Resources.Enums;

namespace Realtime.Revit.Toolkit
{
    public partial class LinkPathOptionsForm : Form
    {
        /// <summary>
        /// Builds the form for the given current file and shows it modally. Returns true only when
        /// the dialog ends with OK, which happens when Process saves successfully, and false for
        /// Close, the Escape key or a failed check.
        /// </summary>
        public static bool LinkRePathOptionsShowDialog(string pstrCurrentFileNameFull)
        {
            LinkPathOptionsForm frmLinkPathOptionsForm = new LinkPathOptionsForm(pstrCurrentFileNameFull);
            if (frmLinkPathOptionsForm.ShowDialog() == DialogResult.OK)
            {
                frmLinkPathOptionsForm.Dispose();
                return (true);
            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        /// Full path of the file open in the caller; it sets the browse dialog's start folder and
        /// is compared with the chosen file after browsing.
        /// </summary>
        string m_strCurrentFileNameFull = string.Empty;

        public LinkPathOptionsForm(string pstrCurrentFileNameFull)
        {
            InitializeComponent();

            m_strCurrentFileNameFull = pstrCurrentFileNameFull;

            string strFile = string.Empty;
            string strRVTFileName = string.Empty;

            this.Text = AssemblyInfo.GetFormTitle("Link Path Options");

            // Fills strRVTFileName through the ref argument with the previously saved RVT path, if
            // there is one.
            SettingsTools.SettingsGetRVT(ref strRVTFileName);

            bool blnLastUsedFile = false;
            // The stored file is reused only if it is non-blank, exists, and its folder grants
            // modify rights; otherwise the box starts empty.
            if (!string.IsNullOrWhiteSpace(strRVTFileName) &&
                FileTools.UserHasDirectoryAccessRights(System.IO.Path.GetDirectoryName(strRVTFileName),
                FileSystemRights.Modify) &&
                System.IO.File.Exists(strRVTFileName))
            {
                blnLastUsedFile = true;
            }

            if (blnLastUsedFile)
            {
                txtRVTFileName.Text = strRVTFileName;
            }
            else
            {
                txtRVTFileName.Text = string.Empty;
            }

            // The debug box is hidden on the form, so the debug flag that SaveClick passes on
            // stays false from the UI.
            chkDisplayDebugMessages.Checked = false;
        }

        private void cmdExit_Click(object sender, EventArgs e)
        {
            this.Close();
            // The Close button also carries DialogResult.Cancel, so both this handler and the
            // Escape key (CancelButton) end the modal dialog with Cancel.
            this.DialogResult = DialogResult.Cancel;
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            SaveClick(true);
        }

        private void cmdImportData_Click(object sender, EventArgs e)
        {
            ProcessWarningsClick();
        }

        private void cmdAbout_Click(object sender, EventArgs e)
        {
            AboutBoxShowDialog();
        }

        private void cmdHelp_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Nup, sorry, no help yet");
        }

        private void cmdRVTFileBrowse_Click(object sender, EventArgs e)
        {
            RVTFileBrowseClick(m_strCurrentFileNameFull);
        }

        /// <summary>
        /// Fills the text box only when the dialog returned a name; an empty result means the user
        /// cancelled, and the box keeps its value.
        /// </summary>
        private void RVTFileBrowseClick(string pstrCurrentFileNameFull)
        {
            string strFileLoaded
                = GetRVTFile(pstrCurrentFileNameFull);

            if (strFileLoaded != string.Empty)
            {
                txtRVTFileName.Text = strFileLoaded;

                // The comparison ignores case, so C:\Jobs\A.rvt and c:\jobs\a.RVT count as the
                // same file and the follow-up check is skipped.
                if (strFileLoaded.ToUpper() != pstrCurrentFileNameFull.ToUpper())
                {
                    RVTWorksheetCheckClick();
                }
            }
        }

        /// <summary>
        /// Opens a single-file RVT picker and returns the chosen full path, or an empty string on
        /// cancel so callers can test for it. The start folder comes from the last-used setting if
        /// that file still exists, then from the current file's folder, then from the user's
        /// Personal folder. A chosen name is saved at once as the last-used setting.
        /// </summary>
        public static string GetRVTFile(string pstrCurrentFileNameFull)
        {
            OpenFileDialog oFD = new OpenFileDialog();
            oFD.CheckFileExists = true;
            oFD.AddExtension = true;
            oFD.DefaultExt = "RVT";
            oFD.Filter = "Revit Files (*.RVT)|*.RVT";
            oFD.Multiselect = false;
            oFD.Title = "Select a Revit RVT file";

            string strFileLast = string.Empty;

            strFileLast = Realtime.Revit.Toolkit.Properties.Settings.Default.LastUsedRVTFileName;

            if (System.IO.File.Exists(strFileLast))
            {
                oFD.InitialDirectory = System.IO.Path.GetDirectoryName(strFileLast);
                oFD.FileName = strFileLast;
            }
            else
            {
                string strInitialDirectory;
                strInitialDirectory = FileTools.GetDirectoryName(pstrCurrentFileNameFull);

                if (strInitialDirectory != string.Empty)
                {
                    oFD.InitialDirectory = strInitialDirectory;
                }
                else
                {
                    oFD.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                oFD.FileName = string.Empty;
            }

            string strFileName = string.Empty;

            if (oFD.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    strFileName = oFD.FileName;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(ex,
                                    System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(),
                                    pstrCurrentFileNameFull), "Error");
                }
                finally
                {
                    // Runs even if reading the name failed, but stores only a non-empty name, so a
                    // failure keeps the previous last-used setting.
                    if (strFileName != string.Empty)
                    {
                        Properties.Settings.Default.LastUsedRVTFileName = strFileName;
                        Properties.Settings.Default.Save();
                    }
                }
            }
            else
            {
                strFileName = string.Empty;//just so we can test for it later on in the calling code...
            }

            return strFileName;
        }

        /// <summary>
        /// Saves without the confirmation message. On failure, setting DialogResult to None
        /// overrides the OK that the Process button assigns on click, so the dialog stays open for
        /// the user to correct the file.
        /// </summary>
        private void ProcessWarningsClick()
        {
            bool blnShowSaveMsg = false;

            if (SaveClick(blnShowSaveMsg))
            {
                this.Close();
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Shared by Save (message shown) and Process (no message). It checks the name in the text
        /// box and, only if the check passes, writes it to the saved settings and to the properties
        /// with the debug flag; otherwise it shows the check's message and returns false.
        /// </summary>
        private bool SaveClick(bool pblnShowSaveMsg)
        {
            string strRVTFileName = txtRVTFileName.Text;

            bool blnDisplayDebugMessages = false;

            if (chkDisplayDebugMessages.Checked)
            {
                blnDisplayDebugMessages = true;
            }

            string strCSVFixMessage = string.Empty;

            // Passing true skips the in-use test, so a file that is open elsewhere can still be
            // saved as the setting.
            if (CheckRVTFile(strRVTFileName, true, ref strCSVFixMessage))
            {
                SettingsTools.SettingsSaveRVT(strRVTFileName);                
                SettingsTools.PropertiesSetRVT(strRVTFileName, blnDisplayDebugMessages);

                if (pblnShowSaveMsg)
                {
                    MessageBox.Show("Settings saved");
                }

                return (true);
            }
            else
            {
                MessageBox.Show(strCSVFixMessage);
                return false;
            }
        }

        public static bool AboutBoxShowDialog()
        {
            return true;
        }

        private void RVTWorksheetCheckClick()
        {
            string strCSVFileName = txtRVTFileName.Text;

            string strMsg = string.Empty;
        }

        /// <summary>
        /// Checks run in order: empty name, missing file, optional in-use test, then modify rights
        /// on the containing folder. The first failure sets pstrMsg and returns false; on success
        /// pstrMsg is left unchanged.
        /// </summary>
        public static bool CheckRVTFile(string pstrRVTFileName, bool pblnIgnoreIfInUse, ref string pstrMsg)
        {
            if (pstrRVTFileName == string.Empty)
            {
                pstrMsg = "Warning file name is empty: ";
                return false;
            }
            else if (!System.IO.File.Exists(pstrRVTFileName))
            {
                pstrMsg = "Warning file does not exist: " + System.Environment.NewLine + pstrRVTFileName;
                return false;
            }
            else if (!pblnIgnoreIfInUse)
            {
                string strTmp = string.Empty;

                // strTmp receives the detail text that starts the error message when the file is
                // open or read-only.
                if (FileTools.IsFileOpenOrReadOnly(pstrRVTFileName, out strTmp))
                {
                    pstrMsg = "Error: " + strTmp + System.Environment.NewLine +
                        "Warning file is already open: " + System.Environment.NewLine +
                        pstrRVTFileName + System.Environment.NewLine +
                        "Close file and try again";
                    return false;
                }
            }

            // Reached both when the in-use test was skipped and when it passed.
            if (!FileTools.UserHasDirectoryAccessRights(System.IO.Path.GetDirectoryName(pstrRVTFileName),
                FileSystemRights.Modify))
            {
                pstrMsg = "You do not have Read-Write access to this file/folder: " + System.Environment.NewLine + pstrRVTFileName;
                return false;
            }

            return (true);
        }

        private void cmdRVTFileBrowse_Click_1(object sender, EventArgs e)
        {
            RVTFileBrowseClick(m_strCurrentFileNameFull);
        }

        /// <summary>
        /// Opens this form's help topic when the user asks for help, for example by pressing F1.
        /// </summary>
        void OnHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpTools.HelpClick(HelpFileType.HelpRepathFormLinks);
        }
    }//public partial class LinkPathOptionsForm : Form
}//namespace Realtime.Revit.Toolkit
