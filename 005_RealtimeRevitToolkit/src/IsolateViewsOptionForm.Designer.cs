namespace Realtime.Revit.Toolkit
{
    partial class IsolateViewsOptionForm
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IsolateViewsOptionForm));
            this.cmdUnPin = new System.Windows.Forms.Button();
            this.cmdPin = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.grpElementOptions = new System.Windows.Forms.GroupBox();
            this.chkScopeBoxes = new System.Windows.Forms.CheckBox();
            this.chkCheckAll = new System.Windows.Forms.CheckBox();
            this.chkSectionLines = new System.Windows.Forms.CheckBox();
            this.chkViewsOnSheets = new System.Windows.Forms.CheckBox();
            this.chkGrids = new System.Windows.Forms.CheckBox();
            this.chkLinks = new System.Windows.Forms.CheckBox();
            this.chkLevels = new System.Windows.Forms.CheckBox();
            this.cmdShow = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdHTMLFileBrowse = new System.Windows.Forms.Button();
            this.grpSelectionOptions = new System.Windows.Forms.GroupBox();
            this.chkWarningsPlus = new System.Windows.Forms.CheckBox();
            this.txtElementIDs = new System.Windows.Forms.TextBox();
            this.cboLevel = new System.Windows.Forms.ComboBox();
            this.cboCategory = new System.Windows.Forms.ComboBox();
            this.cboWorksets = new System.Windows.Forms.ComboBox();
            this.txtHTMLFileName = new System.Windows.Forms.TextBox();
            this.txtParameterName = new System.Windows.Forms.TextBox();
            this.optSelectionSet = new System.Windows.Forms.RadioButton();
            this.optElementIDs = new System.Windows.Forms.RadioButton();
            this.optLevel = new System.Windows.Forms.RadioButton();
            this.optCategory = new System.Windows.Forms.RadioButton();
            this.optWorksets = new System.Windows.Forms.RadioButton();
            this.optWarnings = new System.Windows.Forms.RadioButton();
            this.optParameterName = new System.Windows.Forms.RadioButton();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.chkLogResults = new System.Windows.Forms.CheckBox();
            this.grpElementOptions.SuspendLayout();
            this.grpSelectionOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdUnPin
            // 
            this.cmdUnPin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdUnPin.Location = new System.Drawing.Point(503, 502);
            this.cmdUnPin.Name = "cmdUnPin";
            this.cmdUnPin.Size = new System.Drawing.Size(75, 23);
            this.cmdUnPin.TabIndex = 6;
            this.cmdUnPin.Text = "&Un-Pin";
            this.toolTip1.SetToolTip(this.cmdUnPin, "Un-pin all elements in this scope");
            this.cmdUnPin.UseVisualStyleBackColor = true;
            this.cmdUnPin.Visible = false;
            this.cmdUnPin.Click += new System.EventHandler(this.cmdUnPin_Click);
            // 
            // cmdPin
            // 
            this.cmdPin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdPin.Location = new System.Drawing.Point(584, 502);
            this.cmdPin.Name = "cmdPin";
            this.cmdPin.Size = new System.Drawing.Size(75, 23);
            this.cmdPin.TabIndex = 7;
            this.cmdPin.Text = "&Process";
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
            this.cmdCancel.TabIndex = 8;
            this.cmdCancel.Text = "&Close";
            this.toolTip1.SetToolTip(this.cmdCancel, "Cancel command");
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // grpElementOptions
            // 
            this.grpElementOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpElementOptions.Controls.Add(this.chkScopeBoxes);
            this.grpElementOptions.Controls.Add(this.chkCheckAll);
            this.grpElementOptions.Controls.Add(this.chkSectionLines);
            this.grpElementOptions.Controls.Add(this.chkViewsOnSheets);
            this.grpElementOptions.Controls.Add(this.chkGrids);
            this.grpElementOptions.Controls.Add(this.chkLinks);
            this.grpElementOptions.Controls.Add(this.chkLevels);
            this.grpElementOptions.Location = new System.Drawing.Point(12, 12);
            this.grpElementOptions.Name = "grpElementOptions";
            this.grpElementOptions.Size = new System.Drawing.Size(361, 484);
            this.grpElementOptions.TabIndex = 9;
            this.grpElementOptions.TabStop = false;
            this.grpElementOptions.Text = "Element Options";
            // 
            // chkScopeBoxes
            // 
            this.chkScopeBoxes.AutoSize = true;
            this.chkScopeBoxes.Location = new System.Drawing.Point(6, 134);
            this.chkScopeBoxes.Name = "chkScopeBoxes";
            this.chkScopeBoxes.Size = new System.Drawing.Size(89, 17);
            this.chkScopeBoxes.TabIndex = 6;
            this.chkScopeBoxes.Text = "Scope Boxes";
            this.chkScopeBoxes.UseVisualStyleBackColor = true;
            // 
            // chkCheckAll
            // 
            this.chkCheckAll.AutoSize = true;
            this.chkCheckAll.Location = new System.Drawing.Point(6, 461);
            this.chkCheckAll.Name = "chkCheckAll";
            this.chkCheckAll.Size = new System.Drawing.Size(68, 17);
            this.chkCheckAll.TabIndex = 5;
            this.chkCheckAll.Text = "All/None";
            this.chkCheckAll.UseVisualStyleBackColor = true;
            this.chkCheckAll.CheckedChanged += new System.EventHandler(this.chkCheckAll_CheckedChanged);
            // 
            // chkSectionLines
            // 
            this.chkSectionLines.AutoSize = true;
            this.chkSectionLines.Location = new System.Drawing.Point(6, 88);
            this.chkSectionLines.Name = "chkSectionLines";
            this.chkSectionLines.Size = new System.Drawing.Size(90, 17);
            this.chkSectionLines.TabIndex = 4;
            this.chkSectionLines.Text = "Section Lines";
            this.chkSectionLines.UseVisualStyleBackColor = true;
            // 
            // chkViewsOnSheets
            // 
            this.chkViewsOnSheets.AutoSize = true;
            this.chkViewsOnSheets.Location = new System.Drawing.Point(6, 111);
            this.chkViewsOnSheets.Name = "chkViewsOnSheets";
            this.chkViewsOnSheets.Size = new System.Drawing.Size(107, 17);
            this.chkViewsOnSheets.TabIndex = 3;
            this.chkViewsOnSheets.Text = "Views On Sheets";
            this.chkViewsOnSheets.UseVisualStyleBackColor = true;
            // 
            // chkGrids
            // 
            this.chkGrids.AutoSize = true;
            this.chkGrids.Location = new System.Drawing.Point(6, 65);
            this.chkGrids.Name = "chkGrids";
            this.chkGrids.Size = new System.Drawing.Size(50, 17);
            this.chkGrids.TabIndex = 2;
            this.chkGrids.Text = "Grids";
            this.chkGrids.UseVisualStyleBackColor = true;
            // 
            // chkLinks
            // 
            this.chkLinks.AutoSize = true;
            this.chkLinks.Location = new System.Drawing.Point(6, 42);
            this.chkLinks.Name = "chkLinks";
            this.chkLinks.Size = new System.Drawing.Size(51, 17);
            this.chkLinks.TabIndex = 1;
            this.chkLinks.Text = "Links";
            this.chkLinks.UseVisualStyleBackColor = true;
            // 
            // chkLevels
            // 
            this.chkLevels.AutoSize = true;
            this.chkLevels.Location = new System.Drawing.Point(6, 19);
            this.chkLevels.Name = "chkLevels";
            this.chkLevels.Size = new System.Drawing.Size(57, 17);
            this.chkLevels.TabIndex = 0;
            this.chkLevels.Text = "Levels";
            this.chkLevels.UseVisualStyleBackColor = true;
            // 
            // cmdShow
            // 
            this.cmdShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdShow.Location = new System.Drawing.Point(422, 502);
            this.cmdShow.Name = "cmdShow";
            this.cmdShow.Size = new System.Drawing.Size(75, 23);
            this.cmdShow.TabIndex = 10;
            this.cmdShow.Text = "&Show";
            this.toolTip1.SetToolTip(this.cmdShow, "Highlight pinned elements in this view");
            this.cmdShow.UseVisualStyleBackColor = true;
            this.cmdShow.Visible = false;
            // 
            // cmdHTMLFileBrowse
            // 
            this.cmdHTMLFileBrowse.Location = new System.Drawing.Point(163, 181);
            this.cmdHTMLFileBrowse.Name = "cmdHTMLFileBrowse";
            this.cmdHTMLFileBrowse.Size = new System.Drawing.Size(23, 23);
            this.cmdHTMLFileBrowse.TabIndex = 16;
            this.cmdHTMLFileBrowse.Text = "...";
            this.toolTip1.SetToolTip(this.cmdHTMLFileBrowse, "Browse for MDI file");
            this.cmdHTMLFileBrowse.UseVisualStyleBackColor = true;
            // 
            // grpSelectionOptions
            // 
            this.grpSelectionOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSelectionOptions.Controls.Add(this.chkWarningsPlus);
            this.grpSelectionOptions.Controls.Add(this.txtElementIDs);
            this.grpSelectionOptions.Controls.Add(this.cboLevel);
            this.grpSelectionOptions.Controls.Add(this.cboCategory);
            this.grpSelectionOptions.Controls.Add(this.cboWorksets);
            this.grpSelectionOptions.Controls.Add(this.cmdHTMLFileBrowse);
            this.grpSelectionOptions.Controls.Add(this.txtHTMLFileName);
            this.grpSelectionOptions.Controls.Add(this.txtParameterName);
            this.grpSelectionOptions.Controls.Add(this.optSelectionSet);
            this.grpSelectionOptions.Controls.Add(this.optElementIDs);
            this.grpSelectionOptions.Controls.Add(this.optLevel);
            this.grpSelectionOptions.Controls.Add(this.optCategory);
            this.grpSelectionOptions.Controls.Add(this.optWorksets);
            this.grpSelectionOptions.Controls.Add(this.optWarnings);
            this.grpSelectionOptions.Controls.Add(this.optParameterName);
            this.grpSelectionOptions.Location = new System.Drawing.Point(379, 12);
            this.grpSelectionOptions.Name = "grpSelectionOptions";
            this.grpSelectionOptions.Size = new System.Drawing.Size(361, 484);
            this.grpSelectionOptions.TabIndex = 11;
            this.grpSelectionOptions.TabStop = false;
            this.grpSelectionOptions.Text = "Selection Options";
            // 
            // chkWarningsPlus
            // 
            this.chkWarningsPlus.AutoSize = true;
            this.chkWarningsPlus.Location = new System.Drawing.Point(194, 185);
            this.chkWarningsPlus.Name = "chkWarningsPlus";
            this.chkWarningsPlus.Size = new System.Drawing.Size(46, 17);
            this.chkWarningsPlus.TabIndex = 21;
            this.chkWarningsPlus.Text = "Plus";
            this.chkWarningsPlus.UseVisualStyleBackColor = true;
            // 
            // txtElementIDs
            // 
            this.txtElementIDs.Location = new System.Drawing.Point(124, 138);
            this.txtElementIDs.Margin = new System.Windows.Forms.Padding(2);
            this.txtElementIDs.Name = "txtElementIDs";
            this.txtElementIDs.Size = new System.Drawing.Size(135, 20);
            this.txtElementIDs.TabIndex = 20;
            // 
            // cboLevel
            // 
            this.cboLevel.FormattingEnabled = true;
            this.cboLevel.Location = new System.Drawing.Point(124, 113);
            this.cboLevel.Margin = new System.Windows.Forms.Padding(2);
            this.cboLevel.Name = "cboLevel";
            this.cboLevel.Size = new System.Drawing.Size(135, 21);
            this.cboLevel.TabIndex = 19;
            // 
            // cboCategory
            // 
            this.cboCategory.FormattingEnabled = true;
            this.cboCategory.Location = new System.Drawing.Point(124, 88);
            this.cboCategory.Margin = new System.Windows.Forms.Padding(2);
            this.cboCategory.Name = "cboCategory";
            this.cboCategory.Size = new System.Drawing.Size(135, 21);
            this.cboCategory.TabIndex = 18;
            // 
            // cboWorksets
            // 
            this.cboWorksets.FormattingEnabled = true;
            this.cboWorksets.Location = new System.Drawing.Point(124, 63);
            this.cboWorksets.Margin = new System.Windows.Forms.Padding(2);
            this.cboWorksets.Name = "cboWorksets";
            this.cboWorksets.Size = new System.Drawing.Size(135, 21);
            this.cboWorksets.TabIndex = 17;
            // 
            // txtHTMLFileName
            // 
            this.txtHTMLFileName.Location = new System.Drawing.Point(10, 181);
            this.txtHTMLFileName.Name = "txtHTMLFileName";
            this.txtHTMLFileName.Size = new System.Drawing.Size(147, 20);
            this.txtHTMLFileName.TabIndex = 15;
            // 
            // txtParameterName
            // 
            this.txtParameterName.Location = new System.Drawing.Point(124, 39);
            this.txtParameterName.Margin = new System.Windows.Forms.Padding(2);
            this.txtParameterName.Name = "txtParameterName";
            this.txtParameterName.Size = new System.Drawing.Size(135, 20);
            this.txtParameterName.TabIndex = 14;
            // 
            // optSelectionSet
            // 
            this.optSelectionSet.AutoSize = true;
            this.optSelectionSet.Location = new System.Drawing.Point(5, 151);
            this.optSelectionSet.Name = "optSelectionSet";
            this.optSelectionSet.Size = new System.Drawing.Size(104, 17);
            this.optSelectionSet.TabIndex = 13;
            this.optSelectionSet.Text = "SelectionSet IDs";
            this.optSelectionSet.UseVisualStyleBackColor = true;
            this.optSelectionSet.Visible = false;
            // 
            // optElementIDs
            // 
            this.optElementIDs.AutoSize = true;
            this.optElementIDs.Location = new System.Drawing.Point(5, 129);
            this.optElementIDs.Name = "optElementIDs";
            this.optElementIDs.Size = new System.Drawing.Size(82, 17);
            this.optElementIDs.TabIndex = 12;
            this.optElementIDs.Text = "Element IDs";
            this.optElementIDs.UseVisualStyleBackColor = true;
            this.optElementIDs.Visible = false;
            // 
            // optLevel
            // 
            this.optLevel.AutoSize = true;
            this.optLevel.Location = new System.Drawing.Point(5, 107);
            this.optLevel.Name = "optLevel";
            this.optLevel.Size = new System.Drawing.Size(51, 17);
            this.optLevel.TabIndex = 11;
            this.optLevel.Text = "Level";
            this.optLevel.UseVisualStyleBackColor = true;
            this.optLevel.Visible = false;
            // 
            // optCategory
            // 
            this.optCategory.AutoSize = true;
            this.optCategory.Location = new System.Drawing.Point(5, 84);
            this.optCategory.Name = "optCategory";
            this.optCategory.Size = new System.Drawing.Size(67, 17);
            this.optCategory.TabIndex = 10;
            this.optCategory.Text = "Category";
            this.optCategory.UseVisualStyleBackColor = true;
            this.optCategory.Visible = false;
            // 
            // optWorksets
            // 
            this.optWorksets.AutoSize = true;
            this.optWorksets.Location = new System.Drawing.Point(5, 62);
            this.optWorksets.Name = "optWorksets";
            this.optWorksets.Size = new System.Drawing.Size(70, 17);
            this.optWorksets.TabIndex = 9;
            this.optWorksets.Text = "Worksets";
            this.optWorksets.UseVisualStyleBackColor = true;
            this.optWorksets.Visible = false;
            // 
            // optWarnings
            // 
            this.optWarnings.AutoSize = true;
            this.optWarnings.Checked = true;
            this.optWarnings.Location = new System.Drawing.Point(5, 18);
            this.optWarnings.Name = "optWarnings";
            this.optWarnings.Size = new System.Drawing.Size(70, 17);
            this.optWarnings.TabIndex = 8;
            this.optWarnings.TabStop = true;
            this.optWarnings.Text = "Warnings";
            this.optWarnings.UseVisualStyleBackColor = true;
            // 
            // optParameterName
            // 
            this.optParameterName.AutoSize = true;
            this.optParameterName.Location = new System.Drawing.Point(5, 40);
            this.optParameterName.Name = "optParameterName";
            this.optParameterName.Size = new System.Drawing.Size(104, 17);
            this.optParameterName.TabIndex = 5;
            this.optParameterName.Text = "Parameter Name";
            this.optParameterName.UseVisualStyleBackColor = true;
            this.optParameterName.Visible = false;
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = "https://www.docs-host.example/cadbim_toolkit/help_files/NuHelp.chm";
            // 
            // chkLogResults
            // 
            this.chkLogResults.AutoSize = true;
            this.chkLogResults.Location = new System.Drawing.Point(18, 506);
            this.chkLogResults.Name = "chkLogResults";
            this.chkLogResults.Size = new System.Drawing.Size(82, 17);
            this.chkLogResults.TabIndex = 13;
            this.chkLogResults.Text = "Log Results";
            this.chkLogResults.UseVisualStyleBackColor = true;
            // 
            // IsolateViewsOptionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(752, 537);
            this.Controls.Add(this.chkLogResults);
            this.Controls.Add(this.grpSelectionOptions);
            this.Controls.Add(this.cmdShow);
            this.Controls.Add(this.grpElementOptions);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdPin);
            this.Controls.Add(this.cmdUnPin);
            this.HelpButton = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(768, 576);
            this.Name = "IsolateViewsOptionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Isolate Views Options";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            this.grpElementOptions.ResumeLayout(false);
            this.grpElementOptions.PerformLayout();
            this.grpSelectionOptions.ResumeLayout(false);
            this.grpSelectionOptions.PerformLayout();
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
        private System.Windows.Forms.Button cmdShow;
        private System.Windows.Forms.GroupBox grpSelectionOptions;
        private System.Windows.Forms.RadioButton optWarnings;
        private System.Windows.Forms.RadioButton optParameterName;
        private System.Windows.Forms.CheckBox chkCheckAll;
        private System.Windows.Forms.CheckBox chkScopeBoxes;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.TextBox txtParameterName;
        private System.Windows.Forms.RadioButton optSelectionSet;
        private System.Windows.Forms.RadioButton optElementIDs;
        private System.Windows.Forms.RadioButton optLevel;
        private System.Windows.Forms.RadioButton optCategory;
        private System.Windows.Forms.RadioButton optWorksets;
        private System.Windows.Forms.Button cmdHTMLFileBrowse;
        private System.Windows.Forms.TextBox txtHTMLFileName;
        private System.Windows.Forms.TextBox txtElementIDs;
        private System.Windows.Forms.ComboBox cboLevel;
        private System.Windows.Forms.ComboBox cboCategory;
        private System.Windows.Forms.ComboBox cboWorksets;
        private System.Windows.Forms.CheckBox chkWarningsPlus;
        private System.Windows.Forms.CheckBox chkLogResults;
    }
}
