using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using RevitAddinCSProject;

using Realtime.Common.Forms;
using Realtime.Common.Resources;
using Realtime.Common.Toolkit;

using CommandAction = Realtime.Common.Resources.Enums.CommandAction;
using DocumentInfoOptions = Realtime.Common.Resources.Enums.DocumentInfoOptions;

namespace Realtime.Revit.Toolkit
{
    public partial class FamilyLibraryOptionForm : System.Windows.Forms.Form
    {
        #region Class Members
        //---- Static (Common) fields
        public static bool m_OverwriteExisting;

        //---- Temp fields used between the dialog and the process
        string m_strFolderNameBrowse = string.Empty;

        private UIApplication m_uiApp;
        private Document m_doc;
        private string m_strLogFileNameFull = string.Empty;
        #endregion

        #region Class Constructor
        /// <summary>
        /// Builds the dialog for the active document of the given application. All later processing
        /// that does not open other project files works on the document captured here.
        /// </summary>
        public FamilyLibraryOptionForm(UIApplication puiApp)
        {
            //---- Basic form setup
            this.InitializeComponent();

            m_uiApp = puiApp;
            // Captured once, so switching the active document while the dialog is open does not
            // change the project that is imported into or exported from.
            m_doc = puiApp.ActiveUIDocument.Document;

            //---- Setup logging system
            m_strLogFileNameFull = UserLogTools
                .GetLogFileNameFull(m_doc, true,
                "FamilyLibrary", "_", ".csv");

            // Saved control state is restored before the option-dependent labels are set, so the
            // labels and enabled states match the restored Import/Export choice rather than the
            // designer defaults.
            SetupForm();
            SetupFormDataOptions();

            // Reset after the restore so that a saved debug or command-line state is never carried
            // into a new session; the controls start hidden and only Ctrl+double-click shows them.
            chkDisplayDebugMessages.Checked = false;
            chkCommandLineMessages.Checked = false;
            chkDisplayDebugMessages.Visible = false;
            chkCommandLineMessages.Visible = false;
            // Stays hidden until a run has actually written the log file.
            cmdLogFileOpen.Visible = false;
        }
        //---- End of Constructor method
        #endregion

        #region Form Setup
        private bool SetupForm()
        {
            //---- Initialise function result
            bool blnResult = true;

            // A missing state file is not an error: the form simply keeps its defaults.
            try
            {
                //---- Set the title from Assembly Attributes
                this.Text = AssemblyInfo.GetFormTitle("Family");

                //---- Set the static paths
                string lstrFormFileNameFull = FileTools
                    .GetWinFormStateFileNameFull("Revit",
                    ApplicationInfo.GetVersionYear(), this.Name);

                //---- Get any saved values
                if (System.IO.File.Exists(lstrFormFileNameFull))
                {
                    //---- Send the serialise filename to the dialog 
                    //---- and update the display
                    Realtime.Common.Forms.FormSerialisor.Deserialise(
                        (Control)this,lstrFormFileNameFull);
                }
            }
            catch (Exception ex)
            {
                //---- Trap any error
                SimpleLogger.SimpleLog.Log(ex, true);
                blnResult = false;
            }
            // The constructor ignores this result, so a failed restore never stops the dialog from
            // opening.
            return blnResult;
        }
        /// <summary>
        /// Relabels the shared folder controls for the selected mode. Import reads .rfa files from
        /// the folder; Export writes into it by category; Batch reads .rvt files from it and writes
        /// beside each project.
        /// </summary>
        private void SetupFormDataOptions()
        {
            //---- Set up form for currently selected options
            if (optImportData.Checked)
            {
                //---- Update dialog for Folder Import options
                cmdProcess.Text = "Import";
                grpSourceFolderName.Text = "Family Files Source";
                // Subfolder search only has meaning when files are read from the folder, so it is
                // disabled for single-project export.
                chkSubfolders.Enabled = true;
                // Import never writes files, so the export subfolder group is disabled.
                grpSubFolderName.Enabled = false;
                grpSubFolderName.Text = "Export Subfolder";
                lblDataMessage.Text = "Import a Family Library to localise the project";
                lblDataMessage.Visible = true;
            }
            else if (optExportData.Checked)
            {
                //---- Update dialog for Folder Export options
                cmdProcess.Text = "Export";
                grpSourceFolderName.Text = "Family Files Destination";
                chkSubfolders.Enabled = false;
                grpSubFolderName.Enabled = true;
                grpSubFolderName.Text = "Export Subfolder";
                lblDataMessage.Text = "Export all loaded component families to a Family Library." +
                    Environment.NewLine + Environment.NewLine +
                    "Library folders are organised by Family Category";
                lblDataMessage.Visible = true;
            }
            else if (optExportBatch.Checked)
            {
                //---- Update dialog for Folder Export options
                cmdProcess.Text = "Export";
                grpSourceFolderName.Text = "Project Files Source";
                chkSubfolders.Enabled = true;
                grpSubFolderName.Enabled = true;
                grpSubFolderName.Text = "Export Subfolder";
                lblDataMessage.Text = "Get all projects in a folder and batch export" +
                    Environment.NewLine + "all loaded component families to a Family Library." +
                    Environment.NewLine + Environment.NewLine +
                    "Library folders are organised by Family Category" +
                    Environment.NewLine + "inside each project folder";
                lblDataMessage.Visible = true;
            }
            else
            {
                // No mode selected: the subfolder group is left usable.
                grpSubFolderName.Enabled = true;
            }
        }
        /// <summary>
        /// The Close button is also the form's CancelButton, so Escape runs the same path.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            //---- Close the dialog
            this.Close();

            //---- Set the dialog result
            this.DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// Saves settings and tells the user; the Process button saves silently instead.
        /// </summary>
        private void cmdSave_Click(object sender, EventArgs e)
        {
            SaveClick(true);
        }

