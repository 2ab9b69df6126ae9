/*
 * Lists the line styles or line patterns of one Revit document in a grid, filtered by a name
 * pattern, and lets the user check rows to delete or rename them. The constructor builds the log
 * path, loads the grid, sets the filter controls and restores saved form state. Every filter
 * change ends in LoadGrid, which asks LineStyleTools for a fresh table, binds it to the grid and
 * recounts checked rows for the group caption. Purge and Rename both pass
 * SecurityTools.CommandProceed, save form state, ask for confirmation, collect checked ids with
 * GetIdsFromGrid, run the operation, reload the grid, then show a summary and optionally write a
 * log. The column names colSelected, colName and colElementID are the contract between this code
 * and the table it binds.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Realtime.Common.Forms;
using Realtime.Common.Toolkit;
using Globals = Realtime.Common.Resources.Globals;
using Realtime.Common.Resources;
using Autodesk.Revit.UI;
using SimpleLogger;
using View = Autodesk.Revit.DB.View;
using ViewSheet = Autodesk.Revit.DB.ViewSheet;
using Parameter = Autodesk.Revit.DB.Parameter;

namespace Realtime.Revit.Toolkit
{
    public partial class LineStylePurgeOptionsForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Document given at construction; every grid reload, the cell colouring and both purge and
        /// rename work against it.
        /// </summary>
        private Document m_doc;
        /// <summary>
        /// Log path for purges, worked out once in the constructor; ProcessClick writes to it,
        /// chkLogResults shows it and cmdLogFileOpen opens it.
        /// </summary>
        private string m_strLogFileNameFull = string.Empty;
        /// <summary>
        /// Count of non-new grid rows as of the last GetFrameTitle call; only cmdShowInUse_Click
        /// reads it.
        /// </summary>
        private int m_intRowsTotal = new int();

        /// <summary>
        /// m_doc is assigned before the setup calls because filter handlers such as
        /// optSelectAll_CheckedChanged reload the grid through m_doc whenever control state
        /// changes.
        /// </summary>
        public LineStylePurgeOptionsForm(Autodesk.Revit.DB.Document pDoc)
        {
            InitializeComponent();
            m_doc = pDoc;

            // The log name is fixed here, before the user chooses whether to log, so chkLogResults
            // can show the path as soon as it is ticked.
            m_strLogFileNameFull = UserLogTools.GetLogFileNameFull(m_doc, true
               , "LineStylePurge"
               , "_"
               , ".csv");

            // Order matters: the grid is loaded first so its columns exist, then the replace and
            // rename controls are set, then saved state is restored over the designer defaults.
            SetupFormGrid(pDoc);
            SetupFormDataOptions();
            SetupForm();

            // These are set after SetupForm so restored state cannot leave the debug options on or
            // shown; Ctrl plus double-click on the form makes them visible again.
            chkDisplayDebugMessages.Checked = false;
            chkCommandLineMessages.Checked = false;
            chkDisplayDebugMessages.Visible = false;
            chkCommandLineMessages.Visible = false;
            // The open-log button stays hidden until ProcessClick writes a log file.
            cmdLogFileOpen.Visible = false;
        } // Close constructor

        /// <summary>
        /// Loads the grid, sizes and titles its three columns, then sets All/None to checked; going
        /// from the designer's false to true raises CheckedChanged, which checks every loaded row.
        /// A failure such as a column name missing from the bound table is logged and gives false.
        /// </summary>
        private bool SetupFormGrid(Document pDoc)
        {
            bool rblnResult = true;

            try
            {
                // Columns come from binding the table, so the width and header lines below can
                // only run after this call.
                LoadGrid(pDoc, chkMatchCase.Checked);

                dgvLineStyles.Columns["colSelected"].Width = 25;
                dgvLineStyles.Columns["colName"].Width = 300;
                dgvLineStyles.Columns["colElementID"].Width = 100;

                dgvLineStyles.Columns["colSelected"].HeaderText = "";
                dgvLineStyles.Columns["colName"].HeaderText = "Name";
                dgvLineStyles.Columns["colElementID"].HeaderText = "Element ID";
               
                // Select All
                chkSelectAllNone.Checked = true;
            }

            catch (Exception ex)
            {
                SimpleLog.Log(ex);
                rblnResult = false;
            }

            return rblnResult;
        } // Close method

        /// <summary>
        /// The replace text box and its label are on only for the IMPORT and Name Contains filters,
        /// and Rename needs those plus non-blank replace text. For example, Name Contains with
        /// replace text "XYZ-" turns Rename on; the same filter with an empty or all-space box
        /// turns it off.
        /// </summary>
        private void SetupFormDataOptions()
        {
            if (optSelectImport.Checked == true || optSelectPrefix.Checked == true)   
            {
                // txtReplaceWith - DEFAULT SETTINGS
                lblReplaceWith.Enabled = true;
                txtReplaceWith.Enabled = true;
                if (string.IsNullOrWhiteSpace(txtReplaceWith.Text))
                {
                    cmdRename.Enabled = false;
                }
                else
                {
                    cmdRename.Enabled = true;
                }
            }

            else
            {
                lblReplaceWith.Enabled = false;
                txtReplaceWith.Enabled = false;
                cmdRename.Enabled = false;
            }
        } // Close method

        /// <summary>
        /// Sets the window title, then restores control values from the saved-state file if one
        /// exists; with no file the designer defaults stay. Any exception is logged and gives
        /// false.
        /// </summary>
        private bool SetupForm()
        {
            bool rblnResult = true;

            try
            {
                this.Text = AssemblyInfo.GetFormTitle("LineStyle");

                // The file is keyed by "Revit", the version year and the form Name; SaveClick
                // builds the path from the same three values, so saving and restoring use one
                // file.
                string lstrFormDataFileNameFull = Realtime.Common.Toolkit.FileTools.GetWinFormStateFileNameFull("Revit"
                    , ApplicationInfo.GetVersionYear() 
                    , this.Name);
                

                // A first run has no saved file, so restoring is skipped rather than failing.
                if (System.IO.File.Exists(lstrFormDataFileNameFull) == true)
                {
                    FormSerialisor.Deserialise(this, lstrFormDataFileNameFull);
                }
            }

            catch (Exception ex)
            {
                SimpleLog.Log(ex);
                rblnResult = false;
            }

            return rblnResult;
        } // Close method

        /// <summary>
        /// Turns the chosen filter radio into the text LoadGrid passes to ListLineStyles. Only Name
        /// Contains leaves that text editable and enables Match Case; every other choice fixes the
        /// text and turns Match Case off. Each Text assignment raises TextChanged, which reloads
        /// the grid as well.
        /// </summary>
        private void SetTextPrefix()
        {
            if (optSelectImport.Checked == true)
            {
                txtContainsText.Text = "IMPORT";
                txtContainsText.Enabled = false;
                chkMatchCase.Enabled = false;
            }

            else if (optSelectSystem.Checked == true)
            {
                txtContainsText.Text = "<";
                txtContainsText.Enabled = false;
                chkMatchCase.Enabled = false;
            }

            else if (optSelectAll.Checked == true)
            {
                txtContainsText.Text = "*";
                txtContainsText.Enabled = false;
                chkMatchCase.Enabled = false;
            }

            else if (optSelectPrefix.Checked == true)
            {
                // A sample prefix is filled in and the box focused so the user can type over it
                // straight away.
                txtContainsText.Text = "ABC-";
                txtContainsText.Enabled = true;
                txtContainsText.Focus();
                chkMatchCase.Enabled = true;
            }

            else
            {
                // With no filter radio checked the text falls back to the same "*" as All.
                txtContainsText.Text = "*";
                txtContainsText.Enabled = false;
                chkMatchCase.Enabled = false;
            }

            // Purge is off while the System filter is chosen; every other filter turns it back on.
            cmdPurge.Enabled = !optSelectSystem.Checked;
        } // Close method

        /// <summary>
        /// The three filter handlers share one order: update the replace controls, set the filter
        /// text, then reload. Switching filters raises CheckedChanged on both the radio being
        /// cleared and the one being set, so this sequence can run twice; System has no handler of
        /// its own and is served by whichever handler fires.
        /// </summary>
        private void optSelectImport_CheckedChanged(object sender, EventArgs e)
        {
            SetupFormDataOptions();
            SetTextPrefix();

            LoadGrid(m_doc, chkMatchCase.Checked);
        }

        private void optSelectPrefix_CheckedChanged(object sender, EventArgs e)
        {
            SetupFormDataOptions();
            SetTextPrefix();

            LoadGrid(m_doc, chkMatchCase.Checked);
        }

        private void optSelectAll_CheckedChanged(object sender, EventArgs e)
        {
            SetupFormDataOptions();
            SetTextPrefix();

            LoadGrid(m_doc, chkMatchCase.Checked);
        }

        /// <summary>
        /// Changing between styles and patterns keeps the current filter text; LoadGrid reads
        /// optPurgeLinestyles.Checked to choose what to list. The two type radios raise
        /// CheckedChanged in pairs the same way.
        /// </summary>
        private void optPurgeLinestyles_CheckedChanged(object sender, EventArgs e)
        {
            SetupFormDataOptions();
            LoadGrid(m_doc, chkMatchCase.Checked);
        }

        /// <summary>
        /// Static, so it works on any grid that has colSelected and colElementID columns. Keeps
        /// grid order and returns an empty list when nothing is checked.
        /// </summary>
        public static IList<ElementId> GetIdsFromGrid(DataGridView pdgvLineStyles)
        {
            // Get those LinceStyles from grid that are checked
            IList<ElementId> rIds = new List<ElementId>();

            foreach (DataGridViewRow lrowGrid in pdgvLineStyles.Rows)
            {
                // The designer forbids user-added rows, so no new row should appear; the check
                // keeps the placeholder row out if that setting changes.
                if (lrowGrid.IsNewRow == false)
                {
                    // Convert.ToBoolean gives false for a null cell value, so a row whose check
                    // cell was never set counts as unchecked.
                    if (Convert.ToBoolean(pdgvLineStyles.Rows[lrowGrid.Index].Cells["colSelected"].Value) == true)
                    {
                        // The id is rebuilt from the cell's text, so colElementID must hold a
                        // value whose text ElementTools can parse back to an id.
                        ElementId lidView = ElementTools.GetElementIdFromString(pdgvLineStyles.Rows[lrowGrid.Index].Cells["colElementID"].Value.ToString());
                        rIds.Add(lidView);
                    }
                }
            }

            return rIds;
        } // Close method

        /// <summary>
        /// If the security check refuses, nothing is saved or deleted. Otherwise form state is
        /// saved without a message, then the purge runs through ProcessClick.
        /// </summary>
        private void cmdPurge_Click(object sender, EventArgs e)
        {
            // Check Security
            string appCode = Globals.ProductCode;
            int appYear = Globals.ProductYear;
            string appSerialNumber = Globals.ProductSerialNumber;

            bool lblnSecurityCheck = SecurityTools.CommandProceed(appCode, appYear, appSerialNumber, this.chkDisplayDebugMessages.Checked);

            if (lblnSecurityCheck == false)
            {
                return;
            }

            bool lblnSave = SaveClick(false);

            ProcessClick(m_doc
               , this.chkLogResults.Checked);
        }

        /// <summary>
        /// Gives Cancelled when the user answers No, with no deletion, reload or log; after Yes it
        /// gives what LineStylePurgeProcess returns.
        /// </summary>
        private Result ProcessClick(Document pDoc
            , bool pblnLogResults
            )

        {
            Result rResult = Result.Cancelled;

            if (MessageBox.Show("Do you wish to delete ALL Line Styles/Patterns selected?"
                 + System.Environment.NewLine
                + System.Environment.NewLine + "Note:"
                + System.Environment.NewLine + "Revit System Line Styles cannot be purged."
                + System.Environment.NewLine + "Line Styles that are in use will revert to default:"
                + System.Environment.NewLine + "   Style: Lines"
                + System.Environment.NewLine + "   Pattern: SOLID"

                , "Help"
               , MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Log file & results message
                string lstrLogFileText = string.Empty;
                string lstrLogFileNameFull = m_strLogFileNameFull;
                string lstrLogResultsMsg = string.Empty;
                // Start time for the elapsed-time line in the summary and the log.
                DateTime ldtmStartTime = System.DateTime.Now;

                // Log Header
                string lstrLogHeaderSource = "RevitPathName=" + pDoc.PathName;

                // Create ids list to process
                int lintObjectsToProcess = 0;
                // Ids are taken before the reload below, since LoadGrid binds a new table and
                // drops the current check marks.
                IList<ElementId> lstrIds = LineStylePurgeOptionsForm.GetIdsFromGrid(dgvLineStyles);

                // Process Line Styles
                rResult = LineStylePurgeOptionsForm.LineStylePurgeProcess(pDoc
                    , lstrIds
                    , out lstrLogFileText
                    , out lintObjectsToProcess);

                // Refresh the grid
                LoadGrid(pDoc, chkMatchCase.Checked);

                // Results
                string lstrResults = "Realtime Toolkit - Line Style Purger"
                    + System.Environment.NewLine
                    + System.Environment.NewLine + "Total Line Styles Processed: " + lintObjectsToProcess;

                string lstrResultsTimer = TimeTools.TimeSpanMessage(ldtmStartTime
                        , "Total time to process: ");

                // When logging is off the path text is replaced so the summary does not name a
                // file that was never written.
                if (pblnLogResults == false)
                {
                    lstrLogFileNameFull = "No log file created";
                }

                string lstrLogFileMsg = "Refer Log File: " + lstrLogFileNameFull;

                // Summary Results
                lstrLogResultsMsg = lstrResults
                    + System.Environment.NewLine + System.Environment.NewLine
                    + lstrLogFileMsg
                    + System.Environment.NewLine + System.Environment.NewLine
                    + lstrResultsTimer;

                // Detail Results
                lstrLogFileText = lstrResults
                    + System.Environment.NewLine + System.Environment.NewLine
                    + lstrLogHeaderSource
                    + System.Environment.NewLine + System.Environment.NewLine
                    + lstrResultsTimer
                    + System.Environment.NewLine + System.Environment.NewLine
                    + lstrLogFileText;

                // Write Log File Text
                if (pblnLogResults == true)
                {
                    // Only a logged purge writes the file and shows the open-log button; the log
                    // text is the results heading, document path, timer line, then the detail text
                    // from the delete.
                    FileTools.WriteTextFile(lstrLogFileNameFull, true, lstrLogFileText);
                    cmdLogFileOpen.Visible = true;
                }

                // Message - Last
                if (lstrLogResultsMsg != "")
                {
                    // The message always starts with the results heading, so this box is shown
                    // after every confirmed purge.
                    MessageBox.Show(lstrLogResultsMsg, "Results");
                }
            }

            return rResult;
        } // Close method

        private bool GetFormData()
        {
            bool rblnResult = true;

            return rblnResult;
        } // Close method

        /// <summary>
        /// Static pass-through to LineStyleTools.DeleteLineStyles that copies its log text and
        /// processed count to the out parameters, so it can run without an instance of the form.
        /// </summary>
        public static Result LineStylePurgeProcess(Document pDoc
            , IList<ElementId> pIds
            , out string pstrLogFileText
            , out int pintObjectsProcessed
            )
        {
            Result rResult = new Result();
            int lintObjectsProcessed = 0;
            string lstrLogFileText = string.Empty;

            rResult = LineStyleTools.DeleteLineStyles(pDoc
                , pIds
                , out lstrLogFileText
                , out lintObjectsProcessed
               );

            pintObjectsProcessed = lintObjectsProcessed;
            pstrLogFileText = lstrLogFileText;

            return rResult;
        } // Close method

        /// <summary>
        /// Static pass-through to LineStyleTools.RenameLineStyles; pblnStylesOnly picks styles or
        /// patterns, and find, replace and match-case are forwarded unchanged.
        /// </summary>
        public static Result LineStyleRenameProcess(Document pDoc
            , IList<ElementId> pIds
            , bool pblnStylesOnly
            , string pstrFind
            , string pstrReplace
            , bool pblnMatchCase
            , out string pstrLogFileText
            , out int pintObjectsProcessed
            )
        {
            Result rResult = new Result();

            int lintObjectsProcessed = 0;
            string lstrLogFileText = string.Empty;

            rResult = LineStyleTools.RenameLineStyles(pDoc
            , pIds
            , pblnStylesOnly
            , pstrFind
            , pstrReplace
            , pblnMatchCase
            , out lstrLogFileText
            , out lintObjectsProcessed
            );

            pintObjectsProcessed = lintObjectsProcessed;
            pstrLogFileText = lstrLogFileText;

            return rResult;
        } // Close method

        /// <summary>
        /// Builds a new table on every call from the styles-or-patterns choice, the filter text and
        /// the match-case flag, then binds it; checks made on the previous table are not carried
        /// over. The results message from ListLineStyles is discarded. The caption is recounted
        /// after binding so it describes the new rows.
        /// </summary>
        public void LoadGrid(Document pDoc, bool pblnMatchCaseSource)
        {
            bool lblnStylesOnly = optPurgeLinestyles.Checked;
            string lstrText = txtContainsText.Text;
            string lstrResultsMessage = string.Empty;

            LineStyleTable ldtbl = new LineStyleTable();

            LineStyleTools.ListLineStyles(pDoc
                , lblnStylesOnly
                , lstrText
                , pblnMatchCaseSource
                , out lstrResultsMessage
                , out ldtbl);

            // Load Grid
            dgvLineStyles.DataSource = ldtbl;

            // Set grid caption
            this.grpSelectionList.Text = GetFrameTitle();
        } // Close method

        /// <summary>
        /// Counts non-new rows and those with colSelected true, stores the total in m_intRowsTotal
        /// and builds the caption; 12 rows with 5 checked gives "Selection List [5 of 12]".
        /// </summary>
        private string GetFrameTitle()
        {
            int lintChecked = 0;
            int lintListTotal = 0;

            // RefreshEdit puts the stored value back into a cell being edited, so the count reads
            // stored values rather than a pending edit.
            dgvLineStyles.RefreshEdit();

            foreach (DataGridViewRow lrow in dgvLineStyles.Rows)
            {
                // Should be blank new row at end
                if (lrow.IsNewRow == false)
                {
                    lintListTotal += 1;

                    if (Convert.ToBoolean(dgvLineStyles.Rows[lrow.Index].Cells["colSelected"].Value) == true)
                    {
                        lintChecked += 1;
                    }
                }
            }

            // Set class variables
            m_intRowsTotal = lintListTotal;

            string lstrResult = "Selection List [" + lintChecked + " of " + lintListTotal + "]";
            return lstrResult;
        } // Close Sub

        /// <summary>
        /// The designer hides this button; it shows a fixed contact string.
        /// </summary>
        private void cmdHelp_Click(object sender, EventArgs e)
        {
            MessageBox.Show("support@vendor.example", "Help");
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            CancelClick();
        }

        /// <summary>
        /// DialogResult is set to Cancel before closing so a caller using ShowDialog sees Cancel;
        /// the Close button also carries that result in the designer.
        /// </summary>
        private void CancelClick()
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        } // Close method

        /// <summary>
        /// Same as the line-styles handler: replace controls are updated and the grid reloaded with
        /// the current filter text.
        /// </summary>
        private void optPurgeLinePatterns_CheckedChanged(object sender, EventArgs e)
        {
            SetupFormDataOptions();
            LoadGrid(m_doc, chkMatchCase.Checked);
        }

        /// <summary>
        /// Each keystroke, and each text set by SetTextPrefix, reloads the grid from the document.
        /// </summary>
        private void txtContainsText_TextChanged(object sender, EventArgs e)
        {
            LoadGrid(m_doc, chkMatchCase.Checked);
        }

        /// <summary>
        /// CheckAll and CheckNone set every row; the two selected-row options change only rows
        /// whose Selected is true and leave the rest alone. RefreshEdit at the end makes a cell
        /// being edited show the new value.
        /// </summary>
        private void SelectGridRows(Realtime.Common.Resources.Enums.RowCheckoption penumCheckOption)
        {
            foreach (DataGridViewRow lrowGrid in dgvLineStyles.Rows)
            {
                if (lrowGrid.IsNewRow == false)
                {
                    if (penumCheckOption == Realtime.Common.Resources.Enums.RowCheckoption.CheckAll)
                    {
                        dgvLineStyles.Rows[lrowGrid.Index].Cells["colSelected"].Value = true;
                    }

                    else if (penumCheckOption == Realtime.Common.Resources.Enums.RowCheckoption.CheckNone)
                    {
                        dgvLineStyles.Rows[lrowGrid.Index].Cells["colSelected"].Value = false;
                    }

                    else if (penumCheckOption == Realtime.Common.Resources.Enums.RowCheckoption.CheckSelectedRows)
                    {
                        if (lrowGrid.Selected == true)
                        {
                            dgvLineStyles.Rows[lrowGrid.Index].Cells["colSelected"].Value = true;
                        }
                    }

                    else if (penumCheckOption == Realtime.Common.Resources.Enums.RowCheckoption.UncheckSelectedRows)
                    {
                        if (lrowGrid.Selected == true)
                        {
                            dgvLineStyles.Rows[lrowGrid.Index].Cells["colSelected"].Value = false;
                        }
                    }
                }
            }

            dgvLineStyles.RefreshEdit();
        } // Close method

        /// <summary>
        /// The All/None box checks or clears every row through SelectGridRows; the caption count is
        /// recomputed only in LoadGrid.
        /// </summary>
        private void chkSelectAllNone_CheckedChanged(object sender, EventArgs e)
        {
            if (chkSelectAllNone.Checked == true)
            {
                SelectGridRows(Realtime.Common.Resources.Enums.RowCheckoption.CheckAll);
            }

            else
            {
                SelectGridRows(Realtime.Common.Resources.Enums.RowCheckoption.CheckNone);
            }
        }

        /// <summary>
        /// Header clicks give a row or column index of -1 and are ignored, as is any button but the
        /// right one. If the row is not selected, the current cell moves into it. The cursor
        /// position is turned into grid client coordinates because Show(control, point) places the
        /// menu relative to that control.
        /// </summary>
        private void dgvLineStyles_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Select row by right-clicking on datagridview
            // Row must contain a valid value, and the right mouse button was the button clicked
            if ((e.RowIndex != -1) && (e.ColumnIndex != -1) && e.Button == MouseButtons.Right)
            {
                //Get the clicked row
                DataGridViewRow row = (sender as DataGridView).Rows[e.RowIndex];

                //Need to select the row
                if (!row.Selected)
                {
                    dgvLineStyles.CurrentCell = row.Cells[e.ColumnIndex];
                }

                //Display the context menu
                System.Drawing.Point lpoint = dgvLineStyles.PointToClient(System.Windows.Forms.Cursor.Position);
                contextMenuStrip1.Show(dgvLineStyles, lpoint);
            }
        } // Close method

        /// <summary>
        /// The four menu handlers map one to one onto the SelectGridRows options; the selected-row
        /// ones act on rows chosen through the row header.
        /// </summary>
        private void mnuCheckAll_Click(object sender, EventArgs e)
        {
            SelectGridRows(Realtime.Common.Resources.Enums.RowCheckoption.CheckAll);
        } // Close method

        private void mnuCheckNone_Click(object sender, EventArgs e)
        {
            SelectGridRows(Realtime.Common.Resources.Enums.RowCheckoption.CheckNone);
        } // Close method

        private void mnuCheckSelected_Click(object sender, EventArgs e)
        {
            SelectGridRows(Realtime.Common.Resources.Enums.RowCheckoption.CheckSelectedRows);
        }

        private void mnuUncheckSelected_Click(object sender, EventArgs e)
        {
            SelectGridRows(Realtime.Common.Resources.Enums.RowCheckoption.UncheckSelectedRows);
        } // Close method

        /// <summary>
        /// Runs as each colElementID cell is formatted and colours the whole row to match the
        /// legend: id text starting with "-", such as "-2000", gives green, as does a row named
        /// "Solid"; otherwise a style reported in use by name gives pale yellow, and any other row
        /// keeps the default white of "Purgeable". Any exception, such as from an empty id text, is
        /// swallowed so painting goes on.
        /// </summary>
        private void dgvLineStyles_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == dgvLineStyles.Columns["colElementID"].Index)
                {
                   
                    string lstrElementId = e.Value.ToString();
                    string lstrLinestyleName = dgvLineStyles.Rows[e.RowIndex].Cells["colName"].Value.ToString();

                    if (lstrElementId != null)
                    {
                        if (lstrElementId.Substring(0, 1) == "-")
                        {
                            // System - Green
                            dgvLineStyles.Rows[e.RowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(128, 255, 128);
                        }

                        else if (lstrLinestyleName == "Solid")
                        {
                            dgvLineStyles.Rows[e.RowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(128, 255, 128);
                        }

                        else
                        {
                            // The in-use check runs by name against the document each time a row
                            // is formatted, so it repeats as rows are repainted.
                            if (LineStyleTools.IsLineStyleUsed(m_doc, lstrLinestyleName))
                            {
                                // Check if the name exists              
                                dgvLineStyles.Rows[e.RowIndex].DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
                            }
                        }
                    }
                }
            }

            catch (Exception)
            {
            }
        } // Close method

        /// <summary>
        /// The designer hides this button; the prompt quotes m_intRowsTotal from the last caption
        /// refresh, and Yes shows a fixed message box.
        /// </summary>
        private void cmdShowInUse_Click(object sender, EventArgs e)
        {
            int lintRowsTotal = m_intRowsTotal;

            if (MessageBox.Show("There are currently [" + lintRowsTotal + "] objects to check if in use"
                 + System.Environment.NewLine + "This process could take some minutes"
                + System.Environment.NewLine + System.Environment.NewLine + "Do you wish to proceed?"

                , "Help"
              , MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                MessageBox.Show("DO PURGEABILITY AND RELOAD GRID", "Help");
            }
        } // Close method

        /// <summary>
        /// Mirrors the purge button: security check, silent state save, then RenameClick with the
        /// styles-or-patterns choice, match case and the logging option.
        /// </summary>
        private void cmdRename_Click(object sender, EventArgs e)
        {
            // Check Security
            string appCode = Realtime.Common.Resources.Globals.ProductCode;
            int appYear = Realtime.Common.Resources.Globals.ProductYear;
            string appSerialNumber = Realtime.Common.Resources.Globals.ProductSerialNumber;

            bool lblnSecurityCheck = Realtime.Common.Toolkit.SecurityTools.CommandProceed(appCode, appYear, appSerialNumber, this.chkDisplayDebugMessages.Checked);

            if (lblnSecurityCheck == false)
            {
                return;
            }

            bool lblnSave = this.SaveClick(false);

            RenameClick(m_doc
                , this.optPurgeLinestyles.Checked
                , this.chkMatchCase.Checked
                , this.chkLogResults.Checked);
        }

        /// <summary>
        /// Like ProcessClick, but it builds its own log path with the "LineStyleRename" prefix and
        /// gives GetLogFileNameFull the logging flag, instead of using m_strLogFileNameFull. No
        /// gives Cancelled with nothing changed.
        /// </summary>
        private Result RenameClick(
            Document pDoc
            , bool pblnStylesOnly
            , bool pblnMatchCase
            , bool pblnLogResults
            )
        {
            Result rResult = Result.Cancelled;

            if (MessageBox.Show("Do you wish to rename checked Line Styles/Patterns?"
                + System.Environment.NewLine + System.Environment.NewLine + "Note:"
                + System.Environment.NewLine + "Revit System Line Styles cannot be renamed."
               , "Help"
               , MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Log file & results message
                string lstrLogFileText = string.Empty;
                string lstrLogFileNameFull = string.Empty;
                string lstrLogResultsMsg = string.Empty;
                DateTime ldtmStartTime = System.DateTime.Now;

                lstrLogFileNameFull = UserLogTools.GetLogFileNameFull(pDoc
                    , pblnLogResults
                    , "LineStyleRename"
                    , "_"
                    , ".csv");

                // Log Header
                string lstrLogHeaderSource = "RevitPathName=" + pDoc.PathName;

                // Create ids list to process
                int lintObjectsToProcess = 0;
                IList<ElementId> lstrIds = LineStylePurgeOptionsForm.GetIdsFromGrid(dgvLineStyles);

                // Get Replace Parameters
                string lstrFind = txtContainsText.Text;
                // The find string is the filter text, so the rows listed are the ones matching the
                // same text being replaced; with the IMPORT filter the find string is "IMPORT".
                string lstrReplace = txtReplaceWith.Text;

                // Process Line Styles
                rResult = LineStylePurgeOptionsForm.LineStyleRenameProcess(pDoc
                    , lstrIds
                    , pblnStylesOnly
                    , lstrFind
                    , lstrReplace
                    , pblnMatchCase
                    , out lstrLogFileText
                    , out lintObjectsToProcess);

                // Refresh the grid
                LoadGrid(pDoc, chkMatchCase.Checked);

                // Results
                string lstrResults = "Realtime Toolkit - Line Style Renamer"
                    + System.Environment.NewLine + System.Environment.NewLine + "Total Line Styles Processed: " + lintObjectsToProcess;

                string lstrResultsTimer = TimeTools.TimeSpanMessage(ldtmStartTime
                        , "Total time to process: ");

                // As with purge, an unlogged run names no log file in the summary.
                if (pblnLogResults == false)
                {
                    lstrLogFileNameFull = "No log file created";
                }

                string lstrLogFileMsg = "Refer Log File: " + lstrLogFileNameFull;

                // Summary Results
                lstrLogResultsMsg = lstrResults
                    + System.Environment.NewLine + System.Environment.NewLine
                    + lstrLogFileMsg
                    + System.Environment.NewLine + System.Environment.NewLine
                    + lstrResultsTimer;

                // Detail Results
                lstrLogFileText = lstrResults
                    + System.Environment.NewLine + System.Environment.NewLine
                    + lstrLogHeaderSource
                    + System.Environment.NewLine + System.Environment.NewLine
                    + lstrResultsTimer
                    + System.Environment.NewLine + System.Environment.NewLine
                    + lstrLogFileText;

                // Write Log File Text
                if (pblnLogResults == true)
                {
                    // This writes the rename log only; cmdLogFileOpen always opens the purge log
                    // path.
                    FileTools.WriteTextFile(lstrLogFileNameFull, true, lstrLogFileText);
                }

                // Message - Last
                if (lstrLogResultsMsg != "")
                {
                    MessageBox.Show(lstrLogResultsMsg, "Results");
                }
            }

            return rResult;
        }

            /// <summary>
            /// Replace text only changes whether Rename is enabled; the grid is not reloaded.
            /// </summary>
            private void txtReplaceWith_TextChanged(object sender, EventArgs e)
        {
            SetupFormDataOptions();
        } // Close method

        /// <summary>
        /// The grid is reloaded with the new case setting, then the replace and rename controls are
        /// updated.
        /// </summary>
        private void chkMatchCase_CheckedChanged(object sender, EventArgs e)
        {
            LoadGrid(m_doc, chkMatchCase.Checked);
            SetupFormDataOptions();
        } // Close method

        private void cmdSave_Click(object sender, EventArgs e)
        {
            SaveClick(true);
        }

        /// <summary>
        /// Writes the form's control state to the same file SetupForm restores from. Purge and
        /// Rename call it with false so no message appears; Save passes true. Gives true on
        /// success, and logs the exception and gives false on failure.
        /// </summary>
        private bool SaveClick(bool pblnShowSaveMsg)
        {
            bool rResult = false;

            string lstrFormName = this.Name;

            string lstrFormSerialiseName = Realtime.Common.Toolkit.FileTools.GetWinFormStateFileNameFull("Revit"
                , ApplicationInfo.GetVersionYear()
                , lstrFormName);


            // With debug messages on, the form name and target path are shown before writing.
            if (chkDisplayDebugMessages.Checked == true)
            {
                MessageBox.Show("lstrFormName = " + lstrFormName
                    + System.Environment.NewLine + "lstrFormSerialiseName = " + lstrFormSerialiseName);
            }

            try
            {
                FormSerialisor.Serialise(this, lstrFormSerialiseName);

                if (pblnShowSaveMsg == true)
                {
                    MessageBox.Show("Settings saved", "Realtime Toolkit");
                }

                rResult = true;
            }

            catch (Exception ex)
            {
                SimpleLog.Log(ex);
            }

            return rResult;
        }




        private void LineStylePurgeOptionsForm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Only Ctrl on its own matches; Ctrl with Shift or Alt does not toggle the debug
            // options.
            if (ModifierKeys == Keys.Control)
            {
                UtilityLibrary.ToggleVisibility(chkDisplayDebugMessages);
                UtilityLibrary.ToggleVisibility(chkCommandLineMessages);
            }

        } // Close method

        /// <summary>
        /// When ticked, the box text becomes the log path shortened to 50 characters and the
        /// tooltip holds the full path; when cleared, the text goes back to "Log Results" and the
        /// tooltip is removed by passing null.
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

                // set tooltip
                toolTip1.SetToolTip(this.chkLogResults, m_strLogFileNameFull);
            }
        }

        /// <summary>
        /// A blank purge log path shows an error instead of starting Notepad.
        /// </summary>
        private void cmdLogFileOpen_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(m_strLogFileNameFull) == true)
            {
                MessageBox.Show("Log file not saved. Please confirm settings", "Error");
                return;
            }

            System.Diagnostics.Process.Start("notepad.exe", m_strLogFileNameFull);
        }

        /// <summary>
        /// F1 or the help button opens the purge help through HelpTools.
        /// </summary>
        private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpTools.HelpClick(Realtime.Common.Resources.Enums.HelpFileType.Purge);
        }
    } // Close class
} // Close namespace
