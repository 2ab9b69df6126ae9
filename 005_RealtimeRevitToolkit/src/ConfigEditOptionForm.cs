/*
 * Shows a dialog inside Revit for viewing and editing data-log settings that live in an INI config
 * file, whose own location is stored in a bootstrap INI file. The constructor builds the controls
 * and sets the caption. SetupFormTabView then follows the bootstrap to the config file and copies
 * its RevitDataLog section onto the controls. Changing the config path, by typing or browsing,
 * reloads those values through txtConfigFileName_TextChanged. Saving writes the path back into the
 * bootstrap when it differs from m_strConfigFileName, writes the four keys into the config, and
 * copies them into Globals; missing files show as red controls and error boxes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SimpleLogger;
using Realtime.Common.Resources;
using Realtime.Common.Toolkit;
using Realtime.Common.Forms;
using Realtime.Common.Resources.Enums;

namespace Realtime.Revit.Toolkit
{
	public class ConfigEditOptionForm: System.Windows.Forms.Form
	{
		

        #region Private MemberVariables

        /// <summary>
        /// The active Revit document captured at construction; it is only read when building the
        /// log file name shown beside the Log Results box.
        /// </summary>
        Autodesk.Revit.DB.Document m_doc;
	    
        #endregion	


        #region Constructor

        /// <summary>
        /// Needs a UI application with an active document, since the document is read straight from
        /// ActiveUIDocument. The config path is captured before SetupFormTabView fills the box, so
        /// it holds the box's designer text, which is empty. The first save therefore treats any
        /// path in the box as changed.
        /// </summary>
        public ConfigEditOptionForm(Autodesk.Revit.UI.UIApplication puiApp)
        {
            InitializeComponent();
            this.m_doc = puiApp.ActiveUIDocument.Document;
            this.SetupForm();
            this.m_strConfigFileName = this.txtConfigFileName.Text;
            SetupFormTabView();

            // The debug checkboxes start unchecked and hidden, so every debug MessageBox in this
            // class stays silent until a Ctrl double-click on the form reveals them.
            this.chkDisplayDebugMessages.Checked = false;
            this.chkCommandLineMessages.Checked = false;
            this.chkDisplayDebugMessages.Visible = false;
            this.chkCommandLineMessages.Visible = false;
        }

        #endregion

        #region SetupFormTabView Method
        /// <summary>
        /// Resolves settings in two hops: the bootstrap named by Globals.BootstrapFile gives the
        /// config path (section ConfigFileName, key Path), and that config's RevitDataLog section
        /// gives four values. A missing file at either hop paints its control red and leaves the
        /// local defaults on the form: logging on, no file name, no split, period month. Returns
        /// true in every case.
        /// </summary>
        private bool SetupFormTabView()
        {
            string strMsg = string.Empty;
            string strDllPath = Globals.BootstrapFile;

            string strDefaultConfigFileName = Path.Combine(Globals.FolderConfigUser, "Realtime.Toolkit.Config.ini");
            
            string strXmlConfigFileName = string.Empty;
            bool blnRevitDataLogOn = true;
            string strRevitDataLogFileName = string.Empty;
            bool blnRevitDataLogSplit = false;
            string strRevitDataLogSplitPeriod = "month";
            if (File.Exists(strDllPath))
            {
                if (this.chkDisplayDebugMessages.Checked) MessageBox.Show("lstrBootstrapFileNameFull = " + strDllPath);
                this.lblBootstrapFile.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
                // When the bootstrap lacks this key, the path falls back to
                // Realtime.Toolkit.Config.ini under Globals.FolderConfigUser.
                strXmlConfigFileName = new IniTools.IniFile(strDllPath, ";").GetValue("ConfigFileName", "Path", strDefaultConfigFileName);
                if (File.Exists(strXmlConfigFileName))
                {
                    if (this.chkDisplayDebugMessages.Checked) MessageBox.Show("lstrConfigFileNameFull = " + strXmlConfigFileName);
                    IniTools.IniFile myIni = new IniTools.IniFile(strXmlConfigFileName, ";");
                    this.txtConfigFileName.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);

                    //Get strRevitDataLogFileName
                    string lstrSection = "RevitDataLog";
                    string lstrKey = "RevitDataLogOn";
                    // Each read passes the current local value as the fallback, so an absent key
                    // keeps the default. Booleans go through StringTools in both directions, so
                    // the fallback text parses the same way as stored text.
                    blnRevitDataLogOn = StringTools.StringToBoolean(myIni.GetValue(lstrSection, lstrKey, StringTools.BooleanToString(blnRevitDataLogOn)));
                    lstrKey = "RevitDataLogFileName";
                    strRevitDataLogFileName = myIni.GetValue(lstrSection, lstrKey, strRevitDataLogFileName);
                    lstrKey = "RevitDataLogSplit";
                    blnRevitDataLogSplit = StringTools.StringToBoolean(myIni.GetValue(lstrSection, lstrKey, StringTools.BooleanToString(blnRevitDataLogSplit)));
                    lstrKey = "RevitDataLogSplitPeriod";
                    strRevitDataLogSplitPeriod = myIni.GetValue(lstrSection, lstrKey, strRevitDataLogSplitPeriod);

                }
                else
                {
                    strMsg = ("Missing critical file: " + Environment.NewLine + strXmlConfigFileName);
                    this.txtConfigFileName.BackColor = System.Drawing.Color.Red;
                }
            }

            else
            {
                strMsg = "Missing critical file: " + Environment.NewLine + strDllPath;
                this.lblBootstrapFile.BackColor = System.Drawing.Color.Red;
            }

            // Controls are filled even after a missing file, so the defaults are shown on failure.
            // When the text actually changes, setting txtConfigFileName.Text raises
            // txtConfigFileName_TextChanged, which reads the config file a second time.
            this.lblBootstrapFile.Text = strDllPath;
            this.txtConfigFileName.Text = strXmlConfigFileName;
            // Setting Checked raises chkRevitDataLogOn_CheckedChanged only when the value changes.
            // The two lines below apply the same enabling directly, so a false value still
            // disables the file box, which the designer leaves enabled.
            this.chkRevitDataLogOn.Checked= blnRevitDataLogOn;
            this.txtRevitDataLogFileName.Text = strRevitDataLogFileName;
            this.txtRevitDataLogFileName.Enabled = this.chkRevitDataLogOn.Checked;
            this.cmdRevitDataLogBrowse.Enabled = chkRevitDataLogOn.Checked;
            this.chkRevitDataLogSplit.Checked = blnRevitDataLogSplit;

            // The ref index starts at -1, and its result is not read afterwards.
            int lintItemIndex = -1;
            UtilityLibrary.ComboSetToFoundText(this.cboRevitDataLogSplitPeriod, strRevitDataLogSplitPeriod, true, ref lintItemIndex);
            
            // Only a missing bootstrap or config file sets strMsg, so the error box appears once,
            // after all controls are filled, with instructions for restoring the files.
            if (strMsg != string.Empty)
            {
                
                strMsg = strMsg + Environment.NewLine + Environment.NewLine + "Restore default files from:" + Environment.NewLine;
                strMsg = strMsg + "C:\\ProgramData\\Autodesk\\ApplicationPlugins\\Realtime.Toolkit.bundle\\Contents\\Windows\\Config" + Environment.NewLine + "to:" + Environment.NewLine;
                strMsg = strMsg + "C:\\Users\\<USER NAME>\\AppData\\Roaming\\RealtimeInternational\\Toolkit\\Config";

                MessageBox.Show(strMsg, "Error", System.Windows.Forms.MessageBoxButtons.OK);
            }
            return true;

        }

        #endregion 

        #region FileBrowseClick method
        /// <summary>
        /// Returns the file the user picks. It returns pstrFileNameFull unchanged when the dialog
        /// is cancelled, yields an empty name, or throws; a thrown exception is logged. An existing
        /// input file seeds the dialog's folder and name. Otherwise the dialog starts in the home
        /// folder, e.g. an input of "" opens there with Realtime.Toolkit.DataLog.csv.
        /// </summary>
        private string FileBrowseClick(string pstrFileNameFull, string pstrFilter)
        {
            string lstrFileNameFull = pstrFileNameFull;
            string lstrInitialFileName = string.Empty;
            string lstrInitialDirectory = string.Empty;
            if (this.chkDisplayDebugMessages.Checked) MessageBox.Show("FileBrowseClick.pstrFileNameFull = " + pstrFileNameFull);
            try
            {
                if (File.Exists(pstrFileNameFull))
                {
                    lstrInitialFileName = Path.GetFileName(pstrFileNameFull);
                    lstrInitialDirectory = Path.GetDirectoryName(pstrFileNameFull);
                }
                else
                {
                    //NOTE: Default initial file name
                    lstrInitialFileName = "Realtime.Toolkit.DataLog.csv";
                    lstrInitialDirectory = FileTools.GetMyHomeDir();
                }

                OpenFileDialog ObjFileDialog = new OpenFileDialog();
                ObjFileDialog.Filter = pstrFilter;
                ObjFileDialog.Multiselect = false;
                ObjFileDialog.InitialDirectory = lstrInitialDirectory + "\\";
                ObjFileDialog.FileName = lstrInitialFileName;
                SendKeys.Send("{HOME}");

                if (ObjFileDialog.ShowDialog() == DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(ObjFileDialog.FileName))
                    {
                        lstrFileNameFull = ObjFileDialog.FileName;
                    }
                }
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex, true, 0);
            }

            return lstrFileNameFull;
        }
        #endregion

        #region SetupForm Method
		/// <summary>
		/// Sets the caption from AssemblyInfo. A failure is logged and reported as false, and the
		/// constructor does not check the result.
		/// </summary>
		private bool SetupForm()
		{
            bool lblnReturn = true;
			try
			{
			    this.Text = AssemblyInfo.GetFormTitle("Config");
            }
			catch (Exception ex)
			{
                SimpleLog.Log(ex, true, 0);
                lblnReturn = false;
			}
            return lblnReturn;
        }
        #endregion


		#region Dispose / Finalise 

		/// <summary>
		/// components owns the tooltip created in InitializeComponent, so disposing it releases the
		/// tooltip together with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigEditOptionForm));
            this.chkCommandLineMessages = new System.Windows.Forms.CheckBox();
            this.chkDisplayDebugMessages = new System.Windows.Forms.CheckBox();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.grpConfigFileName = new System.Windows.Forms.GroupBox();
            this.cmdConfigFileBrowse = new System.Windows.Forms.Button();
            this.txtConfigFileName = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdSave = new System.Windows.Forms.Button();
            this.cmdHelp = new System.Windows.Forms.Button();
            this.cmdViewData = new System.Windows.Forms.Button();
            this.chkLogResults = new System.Windows.Forms.CheckBox();
            this.grpFileType = new System.Windows.Forms.GroupBox();
            this.lblBootstrapFile = new System.Windows.Forms.Label();
            this.grpConfigSettings = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabRevitDataLog = new System.Windows.Forms.TabPage();
            this.txtSplitFileNameHint = new System.Windows.Forms.TextBox();
            this.lblSplitFileNameHint = new System.Windows.Forms.Label();
            this.lblRevitDataLogFileName = new System.Windows.Forms.Label();
            this.cboRevitDataLogSplitPeriod = new System.Windows.Forms.ComboBox();
            this.txtRevitDataLogFileName = new System.Windows.Forms.TextBox();
            this.cmdRevitDataLogBrowse = new System.Windows.Forms.Button();
            this.chkRevitDataLogSplit = new System.Windows.Forms.CheckBox();
            this.chkRevitDataLogOn = new System.Windows.Forms.CheckBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.button1 = new System.Windows.Forms.Button();
            this.grpConfigFileName.SuspendLayout();
            this.grpFileType.SuspendLayout();
            this.grpConfigSettings.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabRevitDataLog.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkCommandLineMessages
            // 
            this.chkCommandLineMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkCommandLineMessages.AutoSize = true;
            this.chkCommandLineMessages.BackColor = System.Drawing.Color.Yellow;
            this.chkCommandLineMessages.Location = new System.Drawing.Point(198, 506);
            this.chkCommandLineMessages.Name = "chkCommandLineMessages";
            this.chkCommandLineMessages.Size = new System.Drawing.Size(124, 17);
            this.chkCommandLineMessages.TabIndex = 7;
            this.chkCommandLineMessages.Text = "Command Line Msgs";
            this.chkCommandLineMessages.UseVisualStyleBackColor = false;
            this.chkCommandLineMessages.Visible = false;
            // 
            // chkDisplayDebugMessages
            // 
            this.chkDisplayDebugMessages.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkDisplayDebugMessages.AutoSize = true;
            this.chkDisplayDebugMessages.BackColor = System.Drawing.Color.Yellow;
            this.chkDisplayDebugMessages.Location = new System.Drawing.Point(106, 506);
            this.chkDisplayDebugMessages.Name = "chkDisplayDebugMessages";
            this.chkDisplayDebugMessages.Size = new System.Drawing.Size(86, 17);
            this.chkDisplayDebugMessages.TabIndex = 8;
            this.chkDisplayDebugMessages.Text = "Debug Msgs";
            this.chkDisplayDebugMessages.UseVisualStyleBackColor = false;
            this.chkDisplayDebugMessages.Visible = false;
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(666, 503);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "&Close";
            this.toolTip1.SetToolTip(this.cmdCancel, "Obvious");
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // grpConfigFileName
            // 
            this.grpConfigFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpConfigFileName.Controls.Add(this.cmdConfigFileBrowse);
            this.grpConfigFileName.Controls.Add(this.txtConfigFileName);
            this.grpConfigFileName.Location = new System.Drawing.Point(12, 65);
            this.grpConfigFileName.Name = "grpConfigFileName";
            this.grpConfigFileName.Size = new System.Drawing.Size(729, 71);
            this.grpConfigFileName.TabIndex = 1;
            this.grpConfigFileName.TabStop = false;
            this.grpConfigFileName.Text = "Configuration File Name/Location";
            // 
            // cmdConfigFileBrowse
            // 
            this.cmdConfigFileBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdConfigFileBrowse.Location = new System.Drawing.Point(700, 17);
            this.cmdConfigFileBrowse.Name = "cmdConfigFileBrowse";
            this.cmdConfigFileBrowse.Size = new System.Drawing.Size(23, 23);
            this.cmdConfigFileBrowse.TabIndex = 3;
            this.cmdConfigFileBrowse.Text = "...";
            this.cmdConfigFileBrowse.UseVisualStyleBackColor = true;
            this.cmdConfigFileBrowse.Click += new System.EventHandler(this.cmdConfigFileBrowse_Click);
            // 
            // txtConfigFileName
            // 
            this.txtConfigFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtConfigFileName.Location = new System.Drawing.Point(12, 19);
            this.txtConfigFileName.Name = "txtConfigFileName";
            this.txtConfigFileName.Size = new System.Drawing.Size(682, 20);
            this.txtConfigFileName.TabIndex = 2;
            this.txtConfigFileName.TextChanged += new System.EventHandler(this.txtConfigFileName_TextChanged);
            // 
            // cmdSave
            // 
            this.cmdSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdSave.CausesValidation = false;
            this.cmdSave.Location = new System.Drawing.Point(504, 503);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(75, 23);
            this.cmdSave.TabIndex = 4;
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
            this.cmdHelp.TabIndex = 6;
            this.cmdHelp.Text = "&Help!";
            this.toolTip1.SetToolTip(this.cmdHelp, "Instructions for use and comment\r\nabout the underlying structure");
            this.cmdHelp.UseVisualStyleBackColor = false;
            this.cmdHelp.Visible = false;
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // cmdViewData
            // 
            this.cmdViewData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdViewData.CausesValidation = false;
            this.cmdViewData.Location = new System.Drawing.Point(585, 503);
            this.cmdViewData.Name = "cmdViewData";
            this.cmdViewData.Size = new System.Drawing.Size(75, 23);
            this.cmdViewData.TabIndex = 3;
            this.cmdViewData.Text = "&View Data";
            this.toolTip1.SetToolTip(this.cmdViewData, "Display the selected Data Log File");
            this.cmdViewData.UseVisualStyleBackColor = true;
            this.cmdViewData.Click += new System.EventHandler(this.cmdViewData_Click);
            // 
            // chkLogResults
            // 
            this.chkLogResults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkLogResults.AutoSize = true;
            this.chkLogResults.BackColor = System.Drawing.Color.Yellow;
            this.chkLogResults.Location = new System.Drawing.Point(18, 506);
            this.chkLogResults.Name = "chkLogResults";
            this.chkLogResults.Size = new System.Drawing.Size(82, 17);
            this.chkLogResults.TabIndex = 9;
            this.chkLogResults.Text = "Log Results";
            this.chkLogResults.UseVisualStyleBackColor = false;
            this.chkLogResults.Visible = false;
            this.chkLogResults.CheckedChanged += new System.EventHandler(this.chkLogResults_CheckedChanged);
            // 
            // grpFileType
            // 
            this.grpFileType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFileType.Controls.Add(this.lblBootstrapFile);
            this.grpFileType.Location = new System.Drawing.Point(12, 12);
            this.grpFileType.Margin = new System.Windows.Forms.Padding(2);
            this.grpFileType.Name = "grpFileType";
            this.grpFileType.Padding = new System.Windows.Forms.Padding(2);
            this.grpFileType.Size = new System.Drawing.Size(729, 48);
            this.grpFileType.TabIndex = 0;
            this.grpFileType.TabStop = false;
            this.grpFileType.Text = "Configuration Bootstrap File";
            // 
            // lblBootstrapFile
            // 
            this.lblBootstrapFile.AutoSize = true;
            this.lblBootstrapFile.Location = new System.Drawing.Point(8, 21);
            this.lblBootstrapFile.Name = "lblBootstrapFile";
            this.lblBootstrapFile.Size = new System.Drawing.Size(68, 13);
            this.lblBootstrapFile.TabIndex = 0;
            this.lblBootstrapFile.Text = "BootstrapFile";
            // 
            // grpConfigSettings
            // 
            this.grpConfigSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpConfigSettings.Controls.Add(this.tabControl1);
            this.grpConfigSettings.Controls.Add(this.button1);
            this.grpConfigSettings.Location = new System.Drawing.Point(12, 142);
            this.grpConfigSettings.Name = "grpConfigSettings";
            this.grpConfigSettings.Size = new System.Drawing.Size(729, 355);
            this.grpConfigSettings.TabIndex = 10;
            this.grpConfigSettings.TabStop = false;
            this.grpConfigSettings.Text = "Configuration Settings";
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabRevitDataLog);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(12, 19);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(711, 330);
            this.tabControl1.TabIndex = 14;
            // 
            // tabRevitDataLog
            // 
            this.tabRevitDataLog.Controls.Add(this.txtSplitFileNameHint);
            this.tabRevitDataLog.Controls.Add(this.lblSplitFileNameHint);
            this.tabRevitDataLog.Controls.Add(this.lblRevitDataLogFileName);
            this.tabRevitDataLog.Controls.Add(this.cboRevitDataLogSplitPeriod);
            this.tabRevitDataLog.Controls.Add(this.txtRevitDataLogFileName);
            this.tabRevitDataLog.Controls.Add(this.cmdRevitDataLogBrowse);
            this.tabRevitDataLog.Controls.Add(this.chkRevitDataLogSplit);
            this.tabRevitDataLog.Controls.Add(this.chkRevitDataLogOn);
            this.tabRevitDataLog.Location = new System.Drawing.Point(4, 22);
            this.tabRevitDataLog.Name = "tabRevitDataLog";
            this.tabRevitDataLog.Padding = new System.Windows.Forms.Padding(3);
            this.tabRevitDataLog.Size = new System.Drawing.Size(703, 304);
            this.tabRevitDataLog.TabIndex = 0;
            this.tabRevitDataLog.Text = "Revit Data Log";
            this.tabRevitDataLog.UseVisualStyleBackColor = true;
            // 
            // txtSplitFileNameHint
            // 
            this.txtSplitFileNameHint.BackColor = System.Drawing.Color.Red;
            this.txtSplitFileNameHint.ForeColor = System.Drawing.Color.Red;
            this.txtSplitFileNameHint.Location = new System.Drawing.Point(353, 60);
            this.txtSplitFileNameHint.Name = "txtSplitFileNameHint";
            this.txtSplitFileNameHint.ReadOnly = true;
            this.txtSplitFileNameHint.Size = new System.Drawing.Size(75, 20);
            this.txtSplitFileNameHint.TabIndex = 20;
            this.txtSplitFileNameHint.Visible = false;
            // 
            // lblSplitFileNameHint
            // 
            this.lblSplitFileNameHint.AutoSize = true;
            this.lblSplitFileNameHint.ForeColor = System.Drawing.Color.Red;
            this.lblSplitFileNameHint.Location = new System.Drawing.Point(207, 63);
            this.lblSplitFileNameHint.Name = "lblSplitFileNameHint";
            this.lblSplitFileNameHint.Size = new System.Drawing.Size(140, 13);
            this.lblSplitFileNameHint.TabIndex = 19;
            this.lblSplitFileNameHint.Text = "<FileName>_YearMonthDay";
            this.lblSplitFileNameHint.Visible = false;
            // 
            // lblRevitDataLogFileName
            // 
            this.lblRevitDataLogFileName.AutoSize = true;
            this.lblRevitDataLogFileName.Location = new System.Drawing.Point(6, 37);
            this.lblRevitDataLogFileName.Name = "lblRevitDataLogFileName";
            this.lblRevitDataLogFileName.Size = new System.Drawing.Size(70, 13);
            this.lblRevitDataLogFileName.TabIndex = 18;
            this.lblRevitDataLogFileName.Text = "Data Log File";
            // 
            // cboRevitDataLogSplitPeriod
            // 
            this.cboRevitDataLogSplitPeriod.BackColor = System.Drawing.Color.Red;
            this.cboRevitDataLogSplitPeriod.ForeColor = System.Drawing.Color.Red;
            this.cboRevitDataLogSplitPeriod.FormattingEnabled = true;
            this.cboRevitDataLogSplitPeriod.Items.AddRange(new object[] {
            "month",
            "year"});
            this.cboRevitDataLogSplitPeriod.Location = new System.Drawing.Point(126, 60);
            this.cboRevitDataLogSplitPeriod.Name = "cboRevitDataLogSplitPeriod";
            this.cboRevitDataLogSplitPeriod.Size = new System.Drawing.Size(75, 21);
            this.cboRevitDataLogSplitPeriod.TabIndex = 17;
            this.cboRevitDataLogSplitPeriod.Visible = false;
            // 
            // txtRevitDataLogFileName
            // 
            this.txtRevitDataLogFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRevitDataLogFileName.Location = new System.Drawing.Point(82, 34);
            this.txtRevitDataLogFileName.Name = "txtRevitDataLogFileName";
            this.txtRevitDataLogFileName.Size = new System.Drawing.Size(586, 20);
            this.txtRevitDataLogFileName.TabIndex = 16;
            this.txtRevitDataLogFileName.TextChanged += new System.EventHandler(this.txtRevitDataLogFileName_TextChanged);
            // 
            // cmdRevitDataLogBrowse
            // 
            this.cmdRevitDataLogBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdRevitDataLogBrowse.Location = new System.Drawing.Point(674, 32);
            this.cmdRevitDataLogBrowse.Name = "cmdRevitDataLogBrowse";
            this.cmdRevitDataLogBrowse.Size = new System.Drawing.Size(23, 23);
            this.cmdRevitDataLogBrowse.TabIndex = 15;
            this.cmdRevitDataLogBrowse.Text = "...";
            this.cmdRevitDataLogBrowse.UseVisualStyleBackColor = true;
            this.cmdRevitDataLogBrowse.Click += new System.EventHandler(this.cmdRevitDataLogBrowse_Click);
            // 
            // chkRevitDataLogSplit
            // 
            this.chkRevitDataLogSplit.AutoSize = true;
            this.chkRevitDataLogSplit.ForeColor = System.Drawing.Color.Red;
            this.chkRevitDataLogSplit.Location = new System.Drawing.Point(8, 62);
            this.chkRevitDataLogSplit.Name = "chkRevitDataLogSplit";
            this.chkRevitDataLogSplit.Size = new System.Drawing.Size(112, 17);
            this.chkRevitDataLogSplit.TabIndex = 14;
            this.chkRevitDataLogSplit.Text = "Split Data Log File";
            this.chkRevitDataLogSplit.UseVisualStyleBackColor = true;
            this.chkRevitDataLogSplit.Visible = false;
            this.chkRevitDataLogSplit.CheckedChanged += new System.EventHandler(this.chkRevitDataLogSplit_CheckedChanged);
            // 
            // chkRevitDataLogOn
            // 
            this.chkRevitDataLogOn.AutoSize = true;
            this.chkRevitDataLogOn.Location = new System.Drawing.Point(9, 13);
            this.chkRevitDataLogOn.Name = "chkRevitDataLogOn";
            this.chkRevitDataLogOn.Size = new System.Drawing.Size(127, 17);
            this.chkRevitDataLogOn.TabIndex = 13;
            this.chkRevitDataLogOn.Text = "Turn On Data Logger";
            this.chkRevitDataLogOn.UseVisualStyleBackColor = true;
            this.chkRevitDataLogOn.CheckedChanged += new System.EventHandler(this.chkRevitDataLogOn_CheckedChanged);
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(703, 304);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Future";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(1194, 166);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(23, 23);
            this.button1.TabIndex = 6;
            this.button1.Text = "...";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // ConfigEditOptionForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(752, 537);
            this.Controls.Add(this.grpConfigSettings);
            this.Controls.Add(this.cmdViewData);
            this.Controls.Add(this.chkCommandLineMessages);
            this.Controls.Add(this.chkDisplayDebugMessages);
            this.Controls.Add(this.grpFileType);
            this.Controls.Add(this.chkLogResults);
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.grpConfigFileName);
            this.Controls.Add(this.cmdCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(768, 576);
            this.Name = "ConfigEditOptionForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Realtime";
            this.toolTip1.SetToolTip(this, "Inspiration: Alex Sample");
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ConfigEditOptionForm_MouseDoubleClick);
            this.grpConfigFileName.ResumeLayout(false);
            this.grpConfigFileName.PerformLayout();
            this.grpFileType.ResumeLayout(false);
            this.grpFileType.PerformLayout();
            this.grpConfigSettings.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabRevitDataLog.ResumeLayout(false);
            this.tabRevitDataLog.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion

        #region Private MemberVariables

        private System.ComponentModel.IContainer components;
        private Button cmdCancel;
        private GroupBox grpConfigFileName;

        private ToolTip toolTip1;
        private Button cmdSave;
        private Button cmdHelp;
        private CheckBox chkDisplayDebugMessages;
        private CheckBox chkCommandLineMessages;
        private CheckBox chkLogResults;
        private GroupBox grpFileType;
        private Label lblBootstrapFile;
        /// <summary>
        /// The config path as last captured or saved. SaveIniClick compares the box against it to
        /// decide whether the bootstrap file must be rewritten.
        /// </summary>
        private string m_strConfigFileName = string.Empty;
        private Button cmdViewData;
        private GroupBox grpConfigSettings;
        private Button button1;
        private TabControl tabControl1;
        private TabPage tabRevitDataLog;
        private Label lblRevitDataLogFileName;
        private ComboBox cboRevitDataLogSplitPeriod;
        private TextBox txtRevitDataLogFileName;
        private Button cmdRevitDataLogBrowse;
        private CheckBox chkRevitDataLogSplit;
        private CheckBox chkRevitDataLogOn;
        private TabPage tabPage2;
        private Button cmdConfigFileBrowse;
        private TextBox txtConfigFileName;
        private Label lblSplitFileNameHint;
        private TextBox txtSplitFileNameHint;
        #endregion	

        #region Event Methods

        /// <summary>
        /// F1 on the form opens the reference help file, not the About box used by cmdHelp.
        /// </summary>
        private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpTools.HelpClick(Realtime.Common.Resources.Enums.HelpFileType.Reference);
        }

        #region cmdSave_Click
        private void cmdSave_Click(object sender, EventArgs e)
        {
            this.SaveIniClick(true);
        }
        #endregion

        #region SaveIniClick method
        /// <summary>
        /// Writes in this order: the config path into the bootstrap when it differs from
        /// m_strConfigFileName, then the four RevitDataLog keys into the config, then the same
        /// values into Globals for the running session. The INI writes happen only when the config
        /// file exists, but Globals and m_strConfigFileName are updated either way. An exception is
        /// logged and returns false, and when pblnShowSaveMsg is set the user sees "Settings NOT
        /// saved".
        /// </summary>
        private bool SaveIniClick(bool pblnShowSaveMsg)
        {
            bool lblnReturn = true;
            string lstrDllPath = Globals.BootstrapFile;
            string lstrConfigFileName = this.txtConfigFileName.Text;
            bool lblnRevitDataLog = chkRevitDataLogOn.Checked;
            string lstrRevitDataLogFileName = this.txtRevitDataLogFileName.Text;
            bool lblnRevitDataLogSplit = this.chkRevitDataLogSplit.Checked;
            string lstrRevitDataLogSplitPeriod = string.Empty;
            string lstrMsg;

            try
            {
                // SelectedIndex -1 means no selection, and SelectedItem would then be null, so in
                // that case the period is saved as an empty string.
                if (cboRevitDataLogSplitPeriod.SelectedIndex > -1)
                {
                    lstrRevitDataLogSplitPeriod = cboRevitDataLogSplitPeriod.SelectedItem.ToString();
                }
                if (File.Exists(lstrConfigFileName))
                {
                    // Example: with the baseline at path A, saving with B in the box writes B into
                    // the bootstrap. The assignment after the writes makes B the baseline, so a
                    // second save skips the bootstrap write.
                    if (lstrConfigFileName == this.m_strConfigFileName)
                    {
                        if (this.chkDisplayDebugMessages.Checked) MessageBox.Show("lstrConfigFileName == m_strConfigFileName - No Change: " + lstrConfigFileName);
                    }
                    else
                    {
                        // The bootstrap is edited only if it exists. Without it, the new path is
                        // still used for the key writes below, but it is not stored for later
                        // sessions.
                        if (File.Exists(lstrDllPath))
                        {
                            IniTools.IniEditKeyValue(lstrDllPath, "ConfigFileName", "Path", lstrConfigFileName);
                        }
                    }

                    if (File.Exists(lstrConfigFileName))
                    {
                        string lstrSection = "RevitDataLog";
                        string lstrKey = string.Empty;
                        string lstrValue = string.Empty;
                        
                        lstrKey = "RevitDataLogOn";
                        lstrValue = StringTools.BooleanToString(lblnRevitDataLog);
                        // Each key is written with its own IniEditKeyValue call, using the path
                        // read again from the box.
                        IniTools.IniEditKeyValue(this.txtConfigFileName.Text, lstrSection, lstrKey, lstrValue);

                        lstrKey = "RevitDataLogFileName";
                        lstrValue = lstrRevitDataLogFileName;
                        IniTools.IniEditKeyValue(this.txtConfigFileName.Text, lstrSection, lstrKey, lstrValue);

                        lstrKey = "RevitDataLogSplit";
                        lstrValue = StringTools.BooleanToString(lblnRevitDataLogSplit);
                        IniTools.IniEditKeyValue(this.txtConfigFileName.Text, lstrSection, lstrKey, lstrValue);

                        lstrKey = "RevitDataLogSplitPeriod";
                        lstrValue = lstrRevitDataLogSplitPeriod;
                        IniTools.IniEditKeyValue(this.txtConfigFileName.Text, lstrSection, lstrKey, lstrValue);
                    }

                }
                // Re-set Form Variables

                this.m_strConfigFileName = lstrConfigFileName;
                Globals.RevitDataLogOn = lblnRevitDataLog;
                Globals.RevitDataLogFileName = lstrRevitDataLogFileName;
                Globals.RevitDataLogSplit = lblnRevitDataLogSplit;
                Globals.RevitDataLogSplitPeriod = lstrRevitDataLogSplitPeriod;
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex, true, 0);
                lblnReturn = false;
            }
            lstrMsg = "Settings NOT saved";
            if (lblnReturn) lstrMsg = "Settings saved";
            if (pblnShowSaveMsg) MessageBox.Show(lstrMsg, "Realtime Toolkit");
            return lblnReturn;
        }
        #endregion

        #region Help method
        /// <summary>
        /// The designer hides this button; when it is made visible, it opens the About dialog.
        /// </summary>
        private void cmdHelp_Click(object sender, EventArgs e)
        {
            HelpTools.ShowAboutDialog();
        }
        #endregion 

        #region ConfigEditOptionForm_MouseDoubleClick
        /// <summary>
        /// ModifierKeys is compared for equality, so only Ctrl alone held during the double-click
        /// toggles the two debug checkboxes; Ctrl+Shift does not.
        /// </summary>
        private void ConfigEditOptionForm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (Control.ModifierKeys == Keys.Control)
            {//the control key was held when the form was dbl clicked... a little hidden gem here!
                UtilityLibrary.ToggleVisibility(this.chkDisplayDebugMessages);
                UtilityLibrary.ToggleVisibility(this.chkCommandLineMessages);
            }
        }
        #endregion

        /// <summary>
        /// The designer sets this button as the form's CancelButton, so Esc takes the same path as
        /// clicking Close.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Close();
            this.DialogResult = DialogResult.Cancel;
        }

        #region FolderBrowseClick method
        /// <summary>
        /// Returns the chosen folder, or an empty string when the dialog is cancelled. An empty
        /// starting folder is replaced by the user's Personal folder, and the dialog is shown with
        /// a zero owner handle.
        /// </summary>
        private string FolderBrowseClick(string pstrInitialDirectory)
        {
            string lstrFolder = string.Empty;

            string lstrInitialDirectory = pstrInitialDirectory;
            if (lstrInitialDirectory == string.Empty)
            {
                lstrInitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            FolderSelectDialog ObjFolderSelectDialog = new FolderSelectDialog();
            ObjFolderSelectDialog.Title = "Revit File Folder";
            ObjFolderSelectDialog.InitialDirectory = lstrInitialDirectory;

            if (ObjFolderSelectDialog.ShowDialog(System.IntPtr.Zero))
            {
                lstrFolder = ObjFolderSelectDialog.FileName;
            }

            return lstrFolder;
        }
        #endregion
        
        #region SaveClick method

        /// <summary>
        /// Saves the form's state through FormSerialisor to a per-form file. FileTools builds that
        /// file name from "Revit", the Revit version year and this form's Name. Returns true only
        /// when serialising succeeds.
        /// </summary>
        private bool SaveClick(bool pblnShowSaveMsg)
        {
            bool lblnReturn = false;
            string lstrFormName = this.Name;
            string lstrFormStateFileNameFull = FileTools.GetWinFormStateFileNameFull("Revit",
                                                                                     ApplicationInfo.GetVersionYear(),
                                                                                     lstrFormName);
            if (this.chkDisplayDebugMessages.Checked) MessageBox.Show("lstrFormName = " + lstrFormName + Environment.NewLine + "lstrFormSerialiseName = " + lstrFormStateFileNameFull);
            try
            {
                FormSerialisor.Serialise(this, lstrFormStateFileNameFull);
                if (pblnShowSaveMsg) MessageBox.Show("Settings saved", "Realtime Toolkit");
                lblnReturn = true;
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex, true, 0);
                lblnReturn = false;
            }
            return lblnReturn;
        }
        #endregion

        #region chkLogResults_CheckedChanged method
        /// <summary>
        /// The log file name is built from the active document on every toggle, including when
        /// unchecking. When checked, the caption becomes "Log File: " plus the name, cut by
        /// ShortenString to 50 so a long path stays readable on the checkbox.
        /// </summary>
        private void chkLogResults_CheckedChanged(object sender, EventArgs e)
        {
            string lstrLogFileName = UserLogTools.GetLogFileNameFull(this.m_doc, true, "FileUpgrade", "_", ".csv");
            if ((this.chkLogResults.CheckState == CheckState.Unchecked))
            {
                this.chkLogResults.Text = "Log Results";
            }
            else
            {
                //Stop log file text too long to display
                
                this.chkLogResults.Text = StringTools.ShortenString("Log File: " + lstrLogFileName,50);
            }
        }
        #endregion

        /// <summary>
        /// Runs on every keystroke as well as on programmatic changes. A partly typed path that
        /// does not exist turns the box red; the error box only appears when the box lacks focus.
        /// </summary>
        private void txtConfigFileName_TextChanged(object sender, EventArgs e)
        {
            // Split defaults to true here but to false in SetupFormTabView. A config without a
            // RevitDataLogSplit key therefore loads split off at startup but split on after the
            // path is edited.
            string strMsg = string.Empty;
            string strConfigFileName = txtConfigFileName.Text;
            bool blnRevitDataLogOn = true;
            string strRevitDataLogFileName = string.Empty;
            bool blnRevitDataLogSplit = true;
            string strRevitDataLogSplitPeriod = "month";
            if (File.Exists(strConfigFileName))
            {
                IniTools.IniFile myIni = new IniTools.IniFile(strConfigFileName, ";");
                this.txtConfigFileName.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);


                //Set values
                string lstrSection = "RevitDataLog";
                string lstrKey = "RevitDataLogOn";
                blnRevitDataLogOn = StringTools.StringToBoolean(myIni.GetValue(lstrSection, lstrKey, StringTools.BooleanToString(blnRevitDataLogOn)));
                lstrKey = "RevitDataLogFileName";
                strRevitDataLogFileName = myIni.GetValue(lstrSection, lstrKey, strRevitDataLogFileName);
                lstrKey = "RevitDataLogSplit";
                blnRevitDataLogSplit = StringTools.StringToBoolean(myIni.GetValue(lstrSection, lstrKey, StringTools.BooleanToString(blnRevitDataLogSplit)));
                lstrKey = "RevitDataLogSplitPeriod";
                strRevitDataLogSplitPeriod = myIni.GetValue(lstrSection, lstrKey, strRevitDataLogSplitPeriod);


                //Put on form	
                this.chkRevitDataLogOn.Checked = blnRevitDataLogOn;
                this.txtRevitDataLogFileName.Text = strRevitDataLogFileName;
                this.chkRevitDataLogSplit.Checked = blnRevitDataLogSplit;
               
                int lintItemIndex = -1;
                UtilityLibrary.ComboSetToFoundText(cboRevitDataLogSplitPeriod, strRevitDataLogSplitPeriod, true, ref lintItemIndex);
                this.txtConfigFileName.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
            }
            else
            {
                strMsg = "Missing critical file: " + Environment.NewLine + strConfigFileName;
                this.txtConfigFileName.BackColor = System.Drawing.Color.Red;
            }
            // The tooltip carries the full path, which may be wider than the box.
            this.toolTip1.SetToolTip(this.txtConfigFileName, this.txtConfigFileName.Text);

            // When SetupFormTabView puts a missing config path in the box before the form is
            // shown, the box is not focused. In that case this message appears as well as the
            // setup message.
            if (strMsg != string.Empty && !this.txtConfigFileName.Focused)
            {
                strMsg = strMsg + Environment.NewLine + Environment.NewLine + "Restore default files from the /Config/Backup folder";
                MessageBox.Show(strMsg, "Error", System.Windows.Forms.MessageBoxButtons.OK);
            }
        }

        #region ViewDataClick method
        /// <summary>
        /// Launches the file through Process.Start when it exists. If it is missing, or starting it
        /// throws, a single error box lists what to check, with the exception message appended in
        /// the failure case.
        /// </summary>
        private void ViewDataClick(string pstrFileNameFull)
        {
            if (this.chkDisplayDebugMessages.Checked) MessageBox.Show("pstrFileNameFull = " + pstrFileNameFull); 
            string lstrCriticalFileMissingMsg = "Critical file missing: " + pstrFileNameFull + Environment.NewLine + "Please confirm:" + Environment.NewLine + "1. Configuration file location" + Environment.NewLine + "2. Data collection is turned on" + Environment.NewLine + Environment.NewLine + "support@toolkit.example";
            string lstrRetMsg = string.Empty;
            try
            {
                if (File.Exists(pstrFileNameFull))
                {
                    System.Diagnostics.Process ObjProc = new System.Diagnostics.Process();
                    ObjProc.StartInfo.FileName = pstrFileNameFull;
                    ObjProc.Start();
                }
                else
                {
                    lstrRetMsg = lstrCriticalFileMissingMsg;
                    if (this.chkDisplayDebugMessages.Checked) MessageBox.Show("Critical file missing: " + pstrFileNameFull);
                }
            }
            catch (Exception ex)
            {
                SimpleLog.Log(ex, true, 0);
                lstrRetMsg = lstrCriticalFileMissingMsg + Environment.NewLine + ex.Message;
            }
            if (lstrRetMsg != string.Empty)
            {
                MessageBox.Show(lstrRetMsg, "Error");
            }
            return;

        }
        #endregion

        #region cmdViewData_Click method
        /// <summary>
        /// Uses the path currently in the box, which may differ from the saved setting until Save
        /// is pressed.
        /// </summary>
        private void cmdViewData_Click(object sender, EventArgs e)
        {
                string lstrFileNameFull = this.txtRevitDataLogFileName.Text;
                if (this.chkDisplayDebugMessages.Checked) MessageBox.Show("cmdViewData.m_strRevitDataLogFileName: " + lstrFileNameFull);
                ViewDataClick(lstrFileNameFull);
        }
        #endregion

        #region CmdRevitDataLogBrowse_Click
        private void cmdRevitDataLogBrowse_Click(object sender, EventArgs e)
        {
            this.RevitDataLogBrowseClick();
        }

        /// <summary>
        /// Takes the browse result only if that file exists, so a cancelled browse leaves the box
        /// as it was. Nothing is written to the config until Save.
        /// </summary>
        private void RevitDataLogBrowseClick()
        {
            string lstrInitialFileNameFull = this.txtRevitDataLogFileName.Text;
            string lstrFileNameFull = this.FileBrowseClick(lstrInitialFileNameFull, "Excel files (*.csv)|*.csv");
            if(File.Exists(lstrFileNameFull))
            {
                this.txtRevitDataLogFileName.Text = lstrFileNameFull;
                this.txtRevitDataLogFileName.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
            }
                
        }
        #endregion

        #region chkRevitDataLogSplit method
        private void chkRevitDataLogSplit_CheckedChanged(object sender, EventArgs e)
        {
            return;
        }
        #endregion 

        #region cmdConfigFileBrowse_Click
        private void cmdConfigFileBrowse_Click(object sender, EventArgs e)
        {
            this.ConfigFileBrowseClick();
        }

        /// <summary>
        /// Uses the same acceptance rule as the data log browse. A new path assigned here raises
        /// txtConfigFileName_TextChanged, which reloads the RevitDataLog values from the chosen
        /// file.
        /// </summary>
        private void ConfigFileBrowseClick()
        {
            string lstrInitialFileNameFull = txtConfigFileName.Text;
            string lstrFileNameFull = this.FileBrowseClick(lstrInitialFileNameFull, "INI files (*.ini)|*.ini");
            if (File.Exists(lstrFileNameFull))
            {
                this.txtConfigFileName.Text = lstrFileNameFull;
                this.txtConfigFileName.BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Control);
            }

        }
        #endregion 

        /// <summary>
        /// Keeps the data log file box and its browse button usable only while logging is turned
        /// on.
        /// </summary>
        private void chkRevitDataLogOn_CheckedChanged(object sender, EventArgs e)
        {
            this.txtRevitDataLogFileName.Enabled = this.chkRevitDataLogOn.Checked;
            this.cmdRevitDataLogBrowse.Enabled = chkRevitDataLogOn.Checked;
        }

        /// <summary>
        /// Refreshes the tooltip so the full data log path can be read when it is wider than the
        /// box.
        /// </summary>
        private void txtRevitDataLogFileName_TextChanged(object sender, EventArgs e)
        {
            this.toolTip1.SetToolTip(this.txtRevitDataLogFileName, this.txtRevitDataLogFileName.Text);
            return;
        }
        #endregion

    }

}
