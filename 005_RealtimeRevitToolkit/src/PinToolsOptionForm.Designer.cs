using System;
using System.ComponentModel;
using System.Windows.Forms;


namespace Realtime.Revit.Toolkit
{
    partial class PinToolsOptionForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PinToolsOptionForm));
            this.cmdUnPin = new System.Windows.Forms.Button();
            this.cmdPin = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.grpElementOptions = new System.Windows.Forms.GroupBox();
            this.chkScopeBoxes = new System.Windows.Forms.CheckBox();
            this.chkSelectAllNone = new System.Windows.Forms.CheckBox();
            this.chkSectionLines = new System.Windows.Forms.CheckBox();
            this.chkViewsOnSheets = new System.Windows.Forms.CheckBox();
            this.chkGrids = new System.Windows.Forms.CheckBox();
            this.chkLinks = new System.Windows.Forms.CheckBox();
            this.chkLevels = new System.Windows.Forms.CheckBox();
            this.cmdDisplay = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdSave = new System.Windows.Forms.Button();
            this.cmdLogFileOpen = new System.Windows.Forms.Button();
            this.grpScopeOptions = new System.Windows.Forms.GroupBox();
            this.optProjectWide = new System.Windows.Forms.RadioButton();
            this.optCurrentView = new System.Windows.Forms.RadioButton();
            this.chkLogResults = new System.Windows.Forms.CheckBox();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.chkCommandLineMessages = new System.Windows.Forms.CheckBox();
            this.chkDisplayDebugMessages = new System.Windows.Forms.CheckBox();
            this.grpElementOptions.SuspendLayout();
            this.grpScopeOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdUnPin
            // 
            this.cmdUnPin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdUnPin.Location = new System.Drawing.Point(503, 502);
            this.cmdUnPin.Name = "cmdUnPin";
            this.cmdUnPin.Size = new System.Drawing.Size(75, 23);
            this.cmdUnPin.TabIndex = 4;
            this.cmdUnPin.Text = "&Un-Pin";
            this.toolTip1.SetToolTip(this.cmdUnPin, "Un-pin all elements in this scope");
            this.cmdUnPin.UseVisualStyleBackColor = true;
            this.cmdUnPin.Click += new System.EventHandler(this.cmdUnPin_Click);
            // 
            // cmdPin
            // 
            this.cmdPin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdPin.Location = new System.Drawing.Point(584, 502);
            this.cmdPin.Name = "cmdPin";
            this.cmdPin.Size = new System.Drawing.Size(75, 23);
            this.cmdPin.TabIndex = 5;
            this.cmdPin.Text = "&Pin";
            this.toolTip1.SetToolTip(this.cmdPin, "Pin all elements in this scope");
            this.cmdPin.UseVisualStyleBackColor = true;
            this.cmdPin.Click += new System.EventHandler(this.cmdPin_Click);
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
            this.cmdCancel.TabIndex = 6;
            this.cmdCancel.Text = "&Close";
            this.toolTip1.SetToolTip(this.cmdCancel, "Obvious");
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // grpElementOptions
            // 
            this.grpElementOptions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.grpElementOptions.Controls.Add(this.chkScopeBoxes);
            this.grpElementOptions.Controls.Add(this.chkSelectAllNone);
            this.grpElementOptions.Controls.Add(this.chkSectionLines);
            this.grpElementOptions.Controls.Add(this.chkViewsOnSheets);
            this.grpElementOptions.Controls.Add(this.chkGrids);
            this.grpElementOptions.Controls.Add(this.chkLinks);
            this.grpElementOptions.Controls.Add(this.chkLevels);
            this.grpElementOptions.Location = new System.Drawing.Point(12, 12);
            this.grpElementOptions.Name = "grpElementOptions";
            this.grpElementOptions.Size = new System.Drawing.Size(361, 484);
            this.grpElementOptions.TabIndex = 0;
            this.grpElementOptions.TabStop = false;
            this.grpElementOptions.Text = "Element Options";
            // 
            // chkScopeBoxes
            // 
            this.chkScopeBoxes.AutoSize = true;
            this.chkScopeBoxes.Location = new System.Drawing.Point(12, 134);
            this.chkScopeBoxes.Name = "chkScopeBoxes";
            this.chkScopeBoxes.Size = new System.Drawing.Size(89, 17);
            this.chkScopeBoxes.TabIndex = 5;
            this.chkScopeBoxes.Text = "Scope Boxes";
            this.chkScopeBoxes.UseVisualStyleBackColor = true;
            // 
            // chkSelectAllNone
            // 
            this.chkSelectAllNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkSelectAllNone.AutoSize = true;
            this.chkSelectAllNone.Location = new System.Drawing.Point(12, 461);
            this.chkSelectAllNone.Name = "chkSelectAllNone";
            this.chkSelectAllNone.Size = new System.Drawing.Size(68, 17);
            this.chkSelectAllNone.TabIndex = 6;
            this.chkSelectAllNone.Text = "All/None";
            this.chkSelectAllNone.UseVisualStyleBackColor = true;
            this.chkSelectAllNone.CheckedChanged += new System.EventHandler(this.chkSelectAllNone_CheckedChanged);
            // 
            // chkSectionLines
            // 
            this.chkSectionLines.AutoSize = true;
            this.chkSectionLines.Location = new System.Drawing.Point(12, 88);
            this.chkSectionLines.Name = "chkSectionLines";
            this.chkSectionLines.Size = new System.Drawing.Size(90, 17);
            this.chkSectionLines.TabIndex = 3;
            this.chkSectionLines.Text = "Section Lines";
            this.chkSectionLines.UseVisualStyleBackColor = true;
            // 
            // chkViewsOnSheets
            // 
            this.chkViewsOnSheets.AutoSize = true;
            this.chkViewsOnSheets.Location = new System.Drawing.Point(12, 111);
            this.chkViewsOnSheets.Name = "chkViewsOnSheets";
            this.chkViewsOnSheets.Size = new System.Drawing.Size(107, 17);
            this.chkViewsOnSheets.TabIndex = 4;
            this.chkViewsOnSheets.Text = "Views On Sheets";
            this.chkViewsOnSheets.UseVisualStyleBackColor = true;
            // 
            // chkGrids
            // 
            this.chkGrids.AutoSize = true;
            this.chkGrids.Location = new System.Drawing.Point(12, 65);
            this.chkGrids.Name = "chkGrids";
            this.chkGrids.Size = new System.Drawing.Size(50, 17);
            this.chkGrids.TabIndex = 2;
            this.chkGrids.Text = "Grids";
            this.chkGrids.UseVisualStyleBackColor = true;
            // 
            // chkLinks
            // 
            this.chkLinks.AutoSize = true;
            this.chkLinks.Location = new System.Drawing.Point(12, 42);
            this.chkLinks.Name = "chkLinks";
            this.chkLinks.Size = new System.Drawing.Size(51, 17);
            this.chkLinks.TabIndex = 1;
            this.chkLinks.Text = "Links";
            this.chkLinks.UseVisualStyleBackColor = true;
            // 
            // chkLevels
            // 
            this.chkLevels.AutoSize = true;
            this.chkLevels.Location = new System.Drawing.Point(12, 19);
            this.chkLevels.Name = "chkLevels";
            this.chkLevels.Size = new System.Drawing.Size(57, 17);
            this.chkLevels.TabIndex = 0;
            this.chkLevels.Text = "Levels";
            this.chkLevels.UseVisualStyleBackColor = true;
            // 
            // cmdDisplay
            // 
            this.cmdDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDisplay.BackColor = System.Drawing.SystemColors.Control;
            this.cmdDisplay.Location = new System.Drawing.Point(422, 502);
            this.cmdDisplay.Name = "cmdDisplay";
            this.cmdDisplay.Size = new System.Drawing.Size(75, 23);
            this.cmdDisplay.TabIndex = 3;
            this.cmdDisplay.Text = "&Display";
            this.toolTip1.SetToolTip(this.cmdDisplay, "Highlight pinned elements in this view");
            this.cmdDisplay.UseVisualStyleBackColor = false;
            this.cmdDisplay.Click += new System.EventHandler(this.cmdDisplay_Click);
            // 
            // cmdSave
            // 
            this.cmdSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSave.CausesValidation = false;
            this.cmdSave.Location = new System.Drawing.Point(341, 502);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(75, 23);
            this.cmdSave.TabIndex = 2;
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
            this.cmdLogFileOpen.TabIndex = 10;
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
            this.grpScopeOptions.Controls.Add(this.optProjectWide);
            this.grpScopeOptions.Controls.Add(this.optCurrentView);
            this.grpScopeOptions.Location = new System.Drawing.Point(379, 12);
            this.grpScopeOptions.Name = "grpScopeOptions";
            this.grpScopeOptions.Size = new System.Drawing.Size(361, 484);
            this.grpScopeOptions.TabIndex = 1;
            this.grpScopeOptions.TabStop = false;
            this.grpScopeOptions.Text = "Scope Options";
            // 
            // optProjectWide
            // 
            this.optProjectWide.AutoSize = true;
            this.optProjectWide.Checked = true;
            this.optProjectWide.Location = new System.Drawing.Point(12, 18);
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
            this.optCurrentView.Location = new System.Drawing.Point(12, 41);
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
            // chkCommandLineMessages
            // 
            this.chkCommandLineMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkCommandLineMessages.AutoSize = true;
            this.chkCommandLineMessages.BackColor = System.Drawing.Color.Yellow;
            this.chkCommandLineMessages.Location = new System.Drawing.Point(211, 506);
            this.chkCommandLineMessages.Name = "chkCommandLineMessages";
            this.chkCommandLineMessages.Size = new System.Drawing.Size(124, 17);
            this.chkCommandLineMessages.TabIndex = 11;
            this.chkCommandLineMessages.Text = "Command Line Msgs";
            this.chkCommandLineMessages.UseVisualStyleBackColor = false;
            this.chkCommandLineMessages.Visible = false;
            // 
            // chkDisplayDebugMessages
            // 
            this.chkDisplayDebugMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkDisplayDebugMessages.AutoSize = true;
            this.chkDisplayDebugMessages.BackColor = System.Drawing.Color.Yellow;
            this.chkDisplayDebugMessages.Location = new System.Drawing.Point(119, 506);
            this.chkDisplayDebugMessages.Name = "chkDisplayDebugMessages";
            this.chkDisplayDebugMessages.Size = new System.Drawing.Size(86, 17);
            this.chkDisplayDebugMessages.TabIndex = 12;
            this.chkDisplayDebugMessages.Text = "Debug Msgs";
            this.chkDisplayDebugMessages.UseVisualStyleBackColor = false;
            this.chkDisplayDebugMessages.Visible = false;
            // 
            // PinToolsOptionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(752, 537);
            this.Controls.Add(this.chkCommandLineMessages);
            this.Controls.Add(this.chkDisplayDebugMessages);
            this.Controls.Add(this.cmdLogFileOpen);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.chkLogResults);
            this.Controls.Add(this.grpScopeOptions);
            this.Controls.Add(this.cmdDisplay);
            this.Controls.Add(this.grpElementOptions);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdPin);
            this.Controls.Add(this.cmdUnPin);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(768, 576);
            this.Name = "PinToolsOptionForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pin Elements Options";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.PinToolsOptionForm_MouseDoubleClick);
            this.grpElementOptions.ResumeLayout(false);
            this.grpElementOptions.PerformLayout();
            this.grpScopeOptions.ResumeLayout(false);
            this.grpScopeOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cmdUnPin;
        private System.Windows.Forms.Button cmdPin;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.GroupBox grpElementOptions;
        private System.Windows.Forms.CheckBox chkViewsOnSheets;
        private System.Windows.Forms.CheckBox chkGrids;
        private System.Windows.Forms.CheckBox chkLinks;
        private System.Windows.Forms.CheckBox chkLevels;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox chkSectionLines;
        private System.Windows.Forms.Button cmdDisplay;
        private System.Windows.Forms.GroupBox grpScopeOptions;
        private System.Windows.Forms.RadioButton optProjectWide;
        private System.Windows.Forms.RadioButton optCurrentView;
        private System.Windows.Forms.CheckBox chkSelectAllNone;
        private System.Windows.Forms.CheckBox chkScopeBoxes;
        private System.Windows.Forms.CheckBox chkLogResults;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.Button cmdSave;
        private System.Windows.Forms.Button cmdLogFileOpen;
        private System.Windows.Forms.CheckBox chkCommandLineMessages;
        private System.Windows.Forms.CheckBox chkDisplayDebugMessages;
    }
}
