/*
 * Drives a Revit dialog that imports sheet parameter values from a Master Document Index worksheet
 * in an .xlsx file. The user picks the file and worksheet and sets the primary-key column, the row
 * holding parameter names, the parameter column span and the data row span. Process validates
 * these, passes a SecurityTools check, silently saves the form state and then reads the rows into
 * a DataTable through OpenXMLTools. Each row is matched to a sheet by sheet number, optionally
 * creating the sheet with the chosen title block. Each column value is then either written to that
 * sheet or, in log-only mode, compared against its current value. Results go to the list view, a
 * comma-separated log text and a summary message box, while FormSerialisor keeps control state
 * between sessions in a per-form state file shared by SetupForm and SaveClick.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Data.OleDb;
using System.Windows.Forms.VisualStyles;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Lighting;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Visual;
using Autodesk.Revit.ApplicationServices;
using System.Globalization;
using System.Collections;

using SimpleLogger;
using Realtime.Common.Forms;
using Realtime.Common.Toolkit;
using Realtime.OpenXML.Toolkit;
using Realtime.Common.Resources;
using Realtime.Common.Resources.Enums;
using Realtime.Common.Resources.Struct;
using Realtime.Revit.Toolkit.PropertySets;


namespace Realtime.Revit.Toolkit
{
    public partial class MDIImportOptionForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Host application handle; the constructor takes the active document from it.
        /// </summary>
        private UIApplication m_uiApp;
        /// <summary>
        /// Document that every lookup, transaction and parameter change on this form works against;
        /// fixed at construction, so the form acts on whichever project was active when it opened.
        /// </summary>
        private Document m_doc;
        /// <summary>
        /// Full path of the results log, computed once in the constructor; it feeds the Log Results
        /// caption and tooltips and is written only when Log Results is checked and a run succeeds.
        /// </summary>
        private string m_strLogFileNameFull = String.Empty;
        /// <summary>
        /// Starting path handed to the browse dialog; GetXLSFile falls back to the Documents folder
        /// when no folder can be taken from it.
        /// </summary>
        private string m_strCurrentFileNameFull = String.Empty;
        /// <summary>
        /// Mirror of the debug check box, kept in step by its CheckedChanged handler; the
        /// processing methods read the check box itself.
        /// </summary>
        private bool m_chkDisplayDebugMessages;
        /// <summary>
        /// Title block elements, filled by the same ViewTools call that fills m_allTitleBlockNames.
        /// </summary>
        private IList<Element> m_allTitleBlocks;
        /// <summary>
        /// Static, so every instance of the form shares it, and each constructor reassigns it;
        /// AddNewSheetsClick and IsInputValid use its count to decide whether new sheets can be
        /// created.
        /// </summary>
        private static List<string> m_allTitleBlockNames = new List<string>();

        /// <summary>
        /// Builds the form in a fixed order: controls, then document and log path, then the title
        /// block list, then the restore of saved settings. The worksheet combo can only be filled
        /// once a file name is present, which the first SetupForm may restore. SetupForm then runs
        /// again so the restore is applied with the worksheet list already loaded.
        /// </summary>
        public MDIImportOptionForm(UIApplication puiApp,
                                   string pstrCurrentFileNameFull)
        {
            InitializeComponent();

            m_uiApp = puiApp;
            m_doc = puiApp.ActiveUIDocument.Document;

            // Log name is built from the document with the MDIImport prefix, an underscore
            // separator and a .csv extension; the name is fixed for the form's lifetime, so every
            // run from this form targets the same path.
            m_strLogFileNameFull = UserLogTools.GetLogFileNameFull(m_doc, true, "MDIImport", "_", ".csv");

            // Title blocks are loaded before any restore, so the Add New Sheets handlers already
            // have a list when the restore changes that box.
            m_allTitleBlockNames = ViewTools.GetTitleBlockNames(m_doc, out m_allTitleBlocks);
            // With the designer default the box is unchecked, so this clears the title block
            // combo; if the restore below checks the box, its CheckedChanged handler loads the
            // combo instead.
            AddNewSheetsClick(cboTitleBlockNames, chkAddNewSheets.Checked);

            SetupForm();
            // The worksheet read is skipped when the file box is empty, which keeps the
            // constructor off the error path of LoadComboWorksheets.
            if (!string.IsNullOrEmpty(txtXLSFileName.Text)) { XLSWorksheetCheckClick(); }
            SetupForm();

            // The tooltip carries the full path because the text box may be too narrow to show it.
            toolTip1.SetToolTip(txtXLSFileName, txtXLSFileName.Text);

            // Debug options always start off and hidden, whatever the restore set; Ctrl plus
            // double-click on the form shows them again.
            chkDisplayDebugMessages.Checked = false;
            chkCommandLineMessages.Checked = false;
            chkDisplayDebugMessages.Visible = false;
            chkCommandLineMessages.Visible = false;

            // The log-open button appears only after ProcessClick has written a log during this
            // session.
            cmdLogFileOpen.Visible = false;
        }

        /// <summary>
        /// Raised when F1 is pressed on the form; opens the help topic for this importer.
        /// </summary>
        private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
        {                           
            HelpTools.HelpClick(HelpFileType.RealtimeWinHelpProprietaryAddinsMasterDocIndex);
        }

        /// <summary>
        /// Sets the window title and restores saved control state from the state file for this form
        /// and the running Revit version year, when that file exists. Returns false only when an
        /// exception is raised, which is logged rather than shown; the constructor ignores the
        /// result.
        /// </summary>
        private bool SetupForm()
        {
            bool returnValue = true;
            try
            {
                this.Text = AssemblyInfo.GetFormTitle("MDI Import");

                // Built with the same arguments as in SaveClick, keyed by this.Name, so save and
                // restore use one file; renaming the form would leave existing saved settings
                // unread.
                string lstrFormSerialiseNameFull = FileTools.GetWinFormStateFileNameFull("Revit", ApplicationInfo.GetVersionYear(), this.Name);

                // With no saved state file the controls keep their designer defaults.
                if (File.Exists(lstrFormSerialiseNameFull))
                {
                    FormSerialisor.Deserialise(this, lstrFormSerialiseNameFull);
                }
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
                returnValue = false;
            }

            return returnValue;
        }

        /// <summary>
        /// Fills or empties the title block combo to match the Add New Sheets state. When adding is
        /// requested but the document has no title blocks, it warns and unchecks the box. That
        /// uncheck re-enters this method through chkAddNewSheets_CheckedChanged with false and
        /// clears the combo. Otherwise the combo is loaded from m_allTitleBlockNames and pointed at
        /// the saved default name from MDIImportOptionsProps.
        /// </summary>
        private void AddNewSheetsClick(System.Windows.Forms.ComboBox pcboCombo, bool pblnAddNewSheets)
        {
            bool lblnHaveTitleBlocks = false;

            if (m_allTitleBlockNames.Count > 0) { lblnHaveTitleBlocks = true; }
            if (pblnAddNewSheets)
            {
                if (!lblnHaveTitleBlocks)
                {
                    MessageBox.Show("There are no loaded Title Block families. Cannot create new sheets", "Error");
                    // Unchecking raises CheckedChanged, so the handler, not this method, clears
                    // and disables the combo.
                    chkAddNewSheets.Checked = false;
                    return;
                }

                string lstrMsg = String.Empty;
                string lstrRVTTitleBlockName = MDIImportOptionsProps.RVTTitleBlockName;

                // ComboLoadFromList reports failure through its return value, and the same
                // no-title-block message is shown for that case.
                if (!UtilityLibrary.ComboLoadFromList(pcboCombo, m_allTitleBlockNames, lstrRVTTitleBlockName, true, ref lstrMsg))
                {
                    MessageBox.Show("There are no loaded Title Block families. Cannot create new sheets", "Error");
                }
            }
            else
            {
                // An empty combo has no selection, so GetFormData passes an empty title block name
                // to the import.
                pcboCombo.Items.Clear();
            }
        }

        /// <summary>
        /// Saves settings and confirms with a message; cmdProcess_Click saves the same way but
        /// without the message.
        /// </summary>
        private void cmdSave_Click(object sender, EventArgs e)
        {
            SaveClick(true);
        }

        /// <summary>
        /// The button is hidden in the designer; when shown it opens the about dialog, not the help
        /// topic that F1 opens.
        /// </summary>
        private void cmdHelp_Click(object sender, EventArgs e)
        {
            HelpTools.ShowAboutDialog();
        }

        /// <summary>
        /// ModifierKeys must equal Control alone, so Ctrl plus Shift with a double-click does
        /// nothing; each toggle flips both debug boxes together.
        /// </summary>
        private void MDIImportOptionForm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                UtilityLibrary.ToggleVisibility(chkDisplayDebugMessages);
                UtilityLibrary.ToggleVisibility(chkCommandLineMessages);
            }
        }

        /// <summary>
        /// cmdCancel is also the form's CancelButton, so pressing Escape runs this handler as well.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Close();
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs the import only when IsInputValid passes and the security check allows it.
        /// Validation comes first, so an invalid form never reaches the check. Settings are then
        /// saved without a message, so the values used for this run are the ones restored next
        /// time, and ProcessClick does the work. When validation fails, all collected errors appear
        /// together in one box.
        /// </summary>
        private void cmdProcess_Click(object sender, EventArgs e)
        {
            string lstrReturnMsg = String.Empty;
            if (IsInputValid(m_doc, out lstrReturnMsg))
            {
                string productCode = Globals.ProductCode;
                int productYear = Globals.ProductYear;
                string productSerialNumber = Globals.ProductSerialNumber;

                // Product code, year and serial number from Globals go to the common security
                // check; on a false return this method stops and shows nothing further.
                if (!Realtime.Common.Toolkit.SecurityTools.CommandProceed(productCode,
                                                                          productYear,
                                                                          productSerialNumber,
                                                                          chkDisplayDebugMessages.Checked))
                {
                    return;
                }

                // Saving before processing means the settings persist even if the import later
                // fails or is cancelled at the confirmation prompt.
                SaveClick(false);
                ProcessClick(m_doc, chkLogResults.Checked);
            }
            else
            {
                MessageBox.Show(lstrReturnMsg, "Error");
            }
        }

        /// <summary>
        /// Lets the user pick an .xlsx file and, when one is chosen, puts it in the file box and
        /// reloads the worksheet list. A cancelled dialog returns an empty string and leaves the
        /// file box unchanged. The debug boxes only trace the paths involved.
        /// </summary>
        private void XLSFileBrowseClick(string pstrCurrentFileNameFull)
        {
            string lstrXLSFileName = GetXLSFile(pstrCurrentFileNameFull);

            if (chkDisplayDebugMessages.Checked)
            {
                MessageBox.Show("pstrCurrentFileNameFull = " + pstrCurrentFileNameFull + Environment.NewLine +
                                "GetXLSFile(pstrCurrentFileNameFull) = " + lstrXLSFileName);
            }

            #region Resolving file paths

            if (lstrXLSFileName == String.Empty)
            {
                if (chkDisplayDebugMessages.Checked)
                {
                    MessageBox.Show("XLSFileBrowseClick" + Environment.NewLine +
                                    "m_doc.PathName = " + m_doc.PathName + Environment.NewLine +
                                    "lstrXLSFileName = " + lstrXLSFileName);
                }
            }
            else
            {
                // Setting the text raises TextChanged, which refreshes the file box tooltip to the
                // new path.
                txtXLSFileName.Text = lstrXLSFileName;

                if (chkDisplayDebugMessages.Checked)
                {
                    MessageBox.Show("m_doc.PathName = " + m_doc.PathName + Environment.NewLine +
                                    "lstrXLSFileName = " + lstrXLSFileName);
                }

                // The comparison ignores case, so MDI.XLSX and mdi.xlsx in the same folder count
                // as equal; only a path that differs from pstrCurrentFileNameFull triggers the
                // worksheet reload.
                if (lstrXLSFileName.ToUpper() != pstrCurrentFileNameFull.ToUpper())
                {
                    XLSWorksheetCheckClick();
                }

                if (chkDisplayDebugMessages.Checked)
                {
                    MessageBox.Show("lstrXLSFileName.ToUpper() = " + lstrXLSFileName.ToUpper() + Environment.NewLine +
                                    "pstrCurrentFileNameFull.ToUpper() = " + pstrCurrentFileNameFull.ToUpper());
                }
            }

            #endregion Resolving file paths
        }

        /// <summary>
        /// Shows an open dialog limited to existing .xlsx files and returns the chosen path, or an
        /// empty string when cancelled. The starting point is the last file picked, from user
        /// settings, when that file still exists; otherwise it is the folder of
        /// pstrCurrentFileNameFull, and failing that the user's Documents folder. A chosen path is
        /// saved back to settings, so the next call starts there. Being static, it needs no form
        /// instance.
        /// </summary>
        public static string GetXLSFile(string pstrCurrentFileNameFull)
        {
            OpenFileDialog FileDialogXLS = new OpenFileDialog();

            FileDialogXLS.CheckFileExists = true;
            FileDialogXLS.AddExtension = true;
            FileDialogXLS.DefaultExt = "xlsx";
            FileDialogXLS.Filter = "Excel Files (*.xlsx)|*.xlsx";
            FileDialogXLS.Multiselect = false;
            FileDialogXLS.Title = "Select an Excel XLSX file";

            string lstrInitialDirectory = string.Empty;
            // The setting holds a full file name and serves both as the starting folder, through
            // GetDirectoryName, and as the preselected file.
            lstrInitialDirectory = Revit.Toolkit.Properties.Settings.Default.LastUsedXLSFileName;

            if (File.Exists(lstrInitialDirectory))
            {
                FileDialogXLS.InitialDirectory = System.IO.Path.GetDirectoryName(lstrInitialDirectory);
                FileDialogXLS.FileName = lstrInitialDirectory;
            }
            else
            {
                string lstrCurrentFileFolderPath = FileTools.GetDirectoryName(pstrCurrentFileNameFull);

                if (lstrCurrentFileFolderPath != String.Empty)
                {
                    FileDialogXLS.InitialDirectory = lstrCurrentFileFolderPath;
                }
                else
                {
                    // SpecialFolder.Personal resolves to the user's Documents folder.
                    FileDialogXLS.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                // Clearing the name keeps a stale file from being preselected when the remembered
                // file no longer exists.
                FileDialogXLS.FileName = String.Empty;
            }

            string lstrReturnValue = String.Empty;

            if (FileDialogXLS.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    lstrReturnValue = FileDialogXLS.FileName;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Realtime.Common.Toolkit.UtilityLibrary.ErrorMessage(ex, MethodInfo.GetCurrentMethod().Name.ToString(), pstrCurrentFileNameFull), "Error");
                }
                finally
                {
                    // Runs even if reading FileName threw, but overwrites the remembered file only
                    // when a non-empty path was obtained.
                    if (lstrReturnValue != String.Empty)
                    {
                        Realtime.Revit.Toolkit.Properties.Settings.Default.LastUsedXLSFileName = lstrReturnValue;
                        Realtime.Revit.Toolkit.Properties.Settings.Default.Save();
                    }
                }
            }

            return lstrReturnValue;
        }

        /// <summary>
        /// Reloads the worksheet combo from the file in the text box and asks it to reselect
        /// whatever worksheet name the combo shows now. The success flag and message from
        /// LoadComboWorksheets are discarded, so a failure shows only as an empty combo.
        /// </summary>
        private void XLSWorksheetCheckClick()
        {
            string lstrXLSFileName = txtXLSFileName.Text;
            string lstrXLSWorkSheetName = cboXLSWorksheet.Text;
            string lstrReturnMessage = string.Empty;
            this.LoadComboWorksheets(cboXLSWorksheet, lstrXLSFileName, lstrXLSWorkSheetName, true, ref lstrReturnMessage);
        }

        /// <summary>
        /// Reads worksheet names from the .xlsx file and refills pcboComboBox with them.
        /// pstrWorkSheetName is the name to reselect afterwards, through ComboSetToFoundText with
        /// pblnSetToFound. Returns true only when at least one name came back. When no names came
        /// back, or on any exception, the combo is emptied with its selection reset to -1, and
        /// pstrMsg says whether the file was unreadable or the read failed.
        /// </summary>
        public bool LoadComboWorksheets(System.Windows.Forms.ComboBox pcboComboBox, string pstrFileName, string pstrWorkSheetName, bool pblnSetToFound, ref string pstrMsg)
        {
            string lstrConnStr = string.Empty;
            bool lblnRetVal = false;

            try
            {
                // FileShare.ReadWrite lets the file be read while another program, such as Excel,
                // holds it open for writing.
                FileStream fs = new FileStream(pstrFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                List<string> worksheetList = new List<string>();

                int lintIndex = -1;

                worksheetList = ExcelTools.GetWorksheets(fs);

                // An empty list is handled like an access failure, since a readable workbook holds
                // at least one worksheet.
                if (worksheetList.Count() <= 0)
                {
                    pstrMsg =
                        "Unable to access specified Excel file: " + Environment.NewLine +
                        pstrFileName + Environment.NewLine +
                        "Possibly you do not have rights to the file/folder.";

                    pcboComboBox.Items.Clear();
                    pcboComboBox.SelectedIndex = -1;
                }
                else
                {
                    // Clearing first keeps names from a previously loaded file out of the list.
                    pcboComboBox.Items.Clear();

                    foreach (string lstrWorkSheetRow in worksheetList)
                    {
                        pcboComboBox.Items.Add(lstrWorkSheetRow);
                    }

                    // Selects the item matching the previous worksheet name when it is still
                    // present; lintIndex receives the position found.
                    UtilityLibrary.ComboSetToFoundText(pcboComboBox, pstrWorkSheetName, pblnSetToFound, ref lintIndex);

                    lblnRetVal = true;
                }
            }
            catch
            {
                pstrMsg =
                    "Unable to access specified Excel file: " + Environment.NewLine +
                    pstrFileName + Environment.NewLine +
                    "An unknown error has occurred.";

                // A selection of -1 after clearing makes IsInputValid report that no worksheet is
                // selected.
                pcboComboBox.Items.Clear();
                pcboComboBox.SelectedIndex = -1;
            }

            return lblnRetVal;
        }

        /// <summary>
        /// Asks for confirmation, collects the form values, runs MDIImportProcess and, on success,
        /// builds the summary message and the full log text. Returns Cancelled when the user
        /// answers No or GetFormData fails; otherwise it returns whatever MDIImportProcess
        /// returned. The log file is written only when pblnLogResults is set and the run succeeded,
        /// and the log-open button is shown after that.
        /// </summary>
        private Result ProcessClick(Document pDoc, bool pblnLogResults)
        {
            Result lReturn = Result.Cancelled;

            string lstrMsg = "Do you wish to import a Master Document Index as selected?" +
                             Environment.NewLine +
                             "Note: Blanks and Strikethroughs in Sheet Number column will be ignored";
            string lstrResults = String.Empty;

            string lstrRevitPathName = pDoc.PathName;

            string lstrLogFileText = string.Empty;

            // Start time for the elapsed-time line; it is taken before the confirmation prompt, so
            // time spent answering is included.
            DateTime startTime = DateTime.Now;
            string lstrFullTitle = String.Empty;
            string lstrLogHeader = "RevitPathName=" + lstrRevitPathName;
            int lintObjectsProcessed = 0;

            string lstrXLSFileName = String.Empty;
            string lstrXLSWorkSheetName = String.Empty;
            string lstrXLSColumnPriKey = String.Empty;
            int lintXLSRowParams = 0;
            string lstrXLSColumnFirst = String.Empty;
            string lstrXLSColumnLast = String.Empty;
            int lintXLSRowFirst = 0;
            int lintXLSRowLast = 0;
            string lstrFilterName = String.Empty;
            string lstrRVTTitleBlockName = String.Empty;
            bool lblnLogResultsOnly = false;
            bool lblnAddNewSheets = false;
            bool lblnIgnoreExistingSheets = false;
            bool lblnDisplayDebugMessages = false;

            // Only Yes and No are offered, and the test is against No, so anything other than an
            // explicit No proceeds.
            if (System.Windows.Forms.MessageBox.Show(lstrMsg, "Help", System.Windows.Forms.MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.No)
            {
                bool lblnReturnValGetFormData =
                    GetFormData(out lstrXLSFileName,
                                out lstrXLSWorkSheetName,
                                out lstrXLSColumnPriKey,
                                out lintXLSRowParams,
                                out lstrXLSColumnFirst,
                                out lstrXLSColumnLast,
                                out lintXLSRowFirst,
                                out lintXLSRowLast,
                                out lstrFilterName,
                                out lstrRVTTitleBlockName,
                                out lblnLogResultsOnly,
                                out lblnAddNewSheets,
                                out lblnIgnoreExistingSheets,
                                out lblnDisplayDebugMessages);

                // Debug echo of every value GetFormData returned, shown before the validity test,
                // so it appears even when the file failed to open.
                if (lblnDisplayDebugMessages)
                {
                    MessageBox.Show("GetFormData()" + Environment.NewLine +
                                    "lstrXLSFileName = " + lstrXLSFileName + Environment.NewLine +
                                    "lstrXLSWorkSheetName = " + lstrXLSWorkSheetName + Environment.NewLine +
                                    "lstrXLSColumnPriKey = " + lstrXLSColumnPriKey + Environment.NewLine +
                                    "lintXLSRowParams = " + lintXLSRowParams.ToString() + Environment.NewLine +
                                    "lstrXLSColumnFirst = " + lstrXLSColumnFirst + Environment.NewLine +
                                    "lstrXLSColumnLast = " + lstrXLSColumnLast + Environment.NewLine +
                                    "lintXLSRowFirst = " + lintXLSRowFirst.ToString() + Environment.NewLine +
                                    "lintXLSRowLast = " + lintXLSRowLast.ToString() + Environment.NewLine +
                                    "lstrFilterName = " + lstrFilterName + Environment.NewLine +
                                    "lstrRVTTitleBlockName = " + lstrRVTTitleBlockName + Environment.NewLine +
                                    "lblnLogResultsOnly = " + lblnLogResultsOnly.ToString() + Environment.NewLine +
                                    "lblnAddNewSheets = " + lblnAddNewSheets.ToString() + Environment.NewLine +
                                    "lblnIgnoreExistingSheets = " + lblnIgnoreExistingSheets.ToString() + Environment.NewLine +
                                    "lblnDisplayDebugMessages = " + lblnDisplayDebugMessages.ToString());
                }

                // GetFormData fails when the Excel file cannot be opened; the import then ends
                // before the document is touched.
                if (!lblnReturnValGetFormData)
                {
                    System.Windows.Forms.MessageBox.Show("Invalid data selected", "Error", MessageBoxButtons.OK);
                    return Autodesk.Revit.UI.Result.Cancelled;
                }

                lReturn = MDIImportProcess(
                            pDoc,
                            lstrXLSFileName,
                            lstrXLSWorkSheetName,
                            lstrXLSColumnPriKey,
                            lintXLSRowParams,
                            lstrXLSColumnFirst,
                            lstrXLSColumnLast,
                            lintXLSRowFirst,
                            lintXLSRowLast,
                            lstrFilterName,
                            lstrRVTTitleBlockName,
                            lblnLogResultsOnly,
                            lblnAddNewSheets,
                            lblnIgnoreExistingSheets,
                            out lstrLogFileText,
                            out lintObjectsProcessed,
                            out lstrResults,
                            lblnDisplayDebugMessages);

                if (lReturn == Autodesk.Revit.UI.Result.Succeeded)
                {
                    // lstrResults already starts with blank lines (plus the log-only banner when
                    // set) followed by the counts, so the header reads as a title followed by the
                    // summary.
                    string lstrHeader = "Realtime Toolkit - MDI Importer" + lstrResults;
                    string lstrTime = Realtime.Common.Toolkit.TimeTools.TimeSpanMessage(startTime, "Total time to process: ");
                    string lstrComputerName = Environment.UserName.ToLower();
                    string lstrDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm");

                    // The log path is named only when logging was requested for this run.
                    string lstrFile = "Refer Log File: " + (pblnLogResults ? m_strLogFileNameFull : "No log file created");
                    string lstrMsg1 = lstrHeader + Environment.NewLine + Environment.NewLine + lstrFile + Environment.NewLine + Environment.NewLine + lstrTime;

                    // Log text order is summary header, Revit path, elapsed time, then the
                    // comma-separated parameter lines that MDIImportProcess returned in
                    // lstrLogFileText.
                    lstrLogFileText = lstrHeader
                                        + Environment.NewLine + Environment.NewLine
                                        + lstrLogHeader
                                        + Environment.NewLine + Environment.NewLine
                                        + lstrTime
                                        + Environment.NewLine + Environment.NewLine
                                        + lstrLogFileText;


                    if (pblnLogResults)
                    {
                        // The log is written only after the text is fully assembled, and only on
                        // the success branch.
                        FileTools.WriteTextFile(m_strLogFileNameFull, true, lstrLogFileText);

                        cmdLogFileOpen.Visible = true;
                    }
                    if (lstrMsg1 != "")
                    {
                        MessageBox.Show(lstrMsg1, "Results");
                    }
                }
            }

            return lReturn;
        }

        /// <summary>
        /// Serialises the form's control state to the per-form state file that SetupForm reads
        /// back. pblnShowSaveMsg controls only the confirmation box. Returns false and logs when
        /// serialisation throws; both callers ignore the result.
        /// </summary>
        private bool SaveClick(bool pblnShowSaveMsg)
        {
            bool lblnRetVal = false;
            string lstrFormName = this.Name;
            // Same arguments as in SetupForm, so the file written here is the one restored on the
            // next opening.
            string lstrFormSerialiseName = FileTools.GetWinFormStateFileNameFull("Revit", ApplicationInfo.GetVersionYear(), lstrFormName);

            if (chkDisplayDebugMessages.Checked)
            {
                MessageBox.Show("lstrFormName = " + lstrFormName + Environment.NewLine +
                                "lstrFormSerialiseName = " + lstrFormSerialiseName);
            }

            try
            {
                FormSerialisor.Serialise(this, lstrFormSerialiseName);
                if (pblnShowSaveMsg) { MessageBox.Show("Settings saved", "Realtime Toolkit"); }
                lblnRetVal = true;
            }
            catch(Exception ex)
            {
                SimpleLog.Log(ex);
            }

            return lblnRetVal;
        }

        /// <summary>
        /// When Log Results gets focus, a temporary tooltip shows the log path at the box's
        /// top-left corner for 3000 ms; a new ToolTip is created on each entry instead of reusing
        /// toolTip1.
        /// </summary>
        private void chkLogResults_Enter(object sender, EventArgs e)
        {
            CheckBox chk = (CheckBox)sender;

            int timeDelay = 3000;
            ToolTip ttip = new ToolTip();

            ttip.Show(m_strLogFileNameFull, chk, 0, 0, timeDelay);
        }

        private void cmdXLSWorksheetCheck_Click(object sender, EventArgs e)
        {
            XLSWorksheetCheckClick();
        }

        /// <summary>
        /// Opens the log in Notepad, with the path passed as Notepad's argument; a blank path gets
        /// an error box instead. The button stays hidden until a log has been written in this
        /// session.
        /// </summary>
        private void cmdLogFileOpen_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(m_strLogFileNameFull))
            {
                System.Windows.Forms.MessageBox.Show("Log file not saved. Please confirm settings", "Error");
                return;
            }

            System.Diagnostics.Process.Start("notepad.exe", m_strLogFileNameFull);
        }

        private void cmdXLSFileBrowse_Click(object sender, System.EventArgs e)
        {
            // m_strCurrentFileNameFull is the fallback starting folder and the path the chosen
            // file is compared with before reloading worksheets.
            XLSFileBrowseClick(m_strCurrentFileNameFull);
        }

        /// <summary>
        /// Copies the form's settings into out values for ProcessClick. Numeric boxes go through
        /// StringToInteger with 2 for the parameter row, 2 for the first data row and 20 for the
        /// last as its second argument. Worksheet and title block names come from the selected
        /// items and stay empty when nothing is selected. Returns true only if the Excel file
        /// opens; every out value is assigned either way, so callers must test the result before
        /// using them.
        /// </summary>
        private bool GetFormData(out string pstrXLSFileName,
                                 out string pstrXLSWorkSheetName,
                                 out string pstrXLSColumnPriKey,
                                 out int pintXLSRowParams,
                                 out string pstrXLSColumnFirst,
                                 out string pstrXLSColumnLast,
                                 out int pintXLSRowFirst,
                                 out int pintXLSRowLast,
                                 out string pstrFilterName,
                                 out string pstrRVTTitleBlockName,
                                 out bool pblnLogResultsOnly,
                                 out bool pblnAddNewSheets,
                                 out bool pblnIgnoreExistingSheets,
                                 out bool pblnDisplayDebugMessages)
        {
            bool retVal = false;
            string lstrMsg = String.Empty;

            string lstrXLSFileName = txtXLSFileName.Text;
            string lstrXLSWorkSheetName = String.Empty;
            string lstrXLSColumnPriKey = txtXLSColumnPriKey.Text;
            int lintXLSRowParams = StringTools.StringToInteger(txtXLSRowParams.Text, 2);
            string lstrXLSColumnFirst = txtXLSColFirst.Text;
            string lstrXLSColumnLast = txtXLSColLast.Text;
            int lintXLSRowFirst = StringTools.StringToInteger(txtXLSRowFirst.Text, 2);
            int lintXLSRowLast = StringTools.StringToInteger(txtXLSRowLast.Text, 20);
            string lstrFilterName = txtFilterName.Text;
            string lstrRVTTitleBlockName = String.Empty;
            bool lblnLogResultsOnly = chkLogResultsOnly.Checked;
            bool lblnAddNewSheets = chkAddNewSheets.Checked;
            bool lblnIgnoreExistingSheets = chkIgnoreExistingSheets.Checked;
            bool lblnDisplayDebugMessages = chkDisplayDebugMessages.Checked;

            try
            {
                // Opening the file is the only check made here; a missing or locked file throws
                // into the catch below and the result stays false.
                FileStream fs = new FileStream(lstrXLSFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                if (fs == null)
                {
                    MessageBox.Show("GetFormData.FileStream: fail", "Error");
                }

                if (cboXLSWorksheet.SelectedIndex > -1)
                {
                    // Reads SelectedItem rather than Text, so only a worksheet actually in the
                    // list can be passed on.
                    lstrXLSWorkSheetName = cboXLSWorksheet.SelectedItem.ToString();
                }

                if (cboTitleBlockNames.SelectedIndex > -1)
                {
                    // Title block name is empty unless Add New Sheets loaded the combo and an item
                    // is selected.
                    lstrRVTTitleBlockName = cboTitleBlockNames.SelectedItem.ToString();
                }

                retVal = true;
            }
            catch (Exception ex)
            {
                string lstrMsg1 = "An error occurred: ";
                MessageBox.Show(Realtime.Common.Toolkit.UtilityLibrary.ErrorMessage(ex, MethodInfo.GetCurrentMethod().Name.ToString(), lstrMsg1), "Error");
            }

            // Assigned after the try so the out values are set on both the success and failure
            // paths.
            pstrXLSFileName = lstrXLSFileName;
            pstrXLSWorkSheetName = lstrXLSWorkSheetName;
            pstrXLSColumnPriKey = lstrXLSColumnPriKey;
            pintXLSRowParams = lintXLSRowParams;
            pstrXLSColumnFirst = lstrXLSColumnFirst;
            pstrXLSColumnLast = lstrXLSColumnLast;
            pintXLSRowFirst = lintXLSRowFirst;
            pintXLSRowLast = lintXLSRowLast;
            pstrFilterName = lstrFilterName;
            pstrRVTTitleBlockName = lstrRVTTitleBlockName;
            pblnLogResultsOnly = lblnLogResultsOnly;
            pblnAddNewSheets = lblnAddNewSheets;
            pblnIgnoreExistingSheets = lblnIgnoreExistingSheets;
            pblnDisplayDebugMessages = lblnDisplayDebugMessages;

            return retVal;
        }

        /// <summary>
        /// Runs one import pass and builds the summary for ProcessClick. It reloads title blocks
        /// from pDoc, picks the one named pstrRVTTitleBlockName and opens the Excel file. Both go
        /// to MDIImportProcessLogOnlyOption, which does all per-row work in log-only and update
        /// modes alike. Its counts become the summary lines, and pintObjectsProcessed is existing
        /// sheets processed plus new sheets created. Returns Succeeded once that call returns; a
        /// failure to open the file throws out of this method.
        /// </summary>
        private Result MDIImportProcess(Document pDoc,
                           string pstrXLSFileName,
                           string pstrXLSWorkSheetName,
                           string pstrXLSColumnPriKey,
                           int pintXLSRowParams,
                           string pstrXLSColumnFirst,
                           string pstrXLSColumnLast,
                           int pintXLSRowFirst,
                           int pintXLSRowLast,
                           string pstrFilterName,
                           string pstrRVTTitleBlockName,
                           bool pblnLogResultsOnly,
                           bool pblnAddNewSheets,
                           bool pblnIgnoreExistingSheets,
                           out string pstrLogFileText,
                           out int pintObjectsProcessed,
                           out string pstrMsgResults,
                           bool pblnDisplayDebugMessages)
        {
            Result lReturn = Autodesk.Revit.UI.Result.Cancelled;
            DateTime lDateTimeStart = DateTime.Now;
            string lstrRevitPathName = pDoc.PathName;
            string lstrMsg = String.Empty;

            // Out values are set up front so they are defined even on the early return.
            pstrLogFileText = String.Empty;
            pintObjectsProcessed = 0;
            pstrMsgResults = String.Empty;

            IList<Element> allTitleBlocks = null;
            // A fresh list rather than the form's cached one, so title blocks loaded since the
            // form opened are found.
            List<string> allTitleBlockNames = Realtime.Revit.Toolkit.ViewTools.GetTitleBlockNames(pDoc, out allTitleBlocks);
            bool lblnHaveTitleBlocks = false;

            if (allTitleBlockNames.Count > 0) { lblnHaveTitleBlocks = true; }
            FamilySymbol lTb = null;

            if (lblnHaveTitleBlocks)
            {
                // lTb stays null when the document has no title blocks, and a null title block
                // later stops sheet creation for rows with no matching sheet.
                lTb = ViewTools.ChooseTitleBlock(pstrRVTTitleBlockName, allTitleBlocks);
            }

            // Opened with FileShare.ReadWrite like the other reads, so a workbook open in Excel
            // can still be imported; the using block below owns the stream and closes it.
            FileStream fs = new FileStream(pstrXLSFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

            if (fs == null)
            {
                MessageBox.Show(lstrMsg, "Error");
                return Autodesk.Revit.UI.Result.Cancelled;
            }

            int lintTotalRowsRead = 0;
            int lintTotalStrikethroughsIgnored = 0;
            int lintTotalBlanksIgnored = 0;
            int lintTotalExistingSheetsProcessed = 0;
            int lintTotalNewSheetsCreated = 0;
            int lintTotalParametersRead = 0;
            int lintTotalParameterSuccessfullyProcessed = 0;
            string lstrLogFileTextDetail = string.Empty;
            string lstrMsgResultSummary = string.Empty;

            using (fs)
            {
                string lstrLogHeader = "";
                lstrLogHeader += "RevitPathName=" + lstrRevitPathName + Environment.NewLine;
                lstrLogHeader += "ExcelFileName=" + pstrXLSFileName + Environment.NewLine;
                lstrLogHeader += "ExcelWorkSheetName=" + pstrXLSWorkSheetName + Environment.NewLine;
                lstrLogHeader += "ExcelColumnPriKey=" + pstrXLSColumnPriKey + Environment.NewLine;
                lstrLogHeader += "ExcelParamRow=" + pintXLSRowParams.ToString() + Environment.NewLine;
                lstrLogHeader += "ExcelParamColumnFirst=" + pstrXLSColumnFirst + Environment.NewLine;
                lstrLogHeader += "ExcelParamColumnLast=" + pstrXLSColumnLast + Environment.NewLine;
                lstrLogHeader += "ExcelReadRowFirst=" + pintXLSRowFirst.ToString() + Environment.NewLine;
                lstrLogHeader += "ExcelReadRowLast=" + pintXLSRowLast.ToString() + Environment.NewLine;
                lstrLogHeader += "ExcelFilterName=" + pstrFilterName + Environment.NewLine;
                lstrLogHeader += "RevitTitleBlockName=" + pstrRVTTitleBlockName;

                // Despite its name this call performs the updates too; pblnLogResultsOnly alone
                // decides whether the document changes.
                MDIImportProcessLogOnlyOption(
                    pDoc,
                    pstrXLSFileName,
                    fs,
                    pstrXLSWorkSheetName,
                    pstrXLSColumnPriKey,
                    pintXLSRowParams,
                    pstrXLSColumnFirst,
                    pstrXLSColumnLast,
                    pintXLSRowFirst,
                    pintXLSRowLast,
                    pstrFilterName,
                    lTb,
                    pblnLogResultsOnly,
                    out lintTotalRowsRead,
                    out lintTotalStrikethroughsIgnored,
                    out lintTotalBlanksIgnored,
                    out lintTotalExistingSheetsProcessed,
                    out lintTotalNewSheetsCreated,
                    out lintTotalParametersRead,
                    out lintTotalParameterSuccessfullyProcessed,
                    out lstrLogFileTextDetail,
                    pblnDisplayDebugMessages);

                string lstrTitle = String.Empty;

                // The banner line makes clear that nothing in the project changed during a
                // log-only run.
                if (pblnLogResultsOnly)
                {
                    lstrTitle = Environment.NewLine + Environment.NewLine + "Log Results Only (no changes to Revit project)" + Environment.NewLine + Environment.NewLine;
                }
                else
                {
                    lstrTitle = Environment.NewLine + Environment.NewLine;
                }

                // E.g. 12 rows read, 2 strikethroughs, 1 blank, 7 existing and 2 new give five
                // count lines and then the parameter total, with no newline after the last line.
                pstrMsgResults = lstrTitle +
                                 "Total MDI Rows Read: " + lintTotalRowsRead.ToString() + Environment.NewLine;

                pstrMsgResults += "Total Strikethroughs Ignored: " + lintTotalStrikethroughsIgnored.ToString() + Environment.NewLine;
                pstrMsgResults += "Total Blanks/Errors Ignored: " + lintTotalBlanksIgnored.ToString() + Environment.NewLine;
                pstrMsgResults += "Total Existing Sheets Processed: " + lintTotalExistingSheetsProcessed.ToString() + Environment.NewLine;
                pstrMsgResults += "Total New Sheets Created: " + lintTotalNewSheetsCreated.ToString() + Environment.NewLine;
                pstrMsgResults += "Total Parameters Processed: " + lintTotalParameterSuccessfullyProcessed.ToString();

                if (pblnDisplayDebugMessages)
                {
                    MessageBox.Show("lstrLogFileNameFull = " + m_strLogFileNameFull + Environment.NewLine +
                                    "lstrLogFileText = " + lstrLogFileTextDetail);
                }

                // Success is set once the per-row call returns; its own error flag is not
                // consulted, and errors inside it have already been shown.
                lReturn = Autodesk.Revit.UI.Result.Succeeded;
            }

            // E.g. 7 existing sheets processed and 2 created give 9 objects processed.
            pintObjectsProcessed = lintTotalExistingSheetsProcessed + lintTotalNewSheetsCreated;
            pstrLogFileText = lstrLogFileTextDetail;

            return lReturn;
        }

        /// <summary>
        /// Does the per-row import for both modes, with pblnlogResultsOnly deciding whether the
        /// document changes. It reads parameter names from row pintXLSRowParams between the first
        /// and last columns and builds a DataTable of data rows. For each row it finds or creates
        /// the sheet, renames it and writes or reads each column as a sheet parameter, inside one
        /// TransactionGroup per sheet. Each processed parameter adds a list row and a log line,
        /// counts come back through out values, and the return is true when an exception stopped
        /// the run.
        /// </summary>
        private bool MDIImportProcessLogOnlyOption(Document pDoc,
                                              string pstrXLSFileName,
                                              FileStream fs,
                                              string pstrXLSWorkSheetName,
                                              string pstrXLSColumnPriKey,
                                              int pintXLSRowParams,
                                              string pstrXLSColumnFirst,
                                              string pstrXLSColumnLast,
                                              int pintXLSRowFirst,
                                              int pintXLSRowLast,
                                              string pstrFilterName,
                                              FamilySymbol pTb,
                                              bool pblnlogResultsOnly,
                                              out int pintTotalRowsRead,
                                              out int pintTotalStrikethroughsIgnored,
                                              out int pintTotalBlanksIgnored,
                                              out int pintTotalExistingSheetsProcessed,
                                              out int pintTotalNewSheetsCreated,
                                              out int pintTotalParametersRead,
                                              out int pintTotalParametersProcessed,
                                              out string pstrLogFileText,
                                              bool pblnDisplayDebugMessages)
        {
            bool lblnError = false;
            int lintRowNum = 0;
            string lstrCellValuePriKeyDebug = String.Empty;
            string lstrLogFileTextMaster = String.Empty;
            string lstrLogFileTextDetail = String.Empty;

            pintTotalRowsRead = 0;
            pintTotalStrikethroughsIgnored = 0;
            pintTotalBlanksIgnored = 0;
            pintTotalExistingSheetsProcessed = 0;
            pintTotalNewSheetsCreated = 0;
            pintTotalParametersRead = 0;
            pintTotalParametersProcessed = 0;

            // The wait cursor covers the whole run, and the finally block restores it even after a
            // failure.
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                // Header of the comma-separated log; each parameter line added below carries these
                // four fields in this order.
                lstrLogFileTextMaster = "Parameter Name,SHEET - Parameter Value OLD,MDI - Parameter Value NEW,Status";
                bool lblnSuccess = false;

                // Results from any earlier run are cleared so the list shows only this run.
                this.lsvResults.Items.Clear();

                // Two-column array with one row per header cell: index 0 holds the cell address
                // and index 1 the cell value, which is the parameter name.
                string[,] arrCellAddressRefs =  //"Cell Address Index", "Value"
                    OpenXMLTools.CreateCellAddressCellValueArray(
                        pstrXLSFileName,
                        pstrXLSWorkSheetName,
                        pintXLSRowParams,
                        pstrXLSColumnFirst,
                        pstrXLSColumnLast,
                        pblnDisplayDebugMessages);

                List<string> lstrColumns = new List<string>();

                // Length counts every element of the two-dimensional array, so halving it gives
                // the row count; e.g. 8 header cells give a Length of 16 and 8 iterations.
                for (int i = 0; i < arrCellAddressRefs.Length / 2; i++)
                {
                    string lstrColumnHeaderValue = arrCellAddressRefs[i, 1];
                    lstrColumns.Add(lstrColumnHeaderValue);
                }

                int lintParameterTotalBeforeDistinct = lstrColumns.Count;

                int lintParameterNames = lstrColumns.Distinct().Count();

                if (pblnDisplayDebugMessages)
                {
                    string lstrColRef = string.Empty;
                    for (int i = 0; i < arrCellAddressRefs.Length / 2; i++)
                    {
                        string lstrColumnNum = arrCellAddressRefs[i, 0];
                        string lstrParameterName = arrCellAddressRefs[i, 1];

                        lstrColRef = lstrColRef + Environment.NewLine +
                                    "lstrColumnNum = " + lstrColumnNum + "|" +
                                    "lstrParameterName = " + lstrParameterName;
                    }

                    MessageBox.Show("MDITools.MDIImportProcessLogOnlyOption" + Environment.NewLine + lstrColRef);
                }

                // Builds the table of data rows between pintXLSRowFirst and pintXLSRowLast, with
                // the out counts reporting rows read, rows skipped and parameters read. The loop
                // below reads columns named Sheet Number and Sheet Name from each row, and a
                // missing one makes the row indexer throw into the outer catch.
                System.Data.DataTable dt = OpenXMLTools.CreateDataTableMDI(
                                      arrCellAddressRefs,
                                      fs,
                                      pstrXLSWorkSheetName,
                                      pintXLSRowParams,
                                      pstrXLSColumnPriKey,
                                      pintXLSRowFirst,
                                      pintXLSRowLast,
                                      true,
                                      out pintTotalRowsRead,
                                      out pintTotalStrikethroughsIgnored,
                                      out pintTotalBlanksIgnored,
                                      out pintTotalParametersRead,
                                      pblnDisplayDebugMessages);

                if (pblnDisplayDebugMessages)
                {
                    string lstrDisplay = string.Empty;

                    // The debug dump walks column by column, so each output line holds one
                    // column's values across every row.
                    foreach (System.Data.DataColumn col in dt.Columns)
                    {
                        foreach (System.Data.DataRow row in dt.Rows)
                        {
                            lstrDisplay += ", " + row[col.ColumnName].ToString();
                        }
                        lstrDisplay += Environment.NewLine;
                    }

                    MessageBox.Show("MDIImportProcessLogOnlyOption()" + Environment.NewLine +
                                    "dt.Rows.Count.ToString = " + dt.Rows.Count.ToString() + Environment.NewLine +
                                    lstrDisplay);
                }

                int lintIterationOverall = 0;

                bool lblnNewSheetFailed = false;

                string lstrWordSingularOveral = "Row";
                // The overall bar has one step per data row; e.g. 5 rows give the text 3 of 5 Rows
                // Complete, while a single row keeps the singular Row.
                int lintTotalIterationsOverall = dt.Rows.Count;

                if (lintTotalIterationsOverall > 1) { lstrWordSingularOveral = StringTools.PluralString(lstrWordSingularOveral); }

                string _overallFormat = "{0} of " + lintTotalIterationsOverall.ToString() + " " + lstrWordSingularOveral + " Complete";
                string _overallCaption = "Overall Process: ";

                string lstrWordSingularCurrent = "Element";
                // The current-task bar is fixed at one step, so it is reset at the top of each row
                // and incremented once at the end.
                int lintIterationCurrent = 1;
                int lintTotalIterationsCurrent = 1;

                if (lintTotalIterationsCurrent > 1) { lstrWordSingularCurrent = StringTools.PluralString(lstrWordSingularCurrent); }
                string _currentFormat = "{0} of " + lintTotalIterationsCurrent.ToString() + " " + lstrWordSingularCurrent;
                string _currentCaption = "Current Task: ";

                using (ProgressFormMulti form = new ProgressFormMulti(_overallCaption, _overallFormat, lintTotalIterationsOverall, _currentCaption, _currentFormat, lintTotalIterationsCurrent))
                {
                    form.Text = _overallCaption;
                    // DoEvents lets the progress form paint before the first row ties up this
                    // thread.
                    System.Windows.Forms.Application.DoEvents();

                    foreach (System.Data.DataRow row in dt.Rows)
                    {
                        // The abort flag is checked only at the start of a row, so a row in
                        // progress always finishes and rows already committed stay committed.
                        if (form.GetAbortFlag() == true) { break; }

                        form.ResetCurrent(_currentCaption, "");

                        // Row index used only in error messages; it counts table rows from zero,
                        // not worksheet row numbers.
                        lintRowNum = lintIterationOverall;

                        string lstrCellValuePriKey = string.Empty;
                        string lstrCellSheetName = string.Empty;

                        lstrCellValuePriKey = row["Sheet Number"].ToString();
                        lstrCellSheetName = row["Sheet Name"].ToString();
                        // Kept outside the row scope so the catch blocks can report the key being
                        // handled when the error arose.
                        lstrCellValuePriKeyDebug = lstrCellValuePriKey;


                        if (pblnDisplayDebugMessages)
                        {
                            MessageBox.Show("MDIImportProcessLogOnlyOption()" + Environment.NewLine +
                                            "lstrSheetName (Number) = " + lstrCellSheetName + Environment.NewLine +
                                            "lstrCellValuePriKey = " + lstrCellValuePriKey);
                        }

                        // A blank Sheet Name cell gets a fixed placeholder, so a created or
                        // renamed sheet never receives an empty name.
                        if (lstrCellSheetName == string.Empty)
                        {
                            lstrCellSheetName = "Realtime AutoGenerated";
                        }

                        Element lViewSheetElement;
                        ElementId lViewSheetElementId;

                        // No sheet has this number: create one when a title block is available,
                        // otherwise mark the row as failed so its parameters are skipped.
                        if (!ViewTools.GetViewSheetByNumber(pDoc, lstrCellValuePriKey, out lViewSheetElement, out lViewSheetElementId))
                        {
                            if (pblnDisplayDebugMessages)
                            {
                                MessageBox.Show("MDIImportProcessLogOnlyOption()" + Environment.NewLine +
                                                "lstrCellValuePriKey = " + lstrCellValuePriKey + Environment.NewLine +
                                                "No Sheets by that number");
                            }
                            if (pTb != null)
                            {
                                // Counted before creation is attempted and also in log-only mode,
                                // so the total covers sheets that would be created as well as ones
                                // actually created.
                                pintTotalNewSheetsCreated += 1;

                                if (pblnlogResultsOnly)
                                {
                                    #region Log Only
                                    // In log-only mode no sheet is made, but a line for the
                                    // rt_SheetGroup marker is still logged, followed by whatever
                                    // detail text the previous step left.
                                    lstrLogFileTextMaster = lstrLogFileTextMaster + Environment.NewLine +
                                                            "rt_SheetGroup" + "," +
                                                            "rtAutoGenerated" + "," +
                                                            lstrLogFileTextDetail;
                                    #endregion Log Only
                                }
                                else
                                {
                                    // One TransactionGroup per new sheet; Assimilate merges its
                                    // inner transactions into a single undo entry, and RollBack
                                    // discards them when creation throws.
                                    using (TransactionGroup transSheetGroup = new TransactionGroup(pDoc, "MDI Import - Create Sheet"))
                                    {
                                        // The group name carries the key, e.g. MDI Import - Create
                                        // Sheet: A101 for sheet number A101.
                                        transSheetGroup.SetName("MDI Import - Create Sheet: " + lstrCellValuePriKey);

                                        if (transSheetGroup.Start() == TransactionStatus.Started)
                                        {
                                            try
                                            {
                                                #region CreateSheet
                                                ElementId lViewSheetId_LastCreated =
                                                    _ViewSheetsCreatePrintable.
                                                        CreateSheetViaPlaceholder(pDoc,
                                                                                  lstrCellValuePriKey,
                                                                                  lstrCellSheetName,
                                                                                  pTb
                                                                                  );

                                                // A null id means creation failed, which skips this
                                                // row's parameters.
                                                if (lViewSheetId_LastCreated != null)
                                                {
                                                    lViewSheetElement = pDoc.GetElement(lViewSheetId_LastCreated);

                                                    lblnNewSheetFailed = false;
                                                    // New sheets are tagged with rt_SheetGroup set to
                                                    // rtAutoGenerated, and the out text is logged beside
                                                    // the tag when the write succeeds.
                                                    lblnSuccess = ParameterTools.PutSheetParameterValue(pDoc, lViewSheetElement, "rt_SheetGroup", "rtAutoGenerated", out lstrLogFileTextDetail);

                                                    if (lblnSuccess)
                                                    {
                                                        lstrLogFileTextMaster = lstrLogFileTextMaster + Environment.NewLine +
                                                                                "rt_SheetGroup" + "," +
                                                                                "rtAutoGenerated" + "," +
                                                                                lstrLogFileTextDetail;
                                                    }
                                                }
                                                else
                                                {
                                                    lblnNewSheetFailed = true;
                                                }
                                                #endregion CreateSheet

                                                // Assimilate runs whether or not the id came back,
                                                // so a failed creation still closes the group.
                                                transSheetGroup.Assimilate();
                                            }
                                            catch (Exception ex)
                                            {
                                                MessageBox.Show(Realtime.Common.Toolkit.UtilityLibrary.ErrorMessage(ex, MethodInfo.GetCurrentMethod().Name.ToString(), "Filename"), "Error");
                                                transSheetGroup.RollBack();
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without a title block the sheet cannot be created, so the
                                // parameter pass below is skipped for this row.
                                lblnNewSheetFailed = true;
                            }
                        }
                        else
                        {
                            // An existing sheet is counted here and then goes through the same
                            // parameter pass as new sheets.
                            pintTotalExistingSheetsProcessed = pintTotalExistingSheetsProcessed + 1;
                        }

                        // The sheet is looked up again so one created just above is found; in
                        // log-only mode the parameter block still runs when no sheet exists.
                        if (!lblnNewSheetFailed)
                        {
                            //Possibly none exist and create new sheets option may not be on.
                            if (!ViewTools.GetViewSheetByNumber(pDoc, lstrCellValuePriKey, out lViewSheetElement, out lViewSheetElementId) && !pblnlogResultsOnly)
                            {
                                if (pblnDisplayDebugMessages)
                                {
                                    MessageBox.Show("MDIImportProcessLogOnlyOption()" + Environment.NewLine +
                                                    "lstrCellValuePriKey = " + lstrCellValuePriKey + " = " + Environment.NewLine +
                                                    "No Sheets exist by that number" + Environment.NewLine +
                                                    "Either AddNewSheets was turned off, or something really bad happened");
                                }
                            }
                            else
                            {
                                if (pblnDisplayDebugMessages)
                                {

                                    // Debug only: lists the sheet's current parameters before any
                                    // change.
                                    string lStr = ParameterTools.GetSheetParameters(pDoc, lViewSheetElement);
                                    MessageBox.Show("MDIImportProcessLogOnlyOption()" + Environment.NewLine +
                                                    "lstrCellValuePriKey = " + lstrCellValuePriKey + " = " + Environment.NewLine +
                                                    lStr);
                                }

                                //Process sheet name
                                if (!pblnlogResultsOnly)
                                {
                                    // Only in update mode does the sheet take the row's Sheet
                                    // Name, or the placeholder when that cell was blank.
                                    lblnSuccess = ViewTools.RenameSheet(pDoc, lViewSheetElement, lstrCellSheetName);
                                }

                                // All parameter writes for one sheet share a TransactionGroup
                                // named after the sheet number, and Assimilate makes them one undo
                                // step. An exception rolls back that sheet's changes while the
                                // loop moves on to the next row.
                                using (TransactionGroup transSheetGroup = new TransactionGroup(pDoc, "MDI Import - Set Parameters"))
                                {
                                    transSheetGroup.SetName("MDI Import - Set Parameters: " + lstrCellValuePriKey);

                                    if (transSheetGroup.Start() == TransactionStatus.Started)
                                    {
                                        try
                                        {
                                            // Every table column is treated as a parameter name,
                                            // including Sheet Name; only Sheet Number is skipped.
                                            foreach (System.Data.DataColumn col in dt.Columns)
                                            {
                                                string lstrParameterName = col.ColumnName.ToString();
                                                string lstrCellValue = row[col.ColumnName].ToString();
                                                string lstrCellValueTextEncoded = string.Empty;
                                                string lstrCellValueSheet = string.Empty;

                                                if (pblnDisplayDebugMessages)
                                                {
                                                    MessageBox.Show("MDIImportProcessLogOnlyOption()" + Environment.NewLine +
                                                                    "lstrParameterName = " + lstrParameterName + Environment.NewLine +
                                                                    "lstrCellValue = " + lstrCellValue);
                                                }

                                                string lstrDifferenceIndicator = string.Empty;

                                                //Process Parameters
                                                bool lblnIgnoreParameterData = false;
                                                // The key column is skipped because the sheet number
                                                // is the match criterion itself and is never
                                                // rewritten from the row.
                                                if (lstrParameterName == "Sheet Number")
                                                {
                                                    lblnIgnoreParameterData = true;
                                                }

                                                if (!lblnIgnoreParameterData)
                                                {
                                                    //Make changes
                                                    if (pblnlogResultsOnly)
                                                    {
                                                        // Log-only mode reads the current value into
                                                        // lstrLogFileTextDetail and counts as success, so
                                                        // the comparison below sets the old sheet value
                                                        // against the MDI value.
                                                        lstrLogFileTextDetail = ParameterTools.GetSheetParameterValue(pDoc, lViewSheetElement, lstrParameterName);
                                                        lblnSuccess = true;
                                                    }
                                                    else
                                                    {
                                                        // Update mode writes the MDI value; the out text
                                                        // then feeds both the comparison and the Value Old
                                                        // column.
                                                        lblnSuccess = ParameterTools.PutSheetParameterValue(pDoc, lViewSheetElement, lstrParameterName, lstrCellValue, out lstrLogFileTextDetail);
                                                    }

                                                    if (lblnSuccess)
                                                    {
                                                        #region Log and Message Changes

                                                        // A plain case-sensitive string comparison: Rev A
                                                        // against REV A gives CHANGED, and Rev A against Rev
                                                        // A gives NO CHANGE.
                                                        if (lstrCellValue != lstrLogFileTextDetail)
                                                        {
                                                            lstrDifferenceIndicator = "CHANGED";
                                                        }
                                                        else
                                                        {
                                                            lstrDifferenceIndicator = "NO CHANGE";
                                                        }

                                                        // Both values pass through PutQuotesToCommaString
                                                        // before going into the list and the comma-separated
                                                        // log line.
                                                        lstrCellValueTextEncoded = StringTools.PutQuotesToCommaString(lstrCellValue);
                                                        lstrCellValueSheet = StringTools.PutQuotesToCommaString(lstrLogFileTextDetail);

                                                        // The list item's columns follow the designer
                                                        // headers: sheet number, parameter name, old sheet
                                                        // value, new MDI value, status.
                                                        System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(lstrCellValuePriKey);

                                                        item.SubItems.Add(lstrParameterName);
                                                        item.SubItems.Add(lstrCellValueSheet);
                                                        item.SubItems.Add(lstrCellValueTextEncoded);
                                                        item.SubItems.Add(lstrDifferenceIndicator);
                                                        this.lsvResults.Items.Add(item);

                                                        // The log line has no sheet number field and matches
                                                        // the four-field header set at the start of the run.
                                                        lstrLogFileTextMaster = lstrLogFileTextMaster + Environment.NewLine +
                                                                                lstrParameterName + "," +
                                                                                lstrCellValueSheet + "," +
                                                                                lstrCellValueTextEncoded + "," +
                                                                                lstrDifferenceIndicator;

                                                        // Counts only parameters whose read or write
                                                        // succeeded; failed writes leave no list or log
                                                        // entry.
                                                        pintTotalParametersProcessed = pintTotalParametersProcessed + 1;
                                                        #endregion Log and Message Changes
                                                    }
                                                }
                                                else
                                                {
                                                    lblnIgnoreParameterData = false;
                                                }
                                            }

                                            pintTotalParametersProcessed = pintTotalParametersProcessed + 1;
                                            transSheetGroup.Assimilate();
                                        }
                                        catch (Exception ex)
                                        {
                                            // Reports the row index and key for the sheet whose
                                            // parameter pass threw.
                                            MessageBox.Show(Realtime.Common.Toolkit.UtilityLibrary.ErrorMessage(ex, MethodInfo.GetCurrentMethod().Name.ToString(), "lintRowNum = [" + lintRowNum + "]" + Environment.NewLine +
                                                                                                                                                    "lstrCellValuePriKeyDebug = [" + lstrCellValuePriKeyDebug + "]"), "Error");
                                            transSheetGroup.RollBack();
                                        }
                                    }
                                }
                            }
                        }
                        // Reset for every row so a failed creation does not skip parameters on
                        // later rows.
                        lblnNewSheetFailed = false;

                        //Move to next line in spreadsheet
                        lintIterationOverall = lintIterationOverall + 1;

                        #region Update progress bar
                        // Both bars advance once per row, including rows skipped for a failed
                        // creation.
                        form.IncrementCurrent(_currentCaption, "");
                        form.IncrementOverall(_overallCaption, "");
                        #endregion Update progress bar
                    }
                    // Closed explicitly before the using disposes it, including when the abort
                    // flag ended the loop.
                    form.Close();
                }

                #region Parameter Duplication Check
                // After all rows, the document is checked for duplicated parameters; the flag
                // below is fixed at true, so any non-empty report is always shown.
                string lstrDuplicationOutput = ParameterTools.ParameterDuplicatesProcess(pDoc);
                bool lblnReturnValDebugMessages = true;

                if (!string.IsNullOrWhiteSpace(lstrDuplicationOutput))
                {
                    if (lblnReturnValDebugMessages)
                    {
                        MessageBox.Show(lstrDuplicationOutput, "Results");
                    }
                }
                #endregion Parameter Duplication Check
            }
            catch (Exception ex)
            {
                // Any exception outside the per-sheet groups ends the whole run. The message
                // carries the row index and key reached, and the counts and log text gathered
                // until then are still returned.
                lblnError = true;

                MessageBox.Show(Realtime.Common.Toolkit.UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), "lintRowNum = [" + lintRowNum + "]" + Environment.NewLine +
                                                                                                                                                          "lstrCellValuePriKeyDebug = [" + lstrCellValuePriKeyDebug + "]"), "Error");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }

            // The log text is returned on every path, including after an error.
            pstrLogFileText = lstrLogFileTextMaster;

            if (pblnDisplayDebugMessages)
            {
                MessageBox.Show("pstrLogFileText = " + pstrLogFileText);
            }

            return lblnError;
        }

        /// <summary>
        /// When checked, the caption shows the log path shortened to 50 characters and the tooltip
        /// shows the full path; when unchecked, the caption goes back to plain text and the tooltip
        /// is removed.
        /// </summary>
        private void chkLogResults_CheckedChanged(object sender, EventArgs e)
        {
            if (chkLogResults.CheckState == CheckState.Unchecked)
            {
                chkLogResults.Text = "Log Results";
                toolTip1.SetToolTip(this.chkLogResults, null);
            }
            else
            {
                chkLogResults.Text = StringTools.ShortenString("Log File: " + m_strLogFileNameFull, 50);
                toolTip1.SetToolTip(this.chkLogResults, m_strLogFileNameFull);
            }
        }

        /// <summary>
        /// Checks the form values and returns false with every problem listed in pstrErrorMsg, one
        /// per line. Column boxes must hold letters only, with no spaces, and row boxes integers,
        /// with the first row at or above the last. The file must exist, a worksheet must be
        /// selected, and title blocks must be loaded when Add New Sheets is on. The duplicate
        /// header check reads the workbook, so it runs only after every other check has passed.
        /// </summary>
        private bool IsInputValid(Document pDoc, out string pstrErrorMsg)
        {
            bool lblnIsValid = true;
            string lstrMsg = String.Empty;
            string lstrMsgVBCRLF = String.Empty;

            string lstrXLSWorkSheetName = String.Empty;
            string lstrXLSFileName = txtXLSFileName.Text;
            string lstrXLSColumnFirst = txtXLSColFirst.Text;
            string lstrXLSColumnLast = txtXLSColLast.Text;
            string lstrMDIPrimaryKeyColNum = txtXLSColumnPriKey.Text;
            string lstrMDIParamRowNum = txtXLSRowParams.Text;
            string lstrMDIReadRowFrom = txtXLSRowFirst.Text;
            string lstrMDIReadRowTo = txtXLSRowLast.Text;

            // The first message is assigned and later ones appended with a leading newline, so the
            // text lists problems in the order of the checks.
            if (!StringTools.IsAlpha(lstrMDIPrimaryKeyColNum, false))
            {
                lstrMsg = "[PriKey Column] must be a valid Excel Column character, numbers and spaces not allowed";
            }
            if (!StringTools.IsNumeric(lstrMDIParamRowNum, System.Globalization.NumberStyles.Integer))
            {
                lstrMsg += Environment.NewLine + "[Parameter Row] must be a valid Excel Row number, letters and spaces not allowed";
            }
            if (!StringTools.IsAlpha(lstrXLSColumnFirst, false))
            {
                lstrMsg += Environment.NewLine + "[Parameter Column From] must be a valid Excel Column character, numbers and spaces not allowed";
            }
            if (!StringTools.IsAlpha(lstrXLSColumnLast, false))
            {
                lstrMsg += Environment.NewLine + "[Parameter Column To] must be a valid Excel Column character, numbers and spaces not allowed";
            }
            if (!StringTools.IsNumeric(lstrMDIReadRowFrom, System.Globalization.NumberStyles.Integer))
            {
                lstrMsg += Environment.NewLine + "[Excel Row First] must be a valid Excel Row number, letters and spaces not allowed";
            }
            if (!StringTools.IsNumeric(lstrMDIReadRowTo, System.Globalization.NumberStyles.Integer))
            {
                lstrMsg += Environment.NewLine + "[Excel Row Last] must be a valid Excel Row number, letters and spaces not allowed";
            }

            int lintColumnFirst = 0;
            foreach (char c in lstrXLSColumnFirst)//must be a smaller number than last in Excel
            {
                lintColumnFirst = lintColumnFirst + (int)c;
            }
            int lintColumnLast = 0;
            foreach (char c in lstrXLSColumnLast)
            {
                lintColumnLast = lintColumnLast + (int)c;
            }

            if (lintColumnFirst > lintColumnLast)
            {
                lstrMsg += Environment.NewLine + "[Parameter Column From] must come before [Parameter Column To], Excel is read left to right";
            }

            // 0 is passed as StringToInteger's second argument; non-numeric boxes have already
            // been reported above.
            int lintRowFromInt = StringTools.StringToInteger(lstrMDIReadRowFrom, 0);
            int lintRowToInt = StringTools.StringToInteger(lstrMDIReadRowTo, 0);

            // E.g. a first row of 50 and a last row of 10 fails, while equal values pass, so a
            // single row can be imported.
            if (lintRowFromInt > lintRowToInt)
            {
                lstrMsg += Environment.NewLine + "[Excel Row First] must come before [Excel Row Last], Excel is read top to bottom";
            }

            // File existence is checked here, but GetFormData still opens the file later, since it
            // can vanish or lock in between.
            if (!File.Exists(lstrXLSFileName))
            {
                lstrMsg += Environment.NewLine + "[Excel File] does not exist: " + Environment.NewLine + txtXLSFileName.Text;
            }

            if (cboXLSWorksheet.SelectedIndex <= -1)
            {
                lstrMsg += Environment.NewLine + "[Excel Worksheet] is not selected: " + Environment.NewLine + txtXLSFileName.Text;
            }

            // Matches the guard in AddNewSheetsClick, in case the box ends up checked while the
            // document has no title blocks.
            if (chkAddNewSheets.Checked == true)
            {
                if (!(m_allTitleBlockNames.Count > 0))
                {
                    lstrMsg += Environment.NewLine + "There are no loaded Title Block families. Cannot create new sheets";
                }
            }

            //validate no duplicate params in excel row            
            if (string.IsNullOrWhiteSpace(lstrMsg))
            {
                if (cboXLSWorksheet.SelectedIndex > -1)
                {
                    lstrXLSWorkSheetName = cboXLSWorksheet.SelectedItem.ToString();
                }

                int lintParamRowNum = StringTools.StringToInteger(lstrMDIParamRowNum, 0);
                bool lblnDebug = false;

                // Reads the headers the same way MDIImportProcessLogOnlyOption does, so a
                // duplicate caught here never reaches the import.
                string[,] arrCellAddressRefs =
                    OpenXMLTools.CreateCellAddressCellValueArray(lstrXLSFileName, lstrXLSWorkSheetName, lintParamRowNum, lstrXLSColumnFirst, lstrXLSColumnLast, lblnDebug);

                List<string> lstrColumns = new List<string>();

                for (int i = 0; i < arrCellAddressRefs.Length / 2; i++)
                {
                    string lstrColumnHeaderValue = arrCellAddressRefs[i, 1];
                    lstrColumns.Add(lstrColumnHeaderValue);
                }

                // E.g. headers Title, Drawn By and Title give 3 names but 2 distinct ones, so the
                // check fails.
                if (lstrColumns.Count != (lstrColumns.Distinct().Count()))
                {
                    lstrMsg += Environment.NewLine + "Duplicates Parameter Names exist in Excel Row [" + lintParamRowNum.ToString() + "]"
                                                 + Environment.NewLine + "between First Column [" + lstrXLSColumnFirst + "] and Last Column [" + lstrXLSColumnLast + "]"
                                                 + Environment.NewLine + "Please correct Master Document Index (MDI)";
                }

            }

            // Validity comes down to whether any message was collected.
            if (!string.IsNullOrWhiteSpace(lstrMsg))
            {
                lblnIsValid = false;
            }

            pstrErrorMsg = lstrMsg;
            return lblnIsValid;
        }

        /// <summary>
        /// Forces upper case on every edit; assigning the same text again raises no further
        /// TextChanged, so this ends after one pass. The other column and row boxes use
        /// CharacterCasing.Upper instead.
        /// </summary>
        private void txtXLSColumnPriKey_TextChanged(object sender, EventArgs e)
        {
            txtXLSColumnPriKey.Text = txtXLSColumnPriKey.Text.ToUpper();
        }

        private void chkIgnoreExistingSheets_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Loads or clears the title block combo and leaves it enabled only while the box is
        /// checked.
        /// </summary>
        private void chkAddNewSheets_CheckedChanged(object sender, EventArgs e)
        {
            AddNewSheetsClick(cboTitleBlockNames, chkAddNewSheets.Checked);
            cboTitleBlockNames.Enabled = chkAddNewSheets.Checked;
        }

        /// <summary>
        /// cmdLock and cmdUnlock share one position in the designer and only one is visible at a
        /// time; locking disables the key box and shows Unlock, while unlocking enables the box and
        /// shows Lock.
        /// </summary>
        private void LockUnlockClick(bool pblnLock)
        {
            txtXLSColumnPriKey.Enabled = !pblnLock;
            cmdLock.Visible = !pblnLock;
            cmdUnlock.Visible = pblnLock;
        }

        /// <summary>
        /// Keeps the tooltip equal to the full path, whether it was typed, browsed or restored.
        /// </summary>
        private void txtXLSFileName_TextChanged(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(txtXLSFileName, txtXLSFileName.Text);
        }

        private void cmdUnlock_Click(object sender, EventArgs e)
        {
            LockUnlockClick(false);
        }

        private void cmdLock_Click(object sender, EventArgs e)
        {
            LockUnlockClick(true);
        }

        private void chkLogResultsOnly_CheckedChanged(object sender, EventArgs e)
        {
            CheckState lstateLogResultsOnly = this.chkLogResultsOnly.CheckState;
        }

        /// <summary>
        /// Keeps the mirror field in step with the hidden debug box.
        /// </summary>
        private void chkDisplayDebugMessages_CheckedChanged(object sender, EventArgs e)
        {
            m_chkDisplayDebugMessages = chkDisplayDebugMessages.Checked;
        }

        /// <summary>
        /// Handler for a hidden red test button: runs FileTools.IsFileInUse, then
        /// StringTools.IsAlpha with and without spaces allowed, on the hidden text box's text and
        /// shows each result.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            string lstrDebug1 = textBox1.Text;
            bool lblnResult = FileTools.IsFileInUse(lstrDebug1);
            MessageBox.Show("IsFileInUse() = " + lblnResult.ToString() + Environment.NewLine +
                            lstrDebug1);

            lblnResult = StringTools.IsAlpha(lstrDebug1, true);
            MessageBox.Show("IsAlpha(AllowSpaces = true) = " + lblnResult.ToString() + Environment.NewLine +
                            lstrDebug1);

            lblnResult = StringTools.IsAlpha(lstrDebug1, false);
            MessageBox.Show("IsAlpha(AllowSpaces = false) = " + lblnResult.ToString() + Environment.NewLine +
                            lstrDebug1);

        }
    }
}
