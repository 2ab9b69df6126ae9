namespace Realtime.Revit.Toolkit
{
    partial class FileUpgradeOptionForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FileUpgradeOptionForm));
            this.grpResults = new System.Windows.Forms.GroupBox();
            this.lsvResults = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colType = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.colSource = new System.Windows.Forms.ColumnHeader();
            this.colDestination = new System.Windows.Forms.ColumnHeader();
            this.chkSubfolders = new System.Windows.Forms.CheckBox();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdProcess = new System.Windows.Forms.Button();
            this.grpSourceFolderName = new System.Windows.Forms.GroupBox();
            this.chkNonRevitFiles = new System.Windows.Forms.CheckBox();
            this.chkSameAsCurrent = new System.Windows.Forms.CheckBox();
            this.cmdSource = new System.Windows.Forms.Button();
            this.txtSrcPath = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdSave = new System.Windows.Forms.Button();
            this.cmdHelp = new System.Windows.Forms.Button();
            this.chkFilterNameMatchCase = new System.Windows.Forms.CheckBox();
            this.txtFilterName = new System.Windows.Forms.TextBox();
            this.cmdLogFileOpen = new System.Windows.Forms.Button();
            this.chkLogResults = new System.Windows.Forms.CheckBox();
            this.grpSubFolderName = new System.Windows.Forms.GroupBox();
            this.chkOverwriteExisting = new System.Windows.Forms.CheckBox();
            this.chkAppendYear = new System.Windows.Forms.CheckBox();
            this.cmdDestination = new System.Windows.Forms.Button();
            this.txtDestPath = new System.Windows.Forms.TextBox();
            this.grpFilters = new System.Windows.Forms.GroupBox();
            this.lblFilterName = new System.Windows.Forms.Label();
            this.grpFileType = new System.Windows.Forms.GroupBox();
            this.chkRFT = new System.Windows.Forms.CheckBox();
            this.chkRTE = new System.Windows.Forms.CheckBox();
            this.chkRFA = new System.Windows.Forms.CheckBox();
            this.chkRVT = new System.Windows.Forms.CheckBox();
            this.chkCommandLineMessages = new System.Windows.Forms.CheckBox();
            this.chkDisplayDebugMessages = new System.Windows.Forms.CheckBox();
            this.grpResults.SuspendLayout();
            this.grpSourceFolderName.SuspendLayout();
            this.grpSubFolderName.SuspendLayout();
            this.grpFilters.SuspendLayout();
            this.grpFileType.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpResults
            // 
            this.grpResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpResults.Controls.Add(this.lsvResults);
            this.grpResults.Location = new System.Drawing.Point(12, 65);
            this.grpResults.Name = "grpResults";
            this.grpResults.Size = new System.Drawing.Size(729, 279);
            this.grpResults.TabIndex = 2;
            this.grpResults.TabStop = false;
            this.grpResults.Text = "Results";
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
            // chkSubfolders
            // 
            this.chkSubfolders.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkSubfolders.AutoSize = true;
            this.chkSubfolders.Location = new System.Drawing.Point(123, 45);
            this.chkSubfolders.Name = "chkSubfolders";
            this.chkSubfolders.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSubfolders.Size = new System.Drawing.Size(114, 17);
            this.chkSubfolders.TabIndex = 3;
            this.chkSubfolders.Text = "Include Subfolders";
            this.chkSubfolders.UseVisualStyleBackColor = true;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(666, 502);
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
            this.cmdProcess.Location = new System.Drawing.Point(585, 502);
            this.cmdProcess.Name = "cmdProcess";
            this.cmdProcess.Size = new System.Drawing.Size(75, 23);
            this.cmdProcess.TabIndex = 6;
            this.cmdProcess.Text = "&Process";
            this.toolTip1.SetToolTip(this.cmdProcess, "Settings will be saved and all files in the Source\r\nfolder will be upgraded to this current version");
            this.cmdProcess.UseVisualStyleBackColor = true;
            this.cmdProcess.Click += new System.EventHandler(this.cmdProcess_Click);
            // 
            // grpSourceFolderName
            // 
            this.grpSourceFolderName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSourceFolderName.Controls.Add(this.chkNonRevitFiles);
            this.grpSourceFolderName.Controls.Add(this.chkSameAsCurrent);
            this.grpSourceFolderName.Controls.Add(this.chkSubfolders);
            this.grpSourceFolderName.Controls.Add(this.cmdSource);
            this.grpSourceFolderName.Controls.Add(this.txtSrcPath);
            this.grpSourceFolderName.Location = new System.Drawing.Point(12, 350);
            this.grpSourceFolderName.Name = "grpSourceFolderName";
            this.grpSourceFolderName.Size = new System.Drawing.Size(729, 71);
            this.grpSourceFolderName.TabIndex = 3;
            this.grpSourceFolderName.TabStop = false;
            this.grpSourceFolderName.Text = "Source Files Folder";
            // 
            // chkNonRevitFiles
            // 
            this.chkNonRevitFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkNonRevitFiles.AutoSize = true;
            this.chkNonRevitFiles.Location = new System.Drawing.Point(243, 45);
            this.chkNonRevitFiles.Name = "chkNonRevitFiles";
            this.chkNonRevitFiles.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkNonRevitFiles.Size = new System.Drawing.Size(125, 17);
            this.chkNonRevitFiles.TabIndex = 4;
            this.chkNonRevitFiles.Text = "Copy Non-Revit Files";
            this.chkNonRevitFiles.UseVisualStyleBackColor = true;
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
            // cmdSource
            // 
            this.cmdSource.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSource.Location = new System.Drawing.Point(694, 17);
            this.cmdSource.Name = "cmdSource";
            this.cmdSource.Size = new System.Drawing.Size(23, 23);
            this.cmdSource.TabIndex = 1;
            this.cmdSource.Text = "...";
            this.cmdSource.UseVisualStyleBackColor = true;
            this.cmdSource.Click += new System.EventHandler(this.cmdSource_Click);
            // 
            // txtSrcPath
            // 
            this.txtSrcPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSrcPath.Location = new System.Drawing.Point(12, 19);
            this.txtSrcPath.Name = "txtSrcPath";
            this.txtSrcPath.Size = new System.Drawing.Size(676, 20);
            this.txtSrcPath.TabIndex = 0;
            // 
            // cmdSave
            // 
            this.cmdSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSave.CausesValidation = false;
            this.cmdSave.Location = new System.Drawing.Point(504, 502);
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
            this.cmdHelp.Location = new System.Drawing.Point(423, 502);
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
            this.chkFilterNameMatchCase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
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
            this.txtFilterName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilterName.Location = new System.Drawing.Point(93, 18);
            this.txtFilterName.Name = "txtFilterName";
            this.txtFilterName.Size = new System.Drawing.Size(169, 20);
            this.txtFilterName.TabIndex = 1;
            this.toolTip1.SetToolTip(this.txtFilterName, "Filter shared parameter list by text (wildcards ignored)");
            // 
            // cmdLogFileOpen
            // 
            this.cmdLogFileOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdLogFileOpen.CausesValidation = false;
            this.cmdLogFileOpen.Location = new System.Drawing.Point(12, 502);
            this.cmdLogFileOpen.Name = "cmdLogFileOpen";
            this.cmdLogFileOpen.Size = new System.Drawing.Size(23, 23);
            this.cmdLogFileOpen.TabIndex = 13;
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
            this.grpSubFolderName.Controls.Add(this.chkOverwriteExisting);
            this.grpSubFolderName.Controls.Add(this.chkAppendYear);
            this.grpSubFolderName.Controls.Add(this.cmdDestination);
            this.grpSubFolderName.Controls.Add(this.txtDestPath);
            this.grpSubFolderName.Location = new System.Drawing.Point(12, 427);
            this.grpSubFolderName.Name = "grpSubFolderName";
            this.grpSubFolderName.Size = new System.Drawing.Size(729, 71);
            this.grpSubFolderName.TabIndex = 4;
            this.grpSubFolderName.TabStop = false;
            this.grpSubFolderName.Text = "Destination Folder";
            // 
            // chkOverwriteExisting
            // 
            this.chkOverwriteExisting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkOverwriteExisting.AutoSize = true;
            this.chkOverwriteExisting.Location = new System.Drawing.Point(195, 45);
            this.chkOverwriteExisting.Name = "chkOverwriteExisting";
            this.chkOverwriteExisting.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkOverwriteExisting.Size = new System.Drawing.Size(110, 17);
            this.chkOverwriteExisting.TabIndex = 3;
            this.chkOverwriteExisting.Text = "Overwrite Existing";
            this.chkOverwriteExisting.UseVisualStyleBackColor = true;
            // 
            // chkAppendYear
            // 
            this.chkAppendYear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkAppendYear.AutoSize = true;
            this.chkAppendYear.Location = new System.Drawing.Point(12, 45);
            this.chkAppendYear.Name = "chkAppendYear";
            this.chkAppendYear.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkAppendYear.Size = new System.Drawing.Size(174, 17);
            this.chkAppendYear.TabIndex = 2;
            this.chkAppendYear.Text = "Append Version Year Subfolder";
            this.chkAppendYear.UseVisualStyleBackColor = true;
            this.chkAppendYear.CheckedChanged += new System.EventHandler(this.chkAppendYear_CheckedChanged);
            // 
            // cmdDestination
            // 
            this.cmdDestination.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdDestination.Location = new System.Drawing.Point(694, 19);
            this.cmdDestination.Name = "cmdDestination";
            this.cmdDestination.Size = new System.Drawing.Size(23, 23);
            this.cmdDestination.TabIndex = 1;
            this.cmdDestination.Text = "...";
            this.cmdDestination.UseVisualStyleBackColor = true;
            this.cmdDestination.Click += new System.EventHandler(this.cmdDestination_Click);
            // 
            // txtDestPath
            // 
            this.txtDestPath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtDestPath.Location = new System.Drawing.Point(12, 19);
            this.txtDestPath.Name = "txtDestPath";
            this.txtDestPath.Size = new System.Drawing.Size(676, 20);
            this.txtDestPath.TabIndex = 0;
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
            // grpFileType
            // 
            this.grpFileType.Controls.Add(this.chkRFT);
            this.grpFileType.Controls.Add(this.chkRTE);
            this.grpFileType.Controls.Add(this.chkRFA);
            this.grpFileType.Controls.Add(this.chkRVT);
            this.grpFileType.Location = new System.Drawing.Point(12, 12);
            this.grpFileType.Margin = new System.Windows.Forms.Padding(2);
            this.grpFileType.Name = "grpFileType";
            this.grpFileType.Padding = new System.Windows.Forms.Padding(2);
            this.grpFileType.Size = new System.Drawing.Size(361, 48);
            this.grpFileType.TabIndex = 0;
            this.grpFileType.TabStop = false;
            this.grpFileType.Text = "File Type Options";
            // 
            // chkRFT
            // 
            this.chkRFT.AutoSize = true;
            this.chkRFT.Location = new System.Drawing.Point(293, 20);
            this.chkRFT.Name = "chkRFT";
            this.chkRFT.Size = new System.Drawing.Size(47, 17);
            this.chkRFT.TabIndex = 3;
            this.chkRFT.Text = "RFT";
            this.chkRFT.UseVisualStyleBackColor = true;
            // 
            // chkRTE
            // 
            this.chkRTE.AutoSize = true;
            this.chkRTE.Location = new System.Drawing.Point(199, 21);
            this.chkRTE.Name = "chkRTE";
            this.chkRTE.Size = new System.Drawing.Size(48, 17);
            this.chkRTE.TabIndex = 2;
            this.chkRTE.Text = "RTE";
            this.chkRTE.UseVisualStyleBackColor = true;
            // 
            // chkRFA
            // 
            this.chkRFA.AutoSize = true;
            this.chkRFA.Checked = true;
            this.chkRFA.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRFA.Location = new System.Drawing.Point(106, 21);
            this.chkRFA.Name = "chkRFA";
            this.chkRFA.Size = new System.Drawing.Size(47, 17);
            this.chkRFA.TabIndex = 1;
            this.chkRFA.Text = "RFA";
            this.chkRFA.UseVisualStyleBackColor = true;
            // 
            // chkRVT
            // 
            this.chkRVT.AutoSize = true;
            this.chkRVT.Checked = true;
            this.chkRVT.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRVT.Location = new System.Drawing.Point(12, 20);
            this.chkRVT.Name = "chkRVT";
            this.chkRVT.Size = new System.Drawing.Size(48, 17);
            this.chkRVT.TabIndex = 0;
            this.chkRVT.Text = "RVT";
            this.chkRVT.UseVisualStyleBackColor = true;
            // 
            // chkCommandLineMessages
            // 
            this.chkCommandLineMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkCommandLineMessages.AutoSize = true;
            this.chkCommandLineMessages.BackColor = System.Drawing.Color.Yellow;
            this.chkCommandLineMessages.Location = new System.Drawing.Point(293, 506);
            this.chkCommandLineMessages.Name = "chkCommandLineMessages";
            this.chkCommandLineMessages.Size = new System.Drawing.Size(124, 17);
            this.chkCommandLineMessages.TabIndex = 14;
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
            this.chkDisplayDebugMessages.TabIndex = 15;
            this.chkDisplayDebugMessages.Text = "Debug Msgs";
            this.chkDisplayDebugMessages.UseVisualStyleBackColor = false;
            this.chkDisplayDebugMessages.Visible = false;
            // 
            // FileUpgradeOptionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(752, 537);
            this.Controls.Add(this.chkCommandLineMessages);
            this.Controls.Add(this.chkDisplayDebugMessages);
            this.Controls.Add(this.cmdLogFileOpen);
            this.Controls.Add(this.grpFilters);
            this.Controls.Add(this.grpFileType);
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
            this.Name = "FileUpgradeOptionForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Realtime";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.FileUpgradeOptionForm_MouseDoubleClick);
            this.grpResults.ResumeLayout(false);
            this.grpSourceFolderName.ResumeLayout(false);
            this.grpSourceFolderName.PerformLayout();
            this.grpSubFolderName.ResumeLayout(false);
            this.grpSubFolderName.PerformLayout();
            this.grpFilters.ResumeLayout(false);
            this.grpFilters.PerformLayout();
            this.grpFileType.ResumeLayout(false);
            this.grpFileType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grpResults;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdProcess;
        private System.Windows.Forms.GroupBox grpSourceFolderName;
        private System.Windows.Forms.Button cmdSource;
        private System.Windows.Forms.TextBox txtSrcPath;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button cmdSave;
        private System.Windows.Forms.Button cmdHelp;
        private System.Windows.Forms.CheckBox chkSubfolders;
        private System.Windows.Forms.CheckBox chkLogResults;
        private System.Windows.Forms.CheckBox chkSameAsCurrent;
        private System.Windows.Forms.GroupBox grpSubFolderName;
        private System.Windows.Forms.TextBox txtDestPath;
        private System.Windows.Forms.GroupBox grpFilters;
        private System.Windows.Forms.CheckBox chkFilterNameMatchCase;
        private System.Windows.Forms.TextBox txtFilterName;
        private System.Windows.Forms.Label lblFilterName;
        private System.Windows.Forms.GroupBox grpFileType;
        private System.Windows.Forms.Button cmdDestination;
        private System.Windows.Forms.CheckBox chkRFT;
        private System.Windows.Forms.CheckBox chkRTE;
        private System.Windows.Forms.CheckBox chkRFA;
        private System.Windows.Forms.CheckBox chkRVT;
        private System.Windows.Forms.CheckBox chkAppendYear;
        private System.Windows.Forms.CheckBox chkOverwriteExisting;
        private System.Windows.Forms.ListView lsvResults;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colType;
        private System.Windows.Forms.ColumnHeader colStatus;
        private System.Windows.Forms.ColumnHeader colSource;
        private System.Windows.Forms.ColumnHeader colDestination;
        private System.Windows.Forms.CheckBox chkNonRevitFiles;
        private System.Windows.Forms.Button cmdLogFileOpen;
        private System.Windows.Forms.CheckBox chkCommandLineMessages;
        private System.Windows.Forms.CheckBox chkDisplayDebugMessages;
    }
}
