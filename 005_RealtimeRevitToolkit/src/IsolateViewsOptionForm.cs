/*
 * Shows a dialog where the user picks element categories, a scope and a logging flag, then hands
 * these back through public properties for the caller to read once the dialog closes. The Process
 * and Un-Pin buttons both call GetFormData, which rebuilds the category list from the checkboxes,
 * sets the scope and log flag, and may ask the user whether to cancel. Each button then sets
 * ReturnCommandAction and DialogResult together, so the caller can branch on either.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Realtime.Common.Resources.Enums;
using Realtime.Common.Settings;
using Realtime.Common.Toolkit;

namespace Realtime.Revit.Toolkit
{
    public partial class IsolateViewsOptionForm : Form
    {
        #region "Properties"
        /// <summary>Return ProcessScope</summary>
        public ProcessScope ReturnProcessScope { get; set; }

        /// <summary>Return List of ElementCategory</summary>
        public List<ElementCategory> ReturnElementCategories { get; set; }

        /// <summary>Return CommandAction</summary>
        public CommandAction ReturnCommandAction { get; set; }

        /// <summary>Log the results</summary>
        public bool ReturnLogResults { get; set; }

        #endregion

        public IsolateViewsOptionForm()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because the designer code sets its own caption
            // and would otherwise overwrite this one.
            Text = AssemblyInfo.GetFormTitle("Pin Elements");
        }

        #region "Click Events"

        private void chkCheckAll_CheckedChanged(object sender, EventArgs e)
        {
            // All/None drives all six category boxes to its own state, so unchecking it clears
            // every category.
            chkLevels.Checked = chkCheckAll.Checked;
            chkLinks.Checked = chkCheckAll.Checked;
            chkGrids.Checked = chkCheckAll.Checked;
            chkSectionLines.Checked = chkCheckAll.Checked;
            chkViewsOnSheets.Checked = chkCheckAll.Checked;
            chkScopeBoxes.Checked = chkCheckAll.Checked;
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            ReturnCommandAction = CommandAction.Cancel;
            Close();
            DialogResult = DialogResult.Cancel;
        }

        private void cmdPin_Click(object sender, EventArgs e)
        {
            // There are three outcomes: the user chose to cancel, at least one category was picked
            // so the form closes with OK, or neither, which leaves the form open.
            if (!GetFormData())
            {
                ReturnCommandAction = CommandAction.Cancel;
                DialogResult = DialogResult.Cancel;
                Close();
            }
            else
            {
                // A true result with an empty list means the user answered No to the cancel
                // prompt, so the dialog stays open for another choice.
                if (ReturnElementCategories.Count > 0)
                {
                    ReturnCommandAction = CommandAction.Process;
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        private void cmdUnPin_Click(object sender, EventArgs e)
        {
            if (!GetFormData())
            {
                ReturnCommandAction = CommandAction.Cancel;
                DialogResult = DialogResult.Cancel;
                Close();
            }
            else
            {
                if (ReturnElementCategories.Count > 0)
                {
                    // This mirrors cmdPin_Click; only the returned action differs.
                    ReturnCommandAction = CommandAction.UnProcess;
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        #endregion

        #region "Functions"

        private bool GetFormData()
        {
            var retVal = true;

            // The list is recreated on each call, so categories unchecked since an earlier click
            // are not carried over.
            ReturnElementCategories = new List<ElementCategory>();

            // Entries are added in checkbox order; for example, checking Grids and Levels yields
            // [Levels, Grids].
            if (chkLevels.CheckState == CheckState.Checked)
            {
                ReturnElementCategories.Add(ElementCategory.Levels);
            }

            if (chkLinks.CheckState == CheckState.Checked)
            {
                ReturnElementCategories.Add(ElementCategory.Links);
            }

            if (chkGrids.CheckState == CheckState.Checked)
            {
                ReturnElementCategories.Add(ElementCategory.Grids);
            }

            if (chkSectionLines.CheckState == CheckState.Checked)
            {
                ReturnElementCategories.Add(ElementCategory.SectionLines);
            }

            if (chkViewsOnSheets.CheckState == CheckState.Checked)
            {
                ReturnElementCategories.Add(ElementCategory.ViewsOnSheets);
            }

            if (chkScopeBoxes.CheckState == CheckState.Checked)
            {
                ReturnElementCategories.Add(ElementCategory.ScopeBoxes);
            }

            // Any state other than Warnings checked maps to Selection.
            ReturnProcessScope = optWarnings.Checked ? ProcessScope.Warnings : ProcessScope.Selection;

            ReturnLogResults = chkLogResults.Checked;

            // With no boxes checked, Yes returns false, which cancels; No returns true with an
            // empty list.
            if (ReturnElementCategories.Count == 0)
            {
                if (MessageBox.Show("No Element Categories selected. Do you wish to cancel?", "Error",
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    retVal = false;
                }
            }

            return retVal;
        }

        #endregion

        #region "Help"

        private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            // Every help request opens the same help file, whichever control raised it.
            HelpTools.HelpClick(HelpFileType.Realtime_Help);
        }

        #endregion
    }
}
