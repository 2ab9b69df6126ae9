namespace Realtime.Revit.Toolkit
{
    partial class LineStylePurgeOptionsForm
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Realtime.Revit.Toolkit.LineStylePurgeOptionsForm));
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdPurge = new System.Windows.Forms.Button();
            this.grpTypes = new System.Windows.Forms.GroupBox();
            this.optPurgeLinePatterns = new System.Windows.Forms.RadioButton();
            this.optPurgeLinestyles = new System.Windows.Forms.RadioButton();
            this.cmdHelp = new System.Windows.Forms.Button();
            this.grpFilters = new System.Windows.Forms.GroupBox();
            this.chkMatchCase = new System.Windows.Forms.CheckBox();
            this.lblReplaceWith = new System.Windows.Forms.Label();
            this.txtReplaceWith = new System.Windows.Forms.TextBox();
            this.optSelectSystem = new System.Windows.Forms.RadioButton();
            this.optSelectPrefix = new System.Windows.Forms.RadioButton();
            this.txtContainsText = new System.Windows.Forms.TextBox();
            this.optSelectImport = new System.Windows.Forms.RadioButton();
            this.optSelectAll = new System.Windows.Forms.RadioButton();
            this.grpSelectionList = new System.Windows.Forms.GroupBox();
            this.chkSelectAllNone = new System.Windows.Forms.CheckBox();
            this.dgvLineStyles = new System.Windows.Forms.DataGridView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuCheckAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCheckNone = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCheckSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUncheckSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdRename = new System.Windows.Forms.Button();
            this.cmdSave = new System.Windows.Forms.Button();
            this.cmdLogFileOpen = new System.Windows.Forms.Button();
            this.grpLegend = new System.Windows.Forms.GroupBox();
            this.cmdShowInUse = new System.Windows.Forms.Button();
            this.lblPurgeable = new System.Windows.Forms.Label();
            this.lblInUse = new System.Windows.Forms.Label();
            this.lblGreen = new System.Windows.Forms.Label();
            this.chkLogResults = new System.Windows.Forms.CheckBox();
            this.chkCommandLineMessages = new System.Windows.Forms.CheckBox();
            this.chkDisplayDebugMessages = new System.Windows.Forms.CheckBox();
            this.grpTypes.SuspendLayout();
            this.grpFilters.SuspendLayout();
            this.grpSelectionList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLineStyles)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.grpLegend.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.AutoSize = true;
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(666, 502);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(2);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 7;
            this.cmdCancel.Text = "&Close";
            this.toolTip1.SetToolTip(this.cmdCancel, "Obvious");
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdPurge
            // 
            this.cmdPurge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdPurge.AutoSize = true;
            this.cmdPurge.Location = new System.Drawing.Point(587, 502);
            this.cmdPurge.Margin = new System.Windows.Forms.Padding(2);
            this.cmdPurge.Name = "cmdPurge";
            this.cmdPurge.Size = new System.Drawing.Size(75, 23);
            this.cmdPurge.TabIndex = 6;
            this.cmdPurge.Text = "&Purge";
            this.toolTip1.SetToolTip(this.cmdPurge, "Purge selected Line Styles \r\nor Line Patterns from the project");
            this.cmdPurge.UseVisualStyleBackColor = true;
            this.cmdPurge.Click += new System.EventHandler(this.cmdPurge_Click);
            // 
            // grpTypes
            // 
            this.grpTypes.Controls.Add(this.optPurgeLinePatterns);
            this.grpTypes.Controls.Add(this.optPurgeLinestyles);
            this.grpTypes.Location = new System.Drawing.Point(12, 12);
            this.grpTypes.Margin = new System.Windows.Forms.Padding(2);
            this.grpTypes.Name = "grpTypes";
            this.grpTypes.Padding = new System.Windows.Forms.Padding(2);
            this.grpTypes.Size = new System.Drawing.Size(240, 48);
            this.grpTypes.TabIndex = 0;
            this.grpTypes.TabStop = false;
            this.grpTypes.Text = "Object Type";
            // 
            // optPurgeLinePatterns
            // 
            this.optPurgeLinePatterns.AutoSize = true;
            this.optPurgeLinePatterns.Location = new System.Drawing.Point(115, 17);
            this.optPurgeLinePatterns.Margin = new System.Windows.Forms.Padding(2);
            this.optPurgeLinePatterns.Name = "optPurgeLinePatterns";
            this.optPurgeLinePatterns.Size = new System.Drawing.Size(87, 17);
            this.optPurgeLinePatterns.TabIndex = 1;
            this.optPurgeLinePatterns.Text = "Line Patterns";
            this.optPurgeLinePatterns.UseVisualStyleBackColor = true;
            this.optPurgeLinePatterns.CheckedChanged += new System.EventHandler(this.optPurgeLinePatterns_CheckedChanged);
            // 
            // optPurgeLinestyles
            // 
            this.optPurgeLinestyles.AutoSize = true;
            this.optPurgeLinestyles.Checked = true;
            this.optPurgeLinestyles.Location = new System.Drawing.Point(12, 19);
            this.optPurgeLinestyles.Margin = new System.Windows.Forms.Padding(2);
            this.optPurgeLinestyles.Name = "optPurgeLinestyles";
            this.optPurgeLinestyles.Size = new System.Drawing.Size(76, 17);
            this.optPurgeLinestyles.TabIndex = 0;
            this.optPurgeLinestyles.TabStop = true;
            this.optPurgeLinestyles.Text = "Line Styles";
            this.optPurgeLinestyles.UseVisualStyleBackColor = true;
            this.optPurgeLinestyles.CheckedChanged += new System.EventHandler(this.optPurgeLinestyles_CheckedChanged);
            // 
            // cmdHelp
            // 
            this.cmdHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdHelp.AutoSize = true;
            this.cmdHelp.BackColor = System.Drawing.Color.Red;
            this.cmdHelp.Location = new System.Drawing.Point(348, 502);
            this.cmdHelp.Margin = new System.Windows.Forms.Padding(2);
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(75, 23);
            this.cmdHelp.TabIndex = 8;
            this.cmdHelp.Text = "&Help";
            this.cmdHelp.UseVisualStyleBackColor = false;
            this.cmdHelp.Visible = false;
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // grpFilters
            // 
            this.grpFilters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.grpFilters.Controls.Add(this.chkMatchCase);
            this.grpFilters.Controls.Add(this.lblReplaceWith);
            this.grpFilters.Controls.Add(this.txtReplaceWith);
            this.grpFilters.Controls.Add(this.optSelectSystem);
            this.grpFilters.Controls.Add(this.optSelectPrefix);
            this.grpFilters.Controls.Add(this.txtContainsText);
            this.grpFilters.Controls.Add(this.optSelectImport);
            this.grpFilters.Controls.Add(this.optSelectAll);
            this.grpFilters.Location = new System.Drawing.Point(12, 64);
            this.grpFilters.Margin = new System.Windows.Forms.Padding(2);
            this.grpFilters.Name = "grpFilters";
            this.grpFilters.Padding = new System.Windows.Forms.Padding(2);
            this.grpFilters.Size = new System.Drawing.Size(240, 318);
            this.grpFilters.TabIndex = 1;
            this.grpFilters.TabStop = false;
            this.grpFilters.Text = "Filter Options";
            // 
            // chkMatchCase
            // 
            this.chkMatchCase.AutoSize = true;
            this.chkMatchCase.Enabled = false;
            this.chkMatchCase.Location = new System.Drawing.Point(145, 105);
            this.chkMatchCase.Name = "chkMatchCase";
            this.chkMatchCase.Size = new System.Drawing.Size(83, 17);
            this.chkMatchCase.TabIndex = 5;
            this.chkMatchCase.Text = "Match Case";
            this.toolTip1.SetToolTip(this.chkMatchCase, "Toggle Tree Selection");
            this.chkMatchCase.UseVisualStyleBackColor = true;
            this.chkMatchCase.CheckedChanged += new System.EventHandler(this.chkMatchCase_CheckedChanged);
            // 
            // lblReplaceWith
            // 
            this.lblReplaceWith.AutoSize = true;
            this.lblReplaceWith.Enabled = false;
            this.lblReplaceWith.Location = new System.Drawing.Point(12, 133);
            this.lblReplaceWith.Name = "lblReplaceWith";
            this.lblReplaceWith.Size = new System.Drawing.Size(71, 13);
            this.lblReplaceWith.TabIndex = 6;
            this.lblReplaceWith.Text = "Replace Text";
            // 
            // txtReplaceWith
            // 
            this.txtReplaceWith.BackColor = System.Drawing.SystemColors.Window;
            this.txtReplaceWith.Enabled = false;
            this.txtReplaceWith.Location = new System.Drawing.Point(12, 150);
            this.txtReplaceWith.Margin = new System.Windows.Forms.Padding(2);
            this.txtReplaceWith.Name = "txtReplaceWith";
            this.txtReplaceWith.Size = new System.Drawing.Size(216, 20);
            this.txtReplaceWith.TabIndex = 7;
            this.toolTip1.SetToolTip(this.txtReplaceWith, "Filter selection list by any name containing\r\nthis text. Note: Text case is ignor" +
        "ed.");
            this.txtReplaceWith.WordWrap = false;
            this.txtReplaceWith.TextChanged += new System.EventHandler(this.txtReplaceWith_TextChanged);
            // 
            // optSelectSystem
            // 
            this.optSelectSystem.AutoSize = true;
            this.optSelectSystem.Location = new System.Drawing.Point(12, 39);
            this.optSelectSystem.Margin = new System.Windows.Forms.Padding(2);
            this.optSelectSystem.Name = "optSelectSystem";
            this.optSelectSystem.Size = new System.Drawing.Size(177, 17);
            this.optSelectSystem.TabIndex = 1;
            this.optSelectSystem.Text = "System (e.g. <Demolished>, etc)";
            this.optSelectSystem.UseVisualStyleBackColor = true;
            // 
            // optSelectPrefix
            // 
            this.optSelectPrefix.AutoSize = true;
            this.optSelectPrefix.Location = new System.Drawing.Point(12, 81);
            this.optSelectPrefix.Margin = new System.Windows.Forms.Padding(2);
            this.optSelectPrefix.Name = "optSelectPrefix";
            this.optSelectPrefix.Size = new System.Drawing.Size(100, 17);
            this.optSelectPrefix.TabIndex = 3;
            this.optSelectPrefix.Text = "Name Contains:";
            this.optSelectPrefix.UseVisualStyleBackColor = true;
            this.optSelectPrefix.CheckedChanged += new System.EventHandler(this.optSelectPrefix_CheckedChanged);
            // 
            // txtContainsText
            // 
            this.txtContainsText.Enabled = false;
            this.txtContainsText.Location = new System.Drawing.Point(12, 102);
            this.txtContainsText.Margin = new System.Windows.Forms.Padding(2);
            this.txtContainsText.Name = "txtContainsText";
            this.txtContainsText.Size = new System.Drawing.Size(128, 20);
            this.txtContainsText.TabIndex = 4;
            this.txtContainsText.Text = "*";
            this.toolTip1.SetToolTip(this.txtContainsText, "Filter selection list by any name containing\r\nthis text. Note: Text case is ignor" +
        "ed.");
            this.txtContainsText.TextChanged += new System.EventHandler(this.txtContainsText_TextChanged);
            // 
            // optSelectImport
            // 
            this.optSelectImport.AutoSize = true;
            this.optSelectImport.Location = new System.Drawing.Point(12, 60);
            this.optSelectImport.Margin = new System.Windows.Forms.Padding(2);
            this.optSelectImport.Name = "optSelectImport";
            this.optSelectImport.Size = new System.Drawing.Size(153, 17);
            this.optSelectImport.TabIndex = 2;
            this.optSelectImport.Text = "IMPORT* (e.g. Dwg Clean)";
            this.optSelectImport.UseVisualStyleBackColor = true;
            this.optSelectImport.CheckedChanged += new System.EventHandler(this.optSelectImport_CheckedChanged);
            // 
            // optSelectAll
            // 
            this.optSelectAll.AutoSize = true;
            this.optSelectAll.Checked = true;
            this.optSelectAll.Location = new System.Drawing.Point(12, 18);
            this.optSelectAll.Margin = new System.Windows.Forms.Padding(2);
            this.optSelectAll.Name = "optSelectAll";
            this.optSelectAll.Size = new System.Drawing.Size(125, 17);
            this.optSelectAll.TabIndex = 0;
            this.optSelectAll.TabStop = true;
            this.optSelectAll.Text = "All (e.g. Family Clean)";
            this.optSelectAll.UseVisualStyleBackColor = true;
            this.optSelectAll.CheckedChanged += new System.EventHandler(this.optSelectAll_CheckedChanged);
            // 
            // grpSelectionList
            // 
            this.grpSelectionList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSelectionList.Controls.Add(this.chkSelectAllNone);
            this.grpSelectionList.Controls.Add(this.dgvLineStyles);
            this.grpSelectionList.Location = new System.Drawing.Point(258, 12);
            this.grpSelectionList.Name = "grpSelectionList";
            this.grpSelectionList.Size = new System.Drawing.Size(483, 482);
            this.grpSelectionList.TabIndex = 3;
            this.grpSelectionList.TabStop = false;
            this.grpSelectionList.Text = "Selection List";
            // 
            // chkSelectAllNone
            // 
            this.chkSelectAllNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkSelectAllNone.AutoSize = true;
            this.chkSelectAllNone.Location = new System.Drawing.Point(6, 457);
            this.chkSelectAllNone.Name = "chkSelectAllNone";
            this.chkSelectAllNone.Size = new System.Drawing.Size(68, 17);
            this.chkSelectAllNone.TabIndex = 1;
            this.chkSelectAllNone.Text = "All/None";
            this.toolTip1.SetToolTip(this.chkSelectAllNone, "Check/uncheck all items in list");
            this.chkSelectAllNone.UseVisualStyleBackColor = true;
            this.chkSelectAllNone.CheckedChanged += new System.EventHandler(this.chkSelectAllNone_CheckedChanged);
            // 
            // dgvLineStyles
            // 
            this.dgvLineStyles.AllowUserToAddRows = false;
            this.dgvLineStyles.AllowUserToDeleteRows = false;
            this.dgvLineStyles.AllowUserToResizeRows = false;
            this.dgvLineStyles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvLineStyles.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvLineStyles.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLineStyles.ContextMenuStrip = this.contextMenuStrip1;
            this.dgvLineStyles.Location = new System.Drawing.Point(6, 19);
            this.dgvLineStyles.Name = "dgvLineStyles";
            this.dgvLineStyles.Size = new System.Drawing.Size(471, 431);
            this.dgvLineStyles.TabIndex = 0;
            this.toolTip1.SetToolTip(this.dgvLineStyles, "Select full rows via far left column\r\nto use right_click context menu. ");
            this.dgvLineStyles.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvLineStyles_CellFormatting);
            this.dgvLineStyles.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvLineStyles_CellMouseDown);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuCheckAll,
            this.mnuCheckNone,
            this.mnuCheckSelected,
            this.mnuUncheckSelected});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(168, 92);
            // 
            // mnuCheckAll
            // 
            this.mnuCheckAll.Name = "mnuCheckAll";
            this.mnuCheckAll.Size = new System.Drawing.Size(167, 22);
            this.mnuCheckAll.Text = "Check All";
            this.mnuCheckAll.Click += new System.EventHandler(this.mnuCheckAll_Click);
            // 
            // mnuCheckNone
            // 
            this.mnuCheckNone.Name = "mnuCheckNone";
            this.mnuCheckNone.Size = new System.Drawing.Size(167, 22);
            this.mnuCheckNone.Text = "Check None";
            this.mnuCheckNone.Click += new System.EventHandler(this.mnuCheckNone_Click);
            // 
            // mnuCheckSelected
            // 
            this.mnuCheckSelected.Name = "mnuCheckSelected";
            this.mnuCheckSelected.Size = new System.Drawing.Size(167, 22);
            this.mnuCheckSelected.Text = "Check Selected";
            this.mnuCheckSelected.Click += new System.EventHandler(this.mnuCheckSelected_Click);
            // 
            // mnuUncheckSelected
            // 
            this.mnuUncheckSelected.Name = "mnuUncheckSelected";
            this.mnuUncheckSelected.Size = new System.Drawing.Size(167, 22);
            this.mnuUncheckSelected.Text = "Uncheck Selected";
            this.mnuUncheckSelected.Click += new System.EventHandler(this.mnuUncheckSelected_Click);
            // 
            // cmdRename
            // 
            this.cmdRename.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdRename.AutoSize = true;
            this.cmdRename.BackColor = System.Drawing.SystemColors.Control;
            this.cmdRename.Enabled = false;
            this.cmdRename.Location = new System.Drawing.Point(508, 502);
            this.cmdRename.Margin = new System.Windows.Forms.Padding(2);
            this.cmdRename.Name = "cmdRename";
            this.cmdRename.Size = new System.Drawing.Size(75, 23);
            this.cmdRename.TabIndex = 5;
            this.cmdRename.Text = "&Rename";
            this.toolTip1.SetToolTip(this.cmdRename, "Line Patterns only can be renamed.\r\n");
            this.cmdRename.UseVisualStyleBackColor = false;
            this.cmdRename.Click += new System.EventHandler(this.cmdRename_Click);
            // 
            // cmdSave
            // 
            this.cmdSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSave.CausesValidation = false;
            this.cmdSave.Location = new System.Drawing.Point(428, 502);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(75, 23);
            this.cmdSave.TabIndex = 4;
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
            this.cmdLogFileOpen.TabIndex = 12;
            this.cmdLogFileOpen.Text = "...";
            this.toolTip1.SetToolTip(this.cmdLogFileOpen, "Open log file");
            this.cmdLogFileOpen.UseVisualStyleBackColor = true;
            this.cmdLogFileOpen.Click += new System.EventHandler(this.cmdLogFileOpen_Click);
            // 
            // grpLegend
            // 
            this.grpLegend.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.grpLegend.Controls.Add(this.cmdShowInUse);
            this.grpLegend.Controls.Add(this.lblPurgeable);
            this.grpLegend.Controls.Add(this.lblInUse);
            this.grpLegend.Controls.Add(this.lblGreen);
            this.grpLegend.Location = new System.Drawing.Point(12, 387);
            this.grpLegend.Name = "grpLegend";
            this.grpLegend.Size = new System.Drawing.Size(240, 107);
            this.grpLegend.TabIndex = 2;
            this.grpLegend.TabStop = false;
            this.grpLegend.Text = "Legend";
            // 
            // cmdShowInUse
            // 
            this.cmdShowInUse.AutoSize = true;
            this.cmdShowInUse.BackColor = System.Drawing.Color.Red;
            this.cmdShowInUse.Location = new System.Drawing.Point(137, 41);
            this.cmdShowInUse.Margin = new System.Windows.Forms.Padding(2);
            this.cmdShowInUse.Name = "cmdShowInUse";
            this.cmdShowInUse.Size = new System.Drawing.Size(75, 27);
            this.cmdShowInUse.TabIndex = 3;
            this.cmdShowInUse.Text = "Show >>";
            this.cmdShowInUse.UseVisualStyleBackColor = false;
            this.cmdShowInUse.Visible = false;
            this.cmdShowInUse.Click += new System.EventHandler(this.cmdShowInUse_Click);
            // 
            // lblPurgeable
            // 
            this.lblPurgeable.BackColor = System.Drawing.Color.White;
            this.lblPurgeable.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblPurgeable.Location = new System.Drawing.Point(12, 70);
            this.lblPurgeable.Name = "lblPurgeable";
            this.lblPurgeable.Size = new System.Drawing.Size(120, 21);
            this.lblPurgeable.TabIndex = 2;
            this.lblPurgeable.Text = "Purgeable";
            this.lblPurgeable.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInUse
            // 
            this.lblInUse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.lblInUse.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblInUse.Location = new System.Drawing.Point(12, 43);
            this.lblInUse.Name = "lblInUse";
            this.lblInUse.Size = new System.Drawing.Size(120, 21);
            this.lblInUse.TabIndex = 1;
            this.lblInUse.Text = "In-Use";
            this.lblInUse.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGreen
            // 
            this.lblGreen.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.lblGreen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblGreen.Location = new System.Drawing.Point(12, 16);
            this.lblGreen.Name = "lblGreen";
            this.lblGreen.Size = new System.Drawing.Size(120, 21);
            this.lblGreen.TabIndex = 0;
            this.lblGreen.Text = "System";
            this.lblGreen.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chkLogResults
            // 
            this.chkLogResults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkLogResults.AutoSize = true;
            this.chkLogResults.BackColor = System.Drawing.SystemColors.Control;
            this.chkLogResults.Location = new System.Drawing.Point(41, 506);
            this.chkLogResults.Name = "chkLogResults";
            this.chkLogResults.Size = new System.Drawing.Size(82, 17);
            this.chkLogResults.TabIndex = 11;
            this.chkLogResults.Text = "Log Results";
            this.chkLogResults.UseVisualStyleBackColor = false;
            this.chkLogResults.CheckedChanged += new System.EventHandler(this.chkLogResults_CheckedChanged);
            // 
            // chkCommandLineMessages
            // 
            this.chkCommandLineMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkCommandLineMessages.AutoSize = true;
            this.chkCommandLineMessages.BackColor = System.Drawing.Color.Yellow;
            this.chkCommandLineMessages.Location = new System.Drawing.Point(219, 506);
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
            this.chkDisplayDebugMessages.Location = new System.Drawing.Point(127, 506);
            this.chkDisplayDebugMessages.Name = "chkDisplayDebugMessages";
            this.chkDisplayDebugMessages.Size = new System.Drawing.Size(86, 17);
            this.chkDisplayDebugMessages.TabIndex = 14;
            this.chkDisplayDebugMessages.Text = "Debug Msgs";
            this.chkDisplayDebugMessages.UseVisualStyleBackColor = false;
            this.chkDisplayDebugMessages.Visible = false;
            // 
            // LineStylePurgeOptionsForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(752, 537);
            this.Controls.Add(this.chkCommandLineMessages);
            this.Controls.Add(this.chkDisplayDebugMessages);
            this.Controls.Add(this.cmdLogFileOpen);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.cmdRename);
            this.Controls.Add(this.chkLogResults);
            this.Controls.Add(this.grpLegend);
            this.Controls.Add(this.grpSelectionList);
            this.Controls.Add(this.grpFilters);
            this.Controls.Add(this.grpTypes);
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.cmdPurge);
            this.Controls.Add(this.cmdCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(768, 576);
            this.Name = "LineStylePurgeOptionsForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Realtime LineStyle Toolkit";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.LineStylePurgeOptionsForm_MouseDoubleClick);
            this.grpTypes.ResumeLayout(false);
            this.grpTypes.PerformLayout();
            this.grpFilters.ResumeLayout(false);
            this.grpFilters.PerformLayout();
            this.grpSelectionList.ResumeLayout(false);
            this.grpSelectionList.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLineStyles)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.grpLegend.ResumeLayout(false);
            this.grpLegend.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdPurge;
        private System.Windows.Forms.GroupBox grpTypes;
        private System.Windows.Forms.RadioButton optPurgeLinePatterns;
        private System.Windows.Forms.RadioButton optPurgeLinestyles;
        private System.Windows.Forms.Button cmdHelp;
        private System.Windows.Forms.GroupBox grpFilters;
        private System.Windows.Forms.TextBox txtContainsText;
        private System.Windows.Forms.RadioButton optSelectImport;
        private System.Windows.Forms.RadioButton optSelectAll;
        private System.Windows.Forms.RadioButton optSelectPrefix;
        private System.Windows.Forms.GroupBox grpSelectionList;
        private System.Windows.Forms.DataGridView dgvLineStyles;
        private System.Windows.Forms.RadioButton optSelectSystem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem mnuCheckAll;
        private System.Windows.Forms.ToolStripMenuItem mnuCheckNone;
        private System.Windows.Forms.ToolStripMenuItem mnuCheckSelected;
        private System.Windows.Forms.ToolStripMenuItem mnuUncheckSelected;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.GroupBox grpLegend;
        private System.Windows.Forms.Label lblPurgeable;
        private System.Windows.Forms.Label lblInUse;
        private System.Windows.Forms.Label lblGreen;
        private System.Windows.Forms.Button cmdShowInUse;
        private System.Windows.Forms.CheckBox chkLogResults;
        private System.Windows.Forms.TextBox txtReplaceWith;
        private System.Windows.Forms.CheckBox chkSelectAllNone;
        private System.Windows.Forms.Button cmdRename;
        private System.Windows.Forms.Label lblReplaceWith;
        private System.Windows.Forms.CheckBox chkMatchCase;
        private System.Windows.Forms.Button cmdSave;
        private System.Windows.Forms.Button cmdLogFileOpen;
        private System.Windows.Forms.CheckBox chkCommandLineMessages;
        private System.Windows.Forms.CheckBox chkDisplayDebugMessages;
    }
}
