namespace Realtime.Revit.Toolkit
{
    partial class PurgeViewsOptionForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpSheets;
        private System.Windows.Forms.TreeView tvSheets;
        private System.Windows.Forms.OpenFileDialog OpenFileDialog1;
        private System.Windows.Forms.TreeView tvViews;
        private System.Windows.Forms.GroupBox grpViews;
        private System.Windows.Forms.GroupBox grpFileName;
        private System.Windows.Forms.Button cmdFileBrowse;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.GroupBox grpFilters;
        private System.Windows.Forms.TextBox txtFilterParams;
        private System.Windows.Forms.Label lblFilterParam;
        private System.Windows.Forms.RadioButton optDataType;
        private System.Windows.Forms.RadioButton optGroup;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox txtFilterCategories;
        private System.Windows.Forms.RadioButton optType;
        private System.Windows.Forms.RadioButton optInstance;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ComboBox cboParamGroup;
        private System.Windows.Forms.Button cmdProcess;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.CheckBox chkLogResults;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox chkMatchCaseSource;
        private System.Windows.Forms.CheckBox chkMatchCaseTarget;
        private System.Windows.Forms.Button cmdHelp;
        private System.Windows.Forms.Button cmdSave;
        private System.Windows.Forms.CheckBox chkSelectAllNoneCats;
        private System.Windows.Forms.CheckBox chkSelectAllNoneParams;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PurgeViewsOptionForm));
            this.grpSheets = new System.Windows.Forms.GroupBox();
            this.chkSelectAllNoneCats = new System.Windows.Forms.CheckBox();
            this.tvSheets = new System.Windows.Forms.TreeView();
            this.OpenFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tvViews = new System.Windows.Forms.TreeView();
            this.grpViews = new System.Windows.Forms.GroupBox();
            this.chkSelectAllNoneParams = new System.Windows.Forms.CheckBox();
            this.grpFileName = new System.Windows.Forms.GroupBox();
            this.cmdFileBrowse = new System.Windows.Forms.Button();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.grpFilters = new System.Windows.Forms.GroupBox();
            this.chkMatchCaseSource = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtFilterParams = new System.Windows.Forms.TextBox();
            this.lblFilterParam = new System.Windows.Forms.Label();
            this.optDataType = new System.Windows.Forms.RadioButton();
            this.optGroup = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkMatchCaseTarget = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtFilterCategories = new System.Windows.Forms.TextBox();
            this.optType = new System.Windows.Forms.RadioButton();
            this.optInstance = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cboParamGroup = new System.Windows.Forms.ComboBox();
            this.cmdProcess = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.chkLogResults = new System.Windows.Forms.CheckBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdHelp = new System.Windows.Forms.Button();
            this.cmdSave = new System.Windows.Forms.Button();
            this.grpSheets.SuspendLayout();
            this.grpViews.SuspendLayout();
            this.grpFileName.SuspendLayout();
            this.grpFilters.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSheets
            // 
            this.grpSheets.Controls.Add(this.chkSelectAllNoneCats);
            this.grpSheets.Controls.Add(this.tvSheets);
            this.grpSheets.Location = new System.Drawing.Point(380, 87);
            this.grpSheets.Name = "grpSheets";
            this.grpSheets.Size = new System.Drawing.Size(361, 332);
            this.grpSheets.TabIndex = 13;
            this.grpSheets.TabStop = false;
            this.grpSheets.Text = "Sheets";
            // 
            // chkSelectAllNoneCats
            // 
            this.chkSelectAllNoneCats.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkSelectAllNoneCats.AutoSize = true;
            this.chkSelectAllNoneCats.Location = new System.Drawing.Point(6, 309);
            this.chkSelectAllNoneCats.Name = "chkSelectAllNoneCats";
            this.chkSelectAllNoneCats.Size = new System.Drawing.Size(68, 17);
            this.chkSelectAllNoneCats.TabIndex = 13;
            this.chkSelectAllNoneCats.Text = "All/None";
            this.toolTip1.SetToolTip(this.chkSelectAllNoneCats, "Toggle Tree Selection");
            this.chkSelectAllNoneCats.UseVisualStyleBackColor = true;
            this.chkSelectAllNoneCats.CheckedChanged += new System.EventHandler(this.chkSelectAllNoneCats_CheckedChanged);
            // 
            // tvSheets
            // 
            this.tvSheets.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tvSheets.CheckBoxes = true;
            this.tvSheets.Indent = 10;
            this.tvSheets.Location = new System.Drawing.Point(6, 19);
            this.tvSheets.Name = "tvSheets";
            this.tvSheets.Size = new System.Drawing.Size(349, 284);
            this.tvSheets.TabIndex = 3;
            this.tvSheets.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewParameters_AfterCheck);
            // 
            // OpenFileDialog1
            // 
            this.OpenFileDialog1.DefaultExt = "*.txt";
            this.OpenFileDialog1.Filter = "Shared Parameter File | *.txt";
            this.OpenFileDialog1.Title = "Select a Shared Parameter File";
            // 
            // tvViews
            // 
            this.tvViews.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tvViews.CheckBoxes = true;
            this.tvViews.Indent = 19;
            this.tvViews.Location = new System.Drawing.Point(6, 19);
            this.tvViews.Name = "tvViews";
            this.tvViews.Size = new System.Drawing.Size(349, 284);
            this.tvViews.TabIndex = 4;
            this.tvViews.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewParameters_AfterCheck);
            this.tvViews.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewParameters_AfterSelect);
            // 
            // grpViews
            // 
            this.grpViews.Controls.Add(this.chkSelectAllNoneParams);
            this.grpViews.Controls.Add(this.tvViews);
            this.grpViews.Location = new System.Drawing.Point(12, 87);
            this.grpViews.Name = "grpViews";
            this.grpViews.Size = new System.Drawing.Size(361, 332);
            this.grpViews.TabIndex = 12;
            this.grpViews.TabStop = false;
            this.grpViews.Text = "Views";
            // 
            // chkSelectAllNoneParams
            // 
            this.chkSelectAllNoneParams.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkSelectAllNoneParams.AutoSize = true;
            this.chkSelectAllNoneParams.Location = new System.Drawing.Point(6, 309);
            this.chkSelectAllNoneParams.Name = "chkSelectAllNoneParams";
            this.chkSelectAllNoneParams.Size = new System.Drawing.Size(68, 17);
            this.chkSelectAllNoneParams.TabIndex = 12;
            this.chkSelectAllNoneParams.Text = "All/None";
            this.toolTip1.SetToolTip(this.chkSelectAllNoneParams, "Toggle Tree Selection");
            this.chkSelectAllNoneParams.UseVisualStyleBackColor = true;
            this.chkSelectAllNoneParams.CheckedChanged += new System.EventHandler(this.chkSelectAllNoneParams_CheckedChanged);
            // 
            // grpFileName
            // 
            this.grpFileName.Controls.Add(this.cmdFileBrowse);
            this.grpFileName.Controls.Add(this.txtFileName);
            this.grpFileName.Location = new System.Drawing.Point(12, 425);
            this.grpFileName.Name = "grpFileName";
            this.grpFileName.Size = new System.Drawing.Size(361, 71);
            this.grpFileName.TabIndex = 29;
            this.grpFileName.TabStop = false;
            this.grpFileName.Text = "Shared Parameter File Name/Location";
            // 
            // cmdFileBrowse
            // 
            this.cmdFileBrowse.Location = new System.Drawing.Point(332, 17);
            this.cmdFileBrowse.Name = "cmdFileBrowse";
            this.cmdFileBrowse.Size = new System.Drawing.Size(23, 23);
            this.cmdFileBrowse.TabIndex = 1;
            this.cmdFileBrowse.Text = "...";
            this.cmdFileBrowse.UseVisualStyleBackColor = true;
            this.cmdFileBrowse.Click += new System.EventHandler(this.cmdFileBrowse_Click);
            // 
            // txtFileName
            // 
            this.txtFileName.Location = new System.Drawing.Point(6, 19);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(320, 20);
            this.txtFileName.TabIndex = 2;
            this.txtFileName.TextChanged += new System.EventHandler(this.txtFileName_TextChanged);
            // 
            // grpFilters
            // 
            this.grpFilters.Controls.Add(this.chkMatchCaseSource);
            this.grpFilters.Controls.Add(this.label2);
            this.grpFilters.Controls.Add(this.txtFilterParams);
            this.grpFilters.Controls.Add(this.lblFilterParam);
            this.grpFilters.Controls.Add(this.optDataType);
            this.grpFilters.Controls.Add(this.optGroup);
            this.grpFilters.Location = new System.Drawing.Point(12, 12);
            this.grpFilters.Margin = new System.Windows.Forms.Padding(2);
            this.grpFilters.Name = "grpFilters";
            this.grpFilters.Padding = new System.Windows.Forms.Padding(2);
            this.grpFilters.Size = new System.Drawing.Size(361, 70);
            this.grpFilters.TabIndex = 30;
            this.grpFilters.TabStop = false;
            this.grpFilters.Text = "Shared Parameter Filter Options";
            // 
            // chkMatchCaseSource
            // 
            this.chkMatchCaseSource.AutoSize = true;
            this.chkMatchCaseSource.Location = new System.Drawing.Point(274, 44);
            this.chkMatchCaseSource.Name = "chkMatchCaseSource";
            this.chkMatchCaseSource.Size = new System.Drawing.Size(83, 17);
            this.chkMatchCaseSource.TabIndex = 18;
            this.chkMatchCaseSource.Text = "Match Case";
            this.toolTip1.SetToolTip(this.chkMatchCaseSource, "Toggle Tree Selection");
            this.chkMatchCaseSource.UseVisualStyleBackColor = true;
            this.chkMatchCaseSource.CheckedChanged += new System.EventHandler(this.chkMatchCaseSource_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 17;
            this.label2.Text = "Sort By";
            // 
            // txtFilterParams
            // 
            this.txtFilterParams.Location = new System.Drawing.Point(90, 42);
            this.txtFilterParams.Name = "txtFilterParams";
            this.txtFilterParams.Size = new System.Drawing.Size(178, 20);
            this.txtFilterParams.TabIndex = 5;
            this.toolTip1.SetToolTip(this.txtFilterParams, "Filter shared parameter list by text (wildcards ignored)");
            this.txtFilterParams.TextChanged += new System.EventHandler(this.txtFilterParams_TextChanged);
            // 
            // lblFilterParam
            // 
            this.lblFilterParam.AutoSize = true;
            this.lblFilterParam.Location = new System.Drawing.Point(5, 45);
            this.lblFilterParam.Name = "lblFilterParam";
            this.lblFilterParam.Size = new System.Drawing.Size(79, 13);
            this.lblFilterParam.TabIndex = 15;
            this.lblFilterParam.Text = "Name Contains";
            // 
            // optDataType
            // 
            this.optDataType.AutoSize = true;
            this.optDataType.Location = new System.Drawing.Point(151, 18);
            this.optDataType.Name = "optDataType";
            this.optDataType.Size = new System.Drawing.Size(75, 17);
            this.optDataType.TabIndex = 4;
            this.optDataType.Text = "Data Type";
            this.optDataType.UseVisualStyleBackColor = true;
            this.optDataType.CheckedChanged += new System.EventHandler(this.optDataType_CheckedChanged);
            // 
            // optGroup
            // 
            this.optGroup.AutoSize = true;
            this.optGroup.Checked = true;
            this.optGroup.Location = new System.Drawing.Point(91, 18);
            this.optGroup.Name = "optGroup";
            this.optGroup.Size = new System.Drawing.Size(54, 17);
            this.optGroup.TabIndex = 3;
            this.optGroup.TabStop = true;
            this.optGroup.Text = "Group";
            this.optGroup.UseVisualStyleBackColor = true;
            this.optGroup.CheckedChanged += new System.EventHandler(this.optGroup_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.chkMatchCaseTarget);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.txtFilterCategories);
            this.groupBox3.Controls.Add(this.optType);
            this.groupBox3.Controls.Add(this.optInstance);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Location = new System.Drawing.Point(380, 12);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox3.Size = new System.Drawing.Size(361, 70);
            this.groupBox3.TabIndex = 33;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Object Category Filter Options";
            // 
            // chkMatchCaseTarget
            // 
            this.chkMatchCaseTarget.AutoSize = true;
            this.chkMatchCaseTarget.Location = new System.Drawing.Point(274, 44);
            this.chkMatchCaseTarget.Name = "chkMatchCaseTarget";
            this.chkMatchCaseTarget.Size = new System.Drawing.Size(83, 17);
            this.chkMatchCaseTarget.TabIndex = 21;
            this.chkMatchCaseTarget.Text = "Match Case";
            this.toolTip1.SetToolTip(this.chkMatchCaseTarget, "Toggle Tree Selection");
            this.chkMatchCaseTarget.UseVisualStyleBackColor = true;
            this.chkMatchCaseTarget.CheckedChanged += new System.EventHandler(this.chkMatchCaseTarget_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 13);
            this.label3.TabIndex = 20;
            this.label3.Text = "Binding";
            // 
            // txtFilterCategories
            // 
            this.txtFilterCategories.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilterCategories.Location = new System.Drawing.Point(90, 42);
            this.txtFilterCategories.Name = "txtFilterCategories";
            this.txtFilterCategories.Size = new System.Drawing.Size(178, 20);
            this.txtFilterCategories.TabIndex = 9;
            this.toolTip1.SetToolTip(this.txtFilterCategories, "Filter shared category list by text (wildcards ignored)");
            this.txtFilterCategories.TextChanged += new System.EventHandler(this.txtFilterCategories_TextChanged);
            // 
            // optType
            // 
            this.optType.AutoSize = true;
            this.optType.Location = new System.Drawing.Point(163, 18);
            this.optType.Name = "optType";
            this.optType.Size = new System.Drawing.Size(49, 17);
            this.optType.TabIndex = 8;
            this.optType.Text = "Type";
            this.optType.UseVisualStyleBackColor = true;
            this.optType.CheckedChanged += new System.EventHandler(this.optType_CheckedChanged);
            // 
            // optInstance
            // 
            this.optInstance.AutoSize = true;
            this.optInstance.Checked = true;
            this.optInstance.Location = new System.Drawing.Point(91, 18);
            this.optInstance.Name = "optInstance";
            this.optInstance.Size = new System.Drawing.Size(66, 17);
            this.optInstance.TabIndex = 7;
            this.optInstance.TabStop = true;
            this.optInstance.Text = "Instance";
            this.optInstance.UseVisualStyleBackColor = true;
            this.optInstance.CheckedChanged += new System.EventHandler(this.optInstance_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 45);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 13);
            this.label1.TabIndex = 15;
            this.label1.Text = "Name Contains";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cboParamGroup);
            this.groupBox4.Location = new System.Drawing.Point(380, 425);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(361, 71);
            this.groupBox4.TabIndex = 35;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Parameter Group";
            // 
            // cboParamGroup
            // 
            this.cboParamGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboParamGroup.FormattingEnabled = true;
            this.cboParamGroup.Location = new System.Drawing.Point(6, 18);
            this.cboParamGroup.Name = "cboParamGroup";
            this.cboParamGroup.Size = new System.Drawing.Size(349, 21);
            this.cboParamGroup.TabIndex = 13;
            this.toolTip1.SetToolTip(this.cboParamGroup, "Selected parameters will be bound to selected categories and display under this group in the properties panel");
            // 
            // cmdProcess
            // 
            this.cmdProcess.AutoSize = true;
            this.cmdProcess.Location = new System.Drawing.Point(587, 502);
            this.cmdProcess.Margin = new System.Windows.Forms.Padding(2);
            this.cmdProcess.Name = "cmdProcess";
            this.cmdProcess.Size = new System.Drawing.Size(75, 23);
            this.cmdProcess.TabIndex = 16;
            this.cmdProcess.Text = "&Process";
            this.cmdProcess.UseVisualStyleBackColor = true;
            this.cmdProcess.Click += new System.EventHandler(this.cmdProcess_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.AutoSize = true;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(666, 502);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(2);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 15;
            this.cmdCancel.Text = "&Close";
            this.toolTip1.SetToolTip(this.cmdCancel, "Close form");
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // chkLogResults
            // 
            this.chkLogResults.AutoSize = true;
            this.chkLogResults.BackColor = System.Drawing.SystemColors.Control;
            this.chkLogResults.Location = new System.Drawing.Point(18, 506);
            this.chkLogResults.Name = "chkLogResults";
            this.chkLogResults.Size = new System.Drawing.Size(82, 17);
            this.chkLogResults.TabIndex = 14;
            this.chkLogResults.Text = "Log Results";
            this.chkLogResults.UseVisualStyleBackColor = false;
            this.chkLogResults.CheckedChanged += new System.EventHandler(this.chkLogResults_CheckedChanged);
            // 
            // cmdHelp
            // 
            this.cmdHelp.AutoSize = true;
            this.cmdHelp.BackColor = System.Drawing.Color.Red;
            this.cmdHelp.Location = new System.Drawing.Point(427, 502);
            this.cmdHelp.Margin = new System.Windows.Forms.Padding(2);
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(75, 23);
            this.cmdHelp.TabIndex = 17;
            this.cmdHelp.Text = "&Help";
            this.toolTip1.SetToolTip(this.cmdHelp, "Help is on its way");
            this.cmdHelp.UseVisualStyleBackColor = false;
            this.cmdHelp.Visible = false;
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // cmdSave
            // 
            this.cmdSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdSave.BackColor = System.Drawing.Color.Red;
            this.cmdSave.Location = new System.Drawing.Point(507, 502);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(75, 23);
            this.cmdSave.TabIndex = 36;
            this.cmdSave.Text = "Save";
            this.toolTip1.SetToolTip(this.cmdSave, "Save settings for subesquent use");
            this.cmdSave.UseVisualStyleBackColor = false;
            this.cmdSave.Visible = false;
            // 
            // PurgeViewsOptionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(752, 537);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.chkLogResults);
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.cmdProcess);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.grpFilters);
            this.Controls.Add(this.grpFileName);
            this.Controls.Add(this.grpSheets);
            this.Controls.Add(this.grpViews);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(768, 576);
            this.Name = "PurgeViewsOptionForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Purge Views";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            this.grpSheets.ResumeLayout(false);
            this.grpSheets.PerformLayout();
            this.grpViews.ResumeLayout(false);
            this.grpViews.PerformLayout();
            this.grpFileName.ResumeLayout(false);
            this.grpFileName.PerformLayout();
            this.grpFilters.ResumeLayout(false);
            this.grpFilters.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
