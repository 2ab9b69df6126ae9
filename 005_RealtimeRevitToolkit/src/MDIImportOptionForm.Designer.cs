namespace Realtime.Revit.Toolkit
{
    partial class MDIImportOptionForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MDIImportOptionForm));
            this.grpResults = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.lsvResults = new System.Windows.Forms.ListView();
            this.colSheetNumber = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colValueOld = new System.Windows.Forms.ColumnHeader();
            this.colValueNew = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdProcess = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdSave = new System.Windows.Forms.Button();
            this.cmdHelp = new System.Windows.Forms.Button();
            this.txtFilterName = new System.Windows.Forms.TextBox();
            this.cmdLogFileOpen = new System.Windows.Forms.Button();
            this.cmdXLSFileBrowse = new System.Windows.Forms.Button();
            this.cboXLSWorksheet = new System.Windows.Forms.ComboBox();
            this.cmdXLSWorksheetCheck = new System.Windows.Forms.Button();
            this.lblWorksheetName = new System.Windows.Forms.Label();
            this.chkAddNewSheets = new System.Windows.Forms.CheckBox();
            this.cmdUnlock = new System.Windows.Forms.Button();
            this.lblExcelColumnPriKey = new System.Windows.Forms.Label();
            this.txtXLSColumnPriKey = new System.Windows.Forms.TextBox();
            this.cmdLock = new System.Windows.Forms.Button();
            this.lblXLSRowParam = new System.Windows.Forms.Label();
            this.txtXLSRowParams = new System.Windows.Forms.TextBox();
            this.lblXLSColumnLast = new System.Windows.Forms.Label();
            this.txtXLSColLast = new System.Windows.Forms.TextBox();
            this.lblXLSColumnFirst = new System.Windows.Forms.Label();
            this.txtXLSColFirst = new System.Windows.Forms.TextBox();
            this.chkLogResultsOnly = new System.Windows.Forms.CheckBox();
            this.lblTitleBlockName = new System.Windows.Forms.Label();
            this.cboTitleBlockNames = new System.Windows.Forms.ComboBox();
            this.lblXLSRowLast = new System.Windows.Forms.Label();
            this.txtXLSRowLast = new System.Windows.Forms.TextBox();
            this.lblXLSRowFirst = new System.Windows.Forms.Label();
            this.txtXLSRowFirst = new System.Windows.Forms.TextBox();
            this.chkIgnoreExistingSheets = new System.Windows.Forms.CheckBox();
            this.chkLogResults = new System.Windows.Forms.CheckBox();
            this.grpSubFolderName = new System.Windows.Forms.GroupBox();
            this.txtXLSFileName = new System.Windows.Forms.TextBox();
            this.grpFilters = new System.Windows.Forms.GroupBox();
            this.lblFilterName = new System.Windows.Forms.Label();
            this.grpFileType = new System.Windows.Forms.GroupBox();
            this.chkCommandLineMessages = new System.Windows.Forms.CheckBox();
            this.chkDisplayDebugMessages = new System.Windows.Forms.CheckBox();
            this.grpResults.SuspendLayout();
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
            this.grpResults.Controls.Add(this.textBox1);
            this.grpResults.Controls.Add(this.button1);
            this.grpResults.Controls.Add(this.lsvResults);
            this.grpResults.Location = new System.Drawing.Point(12, 142);
            this.grpResults.Name = "grpResults";
            this.grpResults.Size = new System.Drawing.Size(729, 279);
            this.grpResults.TabIndex = 2;
            this.grpResults.TabStop = false;
            this.grpResults.Text = "Results";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.Red;
            this.textBox1.Location = new System.Drawing.Point(176, 199);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(514, 20);
            this.textBox1.TabIndex = 2;
            this.textBox1.Visible = false;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.Red;
            this.button1.Location = new System.Drawing.Point(546, 68);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(131, 105);
            this.button1.TabIndex = 1;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // lsvResults
            // 
            this.lsvResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lsvResults.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSheetNumber,
            this.colName,
            this.colValueOld,
            this.colValueNew,
            this.colStatus});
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
            // colSheetNumber
            // 
            this.colSheetNumber.Text = "Sheet Number (PriKey)";
            // 
            // colName
            // 
            this.colName.Text = "Parameter Name";
            this.colName.Width = 100;
            // 
            // colValueOld
            // 
            this.colValueOld.Text = "Value Old (Sheet)";
            this.colValueOld.Width = 220;
            // 
            // colValueNew
            // 
            this.colValueNew.Text = "Value New (MDI)";
            this.colValueNew.Width = 220;
            // 
            // colStatus
            // 
            this.colStatus.Text = "Status";
            this.colStatus.Width = 100;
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
            this.toolTip1.SetToolTip(this.cmdProcess, "Settings will be saved and Revit Sheet Parameters\r\nwill be updated to values from the nominated\r\nMaster Document Index (MDI) spreadsheet");
            this.cmdProcess.UseVisualStyleBackColor = true;
            this.cmdProcess.Click += new System.EventHandler(this.cmdProcess_Click);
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
            // txtFilterName
            // 
            this.txtFilterName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFilterName.BackColor = System.Drawing.Color.Red;
            this.txtFilterName.Location = new System.Drawing.Point(125, 92);
            this.txtFilterName.Name = "txtFilterName";
            this.txtFilterName.Size = new System.Drawing.Size(228, 20);
            this.txtFilterName.TabIndex = 1;
            this.toolTip1.SetToolTip(this.txtFilterName, "Filter shared parameter list by text (wildcards ignored)");
            this.txtFilterName.Visible = false;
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
            // cmdXLSFileBrowse
            // 
            this.cmdXLSFileBrowse.Location = new System.Drawing.Point(694, 19);
            this.cmdXLSFileBrowse.Name = "cmdXLSFileBrowse";
            this.cmdXLSFileBrowse.Size = new System.Drawing.Size(23, 23);
            this.cmdXLSFileBrowse.TabIndex = 14;
            this.cmdXLSFileBrowse.Text = "...";
            this.toolTip1.SetToolTip(this.cmdXLSFileBrowse, "Browse for MDI file");
            this.cmdXLSFileBrowse.UseVisualStyleBackColor = true;
            this.cmdXLSFileBrowse.Click += new System.EventHandler(this.cmdXLSFileBrowse_Click);
            // 
            // cboXLSWorksheet
            // 
            this.cboXLSWorksheet.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboXLSWorksheet.FormattingEnabled = true;
            this.cboXLSWorksheet.Location = new System.Drawing.Point(137, 45);
            this.cboXLSWorksheet.Name = "cboXLSWorksheet";
            this.cboXLSWorksheet.Size = new System.Drawing.Size(551, 21);
            this.cboXLSWorksheet.TabIndex = 15;
            this.toolTip1.SetToolTip(this.cboXLSWorksheet, "Name of the Excel Worksheet to import");
            // 
            // cmdXLSWorksheetCheck
            // 
            this.cmdXLSWorksheetCheck.Location = new System.Drawing.Point(694, 45);
            this.cmdXLSWorksheetCheck.Name = "cmdXLSWorksheetCheck";
            this.cmdXLSWorksheetCheck.Size = new System.Drawing.Size(23, 23);
            this.cmdXLSWorksheetCheck.TabIndex = 17;
            this.cmdXLSWorksheetCheck.Text = "...";
            this.toolTip1.SetToolTip(this.cmdXLSWorksheetCheck, "Load Worksheets from XLS file");
            this.cmdXLSWorksheetCheck.UseVisualStyleBackColor = true;
            this.cmdXLSWorksheetCheck.Click += new System.EventHandler(this.cmdXLSWorksheetCheck_Click);
            // 
            // lblWorksheetName
            // 
            this.lblWorksheetName.AutoSize = true;
            this.lblWorksheetName.Location = new System.Drawing.Point(12, 48);
            this.lblWorksheetName.Name = "lblWorksheetName";
            this.lblWorksheetName.Size = new System.Drawing.Size(119, 13);
            this.lblWorksheetName.TabIndex = 16;
            this.lblWorksheetName.Text = "Excel Worksheet Name";
            this.toolTip1.SetToolTip(this.lblWorksheetName, "Name of the Excel Worksheet to import");
            // 
            // chkAddNewSheets
            // 
            this.chkAddNewSheets.AutoSize = true;
            this.chkAddNewSheets.Location = new System.Drawing.Point(12, 44);
            this.chkAddNewSheets.Name = "chkAddNewSheets";
            this.chkAddNewSheets.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkAddNewSheets.Size = new System.Drawing.Size(106, 17);
            this.chkAddNewSheets.TabIndex = 56;
            this.chkAddNewSheets.Text = "Add New Sheets";
            this.toolTip1.SetToolTip(this.chkAddNewSheets, "If Primary Key does not exist, add new sheets and fill title block information");
            this.chkAddNewSheets.UseVisualStyleBackColor = true;
            this.chkAddNewSheets.CheckedChanged += new System.EventHandler(this.chkAddNewSheets_CheckedChanged);
            // 
            // cmdUnlock
            // 
            this.cmdUnlock.BackColor = System.Drawing.SystemColors.Control;
            this.cmdUnlock.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdUnlock.BackgroundImage")));
            this.cmdUnlock.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdUnlock.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.cmdUnlock.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdUnlock.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdUnlock.Location = new System.Drawing.Point(240, 16);
            this.cmdUnlock.Name = "cmdUnlock";
            this.cmdUnlock.Size = new System.Drawing.Size(21, 21);
            this.cmdUnlock.TabIndex = 45;
            this.toolTip1.SetToolTip(this.cmdUnlock, "Lock Unlock Primary Key text box");
            this.cmdUnlock.UseVisualStyleBackColor = false;
            this.cmdUnlock.Click += new System.EventHandler(this.cmdUnlock_Click);
            // 
            // lblExcelColumnPriKey
            // 
            this.lblExcelColumnPriKey.AutoSize = true;
            this.lblExcelColumnPriKey.Location = new System.Drawing.Point(8, 20);
            this.lblExcelColumnPriKey.Name = "lblExcelColumnPriKey";
            this.lblExcelColumnPriKey.Size = new System.Drawing.Size(152, 13);
            this.lblExcelColumnPriKey.TabIndex = 41;
            this.lblExcelColumnPriKey.Text = "PriKey Column (Sheet Number)";
            this.toolTip1.SetToolTip(this.lblExcelColumnPriKey, "Column in Excel which holds the unique ID or Primary Key");
            // 
            // txtXLSColumnPriKey
            // 
            this.txtXLSColumnPriKey.Enabled = false;
            this.txtXLSColumnPriKey.Location = new System.Drawing.Point(195, 17);
            this.txtXLSColumnPriKey.Name = "txtXLSColumnPriKey";
            this.txtXLSColumnPriKey.Size = new System.Drawing.Size(39, 20);
            this.txtXLSColumnPriKey.TabIndex = 37;
            this.txtXLSColumnPriKey.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.txtXLSColumnPriKey, "Column in Excel which holds the Revit Sheet Number.\r\nThis is the unique ID or Primary Key which links the\r\nXLS rows to Revit sheet parameters.");
            this.txtXLSColumnPriKey.TextChanged += new System.EventHandler(this.txtXLSColumnPriKey_TextChanged);
            // 
            // cmdLock
            // 
            this.cmdLock.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmdLock.BackgroundImage")));
            this.cmdLock.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cmdLock.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.cmdLock.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmdLock.Location = new System.Drawing.Point(240, 16);
            this.cmdLock.Name = "cmdLock";
            this.cmdLock.Size = new System.Drawing.Size(21, 21);
            this.cmdLock.TabIndex = 46;
            this.toolTip1.SetToolTip(this.cmdLock, "Lock Unlock Primary Key text box");
            this.cmdLock.UseVisualStyleBackColor = true;
            this.cmdLock.Visible = false;
            this.cmdLock.Click += new System.EventHandler(this.cmdLock_Click);
            // 
            // lblXLSRowParam
            // 
            this.lblXLSRowParam.AutoSize = true;
            this.lblXLSRowParam.Location = new System.Drawing.Point(8, 45);
            this.lblXLSRowParam.Name = "lblXLSRowParam";
            this.lblXLSRowParam.Size = new System.Drawing.Size(80, 13);
            this.lblXLSRowParam.TabIndex = 48;
            this.lblXLSRowParam.Text = "Parameter Row";
            this.toolTip1.SetToolTip(this.lblXLSRowParam, "Last row in Excel to finish reading");
            // 
            // txtXLSRowParams
            // 
            this.txtXLSRowParams.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtXLSRowParams.Location = new System.Drawing.Point(195, 42);
            this.txtXLSRowParams.Name = "txtXLSRowParams";
            this.txtXLSRowParams.Size = new System.Drawing.Size(39, 20);
            this.txtXLSRowParams.TabIndex = 47;
            this.txtXLSRowParams.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.txtXLSRowParams, "Row in Excel which holds the Revit parameter names.");
            // 
            // lblXLSColumnLast
            // 
            this.lblXLSColumnLast.AutoSize = true;
            this.lblXLSColumnLast.Location = new System.Drawing.Point(192, 70);
            this.lblXLSColumnLast.Name = "lblXLSColumnLast";
            this.lblXLSColumnLast.Size = new System.Drawing.Size(109, 13);
            this.lblXLSColumnLast.TabIndex = 50;
            this.lblXLSColumnLast.Text = "Parameter Column To";
            this.toolTip1.SetToolTip(this.lblXLSColumnLast, "Last column in Excel to finish reading parameters");
            // 
            // txtXLSColLast
            // 
            this.txtXLSColLast.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtXLSColLast.Location = new System.Drawing.Point(309, 67);
            this.txtXLSColLast.Name = "txtXLSColLast";
            this.txtXLSColLast.Size = new System.Drawing.Size(39, 20);
            this.txtXLSColLast.TabIndex = 49;
            this.txtXLSColLast.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.txtXLSColLast, "Last column in Excel to finish reading Revit parameter names.");
            // 
            // lblXLSColumnFirst
            // 
            this.lblXLSColumnFirst.AutoSize = true;
            this.lblXLSColumnFirst.Location = new System.Drawing.Point(8, 70);
            this.lblXLSColumnFirst.Name = "lblXLSColumnFirst";
            this.lblXLSColumnFirst.Size = new System.Drawing.Size(119, 13);
            this.lblXLSColumnFirst.TabIndex = 52;
            this.lblXLSColumnFirst.Text = "Parameter Column From";
            this.toolTip1.SetToolTip(this.lblXLSColumnFirst, "Last column in Excel to finish reading parameters");
            // 
            // txtXLSColFirst
            // 
            this.txtXLSColFirst.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtXLSColFirst.Location = new System.Drawing.Point(137, 67);
            this.txtXLSColFirst.Name = "txtXLSColFirst";
            this.txtXLSColFirst.Size = new System.Drawing.Size(39, 20);
            this.txtXLSColFirst.TabIndex = 51;
            this.txtXLSColFirst.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.txtXLSColFirst, "First column in Excel to start reading Revit parameter names.");
            // 
            // chkLogResultsOnly
            // 
            this.chkLogResultsOnly.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkLogResultsOnly.AutoSize = true;
            this.chkLogResultsOnly.Location = new System.Drawing.Point(12, 20);
            this.chkLogResultsOnly.Name = "chkLogResultsOnly";
            this.chkLogResultsOnly.Size = new System.Drawing.Size(199, 17);
            this.chkLogResultsOnly.TabIndex = 55;
            this.chkLogResultsOnly.Text = "Log Results Only (Revit Unchanged)";
            this.toolTip1.SetToolTip(this.chkLogResultsOnly, "Process the import without changing the Revit project.\r\nUse this to generate a log file to confirm changes before executing.");
            this.chkLogResultsOnly.UseVisualStyleBackColor = true;
            this.chkLogResultsOnly.CheckedChanged += new System.EventHandler(this.chkLogResultsOnly_CheckedChanged);
            // 
            // lblTitleBlockName
            // 
            this.lblTitleBlockName.AutoSize = true;
            this.lblTitleBlockName.Location = new System.Drawing.Point(9, 70);
            this.lblTitleBlockName.Name = "lblTitleBlockName";
            this.lblTitleBlockName.Size = new System.Drawing.Size(88, 13);
            this.lblTitleBlockName.TabIndex = 63;
            this.lblTitleBlockName.Text = "Title Block Name";
            this.toolTip1.SetToolTip(this.lblTitleBlockName, "Revit Title Block Family and Type Name");
            // 
            // cboTitleBlockNames
            // 
            this.cboTitleBlockNames.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTitleBlockNames.FormattingEnabled = true;
            this.cboTitleBlockNames.ItemHeight = 13;
            this.cboTitleBlockNames.Location = new System.Drawing.Point(103, 67);
            this.cboTitleBlockNames.Name = "cboTitleBlockNames";
            this.cboTitleBlockNames.Size = new System.Drawing.Size(250, 21);
            this.cboTitleBlockNames.TabIndex = 62;
            this.toolTip1.SetToolTip(this.cboTitleBlockNames, "Name of the Revit Title Block Family and Type to place on each created sheet");
            // 
            // lblXLSRowLast
            // 
            this.lblXLSRowLast.AutoSize = true;
            this.lblXLSRowLast.Location = new System.Drawing.Point(190, 95);
            this.lblXLSRowLast.Name = "lblXLSRowLast";
            this.lblXLSRowLast.Size = new System.Drawing.Size(81, 13);
            this.lblXLSRowLast.TabIndex = 65;
            this.lblXLSRowLast.Text = "Excel Row Last";
            this.toolTip1.SetToolTip(this.lblXLSRowLast, "Last row in Excel to finish reading");
            // 
            // txtXLSRowLast
            // 
            this.txtXLSRowLast.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtXLSRowLast.Location = new System.Drawing.Point(309, 93);
            this.txtXLSRowLast.Name = "txtXLSRowLast";
            this.txtXLSRowLast.Size = new System.Drawing.Size(39, 20);
            this.txtXLSRowLast.TabIndex = 63;
            this.txtXLSRowLast.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.txtXLSRowLast, "Last row in Excel to finish reading MDI data to be imported.\r\nThese are the values that will be filled in the sheet parameters.\r\n");
            // 
            // lblXLSRowFirst
            // 
            this.lblXLSRowFirst.AutoSize = true;
            this.lblXLSRowFirst.Location = new System.Drawing.Point(8, 95);
            this.lblXLSRowFirst.Name = "lblXLSRowFirst";
            this.lblXLSRowFirst.Size = new System.Drawing.Size(80, 13);
            this.lblXLSRowFirst.TabIndex = 64;
            this.lblXLSRowFirst.Text = "Excel Row First";
            this.toolTip1.SetToolTip(this.lblXLSRowFirst, "First row in Excel to start reading");
            // 
            // txtXLSRowFirst
            // 
            this.txtXLSRowFirst.Location = new System.Drawing.Point(137, 93);
            this.txtXLSRowFirst.Name = "txtXLSRowFirst";
            this.txtXLSRowFirst.Size = new System.Drawing.Size(39, 20);
            this.txtXLSRowFirst.TabIndex = 62;
            this.txtXLSRowFirst.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip1.SetToolTip(this.txtXLSRowFirst, "First row in Excel to start reading MDI data to be imported.\r\nThese are the values that will be filled in the sheet parameters.");
            // 
            // chkIgnoreExistingSheets
            // 
            this.chkIgnoreExistingSheets.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkIgnoreExistingSheets.AutoSize = true;
            this.chkIgnoreExistingSheets.BackColor = System.Drawing.SystemColors.Control;
            this.chkIgnoreExistingSheets.Location = new System.Drawing.Point(124, 44);
            this.chkIgnoreExistingSheets.Name = "chkIgnoreExistingSheets";
            this.chkIgnoreExistingSheets.Size = new System.Drawing.Size(203, 17);
            this.chkIgnoreExistingSheets.TabIndex = 57;
            this.chkIgnoreExistingSheets.Text = "Ignore Existing Sheets (Don\'t Update)";
            this.toolTip1.SetToolTip(this.chkIgnoreExistingSheets, "Only import and populate new sheets. Do not change any\r\nsheet parameters in sheets which are already existing.");
            this.chkIgnoreExistingSheets.UseVisualStyleBackColor = false;
            this.chkIgnoreExistingSheets.CheckedChanged += new System.EventHandler(this.chkIgnoreExistingSheets_CheckedChanged);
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
            this.chkLogResults.Enter += new System.EventHandler(this.chkLogResults_Enter);
            // 
            // grpSubFolderName
            // 
            this.grpSubFolderName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSubFolderName.Controls.Add(this.cmdXLSFileBrowse);
            this.grpSubFolderName.Controls.Add(this.txtXLSFileName);
            this.grpSubFolderName.Controls.Add(this.cboXLSWorksheet);
            this.grpSubFolderName.Controls.Add(this.cmdXLSWorksheetCheck);
            this.grpSubFolderName.Controls.Add(this.lblWorksheetName);
            this.grpSubFolderName.Location = new System.Drawing.Point(12, 427);
            this.grpSubFolderName.Name = "grpSubFolderName";
            this.grpSubFolderName.Size = new System.Drawing.Size(729, 71);
            this.grpSubFolderName.TabIndex = 4;
            this.grpSubFolderName.TabStop = false;
            this.grpSubFolderName.Text = "Excel File Location";
            // 
            // txtXLSFileName
            // 
            this.txtXLSFileName.Location = new System.Drawing.Point(12, 19);
            this.txtXLSFileName.Name = "txtXLSFileName";
            this.txtXLSFileName.Size = new System.Drawing.Size(676, 20);
            this.txtXLSFileName.TabIndex = 13;
            this.txtXLSFileName.TextChanged += new System.EventHandler(this.txtXLSFileName_TextChanged);
            // 
            // grpFilters
            // 
            this.grpFilters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFilters.Controls.Add(this.lblTitleBlockName);
            this.grpFilters.Controls.Add(this.cboTitleBlockNames);
            this.grpFilters.Controls.Add(this.chkIgnoreExistingSheets);
            this.grpFilters.Controls.Add(this.chkAddNewSheets);
            this.grpFilters.Controls.Add(this.chkLogResultsOnly);
            this.grpFilters.Controls.Add(this.txtFilterName);
            this.grpFilters.Controls.Add(this.lblFilterName);
            this.grpFilters.Location = new System.Drawing.Point(380, 12);
            this.grpFilters.Margin = new System.Windows.Forms.Padding(2);
            this.grpFilters.Name = "grpFilters";
            this.grpFilters.Padding = new System.Windows.Forms.Padding(2);
            this.grpFilters.Size = new System.Drawing.Size(361, 125);
            this.grpFilters.TabIndex = 1;
            this.grpFilters.TabStop = false;
            this.grpFilters.Text = "Process Options";
            // 
            // lblFilterName
            // 
            this.lblFilterName.AutoSize = true;
            this.lblFilterName.BackColor = System.Drawing.Color.Red;
            this.lblFilterName.Location = new System.Drawing.Point(9, 95);
            this.lblFilterName.Name = "lblFilterName";
            this.lblFilterName.Size = new System.Drawing.Size(110, 13);
            this.lblFilterName.TabIndex = 0;
            this.lblFilterName.Text = "Sheet Name Contains";
            this.lblFilterName.Visible = false;
            // 
            // grpFileType
            // 
            this.grpFileType.Controls.Add(this.lblXLSRowLast);
            this.grpFileType.Controls.Add(this.txtXLSRowLast);
            this.grpFileType.Controls.Add(this.lblXLSRowFirst);
            this.grpFileType.Controls.Add(this.txtXLSRowFirst);
            this.grpFileType.Controls.Add(this.lblXLSColumnFirst);
            this.grpFileType.Controls.Add(this.txtXLSColFirst);
            this.grpFileType.Controls.Add(this.lblXLSColumnLast);
            this.grpFileType.Controls.Add(this.txtXLSColLast);
            this.grpFileType.Controls.Add(this.lblXLSRowParam);
            this.grpFileType.Controls.Add(this.txtXLSRowParams);
            this.grpFileType.Controls.Add(this.cmdLock);
            this.grpFileType.Controls.Add(this.cmdUnlock);
            this.grpFileType.Controls.Add(this.lblExcelColumnPriKey);
            this.grpFileType.Controls.Add(this.txtXLSColumnPriKey);
            this.grpFileType.Location = new System.Drawing.Point(12, 12);
            this.grpFileType.Margin = new System.Windows.Forms.Padding(2);
            this.grpFileType.Name = "grpFileType";
            this.grpFileType.Padding = new System.Windows.Forms.Padding(2);
            this.grpFileType.Size = new System.Drawing.Size(361, 125);
            this.grpFileType.TabIndex = 0;
            this.grpFileType.TabStop = false;
            this.grpFileType.Text = "Excel Parameter Options";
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
            this.chkDisplayDebugMessages.CheckedChanged += new System.EventHandler(this.chkDisplayDebugMessages_CheckedChanged);
            // 
            // MDIImportOptionForm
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
            this.Controls.Add(this.cmdProcess);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.grpResults);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(768, 576);
            this.Name = "MDIImportOptionForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Realtime";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MDIImportOptionForm_MouseDoubleClick);
            this.grpResults.ResumeLayout(false);
            this.grpResults.PerformLayout();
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
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button cmdSave;
        private System.Windows.Forms.Button cmdHelp;
        private System.Windows.Forms.CheckBox chkLogResults;
        private System.Windows.Forms.GroupBox grpSubFolderName;
        private System.Windows.Forms.GroupBox grpFilters;
        private System.Windows.Forms.TextBox txtFilterName;
        private System.Windows.Forms.Label lblFilterName;
        private System.Windows.Forms.GroupBox grpFileType;
        private System.Windows.Forms.ListView lsvResults;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colValueOld;
        private System.Windows.Forms.ColumnHeader colValueNew;
        private System.Windows.Forms.ColumnHeader colStatus;
        private System.Windows.Forms.Button cmdLogFileOpen;
        private System.Windows.Forms.CheckBox chkCommandLineMessages;
        private System.Windows.Forms.CheckBox chkDisplayDebugMessages;
        private System.Windows.Forms.Button cmdXLSFileBrowse;
        private System.Windows.Forms.TextBox txtXLSFileName;
        private System.Windows.Forms.ComboBox cboXLSWorksheet;
        private System.Windows.Forms.Button cmdXLSWorksheetCheck;
        private System.Windows.Forms.Label lblWorksheetName;
        private System.Windows.Forms.CheckBox chkLogResultsOnly;
        private System.Windows.Forms.CheckBox chkAddNewSheets;
        private System.Windows.Forms.CheckBox chkIgnoreExistingSheets;
        private System.Windows.Forms.Button cmdUnlock;
        private System.Windows.Forms.Label lblExcelColumnPriKey;
        private System.Windows.Forms.TextBox txtXLSColumnPriKey;
        private System.Windows.Forms.Button cmdLock;
        private System.Windows.Forms.Label lblXLSRowParam;
        private System.Windows.Forms.TextBox txtXLSRowParams;
        private System.Windows.Forms.Label lblXLSColumnLast;
        private System.Windows.Forms.TextBox txtXLSColLast;
        private System.Windows.Forms.Label lblXLSColumnFirst;
        private System.Windows.Forms.TextBox txtXLSColFirst;
        private System.Windows.Forms.Label lblTitleBlockName;
        private System.Windows.Forms.ComboBox cboTitleBlockNames;
        private System.Windows.Forms.Label lblXLSRowLast;
        private System.Windows.Forms.TextBox txtXLSRowLast;
        private System.Windows.Forms.Label lblXLSRowFirst;
        private System.Windows.Forms.TextBox txtXLSRowFirst;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ColumnHeader colSheetNumber;
    }
}
