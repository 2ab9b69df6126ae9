namespace Realtime.Revit.Toolkit
{
    partial class FamilyLibraryOptionForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FamilyLibraryOptionForm));
            this.grpResults = new System.Windows.Forms.GroupBox();
            this.lblDataMessage = new System.Windows.Forms.Label();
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
            this.chkSameAsCurrent = new System.Windows.Forms.CheckBox();
            this.chkOverwriteExisting = new System.Windows.Forms.CheckBox();
            this.cmdFolderMainBrowse = new System.Windows.Forms.Button();
            this.txtFolderNameMain = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdSave = new System.Windows.Forms.Button();
            this.cmdHelp = new System.Windows.Forms.Button();
            this.chkFilterNameMatchCase = new System.Windows.Forms.CheckBox();
            this.txtFilterName = new System.Windows.Forms.TextBox();
            this.optExportBatch = new System.Windows.Forms.RadioButton();
            this.optImportData = new System.Windows.Forms.RadioButton();
            this.optExportData = new System.Windows.Forms.RadioButton();
            this.cmdLogFileOpen = new System.Windows.Forms.Button();
            this.chkLogResults = new System.Windows.Forms.CheckBox();
            this.grpSubFolderName = new System.Windows.Forms.GroupBox();
            this.optSubfolderTyped = new System.Windows.Forms.RadioButton();
            this.optSubfolderNone = new System.Windows.Forms.RadioButton();
            this.optSubfolderProject = new System.Windows.Forms.RadioButton();
            this.txtFolderNameSub = new System.Windows.Forms.TextBox();
            this.grpFilters = new System.Windows.Forms.GroupBox();
            this.lblFilterName = new System.Windows.Forms.Label();
            this.grpImportExport = new System.Windows.Forms.GroupBox();
            this.chkCommandLineMessages = new System.Windows.Forms.CheckBox();
            this.chkDisplayDebugMessages = new System.Windows.Forms.CheckBox();
            this.grpResults.SuspendLayout();
            this.grpSourceFolderName.SuspendLayout();
            this.grpSubFolderName.SuspendLayout();
            this.grpFilters.SuspendLayout();
            this.grpImportExport.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpResults
            // 
            this.grpResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpResults.Controls.Add(this.lblDataMessage);
            this.grpResults.Controls.Add(this.lsvResults);
            this.grpResults.Location = new System.Drawing.Point(12, 65);
            this.grpResults.Name = "grpResults";
            this.grpResults.Size = new System.Drawing.Size(729, 279);
            this.grpResults.TabIndex = 2;
            this.grpResults.TabStop = false;
            this.grpResults.Text = "Results";
            // 
            // lblDataMessage
            // 
            this.lblDataMessage.AutoSize = true;
            this.lblDataMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblDataMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataMessage.Location = new System.Drawing.Point(228, 131);
            this.lblDataMessage.Name = "lblDataMessage";
            this.lblDataMessage.Size = new System.Drawing.Size(274, 18);
            this.lblDataMessage.TabIndex = 1;
            this.lblDataMessage.Text = "Import a Family Library to localise the project";
            this.lblDataMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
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
            this.chkSubfolders.Location = new System.Drawing.Point(239, 45);
            this.chkSubfolders.Name = "chkSubfolders";
            this.chkSubfolders.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkSubfolders.Size = new System.Drawing.Size(114, 17);
            this.chkSubfolders.TabIndex = 4;
            this.chkSubfolders.Text = "Include Subfolders";
            this.chkSubfolders.UseVisualStyleBackColor = true;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(666, 503);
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
            this.cmdProcess.Location = new System.Drawing.Point(585, 503);
            this.cmdProcess.Name = "cmdProcess";
            this.cmdProcess.Size = new System.Drawing.Size(75, 23);
            this.cmdProcess.TabIndex = 6;
            this.cmdProcess.Text = "&Process";
            this.toolTip1.SetToolTip(this.cmdProcess, "Current settings will be saved and the selected \r\nlibrary of families imported to the project");
            this.cmdProcess.UseVisualStyleBackColor = true;
            this.cmdProcess.Click += new System.EventHandler(this.cmdProcess_Click);
            // 
            // grpSourceFolderName
            // 
            this.grpSourceFolderName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSourceFolderName.Controls.Add(this.chkSameAsCurrent);
            this.grpSourceFolderName.Controls.Add(this.chkOverwriteExisting);
            this.grpSourceFolderName.Controls.Add(this.chkSubfolders);
            this.grpSourceFolderName.Controls.Add(this.cmdFolderMainBrowse);
            this.grpSourceFolderName.Controls.Add(this.txtFolderNameMain);
            this.grpSourceFolderName.Location = new System.Drawing.Point(12, 350);
            this.grpSourceFolderName.Name = "grpSourceFolderName";
            this.grpSourceFolderName.Size = new System.Drawing.Size(729, 71);
            this.grpSourceFolderName.TabIndex = 3;
            this.grpSourceFolderName.TabStop = false;
            this.grpSourceFolderName.Text = "Family Files Location";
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
            // chkOverwriteExisting
            // 
            this.chkOverwriteExisting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkOverwriteExisting.AutoSize = true;
            this.chkOverwriteExisting.Location = new System.Drawing.Point(123, 45);
            this.chkOverwriteExisting.Name = "chkOverwriteExisting";
            this.chkOverwriteExisting.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkOverwriteExisting.Size = new System.Drawing.Size(110, 17);
            this.chkOverwriteExisting.TabIndex = 3;
            this.chkOverwriteExisting.Text = "Overwrite Existing";
            this.chkOverwriteExisting.UseVisualStyleBackColor = true;
            // 
            // cmdFolderMainBrowse
            // 
            this.cmdFolderMainBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdFolderMainBrowse.Location = new System.Drawing.Point(694, 17);
            this.cmdFolderMainBrowse.Name = "cmdFolderMainBrowse";
            this.cmdFolderMainBrowse.Size = new System.Drawing.Size(23, 23);
            this.cmdFolderMainBrowse.TabIndex = 1;
            this.cmdFolderMainBrowse.Text = "...";
            this.cmdFolderMainBrowse.UseVisualStyleBackColor = true;
            this.cmdFolderMainBrowse.Click += new System.EventHandler(this.cmdFolderMainBrowse_Click);
            // 
            // txtFolderNameMain
            // 
            this.txtFolderNameMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFolderNameMain.Location = new System.Drawing.Point(12, 19);
            this.txtFolderNameMain.Name = "txtFolderNameMain";
            this.txtFolderNameMain.Size = new System.Drawing.Size(676, 20);
            this.txtFolderNameMain.TabIndex = 0;
            // 
            // cmdSave
            // 
            this.cmdSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSave.CausesValidation = false;
            this.cmdSave.Location = new System.Drawing.Point(504, 503);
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
            this.cmdHelp.Location = new System.Drawing.Point(423, 503);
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
            this.txtFilterName.Location = new System.Drawing.Point(93, 18);
            this.txtFilterName.Name = "txtFilterName";
            this.txtFilterName.Size = new System.Drawing.Size(169, 20);
            this.txtFilterName.TabIndex = 1;
            this.toolTip1.SetToolTip(this.txtFilterName, "Filter shared parameter list by text (wildcards ignored)");
            // 
            // optExportBatch
            // 
            this.optExportBatch.AutoSize = true;
            this.optExportBatch.Location = new System.Drawing.Point(172, 19);
            this.optExportBatch.Name = "optExportBatch";
            this.optExportBatch.Size = new System.Drawing.Size(141, 17);
            this.optExportBatch.TabIndex = 2;
            this.optExportBatch.Text = " Export Batch (by Folder)";
            this.optExportBatch.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.toolTip1.SetToolTip(this.optExportBatch, "Current settings will be saved and the drawing \r\nprocessed to export Solvavex Data to Excel");
            this.optExportBatch.UseVisualStyleBackColor = true;
            this.optExportBatch.CheckedChanged += new System.EventHandler(this.optExportBatch_CheckedChanged);
            // 
            // optImportData
            // 
            this.optImportData.AutoSize = true;
            this.optImportData.Checked = true;
            this.optImportData.Location = new System.Drawing.Point(12, 19);
            this.optImportData.Name = "optImportData";
            this.optImportData.Size = new System.Drawing.Size(54, 17);
            this.optImportData.TabIndex = 0;
            this.optImportData.TabStop = true;
            this.optImportData.Text = "Import";
            this.toolTip1.SetToolTip(this.optImportData, "Current settings will be saved and the drawing \r\nprocessed to import Solvavex Data from Excel\r\n");
            this.optImportData.UseVisualStyleBackColor = true;
            this.optImportData.CheckedChanged += new System.EventHandler(this.optImportData_CheckedChanged);
            // 
            // optExportData
            // 
            this.optExportData.AutoSize = true;
            this.optExportData.Location = new System.Drawing.Point(88, 19);
            this.optExportData.Name = "optExportData";
            this.optExportData.Size = new System.Drawing.Size(55, 17);
            this.optExportData.TabIndex = 1;
            this.optExportData.Text = "Export";
            this.toolTip1.SetToolTip(this.optExportData, "Current settings will be saved and the drawing \r\nprocessed to export Solvavex Data to Excel");
            this.optExportData.UseVisualStyleBackColor = true;
            this.optExportData.CheckedChanged += new System.EventHandler(this.optExportData_CheckedChanged);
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
            this.grpSubFolderName.Controls.Add(this.optSubfolderTyped);
            this.grpSubFolderName.Controls.Add(this.optSubfolderNone);
            this.grpSubFolderName.Controls.Add(this.optSubfolderProject);
            this.grpSubFolderName.Controls.Add(this.txtFolderNameSub);
            this.grpSubFolderName.Enabled = false;
            this.grpSubFolderName.Location = new System.Drawing.Point(12, 427);
            this.grpSubFolderName.Name = "grpSubFolderName";
            this.grpSubFolderName.Size = new System.Drawing.Size(729, 71);
            this.grpSubFolderName.TabIndex = 4;
            this.grpSubFolderName.TabStop = false;
            this.grpSubFolderName.Text = "Export Subfolder";
            // 
            // optSubfolderTyped
            // 
            this.optSubfolderTyped.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.optSubfolderTyped.AutoSize = true;
            this.optSubfolderTyped.Checked = true;
            this.optSubfolderTyped.Location = new System.Drawing.Point(239, 45);
            this.optSubfolderTyped.Name = "optSubfolderTyped";
            this.optSubfolderTyped.Size = new System.Drawing.Size(70, 17);
            this.optSubfolderTyped.TabIndex = 3;
            this.optSubfolderTyped.TabStop = true;
            this.optSubfolderTyped.Text = "As Typed";
            this.optSubfolderTyped.UseVisualStyleBackColor = true;
            this.optSubfolderTyped.CheckedChanged += new System.EventHandler(this.optSubfolderTyped_CheckedChanged);
            // 
            // optSubfolderNone
            // 
            this.optSubfolderNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.optSubfolderNone.AutoSize = true;
            this.optSubfolderNone.Location = new System.Drawing.Point(159, 45);
            this.optSubfolderNone.Name = "optSubfolderNone";
            this.optSubfolderNone.Size = new System.Drawing.Size(51, 17);
            this.optSubfolderNone.TabIndex = 2;
            this.optSubfolderNone.Text = "None";
            this.optSubfolderNone.UseVisualStyleBackColor = true;
            this.optSubfolderNone.CheckedChanged += new System.EventHandler(this.optSubfolderNone_CheckedChanged);
            // 
            // optSubfolderProject
            // 
            this.optSubfolderProject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.optSubfolderProject.AutoSize = true;
            this.optSubfolderProject.Location = new System.Drawing.Point(12, 45);
            this.optSubfolderProject.Name = "optSubfolderProject";
            this.optSubfolderProject.Size = new System.Drawing.Size(126, 17);
            this.optSubfolderProject.TabIndex = 1;
            this.optSubfolderProject.Text = "Current Project Name";
            this.optSubfolderProject.UseVisualStyleBackColor = true;
            this.optSubfolderProject.CheckedChanged += new System.EventHandler(this.optSubfolderProject_CheckedChanged);
            // 
            // txtFolderNameSub
            // 
            this.txtFolderNameSub.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFolderNameSub.Location = new System.Drawing.Point(12, 19);
            this.txtFolderNameSub.Name = "txtFolderNameSub";
            this.txtFolderNameSub.Size = new System.Drawing.Size(349, 20);
            this.txtFolderNameSub.TabIndex = 0;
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
            // grpImportExport
            // 
            this.grpImportExport.Controls.Add(this.optExportBatch);
            this.grpImportExport.Controls.Add(this.optImportData);
            this.grpImportExport.Controls.Add(this.optExportData);
            this.grpImportExport.Location = new System.Drawing.Point(12, 12);
            this.grpImportExport.Margin = new System.Windows.Forms.Padding(2);
            this.grpImportExport.Name = "grpImportExport";
            this.grpImportExport.Padding = new System.Windows.Forms.Padding(2);
            this.grpImportExport.Size = new System.Drawing.Size(361, 48);
            this.grpImportExport.TabIndex = 0;
            this.grpImportExport.TabStop = false;
            this.grpImportExport.Text = "Library Options";
            // 
            // chkCommandLineMessages
            // 
            this.chkCommandLineMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkCommandLineMessages.AutoSize = true;
            this.chkCommandLineMessages.BackColor = System.Drawing.Color.Yellow;
            this.chkCommandLineMessages.Location = new System.Drawing.Point(293, 506);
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
            this.chkDisplayDebugMessages.Location = new System.Drawing.Point(201, 506);
            this.chkDisplayDebugMessages.Name = "chkDisplayDebugMessages";
            this.chkDisplayDebugMessages.Size = new System.Drawing.Size(86, 17);
            this.chkDisplayDebugMessages.TabIndex = 14;
            this.chkDisplayDebugMessages.Text = "Debug Msgs";
            this.chkDisplayDebugMessages.UseVisualStyleBackColor = false;
            this.chkDisplayDebugMessages.Visible = false;
            // 
            // FamilyLibraryOptionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(752, 537);
            this.Controls.Add(this.chkCommandLineMessages);
            this.Controls.Add(this.chkDisplayDebugMessages);
            this.Controls.Add(this.cmdLogFileOpen);
            this.Controls.Add(this.grpFilters);
            this.Controls.Add(this.grpImportExport);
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
            this.Name = "FamilyLibraryOptionForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Realtime";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.FamilyLibraryOptionForm_MouseDoubleClick);
            this.grpResults.ResumeLayout(false);
            this.grpResults.PerformLayout();
            this.grpSourceFolderName.ResumeLayout(false);
            this.grpSourceFolderName.PerformLayout();
            this.grpSubFolderName.ResumeLayout(false);
            this.grpSubFolderName.PerformLayout();
            this.grpFilters.ResumeLayout(false);
            this.grpFilters.PerformLayout();
            this.grpImportExport.ResumeLayout(false);
            this.grpImportExport.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grpResults;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdProcess;
        private System.Windows.Forms.GroupBox grpSourceFolderName;
        private System.Windows.Forms.Button cmdFolderMainBrowse;
        private System.Windows.Forms.TextBox txtFolderNameMain;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button cmdSave;
        private System.Windows.Forms.Button cmdHelp;
        private System.Windows.Forms.CheckBox chkSubfolders;
        private System.Windows.Forms.CheckBox chkOverwriteExisting;
        private System.Windows.Forms.Label lblDataMessage;
        private System.Windows.Forms.CheckBox chkLogResults;
        private System.Windows.Forms.CheckBox chkSameAsCurrent;
        private System.Windows.Forms.GroupBox grpSubFolderName;
        private System.Windows.Forms.RadioButton optSubfolderTyped;
        private System.Windows.Forms.RadioButton optSubfolderNone;
        private System.Windows.Forms.RadioButton optSubfolderProject;
        private System.Windows.Forms.TextBox txtFolderNameSub;
        private System.Windows.Forms.GroupBox grpFilters;
        private System.Windows.Forms.CheckBox chkFilterNameMatchCase;
        private System.Windows.Forms.TextBox txtFilterName;
        private System.Windows.Forms.Label lblFilterName;
        private System.Windows.Forms.GroupBox grpImportExport;
        private System.Windows.Forms.RadioButton optExportBatch;
        private System.Windows.Forms.RadioButton optImportData;
        private System.Windows.Forms.RadioButton optExportData;
        private System.Windows.Forms.ListView lsvResults;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colType;
        private System.Windows.Forms.ColumnHeader colStatus;
        private System.Windows.Forms.ColumnHeader colSource;
        private System.Windows.Forms.ColumnHeader colDestination;
        private System.Windows.Forms.Button cmdLogFileOpen;
        private System.Windows.Forms.CheckBox chkCommandLineMessages;
        private System.Windows.Forms.CheckBox chkDisplayDebugMessages;
    }
}
