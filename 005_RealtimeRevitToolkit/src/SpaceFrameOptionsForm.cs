/*
 * Shows a dialog where the user picks a space frame XML file, saves settings against it and
 * confirms processing. The constructor loads the last settings file name through SettingsTools,
 * writes those settings straight back, and shows the name only if the file still exists. Save and
 * Process both go through SaveClick, which accepts nothing but an existing file. Process then
 * closes the dialog with OK, and Close cancels it. The static getXMLFileName opens a file dialog
 * that starts from the last settings file and stores the chosen name in user settings.
 */
namespace Realtime.Revit.Toolkit
{
    using Realtime.Common.Resources;
    using Realtime.Common.Toolkit;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    public class SpaceFrameOptionsForm : Form
    {
        #region private variable declarations
        // Fields
        private IContainer components;
        private GroupBox grpErrorMarkerOptions;
        private Label label3;
        private ComboBox cboMinAngle;
        private Label lblMinSize;
        /// <summary>
        /// Filled at run time by fillViewScaleCombo, because its item list depends on the unit
        /// system and on the last used scale.
        /// </summary>
        private ComboBox cboDetailViewScale;
        private CheckBox chkMinimumDelete;
        private CheckBox chkMinimumMark;
        private Button cmdExit;
        private Button cmdProcessXML;
        private GroupBox grpXMLFileName;
        private Button cmdXMLFileBrowse;
        /// <summary>
        /// Holds the path that SaveClick checks; a name that does not exist on disk blocks both
        /// Save and Process.
        /// </summary>
        private TextBox txtXMLFileName;
        private CheckBox chkRevitLayerSkip;
        private ToolTip toolTip1;
        private CheckBox chkZeroMark;
        private Button cmdSave;
        private Label label1;
        private TextBox txtViewNamePrefix;
        private Label label4;
        private TextBox txtMarkerRadiusZero;
        private CheckBox chkMarkVPFrameScale;
        private CheckBox chkFixNonOrthoLines;
        private Button cmdAnalyse;
        private Button cmdAbout;
        private Button cmdHelp;
        private RadioButton optUSAUnits;
        private RadioButton optMetricUnits;
        private Label lblScalePrefixUSAUnits;
        private Label label2;
        private GroupBox grpUnits;
        private Label lblScalePrefixMetricUnits;
        private Label label5;
        #endregion
        #region constructor
        // Methods
        public SpaceFrameOptionsForm()
        {
            this.InitializeComponent();

            // Filled through the ref argument of SettingsGetXML with the last settings file name.
            string fileName = String.Empty;

            // Set Form title as determined by CopyMetaData
            this.Text = AssemblyInfo.GetFormTitle("Space Framer");

            // get saved propertes from last settings file used
            SettingsTools.SettingsGetXML(ref fileName);

            // The metric flag is read after settings are loaded and before they are saved, then
            // written back at the end of the constructor to set both unit radio buttons.
            bool blnMetricUnits = optMetricUnits.Checked;
            // store those settings in current settings structure and save the settings
            SettingsTools.SettingsSaveXML(fileName);

            // if a saved file name is returned, set the file name in the GUI for user to see
            if (File.Exists(fileName))
            {
                // The name is shown only when the file still exists on disk. Otherwise the box is
                // cleared, so SaveClick will refuse to save until the user browses to a file.
                this.txtXMLFileName.Text = fileName;
            }
            else
            {
                this.txtXMLFileName.Text = String.Empty;
            }

            // Ensure Last used settings for Metric Units
            optMetricUnits.Checked = blnMetricUnits;
            optUSAUnits.Checked = UtilityLibrary.BooleanReverse(blnMetricUnits);
        }
        #endregion
        #region METHODS
        /// <summary>
        /// Sets the scale prefix label first, then rebuilds the view scale list for the same unit
        /// system and last used scale.
        /// </summary>
        private void setUnitSelection(bool pblnMetricUnits, int pintLastUsedViewScale)
        {
            // set form units labels
            this.setUnitsLabel(pblnMetricUnits);
            // set view scale options
            this.fillViewScaleCombo(pblnMetricUnits, pintLastUsedViewScale);
        }
        //Determine if default view scale list item needs to be added on top of the standard list based on last use
        private Boolean IsViewScaleItemStandard(Boolean pblnMetricUnits, int pintLastUsedViewScale)
        {
            // format string
            string defaultItem = "0";
            // The custom format "0" gives whole digits with no group separator, so 1920 becomes
            // "1920" and can match the case labels below.
            string strLastUsedViewScale = pintLastUsedViewScale.ToString(defaultItem);
            // Metric lists round scales. For example, a last used value of 48 is not standard here
            // and returns false.
            if (pblnMetricUnits == true)
            {
                switch (strLastUsedViewScale)
                {
                    case "1":
                    case "2":
                    case "5":
                    case "10":
                    case "20":
                    case "25":
                    case "50":
                    case "100":
                    case "200":
                    case "500":
                    case "1000":
                    case "2000":
                    case "5000":
                        return true;
                    default:
                        return false;
                }
            }
            else
            {
                // USA values such as 48 or 96 are standard here, so the same 48 returns true under
                // USA units.
                switch (strLastUsedViewScale)
                {
                    case "1":
                    case "2":
                    case "6":
                    case "12":
                    case "24":
                    case "48":
                    case "96":
                    case "192":
                    case "480":
                    case "960":
                    case "1920":
                    case "4800":
                        return true;
                    default:
                        return false;
                }
            }
        }
        /// <summary>
        /// The list is built in two parts. A last used scale that is not standard goes first, then
        /// the standard values follow. For metric with a last value of 75, the items are "75", "1",
        /// "2", … "5000". These lists must match the ones in IsViewScaleItemStandard, or a value
        /// could be listed twice or left out.
        /// </summary>
        private void fillViewScaleCombo(bool pblnMetricUnits, int pintLastUsedViewScale)
        {
            // first clear the combo
            this.cboDetailViewScale.Items.Clear();
            // string return value
            string newItem = String.Empty;
            // Uses the same "0" format as IsViewScaleItemStandard, so the added item and the text
            // searched for below are identical.
            string viewScaleFormat = "0";
            // per last use, is this item standard
            if (IsViewScaleItemStandard(pblnMetricUnits, pintLastUsedViewScale) != true)
            {
                // need to add to the combo box list options
                newItem = pintLastUsedViewScale.ToString(viewScaleFormat);
                // add to combo box, above the standard options in the list
                this.cboDetailViewScale.Items.Add(newItem);
            }
            // Add View Scale options based on units
            if (pblnMetricUnits == true)
            {
                this.cboDetailViewScale.Items.Add("1");
                this.cboDetailViewScale.Items.Add("2");
                this.cboDetailViewScale.Items.Add("5");
                this.cboDetailViewScale.Items.Add("10");
                this.cboDetailViewScale.Items.Add("20");
                this.cboDetailViewScale.Items.Add("25");
                this.cboDetailViewScale.Items.Add("50");
                this.cboDetailViewScale.Items.Add("100");
                this.cboDetailViewScale.Items.Add("200");
                this.cboDetailViewScale.Items.Add("500");
                this.cboDetailViewScale.Items.Add("1000");
                this.cboDetailViewScale.Items.Add("2000");
                this.cboDetailViewScale.Items.Add("5000");
            }
            else
            {
                this.cboDetailViewScale.Items.Add("1");
                this.cboDetailViewScale.Items.Add("2");
                this.cboDetailViewScale.Items.Add("6");
                this.cboDetailViewScale.Items.Add("12");
                this.cboDetailViewScale.Items.Add("24");
                this.cboDetailViewScale.Items.Add("48");
                this.cboDetailViewScale.Items.Add("96");
                this.cboDetailViewScale.Items.Add("192");
                this.cboDetailViewScale.Items.Add("480");
                this.cboDetailViewScale.Items.Add("960");
                this.cboDetailViewScale.Items.Add("1920");
                this.cboDetailViewScale.Items.Add("4800");
            }
            // The index starts at -1 and is passed by ref to the helper, which searches the
            // rebuilt list for the last used scale text.
            int intLastSelectIndex = -1;
            UtilityLibrary.ComboSetToFoundText(this.cboDetailViewScale, pintLastUsedViewScale.ToString(viewScaleFormat), true, ref intLastSelectIndex);
        }
        private void setUnitsLabel(bool pblnMetricUnits)
        {
            // changes the label left of the View Scale depending on the units in the drawing
            this.lblScalePrefixMetricUnits.Visible = pblnMetricUnits;
            // Both prefix labels sit at the same point (6,22). Their visibility decides whether "1
            // :" or "1\" =" appears left of the scale box.
            this.lblScalePrefixUSAUnits.Visible = UtilityLibrary.BooleanReverse(pblnMetricUnits);
        }
        #endregion
        #region commands
        private void cmdExit_Click(object sender, EventArgs e)
        {
            this.Close();
            // The designer already gives this button DialogResult.Cancel, so a caller of
            // ShowDialog sees Cancel either way.
            this.DialogResult = DialogResult.Cancel;
        }
        private void cmdXMLFileBrowse_Click(object sender, EventArgs e)
        {
            XMLFileBrowseClick();
        }
        private void cmdSave_Click(object sender, EventArgs e)
        {
            SaveClick(true);
        }
        /// <summary>
        /// Saves without a confirmation message and closes with OK only when the file name is
        /// valid.
        /// </summary>
        private void cmdProcessXML_Click(object sender, EventArgs e)
        {
            ProcessXMLClick();
        }
        private void cmdAnalyse_Click(object sender, EventArgs e)
        {
            MessageBox.Show("Analyse This: Coming Soon");
        }
        private void cmdAbout_Click(object sender, EventArgs e)
        {
            HelpTools.ShowAboutDialog();
        }
        private void cmdHelp_Click(object sender, EventArgs e)
        {
            // The Help button opens the admin help type, while F1 in OnHelpRequested opens the
            // plain SpaceFrame help type.
            HelpTools.HelpClick(Common.Resources.Enums.HelpFileType.SpaceFrameAdmin);
        }
        private void optMetricUnits_CheckedChanged(object sender, EventArgs e)
        {
        }
        private void optUSAUnits_CheckedChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// An empty result means the dialog was cancelled, so the text box keeps its current name.
        /// </summary>
        private void XMLFileBrowseClick()
        {
            string fileName = getXMLFileName();
            if (fileName != String.Empty)
            {
                this.txtXMLFileName.Text = fileName;
            }
        }
        /// <summary>
        /// Static, so it can be called without an instance of this form.
        /// </summary>
        public static string getXMLFileName()
        {
            // Open a File Dialog and return the found file name
            System.Windows.Forms.OpenFileDialog fileDlg = new OpenFileDialog();

            // With CheckFileExists set, the dialog itself rejects names that do not exist, so an
            // OK result always names an existing file.
            fileDlg.CheckFileExists = true;
            fileDlg.AddExtension = true;
            fileDlg.DefaultExt = "XML";
            fileDlg.Filter = "Space Frame XML Files (*.XML)|*.XML";
            fileDlg.Multiselect = false;
            fileDlg.Title = "Select an XML file";
            // get the last settings file used
            string lastSettingsFileName = string.Empty;
            // The dialog starts in the folder of the last settings file, with that file
            // preselected, when the file still exists.
            SettingsTools.SettingsGetXML(ref lastSettingsFileName);
            // set the file dialogue initial filename
            if (File.Exists(lastSettingsFileName))
            {
                fileDlg.InitialDirectory = Path.GetDirectoryName(lastSettingsFileName);
                fileDlg.FileName = lastSettingsFileName;
            }
            else
            {
                // default to the My Computer folder
                string myComputerPath = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
                fileDlg.InitialDirectory = myComputerPath;
                fileDlg.FileName = string.Empty;
            }
            string retVal = string.Empty;
            // A name is returned and recorded only when the user confirms with OK; cancelling
            // returns an empty string.
            if (fileDlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    retVal = fileDlg.FileName;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(UtilityLibrary.ErrorMessage(ex, (MethodBase.GetCurrentMethod()).Name.ToString(), "db.Filename.ToString()"), "Error");
                }
                finally
                {
                    // Runs even after the error message, but writes LastUsedXMLFileName and saves
                    // user settings only when a name was obtained.
                    if (retVal != string.Empty)
                    {
                        Properties.Settings.Default.LastUsedXMLFileName = retVal;
                        Properties.Settings.Default.Save();
                    }
                }
            }
            return retVal;
        }
        /// <summary>
        /// The designer gives the Process button DialogResult.OK, so clicking it would close the
        /// form. Setting None when the save fails keeps the dialog open for correction.
        /// </summary>
        private void ProcessXMLClick()
        {
            if (this.SaveClick(false))
            {
                this.Close();
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.None;
            }
        }
        /// <summary>
        /// Existence of the file named in the text box is the only check. The current settings are
        /// saved to that file first, then the name is stored in user properties. The returned flag
        /// lets ProcessXMLClick decide whether to close.
        /// </summary>
        private bool SaveClick(bool pblnShowSaveMsg)
        {
            // Determine if settings can be saved to GUI
            string filenameXML = this.txtXMLFileName.Text;
            // validate XML file name
            if (File.Exists(filenameXML))
            {
                // updates current settings
                SettingsTools.SettingsSaveXML(filenameXML);
                // store settings to user properties
                SettingsTools.PropertiesSetXML(filenameXML);
                // Only the Save button passes true, so Process closes without an extra message
                // box.
                if (pblnShowSaveMsg)
                {
                    MessageBox.Show("Settings saved");
                }
                return true;
            }
            else
            {
                // An empty box also ends up here, because File.Exists is false for an empty path.
                MessageBox.Show("XML filename is not valid");
                return false;
            }
        }

