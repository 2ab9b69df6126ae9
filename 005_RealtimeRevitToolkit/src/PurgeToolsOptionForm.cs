/*
 * Runs the option dialog of a Revit purge command: it collects which element categories to remove
 * and the scope, then passes them to PurgeTools.PurgeElementsProcess. The constructor takes the
 * active document, works out a log file path and restores the control states saved by an earlier
 * session. Purge passes a licence check and asks for confirmation when Revit links are ticked. It
 * then saves the current settings, and ProcessClick turns the checkboxes into a category list
 * through GetFormData, runs the purge, writes the optional log and shows a summary. Two flags hold
 * state between handlers: m_blnTriggerAllNone stops the All/None box from cascading while
 * SaveClick unticks it in code, and m_blnMessageGiven absorbs the repeated run of the Element ID
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using Realtime.Common.Forms;
using Realtime.Common.Resources;
using Realtime.Common.Resources.Enums;
using Realtime.Common.Toolkit;

using SimpleLogger;

using SecurityTools = Realtime.Common.Toolkit.SecurityTools;

namespace Realtime.Revit.Toolkit
{

    public class PurgeToolsOptionForm : Form
    {
        /// <summary>
        /// Revit application handle from the calling command; ProcessClick passes it to PurgeTools
        /// so the purge works on the active UI document.
        /// </summary>
        private UIApplication m_uiApp;
        /// <summary>
        /// Document that was active when the form opened. It is read once in the constructor and
        /// supplies the log file name and the RevitPathName line written to the log.
        /// </summary>
        private Autodesk.Revit.DB.Document m_doc;
        /// <summary>
        /// While false, the All/None handler skips the select-all cascade. SaveClick clears it just
        /// before unticking All/None in code and sets it back after serialising.
        /// </summary>
        private bool m_blnTriggerAllNone = true;
        /// <summary>
        /// Full log file path, computed once per form instance. It is shared by the Log Results
        /// label and tooltip, the open-log button and the log write in ProcessClick.
        /// </summary>
        private string m_strLogFileNameFull = string.Empty;

        /// <summary>
        /// Set after the user confirms Element ID deletion. The handler is subscribed to both
        /// CheckedChanged and CheckStateChanged, so one tick runs it twice, and this flag makes the
        /// second run reset itself instead of asking again.
        /// </summary>
        private bool m_blnMessageGiven = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button cmdProcess;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.GroupBox grpElementOptions;
        private System.Windows.Forms.CheckBox chkLinkCAD;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox grpScopeOptions;
        private System.Windows.Forms.RadioButton optProjectWide;
        private System.Windows.Forms.RadioButton optCurrentView;
        private System.Windows.Forms.CheckBox chkSelectAllNone;
        private System.Windows.Forms.CheckBox chkScopeBox;
        private System.Windows.Forms.CheckBox chkLogResults;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.CheckBox chkArea;
        private System.Windows.Forms.CheckBox chkRoom;
        private System.Windows.Forms.CheckBox chkImport;
        private System.Windows.Forms.CheckBox chkLinkRevit;
        private System.Windows.Forms.CheckBox chkSectionLines;
        private System.Windows.Forms.CheckBox chkViewsOnSheets;
        private System.Windows.Forms.CheckBox chkGrids;
        private System.Windows.Forms.CheckBox chkLevels;
        private System.Windows.Forms.GroupBox grpElementKiller;
        private System.Windows.Forms.CheckBox chkElementID;
        private System.Windows.Forms.TextBox txtElementID;
        private System.Windows.Forms.Button cmdHelp;
        private System.Windows.Forms.Button cmdSave;
        private System.Windows.Forms.CheckBox chkImageFile;
        private System.Windows.Forms.CheckBox chkTextNoteTypes;
        private System.Windows.Forms.Button cmdLogFileOpen;
        private System.Windows.Forms.CheckBox chkRefLine;
        private System.Windows.Forms.CheckBox chkCommandLineMessages;
        private System.Windows.Forms.CheckBox chkDisplayDebugMessages;

        /// <summary>
        /// Constructor where the UIApplication is supplied by the
        /// calling revit addin; the document is taken from it
        /// </summary>
        /// <param name="puiApp">
        ///  UIApplication
        /// </param>
        ///
        public PurgeToolsOptionForm(UIApplication puiApp)
        {

            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Add any initialization after the InitializeComponent() call
            this.m_uiApp = puiApp;
            // Only the document active at this point is used. Switching documents while the dialog
            // is open does not change the purge target or the log name.
            this.m_doc = puiApp.ActiveUIDocument.Document;
            // The log path is built before SetupForm so that the Log Results handler has a path to
            // show if deserialising restores that box as ticked.
            m_strLogFileNameFull = UserLogTools.GetLogFileNameFull(
                m_doc,
                true,
                "Purge",
                "_",
                ".csv");

            // Restores saved control states. Its false return is ignored, so a missing or
            // unreadable state file leaves the designer defaults in place.
            this.SetupForm();

            // The debug boxes are forced off and hidden after SetupForm. Without this, a saved
            // state could switch on debug message boxes without the user seeing the controls.
            chkDisplayDebugMessages.Checked = false;
            chkCommandLineMessages.Checked = false;
            chkDisplayDebugMessages.Visible = false;
            chkCommandLineMessages.Visible = false;
            // The open-log button stays hidden until ProcessClick has actually written a log in
            // this session.
            cmdLogFileOpen.Visible = false;
        }
        /// <summary>
        /// Populate a PurgeToolsOptions form, 
        /// if a saved version of the form exists, deserialise it
        /// </summary>
        /// <returns></returns>
        ///
        private bool SetupForm()
        {
            bool blnReturn = true;
            try
            {
                // The title set in the designer is replaced with one built from assembly
                // information.
                this.Text = AssemblyInfo.GetFormTitle("Purge");

                string strFormName = this.Name;
                // The state file is keyed by host name, Revit version year and form name, so each
                // Revit year keeps its own saved settings for this dialog. SaveClick builds the
                // same key.
                string strFormSerialiseName = FileTools.GetWinFormStateFileNameFull(
                    "Revit",
                    ApplicationInfo.GetVersionYear(),
                    strFormName);

                // On the first run no file exists yet, and the form keeps its designer defaults.
                if (System.IO.File.Exists(strFormSerialiseName))
                {
                    FormSerialisor.Deserialise(this, strFormSerialiseName);
                }
            }
            catch (Exception ex)
            {
                // Any exception while restoring is logged and swallowed, so the dialog still
                // opens.
                SimpleLog.Log(ex);
                blnReturn = false;
            }
            return blnReturn;
        }

        /// <summary>
        /// Select all the controls in the Element Options group box
        /// this will only work in the event that the checkbox changed event
        /// is triggered by the user's mouse click, but not when the event
        /// is generated by changing the checkbox state in the code
        ///
        /// Otherwise we get a runaway event where changing one checkbox,
        /// generates an event for all checkboxes in that group
        ///
        /// This is because of the setting checkstate=checked event
        /// that is used when deserialising the saved form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        ///
        private void chkSelectAllNone_CheckedChanged(object sender, EventArgs e)
        {
            if (m_blnTriggerAllNone)
            {
                // Ticks or unticks every checkbox in grpElementOptions to match the All/None box.
                UtilityLibrary.SelectAllNone(this.grpElementOptions, chkSelectAllNone.Checked);
            }
        }

        /// <summary>
        /// Close the form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            // Shared by the Close button. Because the designer sets cmdCancel as the form's
            // CancelButton, Escape also ends in a Cancel result.
            CancelClick();
        }
        /// <summary>
        /// Cancel the form and quit the add-in
        /// </summary>
        private void CancelClick()
        {
            // Setting DialogResult to Cancel lets the code that opened the dialog see that nothing
            // was purged.
            DialogResult = DialogResult.Cancel;
            Close();
        }
        /// <summary>
        /// Trigger Process Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdProcess_Click(object sender, EventArgs e)
        {
            // These globals identify the product for the licence check below.
            string commandProductCode = Globals.ProductCode;
            int commandProductYear = Globals.ProductYear;
            string commandSerialNumber = Globals.ProductSerialNumber;

            // If the licence check fails, nothing is saved or purged. The debug checkbox only
            // controls whether the check shows diagnostic messages.
            if (!SecurityTools.CommandProceed(
                    commandProductCode,
                    commandProductYear,
                    commandSerialNumber,
                    chkDisplayDebugMessages.Checked))
            {
                return;
            }


            // Ask user for confirmation of link purging
            if (chkLinkRevit.Checked)
            {
                // Any answer except Yes (here only No is possible) cancels the whole run,
                // including the settings save below.
                if (System.Windows.Forms.MessageBox.Show(
                        "Revit Links are selected for purging." + Environment.NewLine +
                        "This action cannot be undone." + Environment.NewLine +
                        Environment.NewLine +
                        "Do you REALLY wish to continue?",
                        "Error",
                        System.Windows.Forms.MessageBoxButtons.YesNo) 
                    == System.Windows.Forms.DialogResult.No)
                {
                    return;
                }
            }


            // if a serialise error occurs, we will still let the
            // cleanup process procede.
            SaveClick(false);

            // The log and debug flags are read from the checkboxes at click time. The Result
            // returned is not used here.
            ProcessClick(m_doc, chkLogResults.Checked, chkDisplayDebugMessages.Checked);
        }
        /// <summary>
        /// Trigger debug messages toggle using mouse double click
        /// in conjunction with the control key
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        ///
        private void PurgeToolsOptionForm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // This is strict equality, so only Ctrl on its own toggles the hidden debug boxes.
            // Ctrl+Shift with a double-click does nothing.
            if (ModifierKeys == Keys.Control)
            {
                // Only visibility changes here. The boxes keep their checked state, so hiding them
                // does not switch debugging off.
                UtilityLibrary.ToggleVisibility(chkDisplayDebugMessages);
                UtilityLibrary.ToggleVisibility(chkCommandLineMessages);
            }
        }
        /// <summary>
        /// When Element ID checked, clear and disable
        /// other options
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkElementID_CheckedChanged(object sender, EventArgs e)
        {
            // When the box is unticked, the else branch clears the ID text and enables the
            // category checkboxes again.
            if (chkElementID.Checked)
            {
                if (m_blnMessageGiven == false)
                {
                    // The warning appears only on the first of the two paired event runs for a
                    // tick, because the Yes path sets m_blnMessageGiven.
                    if (System.Windows.Forms.MessageBox.Show(
                            "This will REALLY delete the selected Element" + Environment.NewLine +
                            "as well as ALL dependent Elements." + Environment.NewLine +
                            "All other Element Purge Options will be unchecked" + Environment.NewLine +
                            Environment.NewLine +
                            "Do you REALLY wish to continue?",
                            "Error",
                            System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        m_blnMessageGiven = true;
                        // Category ticks are cleared before the group is disabled. This keeps
                        // Element ID deletion from running together with any category purge.
                        UtilityLibrary.SelectAllNone(grpElementOptions, false);
                        UtilityLibrary.EnableAllNone(grpElementOptions, false);
                        // The box is already checked at this point, so this assignment raises no
                        // further event.
                        chkElementID.Checked = true;
                        txtElementID.Enabled = true;
                    }
                    else
                    {
                        // clear and disable other options
                        chkElementID.Checked = false;
                        // On No, unticking in code runs this handler again through the else
                        // branch, which clears the same controls a second time without harm.
                        txtElementID.Text = string.Empty;
                        txtElementID.Enabled = false;
                        UtilityLibrary.EnableAllNone(grpElementOptions, true);
                    }
                }
                else  // MessageGiven is true
                {
                    // This is the second run (CheckStateChanged) after a confirmed tick. It only
                    // resets the flag so the next tick asks again.
                    m_blnMessageGiven = false;
                }
            }
            else
            {
                // clear and disable other options
                txtElementID.Text = string.Empty;
                txtElementID.Enabled = false;
                // Re-enables the category checkboxes. Their earlier ticks were cleared on
                // confirmation and are not restored.
                UtilityLibrary.EnableAllNone(grpElementOptions, true);
            }
        }
        /// <summary>
        /// Trigger Help
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdHelp_Click(object sender, EventArgs e)
        {
            // The Help button is hidden in the designer, so this runs only if the button is made
            // visible.
            HelpTools.ShowAboutDialog();
        }
        /// <summary>
        /// Trigger Save Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdSave_Click(object sender, EventArgs e)
        {
            // An explicit save shows a confirmation message. The save made from Purge runs
            // silently.
            SaveClick(pblnShowSaveMsg: true);
        }

        /// <summary>
        /// Do all the processing
        /// </summary>
        private Autodesk.Revit.UI.Result ProcessClick(
            Autodesk.Revit.DB.Document pDoc,
            bool pblnLogResults,
            bool pblnDisplayDebugMessages)
        {
            // Stays Succeeded when no category is ticked, because the purge is skipped in that
            // case.
            Result result = Autodesk.Revit.UI.Result.Succeeded;
            string strResults = string.Empty;
            // The start time is taken before reading the form, so the reported duration covers
            // reading the form, the purge and building the report.
            DateTime dblScriptStartTimeCPU = System.DateTime.Now;
            // This line is written to the log only, not shown in the message box.
            string strAppendToLogFile = "RevitPathName=" + m_doc.PathName;
            int intTotalElementsProcessed = 0;
            int intTotalElementsPurged = 0;

            ProcessScope enumProcessScope;
            List<ElementCategory> colElementCategory;
            bool blnReturnLogResults;
            string strElementID = string.Empty;

            // GetFormData returns false only when the category list is empty. Its out values are
            // still assigned, but they are then ignored.
            if (GetFormData(
                    out enumProcessScope,
                    out colElementCategory,
                    out strElementID,
                    out blnReturnLogResults) == false)
            {
                MessageBox.Show(
                    "No Element Categories selected",
                    "Error",
                    MessageBoxButtons.OK);
            }
            else
            {
                // strResults comes back with the per-element detail text. The two counters give
                // the summary figures shown below.
                result = PurgeTools.PurgeElementsProcess(
                    m_uiApp,
                    enumProcessScope,
                    colElementCategory,
                    strElementID,
                    pblnDisplayDebugMessages,
                    out strResults,
                    out intTotalElementsProcessed,
                    out intTotalElementsPurged);

                // For example, 120 processed and 7 purged gives two count lines under the title,
                // shown in both the message box and the log.
                string strTitle = "Realtime Toolkit - Element Purger" + Environment.NewLine +
                        Environment.NewLine +
                        "Total Elements Processed: " + intTotalElementsProcessed.ToString() +
                        Environment.NewLine +
                        "Total Elements Purged: " + intTotalElementsPurged.ToString();

                string strTimeMessage =
                    TimeTools.TimeSpanMessage(dblScriptStartTimeCPU, "Total time to process: ");

                // When logging is off, the message box shows a placeholder where the path would
                // be, because no file is written.
                string strLogFileDisplay = m_strLogFileNameFull;
                if (pblnLogResults == false)
                {
                    strLogFileDisplay = "No log file created";
                }
                string strLogMessage = "Refer Log File: " + strLogFileDisplay;

                // Messagebox display results
                string strMessageBoxResults = strTitle +
                                              Environment.NewLine +
                                              Environment.NewLine +
                                              strLogMessage +
                                              Environment.NewLine +
                                              Environment.NewLine +
                                              strTimeMessage;

                // End Message display
                strResults = strTitle +
                             Environment.NewLine +
                             Environment.NewLine +
                             strAppendToLogFile +
                             Environment.NewLine +
                             Environment.NewLine +
                             strTimeMessage +
                             Environment.NewLine +
                             Environment.NewLine +
                             strResults;

                // Log file creation
                if (pblnLogResults)
                {
                    // Only the log gets the full detail: title, document path, elapsed time, then
                    // the purge's own result text.
                    FileTools.WriteTextFile(m_strLogFileNameFull, true, strResults);
                    // The open-log button appears only once a log has been written.
                    cmdLogFileOpen.Visible = true;
                }

                // Display Message
                if (strMessageBoxResults != "")
                {
                    MessageBox.Show(strMessageBoxResults, "Results");
                }

            }
            return result;
        }
        /// <summary>
        /// Serialise the settings in this form with the key being the form name
        /// </summary>
        /// <returns></returns>
        ///
        private bool SaveClick(bool pblnShowSaveMsg)
        {
            bool blnReturn = false;

            string strFormName = this.Name;
            // Builds the same state file key as SetupForm, so a save here is what the next dialog
            // opens with.
            string strFormSerialiseName = FileTools.GetWinFormStateFileNameFull(
                "Revit",
                ApplicationInfo.GetVersionYear(),
                strFormName);

            // With debug on, shows the form name and state file path before saving.
            if (chkDisplayDebugMessages.Checked)
            {
                MessageBox.Show(
                    "lstrFormName = " + strFormName +
                    Environment.NewLine +
                    "lstrFormSerialiseName = " + strFormSerialiseName);
            }

            try
            {
                // This is added to catch the runaway checkchange event
                // generated in the deserialised form when it sets the all/none
                // checkbox to checked
                // Otherwise the event is initiated by the user's mouse click,
                // not the deserialisation
                if (chkSelectAllNone.CheckState == CheckState.Checked)
                {
                    // If All/None is ticked but any category box is unticked, All/None is cleared
                    // before saving. This keeps a restored form from reapplying select-all over
                    // the user's partial choice.
                    foreach (CheckBox lchk in grpElementOptions.Controls.OfType<CheckBox>())
                    {
                        if (lchk.CheckState == CheckState.Unchecked)
                        {
                            // The trigger flag is cleared first, so the CheckState change below
                            // does not fire the cascade and untick every category.
                            m_blnTriggerAllNone = false;
                            chkSelectAllNone.CheckState = CheckState.Unchecked;
                            break;
                        }
                    }
                }

                FormSerialisor.Serialise(this, strFormSerialiseName);
                // Restores normal All/None behaviour once the state file has been written.
                m_blnTriggerAllNone = true;

                if (pblnShowSaveMsg)
                {
                    MessageBox.Show("Settings saved", "Realtime Toolkit");
                }
                // Returns true only when serialisation finished without throwing. Errors are
                // logged, not raised.
                blnReturn = true;
            }

            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }

            return blnReturn;
        }
        /// <summary>
        /// Converts the checkbox states into the purge request. For example, ticking Rooms and
        /// Areas with Project Wide selected gives [Room, Area] with scope ProjectWide and returns
        /// true. Categories are added in a fixed order, not in the order they were clicked.
        /// </summary>
        private bool GetFormData(
            out ProcessScope pReturnProcessScope,
            out List<ElementCategory> pReturnElementCategories,
            out string pstrElementID,
            out bool pblnReturnLogResults)
        {
            bool blnReturn = true;

            // The element ID stays empty unless the Element ID box is ticked. The text is passed
            // on as typed, with no parsing or checking here.
            pstrElementID = string.Empty;

            pReturnElementCategories = new List<ElementCategory>();

            if (chkLinkCAD.CheckState == CheckState.Checked)
            {
                pReturnElementCategories.Add(ElementCategory.LinkCAD);
            }
            if (chkLinkRevit.CheckState == CheckState.Checked)
            {
                pReturnElementCategories.Add(ElementCategory.LinkRevit);
            }
            if (chkImport.CheckState == CheckState.Checked)
            {
                pReturnElementCategories.Add(ElementCategory.ImportCAD);
            }
            if (chkImageFile.CheckState == CheckState.Checked)
            {
                pReturnElementCategories.Add(ElementCategory.Image);
            }
            if (chkRoom.CheckState == CheckState.Checked)
            {
                pReturnElementCategories.Add(ElementCategory.Room);
            }
            if (chkArea.CheckState == CheckState.Checked)
            {
                pReturnElementCategories.Add(ElementCategory.Area);
            }
            if (chkRefLine.CheckState == CheckState.Checked)
            {
                pReturnElementCategories.Add(ElementCategory.ReferencePlane);
            }
            if (chkScopeBox.CheckState == CheckState.Checked)
            {
                pReturnElementCategories.Add(ElementCategory.ScopeBox);
            }
            if (chkTextNoteTypes.CheckState == CheckState.Checked)
            {
                pReturnElementCategories.Add(ElementCategory.TextNoteType);
            }
            if (chkElementID.CheckState == CheckState.Checked)
            {
                pReturnElementCategories.Add(ElementCategory.ElementID);
                pstrElementID = txtElementID.Text;
            }

            // Any state other than Project Wide, including neither radio button checked, counts as
            // current view only.
            if (optProjectWide.Checked)
            {
                pReturnProcessScope = ProcessScope.ProjectWide;
            }
            else
            {
                pReturnProcessScope = ProcessScope.CurrentViewOnly;
            }
            pblnReturnLogResults = chkLogResults.Checked;

            // An empty list makes the caller show "No Element Categories selected" and skip the
            // purge.
            if (pReturnElementCategories.Count == 0)
            {
                blnReturn = false;
            }

            return blnReturn;
        }
        private void chkLogResults_CheckedChanged(object sender, EventArgs e)
        {
            if (chkLogResults.CheckState == CheckState.Unchecked)
            {
                chkLogResults.Text = "Log Results";
                // Passing null removes the full-path tooltip.
                toolTip1.SetToolTip(chkLogResults, null);
            }
            else
            {
                // The label is cut to 50 characters so a long path fits on the form. The tooltip
                // keeps the full path.
                chkLogResults.Text = StringTools.ShortenString("Log File: " + m_strLogFileNameFull, 50);
                toolTip1.SetToolTip(chkLogResults, m_strLogFileNameFull);
            }
        }

        private void cmdLogFileOpen_Click(object sender, EventArgs e)
        {
            // Shows an error instead of opening Notepad when no log path was produced.
            if (string.IsNullOrWhiteSpace(m_strLogFileNameFull))
            {
                System.Windows.Forms.MessageBox.Show("Log file not saved. Please confirm settings", "Error");
                return;
            }
            // Notepad opens the file as a separate process. The file is not checked for existence
            // first.
            System.Diagnostics.Process.Start("notepad.exe", m_strLogFileNameFull);
        }
        private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Pressing F1 on the form opens the help topic for purges.
            HelpTools.HelpClick(HelpFileType.Purges);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the tooltip, which the designer created with this container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PurgeToolsOptionForm));
            this.cmdProcess = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.grpElementOptions = new System.Windows.Forms.GroupBox();
            this.chkTextNoteTypes = new System.Windows.Forms.CheckBox();
            this.chkImageFile = new System.Windows.Forms.CheckBox();
            this.chkLinkRevit = new System.Windows.Forms.CheckBox();
            this.chkImport = new System.Windows.Forms.CheckBox();
            this.chkArea = new System.Windows.Forms.CheckBox();
            this.chkRoom = new System.Windows.Forms.CheckBox();
            this.chkScopeBox = new System.Windows.Forms.CheckBox();
            this.chkSelectAllNone = new System.Windows.Forms.CheckBox();
            this.chkLinkCAD = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdHelp = new System.Windows.Forms.Button();
            this.cmdSave = new System.Windows.Forms.Button();
            this.cmdLogFileOpen = new System.Windows.Forms.Button();
            this.grpScopeOptions = new System.Windows.Forms.GroupBox();
            this.chkRefLine = new System.Windows.Forms.CheckBox();
            this.chkSectionLines = new System.Windows.Forms.CheckBox();
            this.chkViewsOnSheets = new System.Windows.Forms.CheckBox();
            this.chkGrids = new System.Windows.Forms.CheckBox();
            this.chkLevels = new System.Windows.Forms.CheckBox();
            this.optProjectWide = new System.Windows.Forms.RadioButton();
            this.optCurrentView = new System.Windows.Forms.RadioButton();
            this.chkLogResults = new System.Windows.Forms.CheckBox();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.grpElementKiller = new System.Windows.Forms.GroupBox();
            this.chkElementID = new System.Windows.Forms.CheckBox();
            this.txtElementID = new System.Windows.Forms.TextBox();
            this.chkCommandLineMessages = new System.Windows.Forms.CheckBox();
            this.chkDisplayDebugMessages = new System.Windows.Forms.CheckBox();
            this.grpElementOptions.SuspendLayout();
            this.grpScopeOptions.SuspendLayout();
            this.grpElementKiller.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdProcess
            // 
            this.cmdProcess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdProcess.Location = new System.Drawing.Point(584, 502);
            this.cmdProcess.Name = "cmdProcess";
            this.cmdProcess.Size = new System.Drawing.Size(75, 23);
            this.cmdProcess.TabIndex = 4;
            this.cmdProcess.Text = "&Purge";
            this.toolTip1.SetToolTip(this.cmdProcess, "Purge all elements in this scope");
            this.cmdProcess.UseVisualStyleBackColor = true;
            this.cmdProcess.Click += new System.EventHandler(this.cmdProcess_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.helpProvider1.SetHelpNavigator(this.cmdCancel, System.Windows.Forms.HelpNavigator.TableOfContents);
            this.cmdCancel.Location = new System.Drawing.Point(665, 502);
            this.cmdCancel.Name = "cmdCancel";
            this.helpProvider1.SetShowHelp(this.cmdCancel, true);
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "&Close";
            this.toolTip1.SetToolTip(this.cmdCancel, "Obvious");
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // grpElementOptions
            // 
            this.grpElementOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.grpElementOptions.Controls.Add(this.chkTextNoteTypes);
            this.grpElementOptions.Controls.Add(this.chkImageFile);
            this.grpElementOptions.Controls.Add(this.chkLinkRevit);
            this.grpElementOptions.Controls.Add(this.chkImport);
            this.grpElementOptions.Controls.Add(this.chkArea);
            this.grpElementOptions.Controls.Add(this.chkRoom);
            this.grpElementOptions.Controls.Add(this.chkScopeBox);
            this.grpElementOptions.Controls.Add(this.chkSelectAllNone);
            this.grpElementOptions.Controls.Add(this.chkLinkCAD);
            this.grpElementOptions.Location = new System.Drawing.Point(12, 12);
            this.grpElementOptions.Name = "grpElementOptions";
            this.grpElementOptions.Size = new System.Drawing.Size(361, 408);
            this.grpElementOptions.TabIndex = 0;
            this.grpElementOptions.TabStop = false;
            this.grpElementOptions.Text = "Element Options";
            // 
            // chkTextNoteTypes
            // 
            this.chkTextNoteTypes.AutoSize = true;
            this.chkTextNoteTypes.BackColor = System.Drawing.SystemColors.Control;
            this.chkTextNoteTypes.Location = new System.Drawing.Point(6, 180);
            this.chkTextNoteTypes.Name = "chkTextNoteTypes";
            this.chkTextNoteTypes.Size = new System.Drawing.Size(273, 17);
            this.chkTextNoteTypes.TabIndex = 8;
            this.chkTextNoteTypes.Text = "Text Note Types (Unref'd by Text Notes, Schedules)";
            this.chkTextNoteTypes.UseVisualStyleBackColor = false;
            // 
            // chkImageFile
            // 
            this.chkImageFile.AutoSize = true;
            this.chkImageFile.BackColor = System.Drawing.SystemColors.Control;
            this.chkImageFile.Location = new System.Drawing.Point(6, 88);
            this.chkImageFile.Name = "chkImageFile";
            this.chkImageFile.Size = new System.Drawing.Size(133, 17);
            this.chkImageFile.TabIndex = 3;
            this.chkImageFile.Text = "Images (jpg, bmp, png)";
            this.chkImageFile.UseVisualStyleBackColor = false;
            // 
            // chkLinkRevit
            // 
            this.chkLinkRevit.AutoSize = true;
            this.chkLinkRevit.BackColor = System.Drawing.SystemColors.Control;
            this.chkLinkRevit.Location = new System.Drawing.Point(6, 42);
            this.chkLinkRevit.Name = "chkLinkRevit";
            this.chkLinkRevit.Size = new System.Drawing.Size(85, 17);
            this.chkLinkRevit.TabIndex = 1;
            this.chkLinkRevit.Text = "Links (Revit)";
            this.chkLinkRevit.UseVisualStyleBackColor = false;
            // 
            // chkImport
            // 
            this.chkImport.AutoSize = true;
            this.chkImport.BackColor = System.Drawing.SystemColors.Control;
            this.chkImport.Location = new System.Drawing.Point(6, 65);
            this.chkImport.Name = "chkImport";
            this.chkImport.Size = new System.Drawing.Size(89, 17);
            this.chkImport.TabIndex = 2;
            this.chkImport.Text = "Imports (dwg)";
            this.chkImport.UseVisualStyleBackColor = false;
            // 
            // chkArea
            // 
            this.chkArea.AutoSize = true;
            this.chkArea.BackColor = System.Drawing.SystemColors.Control;
            this.chkArea.Location = new System.Drawing.Point(6, 134);
            this.chkArea.Name = "chkArea";
            this.chkArea.Size = new System.Drawing.Size(167, 17);
            this.chkArea.TabIndex = 5;
            this.chkArea.Text = "Areas (Redundant, Unplaced)";
            this.chkArea.UseVisualStyleBackColor = false;
            // 
            // chkRoom
            // 
            this.chkRoom.AutoSize = true;
            this.chkRoom.BackColor = System.Drawing.SystemColors.Control;
            this.chkRoom.Location = new System.Drawing.Point(6, 111);
            this.chkRoom.Name = "chkRoom";
            this.chkRoom.Size = new System.Drawing.Size(173, 17);
            this.chkRoom.TabIndex = 4;
            this.chkRoom.Text = "Rooms (Redundant, Unplaced)";
            this.chkRoom.UseVisualStyleBackColor = false;
            // 
            // chkScopeBox
            // 
            this.chkScopeBox.AutoSize = true;
            this.chkScopeBox.BackColor = System.Drawing.SystemColors.Control;
            this.chkScopeBox.Location = new System.Drawing.Point(6, 157);
            this.chkScopeBox.Name = "chkScopeBox";
            this.chkScopeBox.Size = new System.Drawing.Size(321, 17);
            this.chkScopeBox.TabIndex = 7;
            this.chkScopeBox.Text = "Scope Boxes (Unref'd by ViewPorts, Ref Planes, Grids, Levels)";
            this.chkScopeBox.UseVisualStyleBackColor = false;
            // 
            // chkSelectAllNone
            // 
            this.chkSelectAllNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkSelectAllNone.AutoSize = true;
            this.chkSelectAllNone.Location = new System.Drawing.Point(6, 385);
            this.chkSelectAllNone.Name = "chkSelectAllNone";
            this.chkSelectAllNone.Size = new System.Drawing.Size(68, 17);
            this.chkSelectAllNone.TabIndex = 9;
            this.chkSelectAllNone.Text = "All/None";
            this.chkSelectAllNone.UseVisualStyleBackColor = true;
            this.chkSelectAllNone.CheckedChanged += new System.EventHandler(this.chkSelectAllNone_CheckedChanged);
            // 
            // chkLinkCAD
            // 
            this.chkLinkCAD.AutoSize = true;
            this.chkLinkCAD.BackColor = System.Drawing.SystemColors.Control;
            this.chkLinkCAD.Location = new System.Drawing.Point(6, 19);
            this.chkLinkCAD.Name = "chkLinkCAD";
            this.chkLinkCAD.Size = new System.Drawing.Size(82, 17);
            this.chkLinkCAD.TabIndex = 0;
            this.chkLinkCAD.Text = "Links (CAD)";
            this.chkLinkCAD.UseVisualStyleBackColor = false;
            // 
            // cmdHelp
            // 
            this.cmdHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdHelp.BackColor = System.Drawing.Color.Red;
            this.cmdHelp.CausesValidation = false;
            this.cmdHelp.Location = new System.Drawing.Point(422, 502);
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(75, 23);
            this.cmdHelp.TabIndex = 6;
            this.cmdHelp.Text = "&Help!";
            this.toolTip1.SetToolTip(this.cmdHelp, "Instructions for use and comment\r\nabout the underlying structure");
            this.cmdHelp.UseVisualStyleBackColor = false;
            this.cmdHelp.Visible = false;
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // cmdSave
            // 
            this.cmdSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSave.CausesValidation = false;
            this.cmdSave.Location = new System.Drawing.Point(503, 502);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(75, 23);
            this.cmdSave.TabIndex = 3;
            this.cmdSave.Text = "&Save";
            this.toolTip1.SetToolTip(this.cmdSave, "Save settings for subesquent use");
            this.cmdSave.UseVisualStyleBackColor = true;
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // cmdLogFileOpen
            // 
            this.cmdLogFileOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdLogFileOpen.CausesValidation = false;
            this.cmdLogFileOpen.Location = new System.Drawing.Point(12, 502);
            this.cmdLogFileOpen.Name = "cmdLogFileOpen";
            this.cmdLogFileOpen.Size = new System.Drawing.Size(23, 23);
            this.cmdLogFileOpen.TabIndex = 11;
            this.cmdLogFileOpen.Text = "...";
            this.toolTip1.SetToolTip(this.cmdLogFileOpen, "Open log file");
            this.cmdLogFileOpen.UseVisualStyleBackColor = true;
            this.cmdLogFileOpen.Click += new System.EventHandler(this.cmdLogFileOpen_Click);
            // 
            // grpScopeOptions
            // 
            this.grpScopeOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpScopeOptions.Controls.Add(this.chkRefLine);
            this.grpScopeOptions.Controls.Add(this.chkSectionLines);
            this.grpScopeOptions.Controls.Add(this.chkViewsOnSheets);
            this.grpScopeOptions.Controls.Add(this.chkGrids);
            this.grpScopeOptions.Controls.Add(this.chkLevels);
            this.grpScopeOptions.Controls.Add(this.optProjectWide);
            this.grpScopeOptions.Controls.Add(this.optCurrentView);
            this.grpScopeOptions.Location = new System.Drawing.Point(379, 12);
            this.grpScopeOptions.Name = "grpScopeOptions";
            this.grpScopeOptions.Size = new System.Drawing.Size(361, 484);
            this.grpScopeOptions.TabIndex = 1;
            this.grpScopeOptions.TabStop = false;
            this.grpScopeOptions.Text = "Scope Options";
            // 
            // chkRefLine
            // 
            this.chkRefLine.AutoSize = true;
            this.chkRefLine.BackColor = System.Drawing.Color.Red;
            this.chkRefLine.Enabled = false;
            this.chkRefLine.Location = new System.Drawing.Point(124, 268);
            this.chkRefLine.Name = "chkRefLine";
            this.chkRefLine.Size = new System.Drawing.Size(231, 17);
            this.chkRefLine.TabIndex = 7;
            this.chkRefLine.Text = "Reference Planes (Unnamed, Non Hosting)";
            this.chkRefLine.UseVisualStyleBackColor = false;
            this.chkRefLine.Visible = false;
            // 
            // chkSectionLines
            // 
            this.chkSectionLines.AutoSize = true;
            this.chkSectionLines.BackColor = System.Drawing.Color.Red;
            this.chkSectionLines.Location = new System.Drawing.Point(124, 337);
            this.chkSectionLines.Name = "chkSectionLines";
            this.chkSectionLines.Size = new System.Drawing.Size(90, 17);
            this.chkSectionLines.TabIndex = 3;
            this.chkSectionLines.Text = "Section Lines";
            this.chkSectionLines.UseVisualStyleBackColor = false;
            this.chkSectionLines.Visible = false;
            // 
            // chkViewsOnSheets
            // 
            this.chkViewsOnSheets.AutoSize = true;
            this.chkViewsOnSheets.BackColor = System.Drawing.Color.Red;
            this.chkViewsOnSheets.Location = new System.Drawing.Point(124, 360);
            this.chkViewsOnSheets.Name = "chkViewsOnSheets";
            this.chkViewsOnSheets.Size = new System.Drawing.Size(107, 17);
            this.chkViewsOnSheets.TabIndex = 2;
            this.chkViewsOnSheets.Text = "Views On Sheets";
            this.chkViewsOnSheets.UseVisualStyleBackColor = false;
            this.chkViewsOnSheets.Visible = false;
            // 
            // chkGrids
            // 
            this.chkGrids.AutoSize = true;
            this.chkGrids.BackColor = System.Drawing.Color.Red;
            this.chkGrids.Location = new System.Drawing.Point(124, 314);
            this.chkGrids.Name = "chkGrids";
            this.chkGrids.Size = new System.Drawing.Size(50, 17);
            this.chkGrids.TabIndex = 4;
            this.chkGrids.Text = "Grids";
            this.chkGrids.UseVisualStyleBackColor = false;
            this.chkGrids.Visible = false;
            // 
            // chkLevels
            // 
            this.chkLevels.AutoSize = true;
            this.chkLevels.BackColor = System.Drawing.Color.Red;
            this.chkLevels.Location = new System.Drawing.Point(124, 291);
            this.chkLevels.Name = "chkLevels";
            this.chkLevels.Size = new System.Drawing.Size(57, 17);
            this.chkLevels.TabIndex = 5;
            this.chkLevels.Text = "Levels";
            this.chkLevels.UseVisualStyleBackColor = false;
            this.chkLevels.Visible = false;
            // 
            // optProjectWide
            // 
            this.optProjectWide.AutoSize = true;
            this.optProjectWide.Checked = true;
            this.optProjectWide.Location = new System.Drawing.Point(6, 18);
            this.optProjectWide.Name = "optProjectWide";
            this.optProjectWide.Size = new System.Drawing.Size(86, 17);
            this.optProjectWide.TabIndex = 0;
            this.optProjectWide.TabStop = true;
            this.optProjectWide.Text = "Project Wide";
            this.optProjectWide.UseVisualStyleBackColor = true;
            // 
            // optCurrentView
            // 
            this.optCurrentView.AutoSize = true;
            this.optCurrentView.Location = new System.Drawing.Point(6, 41);
            this.optCurrentView.Name = "optCurrentView";
            this.optCurrentView.Size = new System.Drawing.Size(109, 17);
            this.optCurrentView.TabIndex = 1;
            this.optCurrentView.Text = "Current View Only";
            this.optCurrentView.UseVisualStyleBackColor = true;
            this.optCurrentView.Visible = false;
            // 
            // chkLogResults
            // 
            this.chkLogResults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkLogResults.AutoSize = true;
            this.chkLogResults.Location = new System.Drawing.Point(41, 506);
            this.chkLogResults.Name = "chkLogResults";
            this.chkLogResults.Size = new System.Drawing.Size(82, 17);
            this.chkLogResults.TabIndex = 9;
            this.chkLogResults.Text = "Log Results";
            this.chkLogResults.UseVisualStyleBackColor = true;
            this.chkLogResults.CheckedChanged += new System.EventHandler(this.chkLogResults_CheckedChanged);
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "https://help.example/cadbim_toolkit/help_files/NuHelp.chm";
            // 
            // grpElementKiller
            // 
            this.grpElementKiller.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.grpElementKiller.Controls.Add(this.chkElementID);
            this.grpElementKiller.Controls.Add(this.txtElementID);
            this.grpElementKiller.Location = new System.Drawing.Point(12, 426);
            this.grpElementKiller.Name = "grpElementKiller";
            this.grpElementKiller.Size = new System.Drawing.Size(361, 70);
            this.grpElementKiller.TabIndex = 2;
            this.grpElementKiller.TabStop = false;
            this.grpElementKiller.Text = "Element Killer";
            // 
            // chkElementID
            // 
            this.chkElementID.AutoSize = true;
            this.chkElementID.BackColor = System.Drawing.SystemColors.Control;
            this.chkElementID.Location = new System.Drawing.Point(6, 19);
            this.chkElementID.Name = "chkElementID";
            this.chkElementID.Size = new System.Drawing.Size(184, 17);
            this.chkElementID.TabIndex = 0;
            this.chkElementID.Text = "Element by ID (with Dependents!)";
            this.chkElementID.UseVisualStyleBackColor = false;
            this.chkElementID.CheckedChanged += new System.EventHandler(this.chkElementID_CheckedChanged);
            this.chkElementID.CheckStateChanged += new System.EventHandler(this.chkElementID_CheckedChanged);
            // 
            // txtElementID
            // 
            this.txtElementID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtElementID.Enabled = false;
            this.txtElementID.Location = new System.Drawing.Point(217, 17);
            this.txtElementID.Name = "txtElementID";
            this.txtElementID.Size = new System.Drawing.Size(138, 20);
            this.txtElementID.TabIndex = 1;
            // 
            // chkCommandLineMessages
            // 
            this.chkCommandLineMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkCommandLineMessages.AutoSize = true;
            this.chkCommandLineMessages.BackColor = System.Drawing.Color.Yellow;
            this.chkCommandLineMessages.Location = new System.Drawing.Point(292, 506);
            this.chkCommandLineMessages.Name = "chkCommandLineMessages";
            this.chkCommandLineMessages.Size = new System.Drawing.Size(124, 17);
            this.chkCommandLineMessages.TabIndex = 12;
            this.chkCommandLineMessages.Text = "Command Line Msgs";
            this.chkCommandLineMessages.UseVisualStyleBackColor = false;
            this.chkCommandLineMessages.Visible = false;
            // 
            // chkDisplayDebugMessages
            // 
            this.chkDisplayDebugMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkDisplayDebugMessages.AutoSize = true;
            this.chkDisplayDebugMessages.BackColor = System.Drawing.Color.Yellow;
            this.chkDisplayDebugMessages.Location = new System.Drawing.Point(200, 506);
            this.chkDisplayDebugMessages.Name = "chkDisplayDebugMessages";
            this.chkDisplayDebugMessages.Size = new System.Drawing.Size(86, 17);
            this.chkDisplayDebugMessages.TabIndex = 13;
            this.chkDisplayDebugMessages.Text = "Debug Msgs";
            this.chkDisplayDebugMessages.UseVisualStyleBackColor = false;
            this.chkDisplayDebugMessages.Visible = false;
            // 
            // PurgeToolsOptionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(752, 537);
            this.Controls.Add(this.chkCommandLineMessages);
            this.Controls.Add(this.chkDisplayDebugMessages);
            this.Controls.Add(this.cmdLogFileOpen);
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.grpElementKiller);
            this.Controls.Add(this.chkLogResults);
            this.Controls.Add(this.grpScopeOptions);
            this.Controls.Add(this.grpElementOptions);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdProcess);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(768, 576);
            this.Name = "PurgeToolsOptionForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Purge Elements Options";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PurgeToolsOptionForm_MouseDoubleClick);
            this.grpElementOptions.ResumeLayout(false);
            this.grpElementOptions.PerformLayout();
            this.grpScopeOptions.ResumeLayout(false);
            this.grpScopeOptions.PerformLayout();
            this.grpElementKiller.ResumeLayout(false);
            this.grpElementKiller.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