        //---- Process button click method
        private void cmdProcess_Click(object sender, System.EventArgs e)
        {
            // Product details are passed to the licence check; if it refuses, nothing below runs
            // and the results list is left untouched.
            string lstrProductCode = Realtime.Common.Resources.Globals.ProductCode;
            int lintProductYear = Realtime.Common.Resources.Globals.ProductYear;
            string lstrProductSerialNumber = Realtime.Common.Resources.Globals.ProductSerialNumber;

            //---- Check if a function is available for the selected cell before proceeding
            if (!Realtime.Common.Toolkit.SecurityTools.CommandProceed(
                lstrProductCode, lintProductYear, lstrProductSerialNumber,
                chkDisplayDebugMessages.Checked)) return;

            //---- Identify processing action
            CommandAction lcomAction;
            // Maps the radio choice onto a command action. Batch export uses the Process action,
            // which ProcessClick and IsInputValid treat as the multi-project case.
            if (optImportData.Checked)
            {
                lcomAction = Realtime.Common.Resources.Enums.CommandAction.FamilyLibrary_Import;
            }
            else if (optExportData.Checked)
            {
                lcomAction = Realtime.Common.Resources.Enums.CommandAction.FamilyLibrary_Export;
            }
            else if (optExportBatch.Checked)
            {
                lcomAction = Realtime.Common.Resources.Enums.CommandAction.FamilyLibrary_Process;
            }
            else
            {
                //---- Invalid choice left as default
                lcomAction = Realtime.Common.Resources.Enums.CommandAction.Invalid;
            }

            //---- Clear any previous results
            lsvResults.Items.Clear();

            // The mode description shares the results area, so it is hidden before results are
            // added.
            lblDataMessage.Visible = false;

            //---- Save the settings
            SaveClick(false);

            //---- Run the process
            ProcessClick(m_doc, lcomAction, chkLogResults.Checked);
        }
        /// <summary>
        /// Help button handler; the button itself is hidden in the designer.
        /// </summary>
        private void cmdHelp_Click(object sender, EventArgs e)
        {
            HelpTools.HelpClick(Realtime.Common.Resources.Enums.HelpFileType.UserManualHtml);
        }
        /// <summary>
        /// Shows the folder picker. The chosen path is also kept in a field so unticking "Same As
        /// Current" can return to it.
        /// </summary>
        private void cmdFolderMainBrowse_Click(object sender, EventArgs e)
        {
            //---- Get the current folder name
            string lstrFolderNameInitial = txtFolderNameMain.Text;

            //---- Run the browse function
            string lstBrowse = FolderBrowseClick(lstrFolderNameInitial);
            // A cancelled picker returns an empty string, which replaces whatever was in the text
            // box.
            txtFolderNameMain.Text = lstBrowse;

            //---- Store the Browsed name in a class field
            m_strFolderNameBrowse = lstBrowse;
        }
        private void optImportData_CheckedChanged(object sender, EventArgs e)
        {
            //---- Update form for currently selected options
            SetupFormDataOptions();
        }
        private void optExportData_CheckedChanged(object sender, EventArgs e)
        {
            //---- Update form for currently selected options
            SetupFormDataOptions();
        }
        /// <summary>
        /// The overwrite choice is stored in a static field, so it is shared by every instance of
        /// this form. ProcessClick reads the check box directly rather than this field.
        /// </summary>
        private void chkOverwriteExistingFamilies_CheckedChanged(object sender, EventArgs e)
        {
            //---- Update form for currently selected options
            m_OverwriteExisting = chkOverwriteExisting.Checked;
        }
        private void optSubfolderTyped_CheckedChanged(object sender, EventArgs e)
        {
            //---- Update form for Current Project Name option
            SubfolderOptionClick();
        }
        private void optSubfolderNone_CheckedChanged(object sender, EventArgs e)
        {
            //---- Update form for Current Project Name option
            SubfolderOptionClick();
        }
        private void optSubfolderProject_CheckedChanged(object sender, EventArgs e)
        {
            //---- Update form for Current Project Name option
            SubfolderOptionClick();
        }
        private void optExportBatch_CheckedChanged(object sender, EventArgs e)
        {
            //---- Update form for currently selected options
            SetupFormDataOptions();
        }
        /// <summary>
        /// Ctrl+double-click on the form background shows or hides the debug check boxes, which are
        /// hidden by default.
        /// </summary>
        private void FamilyLibraryOptionForm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            //---- Toggle visibility for testing controls
            if (ModifierKeys == Keys.Control)
            {
                //---- Hide the debugging and messages controls
                UtilityLibrary.ToggleVisibility(this.chkDisplayDebugMessages);
                UtilityLibrary.ToggleVisibility(this.chkCommandLineMessages);
            }
        }
        /// <summary>
        /// Toggles the main folder between the project's own folder and the user's own choice.
        /// </summary>
        private void chkSameAsCurrent_CheckedChanged(object sender, EventArgs e)
        {
            string lstrFolderNameAlt = txtFolderNameMain.Text;
            string lstrFolderNameBrowse = m_strFolderNameBrowse;
            // Folder of the open project file; an unsaved project has an empty PathName.
            string lstrFolderNameCurrent = string.IsNullOrEmpty(m_doc.PathName)
                ? string.Empty : Path.GetDirectoryName(m_doc.PathName);

            if (chkSameAsCurrent.Checked == true)
            {
                txtFolderNameMain.Text = lstrFolderNameCurrent;
            }
            else
            {
                // Only when the box still shows the project folder is it replaced by the last
                // browsed folder; a path typed by hand since then is kept as it is.
                if (lstrFolderNameAlt == lstrFolderNameCurrent)
                {
                    txtFolderNameMain.Text = lstrFolderNameBrowse;
                }
                else
                {
                    txtFolderNameMain.Text = lstrFolderNameAlt;
                }
            }
        }
        #endregion

