/*
 * Options dialog for pinning and un-pinning Revit elements by category. The constructor restores
 * the last saved control state and hides the debug options. Each action button first passes a
 * licence check through SecurityTools.CommandProceed, then saves the form state silently. It then
 * calls ProcessClick, which reads the ticked categories and scope through GetFormData, hands them
 * to PinTools.PinElementsProcess, and reports the count and elapsed time. m_blnTriggerAllNone is
 * shared between SaveClick and the All/None handler, so that SaveClick can untick All/None without
 * changing the category boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using SimpleLogger;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

using Realtime.Revit.Toolkit;
using Resources = Realtime.Common.Resources;
using Realtime.Common.Resources;
using Realtime.Common.Resources.Enums;
using Realtime.Common.Toolkit;
using Realtime.Common.Forms;


namespace Realtime.Revit.Toolkit
{
    public partial class PinToolsOptionForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Kept for PinTools.PinElementsProcess, which takes the UI application rather than the
        /// document.
        /// </summary>
        private UIApplication m_uiApp;
        /// <summary>
        /// The active document when the form opened. Its PathName goes into the log text, and it is
        /// used to build the log file name.
        /// </summary>
        private Document m_doc;

        /// <summary>
        /// Cleared only while SaveClick unticks the All/None box, so that
        /// chkSelectAllNone_CheckedChanged skips passing the unticked state to
        /// UtilityLibrary.SelectAllNone. It is set back to true after serialising.
        /// </summary>
        private bool m_blnTriggerAllNone = true;

        /// <summary>
        /// Full path of the CSV log file, with a "Pin" name part. It is fixed once in the
        /// constructor, so every run from this form overwrites the same file.
        /// </summary>
        private string m_strLogFileNameFull = String.Empty;

        #region Constructors

        /// <summary>
        /// PinToolsOptionForm constructor
        /// </summary>
        public PinToolsOptionForm(UIApplication puiApp)
        {
            InitializeComponent();

            m_uiApp = puiApp;
            // Assumes a document is open. ActiveUIDocument is dereferenced with no null check.
            m_doc = puiApp.ActiveUIDocument.Document;

            // Computed before SetupForm. If restoring the saved state ticks Log Results,
            // chkLogResults_CheckedChanged then already has a path for its label and tooltip.
            m_strLogFileNameFull = UserLogTools.GetLogFileNameFull(m_doc, /*pblnHasExtension*/ true, "Pin",
                                                                      /*prefixDelimiter*/ "_", /*suffixDelimiter*/ ".csv");

            SetupForm();

            // Set after SetupForm so that restored state can never leave the debug options ticked
            // or visible when the form opens. They return only through a Ctrl double-click.
            chkDisplayDebugMessages.Checked = false;
            chkCommandLineMessages.Checked = false;

            chkDisplayDebugMessages.Visible = false;
            chkCommandLineMessages.Visible = false;

            // Stays hidden until ProcessClick writes a log file during this session.
            this.cmdLogFileOpen.Visible = false;
        }

        /// <summary>
        /// Returns false when any step throws; the exception is logged and the form still opens
        /// with its designer defaults. A missing state file is not an error.
        /// </summary>
        private bool SetupForm()
        {
            bool blnFormLoaded = true;

            try
            {
                this.Text = AssemblyInfo.GetFormTitle("Pin");

                // Uses the same path as SaveClick, so what Save writes is what the next opening of
                // the form reads back.
                string lstrFormSerialiseNameFull = FileTools.GetWinFormStateFileNameFull("Revit", ApplicationInfo.GetVersionYear(), this.Name);

                if (System.IO.File.Exists(lstrFormSerialiseNameFull))
                {
                    FormSerialisor.Deserialise(this, lstrFormSerialiseNameFull);
                }
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
                blnFormLoaded = false;
            }

            return blnFormLoaded;
        }

        #endregion

        #region Utility functions

        /// <summary>
        /// Passes the All/None state to UtilityLibrary.SelectAllNone for the whole element group,
        /// unless SaveClick has suppressed the call.
        /// </summary>
        private void chkSelectAllNone_CheckedChanged(object sender, EventArgs e)
        {
            if (m_blnTriggerAllNone == true)
            {
                UtilityLibrary.SelectAllNone(grpElementOptions, chkSelectAllNone.Checked);
            }
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            CancelClick();
        }

        private void CancelClick()
        {
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        /// <summary>
        /// The three action buttons share the same sequence: licence check, silent save, then
        /// ProcessClick with a CommandAction. If the check fails, nothing is saved or processed.
        /// </summary>
        private void cmdPin_Click(object sender, EventArgs e)
        {
            string lstrCommandID = Globals.ProductCode;

            int lintCommandVersionNumber = Globals.ProductYear;

            string lstrCommandSN = Globals.ProductSerialNumber;

            if (SecurityTools.CommandProceed(lstrCommandID, lintCommandVersionNumber, lstrCommandSN, chkDisplayDebugMessages.Checked) == false)
            {
                return;
            }

            // Saving before processing keeps the persisted settings matched to the categories used
            // in this run.
            SaveClick(pblnShowSaveMsg: false);

            ProcessClick(m_doc, CommandAction.Lock, chkLogResults.Checked);
        }

        private void cmdUnPin_Click(object sender, EventArgs e)
        {
            string lstrCommandID = Globals.ProductCode;

            int lintCommandVersionNumber = Globals.ProductYear;

            string lstrCommandSN = Globals.ProductSerialNumber;

            if (SecurityTools.CommandProceed(lstrCommandID, lintCommandVersionNumber, lstrCommandSN, chkDisplayDebugMessages.Checked) == false)
            {
                return;
            }

            SaveClick(pblnShowSaveMsg: false);

            ProcessClick(m_doc, CommandAction.UnPin, chkLogResults.Checked);
        }

        private void cmdDisplay_Click(object sender, EventArgs e)
        {
            string lstrCommandID = Globals.ProductCode;

            int lintCommandVersionNumber = Globals.ProductYear;

            string lstrCommandSN = Globals.ProductSerialNumber;

            if (SecurityTools.CommandProceed(lstrCommandID, lintCommandVersionNumber, lstrCommandSN, chkDisplayDebugMessages.Checked) == false)
            {
                return;
            }

            SaveClick(pblnShowSaveMsg: false);

            ProcessClick(m_doc, CommandAction.Pin, chkLogResults.Checked);

            // Unlike Pin and Un-Pin, this button closes the dialog once processing returns.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Returns Succeeded without processing when GetFormData rejects the input. Otherwise it
        /// returns whatever PinElementsProcess returns.
        /// </summary>
        private Result ProcessClick(Document pDoc, Resources.Enums.CommandAction pCommandAction, bool pblnLogResults)
        {
            Result lResult = Result.Succeeded;

            string lstrRevitPathName = m_doc.PathName;

            string lstrProcessingLogText = string.Empty;

            DateTime ldatProcessStart = DateTime.Now;

            string lstrRevitFileName = "RevitPathName=" + m_doc.PathName;

            int lintTotalElements = 0;

            ProcessScope lProcessScope;
            List<Resources.Enums.ElementCategory> pElementCategories;

            bool lblnFunctionActive = false;

            // The third out value receives the Log Results state. The logging decision below still
            // uses pblnLogResults.
            if (GetFormData(pCommandAction, out lProcessScope, out pElementCategories, out lblnFunctionActive) == false)
            {
                MessageBox.Show("No Element Categories selected", "Error", MessageBoxButtons.OK);
            }
            else
            {
                lResult = PinTools.PinElementsProcess(m_uiApp, lProcessScope, pElementCategories, pCommandAction,
                                                                        out lstrProcessingLogText, out lintTotalElements);

                // For non-Display actions, the user sees a summary of the count, the log location
                // and the elapsed time. For example, 12 elements gives "Total Elements Processed:
                // 12".
                if (pCommandAction != CommandAction.Display)
                {
                    String lstrResultMessage = "Realtime Toolkit - Element Pinner" + Environment.NewLine + Environment.NewLine + "Total Elements Processed: " + lintTotalElements.ToString();

                    String lstrElapsedTime = TimeTools.TimeSpanMessage(ldatProcessStart, "Total time to process: ");

                    // log file name
                    string lstrComputerName = System.Environment.UserName.ToLower();
                    string lstrDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm");

                    string lstrLogFileDisplay = m_strLogFileNameFull;
                    if (pblnLogResults == false)
                    {
                        lstrLogFileDisplay = "No log file created";
                    }

                    string lstrLogText = "Refer Log File: " + lstrLogFileDisplay;

                    lstrResultMessage = lstrResultMessage + Environment.NewLine + Environment.NewLine + lstrLogText +
                                  Environment.NewLine + Environment.NewLine + lstrElapsedTime;
                    // The log file is the summary followed by the document path, the elapsed time
                    // again, and then the detailed text from PinElementsProcess.
                    lstrProcessingLogText = lstrResultMessage + Environment.NewLine + Environment.NewLine + lstrRevitFileName +
                        Environment.NewLine + Environment.NewLine + lstrElapsedTime + Environment.NewLine + Environment.NewLine +
                        lstrProcessingLogText;

                    //... export to CSV file
                    if (pblnLogResults == true)
                    {
                        // With blnAppend false, each run replaces the previous log rather than
                        // adding to it.
                        FileTools.WriteTextFile(m_strLogFileNameFull, blnAppend: false, lstrProcessingLogText);
                        cmdLogFileOpen.Visible = true;
                    }

                    if (lstrResultMessage != "")
                    {
                        MessageBox.Show(lstrResultMessage, "Results");
                    }
                }
            }

            return lResult;
        }

        /// <summary>
        /// Builds the category list in a fixed order: Levels, Links, Grids, Sections,
        /// ViewsOnSheets, ScopeBoxes. For example, ticking Grids and Scope Boxes gives [Grids,
        /// ScopeBoxes].
        /// </summary>
        private bool GetFormData(Resources.Enums.CommandAction pReturnCommandAction, out ProcessScope pReturnProcessScope,
                                         out List<Resources.Enums.ElementCategory> pReturnElementCategories, out bool pReturnLogResults)
        {
            bool lblnReturn = true;

            pReturnElementCategories = new List<Resources.Enums.ElementCategory>();

            if (this.chkLevels.CheckState == CheckState.Checked)
            {
                pReturnElementCategories.Add(Resources.Enums.ElementCategory.Levels);
            }

            if (this.chkLinks.CheckState == CheckState.Checked)
            {
                pReturnElementCategories.Add(Resources.Enums.ElementCategory.Links);
            }

            if (this.chkGrids.CheckState == CheckState.Checked)
            {
                pReturnElementCategories.Add(Resources.Enums.ElementCategory.Grids);
            }

            if (this.chkSectionLines.CheckState == CheckState.Checked)
            {
                pReturnElementCategories.Add(Resources.Enums.ElementCategory.Sections);
            }

            if (this.chkViewsOnSheets.CheckState == CheckState.Checked)
            {
                pReturnElementCategories.Add(Resources.Enums.ElementCategory.ViewsOnSheets);
            }

            if (this.chkScopeBoxes.CheckState == CheckState.Checked)
            {
                pReturnElementCategories.Add(Resources.Enums.ElementCategory.ScopeBoxes);
            }

            // Any state other than Project Wide maps to ActiveView. The Current View Only button
            // is hidden in the designer.
            if (this.optProjectWide.Checked == true)
            {
                pReturnProcessScope = ProcessScope.ProjectWide;
            }
            else
            {
                pReturnProcessScope = ProcessScope.ActiveView;
            }

            pReturnLogResults = this.chkLogResults.Checked;

            // An empty category list is rejected only for non-Display actions. Display may run
            // with no categories ticked.
            if ((pReturnCommandAction != CommandAction.Display) && (pReturnElementCategories.Count == 0))
            {
                lblnReturn = false;
            }

            return lblnReturn;
        }

        private void PinToolsOptionForm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Requires exactly Ctrl. Ctrl+Shift or other combinations do not toggle the debug
            // options.
            if (ModifierKeys == Keys.Control)
            {
                UtilityLibrary.ToggleVisibility(chkDisplayDebugMessages);
                UtilityLibrary.ToggleVisibility(chkCommandLineMessages);
            }
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            SaveClick();
        }

        /// <summary>
        /// Returns true only when serialisation finishes without an exception; failures are logged
        /// and the method returns false. The "Settings saved" message is optional, so action
        /// buttons can save silently.
        /// </summary>
        private bool SaveClick(bool pblnShowSaveMsg = true)
        {
            bool lblnReturn = false;

            string lstrFormName = this.Name;
            string lstrFormSerialiseName = FileTools.GetWinFormStateFileNameFull("Revit", ApplicationInfo.GetVersionYear(), lstrFormName);

            if (this.chkDisplayDebugMessages.Checked)
                MessageBox.Show("lstrFormName = " + lstrFormName + Environment.NewLine + "lstrFormSerialiseName = " + lstrFormSerialiseName);

            try
            {
                // Before saving, a ticked All/None box is unticked if any category box is
                // unticked, so the saved state never claims "all" for a partial selection. The
                // flag stops that change from clearing the category boxes.
                if (this.chkSelectAllNone.CheckState == CheckState.Checked)
                {
                    foreach (CheckBox lCheckBox in grpElementOptions.Controls.OfType<CheckBox>())
                    {
                        if (lCheckBox.CheckState == CheckState.Unchecked)
                        {
                            m_blnTriggerAllNone = false;
                            chkSelectAllNone.CheckState = CheckState.Unchecked;
                            break;
                        }
                    }
                }

                FormSerialisor.Serialise(this, lstrFormSerialiseName);

                m_blnTriggerAllNone = true;

                if (pblnShowSaveMsg == true)
                {
                    MessageBox.Show("Settings saved", "Realtime Toolkit");
                }

                lblnReturn = true;
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }

            return lblnReturn;
        }

        /// <summary>
        /// Shows the log path, shortened to 50 characters, on the checkbox itself. The tooltip
        /// carries the full path. Unticking restores the plain label and removes the tooltip by
        /// passing null.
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
                chkLogResults.Text = StringTools.ShortenString("Log File: " + m_strLogFileNameFull, 50);
                toolTip1.SetToolTip(chkLogResults, m_strLogFileNameFull);
            }
        }

        private void cmdLogFileOpen_Click(object sender, EventArgs e)
        {
            // Guards the case where no log path could be built. Without it, Notepad would start
            // with an empty file argument.
            if (String.IsNullOrWhiteSpace(m_strLogFileNameFull) == true)
            {
                MessageBox.Show("Log file not saved. Please confirm settings", "Error");
                return;
            }

            // The path is wrapped in quotes so that folders containing spaces reach Notepad as one
            // argument.
            System.Diagnostics.Process.Start("notepad.exe", "\"" + m_strLogFileNameFull + "\"");
        }
        #endregion

        #region Help code

        /// <summary>
        /// Fires on F1 anywhere in the form, and always opens the same help file regardless of
        /// which control has focus.
        /// </summary>
        private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpTools.HelpClick(HelpFileType.UffbawHelpFile);
        }

        #endregion
    }
}
