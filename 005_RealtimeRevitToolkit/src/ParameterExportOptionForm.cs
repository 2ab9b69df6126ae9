/*
 * Runs a Windows Forms dialog inside a Revit add-in. The dialog gathers parameter export options,
 * keeps them between sessions and exports the parameters of the active document. The constructor
 * takes the document from the active UI document and works out a CSV log path. It then restores
 * the saved control state and sets the mode captions. The Process button passes a security check
 * and saves the settings silently, then hands the document to ParameterTools. A second path runs
 * through ProcessClick, IsInputValid and ParameterExportProcess: it validates the chosen folder,
 * gathers family files or project families that pass the name filter, loads them into the document
 * or saves them as .rfa files by category, and fills the results list, a CSV log text and a
 * summary message. These methods share m_doc, m_strLogFileNameFull, m_strFolderNameBrowse and the
 * static m_OverwriteExisting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Realtime.Common.Forms;
using Realtime.Common.Resources;
using Realtime.Common.Resources.Enums;
using Realtime.Common.Toolkit;
using RevitAddinCSProject;
using SimpleLogger;
using ApplicationInfo = Realtime.Revit.Toolkit.ApplicationInfo;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Realtime.Revit.Toolkit
{
    public class ParameterExportOptionForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Static, so every instance of this form shares one value.
        /// chkOverwriteExistingFamilies_CheckedChanged writes it from the Overwrite Existing
        /// checkbox. ProcessClick reads that checkbox directly instead of this field.
        /// </summary>
        public static bool m_OverwriteExisting;
        /// <summary>
        /// Set once in the constructor from the application passed in.
        /// </summary>
        private UIApplication m_uiApp = null;
        /// <summary>
        /// The active document at construction time. Folder defaults, subfolder names, validation
        /// and every process step work against it.
        /// </summary>
        private Document m_doc = null;
        /// <summary>
        /// Owns toolTip1, which is created with this container, so Dispose releases both together.
        /// </summary>
        private IContainer components;
        private System.Windows.Forms.GroupBox grpResults;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdProcess;
        private System.Windows.Forms.GroupBox grpSourceFolderName;
        private System.Windows.Forms.Button cmdFolderMainBrowse;
        private System.Windows.Forms.TextBox txtFolderNameMain;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button cmdSave;
        private System.Windows.Forms.Button cmdHelp;
        private System.Windows.Forms.CheckBox chkIncludeValues;
        private System.Windows.Forms.CheckBox chkOverwriteExisting;
        private System.Windows.Forms.Label lblDataMessage;
        private System.Windows.Forms.CheckBox chkLogResults;
        private System.Windows.Forms.CheckBox chkSameAsCurrent;
        private System.Windows.Forms.GroupBox grpSubFolderName;
        private System.Windows.Forms.RadioButton optSubfolderTyped;
        private System.Windows.Forms.RadioButton optSubfolderNone;
        private System.Windows.Forms.RadioButton optSubfolderProject;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.GroupBox grpFilters;
        private System.Windows.Forms.CheckBox chkFilterNameMatchCase;
        private System.Windows.Forms.TextBox txtFilterName;
        private System.Windows.Forms.Label lblFilterName;
        private System.Windows.Forms.GroupBox grpImportExport;
        private System.Windows.Forms.RadioButton optExportBatch;
        private System.Windows.Forms.RadioButton optImportData;
        private System.Windows.Forms.RadioButton optExportData;
        private System.Windows.Forms.ListView lsvResults;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colType;
        private System.Windows.Forms.ColumnHeader colStatus;
        private System.Windows.Forms.ColumnHeader colSource;
        private System.Windows.Forms.ColumnHeader colDestination;
        private System.Windows.Forms.Button cmdLogFileOpen;
        private System.Windows.Forms.CheckBox chkCommandLineMessages;
        private System.Windows.Forms.CheckBox chkDisplayDebugMessages;
        /// <summary>
        /// The last folder picked through the browse button. chkSameAsCurrent_CheckedChanged puts
        /// it back when the "Same As Current" box is cleared.
        /// </summary>
        private string m_strFolderNameBrowse = string.Empty;
        /// <summary>
        /// Computed once in the constructor and kept for every run.
        /// </summary>
        private string m_strLogFileNameFull = string.Empty;

        /// <summary>
        /// Needs a UI application with an active UI document, because the document is read from
        /// ActiveUIDocument at once.
        /// </summary>
        public ParameterExportOptionForm(UIApplication puiApp)
        {
            // Must run first, since every later step reads or writes controls that it creates.
            InitializeComponent();

            this.m_uiApp = puiApp;
            this.m_doc = puiApp.ActiveUIDocument.Document;

            // Get LogFile Name
            string lstrFilePrefix = "ParameterExport";
            string lstrFileExtension = ".csv";
            // Builds the log path from the document, the "ParameterExport" prefix, the "_"
            // separator and the ".csv" extension. The log checkbox caption, the log write and the
            // open-log button all use this one value, so it does not change while the form is
            // open.
            m_strLogFileNameFull = UserLogTools.GetLogFileNameFull(m_doc, true, lstrFilePrefix, "_", lstrFileExtension);

            // Restores the saved control state before the mode captions are set, so the captions
            // match a restored radio selection.
            this.SetupForm();
            this.SetupFormDataOptions();
            // These run after the restore, so any saved debug settings are overridden and the
            // debug checkboxes start cleared and hidden. A Ctrl+double-click on the form shows
            // them again.
            this.chkDisplayDebugMessages.Checked = false;
            this.chkCommandLineMessages.Checked = false;
            this.chkDisplayDebugMessages.Visible = false;
            this.chkCommandLineMessages.Visible = false;
            this.cmdLogFileOpen.Visible = false;
        }

        /// <summary>
        /// Sets the title and loads any saved control state. Any exception is logged and false is
        /// returned. The constructor does not read the result, so a failed restore just leaves the
        /// designer defaults.
        /// </summary>
        private bool SetupForm()
        {
            bool lblnSuccess = true;
            string lstrSerialisationFileNameFull;

            try
            {
                this.Text = AssemblyInfo.GetFormTitle("Family");
                // The state file is keyed on "Revit", the version year and the form's Name.
                // SaveClick builds the same path, so what Save writes is what the next open reads.
                lstrSerialisationFileNameFull = FileTools.GetWinFormStateFileNameFull("Revit", ApplicationInfo.GetVersionYear(), this.Name);

                // On first use no state file exists, and the designer defaults stand.
                if (System.IO.File.Exists(lstrSerialisationFileNameFull))
                {
                    FormSerialisor.Deserialise(this, lstrSerialisationFileNameFull);
                }
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
                lblnSuccess = false;
            }

            return lblnSuccess;
        }

        /// <summary>
        /// Sets the Process caption, the folder group title, the subfolder group state and the help
        /// message from whichever mode radio button is checked.
        /// </summary>
        private void SetupFormDataOptions()
        {
            if (optImportData.Checked)
            {
                cmdProcess.Text = "Import";

                grpSourceFolderName.Text = "Family Files Source";
                this.chkIncludeValues.Enabled = true;
                this.grpSubFolderName.Enabled = false;
                this.grpSubFolderName.Text = "Export Subfolder";

                lblDataMessage.Text = "Import a Family Library to localise the project";
                lblDataMessage.Visible = true;
            }
            else if (optExportData.Checked)
            {
                cmdProcess.Text = "Export";

                grpSourceFolderName.Text = "Family Files Destination";
                this.chkIncludeValues.Enabled = false;
                this.grpSubFolderName.Enabled = true;
                this.grpSubFolderName.Text = "Export Subfolder";

                lblDataMessage.Text = "Export all loaded component families to a Family Library." + Environment.NewLine + Environment.NewLine +
                "Library folders are organised by Family Category";
                lblDataMessage.Visible = true;
            }
            else if (optExportBatch.Checked)
            {
                cmdProcess.Text = "Export";

                grpSourceFolderName.Text = "Project Files Source";
                this.chkIncludeValues.Enabled = true;
                this.grpSubFolderName.Enabled = true;
                this.grpSubFolderName.Text = "Export Subfolder";

                lblDataMessage.Text = "Get all projects in a folder and batch export" + Environment.NewLine +
                                      "all loaded component families to a Family Library." + Environment.NewLine + Environment.NewLine +
                                      "Library folders are organised by Family Category" + Environment.NewLine +
                                      "inside each project folder";
                lblDataMessage.Visible = true;
            }
            else
            {
                // No mode is checked. Only the subfolder group is enabled and the captions keep
                // their current text.
                this.grpSubFolderName.Enabled = true;
            }

            // Runs after every branch, so Include Values ends up enabled whatever mode is chosen,
            // including Export.
            this.chkIncludeValues.Enabled = true;
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Pressing Escape also ends up here, since the designer makes this button the form's
            // CancelButton.
            this.Close();
            this.DialogResult = DialogResult.Cancel;
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            this.SaveClick(true);
        }

        /// <summary>
        /// Entry point of the Process button. If the security check fails, it returns before the
        /// results list, the message or the saved settings are touched.
        /// </summary>
        private void cmdProcess_Click(object sender, EventArgs e)
        {
            string g = Globals.ProductCode;
            int y = Globals.ProductYear;
            string s = Globals.ProductSerialNumber;

            if (!SecurityTools.CommandProceed(g, y, s, chkDisplayDebugMessages.Checked))
            {
                return;
            }

            this.lsvResults.Items.Clear();
            lblDataMessage.Visible = false;
            // Saves the settings without a confirmation box before exporting, so the chosen
            // options persist even if the export fails.
            SaveClick(false);

            // Fixed at true, so the Include Values checkbox has no effect on this path.
            bool includeValues = true;
            string tmpFilePath;
            string tmpMsg;

            // The whole active document is handed to ParameterTools. The filter, folder and
            // subfolder fields on the form are not passed to this call.
            ParameterTools.ExportParametersToExcelATK(m_doc, includeValues, out tmpFilePath, out tmpMsg);
        }

        private void cmdHelp_Click(object sender, EventArgs e)
        {
            HelpTools.HelpClick(HelpFileType.ReadMe);
        }

        private void cmdFolderMainBrowse_Click(object sender, EventArgs e)
        {
            // FolderBrowseClick returns an empty string when the dialog is cancelled, so
            // cancelling clears both the text box and the remembered browse folder.
            string lstrCurrentFolder = this.txtFolderNameMain.Text;
            string lstrFolderNameNew = this.FolderBrowseClick(lstrCurrentFolder);
            this.txtFolderNameMain.Text = lstrFolderNameNew;
            this.m_strFolderNameBrowse = lstrFolderNameNew;
        }

        private void optImportData_CheckedChanged(object sender, EventArgs e)
        {
            // A radio switch raises CheckedChanged on both the old and the new button. This method
            // therefore runs twice, which is harmless because it reads only the current checked
            // states.
            SetupFormDataOptions();
        }

        private void optExportData_CheckedChanged(object sender, EventArgs e)
        {
            SetupFormDataOptions();
        }

        private void chkOverwriteExistingFamilies_CheckedChanged(object sender, EventArgs e)
        {
            // Copies the checkbox state into the static field shared by all form instances.
            m_OverwriteExisting = this.chkOverwriteExisting.Checked;
        }

        private void optSubfolderTyped_CheckedChanged(object sender, EventArgs e)
        {
            // The three subfolder radio handlers share this one method, which reads whichever
            // option is now checked.
            this.SubfolderOptionClick();
        }

        private void optSubfolderNone_CheckedChanged(object sender, EventArgs e)
        {
            this.SubfolderOptionClick();
        }

        private void optSubfolderProject_CheckedChanged(object sender, EventArgs e)
        {
            this.SubfolderOptionClick();
        }

        private void optExportBatch_CheckedChanged(object sender, EventArgs e)
        {
            SetupFormDataOptions();
        }

        private void ParameterExportOptionForm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Ctrl must be the only modifier held, so Ctrl+Shift+double-click does nothing. This
            // is the only code that shows the debug checkboxes again after the constructor hides
            // them.
            if (System.Windows.Forms.Control.ModifierKeys == Keys.Control)
            {
                UtilityLibrary.ToggleVisibility(this.chkDisplayDebugMessages);
                UtilityLibrary.ToggleVisibility(this.chkCommandLineMessages);
            }
        }

        /// <summary>
        /// Switches the folder box between the model's folder and the user's own choice without
        /// losing the latter.
        /// </summary>
        private void chkSameAsCurrent_CheckedChanged(object sender, EventArgs e)
        {
            string lstrFolderNameCurrent = this.txtFolderNameMain.Text;
            string lstrFolderNameBrowse = this.m_strFolderNameBrowse;
            // An unsaved document has an empty PathName, so the model folder becomes empty rather
            // than Path.GetDirectoryName being given an empty path.
            string lstrModelFolderName = string.IsNullOrEmpty(this.m_doc.PathName) ? string.Empty : Path.GetDirectoryName(this.m_doc.PathName);

            if ((this.chkSameAsCurrent.Checked))
            {
                this.txtFolderNameMain.Text = lstrModelFolderName;
            }
            else
            {
                // If the box still holds the model folder, the last browsed folder comes back. Say
                // the model is in C:\A and the last browse picked C:\B: checking sets C:\A, and
                // clearing sets C:\B again. Text the user typed while the box was checked is kept
                // as it is.
                if ((lstrFolderNameCurrent == lstrModelFolderName))
                {
                    this.txtFolderNameMain.Text = lstrFolderNameBrowse;
                }
                else
                {
                    this.txtFolderNameMain.Text = lstrFolderNameCurrent;
                }
            }
        }

        /// <summary>
        /// Returns the selected folder, or an empty string if the dialog is cancelled.
        /// </summary>
        private string FolderBrowseClick(string pstrInitialDirectory)
        {
            string lstrFolderName = string.Empty;
            string lstrFolderNameInitial = pstrInitialDirectory;

            // Only an exact empty string triggers the fallback to the user's Personal (documents)
            // folder.
            if (lstrFolderNameInitial == string.Empty)
            {
                lstrFolderNameInitial = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            FolderSelectDialog dlg = new FolderSelectDialog();
            dlg.Title = "Revit Family Library Folder";
            dlg.InitialDirectory = lstrFolderNameInitial;

            // The dialog is shown with a zero owner handle. Only a true result changes the
            // returned name.
            if (dlg.ShowDialog(System.IntPtr.Zero))
            {
                lstrFolderName = dlg.FileName;
            }

            return lstrFolderName;
        }

        /// <summary>
        /// Writes the control state to the same per-version file that SetupForm reads. The method
        /// returns true only when serialisation does not throw, and a failure is logged.
        /// </summary>
        private bool SaveClick(bool pblnShowSaveMsg)
        {
            bool lblnSuccess = false;
            string lstrFormName = this.Name;
            string lstrFormSerialiseName = FileTools.GetWinFormStateFileNameFull("Revit", ApplicationInfo.GetVersionYear(), lstrFormName);

            // Shows the form name and state path, but only when the hidden debug checkbox is
            // ticked.
            if (chkDisplayDebugMessages.Checked)
            {
                MessageBox.Show("lstrFormName = " + lstrFormName + Environment.NewLine + "lstrFormSerialiseName = " + lstrFormSerialiseName);
            }

            try
            {
                FormSerialisor.Serialise(this, lstrFormSerialiseName);

                // Only the Save button asks for the confirmation box. The Process button saves
                // silently.
                if (pblnShowSaveMsg)
                {
                    MessageBox.Show("Settings saved", "Realtime Toolkit");
                }

                lblnSuccess = true;
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }

            return lblnSuccess;
        }

        /// <summary>
        /// Fills and locks the subfolder name box according to the chosen subfolder option.
        /// </summary>
        private void SubfolderOptionClick()
        {
            if (this.optSubfolderProject.Checked)
            {
                // Takes the model file name without folder or extension: "C:\Jobs\Tower.rvt" gives
                // "Tower". An unsaved model gives an empty name.
                txtFileName.Text = Path.GetFileNameWithoutExtension(m_doc.PathName);
                txtFileName.Enabled = false;
            }
            else if ((this.optSubfolderNone.Checked))
            {
                txtFileName.Text = string.Empty;
                txtFileName.Enabled = false;
            }
            else if ((this.optSubfolderTyped.Checked))
            {
                // "As Typed" keeps whatever is in the box and lets the user edit it.
                txtFileName.Enabled = true;
            }
            else
            {
                txtFileName.Text = string.Empty;
                txtFileName.Enabled = true;
            }
        }

        /// <summary>
        /// Validates the input, runs the chosen action, then builds a summary. The summary is shown
        /// in a message box and, if logging is on, written to the log file. The returned Result is
        /// the one set by the action branch.
        /// </summary>
        private Result ProcessClick(Document pDoc, CommandAction pcomAction, bool pblnLogResults)
        {
            Result lresResult = Result.Succeeded;
            string lstrLogFileText = string.Empty;
            DateTime ldtStart = DateTime.Now;
            string lstrLogStart = "RevitPathName=" + pDoc.PathName;
            int lintObjectsProcessed = 0;

            // Get values from form
            bool lblnIncludeValues = UtilityLibrary.CheckStateToBoolean(this.chkIncludeValues.CheckState);
            bool lblnOverWriteExisting = UtilityLibrary.CheckStateToBoolean(this.chkOverwriteExisting.CheckState);
            string lstrFolderNameMain = this.txtFolderNameMain.Text;
            string lstrFileName = this.txtFileName.Text;
            string lstrFolderNameExportFull = string.Empty;
            string lstrErrorMsg = string.Empty;

            string lstrRevitFileName;

            // The first failed check's message comes back through lstrErrorMsg. Nothing is
            // processed in that case.
            if (this.IsInputValid(pDoc, pcomAction, ref lstrErrorMsg))
            {
                lblDataMessage.Visible = false;
                List<string> lstrFileList = new List<string>();

                switch (pcomAction)
                {
                    case CommandAction.Families:
                        {
                            // Collects every .rfa path under the main folder whose file name
                            // without extension passes the name filter. ListAllFiles is also
                            // passed the include-values flag as its third argument.
                            foreach (string lstrFileNameFull in FileTools.ListAllFiles(lstrFolderNameMain, "*.rfa", lblnIncludeValues))
                            {
                                if (StringToolsExtensions.FilterPass(Path.GetFileNameWithoutExtension(lstrFileNameFull), this.txtFilterName.Text, this.chkFilterNameMatchCase.Checked))
                                {
                                    try
                                    {
                                        lstrFileList.Add(lstrFileNameFull);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                            // The target folder is the main folder joined with the subfolder text.
                            // "C:\Lib" and "Tower" give "C:\Lib\Tower", and an empty subfolder
                            // name leaves just "C:\Lib".
                            lstrFolderNameExportFull = Path.Combine(lstrFolderNameMain, lstrFileName);
                            // Passes the log text and the object count by ref, so the CSV rows and
                            // the processed total come back here for the summary.
                            lresResult = this.ParameterExportProcess(pDoc, pcomAction, lblnOverWriteExisting, lstrFileList, lstrFolderNameExportFull, ref lstrLogFileText, ref lintObjectsProcessed);
                            break;
                        }
                    case CommandAction.Family:
                        {
                            lstrRevitFileName = Path.GetFileName(pDoc.PathName);
                            lstrFolderNameExportFull = Path.Combine(lstrFolderNameMain, lstrFileName);
                            
                            // Builds a UI application over the document's own application to pass
                            // to the parameter export.
                            UIApplication uiapp = new UIApplication(pDoc.Application);
                            bool result = this.chkIncludeValues.Checked;
                            string outPath = String.Empty;

                            outPath = Path.Combine(lstrFolderNameMain, lstrFileName);

                            // Shows the target path before the export starts.
                            MessageBox.Show("ProcessClick() - lstrFileName = " + outPath);

                            lresResult = ParameterTools.ExportParametersToExcel(uiapp, pDoc, result, outPath, out lstrErrorMsg);
                            // A failed export keeps its Failed result and is not reported as a success.
                            if (lresResult == Result.Succeeded)
                                lstrErrorMsg = lstrRevitFileName + " processed" + Environment.NewLine + "All loaded Families exported successfully";
                            break;
                        }

                    // Any other action does no work here but still reaches the summary and the
                    // optional log write.
                    default:
                        {
                            lresResult = Result.Succeeded;
                            break;
                        }
                }
            }
            else
            {
                if (!string.Equals(lstrErrorMsg, string.Empty))
                {
                    MessageBox.Show(lstrErrorMsg, "Results");
                }

                // Validation failed: the message, if any, has been shown and the method leaves
                // before any summary or log is written.
                return lresResult;
            }

            string lstrAction = "Exporter";

            // A Families run loads files into the model, so it is labelled "Importer". Every other
            // action is labelled "Exporter".
            if (pcomAction == CommandAction.Families)
            {
                lstrAction = "Importer";
            }

            // The total is whatever ParameterExportProcess sent back. The Family branch never
            // changes it, so its summary reads "Total Parameters Processed: 0".
            string lstrPrefixResults = "Realtime Toolkit - Parameter " + lstrAction + Environment.NewLine + Environment.NewLine +
                "Total Parameters Processed: " + lintObjectsProcessed;
            string lstrMsgDuration = TimeTools.TimeSpanMessage(ldtStart, "Total time to process: ");

            // With logging off, this text is shown in place of the stored path, which is kept for
            // later runs. The summary then reads "Refer Log File: No log file created".
            string lstrMsgSource = "Refer Log File: " + (pblnLogResults ? this.m_strLogFileNameFull : "No log file created");
            lstrErrorMsg = lstrPrefixResults + Environment.NewLine + Environment.NewLine +
           lstrMsgSource + Environment.NewLine + Environment.NewLine +
           lstrMsgDuration;
            // The log places the summary, the model path line and the duration ahead of the CSV
            // rows gathered during processing.
            lstrLogFileText = lstrPrefixResults + Environment.NewLine + Environment.NewLine +
                lstrLogStart + Environment.NewLine + Environment.NewLine +
                lstrMsgDuration + Environment.NewLine + Environment.NewLine +
                lstrLogFileText;
            
            // The log file is written and the open-log button shown only when logging was asked
            // for, so the button appears after the first logged run.
            if (pblnLogResults)
            {
                FileTools.WriteTextFile(this.m_strLogFileNameFull, true, lstrLogFileText);
                this.cmdLogFileOpen.Visible = true;
            }

            if (!string.Equals(lstrErrorMsg, string.Empty))
            {
                MessageBox.Show(lstrErrorMsg, "Results");
            }

            return lresResult;
        }

        /// <summary>
        /// Runs checks in a fixed order; each check runs only if the ones before it passed. The
        /// message of the first failure comes back through pstrMsg. On success pstrMsg is set to an
        /// empty string.
        /// </summary>
        private bool IsInputValid(Document pDoc, CommandAction pcomAction, ref string pstrMsg)
        {
            bool lblnSuccess = true;
            string lstrErrorMsg = string.Empty;
            string lstrFolderNameMain = this.txtFolderNameMain.Text;
            bool lblnIncludeValues = UtilityLibrary.CheckStateToBoolean(this.chkIncludeValues.CheckState);

            // A model that has never been saved has an empty PathName. This check comes first
            // because later steps build paths from it.
            if (string.Equals(pDoc.PathName, string.Empty))
            {
                lstrErrorMsg = "Current project must be saved to continue";
                lblnSuccess = false;
            }

            DirectoryInfo ldirExistingFolder = null;

            if (lblnSuccess)
            {
                if (string.IsNullOrWhiteSpace(lstrFolderNameMain))
                {
                    lstrErrorMsg = "Folder name is invalid: " + lstrFolderNameMain;
                    lblnSuccess = false;
                }
                else
                {
                    // DirectoryInfo rejects malformed paths by throwing. That case is logged and
                    // reported as an invalid folder name.
                    try
                    {
                        ldirExistingFolder = new DirectoryInfo(lstrFolderNameMain);
                    }
                    catch (Exception ex)
                    {
                        SimpleLog.Log(ex);
                        lstrErrorMsg = "Folder name is invalid: " + lstrFolderNameMain;
                        lblnSuccess = false;
                    }
                }
            }

            // ldirExistingFolder can be null only when an earlier check failed, and the success
            // flag guards the call.
            if (lblnSuccess && !ldirExistingFolder.Exists)
            {
                lstrErrorMsg = "Folder does not exist: " + lstrFolderNameMain + Environment.NewLine + "Please select a valid folder";
                lblnSuccess = false;
            }

            if (lblnSuccess)
            {
                switch (pcomAction)
                {
                    case CommandAction.Projects:
                        // Check for existing file with the name of the current Revit project in the source folder or subfolders
                        {
                            string lstrRevitFileName = Path.GetFileName(pDoc.PathName);

                            // Searches every subfolder for a file with the current model's file
                            // name. "Tower.rvt" anywhere under the folder, for example in an "Old"
                            // subfolder, blocks the run, whatever its folder.
                            if (Directory.EnumerateFiles(lstrFolderNameMain, lstrRevitFileName, SearchOption.AllDirectories).Any())
                            {
                                lstrErrorMsg = "Current Revit file cannot exist inside selected folder: " + lstrFolderNameMain;
                                lblnSuccess = false;
                            }
                            else if (Directory.GetFiles(lstrFolderNameMain, "*.rvt", SearchOption.AllDirectories).Count() < 1)
                            {
                                lstrErrorMsg = "No Revit files found in folder or subfolders: " + lstrFolderNameMain;
                                lblnSuccess = false;
                            }

                            break;
                        }

                    case CommandAction.Families:
                        // Check for existing files in the source folder or subfolders
                        {
                            // Repeats the file gathering and name filter that ProcessClick does,
                            // so a Families run is refused when no file passes the filter.
                            string[] larrCheckFiles = FileTools.ListAllFiles(lstrFolderNameMain, "*.rfa", lblnIncludeValues);
                            List<string> llstFiles = new List<string>();

                            foreach (string lstrFileNameFull in larrCheckFiles)
                            {
                                if (StringToolsExtensions.FilterPass(Path.GetFileNameWithoutExtension(lstrFileNameFull), this.txtFilterName.Text, this.chkFilterNameMatchCase.Checked))
                                {
                                    try
                                    {
                                        llstFiles.Add(lstrFileNameFull);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                            if (llstFiles.Count < 1)
                            {
                                lstrErrorMsg = "No Revit files found in folder or subfolders: " + lstrFolderNameMain;
                                lblnSuccess = false;
                            }

                            break;
                        }
                }
            }

            pstrMsg = lstrErrorMsg;

            return lblnSuccess;
        }

        /// <summary>
        /// Runs in two phases: it picks the objects, then processes them under a progress form.
        /// Each family adds one row to the results list and one CSV row to the log text. The count
        /// and log text passed by ref are extended, not replaced, so repeated calls add up.
        /// </summary>
        public Result ParameterExportProcess(Document pDoc, CommandAction pcomAction, bool pblnOverwriteExisting, List<string> pFamilyLoadList, string pstrFolderNameExportFull, ref string pstrLogFileText, ref int pintObjectsProcessed)
        {
            Result lresResult = Result.Succeeded;
            int lintObjectsProcessed = 0;
            string lstrLogFileText = string.Empty;
            string lstrFileName = string.Empty;
            string lstrFileNameFull = string.Empty;
            string lstrRevitFileName = string.Empty;
            string lstrObjectCategory = string.Empty;
            string lstrObjectName = string.Empty;
            string lstrModelFileNameFull = string.Empty;
            string lstrModelFileNameShort = string.Empty;

            // An empty incoming log gets the CSV header row. Non-empty text is carried on as it
            // is.
            if (string.Equals(pstrLogFileText, string.Empty))
            {
                lstrLogFileText = "Name,Type,Status,Source,Destination";
            }
            else
            {
                lstrLogFileText = pstrLogFileText;
            }

            string lstrFileNameShort = string.Empty;
            string lstrFileExtension = string.Empty;
            string lstrFolderName = string.Empty;
            string lstrSourceDetails = string.Empty;
            string lstrDestinationDetails = string.Empty;

            int lintErrorCount = 0;

            lintObjectsProcessed = pintObjectsProcessed;

            int lintObjectCount = 0;
            ICollection<Element> larrFamilies = new List<Element>();
            ICollection<Element> larrFamiliesSelected = new List<Element>();

            // A Families run counts the given file list. Any other action collects every Family
            // element in the document instead.
            switch (pcomAction)
            {
                case CommandAction.Families:
                    // Get Family File Name list
                    {
                        lintObjectCount = pFamilyLoadList.Count;
                        break;
                    }

                default:
                    // Get sorted Project Families list
                    {
                        FilteredElementCollector lfiltypCollector = new FilteredElementCollector(pDoc);
                        ElementClassFilter lelmClassFilter = new ElementClassFilter(typeof(Family));
                        larrFamilies = lfiltypCollector.WherePasses(lelmClassFilter).ToElements();

                        // An empty filter selects every family without calling the filter.
                        // Otherwise each family name is tested with the match-case setting.
                        if (string.IsNullOrEmpty(this.txtFilterName.Text))
                        {
                            larrFamiliesSelected = larrFamilies;
                        }
                        else
                        {
                            foreach (Family lfamCurrent in larrFamilies)
                            {
                                lstrFileNameShort = lstrObjectName = lfamCurrent.Name;

                                if (StringToolsExtensions.FilterPass(lstrFileNameShort, this.txtFilterName.Text, this.chkFilterNameMatchCase.Checked))
                                {
                                    try
                                    {
                                        larrFamiliesSelected.Add(lfamCurrent);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }

                        lintObjectCount = larrFamiliesSelected.Count;
                        break;
                    }
            }

            string lstrProcessName = "Family";

            // Only counts above one use StringTools.PluralString, so zero or one object keeps
            // "Family".
            if (lintObjectCount > 1)
            {
                lstrProcessName = StringTools.PluralString(lstrProcessName);
            }

            // The "{0}" placeholder is left in the text and handed to ProgressFormMulti with the
            // object count.
            string lstrOverallMessage = "{0} of " + lintObjectCount + " " + lstrProcessName + " Complete";
            string lstrOverallTitle = "Overall Process: ";
            string lstrOverallStatus = " [" + Path.GetFileName(pDoc.PathName) + "]";

            lstrProcessName = "Family";
            // The current-task bar always covers a single step per object. ResetCurrent clears it
            // before each object.
            int lintCategoryCount = 1;

            if (lintCategoryCount > 1)
            {
                lstrProcessName = StringTools.PluralString(lstrProcessName);
            }

            string lstrCurrentMessage = "{0} of " + lintCategoryCount + " " + lstrProcessName;
            string lstrCurrentTitle = "Current Task: ";
            string lstrCurrentStatus = string.Empty;

            // The using block disposes the progress form even if processing throws. DoEvents lets
            // the form paint before the loop holds the UI thread.
            using (ProgressFormMulti fmrProgress = new ProgressFormMulti(lstrOverallTitle, lstrOverallMessage, lintObjectCount, lstrCurrentTitle, lstrCurrentMessage, lintCategoryCount))
            {
                fmrProgress.Text = lstrOverallTitle;
                System.Windows.Forms.Application.DoEvents();

                switch (pcomAction)
                {
                    case CommandAction.Families:
                        {
                            // All loads share one transaction that is committed after the loop. An
                            // abort only breaks out of the loop, so the commit still keeps the
                            // families loaded before it.
                            using (Transaction lTrx = new Transaction(pDoc, "ParameterExportProcess"))
                            {
                                lTrx.Start();

                                foreach (string lstrFileNameFullCascore in pFamilyLoadList)
                                {
                                    if (fmrProgress.GetAbortFlag())
                                    {
                                        lresResult = Result.Cancelled;
                                        break;
                                    }

                                    lstrFileNameShort = Path.GetFileNameWithoutExtension(lstrFileNameFullCascore);
                                    lstrFileName = lstrFileNameShort;
                                    lstrFileExtension = Path.GetExtension(lstrFileNameFullCascore);
                                    lstrFolderName = Path.GetDirectoryName(lstrFileNameFullCascore);
                                    lstrRevitFileName = DocumentInfoTools.GetRevitModelName(pDoc, DocumentInfoOptions.FileNameShort, out lstrModelFileNameShort, out lstrModelFileNameFull);

                                    lstrCurrentStatus = " [" + lstrFileNameShort + "]";

                                    // Run Transaction to Load the Family
                                    try
                                    {
                                        fmrProgress.ResetCurrent(lstrCurrentTitle, lstrCurrentStatus);

                                        if (System.IO.File.Exists(lstrFileNameFullCascore))
                                        {
                                            // Check if the Family does not already exist
                                            if (!(FamilyTools.FindElementByName(pDoc, typeof(Family), lstrFileNameShort) is Family))
                                            {
                                                pDoc.LoadFamily(lstrFileNameFullCascore);
                                                lstrSourceDetails = "Import: New File";
                                            }
                                            else if (pblnOverwriteExisting)
                                            {
                                                Family lfamLoaded;

                                                // The SampleFamilyLoadOptions is used to re-load the family into the Document.
                                                pDoc.LoadFamily(lstrFileNameFullCascore, new SampleFamilyLoadOptions(), out lfamLoaded);
                                                lstrSourceDetails = "Import: Exists-Overwrite";
                                            }
                                            else
                                            {
                                                lstrSourceDetails = "Import: Exists-Skip";
                                            }

                                        }
                                        // Counts the file whether it was loaded, overwritten or
                                        // skipped. Only an exception leaves the count unchanged.
                                        lintObjectsProcessed++;
                                        fmrProgress.IncrementCurrent(lstrCurrentTitle, lstrCurrentStatus);
                                    }
                                    catch (Exception ex)
                                    {
                                        lintErrorCount++;
                                        // The error status keeps a shortened form of the exception
                                        // message, cut at a newline by GetStringBeforeAfter.
                                        string lstrAbbrev = StringToolsExtensions.GetStringBeforeAfter(ex.Message, Environment.NewLine, true);
                                        lstrSourceDetails = "Import: Error-Fail-" + lstrAbbrev;

                                        fmrProgress.IncrementCurrent(lstrCurrentTitle, lstrCurrentStatus);
                                    }

                                    fmrProgress.IncrementOverall(lstrOverallTitle, lstrOverallStatus);

                                    // Log results
                                    ListViewItem lviItem = new ListViewItem(lstrFileName);
                                    lviItem.SubItems.Add(lstrFileExtension);
                                    lviItem.SubItems.Add(lstrSourceDetails);
                                    lviItem.SubItems.Add(lstrFolderName);
                                    lviItem.SubItems.Add(lstrRevitFileName);

                                    lsvResults.Items.Add(lviItem);
                                    lstrLogFileText = lstrLogFileText + Environment.NewLine + lstrFileName + "," + lstrFileExtension + "," + lstrSourceDetails + "," + lstrFolderName + "," + lstrRevitFileName;
                                }

                                lTrx.Commit();
                            }
                            break;
                        }

                    default:
                        {
                            // Export processes
                            // the iteration references the Family.Id values
                            foreach (Family lfamCurrent in larrFamiliesSelected)
                            {
                                if (fmrProgress.GetAbortFlag())
                                {
                                    lresResult = Result.Cancelled;
                                    break;
                                }

                                lstrObjectName = lfamCurrent.Name;
                                lstrObjectCategory = lfamCurrent.FamilyCategory.Name;
                                lstrCurrentStatus = " [" + lstrObjectName + "]";

                                // Family "Chair-A" in category "Furniture", with export folder
                                // "C:\Lib\Tower", goes to "C:\Lib\Tower\Furniture\Chair-A.rfa".
                                // CreateDirectory leaves an existing folder as it is.
                                string lstrFolderNameDestination = Path.Combine(pstrFolderNameExportFull, lstrObjectCategory);
                                Directory.CreateDirectory(lstrFolderNameDestination);
                                lstrFileName = lstrObjectName + ".rfa";
                                lstrFileNameFull = Path.Combine(lstrFolderNameDestination, lstrFileName);
                                lstrFileNameShort = lstrObjectName;
                                lstrFileExtension = Path.GetExtension(lstrFileName);
                                lstrRevitFileName = DocumentInfoTools.GetRevitModelName(pDoc, DocumentInfoOptions.FileNameShort, out lstrModelFileNameShort, out lstrModelFileNameFull);
                                lstrFolderName = lstrFolderNameDestination;

                                try
                                {
                                    fmrProgress.ResetCurrent(lstrCurrentTitle, lstrCurrentStatus);

                                    if (System.IO.File.Exists(lstrFileNameFull))
                                    {
                                        // The existing file is deleted only after the temporary
                                        // SaveAs succeeds, so a failed save leaves it in place.
                                        if (pblnOverwriteExisting)
                                        {
                                            // Export current Family to a temporary file first
                                            Document lfamDoc = pDoc.EditFamily(lfamCurrent);
                                            string lstrFileNameTemp = Path.Combine(Path.GetTempPath(), lstrFileName);
                                            SaveAsOptions lsaoOptions = new SaveAsOptions();
                                            lsaoOptions.OverwriteExistingFile = true;
                                            lfamDoc.SaveAs(lstrFileNameTemp, lsaoOptions);
                                            // The family document opened by EditFamily is closed
                                            // without saving once its copy is written.
                                            lfamDoc.Close(false);

                                            // Delete existing file
                                            System.IO.File.Delete(lstrFileNameFull);
                                            System.IO.File.Move(lstrFileNameTemp, lstrFileNameFull);

                                            lstrDestinationDetails = "Export: Exists-Overwrite";
                                        }
                                        else
                                        {
                                            // Skip export
                                            lstrDestinationDetails = "Export: Exists-Skip";
                                        }
                                    }
                                    else
                                    {
                                        // Export current Family to destination folder
                                        Document lfamDoc = pDoc.EditFamily(lfamCurrent);
                                        lfamDoc.SaveAs(lstrFileNameFull);
                                        lfamDoc.Close(false);
                                        lstrDestinationDetails = "Export: New File";
                                    }

                                    // Reached for new, overwritten and skipped files. A failed
                                    // export goes to the catch and is not counted.
                                    lintObjectsProcessed++;
                                }
                                catch (Exception ex)
                                {
                                    lintErrorCount++;
                                    string strAbbrev = StringToolsExtensions.GetStringBeforeAfter(ex.Message, System.Environment.NewLine, true);
                                    lstrDestinationDetails = "Export: Error-Fail-" + strAbbrev;
                                }

                                // Log results
                                ListViewItem lviItem = new ListViewItem(lstrFileNameShort);
                                lviItem.SubItems.Add(lstrFileExtension);
                                lviItem.SubItems.Add(lstrDestinationDetails);
                                lviItem.SubItems.Add(lstrRevitFileName);
                                lviItem.SubItems.Add(lstrFolderName);

                                lsvResults.Items.Add(lviItem);
                                lstrLogFileText = lstrLogFileText + Environment.NewLine + lstrFileNameShort + "," + lstrFileExtension + "," + lstrDestinationDetails + "," + lstrRevitFileName + "," + lstrFolderName;

                                // Both bars advance after the row is added, for successes and
                                // failures alike.
                                fmrProgress.IncrementCurrent(lstrCurrentTitle, lstrCurrentStatus);
                                fmrProgress.IncrementOverall(lstrOverallTitle, lstrOverallStatus);
                            }

                            break;
                        }
                }

                // Closes the progress window before the using block disposes it.
                fmrProgress.Close();
            }

            // Sends the updated total and the log text back to the caller.
            pintObjectsProcessed = lintObjectsProcessed;
            pstrLogFileText = lstrLogFileText;

            return lresResult;
        }

        /// <summary>
        /// When checked, the caption shows the log path cut to 50 characters and the tooltip shows
        /// the full path. When cleared, the plain caption returns and the tooltip is removed.
        /// </summary>
        private void chkLogResults_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkLogResults.CheckState == CheckState.Unchecked)
            {
                this.chkLogResults.Text = "Log Results";
                this.toolTip1.SetToolTip(this.chkLogResults, null);
            }
            else
            {
                this.chkLogResults.Text = StringTools.ShortenString("Log File: " + m_strLogFileNameFull, 50);
                this.toolTip1.SetToolTip(this.chkLogResults, m_strLogFileNameFull);
            }
        }

        /// <summary>
        /// Opens the log file in Notepad. An empty or blank log path gets an error box instead.
        /// </summary>
        private void cmdLogFileOpen_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(m_strLogFileNameFull))
            {
                MessageBox.Show("Log file not saved. Please confirm settings", "Error");
                return;
            }

            Process.Start("notepad.exe", m_strLogFileNameFull);
        }

        /// <summary>
        /// Pressing F1 on the form opens the context help page.
        /// </summary>
        private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpTools.HelpClick(HelpFileType.Context);
        }

        /// <summary>
        /// Disposes the designer components, including toolTip1, before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls. Export is the checked mode and "As Typed" the checked
        /// subfolder option. The import, batch, overwrite, help, subfolder option and debug
        /// controls start hidden, and the subfolder group starts disabled. Escape triggers the
        /// Close button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParameterExportOptionForm));
            this.grpResults = new System.Windows.Forms.GroupBox();
            this.lblDataMessage = new System.Windows.Forms.Label();
            this.lsvResults = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.colSource = new System.Windows.Forms.ColumnHeader();
            this.colDestination = new System.Windows.Forms.ColumnHeader();
            this.chkIncludeValues = new System.Windows.Forms.CheckBox();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdProcess = new System.Windows.Forms.Button();
            this.grpSourceFolderName = new System.Windows.Forms.GroupBox();
            this.chkSameAsCurrent = new System.Windows.Forms.CheckBox();
            this.chkOverwriteExisting = new System.Windows.Forms.CheckBox();
            this.cmdFolderMainBrowse = new System.Windows.Forms.Button();
            this.txtFolderNameMain = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdSave = new System.Windows.Forms.Button();
            this.cmdHelp = new System.Windows.Forms.Button();
            this.chkFilterNameMatchCase = new System.Windows.Forms.CheckBox();
            this.txtFilterName = new System.Windows.Forms.TextBox();
            this.optExportBatch = new System.Windows.Forms.RadioButton();
            this.optImportData = new System.Windows.Forms.RadioButton();
            this.optExportData = new System.Windows.Forms.RadioButton();
            this.cmdLogFileOpen = new System.Windows.Forms.Button();
            this.chkLogResults = new System.Windows.Forms.CheckBox();
            this.grpSubFolderName = new System.Windows.Forms.GroupBox();
            this.optSubfolderTyped = new System.Windows.Forms.RadioButton();
            this.optSubfolderNone = new System.Windows.Forms.RadioButton();
            this.optSubfolderProject = new System.Windows.Forms.RadioButton();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.grpFilters = new System.Windows.Forms.GroupBox();
            this.lblFilterName = new System.Windows.Forms.Label();
            this.grpImportExport = new System.Windows.Forms.GroupBox();
            this.chkCommandLineMessages = new System.Windows.Forms.CheckBox();
            this.chkDisplayDebugMessages = new System.Windows.Forms.CheckBox();
            this.grpResults.SuspendLayout();
            this.grpSourceFolderName.SuspendLayout();
            this.grpSubFolderName.SuspendLayout();
            this.grpFilters.SuspendLayout();
            this.grpImportExport.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpResults
            // 
            this.grpResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpResults.Controls.Add(this.lblDataMessage);
            this.grpResults.Controls.Add(this.lsvResults);
            this.grpResults.Location = new System.Drawing.Point(12, 65);
            this.grpResults.Name = "grpResults";
            this.grpResults.Size = new System.Drawing.Size(729, 279);
            this.grpResults.TabIndex = 2;
            this.grpResults.TabStop = false;
            this.grpResults.Text = "Results";
            // 
            // lblDataMessage
            // 
            this.lblDataMessage.AutoSize = true;
            this.lblDataMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDataMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataMessage.Location = new System.Drawing.Point(228, 131);
            this.lblDataMessage.Name = "lblDataMessage";
            this.lblDataMessage.Size = new System.Drawing.Size(285, 18);
            this.lblDataMessage.TabIndex = 1;
            this.lblDataMessage.Text = "Export all Parameters to an Excel spreadsheet";
            this.lblDataMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lsvResults
            // 
            this.lsvResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lsvResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colType,
            this.colStatus,
            this.colSource,
            this.colDestination});
            this.lsvResults.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lsvResults.FullRowSelect = true;
            this.lsvResults.GridLines = true;
            this.lsvResults.HideSelection = false;
            this.lsvResults.Location = new System.Drawing.Point(12, 19);
            this.lsvResults.Name = "lsvResults";
            this.lsvResults.Size = new System.Drawing.Size(706, 254);
            this.lsvResults.TabIndex = 0;
            this.lsvResults.UseCompatibleStateImageBehavior = false;
            this.lsvResults.View = System.Windows.Forms.View.Details;
            // 
            // colName
            // 
            this.colName.Text = "Name";
            this.colName.Width = 120;
            // 
            // colType
            // 
            this.colType.Text = "Type";
            this.colType.Width = 40;
            // 
            // colStatus
            // 
            this.colStatus.Text = "Status";
            this.colStatus.Width = 120;
            // 
            // colSource
            // 
            this.colSource.Text = "Source";
            this.colSource.Width = 220;
            // 
            // colDestination
            // 
            this.colDestination.Text = "Destination";
            this.colDestination.Width = 220;
            // 
            // chkIncludeValues
            // 
            this.chkIncludeValues.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkIncludeValues.AutoSize = true;
            this.chkIncludeValues.BackColor = System.Drawing.Color.Red;
            this.chkIncludeValues.Location = new System.Drawing.Point(239, 45);
            this.chkIncludeValues.Name = "chkIncludeValues";
            this.chkIncludeValues.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkIncludeValues.Size = new System.Drawing.Size(96, 17);
            this.chkIncludeValues.TabIndex = 4;
            this.chkIncludeValues.Text = "Include Values";
            this.chkIncludeValues.UseVisualStyleBackColor = false;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(666, 503);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 7;
            this.cmdCancel.Text = "&Close";
            this.toolTip1.SetToolTip(this.cmdCancel, "Obvious");
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdProcess
            // 
            this.cmdProcess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdProcess.CausesValidation = false;
            this.cmdProcess.Location = new System.Drawing.Point(585, 503);
            this.cmdProcess.Name = "cmdProcess";
            this.cmdProcess.Size = new System.Drawing.Size(75, 23);
            this.cmdProcess.TabIndex = 6;
            this.cmdProcess.Text = "&Process";
            this.toolTip1.SetToolTip(this.cmdProcess, "Current settings will be saved and the selected \r\nlibrary of families imported to the project");
            this.cmdProcess.UseVisualStyleBackColor = true;
            this.cmdProcess.Click += new System.EventHandler(this.cmdProcess_Click);
            // 
            // grpSourceFolderName
            // 
            this.grpSourceFolderName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSourceFolderName.Controls.Add(this.chkSameAsCurrent);
            this.grpSourceFolderName.Controls.Add(this.chkOverwriteExisting);
            this.grpSourceFolderName.Controls.Add(this.chkIncludeValues);
            this.grpSourceFolderName.Controls.Add(this.cmdFolderMainBrowse);
            this.grpSourceFolderName.Controls.Add(this.txtFolderNameMain);
            this.grpSourceFolderName.Location = new System.Drawing.Point(12, 350);
            this.grpSourceFolderName.Name = "grpSourceFolderName";
            this.grpSourceFolderName.Size = new System.Drawing.Size(729, 71);
            this.grpSourceFolderName.TabIndex = 3;
            this.grpSourceFolderName.TabStop = false;
            this.grpSourceFolderName.Text = "Export File Location";
            // 
            // chkSameAsCurrent
            // 
            this.chkSameAsCurrent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkSameAsCurrent.AutoSize = true;
            this.chkSameAsCurrent.Location = new System.Drawing.Point(12, 45);
            this.chkSameAsCurrent.Name = "chkSameAsCurrent";
            this.chkSameAsCurrent.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSameAsCurrent.Size = new System.Drawing.Size(105, 17);
            this.chkSameAsCurrent.TabIndex = 2;
            this.chkSameAsCurrent.Text = "Same As Current";
            this.chkSameAsCurrent.UseVisualStyleBackColor = true;
            this.chkSameAsCurrent.CheckedChanged += new System.EventHandler(this.chkSameAsCurrent_CheckedChanged);
            // 
            // chkOverwriteExisting
            // 
            this.chkOverwriteExisting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkOverwriteExisting.AutoSize = true;
            this.chkOverwriteExisting.BackColor = System.Drawing.Color.Red;
            this.chkOverwriteExisting.Location = new System.Drawing.Point(123, 45);
            this.chkOverwriteExisting.Name = "chkOverwriteExisting";
            this.chkOverwriteExisting.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkOverwriteExisting.Size = new System.Drawing.Size(110, 17);
            this.chkOverwriteExisting.TabIndex = 3;
            this.chkOverwriteExisting.Text = "Overwrite Existing";
            this.chkOverwriteExisting.UseVisualStyleBackColor = false;
            this.chkOverwriteExisting.Visible = false;
            // 
            // cmdFolderMainBrowse
            // 
            this.cmdFolderMainBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdFolderMainBrowse.Location = new System.Drawing.Point(694, 17);
            this.cmdFolderMainBrowse.Name = "cmdFolderMainBrowse";
            this.cmdFolderMainBrowse.Size = new System.Drawing.Size(23, 23);
            this.cmdFolderMainBrowse.TabIndex = 1;
            this.cmdFolderMainBrowse.Text = "...";
            this.cmdFolderMainBrowse.UseVisualStyleBackColor = true;
            this.cmdFolderMainBrowse.Click += new System.EventHandler(this.cmdFolderMainBrowse_Click);
            // 
            // txtFolderNameMain
            // 
            this.txtFolderNameMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFolderNameMain.Location = new System.Drawing.Point(12, 19);
            this.txtFolderNameMain.Name = "txtFolderNameMain";
            this.txtFolderNameMain.Size = new System.Drawing.Size(676, 20);
            this.txtFolderNameMain.TabIndex = 0;
            // 
            // cmdSave
            // 
            this.cmdSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSave.CausesValidation = false;
            this.cmdSave.Location = new System.Drawing.Point(504, 503);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(75, 23);
            this.cmdSave.TabIndex = 5;
            this.cmdSave.Text = "&Save";
            this.toolTip1.SetToolTip(this.cmdSave, "Save settings for subesquent use");
            this.cmdSave.UseVisualStyleBackColor = true;
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // cmdHelp
            // 
            this.cmdHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdHelp.BackColor = System.Drawing.Color.Red;
            this.cmdHelp.CausesValidation = false;
            this.cmdHelp.Location = new System.Drawing.Point(423, 503);
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(75, 23);
            this.cmdHelp.TabIndex = 8;
            this.cmdHelp.Text = "&Help!";
            this.toolTip1.SetToolTip(this.cmdHelp, "Instructions for use and comment\r\nabout the underlying structure");
            this.cmdHelp.UseVisualStyleBackColor = false;
            this.cmdHelp.Visible = false;
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // chkFilterNameMatchCase
            // 
            this.chkFilterNameMatchCase.AutoSize = true;
            this.chkFilterNameMatchCase.Location = new System.Drawing.Point(268, 19);
            this.chkFilterNameMatchCase.Name = "chkFilterNameMatchCase";
            this.chkFilterNameMatchCase.Size = new System.Drawing.Size(83, 17);
            this.chkFilterNameMatchCase.TabIndex = 2;
            this.chkFilterNameMatchCase.Text = "Match Case";
            this.toolTip1.SetToolTip(this.chkFilterNameMatchCase, "Toggle Tree Selection");
            this.chkFilterNameMatchCase.UseVisualStyleBackColor = true;
            // 
            // txtFilterName
            // 
            this.txtFilterName.Location = new System.Drawing.Point(93, 18);
            this.txtFilterName.Name = "txtFilterName";
            this.txtFilterName.Size = new System.Drawing.Size(169, 20);
            this.txtFilterName.TabIndex = 1;
            this.toolTip1.SetToolTip(this.txtFilterName, "Filter shared parameter list by text (wildcards ignored)");
            // 
            // optExportBatch
            // 
            this.optExportBatch.AutoSize = true;
            this.optExportBatch.BackColor = System.Drawing.Color.Red;
            this.optExportBatch.Location = new System.Drawing.Point(172, 19);
            this.optExportBatch.Name = "optExportBatch";
            this.optExportBatch.Size = new System.Drawing.Size(141, 17);
            this.optExportBatch.TabIndex = 2;
            this.optExportBatch.Text = " Export Batch (by Folder)";
            this.optExportBatch.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip1.SetToolTip(this.optExportBatch, "Current settings will be saved and the drawing \r\nprocessed to export Krookie Data to Excel");
            this.optExportBatch.UseVisualStyleBackColor = false;
            this.optExportBatch.Visible = false;
            this.optExportBatch.CheckedChanged += new System.EventHandler(this.optExportBatch_CheckedChanged);
            // 
            // optImportData
            // 
            this.optImportData.AutoSize = true;
            this.optImportData.BackColor = System.Drawing.Color.Red;
            this.optImportData.Location = new System.Drawing.Point(12, 19);
            this.optImportData.Name = "optImportData";
            this.optImportData.Size = new System.Drawing.Size(54, 17);
            this.optImportData.TabIndex = 0;
            this.optImportData.Text = "Import";
            this.toolTip1.SetToolTip(this.optImportData, "Current settings will be saved and the drawing \r\nprocessed to import Krookie Data from Excel\r\n");
            this.optImportData.UseVisualStyleBackColor = false;
            this.optImportData.Visible = false;
            this.optImportData.CheckedChanged += new System.EventHandler(this.optImportData_CheckedChanged);
            // 
            // optExportData
            // 
            this.optExportData.AutoSize = true;
            this.optExportData.Checked = true;
            this.optExportData.Location = new System.Drawing.Point(88, 19);
            this.optExportData.Name = "optExportData";
            this.optExportData.Size = new System.Drawing.Size(55, 17);
            this.optExportData.TabIndex = 1;
            this.optExportData.TabStop = true;
            this.optExportData.Text = "Export";
            this.toolTip1.SetToolTip(this.optExportData, "Current settings will be saved and the drawing \r\nprocessed to export Krookie Data to Excel");
            this.optExportData.UseVisualStyleBackColor = true;
            this.optExportData.CheckedChanged += new System.EventHandler(this.optExportData_CheckedChanged);
            // 
            // cmdLogFileOpen
            // 
            this.cmdLogFileOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdLogFileOpen.CausesValidation = false;
            this.cmdLogFileOpen.Location = new System.Drawing.Point(12, 502);
            this.cmdLogFileOpen.Name = "cmdLogFileOpen";
            this.cmdLogFileOpen.Size = new System.Drawing.Size(23, 23);
            this.cmdLogFileOpen.TabIndex = 12;
            this.cmdLogFileOpen.Text = "...";
            this.toolTip1.SetToolTip(this.cmdLogFileOpen, "Open log file");
            this.cmdLogFileOpen.UseVisualStyleBackColor = true;
            this.cmdLogFileOpen.Click += new System.EventHandler(this.cmdLogFileOpen_Click);
            // 
            // chkLogResults
            // 
            this.chkLogResults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkLogResults.AutoSize = true;
            this.chkLogResults.Location = new System.Drawing.Point(41, 506);
            this.chkLogResults.Name = "chkLogResults";
            this.chkLogResults.Size = new System.Drawing.Size(82, 17);
            this.chkLogResults.TabIndex = 11;
            this.chkLogResults.Text = "Log Results";
            this.chkLogResults.UseVisualStyleBackColor = true;
            this.chkLogResults.CheckedChanged += new System.EventHandler(this.chkLogResults_CheckedChanged);
            // 
            // grpSubFolderName
            // 
            this.grpSubFolderName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSubFolderName.Controls.Add(this.optSubfolderTyped);
            this.grpSubFolderName.Controls.Add(this.optSubfolderNone);
            this.grpSubFolderName.Controls.Add(this.optSubfolderProject);
            this.grpSubFolderName.Controls.Add(this.txtFileName);
            this.grpSubFolderName.Enabled = false;
            this.grpSubFolderName.Location = new System.Drawing.Point(12, 427);
            this.grpSubFolderName.Name = "grpSubFolderName";
            this.grpSubFolderName.Size = new System.Drawing.Size(729, 71);
            this.grpSubFolderName.TabIndex = 4;
            this.grpSubFolderName.TabStop = false;
            this.grpSubFolderName.Text = "Export File Name";
            // 
            // optSubfolderTyped
            // 
            this.optSubfolderTyped.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.optSubfolderTyped.AutoSize = true;
            this.optSubfolderTyped.BackColor = System.Drawing.Color.Red;
            this.optSubfolderTyped.Checked = true;
            this.optSubfolderTyped.Location = new System.Drawing.Point(239, 45);
            this.optSubfolderTyped.Name = "optSubfolderTyped";
            this.optSubfolderTyped.Size = new System.Drawing.Size(70, 17);
            this.optSubfolderTyped.TabIndex = 3;
            this.optSubfolderTyped.TabStop = true;
            this.optSubfolderTyped.Text = "As Typed";
            this.optSubfolderTyped.UseVisualStyleBackColor = false;
            this.optSubfolderTyped.Visible = false;
            this.optSubfolderTyped.CheckedChanged += new System.EventHandler(this.optSubfolderTyped_CheckedChanged);
            // 
            // optSubfolderNone
            // 
            this.optSubfolderNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.optSubfolderNone.AutoSize = true;
            this.optSubfolderNone.BackColor = System.Drawing.Color.Red;
            this.optSubfolderNone.Location = new System.Drawing.Point(159, 45);
            this.optSubfolderNone.Name = "optSubfolderNone";
            this.optSubfolderNone.Size = new System.Drawing.Size(51, 17);
            this.optSubfolderNone.TabIndex = 2;
            this.optSubfolderNone.Text = "None";
            this.optSubfolderNone.UseVisualStyleBackColor = false;
            this.optSubfolderNone.Visible = false;
            this.optSubfolderNone.CheckedChanged += new System.EventHandler(this.optSubfolderNone_CheckedChanged);
            // 
            // optSubfolderProject
            // 
            this.optSubfolderProject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.optSubfolderProject.AutoSize = true;
            this.optSubfolderProject.BackColor = System.Drawing.Color.Red;
            this.optSubfolderProject.Location = new System.Drawing.Point(12, 45);
            this.optSubfolderProject.Name = "optSubfolderProject";
            this.optSubfolderProject.Size = new System.Drawing.Size(126, 17);
            this.optSubfolderProject.TabIndex = 1;
            this.optSubfolderProject.Text = "Current Project Name";
            this.optSubfolderProject.UseVisualStyleBackColor = false;
            this.optSubfolderProject.Visible = false;
            this.optSubfolderProject.CheckedChanged += new System.EventHandler(this.optSubfolderProject_CheckedChanged);
            // 
            // txtFileName
            // 
            this.txtFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFileName.Location = new System.Drawing.Point(12, 19);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(349, 20);
            this.txtFileName.TabIndex = 0;
            // 
            // grpFilters
            // 
            this.grpFilters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFilters.Controls.Add(this.chkFilterNameMatchCase);
            this.grpFilters.Controls.Add(this.txtFilterName);
            this.grpFilters.Controls.Add(this.lblFilterName);
            this.grpFilters.Location = new System.Drawing.Point(380, 12);
            this.grpFilters.Margin = new System.Windows.Forms.Padding(2);
            this.grpFilters.Name = "grpFilters";
            this.grpFilters.Padding = new System.Windows.Forms.Padding(2);
            this.grpFilters.Size = new System.Drawing.Size(361, 48);
            this.grpFilters.TabIndex = 1;
            this.grpFilters.TabStop = false;
            this.grpFilters.Text = "Filter Options";
            // 
            // lblFilterName
            // 
            this.lblFilterName.AutoSize = true;
            this.lblFilterName.Location = new System.Drawing.Point(8, 21);
            this.lblFilterName.Name = "lblFilterName";
            this.lblFilterName.Size = new System.Drawing.Size(79, 13);
            this.lblFilterName.TabIndex = 0;
            this.lblFilterName.Text = "Name Contains";
            // 
            // grpImportExport
            // 
            this.grpImportExport.Controls.Add(this.optExportBatch);
            this.grpImportExport.Controls.Add(this.optImportData);
            this.grpImportExport.Controls.Add(this.optExportData);
            this.grpImportExport.Location = new System.Drawing.Point(12, 12);
            this.grpImportExport.Margin = new System.Windows.Forms.Padding(2);
            this.grpImportExport.Name = "grpImportExport";
            this.grpImportExport.Padding = new System.Windows.Forms.Padding(2);
            this.grpImportExport.Size = new System.Drawing.Size(361, 48);
            this.grpImportExport.TabIndex = 0;
            this.grpImportExport.TabStop = false;
            this.grpImportExport.Text = "Export Options";
            // 
            // chkCommandLineMessages
            // 
            this.chkCommandLineMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkCommandLineMessages.AutoSize = true;
            this.chkCommandLineMessages.BackColor = System.Drawing.Color.Yellow;
            this.chkCommandLineMessages.Location = new System.Drawing.Point(293, 506);
            this.chkCommandLineMessages.Name = "chkCommandLineMessages";
            this.chkCommandLineMessages.Size = new System.Drawing.Size(124, 17);
            this.chkCommandLineMessages.TabIndex = 13;
            this.chkCommandLineMessages.Text = "Command Line Msgs";
            this.chkCommandLineMessages.UseVisualStyleBackColor = false;
            this.chkCommandLineMessages.Visible = false;
            // 
            // chkDisplayDebugMessages
            // 
            this.chkDisplayDebugMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkDisplayDebugMessages.AutoSize = true;
            this.chkDisplayDebugMessages.BackColor = System.Drawing.Color.Yellow;
            this.chkDisplayDebugMessages.Location = new System.Drawing.Point(201, 506);
            this.chkDisplayDebugMessages.Name = "chkDisplayDebugMessages";
            this.chkDisplayDebugMessages.Size = new System.Drawing.Size(86, 17);
            this.chkDisplayDebugMessages.TabIndex = 14;
            this.chkDisplayDebugMessages.Text = "Debug Msgs";
            this.chkDisplayDebugMessages.UseVisualStyleBackColor = false;
            this.chkDisplayDebugMessages.Visible = false;
            // 
            // ParameterExportOptionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(752, 537);
            this.Controls.Add(this.chkCommandLineMessages);
            this.Controls.Add(this.chkDisplayDebugMessages);
            this.Controls.Add(this.cmdLogFileOpen);
            this.Controls.Add(this.grpFilters);
            this.Controls.Add(this.grpImportExport);
            this.Controls.Add(this.grpSubFolderName);
            this.Controls.Add(this.chkLogResults);
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.grpSourceFolderName);
            this.Controls.Add(this.cmdProcess);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.grpResults);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(768, 576);
            this.Name = "ParameterExportOptionForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Realtime";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ParameterExportOptionForm_MouseDoubleClick);
            this.grpResults.ResumeLayout(false);
            this.grpResults.PerformLayout();
            this.grpSourceFolderName.ResumeLayout(false);
            this.grpSourceFolderName.PerformLayout();
            this.grpSubFolderName.ResumeLayout(false);
            this.grpSubFolderName.PerformLayout();
            this.grpFilters.ResumeLayout(false);
            this.grpFilters.PerformLayout();
            this.grpImportExport.ResumeLayout(false);
            this.grpImportExport.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