        #region Button Methods
        /// <summary>
        /// Opens a folder picker starting at the given folder and returns the chosen path, or an
        /// empty string if the user cancels.
        /// </summary>
        private string FolderBrowseClick(string pstrInitialDirectory)
        {
            string lstrBrowseResult = string.Empty;
            string lstrBrowseFolderInit = pstrInitialDirectory;

            //---- Use Windows default MyDocuments folder if one doesn't exist in the form
            if (lstrBrowseFolderInit == string.Empty)
            {
                lstrBrowseFolderInit = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            //---- Create the Form object
            FolderSelectDialog lfolBrowse = new FolderSelectDialog();
            lfolBrowse.Title = "Revit Family Library Folder";
            lfolBrowse.InitialDirectory = lstrBrowseFolderInit;

            //---- Run the dialog and retieve the result
            if (lfolBrowse.ShowDialog(System.IntPtr.Zero))
            {
                lstrBrowseResult = lfolBrowse.FileName;
            }

            return lstrBrowseResult;
        }
        /// <summary>
        /// Writes every control's state to a per-Revit-year state file, so installs of different
        /// Revit years keep separate settings. Returns false if writing throws; the error is
        /// logged.
        /// </summary>
        private bool SaveClick(bool pblnShowSaveMsg)
        {
            //---- Initialise return
            bool lblnResult = false;

            //---- Set the serialisation filepath and name
            string lstrFormName = this.Name;
            //---- Fix the Form name for dual-installations of Revit
            string lstrFormSerialiseName = FileTools
                .GetWinFormStateFileNameFull("Revit",
                ApplicationInfo.GetVersionYear(), lstrFormName);

            // Shows the state file path only when the hidden debug option is ticked.
            if (chkDisplayDebugMessages.Checked)
            {
                System.Windows.Forms.MessageBox.Show(
                    "lstrFormName = " + lstrFormName + Environment.NewLine +
                    "lstrFormSerialiseName = " + lstrFormSerialiseName);
            }

            //---- Save the settings using Form serialise
            try
            {
                FormSerialisor.Serialise((Control)this, lstrFormSerialiseName);

                //---- Display user information
                if (pblnShowSaveMsg)
                {
                    MessageBox.Show("Settings saved", "Realtime Toolkit");
                }
                lblnResult = true;
            }
            catch (Exception ex)
            {
                //---- Trap any error
                SimpleLogger.SimpleLog.Log(ex, true);
            }
            return lblnResult;
        }
        /// <summary>
        /// Sets the export subfolder text from the chosen option: the project file name without
        /// extension, nothing, or whatever the user types.
        /// </summary>
        private void SubfolderOptionClick()
        {
            //---- Update subfolder files location
            if (optSubfolderProject.Checked)
            {
                //---- Get the current filename contents
                txtFolderNameSub.Text = Path.GetFileNameWithoutExtension(m_doc.PathName);
                // The text is derived from the project name, so editing is disabled to keep it in
                // step with that name.
                txtFolderNameSub.Enabled = false;
            }
            else if (optSubfolderNone.Checked)
            {
                //---- No subfolder name
                txtFolderNameSub.Text = string.Empty;
                txtFolderNameSub.Enabled = false;
            }
            else if (optSubfolderTyped.Checked)
            {
                //---- Allow the subfolder name to be typed
                txtFolderNameSub.Enabled = true;
            }
            else
            {
                //---- Cater for any other choice
                txtFolderNameSub.Text = string.Empty;
                txtFolderNameSub.Enabled = true;
            }
        }
        /// <summary>
        /// Validates the inputs, then runs import, single export or batch export, shows a summary
        /// and optionally appends a log. Returns Cancelled only when a run was stopped from the
        /// progress form; invalid input returns Succeeded after showing the reason.
        /// </summary>
        private Result ProcessClick(Document pDoc,
            CommandAction pcomAction, bool pblnLogResults)
        {
            //---- Initialise return parameter
            Result lResult = Result.Succeeded;

            string lstrProjPath = pDoc.PathName;
            string lstrLogFileText = string.Empty;

            //---- Setup logging system
            DateTime ldatStart = System.DateTime.Now;

            // First header line of the log entry for this run; it identifies the project the
            // dialog was opened from, even in batch mode.
            string lstrMsgLogFileHeader = "RevitPathName=" + pDoc.PathName;

            //---- Count of processed families
            int lintProgressCount = 0;

            //---- Get the folder options
            bool lblnCheckSubfolders = UtilityLibrary.
                CheckStateToBoolean(chkSubfolders.CheckState);
            bool lblnOverwriteExisting = UtilityLibrary.
                CheckStateToBoolean(chkOverwriteExisting.CheckState);

            //---- Get the folder names
            string lstrFolderNameMain = txtFolderNameMain.Text;
            // An empty subfolder makes Path.Combine return the main folder unchanged, for example
            // "C:\Lib" plus "" gives "C:\Lib".
            string lstrFolderNameSub = txtFolderNameSub.Text;
            string lstrFolderNameProcess = string.Empty;

            string lstrMessage = string.Empty;

            // On success the message is empty; on failure it holds the reason shown below and
            // nothing is processed.
            if (IsInputValid(pDoc, pcomAction, out lstrMessage))
            {
                //---- Hide no data message
                lblDataMessage.Visible = false;

                //---- Gather all source family files for Import
                List<string> larrFamiliesLoadList = new List<string>();

                // The same name filter as in IsInputValid is applied again here, so the list
                // loaded matches the list that was checked.
                if (pcomAction == CommandAction.FamilyLibrary_Import)
                {
                    //---- Process all source family files for Import
                    foreach (string lstrSourceFile in FileTools
                        .ListAllFiles(lstrFolderNameMain, "*.rfa", lblnCheckSubfolders))
                    {
                        //---- Filter the name
                        if (Path.GetFileNameWithoutExtension(lstrSourceFile)
                            .FilterPass(txtFilterName.Text,
                            chkFilterNameMatchCase.Checked))
                        {
                            //---- Add to the list for import
                            try
                            {
                                larrFamiliesLoadList.Add(lstrSourceFile);
                            }
                            //---- Fail silently
                            catch { }
                        }
                    }

                    // Import does not write files; the combined folder is passed only to keep the
                    // call the same as for export.
                    lstrFolderNameProcess = Path.Combine(lstrFolderNameMain,
                        lstrFolderNameSub);

                    //---- Create transaction and process
                    lResult = FamilyLibraryProcess(pDoc, pcomAction,
                        lblnOverwriteExisting,
                        larrFamiliesLoadList, lstrFolderNameProcess,
                        ref lstrLogFileText, ref lintProgressCount);

                }
                else if (pcomAction == CommandAction.FamilyLibrary_Process)
                {
                    //---- Process all source Revit project files for Export

                    //---- Add current project to for export
                    string lstrProjExportPath = Path.GetFileName(pDoc.PathName);

                    //---- Search selected folder for all Revit documents
                    SearchOption lcolSearchOption = SearchOption.TopDirectoryOnly;
                    // The subfolder option only widens the .rvt search; output still goes beside
                    // each project file found.
                    if (lblnCheckSubfolders)
                    {
                        lcolSearchOption = SearchOption.AllDirectories;
                    }
                    // Every .rvt found is opened in turn; IsInputValid has already refused folders
                    // that contain the open project itself.
                    string[] lstrArrFiles = Directory.GetFiles(lstrFolderNameMain,
                        "*.rvt", lcolSearchOption);

                    if (lstrArrFiles.Count() > 0)
                    {
                        foreach (string lstrProjPathLocal in lstrArrFiles)
                        {
                            //---- Cancel any further processing
                            if (lResult == Result.Cancelled) break;

                            //---- Open and process Revit project data file
                            Document ldocFamilies = null;
                            try
                            {
                                ldocFamilies =
                                    m_uiApp.Application.OpenDocumentFile(lstrProjPathLocal);

                                //---- Export output
                                lstrFolderNameProcess = Path.Combine(
                                    Path.GetDirectoryName(lstrProjPathLocal), 
                                    lstrFolderNameSub);

                                //---- Create transaction and process
                                lResult = FamilyLibraryProcess(ldocFamilies, pcomAction,
                                    lblnOverwriteExisting,
                                    larrFamiliesLoadList, lstrFolderNameProcess,
                                    ref lstrLogFileText, ref lintProgressCount);
                            }
                            catch (Exception ex)
                            {
                                //---- Trap any error
                                SimpleLogger.SimpleLog.Log(ex, true);
                            }
                            finally
                            {
                                //---- Leave the examination as unchanged
                                if (ldocFamilies != null) ldocFamilies.Close(false);
                            }
                        }
                        //---- Callout the series
                        lstrMessage = "[" + lstrArrFiles.Count().ToString() + "]" +
                            " Revit project files processed" + Environment.NewLine +
                            "All loaded Families exported successfully";
                    }
                }
                else
                {
                    // Only Export reaches this branch, since Import and Process are handled above.
                    if (pcomAction == CommandAction.FamilyLibrary_Export)
                    {
                        //---- Process selected Revit project file for Export

                        //---- Add current project to for export
                        string lstrProjExportPath = Path.GetFileName(pDoc.PathName);

                        lstrFolderNameProcess = Path.Combine(lstrFolderNameMain,
                            lstrFolderNameSub);

                        //---- Create transaction and process
                        lResult = FamilyLibraryProcess(pDoc, pcomAction,
                            lblnOverwriteExisting,
                            larrFamiliesLoadList, lstrFolderNameProcess,
                            ref lstrLogFileText, ref lintProgressCount);

                        //---- Callout the series
                        lstrMessage = lstrProjExportPath + " processed" +
                            Environment.NewLine +
                            "All loaded Families exported successfully";
                    }

                    //---- Set result to ignore function
                    lResult = Result.Succeeded;
                }
            }
            else
            {
                //---- Issue any warnings
                if (lstrMessage != "")
                {
                    System.Windows.Forms.MessageBox.Show(lstrMessage, "Results");
                }

                //---- Test for exit
                return lResult;
            }

            //---- Compile success message
            string lstrProceduresTitle = "Exporter";
            // Every action other than Import is titled as export.
            if (pcomAction == CommandAction.FamilyLibrary_Import)
            {
                lstrProceduresTitle = "Importer";
            }
            string lstrProceduresMsg = "Realtime Toolkit - Family " + lstrProceduresTitle +
                Environment.NewLine + Environment.NewLine +
                "Total Families Processed: " + lintProgressCount.ToString();

            string lstrProcessTimeMsg = TimeTools.TimeSpanMessage(ldatStart, "Total time to process: ");
            string lstrUserNameMsg = "Log File Updated by " +
                                Environment.UserName.ToLower();
            string lstrDateMsg = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm");

            //---- Compile log file path
            string lstrLogFileNameMsg = m_strLogFileNameFull;
            // The summary names the log file only when logging is on.
            if (!pblnLogResults) lstrLogFileNameMsg = "No log file created";
            string lstrLogFileMsg = "Refer Log File: " + lstrLogFileNameMsg;

            //---- Compile message
            lstrMessage = lstrProceduresMsg + Environment.NewLine + Environment.NewLine +
                                lstrLogFileMsg + Environment.NewLine + Environment.NewLine +
                                lstrProcessTimeMsg;
            // The run header goes before the rows collected by FamilyLibraryProcess, so each run
            // forms one block: title, source project, time, then the CSV header and one row per
            // family.
            lstrLogFileText = lstrProceduresMsg + Environment.NewLine + Environment.NewLine +
                                lstrMsgLogFileHeader + Environment.NewLine + Environment.NewLine +
                                lstrProcessTimeMsg + Environment.NewLine + Environment.NewLine +
                                lstrLogFileText;

            //---- Save the log file
            if (pblnLogResults)
            {
                // Written with append set, so each run adds a new block to the same log file.
                FileTools.WriteTextFile(m_strLogFileNameFull, true, lstrLogFileText);

                //---- Make the log view visible
                cmdLogFileOpen.Visible = true;
            }

            //---- Final messages
            if (lstrMessage != "")
            {
                System.Windows.Forms.MessageBox.Show(lstrMessage, "Results");
            }

            //---- Function complete
            return lResult;
        }
        /// <summary>
        /// Checks that the project is saved, that the main folder is named and exists, and that the
        /// chosen mode has something to process. Stops at the first failure, which is the only
        /// message returned.
        /// </summary>
        private bool IsInputValid(Document pDoc,
            CommandAction pcomAction, out string pstrMsg)
        {
            //---- Initialise function result
            bool blnResult = true;
            string lstrMsg = string.Empty;

            //---- Get field entries for verification
            string lstrFolderNameMain = txtFolderNameMain.Text;
            string lstrFolderNameSub = txtFolderNameSub.Text;

            bool lblnCheckSubfolders = UtilityLibrary
                .CheckStateToBoolean(chkSubfolders.CheckState);

            //---- Check for error conditions
            if (pDoc.PathName == string.Empty)
            {
                lstrMsg = "Current project must be saved to continue";
                blnResult = false;
            }

            //---- Verify folder strings
            DirectoryInfo ldieFolder = null;

            if (blnResult)
            {
                //---- Check for valid directory path
                if (string.IsNullOrWhiteSpace(lstrFolderNameMain))
                {
                    lstrMsg = "Folder name is invalid: " + lstrFolderNameMain;
                    blnResult = false;
                }
                else
                {
                    try
                    {
                        // DirectoryInfo throws on illegal path characters; that is reported as an
                        // invalid name rather than let through.
                        ldieFolder = new DirectoryInfo(lstrFolderNameMain);
                    }
                    catch (Exception ex)
                    {
                        SimpleLogger.SimpleLog.Log(ex, true);
                        lstrMsg = "Folder name is invalid: " + lstrFolderNameMain;
                        blnResult = false;
                    }
                }
            }
            //---- Verify that the folder exists
            if (blnResult)
            {
                // ldieFolder is set whenever blnResult is still true here, since both earlier
                // failures clear that flag.
                if (!ldieFolder.Exists)
                {
                    lstrMsg = "Folder does not exist: " + lstrFolderNameMain +
                        Environment.NewLine + "Please select a valid folder";
                    blnResult = false;
                }
            }
            //---- Additional validity checks for Revit files
            if (blnResult)
            {
                if (pcomAction == CommandAction.FamilyLibrary_Process)
                {
                    //---- Test for the current project appearing in the selected main folder
                    string lstrProjFile = Path.GetFileName(pDoc.PathName);

                    // This search always covers subfolders, whatever the subfolder option says, so
                    // the open project anywhere below the folder stops the batch. The match is by
                    // file name only.
                    if (!Directory.EnumerateFiles(lstrFolderNameMain,
                            lstrProjFile, SearchOption.AllDirectories).Any())
                    {
                        //---- Nothing found so check for other Revit files
                        if (Directory.GetFiles(lstrFolderNameMain,
                            "*.rvt", SearchOption.AllDirectories).Count() < 1)
                        {
                            lstrMsg = "No Revit files found in folder or subfolders: " + lstrFolderNameMain;
                            blnResult = false;
                        }
                    }
                    else
                    {
                        lstrMsg = "Current Revit file cannot exist inside selected folder: " + lstrFolderNameMain;
                        blnResult = false;
                    }
                }
                else if (pcomAction == CommandAction.FamilyLibrary_Export)
                {
                    //---- NO additional directory processing
                }
                else if (pcomAction == CommandAction.FamilyLibrary_Import)
                {
                    //---- Check for source files in specified folders
                    string[] larrFiles = FileTools.
                        ListAllFiles(lstrFolderNameMain, "*.rfa", lblnCheckSubfolders);

                    // Import needs at least one .rfa whose name passes the filter; otherwise it is
                    // refused before any transaction starts.
                    List<string> larrFilesFiltered = new List<string>();

                    //---- Gather family file for Import
                    foreach (string lstrFileName in larrFiles)
                    {
                        //---- Filter the name
                        if (Path.GetFileNameWithoutExtension(lstrFileName)
                            .FilterPass(txtFilterName.Text,
                            chkFilterNameMatchCase.Checked))
                        {
                            //---- Add to the list for import
                            try
                            {
                                larrFilesFiltered.Add(lstrFileName);
                            }

                            //---- Fail silently
                            catch { }
                        }
                    }
                    //---- Check for at least one acceptable file
                    if (larrFilesFiltered.Count < 1)
                    {
                        lstrMsg = "No Revit files found in folder or subfolders: " + lstrFolderNameMain;
                        blnResult = false;
                    }
                }
            }
            //---- Return results via Refs
            pstrMsg = lstrMsg;
            return blnResult;
        }
        #endregion

        #region Family Methods
        /// <summary>
        /// Imports the given family files into pDoc, or exports every family in pDoc whose name
        /// passes the filter, each into a folder named after its category. Adds one results row and
        /// one CSV log line per family. The log text and processed count are read and written by
        /// reference so repeated batch calls continue one log and one total. Returns Cancelled if
        /// stopped from the progress form.
        /// </summary>
        public Result FamilyLibraryProcess(Document pDoc,
            CommandAction pcomAction, bool pblnOverwriteExisting,
            List<string> pFamilyLoadList,
            string pstrFolderNameExportFull,
            ref string pstrLogFileText, ref int pintObjectsProcessed)
        {
            //---- Initialise function return
            Result lResult = Result.Succeeded;

            int lintObjectsProcessed = 0;

            string lstrLogFileText = string.Empty;
            string lstrResultName = string.Empty;
            string lstrResultFileName = string.Empty;
            string lstrResultFileType = string.Empty;
            string lstrResultFileSource = string.Empty;
            string lstrResultFileDestination = string.Empty;
            string lstrResultMessage = string.Empty;
            string lstrCategoryName = string.Empty;

            #region Process Definitions
            //---- Setup log text headers
            if (pstrLogFileText == string.Empty)
            {
                lstrLogFileText = "Name,Type,Status,Source,Destination";
            }
            else
            {
                lstrLogFileText = pstrLogFileText;
            }

            //---- Setup the log parameters
            string lstrRevitModelDirectory = string.Empty;
            string lstrRevitModelName = string.Empty;

            int lintErrorCount = 0;

            // Seeded from the caller's total so the count keeps growing across batch calls.
            lintObjectsProcessed = pintObjectsProcessed;
            int lintRecordCount = 0;

            #endregion

            #region Collecting Families
            ICollection<Element> lcolFamilies =
                new List<Element>();
            ICollection<Element> lcolFiltersFamilies =
                new List<Element>();

            //---- Gather all available families
            if (pcomAction ==
                CommandAction.FamilyLibrary_Import)
            {
                //---- For import file use the array of selected families
                lintRecordCount = pFamilyLoadList.Count;
            }
            else
            {
                //---- Gather all of the families
                FilteredElementCollector lcolFamily =
                    new FilteredElementCollector(pDoc);

                ElementClassFilter lfilFamilies =
                    new ElementClassFilter(typeof(Autodesk.Revit.DB.Family));
                // Collects every Family element in the document.
                lcolFamilies = lcolFamily.WherePasses(lfilFamilies).ToElements();

                //---- Filter the collection without using Query (smart wildcard)
                if (string.IsNullOrEmpty(txtFilterName.Text))
                {
                    // An empty filter exports every family.
                    lcolFiltersFamilies = lcolFamilies;
                }
                else
                {
                    foreach (Autodesk.Revit.DB.Family lFamily in lcolFamilies)
                    {
                        lstrResultName = lstrResultFileName = ((Element)lFamily).Name;

                        //---- Filter the name to permit selective libraries
                        if (lstrResultName.FilterPass(txtFilterName.Text,
                            chkFilterNameMatchCase.Checked))
                        {
                            //---- Add the family to the collection
                            try
                            {
                                lcolFiltersFamilies.Add((Element)lFamily);
                            }
                            //---- Fail silently - no item to collect
                            catch {/* To be expected sometimes */ }
                        }
                    }
                }
                lintRecordCount = lcolFiltersFamilies.Count;
            }
            #endregion

            #region Feedback Form Initialise
            //---- Select plural for "Item" according to number of items
            string lstrItemPluralOverall = "Family";
            // The plural form is used only above one, so 0 or 1 item reads as "Family".
            if (lintRecordCount > 1)
            {
                lstrItemPluralOverall = StringTools.PluralString(lstrItemPluralOverall);
            }

            //---- Setup the global progress message
            string lstrProgressMessageOverall = "{0} of " +
                lintRecordCount.ToString() + " " + lstrItemPluralOverall + " Complete";

            //---- Initialise the overall status message
            string lstrProgressTitleOveryall = "Overall Process: ";
            string lstrProgressMessageAddOverall = " [" + Path.GetFileName(pDoc.PathName) + "]";

            //---- Select plural for "Item" according to number of items
            string lstrItemPluralCurrent = "Family";
            // Each family is one step of the current task, so the inner bar always counts to 1.
            int lintRecordCountCurrent = 1;
            if (lintRecordCountCurrent > 1)
            {
                lstrItemPluralCurrent = StringTools.PluralString(lstrItemPluralCurrent);
            }

            //---- Setup the local progress message
            string lstrProgressMessageCurrent = "{0} of " +
                lintRecordCountCurrent.ToString() + " " + lstrItemPluralCurrent;

            //---- Initialise the current status message
            string lstrProgressTitleCurrent = "Current Task: ";
            string lstrProgressMessageAddCurrent = string.Empty;
            #endregion

            using (ProgressFormMulti lfrmProgress = new ProgressFormMulti(
               lstrProgressTitleOveryall, lstrProgressMessageOverall,
               lintRecordCount, lstrProgressTitleCurrent,
               lstrProgressMessageCurrent, lintRecordCountCurrent))
            {
                //---- Setup the form
                lfrmProgress.Text = lstrProgressTitleOveryall;
                // Lets the progress form paint before the long-running work starts.
                System.Windows.Forms.Application.DoEvents();

                //---- Process the import option
                if (pcomAction == CommandAction
                    .FamilyLibrary_Import)
                {
                    //---- Use transaction to load the families
                    using (Transaction lTransaction = new Transaction(pDoc,
                        "FamilyLibraryProcess"))
                    {
                        //---- Start the mark up transaction process
                        lTransaction.Start();

                        foreach (string lFamilyFileNameFull in pFamilyLoadList)
                        {
                            //---- Add to feedback form - identify element being added
                            if (lfrmProgress.GetAbortFlag())
                            {
                                //---- Escape from the loop for the cancel flag
                                lResult = Result.Cancelled;
                                break;
                            }

                            //---- Get the family file details
                            lstrResultName = lstrResultFileName =
                                Path.GetFileNameWithoutExtension(lFamilyFileNameFull);

                            lstrResultFileType = Path.GetExtension(lFamilyFileNameFull);
                            lstrResultFileSource = Path.GetDirectoryName(lFamilyFileNameFull);

                            // The destination column shows the model name of the project being
                            // loaded into.
                            lstrResultFileDestination = DocumentInfoTools.GetRevitModelName(pDoc,
                                DocumentInfoOptions.LocalModelVersion,
                                out lstrRevitModelDirectory,
                                out lstrRevitModelName);

                            //---- Add feedback form for the current task
                            lstrProgressMessageAddCurrent = " [" + lstrResultName + "]";

                            try
                            {
                                //---- Refresh status labels for current activity
                                lfrmProgress.ResetCurrent(lstrProgressTitleCurrent,
                                    lstrProgressMessageAddCurrent);

                                //---- Update the data
                                if (File.Exists(lFamilyFileNameFull))
                                {
                                    //---- Get the target object (if it exists)
                                    Autodesk.Revit.DB.Family lFamilyTarget =
                                        FamilyTools.FindElementByName(pDoc,
                                        typeof(Autodesk.Revit.DB.Family), lstrResultName)
                                        as Autodesk.Revit.DB.Family;

                                    // An existing family is found by the file name without
                                    // extension, so a loaded family with a different name from its
                                    // file is loaded again as new.
                                    if (!(lFamilyTarget is Autodesk.Revit.DB.Family))
                                    {
                                        //---- Load the family if missing
                                        pDoc.LoadFamily(lFamilyFileNameFull);
                                        lstrResultMessage = "Import: New File";
                                    }
                                    else if (pblnOverwriteExisting)
                                    {
                                        //---- Use sample options to overwrite an existing family
                                        Autodesk.Revit.DB.Family lFamilyLoadedNAME;
                                        // Overwriting goes through the load-options overload,
                                        // which lets a family of the same name be reloaded.
                                        pDoc.LoadFamily(lFamilyFileNameFull,
                                            new SampleFamilyLoadOptions(), out lFamilyLoadedNAME);
                                        lstrResultMessage = "Import: Exists-Overwrite";
                                    }
                                    else
                                    {
                                        //---- Ignore the overwrite option by doing nothing
                                        lstrResultMessage = "Import: Exists-Skip";
                                    }
                                }

                                // Skipped families count as processed too; only thrown errors are
                                // left out of the count.
                                lintObjectsProcessed++;

                                //---- Use same code to increment after function call
                                //---- is successful rather than carried out before
                                lfrmProgress
                                    .IncrementCurrent(lstrProgressTitleCurrent,
                                        lstrProgressMessageAddCurrent);
                            }
                            catch (Exception ex)
                            {
                                //---- Ignore any errors and continue - they will be logged
                                lintErrorCount++;
                                // Only the text before the first line break is kept, so a
                                // multi-line exception fits in one CSV field and one results cell.
                                string lstrExceptionMessage = ex.Message
                                    .GetStringBeforeAfter(Environment.NewLine, true);
                                lstrResultMessage = "Import: Error-Fail-"
                                    + lstrExceptionMessage;

                                //---- Use same code to increment after function call
                                //---- is successful rather than carried out before
                                lfrmProgress
                                    .IncrementCurrent(lstrProgressTitleCurrent,
                                        lstrProgressMessageAddCurrent);
                            }

                            // The overall bar moves for every family, whether it succeeded, was
                            // skipped or failed.
                            lfrmProgress.IncrementOverall(lstrProgressTitleOveryall,
                                lstrProgressMessageAddOverall);

                            //---- Add the item to the form
                            ListViewItem lLVI = new ListViewItem(lstrResultFileName);
                            lLVI.SubItems.Add(lstrResultFileType);
                            lLVI.SubItems.Add(lstrResultMessage);
                            lLVI.SubItems.Add(lstrResultFileSource);
                            lLVI.SubItems.Add(lstrResultFileDestination);

                            //---- Add the result the scroll list for the user
                            lsvResults.Items.Add(lLVI);

                            //---- Add the result to the log file content
                            lstrLogFileText = lstrLogFileText +
                                Environment.NewLine + lstrResultFileName +
                                "," + lstrResultFileType + "," + lstrResultMessage +
                                "," + lstrResultFileSource + "," + lstrResultFileDestination;

                        }
                        //---- End the mark up transaction process
                        lTransaction.Commit();
                    }
                }
                //---- Process the export option
                else
                {
                    // Export writes files only; no transaction is needed since the project is not
                    // changed.
                    foreach (Autodesk.Revit.DB.Family lFamily in lcolFiltersFamilies)
                    {
                        //---- Add to feedback form - identify element being added
                        if (lfrmProgress.GetAbortFlag())
                        {
                            //---- Escape from the loop for the cancel flag
                            lResult = Result.Cancelled;
                            break;
                        }

                        //---- Get the family name and category
                        lstrResultName = ((Element)lFamily).Name;
                        // The category name becomes a folder name, so families group as
                        // Export\Category\Name.rfa.
                        lstrCategoryName = lFamily.FamilyCategory.Name;
                        lstrResultFileName = lstrResultName + ".rfa";

                        //---- Add constructed pathway
                        string lstrCategoryFolder = Path.Combine(
                            pstrFolderNameExportFull, lstrCategoryName);

                        //---- Process the folder and file creation
                        Directory.CreateDirectory(lstrCategoryFolder);
                        string lstrFileRFADestinationFullPath = Path.Combine(
                            lstrCategoryFolder, lstrResultFileName);

                        lstrResultFileType = Path.GetExtension(lstrResultFileName);
                        // The displayed and logged name drops the ".rfa" that was added for the
                        // path.
                        lstrResultFileName = lstrResultName;

                        //---- Compile additional data for log after processing
                        lstrResultFileSource = DocumentInfoTools.GetRevitModelName(pDoc,
                            DocumentInfoOptions.LocalModelVersion,
                            out lstrRevitModelDirectory, out lstrRevitModelName);

                        lstrResultFileDestination = lstrCategoryFolder;

                        //---- Add feedback form for the current task
                        lstrProgressMessageAddCurrent = " [" + lstrResultName + "]";

                        try
                        {
                            //---- Refresh status labels for current activity
                            lfrmProgress.ResetCurrent(lstrProgressTitleCurrent,
                                lstrProgressMessageAddCurrent);

                            //---- Select the correct procurement
                            if (File.Exists(lstrFileRFADestinationFullPath))
                            {
                                // Overwriting deletes the old file first, so SaveAs writes to a
                                // path that is free.
                                if (pblnOverwriteExisting)
                                {
                                    //---- Export the actual families
                                    File.Delete(lstrFileRFADestinationFullPath);

                                    //---- Handle exceptional condition where family is unedditable
                                    Document ldocEditFamily = pDoc
                                        .EditFamily((Family)lFamily);

                                    // The family is saved from an editing copy opened from the
                                    // project.
                                    ldocEditFamily.SaveAs(lstrFileRFADestinationFullPath);

                                    // Closed without saving: the .rfa has already been written and
                                    // the project's own family stays unchanged.
                                    ldocEditFamily.Close(false);

                                    //---- Add details to log file
                                    lstrResultMessage = "Export: Exists-Overwrite";
                                }
                                else
                                {
                                    //---- Add details to log file
                                    lstrResultMessage = "Export: Exists-Skip";
                                }
                            }
                            else //---- File does not exist
                            {
                                //---- Handle exceptional condition where family is unedditable
                                Document ldocEditFamily = pDoc
                                    .EditFamily((Family)lFamily);

                                ldocEditFamily.SaveAs(lstrFileRFADestinationFullPath);

                                ldocEditFamily.Close(false);

                                //---- Add details to log file
                                lstrResultMessage = "Export: New File";
                            }

                            // Skipped families count as processed; families that threw do not.
                            lintObjectsProcessed++;
                        }
                        catch (Exception ex)
                        {
                            //---- Ignore any errors and continue - they will be logged
                            lintErrorCount++;
                            string lstrExceptionMessage = ex.Message
                                .GetStringBeforeAfter(Environment.NewLine, true);
                            lstrResultMessage = "Export: Error-Fail-"
                                + lstrExceptionMessage;
                        }

                        //---- Add the item to the form
                        ListViewItem lLVI = new ListViewItem(lstrResultFileName);
                        lLVI.SubItems.Add(lstrResultFileType);
                        lLVI.SubItems.Add(lstrResultMessage);
                        lLVI.SubItems.Add(lstrResultFileSource);
                        lLVI.SubItems.Add(lstrResultFileDestination);

                        //---- Add the result the scroll list for the user
                        lsvResults.Items.Add(lLVI);

                        //---- Add the result to the log file content
                        lstrLogFileText = lstrLogFileText +
                            Environment.NewLine + lstrResultFileName +
                            "," + lstrResultFileType + "," + lstrResultMessage +
                            "," + lstrResultFileSource + "," + lstrResultFileDestination;

                        //---- Use same progress code
                        lfrmProgress.IncrementCurrent(
                            lstrProgressTitleCurrent, lstrProgressMessageAddCurrent);
                        lfrmProgress.IncrementOverall(lstrProgressTitleOveryall,
                            lstrProgressMessageAddOverall);

                    }
                }
                //---- Finish and close resources
                lfrmProgress.Close();
            }

            //---- Pass parameters back via ByRef
            pintObjectsProcessed = lintObjectsProcessed;
            pstrLogFileText = lstrLogFileText;

            //---- Function complete
            return lResult;
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Any state other than Unchecked shows the log path in the text, shortened to 50
        /// characters, with the full path in the tooltip.
        /// </summary>
        private void chkLogResults_CheckedChanged(object sender, EventArgs e)
        {
            if (chkLogResults.CheckState != CheckState.Unchecked)
            {
                chkLogResults.Text = StringTools.ShortenString(
                    "Log File: " + m_strLogFileNameFull, 50);
                toolTip1.SetToolTip(chkLogResults, m_strLogFileNameFull);
            }
            else
            {
                chkLogResults.Text = "Log Results";
                // Passing null clears the tooltip.
                toolTip1.SetToolTip(chkLogResults, null);
            }
        }
        /// <summary>
        /// Opens the log in Notepad. The button is shown only after a run has written the log.
        /// </summary>
        private void cmdLogFileOpen_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(m_strLogFileNameFull))
            {
                MessageBox.Show("Log file not saved. " +
                    "Please confirm settings", "Error");
                //---- Exit without any action
                return;
            }
            // The path is passed as the argument as it stands.
            ProcessStartInfo le = new ProcessStartInfo();
            le.FileName = "notepad.exe";
            le.Arguments = m_strLogFileNameFull;
            Process.Start(le);
        }
        /// <summary>
        /// F1 opens a different help file from the Help button.
        /// </summary>
        private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpTools.HelpClick(Realtime.Common.Resources.Enums.HelpFileType.RevitApiCHM);
        }

        #endregion
    }
}