        #endregion

        /// <summary>
        /// The view name prefix box is editable only while minimum size marking is checked.
        /// </summary>
        private void chkMinimumMark_CheckedChanged(object sender, EventArgs e)
        {
            this.txtViewNamePrefix.Enabled = this.chkMinimumMark.Checked;
        }

        /// <summary>
        /// The zero-length marker radius is editable only while zero object marking is checked.
        /// </summary>
        private void chkZeroMark_CheckedChanged(object sender, EventArgs e)
        {
            this.txtMarkerRadiusZero.Enabled = this.chkZeroMark.Checked;
        }

        /// <summary>
        /// Pressing F1 anywhere on the form lands here through the HelpRequested event.
        /// </summary>
        private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpTools.HelpClick(Common.Resources.Enums.HelpFileType.SpaceFrame);
        }

        #region DISPOSE & INITIALIZE
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns toolTip1, so disposing the container releases the tooltip as well.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Most option controls are created with Visible set to false, so the
        /// visible form shows the option group's description label, the XML file group and the
        /// command buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpaceFrameOptionsForm));
            this.grpErrorMarkerOptions = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lblScalePrefixMetricUnits = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.grpUnits = new System.Windows.Forms.GroupBox();
            this.optMetricUnits = new System.Windows.Forms.RadioButton();
            this.optUSAUnits = new System.Windows.Forms.RadioButton();
            this.lblScalePrefixUSAUnits = new System.Windows.Forms.Label();
            this.chkFixNonOrthoLines = new System.Windows.Forms.CheckBox();
            this.chkMarkVPFrameScale = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtMarkerRadiusZero = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtViewNamePrefix = new System.Windows.Forms.TextBox();
            this.chkRevitLayerSkip = new System.Windows.Forms.CheckBox();
            this.chkZeroMark = new System.Windows.Forms.CheckBox();
            this.chkMinimumMark = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cboMinAngle = new System.Windows.Forms.ComboBox();
            this.lblMinSize = new System.Windows.Forms.Label();
            this.cboDetailViewScale = new System.Windows.Forms.ComboBox();
            this.chkMinimumDelete = new System.Windows.Forms.CheckBox();
            this.cmdExit = new System.Windows.Forms.Button();
            this.cmdProcessXML = new System.Windows.Forms.Button();
            this.grpXMLFileName = new System.Windows.Forms.GroupBox();
            this.cmdXMLFileBrowse = new System.Windows.Forms.Button();
            this.txtXMLFileName = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdSave = new System.Windows.Forms.Button();
            this.cmdAnalyse = new System.Windows.Forms.Button();
            this.cmdAbout = new System.Windows.Forms.Button();
            this.cmdHelp = new System.Windows.Forms.Button();
            this.grpErrorMarkerOptions.SuspendLayout();
            this.grpUnits.SuspendLayout();
            this.grpXMLFileName.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpErrorMarkerOptions
            // 
            this.grpErrorMarkerOptions.Controls.Add(this.label5);
            this.grpErrorMarkerOptions.Controls.Add(this.lblScalePrefixMetricUnits);
            this.grpErrorMarkerOptions.Controls.Add(this.label2);
            this.grpErrorMarkerOptions.Controls.Add(this.grpUnits);
            this.grpErrorMarkerOptions.Controls.Add(this.lblScalePrefixUSAUnits);
            this.grpErrorMarkerOptions.Controls.Add(this.chkFixNonOrthoLines);
            this.grpErrorMarkerOptions.Controls.Add(this.chkMarkVPFrameScale);
            this.grpErrorMarkerOptions.Controls.Add(this.label4);
            this.grpErrorMarkerOptions.Controls.Add(this.txtMarkerRadiusZero);
            this.grpErrorMarkerOptions.Controls.Add(this.label1);
            this.grpErrorMarkerOptions.Controls.Add(this.txtViewNamePrefix);
            this.grpErrorMarkerOptions.Controls.Add(this.chkRevitLayerSkip);
            this.grpErrorMarkerOptions.Controls.Add(this.chkZeroMark);
            this.grpErrorMarkerOptions.Controls.Add(this.chkMinimumMark);
            this.grpErrorMarkerOptions.Controls.Add(this.label3);
            this.grpErrorMarkerOptions.Controls.Add(this.cboMinAngle);
            this.grpErrorMarkerOptions.Controls.Add(this.lblMinSize);
            this.grpErrorMarkerOptions.Controls.Add(this.cboDetailViewScale);
            this.grpErrorMarkerOptions.Controls.Add(this.chkMinimumDelete);
            this.grpErrorMarkerOptions.Location = new System.Drawing.Point(12, 12);
            this.grpErrorMarkerOptions.Name = "grpErrorMarkerOptions";
            this.grpErrorMarkerOptions.Size = new System.Drawing.Size(480, 281);
            this.grpErrorMarkerOptions.TabIndex = 0;
            this.grpErrorMarkerOptions.TabStop = false;
            this.grpErrorMarkerOptions.Text = "Space Frame Options";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(6, 30);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(307, 160);
            this.label5.TabIndex = 29;
            this.label5.Text = resources.GetString("label5.Text");
            // 
            // lblScalePrefixMetricUnits
            // 
            this.lblScalePrefixMetricUnits.AutoSize = true;
            this.lblScalePrefixMetricUnits.Location = new System.Drawing.Point(6, 22);
            this.lblScalePrefixMetricUnits.Name = "lblScalePrefixMetricUnits";
            this.lblScalePrefixMetricUnits.Size = new System.Drawing.Size(19, 13);
            this.lblScalePrefixMetricUnits.TabIndex = 20;
            this.lblScalePrefixMetricUnits.Text = "1 :";
            this.toolTip1.SetToolTip(this.lblScalePrefixMetricUnits, resources.GetString("lblScalePrefixMetricUnits.ToolTip"));
            this.lblScalePrefixMetricUnits.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(277, 257);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "> 0.11°";
            this.toolTip1.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            this.label2.Visible = false;
            // 
            // grpUnits
            // 
            this.grpUnits.Controls.Add(this.optMetricUnits);
            this.grpUnits.Controls.Add(this.optUSAUnits);
            this.grpUnits.Location = new System.Drawing.Point(378, 15);
            this.grpUnits.Name = "grpUnits";
            this.grpUnits.Size = new System.Drawing.Size(96, 75);
            this.grpUnits.TabIndex = 18;
            this.grpUnits.TabStop = false;
            this.grpUnits.Text = "Units";
            this.grpUnits.Visible = false;
            // 
            // optMetricUnits
            // 
            this.optMetricUnits.AutoSize = true;
            this.optMetricUnits.Checked = true;
            this.optMetricUnits.Location = new System.Drawing.Point(6, 19);
            this.optMetricUnits.Name = "optMetricUnits";
            this.optMetricUnits.Size = new System.Drawing.Size(83, 17);
            this.optMetricUnits.TabIndex = 14;
            this.optMetricUnits.TabStop = true;
            this.optMetricUnits.Text = "International";
            this.optMetricUnits.UseVisualStyleBackColor = true;
            this.optMetricUnits.CheckedChanged += new System.EventHandler(this.optMetricUnits_CheckedChanged);
            // 
            // optUSAUnits
            // 
            this.optUSAUnits.AutoSize = true;
            this.optUSAUnits.Location = new System.Drawing.Point(6, 46);
            this.optUSAUnits.Name = "optUSAUnits";
            this.optUSAUnits.Size = new System.Drawing.Size(47, 17);
            this.optUSAUnits.TabIndex = 15;
            this.optUSAUnits.Text = "USA";
            this.optUSAUnits.UseVisualStyleBackColor = true;
            this.optUSAUnits.CheckedChanged += new System.EventHandler(this.optUSAUnits_CheckedChanged);
            // 
            // lblScalePrefixUSAUnits
            // 
            this.lblScalePrefixUSAUnits.AutoSize = true;
            this.lblScalePrefixUSAUnits.Location = new System.Drawing.Point(6, 22);
            this.lblScalePrefixUSAUnits.Name = "lblScalePrefixUSAUnits";
            this.lblScalePrefixUSAUnits.Size = new System.Drawing.Size(27, 13);
            this.lblScalePrefixUSAUnits.TabIndex = 16;
            this.lblScalePrefixUSAUnits.Text = "1\" =";
            this.toolTip1.SetToolTip(this.lblScalePrefixUSAUnits, resources.GetString("lblScalePrefixUSAUnits.ToolTip"));
            this.lblScalePrefixUSAUnits.Visible = false;
            // 
            // chkFixNonOrthoLines
            // 
            this.chkFixNonOrthoLines.AutoSize = true;
            this.chkFixNonOrthoLines.Location = new System.Drawing.Point(6, 188);
            this.chkFixNonOrthoLines.Name = "chkFixNonOrthoLines";
            this.chkFixNonOrthoLines.Size = new System.Drawing.Size(119, 17);
            this.chkFixNonOrthoLines.TabIndex = 13;
            this.chkFixNonOrthoLines.Text = "Fix Non-Ortho Lines";
            this.toolTip1.SetToolTip(this.chkFixNonOrthoLines, "Near Ortho objects found withing the Angle Tolerance\r\nsetting will be corrected " +
        "to vertical or horizontal.");
            this.chkFixNonOrthoLines.UseVisualStyleBackColor = true;
            this.chkFixNonOrthoLines.Visible = false;
            // 
            // chkMarkVPFrameScale
            // 
            this.chkMarkVPFrameScale.AutoSize = true;
            this.chkMarkVPFrameScale.Location = new System.Drawing.Point(6, 165);
            this.chkMarkVPFrameScale.Name = "chkMarkVPFrameScale";
            this.chkMarkVPFrameScale.Size = new System.Drawing.Size(230, 17);
            this.chkMarkVPFrameScale.TabIndex = 12;
            this.chkMarkVPFrameScale.Text = "Mark Viewport Frame/Scale in Modelspace";
            this.toolTip1.SetToolTip(this.chkMarkVPFrameScale, "If there are multiple viewports on multiple layouts of varying\r\nscales referencin" +
        "g the objects from Modelspace, this option will\r\ndraw each viewport frame and vi" +
        "ewport scale in model space.");
            this.chkMarkVPFrameScale.UseVisualStyleBackColor = true;
            this.chkMarkVPFrameScale.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(295, 120);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(136, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Marker Circle Radius (Zero)";
            this.toolTip1.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            this.label4.Visible = false;
            // 
            // txtMarkerRadiusZero
            // 
            this.txtMarkerRadiusZero.Location = new System.Drawing.Point(214, 117);
            this.txtMarkerRadiusZero.Name = "txtMarkerRadiusZero";
            this.txtMarkerRadiusZero.Size = new System.Drawing.Size(75, 20);
            this.txtMarkerRadiusZero.TabIndex = 10;
            this.txtMarkerRadiusZero.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtMarkerRadiusZero.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(87, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(232, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "View Name Prefix - RTI_<Prefix>_<View Scale>";
            this.toolTip1.SetToolTip(this.label1, "The Drafting View will be named RTI_<Prefix>_<Scale>");
            this.label1.Visible = false;
            // 
            // txtViewNamePrefix
            // 
            this.txtViewNamePrefix.Location = new System.Drawing.Point(6, 46);
            this.txtViewNamePrefix.Name = "txtViewNamePrefix";
            this.txtViewNamePrefix.Size = new System.Drawing.Size(75, 20);
            this.txtViewNamePrefix.TabIndex = 8;
            this.toolTip1.SetToolTip(this.txtViewNamePrefix, "The Drafting View will be named RTI_<Prefix>_<Scale>");
            this.txtViewNamePrefix.Visible = false;
            // 
            // chkRevitLayerSkip
            // 
            this.chkRevitLayerSkip.AutoSize = true;
            this.chkRevitLayerSkip.Location = new System.Drawing.Point(6, 142);
            this.chkRevitLayerSkip.Name = "chkRevitLayerSkip";
            this.chkRevitLayerSkip.Size = new System.Drawing.Size(134, 17);
            this.chkRevitLayerSkip.TabIndex = 7;
            this.chkRevitLayerSkip.Text = "Skip Revit Layer Make";
            this.toolTip1.SetToolTip(this.chkRevitLayerSkip, resources.GetString("chkRevitLayerSkip.ToolTip"));
            this.chkRevitLayerSkip.UseVisualStyleBackColor = true;
            this.chkRevitLayerSkip.Visible = false;
            // 
            // chkZeroMark
            // 
            this.chkZeroMark.AutoSize = true;
            this.chkZeroMark.Location = new System.Drawing.Point(6, 119);
            this.chkZeroMark.Name = "chkZeroMark";
            this.chkZeroMark.Size = new System.Drawing.Size(193, 17);
            this.chkZeroMark.TabIndex = 6;
            this.chkZeroMark.Text = "Mark Deleted Zero Object Location";
            this.toolTip1.SetToolTip(this.chkZeroMark, "Zero length objects are deleted automatically. If you want to\r\nmark the location " +
        "for checking purposes, then set to checked.");
            this.chkZeroMark.UseVisualStyleBackColor = true;
            this.chkZeroMark.Visible = false;
            this.chkZeroMark.CheckedChanged += new System.EventHandler(this.chkZeroMark_CheckedChanged);
            // 
            // chkMinimumMark
            // 
            this.chkMinimumMark.AutoSize = true;
            this.chkMinimumMark.Checked = true;
            this.chkMinimumMark.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMinimumMark.Location = new System.Drawing.Point(214, 230);
            this.chkMinimumMark.Name = "chkMinimumMark";
            this.chkMinimumMark.Size = new System.Drawing.Size(195, 17);
            this.chkMinimumMark.TabIndex = 5;
            this.chkMinimumMark.Text = "Mark Minimum Size Object Location";
            this.toolTip1.SetToolTip(this.chkMinimumMark, "Draw a circle marker centred on the found object.");
            this.chkMinimumMark.UseVisualStyleBackColor = true;
            this.chkMinimumMark.Visible = false;
            this.chkMinimumMark.CheckedChanged += new System.EventHandler(this.chkMinimumMark_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(87, 257);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(171, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Minimum Line Angle - Revit Prefers";
            this.toolTip1.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            this.label3.Visible = false;
            // 
            // cboMinAngle
            // 
            this.cboMinAngle.FormattingEnabled = true;
            this.cboMinAngle.Items.AddRange(new object[] {
            "0.11",
            "0.20",
            "0.30",
            "0.40",
            "0.50",
            "0.60",
            "0.70",
            "0.80",
            "0.90",
            "1.00"});
            this.cboMinAngle.Location = new System.Drawing.Point(6, 249);
            this.cboMinAngle.Name = "cboMinAngle";
            this.cboMinAngle.Size = new System.Drawing.Size(75, 21);
            this.cboMinAngle.TabIndex = 3;
            this.toolTip1.SetToolTip(this.cboMinAngle, "Type or select minimum angle in decimal format");
            this.cboMinAngle.Visible = false;
            // 
            // lblMinSize
            // 
            this.lblMinSize.AutoSize = true;
            this.lblMinSize.Location = new System.Drawing.Point(87, 22);
            this.lblMinSize.Name = "lblMinSize";
            this.lblMinSize.Size = new System.Drawing.Size(90, 13);
            this.lblMinSize.TabIndex = 2;
            this.lblMinSize.Text = "Detail View Scale";
            this.toolTip1.SetToolTip(this.lblMinSize, resources.GetString("lblMinSize.ToolTip"));
            this.lblMinSize.Visible = false;
            // 
            // cboDetailViewScale
            // 
            this.cboDetailViewScale.FormattingEnabled = true;
            this.cboDetailViewScale.Location = new System.Drawing.Point(31, 19);
            this.cboDetailViewScale.Name = "cboDetailViewScale";
            this.cboDetailViewScale.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cboDetailViewScale.Size = new System.Drawing.Size(50, 21);
            this.cboDetailViewScale.TabIndex = 1;
            this.toolTip1.SetToolTip(this.cboDetailViewScale, "Type or select scale for Revit  Detail View");
            this.cboDetailViewScale.Visible = false;
            // 
            // chkMinimumDelete
            // 
            this.chkMinimumDelete.AutoSize = true;
            this.chkMinimumDelete.Location = new System.Drawing.Point(6, 73);
            this.chkMinimumDelete.Name = "chkMinimumDelete";
            this.chkMinimumDelete.Size = new System.Drawing.Size(158, 17);
            this.chkMinimumDelete.TabIndex = 0;
            this.chkMinimumDelete.Text = "Delete Minimum Size Object";
            this.toolTip1.SetToolTip(this.chkMinimumDelete, "Based on the minimum size specified, delete the object.\r\nNote: deleted object loca" +
        "tion can still be marked for checking.");
            this.chkMinimumDelete.UseVisualStyleBackColor = true;
            this.chkMinimumDelete.Visible = false;
            // 
            // cmdExit
            // 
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
            // cmdProcessXML
            // 
            this.cmdProcessXML.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdProcessXML.Location = new System.Drawing.Point(336, 356);
            this.cmdProcessXML.Name = "cmdProcessXML";
            this.cmdProcessXML.Size = new System.Drawing.Size(75, 23);
            this.cmdProcessXML.TabIndex = 5;
            this.cmdProcessXML.Text = "Process";
            this.toolTip1.SetToolTip(this.cmdProcessXML, "Current settings will be saved and the selected\r\nXML file will be processed for " +
        "import to Revit");
            this.cmdProcessXML.UseVisualStyleBackColor = true;
            this.cmdProcessXML.Click += new System.EventHandler(this.cmdProcessXML_Click);
            // 
            // grpXMLFileName
            // 
            this.grpXMLFileName.Controls.Add(this.cmdXMLFileBrowse);
            this.grpXMLFileName.Controls.Add(this.txtXMLFileName);
            this.grpXMLFileName.Location = new System.Drawing.Point(12, 299);
            this.grpXMLFileName.Name = "grpXMLFileName";
            this.grpXMLFileName.Size = new System.Drawing.Size(480, 51);
            this.grpXMLFileName.TabIndex = 6;
            this.grpXMLFileName.TabStop = false;
            this.grpXMLFileName.Text = "XML File Name/Location (Export from AutoCAD)";
            // 
            // cmdXMLFileBrowse
            // 
            this.cmdXMLFileBrowse.Location = new System.Drawing.Point(451, 19);
            this.cmdXMLFileBrowse.Name = "cmdXMLFileBrowse";
            this.cmdXMLFileBrowse.Size = new System.Drawing.Size(23, 23);
            this.cmdXMLFileBrowse.TabIndex = 5;
            this.cmdXMLFileBrowse.Text = "...";
            this.cmdXMLFileBrowse.UseVisualStyleBackColor = true;
            this.cmdXMLFileBrowse.Click += new System.EventHandler(this.cmdXMLFileBrowse_Click);
            // 
            // txtXMLFileName
            // 
            this.txtXMLFileName.Location = new System.Drawing.Point(6, 19);
            this.txtXMLFileName.Name = "txtXMLFileName";
            this.txtXMLFileName.Size = new System.Drawing.Size(439, 20);
            this.txtXMLFileName.TabIndex = 4;
            // 
            // cmdSave
            // 
            this.cmdSave.Location = new System.Drawing.Point(255, 356);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(75, 23);
            this.cmdSave.TabIndex = 7;
            this.cmdSave.Text = "Save";
            this.toolTip1.SetToolTip(this.cmdSave, "Save settings for subesquent use");
            this.cmdSave.UseVisualStyleBackColor = true;
            this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
            // 
            // cmdAnalyse
            // 
            this.cmdAnalyse.BackColor = System.Drawing.Color.Yellow;
            this.cmdAnalyse.Location = new System.Drawing.Point(175, 357);
            this.cmdAnalyse.Name = "cmdAnalyse";
            this.cmdAnalyse.Size = new System.Drawing.Size(75, 23);
            this.cmdAnalyse.TabIndex = 8;
            this.cmdAnalyse.Text = "Analyse";
            this.toolTip1.SetToolTip(this.cmdAnalyse, "Analyse drawing based on these settings");
            this.cmdAnalyse.UseVisualStyleBackColor = false;
            this.cmdAnalyse.Visible = false;
            this.cmdAnalyse.Click += new System.EventHandler(this.cmdAnalyse_Click);
            // 
            // cmdAbout
            // 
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
            this.cmdHelp.Location = new System.Drawing.Point(93, 356);
            this.cmdHelp.Name = "cmdHelp";
            this.cmdHelp.Size = new System.Drawing.Size(75, 23);
            this.cmdHelp.TabIndex = 10;
            this.cmdHelp.Text = "Help!";
            this.toolTip1.SetToolTip(this.cmdHelp, "Instructions for use and comment\r\nabout the underlying structure");
            this.cmdHelp.UseVisualStyleBackColor = true;
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // SpaceFrameOptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(504, 390);
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.cmdAbout);
            this.Controls.Add(this.cmdAnalyse);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.grpXMLFileName);
            this.Controls.Add(this.cmdProcessXML);
            this.Controls.Add(this.cmdExit);
            this.Controls.Add(this.grpErrorMarkerOptions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SpaceFrameOptionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RealtimeA - Space Frame Builder";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            this.grpErrorMarkerOptions.ResumeLayout(false);
            this.grpErrorMarkerOptions.PerformLayout();
            this.grpUnits.ResumeLayout(false);
            this.grpUnits.PerformLayout();
            this.grpXMLFileName.ResumeLayout(false);
            this.grpXMLFileName.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }

}
