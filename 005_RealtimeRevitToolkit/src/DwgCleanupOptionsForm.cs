/*
 * Shows a modal dialog for choosing a DWG file, a detail view scale, a view name prefix and metric
 * or USA units, seeded from stored settings. The constructor reads those settings through
 * SettingsTools, writes them straight back, then fills the controls. It only fills the file box if
 * the stored file still exists. Switching units rebuilds the scale list for that unit system. Save
 * and Process both go through SaveClick, which persists the settings only when the file box names
 * an existing file; Process then closes with OK, while Close returns Cancel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Realtime.Common.Toolkit;
using Realtime.Common.Resources;
using Realtime.Common.Forms;
using System.IO;
using Realtime.Common.Resources.Enums;
using Realtime.Revit.Toolkit.Properties;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// The designer code hides most controls in the options group, so the controls a user can
    /// actually set are the scale combo, the prefix text box, the unit radio buttons and the file
    /// box.
    /// </summary>
    public class DwgCleanupOptionsForm : Form
    {
        public DwgCleanupOptionsForm()
        {
            // Must run first, because every control field stays null until InitializeComponent
            // creates it.
            this.InitializeComponent();

            // Starting values passed by ref to SettingsGet, which may replace them with stored
            // values.
            var strLastUsedCTBFilename = string.Empty;
            var intLastUsedViewScale = 100;
            var strLastUsedViewNamePrefix = "Drafting";
            var blnLastUsedMetricUnits = true;

            #region Set upo the form

            this.Text = AssemblyInfo.GetFormTitle("Clean DWG");

            //Check to see if there are any updated settings from the registry...
            SettingsTools.SettingsGet(ref strLastUsedCTBFilename, ref intLastUsedViewScale, ref strLastUsedViewNamePrefix, ref blnLastUsedMetricUnits);
            // The values just read are saved back unchanged before any control is filled.
            var blnMetricUnits = blnLastUsedMetricUnits;
            //Write the settings back to the registry...
            SettingsTools.SettingsSave(strLastUsedCTBFilename, intLastUsedViewScale, strLastUsedViewNamePrefix, blnLastUsedMetricUnits);

            //Text Fields...
            if (File.Exists(strLastUsedCTBFilename)) { this.txtDWGFileName.Text = strLastUsedCTBFilename; }
            else { this.txtDWGFileName.Text = string.Empty; }

            //Unit Selection...
            this.optMetricUnits.Checked = blnMetricUnits;
            // The designer already checks optMetricUnits, so assigning true here raises no
            // CheckedChanged event. Assigning false raises the radio handlers, and they rebuild
            // the list from the property-set scale.
            this.optUSAUnits.Checked = UtilityLibrary.BooleanReverse(blnMetricUnits);
            // Runs after the radio assignments. Any list their handlers built from the
            // property-set scale is therefore replaced by one built around the stored scale.
            this.setUnitSelection(blnMetricUnits, intLastUsedViewScale);
            this.fillViewScaleCombo(blnMetricUnits, intLastUsedViewScale);
            this.txtViewNamePrefix.Text = strLastUsedViewNamePrefix;

            #endregion Set upo the form
        }

        #region USA / Metric Functions...

        /// <summary>
        /// Shows the prefix label for the chosen units, then rebuilds the scale list around the
        /// given scale.
        /// </summary>
        private void setUnitSelection(bool pblnMetricUnits, int pintLastUsedViewScale)
        {
            this.setUnitsLabel(pblnMetricUnits);
            this.fillViewScaleCombo(pblnMetricUnits, pintLastUsedViewScale);
        }

        /// <summary>
        /// Formats the scale as plain digits and checks it against the fixed list for the unit
        /// system. The list must match the one added in fillViewScaleCombo, or a scale could appear
        /// twice or go missing. For example, 25 is standard for metric but not for USA, and 96 is
        /// the reverse.
        /// </summary>
        private bool IsViewScaleItemStandard
            (bool pblnMetricUnits, int pintLastUsedViewScale)
        {
            string strIntFormat = "0";
            string strFindText = pintLastUsedViewScale.ToString(strIntFormat);

            if (pblnMetricUnits == true)
            {
                switch (strFindText)
                {
                    case "1":
                        return true;
                    case "2":
                        return true;
                    case "5":
                        return true;
                    case "10":
                        return true;
                    case "20":
                        return true;
                    case "25":
                        return true;
                    case "50":
                        return true;
                    case "100":
                        return true;
                    case "200":
                        return true;
                    case "500":
                        return true;
                    case "1000":
                        return true;
                    case "2000":
                        return true;
                    case "5000":
                        return true;
                    default:
                        return false;
                }
            }
            else
            {
                switch (strFindText)
                {
                    case "1":
                        return true;
                    case "2":
                        return true;
                    case "6":
                        return true;
                    case "12":
                        return true;
                    case "24":
                        return true;
                    case "48":
                        return true;
                    case "96":
                        return true;
                    case "192":
                        return true;
                    case "480":
                        return true;
                    case "960":
                        return true;
                    case "1920":
                        return true;
                    case "4800":
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the combo from scratch on every call, then selects the given scale.
        /// </summary>
        private void fillViewScaleCombo(bool pblnMetricUnits, int pintLastUsedViewScale)
        {
            this.cboDetailViewScale.Items.Clear();

            //Add current scale value in selected unit if not already in combo...
            string strFindText = string.Empty;
            string strIntFormat = "0";

            //Always add value unless it one of the hardcoded options...
            if (this.IsViewScaleItemStandard(pblnMetricUnits, pintLastUsedViewScale) == false)
            {
                strFindText = pintLastUsedViewScale.ToString(strIntFormat);
                this.cboDetailViewScale.Items.Add(strFindText);
            }

            // These entries are the same values that IsViewScaleItemStandard accepts for each unit
            // system.
            if (pblnMetricUnits)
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
            

            // The index is passed by ref only; nothing reads it after the call.
            var intSelIndex = -1;

            // The scale is formatted the same way as the list entries, so the text match can find
            // the entry added above.
            UtilityLibrary.ComboSetToFoundText(this.cboDetailViewScale, pintLastUsedViewScale.ToString(strIntFormat), true, ref intSelIndex);
        }

        /// <summary>
        /// Both prefix labels sit at the same spot, so exactly one of them, "1 :" or "1\" =", shows
        /// in front of the combo.
        /// </summary>
        private void setUnitsLabel(bool pblnMetricUnits)
        {
            this.lblScalePrefixMetricUnits.Visible = pblnMetricUnits;
            this.lblScalePrefixUSAUnits.Visible = UtilityLibrary.BooleanReverse(pblnMetricUnits);
        }

        #endregion USA / Metric Functions...

        #region Control Event Handlers...

        /// <summary>
        /// The designer also gives cmdExit a DialogResult of Cancel, so a modal caller sees Cancel
        /// and nothing is saved.
        /// </summary>
        private void cmdExit_Click(object sender, EventArgs e)
        {
            //Just close, no settings are done or property values are set. Return = Cancel...
            this.Close();
            this.DialogResult = DialogResult.Cancel;
        }

        private void cmdDWGFileBrowse_Click(object sender, EventArgs e)
        {
            this.DWGFileBrowseClick();
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            // Passes true so a "Settings saved" message confirms the save. Process passes false
            // and saves silently.
            this.SaveClick(true);
        }

        private void cmdProcessDwg_Click(object sender, EventArgs e)
        {
            this.ProcessDwgClick();
        }

        private void cmdAnalyse_Click(object sender, EventArgs e)
        {
            // The designer hides this button.
            MessageBox.Show("Analyse This: Coming Soon");
        }

        private void cmdAbout_Click(object sender, EventArgs e)
        {
            HelpTools.ShowAboutDialog();
        }

        private void cmdHelp_Click(object sender, EventArgs e)
        {
            HelpTools.HelpClick(HelpFileType.SingleHelpFile);
        }

        /// <summary>
        /// Switching units raises CheckedChanged on both radio buttons, once for the one cleared
        /// and once for the one set, so the list is rebuilt twice. The scale comes from the
        /// property set, not the combo, so a scale typed but not yet saved is dropped on a unit
        /// change.
        /// </summary>
        private void optMetricUnits_CheckedChanged(object sender, EventArgs e)
        {
            this.setUnitSelection(this.optMetricUnits.Checked, PropertySets.CleanupOptionsProps.ViewScale);
        }

        /// <summary>
        /// Turns the USA flag into the metric flag. Checking USA gives false here, the same value
        /// the metric handler passes when it is cleared.
        /// </summary>
        private void optUSAUnits_CheckedChanged(object sender, EventArgs e)
        {
            this.setUnitSelection(this.optUSAUnits.Checked.BooleanReverse(), PropertySets.CleanupOptionsProps.ViewScale);
        }

        #endregion Control Event Handlers...

        /// <summary>
        /// A cancelled dialog returns an empty string, which leaves the current file name in place.
        /// </summary>
        private void DWGFileBrowseClick()
        {
            var strReturnValue = DwgCleanupOptionsForm.getDWGFileName();
            if (strReturnValue != string.Empty) { this.txtDWGFileName.Text = strReturnValue; }
        }
        
        /// <summary>
        /// Static, so it can be called without the form. It reads the stored settings only for the
        /// last file name; the other three values are read and discarded.
        /// </summary>
        public static string getDWGFileName()
        {
            #region File Selection... Code Pattern Basis

            #region Locals Initialisation...

            OpenFileDialog ofdDwg = new OpenFileDialog();
            ofdDwg.CheckFileExists = true;
            ofdDwg.AddExtension = true;
            ofdDwg.DefaultExt = "dwg";
            ofdDwg.Filter = "AutoCAD DWG Files (*.dwg)|*.dwg";
            ofdDwg.Multiselect = false;
            ofdDwg.Title = "Select a DWG file";
            
            var strPreviousFilename = string.Empty;
            var intLastUsedViewScale = 100;
            var blnLastUsedMetricUnits = true;
            var strLastUsedViewNamePrefix = "Drafting";
            SettingsTools.SettingsGet(ref strPreviousFilename, ref intLastUsedViewScale, ref strLastUsedViewNamePrefix, ref blnLastUsedMetricUnits);

            //Open file browser in the most recent used folder...
            if (File.Exists(strPreviousFilename) == true)
            {
                // Opens in the last file's folder with that file preselected.
                ofdDwg.InitialDirectory = Path.GetDirectoryName(strPreviousFilename);
                ofdDwg.FileName = strPreviousFilename;
            }
            else
            {
                // Falls back to the My Computer special folder when no stored file exists.
                string strMyComputer = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
                ofdDwg.InitialDirectory = strMyComputer;
                ofdDwg.FileName = string.Empty;
            }

            string strReturnValue = string.Empty;

            #endregion Locals Initialisation...

            // Only an OK result sets a return value. Cancel returns an empty string.
            if (ofdDwg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    strReturnValue = ofdDwg.FileName;
                }
                catch (System.Exception ex)
                {
                    // Reports the failure in a message box and leaves the return value empty.
                    System.Windows.Forms.MessageBox.Show(
                        UtilityLibrary.ErrorMessage(ex,
                        System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), "db.Filename.ToString()"), "Error");
                }

                finally
                {
                    //Store the setting for later reference...
                    if (strReturnValue != string.Empty)
                    {
                        // Runs in finally only when a name was obtained, and stores it in the
                        // application settings.
                        Settings.Default.LastUsedDWGFileName = strReturnValue;
                        Settings.Default.Save();
                    }
                }
            }

            #endregion File Selection... Code Pattern Basis

            return strReturnValue;
        }

        /// <summary>
        /// WinForms sets the form's DialogResult from the button before raising Click. The designer
        /// gives this button OK, so on failure the handler resets it to None to keep the dialog
        /// open for correction.
        /// </summary>
        private void ProcessDwgClick()
        {
            if (this.SaveClick(false) == true)
            {
                this.Close();
                this.DialogResult = DialogResult.OK;
            }
            else { this.DialogResult = DialogResult.None; }
        }

        /// <summary>
        /// Saves only when the file box names an existing file. The scale is parsed from the combo
        /// text with 100 as the fallback argument. The values go first to the stored settings, then
        /// to the property set read by the command. Returns false after a warning, and saves
        /// nothing, when the file is missing or blank.
        /// </summary>
        private bool SaveClick(bool pblnShowSaveMsg)
        {
            var strDWGFileName = this.txtDWGFileName.Text;
            if (File.Exists(strDWGFileName))
            {
                int intLastUsedViewScale = StringTools.StringToInteger(this.cboDetailViewScale.Text, 100);
                var strLastUsedViewNamePrefix = this.txtViewNamePrefix.Text;
                var blnLastUsedMetricUnits = this.optMetricUnits.Checked;

                //Save to registry for future use...
                SettingsTools.SettingsSave(strDWGFileName, intLastUsedViewScale, strLastUsedViewNamePrefix, blnLastUsedMetricUnits);

                //Save to propertyset for user command access...
                SettingsTools.PropertiesSet(strDWGFileName, intLastUsedViewScale, strLastUsedViewNamePrefix, blnLastUsedMetricUnits);

                if (pblnShowSaveMsg == true) { MessageBox.Show("Settings saved"); }

                return true;
            }

            MessageBox.Show("DWG filename is not valid");
            return false;
        }

        /// <summary>
        /// Although the check box is named for minimum marking, it enables the view name prefix
        /// box. The designer checks it but hides it, so the prefix box starts enabled.
        /// </summary>
        private void chkMinimumMark_CheckedChanged(object sender, EventArgs e)
        {
            this.txtViewNamePrefix.Enabled = this.chkMinimumMark.Checked;
        }

        /// <summary>
        /// Enables the zero-object radius box only while zero marking is checked. The designer
        /// hides both controls.
        /// </summary>
        private void chkZeroMark_CheckedChanged(object sender, EventArgs e)
        {
            this.txtMarkerRadiusZero.Enabled = this.chkZeroMark.Checked;
        }

        /// <summary>
        /// Pressing F1 on the form opens the form-level help, not the single help file used by the
        /// Help button.
        /// </summary>
        private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpTools.HelpClick(HelpFileType.WindowsFormHelp);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the tooltip component.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Realtime.Revit.Toolkit.DwgCleanupOptionsForm));
            this.grpErrorMarkerOptions = new System.Windows.Forms.GroupBox();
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
            this.cmdProcessDwg = new System.Windows.Forms.Button();
            this.grpCTBFileName = new System.Windows.Forms.GroupBox();
            this.cmdDWGFileBrowse = new System.Windows.Forms.Button();
            this.txtDWGFileName = new System.Windows.Forms.TextBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.cmdSave = new System.Windows.Forms.Button();
            this.cmdAnalyse = new System.Windows.Forms.Button();
            this.cmdAbout = new System.Windows.Forms.Button();
            this.cmdHelp = new System.Windows.Forms.Button();
            this.grpErrorMarkerOptions.SuspendLayout();
            this.grpUnits.SuspendLayout();
            this.grpCTBFileName.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpErrorMarkerOptions
            // 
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
            this.grpErrorMarkerOptions.Text = "Drawing Import Options";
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
            this.toolTip1.SetToolTip(this.chkFixNonOrthoLines, "Near Ortho objects found withing the Angle Tolerance\r\nsetting will be corrected" +
        " to vertical or horizontal.");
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
        "g the objects from Modelspace, this option will\r\ndraw each viewport frame and v" +
        "iewport scale in model space.");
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
            // 
            // txtViewNamePrefix
            // 
            this.txtViewNamePrefix.Location = new System.Drawing.Point(6, 46);
            this.txtViewNamePrefix.Name = "txtViewNamePrefix";
            this.txtViewNamePrefix.Size = new System.Drawing.Size(75, 20);
            this.txtViewNamePrefix.TabIndex = 8;
            this.toolTip1.SetToolTip(this.txtViewNamePrefix, "The Drafting View will be named RTI_<Prefix>_<Scale>");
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
            this.toolTip1.SetToolTip(this.chkZeroMark, "Zero length objects are deleted automatically. If you want to\r\nmark the location" +
        " for checking purposes, then set to checked.");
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
            // 
            // chkMinimumDelete
            // 
            this.chkMinimumDelete.AutoSize = true;
            this.chkMinimumDelete.Location = new System.Drawing.Point(6, 73);
            this.chkMinimumDelete.Name = "chkMinimumDelete";
            this.chkMinimumDelete.Size = new System.Drawing.Size(158, 17);
            this.chkMinimumDelete.TabIndex = 0;
            this.chkMinimumDelete.Text = "Delete Minimum Size Object";
            this.toolTip1.SetToolTip(this.chkMinimumDelete, "Based on the minimum size specified, delete the object.\r\nNote: deleted object loc" +
        "ation can still be marked for checking.");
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
            this.cmdExit.Text = "&Close";
            this.toolTip1.SetToolTip(this.cmdExit, "Obvious");
            this.cmdExit.UseVisualStyleBackColor = true;
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
            // 
            // cmdProcessDwg
            // 
            this.cmdProcessDwg.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cmdProcessDwg.Location = new System.Drawing.Point(336, 356);
            this.cmdProcessDwg.Name = "cmdProcessDwg";
            this.cmdProcessDwg.Size = new System.Drawing.Size(75, 23);
            this.cmdProcessDwg.TabIndex = 5;
            this.cmdProcessDwg.Text = "&Process";
            this.toolTip1.SetToolTip(this.cmdProcessDwg, "Current settings will be saved and the drawing\r\nprocessed to prepare for import" +
        " to Revit Details");
            this.cmdProcessDwg.UseVisualStyleBackColor = true;
            this.cmdProcessDwg.Click += new System.EventHandler(this.cmdProcessDwg_Click);
            // 
            // grpCTBFileName
            // 
            this.grpCTBFileName.Controls.Add(this.cmdDWGFileBrowse);
            this.grpCTBFileName.Controls.Add(this.txtDWGFileName);
            this.grpCTBFileName.Location = new System.Drawing.Point(12, 299);
            this.grpCTBFileName.Name = "grpCTBFileName";
            this.grpCTBFileName.Size = new System.Drawing.Size(480, 51);
            this.grpCTBFileName.TabIndex = 6;
            this.grpCTBFileName.TabStop = false;
            this.grpCTBFileName.Text = "DWG File Name/Location";
            // 
            // cmdDWGFileBrowse
            // 
            this.cmdDWGFileBrowse.Location = new System.Drawing.Point(451, 19);
            this.cmdDWGFileBrowse.Name = "cmdDWGFileBrowse";
            this.cmdDWGFileBrowse.Size = new System.Drawing.Size(23, 23);
            this.cmdDWGFileBrowse.TabIndex = 5;
            this.cmdDWGFileBrowse.Text = "...";
            this.cmdDWGFileBrowse.UseVisualStyleBackColor = true;
            this.cmdDWGFileBrowse.Click += new System.EventHandler(this.cmdDWGFileBrowse_Click);
            // 
            // txtDWGFileName
            // 
            this.txtDWGFileName.Location = new System.Drawing.Point(6, 19);
            this.txtDWGFileName.Name = "txtDWGFileName";
            this.txtDWGFileName.Size = new System.Drawing.Size(439, 20);
            this.txtDWGFileName.TabIndex = 4;
            // 
            // cmdSave
            // 
            this.cmdSave.Location = new System.Drawing.Point(255, 356);
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Size = new System.Drawing.Size(75, 23);
            this.cmdSave.TabIndex = 7;
            this.cmdSave.Text = "&Save";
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
            this.cmdAnalyse.Text = "A&nalyse";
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
            this.cmdAbout.Text = "&About";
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
            this.cmdHelp.Text = "&Help!";
            this.toolTip1.SetToolTip(this.cmdHelp, "Instructions for use and comment\r\nabout the underlying structure");
            this.cmdHelp.UseVisualStyleBackColor = true;
            this.cmdHelp.Click += new System.EventHandler(this.cmdHelp_Click);
            // 
            // DwgCleanupOptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(504, 390);
            this.Controls.Add(this.cmdHelp);
            this.Controls.Add(this.cmdAbout);
            this.Controls.Add(this.cmdAnalyse);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.grpCTBFileName);
            this.Controls.Add(this.cmdProcessDwg);
            this.Controls.Add(this.cmdExit);
            this.Controls.Add(this.grpErrorMarkerOptions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DwgCleanupOptionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "AutoCAD to Revit 2D";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            this.grpErrorMarkerOptions.ResumeLayout(false);
            this.grpErrorMarkerOptions.PerformLayout();
            this.grpUnits.ResumeLayout(false);
            this.grpUnits.PerformLayout();
            this.grpCTBFileName.ResumeLayout(false);
            this.grpCTBFileName.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// These control fields are assigned in InitializeComponent. Several of them are hidden
        /// there and never shown by the code above.
        /// </summary>
        private GroupBox grpErrorMarkerOptions;
        private Label label3;
        private ComboBox cboMinAngle;
        private Label lblMinSize;
        private ComboBox cboDetailViewScale;
        private CheckBox chkMinimumDelete;
        private CheckBox chkMinimumMark;
        private Button cmdExit;
        private Button cmdProcessDwg;
        private GroupBox grpCTBFileName;
        private Button cmdDWGFileBrowse;
        private TextBox txtDWGFileName;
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

    }
}
