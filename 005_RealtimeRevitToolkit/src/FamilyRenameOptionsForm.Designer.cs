using System;
using System.Windows.Forms;

namespace Realtime.Revit.Toolkit
{
    partial class FamilyRenameOptionsForm
    {
        #region "Windows Form Designer Generated Code"
        private System.ComponentModel.IContainer components;
        private GroupBox grpDataOptions;
        private Button cmdExit;
        private Button cmdImportData;
        private GroupBox grpFileName;
        private Button cmdFolderBrowse;
        private TextBox txtFileName;
        private System.Windows.Forms.ToolTip toolTip1;
        private Button cmdSave;
        private Button cmdAbout;
        private Button cmdHelp;
        private CheckBox chkDisplayDebugMessages;
        private CheckBox chkCommandLineMessages;
        private Label label5;
        private ComboBox cboFamilyCategory;
        private Label label4;
        private Button cmdRename;
        private Label lblFamilyNameNew;
        private TextBox txtFamilyNameNew;
        private Label lblFamilyNameOld;
        private ComboBox cboFamilyName;
        private CheckBox chkExcludeAnnotation;
        private Button cmdNextFamily;
        private Button cmdRFNFileNameBrowse;
        private GroupBox grpFamilyType;
        private RadioButton optSystem;
        private RadioButton optComponent;
        private ComboBox cboFamilyNameSystem;
        private Label lblFamilyNameSystem;
        private CheckBox chkExcludeUniclass;
        private CheckBox chkMainSystemFamilies;
        private RadioButton optAppendLogFile;
        private RadioButton optNewLogFile;
        private Button cmdCheckDupes;
        private Button cmdMakeRFN;
        private Button cmdDeleteSameNames;
        private Button cmdDeleteEndChar;

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FamilyRenameOptionsForm));
            grpDataOptions = new GroupBox();
            chkMainSystemFamilies = new CheckBox();
            chkExcludeUniclass = new CheckBox();
            cboFamilyNameSystem = new ComboBox();
            lblFamilyNameSystem = new Label();
            grpFamilyType = new GroupBox();
            optSystem = new RadioButton();
            optComponent = new RadioButton();
            cmdNextFamily = new Button();
            chkExcludeAnnotation = new CheckBox();
            cboFamilyName = new ComboBox();
            cboFamilyCategory = new ComboBox();
            cmdRename = new Button();
            txtFamilyNameNew = new TextBox();
            chkCommandLineMessages = new CheckBox();
            chkDisplayDebugMessages = new CheckBox();
            lblFamilyNameNew = new Label();
            lblFamilyNameOld = new Label();
            label5 = new Label();
            label4 = new Label();
            cmdExit = new Button();
            cmdImportData = new Button();
            grpFileName = new GroupBox();
            cmdDeleteEndChar = new Button();
            cmdDeleteSameNames = new Button();
            cmdMakeRFN = new Button();
            optAppendLogFile = new RadioButton();
            optNewLogFile = new RadioButton();
            cmdRFNFileNameBrowse = new Button();
            cmdFolderBrowse = new Button();
            txtFileName = new TextBox();
            toolTip1 = new System.Windows.Forms.ToolTip(components);
            cmdSave = new Button();
            cmdAbout = new Button();
            cmdHelp = new Button();
            cmdCheckDupes = new Button();
            grpDataOptions.SuspendLayout();
            grpFamilyType.SuspendLayout();
            grpFileName.SuspendLayout();
            SuspendLayout();
            //
            //grpDataOptions
            //
            grpDataOptions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grpDataOptions.Controls.Add(chkMainSystemFamilies);
            grpDataOptions.Controls.Add(chkExcludeUniclass);
            grpDataOptions.Controls.Add(cboFamilyNameSystem);
            grpDataOptions.Controls.Add(lblFamilyNameSystem);
            grpDataOptions.Controls.Add(grpFamilyType);
            grpDataOptions.Controls.Add(cmdNextFamily);
            grpDataOptions.Controls.Add(chkExcludeAnnotation);
            grpDataOptions.Controls.Add(cboFamilyName);
            grpDataOptions.Controls.Add(cboFamilyCategory);
            grpDataOptions.Controls.Add(cmdRename);
            grpDataOptions.Controls.Add(txtFamilyNameNew);
            grpDataOptions.Controls.Add(chkCommandLineMessages);
            grpDataOptions.Controls.Add(chkDisplayDebugMessages);
            grpDataOptions.Controls.Add(lblFamilyNameNew);
            grpDataOptions.Controls.Add(lblFamilyNameOld);
            grpDataOptions.Controls.Add(label5);
            grpDataOptions.Controls.Add(label4);
            grpDataOptions.Location = new System.Drawing.Point(12, 12);
            grpDataOptions.Name = "grpDataOptions";
            grpDataOptions.Size = new System.Drawing.Size(480, 255);
            grpDataOptions.TabIndex = 0;
            grpDataOptions.TabStop = false;
            grpDataOptions.Text = "Data Options";
            //
            //chkMainSystemFamilies
            //
            chkMainSystemFamilies.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            chkMainSystemFamilies.AutoSize = true;
            chkMainSystemFamilies.Checked = true;
            chkMainSystemFamilies.CheckState = CheckState.Checked;
            chkMainSystemFamilies.Location = new System.Drawing.Point(225, 92);
            chkMainSystemFamilies.Name = "chkMainSystemFamilies";
            chkMainSystemFamilies.Size = new System.Drawing.Size(150, 17);
            chkMainSystemFamilies.TabIndex = 52;
            chkMainSystemFamilies.Text = "Main System Families Only";
            toolTip1.SetToolTip(chkMainSystemFamilies, "Reduce list to building components only");
            chkMainSystemFamilies.UseVisualStyleBackColor = true;
            chkMainSystemFamilies.Visible = false;
            chkMainSystemFamilies.CheckedChanged += new EventHandler(chkMainSystemFamilies_CheckedChanged);
            //
            //chkExcludeUniclass
            //
            chkExcludeUniclass.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            chkExcludeUniclass.AutoSize = true;
            chkExcludeUniclass.Checked = true;
            chkExcludeUniclass.CheckState = CheckState.Checked;
            chkExcludeUniclass.Location = new System.Drawing.Point(225, 69);
            chkExcludeUniclass.Name = "chkExcludeUniclass";
            chkExcludeUniclass.Size = new System.Drawing.Size(107, 17);
            chkExcludeUniclass.TabIndex = 49;
            chkExcludeUniclass.Text = "Exclude Uniclass";
            chkExcludeUniclass.UseVisualStyleBackColor = true;
            chkExcludeUniclass.CheckedChanged += new EventHandler(chkExcludeUniclass_CheckedChanged);
            //
            //cboFamilyNameSystem
            //
            cboFamilyNameSystem.FormattingEnabled = true;
            cboFamilyNameSystem.Location = new System.Drawing.Point(6, 88);
            cboFamilyNameSystem.Name = "cboFamilyNameSystem";
            cboFamilyNameSystem.Size = new System.Drawing.Size(213, 21);
            cboFamilyNameSystem.Sorted = true;
            cboFamilyNameSystem.TabIndex = 47;
            cboFamilyNameSystem.Visible = false;
            cboFamilyNameSystem.SelectedIndexChanged += new EventHandler(cboFamilyNameSystem_SelectedIndexChanged);
            //
            //lblFamilyNameSystem
            //
            lblFamilyNameSystem.AutoSize = true;
            lblFamilyNameSystem.Location = new System.Drawing.Point(6, 72);
            lblFamilyNameSystem.Name = "lblFamilyNameSystem";
            lblFamilyNameSystem.Size = new System.Drawing.Size(110, 13);
            lblFamilyNameSystem.TabIndex = 48;
            lblFamilyNameSystem.Text = "Family Name - System";
            lblFamilyNameSystem.Visible = false;
            //
            //grpFamilyType
            //
            grpFamilyType.Controls.Add(optSystem);
            grpFamilyType.Controls.Add(optComponent);
            grpFamilyType.Location = new System.Drawing.Point(378, 28);
            grpFamilyType.Name = "grpFamilyType";
            grpFamilyType.Size = new System.Drawing.Size(96, 81);
            grpFamilyType.TabIndex = 44;
            grpFamilyType.TabStop = false;
            grpFamilyType.Text = "Family Type";
            //
            //optSystem
            //
            optSystem.AutoSize = true;
            optSystem.Location = new System.Drawing.Point(6, 26);
            optSystem.Name = "optSystem";
            optSystem.Size = new System.Drawing.Size(59, 17);
            optSystem.TabIndex = 14;
            optSystem.Text = "System";
            optSystem.UseVisualStyleBackColor = true;
            optSystem.CheckedChanged += new EventHandler(optSystem_CheckedChanged);
            //
            //optComponent
            //
            optComponent.AutoSize = true;
            optComponent.Checked = true;
            optComponent.Location = new System.Drawing.Point(6, 52);
            optComponent.Name = "optComponent";
            optComponent.Size = new System.Drawing.Size(79, 17);
            optComponent.TabIndex = 15;
            optComponent.TabStop = true;
            optComponent.Text = "Component";
            toolTip1.SetToolTip(optComponent, "Current settings will be saved and the drawing \r\nprocessed to export Krookie Data to Excel");
            optComponent.UseVisualStyleBackColor = true;
            optComponent.CheckedChanged += new EventHandler(optComponent_CheckedChanged);
            //
            //cmdNextFamily
            //
            cmdNextFamily.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmdNextFamily.Location = new System.Drawing.Point(399, 130);
            cmdNextFamily.Name = "cmdNextFamily";
            cmdNextFamily.Size = new System.Drawing.Size(75, 23);
            cmdNextFamily.TabIndex = 41;
            cmdNextFamily.Text = "Next >>";
            toolTip1.SetToolTip(cmdNextFamily, "Move to next family in list");
            cmdNextFamily.UseVisualStyleBackColor = true;
            cmdNextFamily.Click += new EventHandler(cmdNextFamily_Click);
            //
            //chkExcludeAnnotation
            //
            chkExcludeAnnotation.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            chkExcludeAnnotation.AutoSize = true;
            chkExcludeAnnotation.Checked = true;
            chkExcludeAnnotation.CheckState = CheckState.Checked;
            chkExcludeAnnotation.Location = new System.Drawing.Point(225, 46);
            chkExcludeAnnotation.Name = "chkExcludeAnnotation";
            chkExcludeAnnotation.Size = new System.Drawing.Size(118, 17);
            chkExcludeAnnotation.TabIndex = 40;
            chkExcludeAnnotation.Text = "Exclude Annotation";
            chkExcludeAnnotation.UseVisualStyleBackColor = true;
            chkExcludeAnnotation.CheckedChanged += new EventHandler(chkExcludeAnnotation_CheckedChanged);
            //
            //cboFamilyName
            //
            cboFamilyName.FormattingEnabled = true;
            cboFamilyName.Location = new System.Drawing.Point(6, 132);
            cboFamilyName.Name = "cboFamilyName";
            cboFamilyName.Size = new System.Drawing.Size(387, 21);
            cboFamilyName.Sorted = true;
            cboFamilyName.TabIndex = 38;
            cboFamilyName.SelectedIndexChanged += new EventHandler(cboFamilyName_SelectedIndexChanged);
            //
            //cboFamilyCategory
            //
            cboFamilyCategory.FormattingEnabled = true;
            cboFamilyCategory.Location = new System.Drawing.Point(6, 44);
            cboFamilyCategory.Name = "cboFamilyCategory";
            cboFamilyCategory.Size = new System.Drawing.Size(213, 21);
            cboFamilyCategory.Sorted = true;
            cboFamilyCategory.TabIndex = 36;
            cboFamilyCategory.SelectedIndexChanged += new EventHandler(cboFamilyCategory_SelectedIndexChanged);
            //
            //cmdRename
            //
            cmdRename.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmdRename.Location = new System.Drawing.Point(399, 174);
            cmdRename.Name = "cmdRename";
            cmdRename.Size = new System.Drawing.Size(75, 23);
            cmdRename.TabIndex = 34;
            cmdRename.Text = ".. Rename >";
            toolTip1.SetToolTip(cmdRename, "Rename Family\r\nClick at right to rename and move next\r\nClick at left to rename and stay");
            cmdRename.UseVisualStyleBackColor = true;
            cmdRename.Click += new EventHandler(cmdRename_Click);
            //
            //txtFamilyNameNew
            //
            txtFamilyNameNew.Location = new System.Drawing.Point(6, 176);
            txtFamilyNameNew.Name = "txtFamilyNameNew";
            txtFamilyNameNew.Size = new System.Drawing.Size(387, 20);
            txtFamilyNameNew.TabIndex = 32;
            txtFamilyNameNew.WordWrap = false;
            //
            //chkCommandLineMessages
            //
            chkCommandLineMessages.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            chkCommandLineMessages.AutoSize = true;
            chkCommandLineMessages.Location = new System.Drawing.Point(172, 232);
            chkCommandLineMessages.Name = "chkCommandLineMessages";
            chkCommandLineMessages.Size = new System.Drawing.Size(147, 17);
            chkCommandLineMessages.TabIndex = 27;
            chkCommandLineMessages.Text = "Command Line Messages";
            chkCommandLineMessages.UseVisualStyleBackColor = true;
            chkCommandLineMessages.Visible = false;
            //
            //chkDisplayDebugMessages
            //
            chkDisplayDebugMessages.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            chkDisplayDebugMessages.AutoSize = true;
            chkDisplayDebugMessages.Location = new System.Drawing.Point(9, 232);
            chkDisplayDebugMessages.Name = "chkDisplayDebugMessages";
            chkDisplayDebugMessages.Size = new System.Drawing.Size(146, 17);
            chkDisplayDebugMessages.TabIndex = 25;
            chkDisplayDebugMessages.Text = "Display Debug Messages";
            chkDisplayDebugMessages.UseVisualStyleBackColor = true;
            chkDisplayDebugMessages.Visible = false;
            //
            //lblFamilyNameNew
            //
            lblFamilyNameNew.AutoSize = true;
            lblFamilyNameNew.Location = new System.Drawing.Point(6, 160);
            lblFamilyNameNew.Name = "lblFamilyNameNew";
            lblFamilyNameNew.Size = new System.Drawing.Size(92, 13);
            lblFamilyNameNew.TabIndex = 33;
            lblFamilyNameNew.Text = "New Family Name";
            //
            //lblFamilyNameOld
            //
            lblFamilyNameOld.AutoSize = true;
            lblFamilyNameOld.Location = new System.Drawing.Point(6, 116);
            lblFamilyNameOld.Name = "lblFamilyNameOld";
            lblFamilyNameOld.Size = new System.Drawing.Size(86, 13);
            lblFamilyNameOld.TabIndex = 31;
            lblFamilyNameOld.Text = "Old Family Name";
            //
            //label5
            //
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(6, 28);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(81, 13);
            label5.TabIndex = 37;
            label5.Text = "Family Category";
            //
            //label4
            //
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(201, 156);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(16, 13);
            label4.TabIndex = 35;
            label4.Text = "▼";
            //
            //cmdExit
            //
            cmdExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdExit.DialogResult = DialogResult.Cancel;
            cmdExit.Location = new System.Drawing.Point(417, 356);
            cmdExit.Name = "cmdExit";
            cmdExit.Size = new System.Drawing.Size(75, 23);
            cmdExit.TabIndex = 4;
            cmdExit.Text = "Close";
            toolTip1.SetToolTip(cmdExit, "Obvious");
            cmdExit.UseVisualStyleBackColor = true;
            cmdExit.Click += new EventHandler(cmdExit_Click);
            //
            //cmdImportData
            //
            cmdImportData.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdImportData.DialogResult = DialogResult.OK;
            cmdImportData.Location = new System.Drawing.Point(336, 356);
            cmdImportData.Name = "cmdImportData";
            cmdImportData.Size = new System.Drawing.Size(75, 23);
            cmdImportData.TabIndex = 5;
            cmdImportData.Text = "Import";
            toolTip1.SetToolTip(cmdImportData, "The selected Translation Log file will be imported \r\ninto this project and all families renamed accordingly");
            cmdImportData.UseVisualStyleBackColor = true;
            cmdImportData.Click += new EventHandler(cmdImportData_Click);
            //
            //grpFileName
            //
            grpFileName.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grpFileName.Controls.Add(cmdDeleteEndChar);
            grpFileName.Controls.Add(cmdDeleteSameNames);
            grpFileName.Controls.Add(cmdMakeRFN);
            grpFileName.Controls.Add(optAppendLogFile);
            grpFileName.Controls.Add(optNewLogFile);
            grpFileName.Controls.Add(cmdRFNFileNameBrowse);
            grpFileName.Controls.Add(cmdFolderBrowse);
            grpFileName.Controls.Add(txtFileName);
            grpFileName.Location = new System.Drawing.Point(12, 273);
            grpFileName.Name = "grpFileName";
            grpFileName.Size = new System.Drawing.Size(480, 78);
            grpFileName.TabIndex = 6;
            grpFileName.TabStop = false;
            grpFileName.Text = "Translation Log File (.RFN)";
            //
            //cmdDeleteEndChar
            //
            cmdDeleteEndChar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdDeleteEndChar.Location = new System.Drawing.Point(243, 49);
            cmdDeleteEndChar.Name = "cmdDeleteEndChar";
            cmdDeleteEndChar.Size = new System.Drawing.Size(75, 23);
            cmdDeleteEndChar.TabIndex = 55;
            cmdDeleteEndChar.Text = "X End |";
            toolTip1.SetToolTip(cmdDeleteEndChar, "Check selected RFN log file for trailing |");
            cmdDeleteEndChar.UseVisualStyleBackColor = true;
            cmdDeleteEndChar.Visible = false;
            cmdDeleteEndChar.Click += new EventHandler(cmdDeleteEndChar_Click);
            //
            //cmdDeleteSameNames
            //
            cmdDeleteSameNames.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdDeleteSameNames.Location = new System.Drawing.Point(324, 49);
            cmdDeleteSameNames.Name = "cmdDeleteSameNames";
            cmdDeleteSameNames.Size = new System.Drawing.Size(75, 23);
            cmdDeleteSameNames.TabIndex = 54;
            cmdDeleteSameNames.Text = "X Same";
            toolTip1.SetToolTip(cmdDeleteSameNames, "Check selected RFN log file for duplicate entries and remove");
            cmdDeleteSameNames.UseVisualStyleBackColor = true;
            cmdDeleteSameNames.Visible = false;
            cmdDeleteSameNames.Click += new EventHandler(cmdDeleteSameNames_Click);
            //
            //cmdMakeRFN
            //
            cmdMakeRFN.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmdMakeRFN.Location = new System.Drawing.Point(405, 49);
            cmdMakeRFN.Name = "cmdMakeRFN";
            cmdMakeRFN.Size = new System.Drawing.Size(75, 23);
            cmdMakeRFN.TabIndex = 53;
            cmdMakeRFN.Text = "Make RFN";
            toolTip1.SetToolTip(cmdMakeRFN, "Export text file of all Families Category|Name \r\nfor use in assembling  (RFN) file.\r\n");
            cmdMakeRFN.UseVisualStyleBackColor = true;
            cmdMakeRFN.Visible = false;
            cmdMakeRFN.Click += new EventHandler(cmdMakeRFN_Click);
            //
            //optAppendLogFile
            //
            optAppendLogFile.AutoSize = true;
            optAppendLogFile.Checked = true;
            optAppendLogFile.Location = new System.Drawing.Point(132, 51);
            optAppendLogFile.Name = "optAppendLogFile";
            optAppendLogFile.Size = new System.Drawing.Size(141, 17);
            optAppendLogFile.TabIndex = 37;
            optAppendLogFile.TabStop = true;
            optAppendLogFile.Text = "Append Existing Log File";
            optAppendLogFile.UseVisualStyleBackColor = true;
            optAppendLogFile.CheckedChanged += new EventHandler(optAppendLogFile_CheckedChanged);
            //
            //optNewLogFile
            //
            optNewLogFile.AutoSize = true;
            optNewLogFile.Location = new System.Drawing.Point(9, 51);
            optNewLogFile.Name = "optNewLogFile";
            optNewLogFile.Size = new System.Drawing.Size(117, 17);
            optNewLogFile.TabIndex = 36;
            optNewLogFile.Text = "Make New Log File";
            optNewLogFile.UseVisualStyleBackColor = true;
            optNewLogFile.CheckedChanged += new EventHandler(optNewLogFile_CheckedChanged);
            //
            //cmdRFNFileNameBrowse
            //
            cmdRFNFileNameBrowse.Location = new System.Drawing.Point(451, 19);
            cmdRFNFileNameBrowse.Name = "cmdRFNFileNameBrowse";
            cmdRFNFileNameBrowse.Size = new System.Drawing.Size(23, 23);
            cmdRFNFileNameBrowse.TabIndex = 33;
            cmdRFNFileNameBrowse.Text = "...";
            toolTip1.SetToolTip(cmdRFNFileNameBrowse, "Browse to exisiting RFN log file");
            cmdRFNFileNameBrowse.UseVisualStyleBackColor = true;
            cmdRFNFileNameBrowse.Click += new EventHandler(cmdRFNFileNameBrowse_Click);
            //
            //cmdFolderBrowse
            //
            cmdFolderBrowse.Location = new System.Drawing.Point(451, 19);
            cmdFolderBrowse.Name = "cmdFolderBrowse";
            cmdFolderBrowse.Size = new System.Drawing.Size(23, 23);
            cmdFolderBrowse.TabIndex = 5;
            cmdFolderBrowse.Text = "...";
            toolTip1.SetToolTip(cmdFolderBrowse, "Browse to folder to create new RFN log file");
            cmdFolderBrowse.UseVisualStyleBackColor = true;
            cmdFolderBrowse.Click += new EventHandler(cmdRFAFolderBrowse_Click);
            //
            //txtFileName
            //
            txtFileName.Location = new System.Drawing.Point(6, 19);
            txtFileName.Name = "txtFileName";
            txtFileName.Size = new System.Drawing.Size(439, 20);
            txtFileName.TabIndex = 4;
            txtFileName.TextChanged += new EventHandler(txtFolderName_TextChanged);
            //
            //cmdSave
            //
            cmdSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmdSave.Location = new System.Drawing.Point(174, 356);
            cmdSave.Name = "cmdSave";
            cmdSave.Size = new System.Drawing.Size(75, 23);
            cmdSave.TabIndex = 7;
            cmdSave.Text = "Save";
            toolTip1.SetToolTip(cmdSave, "Save settings for subesquent use");
            cmdSave.UseVisualStyleBackColor = true;
            cmdSave.Click += new EventHandler(cmdSave_Click);
            //
            //cmdAbout
            //
            cmdAbout.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmdAbout.Location = new System.Drawing.Point(12, 356);
            cmdAbout.Name = "cmdAbout";
            cmdAbout.Size = new System.Drawing.Size(75, 23);
            cmdAbout.TabIndex = 9;
            cmdAbout.Text = "About";
            toolTip1.SetToolTip(cmdAbout, "Details about this application");
            cmdAbout.UseVisualStyleBackColor = true;
            cmdAbout.Click += new EventHandler(cmdAbout_Click);
            //
            //cmdHelp
            //
            cmdHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cmdHelp.Location = new System.Drawing.Point(93, 356);
            cmdHelp.Name = "cmdHelp";
            cmdHelp.Size = new System.Drawing.Size(75, 23);
            cmdHelp.TabIndex = 10;
            cmdHelp.Text = "Help!";
            toolTip1.SetToolTip(cmdHelp, "Instructions for use and comment\r\nabout the underlying structure");
            cmdHelp.UseVisualStyleBackColor = true;
            cmdHelp.Click += new EventHandler(cmdHelp_Click);
            //
            //cmdCheckDupes
            //
            cmdCheckDupes.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdCheckDupes.Location = new System.Drawing.Point(255, 357);
            cmdCheckDupes.Name = "cmdCheckDupes";
            cmdCheckDupes.Size = new System.Drawing.Size(75, 23);
            cmdCheckDupes.TabIndex = 12;
            cmdCheckDupes.Text = "X Duplicates";
            toolTip1.SetToolTip(cmdCheckDupes, "Check selected RFN log file for duplicate entries and remove");
            cmdCheckDupes.UseVisualStyleBackColor = true;
            cmdCheckDupes.Click += new EventHandler(cmdCheckDupes_Click);
            //
            //FamilyRenameOptionsForm
            //
            AcceptButton = cmdSave;
            AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cmdExit;
            ClientSize = new System.Drawing.Size(504, 390);
            Controls.Add(cmdCheckDupes);
            Controls.Add(cmdHelp);
            Controls.Add(cmdAbout);
            Controls.Add(cmdSave);
            Controls.Add(grpFileName);
            Controls.Add(cmdImportData);
            Controls.Add(cmdExit);
            Controls.Add(grpDataOptions);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FamilyRenameOptionsForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "RealtimeA";
            HelpRequested += OnHelpRequested;
            base.MouseDoubleClick += FamilyRenameOptionsForm_MouseDoubleClick;
            grpDataOptions.ResumeLayout(false);
            grpDataOptions.PerformLayout();
            grpFamilyType.ResumeLayout(false);
            grpFamilyType.PerformLayout();
            grpFileName.ResumeLayout(false);
            grpFileName.PerformLayout();
            ResumeLayout(false);
        }
        #endregion

        #region "Private Variables"
        public static bool m_OverwriteExisting = false;
        public static string m_TempFileNameFull = string.Empty;
        public static string m_strFamilyNameOld = string.Empty;
        public static string m_strFamilyNameNew = string.Empty;
        public static string[,] m_arrUniclassColumn = UniclassTools.MakeUniclassColumnArray();
        public static string[,] m_arrUniclassFilterColumn = UniclassTools.MakeUniclassFilterColumnArray();
        #endregion
    }
}
