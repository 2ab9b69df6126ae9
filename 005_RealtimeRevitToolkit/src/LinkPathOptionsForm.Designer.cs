using System;
using System.Windows.Forms;

namespace Realtime.Revit.Toolkit
{
    partial class LinkPathOptionsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinkPathOptionsForm));
            this.grpDataOptions = new System.Windows.Forms.GroupBox();
            this.lblReplacePath = new System.Windows.Forms.Label();
            this.txtFoundPath = new System.Windows.Forms.TextBox();
            this.lblSearchPath = new System.Windows.Forms.Label();
            this.txtSearchPath = new System.Windows.Forms.TextBox();
            this.chkCommandLineMessages = new System.Windows.Forms.CheckBox();
            this.chkDisplayDebugMessages = new System.Windows.Forms.CheckBox();
            this.cmdExit = new System.Windows.Forms.Button();
            this.cmdProcess = new System.Windows.Forms.Button();
            this.grpFileName = new System.Windows.Forms.GroupBox();
            this.cmdRVTFileBrowse = new System.Windows.Forms.Button();
            this.txtRVTFileName = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdSave = new System.Windows.Forms.Button();
            this.cmdAbout = new System.Windows.Forms.Button();
            this.cmdHelp = new System.Windows.Forms.Button();
            this.grpDataOptions.SuspendLayout();
            this.grpFileName.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpDataOptions
            // 
            this.grpDataOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDataOptions.Controls.Add(this.lblReplacePath);
            this.grpDataOptions.Controls.Add(this.txtFoundPath);
            this.grpDataOptions.Controls.Add(this.lblSearchPath);
            this.grpDataOptions.Controls.Add(this.txtSearchPath);
            this.grpDataOptions.Controls.Add(this.chkCommandLineMessages);
            this.grpDataOptions.Controls.Add(this.chkDisplayDebugMessages);
            this.grpDataOptions.Location = new System.Drawing.Point(12, 12);
            this.grpDataOptions.Name = "grpDataOptions";
            this.grpDataOptions.Size = new System.Drawing.Size(480, 255);
            this.grpDataOptions.TabIndex = 0;
            this.grpDataOptions.TabStop = false;
            this.grpDataOptions.Text = "Data Options";
            // 
            // lblReplacePath
            // 
            this.lblReplacePath.AutoSize = true;
            this.lblReplacePath.Location = new System.Drawing.Point(5, 53);
            this.lblReplacePath.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblReplacePath.Name = "lblReplacePath";
            this.lblReplacePath.Size = new System.Drawing.Size(123, 13);
            this.lblReplacePath.TabIndex = 31;
            this.lblReplacePath.Text = "Found Paths (to replace)";
            // 
            // txtFoundPath
            // 
            this.txtFoundPath.Location = new System.Drawing.Point(143, 50);
            this.txtFoundPath.Margin = new System.Windows.Forms.Padding(2);
            this.txtFoundPath.Multiline = true;
            this.txtFoundPath.Name = "txtFoundPath";
            this.txtFoundPath.Size = new System.Drawing.Size(332, 177);
            this.txtFoundPath.TabIndex = 30;
            // 
            // lblSearchPath
            // 
            this.lblSearchPath.AutoSize = true;
            this.lblSearchPath.Location = new System.Drawing.Point(5, 30);
            this.lblSearchPath.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSearchPath.Name = "lblSearchPath";
            this.lblSearchPath.Size = new System.Drawing.Size(133, 13);
            this.lblSearchPath.TabIndex = 29;
            this.lblSearchPath.Text = "Search in Path (to replace)";
            // 
            // txtSearchPath
            // 
            this.txtSearchPath.Location = new System.Drawing.Point(143, 28);
            this.txtSearchPath.Margin = new System.Windows.Forms.Padding(2);
            this.txtSearchPath.Name = "txtSearchPath";
            this.txtSearchPath.Size = new System.Drawing.Size(332, 20);
            this.txtSearchPath.TabIndex = 28;
            // 
            // chkCommandLineMessages
            // 
            this.chkCommandLineMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkCommandLineMessages.AutoSize = true;
            this.chkCommandLineMessages.Location = new System.Drawing.Point(172, 233);
            this.chkCommandLineMessages.Name = "chkCommandLineMessages";
            this.chkCommandLineMessages.Size = new System.Drawing.Size(147, 17);
            this.chkCommandLineMessages.TabIndex = 27;
            this.chkCommandLineMessages.Text = "Command Line Messages";
            this.chkCommandLineMessages.UseVisualStyleBackColor = true;
            this.chkCommandLineMessages.Visible = false;
            // 
            // chkDisplayDebugMessages
            // 
            this.chkDisplayDebugMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkDisplayDebugMessages.AutoSize = true;
            this.chkDisplayDebugMessages.Location = new System.Drawing.Point(9, 233);
            this.chkDisplayDebugMessages.Name = "chkDisplayDebugMessages";
            this.chkDisplayDebugMessages.Size = new System.Drawing.Size(146, 17);
            this.chkDisplayDebugMessages.TabIndex = 25;
            this.chkDisplayDebugMessages.Text = "Display Debug Messages";
            this.chkDisplayDebugMessages.UseVisualStyleBackColor = true;
            this.chkDisplayDebugMessages.Visible = false;
            // 
            // cmdExit
            // 
            this.cmdExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdExit.Location = new System.Drawing.Point(417, 356);
            this.cmdExit.Name = "cmdExit";
            this.cmdExit.Size = new System.Drawing.Size(75, 23);
            this.cmdExit.TabIndex = 4;
            this.cmdExit.Text = "Close";
            this.toolTip1.SetToolTip(this.cmdExit, "Obvious");
            this.cmdExit.UseVisualStyleBackColor = true;
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
            // 
            // cmdProcess
            // 
            this.cmdProcess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdProcess.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdProcess.Location = new System.Drawing.Point(336, 356);
            this.cmdProcess.Name = "cmdProcess";
            this.cmdProcess.Size = new System.Drawing.Size(75, 23);
            this.cmdProcess.TabIndex = 5;
            this.cmdProcess.Text = "Process";
            this.toolTip1.SetToolTip(this.cmdProcess, "Current settings will be saved and the selected\r RVT file links will be re-pathe" +
        "d");
            this.cmdProcess.UseVisualStyleBackColor = true;
            this.cmdProcess.Click += new System.EventHandler(this.cmdImportData_Click);
            // 
            // grpFileName
            // 
            this.grpFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFileName.Controls.Add(this.cmdRVTFileBrowse);
            this.grpFileName.Controls.Add(this.txtRVTFileName);
            this.grpFileName.Location = new System.Drawing.Point(12, 273);
            this.grpFileName.Name = "grpFileName";
            this.grpFileName.Size = new System.Drawing.Size(480, 78);
            this.grpFileName.TabIndex = 6;
            this.grpFileName.TabStop = false;
            this.grpFileName.Text = "Revit File Name/Location";
            // 
            // cmdRVTFileBrowse
            // 
            this.cmdRVTFileBrowse.Location = new System.Drawing.Point(451, 16);
            this.cmdRVTFileBrowse.Name = "cmdRVTFileBrowse";
            this.cmdRVTFileBrowse.Size = new System.Drawing.Size(23, 23);
            this.cmdRVTFileBrowse.TabIndex = 5;
            this.cmdRVTFileBrowse.Text = "...";
            this.toolTip1.SetToolTip(this.cmdRVTFileBrowse, "Browse for MDI file");
            this.cmdRVTFileBrowse.UseVisualStyleBackColor = true;
            this.cmdRVTFileBrowse.Click += new System.EventHandler(this.cmdRVTFileBrowse_Click_1);
            // 
            // txtRVTFileName
            // 
            this.txtRVTFileName.Location = new System.Drawing.Point(6, 19);
            this.txtRVTFileName.Name = "txtRVTFileName";
            this.txtRVTFileName.Size = new System.Drawing.Size(439, 20);
            this.txtRVTFileName.TabIndex = 4;
            // 
            // cmdSave
            // 
            this.cmdSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdSave.Location = new System.Drawing.Point(174, 356);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(75, 23);
            this.cmdSave.TabIndex = 7;
            this.cmdSave.Text = "Save";
            this.toolTip1.SetToolTip(this.cmdSave, "Save settings for subesquent use");
            this.cmdSave.UseVisualStyleBackColor = true;
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // cmdAbout
            // 
            this.cmdAbout.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdAbout.Location = new System.Drawing.Point(12, 356);
            this.cmdAbout.Name = "cmdAbout";
            this.cmdAbout.Size = new System.Drawing.Size(75, 23);
            this.cmdAbout.TabIndex = 9;
            this.cmdAbout.Text = "About";
            this.toolTip1.SetToolTip(this.cmdAbout, "Details about this application");
            this.cmdAbout.UseVisualStyleBackColor = true;
            this.cmdAbout.Click += new System.EventHandler(this.cmdAbout_Click);
            // 
            // cmdHelp
            // 
            this.cmdHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdHelp.Location = new System.Drawing.Point(93, 356);
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(75, 23);
            this.cmdHelp.TabIndex = 10;
            this.cmdHelp.Text = "Help!";
            this.toolTip1.SetToolTip(this.cmdHelp, "Instructions for use and comment\r\nabout the underlying structure");
            this.cmdHelp.UseVisualStyleBackColor = true;
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // LinkPathOptionsForm
            // 
            this.AcceptButton = this.cmdSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdExit;
            this.ClientSize = new System.Drawing.Size(504, 390);
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.cmdAbout);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.grpFileName);
            this.Controls.Add(this.cmdProcess);
            this.Controls.Add(this.cmdExit);
            this.Controls.Add(this.grpDataOptions);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LinkPathOptionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Realtime";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            this.grpDataOptions.ResumeLayout(false);
            this.grpDataOptions.PerformLayout();
            this.grpFileName.ResumeLayout(false);
            this.grpFileName.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion        

        private GroupBox grpDataOptions;
        private Button cmdExit;
        private Button cmdProcess;
        private GroupBox grpFileName;
        private Button cmdRVTFileBrowse;
        private TextBox txtRVTFileName;
        private ToolTip toolTip1;
        private Button cmdSave;
        private Button cmdAbout;
        private Button cmdHelp;
        private CheckBox chkDisplayDebugMessages;
        private CheckBox chkCommandLineMessages;
        private Label lblReplacePath;
        private TextBox txtFoundPath;
        private Label lblSearchPath;
        private TextBox txtSearchPath;
    }
}
