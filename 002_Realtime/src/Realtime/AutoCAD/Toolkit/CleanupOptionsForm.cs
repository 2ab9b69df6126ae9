/*
 * Loads the last-used drawing cleanup settings from the application's user settings, shows them in
 * the dialog's controls, and writes them back when the user saves or processes. The constructor
 * runs InitializeComponent first, then SettingsGet, then fills each control, so designer defaults
 * are replaced by stored values. Save and Process both go through SaveClick, which checks that the
 * CTB path names an existing file before reading every control and passing the values to
 * SettingsSave (persisted) and PropertiesSet (PropertySets.CleanupOptionsProps). The unit radio
 * buttons rebuild the minimum-size list for the chosen unit system, and Process closes with OK
 * only when SaveClick succeeds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Realtime.AutoCAD.Toolkit
{
    public class CleanupOptionsForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Container created first in InitializeComponent and passed to the ToolTip constructor, so
        /// disposing it in Dispose also disposes toolTip1.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox grpErrorMarkerOptions;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cboMinAngle;
        private System.Windows.Forms.Label lblMinSize;
        /// <summary>
        /// Has no designer items; fillMinSizeCombo clears and refills it whenever the unit system
        /// is set or changed.
        /// </summary>
        private System.Windows.Forms.ComboBox cboMinSize;
        private System.Windows.Forms.CheckBox chkMinimumDelete;
        private System.Windows.Forms.CheckBox chkMinimumMark;
        private System.Windows.Forms.Button cmdExit;
        private System.Windows.Forms.Button cmdProcessDwg;
        private System.Windows.Forms.GroupBox grpCTBFileName;
        private System.Windows.Forms.Button cmdCTBFileBrowse;
        private System.Windows.Forms.TextBox txtCTBFileName;
        private System.Windows.Forms.CheckBox chkRevitLayerSkip;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox chkZeroMark;

        private Button cmdSave;
        private Label label1;
        private TextBox txtMarkerRadiusSmall;
        private Label label4;
        private TextBox txtMarkerRadiusZero;
        private CheckBox chkMarkVPFrameScale;
        private CheckBox chkFixNonOrthoLines;
        private Button cmdAnalyse;
        private Button cmdAbout;
        private Button cmdHelp;

        private RadioButton optUSAUnits;
        private RadioButton optMetricUnits;
        /// <summary>
        /// Both unit labels sit at the same location in the group box, and setUnitsLabel keeps
        /// exactly one of them visible.
        /// </summary>
        private Label lblMinSizeUSAUnits;
        private Label lblMinSizeMetricUnits;
        private Label label2;
        private GroupBox grpUnits;

        public CleanupOptionsForm()
        {
            // Must run before anything below, because every control field is null until the
            // designer code creates it.
            InitializeComponent();

            // Get Properties From Settings
            string lastUsedCTBName = string.Empty;
            // These starting values exist because ref arguments must be definitely assigned;
            // SettingsGet assigns all twelve parameters, so none of these values survives the
            // call.
            double lastUsedMinimumSize = 1.0;
            double lastUsedMinimumAngle = 0.11;
            bool lastUsedDeleteSmallStuff = false;
            bool lastUsedMarkSmallStuff = false;
            bool lastUsedMarkZeroStuff = false;
            bool lastUsedSkipRevitLayers = false;
            double lastUsedMarkerRadiusSmall = 500.0;
            double lastUsedMarkerRadiusZero = 400.0;
            bool lastUsedMarkVPFrameScale = false;
            bool lastUsedFixNonOrthoLines = false;
            bool lastUsedMetricUnits = true;

            SettingsGet(ref lastUsedCTBName, 
                        ref lastUsedMinimumSize, 
                        ref lastUsedMinimumAngle, 
                        ref lastUsedDeleteSmallStuff, 
                        ref lastUsedMarkSmallStuff, 
                        ref lastUsedMarkZeroStuff, 
                        ref lastUsedSkipRevitLayers, 
                        ref lastUsedMarkerRadiusSmall, 
                        ref lastUsedMarkerRadiusZero, 
                        ref lastUsedMarkVPFrameScale, 
                        ref lastUsedFixNonOrthoLines, 
                        ref lastUsedMetricUnits);

            // Check that a file exists with this name
            // we do not want to use a name that no longer exists
            // on the filesystem
            if (System.IO.File.Exists(lastUsedCTBName) == true)
            {
                // A stored path is shown only while the file still exists; an empty or stale path
                // leaves the box empty, and SaveClick will then refuse to save until a valid file
                // is chosen.
                txtCTBFileName.Text = lastUsedCTBName;
            }
            else
            {
                txtCTBFileName.Text = string.Empty;
            }

            // Changing Checked here can raise the CheckedChanged handlers, which rebuild the size
            // list from PropertySets.CleanupOptionsProps.MinimumSize; the explicit
            // setUnitSelection call after them runs last, so the list ends up built around the
            // size loaded from settings.
            optMetricUnits.Checked = lastUsedMetricUnits;
            // Keeps the two radio buttons opposite; the USA button is checked exactly when the
            // stored metric flag is false.
            optUSAUnits.Checked = Realtime.Common.Toolkit.UtilityLibrary.BooleanReverse(lastUsedMetricUnits);
            setUnitSelection(lastUsedMetricUnits, lastUsedMinimumSize);

            string standardNumericFormat = "0.00";
            int foundIndex = -1;
            // The angle list is fixed by the designer (0.11 to 1.00), so the stored angle is
            // formatted to two decimals before it is passed on, e.g. 0.5 becomes "0.50".
            Realtime.Common.Toolkit.UtilityLibrary.ComboSetToFoundText(cboMinAngle, lastUsedMinimumAngle.ToString(standardNumericFormat), true, ref foundIndex);

            chkMinimumDelete.Checked = lastUsedDeleteSmallStuff;
            chkMinimumMark.Checked = lastUsedMarkSmallStuff;
            // Set explicitly because the designer already checks chkMinimumMark; when the stored
            // value is also true, Checked does not change, no CheckedChanged event fires, and the
            // text box would otherwise stay in its designer state.
            txtMarkerRadiusSmall.Enabled = chkMinimumMark.Checked;
            chkZeroMark.Checked = lastUsedMarkZeroStuff;
            txtMarkerRadiusZero.Enabled = chkZeroMark.Checked;

            chkRevitLayerSkip.Checked = lastUsedSkipRevitLayers;

            standardNumericFormat = "0.00";
            // Radii are shown with two decimals, e.g. the stored 500 appears as "500.00";
            // SaveClick parses the text back with StringToDouble.
            txtMarkerRadiusSmall.Text = lastUsedMarkerRadiusSmall.ToString(standardNumericFormat);
            txtMarkerRadiusZero.Text = lastUsedMarkerRadiusZero.ToString(standardNumericFormat);

            chkMarkVPFrameScale.Checked = lastUsedMarkVPFrameScale;
            chkFixNonOrthoLines.Checked = lastUsedFixNonOrthoLines;
        }

        #region Metric/Imperial stuff
        /// <summary>
        /// Order matters only for display: the matching units label is shown, then the size list is
        /// rebuilt for that unit system around the given size.
        /// </summary>
        private void setUnitSelection(bool pblnMetricUnits, double pdblLastUsedMinimumSize)
        {
            setUnitsLabel(pblnMetricUnits);
            fillMinSizeCombo(pblnMetricUnits, pdblLastUsedMinimumSize);
        }

        /// <summary>
        /// Returns true when the size, rounded to two decimals, is one of the nine preset entries
        /// for the chosen unit system. For example, metric 1.5 formats to "1.50" and is standard,
        /// metric 1.25 formats to "1.25" and is not, and USA 0.1 formats to "0.10" and is standard.
        /// Because the comparison is on formatted text, 1.004 also counts as the preset "1.00".
        /// </summary>
        private bool IsSizeItemStandard(bool pblnMetricUnits, double pdblLastUsedMinimumSize)
        {
            string standardNumericFormat = "0.00";

            // The case labels below must stay in step with the items that fillMinSizeCombo adds,
            // or a preset size would be added twice.
            string lookingFor = pdblLastUsedMinimumSize.ToString(standardNumericFormat);
            switch (pblnMetricUnits)
            {
                case true:
                    switch (lookingFor)
                    {
                        case "1.00":
                        case "1.50":
                        case "2.00":
                        case "2.50":
                        case "3.00":
                        case "3.50":
                        case "4.00":
                        case "4.50":
                        case "5.00":
                            return true;
                        default:
                            return false;
                    }
                default:
                    switch (lookingFor)
                    {
                        case "0.04":
                        case "0.06":
                        case "0.08":
                        case "0.10":
                        case "0.12":
                        case "0.14":
                        case "0.16":
                        case "0.18":
                        case "0.20":
                            return true;
                        default:
                            return false;
                    }
            }
        }

        /// <summary>
        /// Rebuilds the size list from scratch. A non-preset size is added first, so it appears at
        /// the top of the list. For example, metric with 1.25 gives "1.25", then "1.00" through
        /// "5.00"; metric with 2.0 gives only the nine presets. The formatted size is then passed
        /// to ComboSetToFoundText.
        /// </summary>
        private void fillMinSizeCombo(bool pblnMetricUnits, double pdblLastUsedMinimumSize)
        {
            // Clearing first stops entries from the other unit system from piling up each time the
            // units are switched.
            cboMinSize.Items.Clear();

            string standardNumericFormat = "0.00";

            string oddSizeFound = string.Empty;
            // Adding the odd size keeps a stored custom value in the list even when it is not one
            // of the presets.
            if (IsSizeItemStandard(pblnMetricUnits, pdblLastUsedMinimumSize) == false)
            {
                oddSizeFound = pdblLastUsedMinimumSize.ToString(standardNumericFormat);
                cboMinSize.Items.Add(oddSizeFound);
            }

            // Metric presets run from 1.00 to 5.00 in steps of 0.50, and USA presets run from 0.04
            // to 0.20 in steps of 0.02, matching the IsSizeItemStandard cases.
            switch (pblnMetricUnits == true)
            {
                case true:
                    cboMinSize.Items.Add("1.00");
                    cboMinSize.Items.Add("1.50");
                    cboMinSize.Items.Add("2.00");
                    cboMinSize.Items.Add("2.50");
                    cboMinSize.Items.Add("3.00");
                    cboMinSize.Items.Add("3.50");
                    cboMinSize.Items.Add("4.00");
                    cboMinSize.Items.Add("4.50");
                    cboMinSize.Items.Add("5.00");
                    break;
                default:
                    cboMinSize.Items.Add("0.04");
                    cboMinSize.Items.Add("0.06");
                    cboMinSize.Items.Add("0.08");
                    cboMinSize.Items.Add("0.10");
                    cboMinSize.Items.Add("0.12");
                    cboMinSize.Items.Add("0.14");
                    cboMinSize.Items.Add("0.16");
                    cboMinSize.Items.Add("0.18");
                    cboMinSize.Items.Add("0.20");
                    break;
            }
            int foundIndex = -1;
            Realtime.Common.Toolkit.UtilityLibrary.ComboSetToFoundText(cboMinSize, pdblLastUsedMinimumSize.ToString(standardNumericFormat), true, ref foundIndex);
        }

        /// <summary>
        /// Any value other than true, i.e. false, shows the USA label.
        /// </summary>
        private void setUnitsLabel(bool pblnMetricUnits)
        {
            switch (pblnMetricUnits)
            {
                case true:
                    lblMinSizeMetricUnits.Visible = true;
                    lblMinSizeUSAUnits.Visible = false;
                    break;
                default:
                    lblMinSizeMetricUnits.Visible = false;
                    lblMinSizeUSAUnits.Visible = true;
                    break;
            }
        }

        #endregion
        #region Events
        private void cmdExit_Click(object sender, EventArgs e)
        {
            // The designer also gives this button DialogResult.Cancel and makes it the form's
            // CancelButton, so Escape follows the same close path.
            Close();
            DialogResult = DialogResult.Cancel;
        }

        private void cmdCTBFileBrowse_Click(object sender, EventArgs e)
        {
            CTBFileBrowseClick();
        }

        private void cmdSave_Click(object sender, EventArgs e)
        {
            SaveClick(true);
        }

        private void cmdProcessDwg_Click(object sender, EventArgs e)
        {
            ProcessDwgClick();
        }

        private void cmdAnalyse_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("Analyse This: Coming Soon");
        }

        private void cmdAbout_Click(object sender, EventArgs e)
        {
            AboutBoxShowDialog();
        }

        private void cmdHelp_Click(object sender, EventArgs e)
        {
            HelpClick();
        }

        private void optMetricUnits_CheckedChanged(object sender, EventArgs e)
        {
            // Builds the list around the size held in CleanupOptionsProps, not the text currently
            // in cboMinSize. In the shown code that value is set only by PropertiesSet, so an
            // unsaved edit to the size box is dropped when the units change.
            setUnitSelection(optMetricUnits.Checked, PropertySets.CleanupOptionsProps.MinimumSize);
        }

        private void optUSAUnits_CheckedChanged(object sender, EventArgs e)
        {
            // The USA checked state is inverted to get the metric flag that setUnitSelection
            // expects; switching units can run this handler and the metric one, each rebuilding
            // the list.
            setUnitSelection(Realtime.Common.Toolkit.UtilityLibrary.BooleanReverse(optUSAUnits.Checked), PropertySets.CleanupOptionsProps.MinimumSize);
        }

        #endregion

        #region Code behind putton clicks
        private void CTBFileBrowseClick()
        {
            // The returned name is used only when it is non-empty, so an empty result keeps the
            // current text box contents.
            string frmCTBFilename = CTBTools.getCTBFileName();
            if (frmCTBFilename != string.Empty)
            {
                txtCTBFileName.Text = frmCTBFilename;
            }
        }

        private void HelpClick()
        {
            Realtime.Common.Toolkit.SystemTools SysTools = new Realtime.Common.Toolkit.SystemTools();
            // The help file is looked up by name in the directory part of the path returned by
            // AssemblyInfo.GetDLLFolder, joined with a backslash.
            System.Diagnostics.Process.Start(Realtime.Common.Toolkit.FileTools.GetDirectoryName(AssemblyInfo.GetDLLFolder()) + @"\rt_Dwg2Rvt_Help.chm");
        }

        /// <summary>
        /// The Process button has DialogResult.OK in the designer, and clicking it would normally
        /// close a modal dialog with OK. Setting None when validation fails cancels that close, so
        /// the user can correct the CTB path.
        /// </summary>
        private void ProcessDwgClick()
        {
            // Check Current Settings for valid values and save to Properties
            // Test that we get valid and accurate values from each
            if (SaveClick(false) == true)
            {
                Close();
                DialogResult = DialogResult.OK;
            }
            else
            {
                DialogResult = DialogResult.None;
            }
        }

        /// <summary>
        /// Returns true only when the CTB text box names an existing file. No other value is
        /// checked: each number is parsed by StringToDouble with the same fallback the constructor
        /// uses as its starting value (1.0, 0.11, 500.0, 400.0). On success the values are written
        /// to user settings first and then to CleanupOptionsProps, and the confirmation is shown
        /// only when pblnShowSaveMsg is true. On failure nothing is written and the error message
        /// is shown.
        /// </summary>
        private bool SaveClick(bool pblnShowSaveMsg)
        {
            // Set CTB FileName
            string frmCTBFilename = txtCTBFileName.Text;
            if (System.IO.File.Exists(frmCTBFilename) == true)
            {
                // Set Minimum Size and Angle
                double frmMinimumObjectSize = Realtime.Common.Toolkit.StringTools.StringToDouble(cboMinSize.Text, 1.0);
                double frmMinimumAngle = Realtime.Common.Toolkit.StringTools.StringToDouble(cboMinAngle.Text, 0.11);

                // Options
                bool frmDeleteSmallStuff = chkMinimumDelete.Checked;
                bool frmMarkSmallStuff = chkMinimumMark.Checked;
                bool frmMarkZeroStuff = chkZeroMark.Checked;
                bool frmSkipRevitLayers = chkRevitLayerSkip.Checked;
                double frmMarkerRadiusSmall = Realtime.Common.Toolkit.StringTools.StringToDouble(txtMarkerRadiusSmall.Text, 500.0);
                double frmMarkerRadiusZero = Realtime.Common.Toolkit.StringTools.StringToDouble(txtMarkerRadiusZero.Text, 400.0);
                bool frmMarkVPFrameScale = chkMarkVPFrameScale.Checked;
                bool frmFixNonOrthoLines = chkFixNonOrthoLines.Checked;

                // Units
                bool frmMetricUnits = optMetricUnits.Checked;

                // Save to User Settings
                SettingsSave(frmCTBFilename,
                             frmMinimumObjectSize,
                             frmMinimumAngle,
                             frmDeleteSmallStuff,
                             frmMarkSmallStuff,
                             frmMarkZeroStuff,
                             frmSkipRevitLayers,
                             frmMarkerRadiusSmall,
                             frmMarkerRadiusZero,
                             frmMarkVPFrameScale,
                             frmFixNonOrthoLines,
                             frmMetricUnits);

                PropertiesSet(frmCTBFilename,
                              frmMinimumObjectSize,
                              frmMinimumAngle,
                              frmDeleteSmallStuff,
                              frmMarkSmallStuff,
                              frmMarkZeroStuff,
                              frmSkipRevitLayers,
                              frmMarkerRadiusSmall,
                              frmMarkerRadiusZero,
                              frmMarkVPFrameScale,
                              frmFixNonOrthoLines,
                              frmMetricUnits);

                if (pblnShowSaveMsg == true)
                {
                System.Windows.Forms.MessageBox.Show("Settings saved");
                }
                return true;
            }
            else
            {
                // Also reached when the text box is empty, since an empty path is not an existing
                // file.
                System.Windows.Forms.MessageBox.Show("CTB filename is not valid");
                return false;
            }
        }
        #endregion
        #region Public Static

        /// <summary>
        /// A dialog shown with ShowDialog is not disposed when it closes, so it is disposed here
        /// once ShowDialog returns. The method returns true in every case.
        /// </summary>
        public static bool AboutBoxShowDialog()
        {
            // Display the "About" dialog
            AboutBox dlgAbout = new AboutBox();
            dlgAbout.ShowDialog();
            dlgAbout.Dispose();
            return true;
        }

        /// <summary>
        /// Reads all twelve values from the generated user settings. The ref parameters follow the
        /// same order as SettingsSave and PropertiesSet, so all three signatures must be changed
        /// together.
        /// </summary>
        public static void SettingsGet(ref string pstrCTBFileName, 
                                       ref double pdblMinimumSize, 
                                       ref double pdblMinimumAngle, 
                                       ref bool pblnDeleteSmallStuff, 
                                       ref bool pblnMarkSmallStuff, 
                                       ref bool pblnMarkZeroStuff, 
                                       ref bool pblnSkipRevitLayers, 
                                       ref double pdblMarkerRadiusSmall, 
                                       ref double pdblMarkerRadiusZero, 
                                       ref bool pblnMarkVPFrameScale, 
                                       ref bool pblnFixNonOrthoLines, 
                                       ref bool pblnMetricUnits)
        {
            // Get Properties From Settings
            pstrCTBFileName = Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedCTBFileName;
            pdblMinimumSize = Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedMinimumSize;
            pdblMinimumAngle = Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedMinimumAngle;
            pblnDeleteSmallStuff = Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedDeleteSmallStuff;
            pblnMarkSmallStuff = Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedMarkSmallStuff;
            pblnMarkZeroStuff = Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedMarkZeroStuff;
            pblnSkipRevitLayers = Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedSkipRevitLayers;
            pdblMarkerRadiusSmall = Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedMarkerRadiusSmall;
            pdblMarkerRadiusZero = Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedMarkerRadiusZero;
            pblnMarkVPFrameScale = Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedMarkVPFrameScale;
            pblnFixNonOrthoLines = Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedFixNonOrthoLines;
            pblnMetricUnits = Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedMetricUnits;
        }

        /// <summary>
        /// Writes every value into Settings.Default, then calls Save once so the values are stored
        /// and SettingsGet returns them the next time the form is built.
        /// </summary>
        public static void SettingsSave(string pstrCTBFileName,
                                           double pdblMinimumSize,
                                           double pdblMinimumAngle,
                                           bool pblnDeleteSmallStuff,
                                           bool pblnMarkSmallStuff,
                                           bool pblnMarkZeroStuff,
                                           bool pblnSkipRevitLayers,
                                           double pdblMarkerRadiusSmall,
                                           double pdblMarkerRadiusZero,
                                           bool pblnMarkVPFrameScale,
                                           bool pblnFixNonOrthoLines,
                                           bool pblnMetricUnits)
        {
            // Save Properties
            Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedCTBFileName = pstrCTBFileName;
            Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedMinimumSize = pdblMinimumSize;
            Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedMinimumAngle = pdblMinimumAngle;
            Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedDeleteSmallStuff = pblnDeleteSmallStuff;
            Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedMarkSmallStuff = pblnMarkSmallStuff;
            Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedMarkZeroStuff = pblnMarkZeroStuff;
            Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedSkipRevitLayers = pblnSkipRevitLayers;
            Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedMarkerRadiusSmall = pdblMarkerRadiusSmall;
            Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedMarkerRadiusZero = pdblMarkerRadiusZero;
            Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedMarkVPFrameScale = pblnMarkVPFrameScale;
            Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedFixNonOrthoLines = pblnFixNonOrthoLines;
            Realtime.AutoCAD.Toolkit.Properties.Settings.Default.LastUsedMetricUnits = pblnMetricUnits;
            Realtime.AutoCAD.Toolkit.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Copies the values into PropertySets.CleanupOptionsProps without saving them anywhere.
        /// The unit radio handlers read MinimumSize back from there when they rebuild the size
        /// list.
        /// </summary>
        public static void PropertiesSet(string pstrCTBFileName,
                                           double pdblMinimumSize,
                                           double pdblMinimumAngle,
                                           bool pblnDeleteSmallStuff,
                                           bool pblnMarkSmallStuff,
                                           bool pblnMarkZeroStuff,
                                           bool pblnSkipRevitLayers,
                                           double pdblMarkerRadiusSmall,
                                           double pdblMarkerRadiusZero,
                                           bool pblnMarkVPFrameScale,
                                           bool pblnFixNonOrthoLines,
                                           bool pblnMetricUnits)
        {
            // Save Properties
            PropertySets.CleanupOptionsProps.CTBFileName = pstrCTBFileName;
            PropertySets.CleanupOptionsProps.MinimumSize = pdblMinimumSize;
            PropertySets.CleanupOptionsProps.MinimumAngle = pdblMinimumAngle;
            PropertySets.CleanupOptionsProps.DeleteSmallStuff = pblnDeleteSmallStuff;
            PropertySets.CleanupOptionsProps.MarkSmallStuff = pblnMarkSmallStuff;
            PropertySets.CleanupOptionsProps.MarkZeroStuff = pblnMarkZeroStuff;
            PropertySets.CleanupOptionsProps.SkipRevitLayers = pblnSkipRevitLayers;
            PropertySets.CleanupOptionsProps.MarkerRadiusSmall = pdblMarkerRadiusSmall;
            PropertySets.CleanupOptionsProps.MarkerRadiusZero = pdblMarkerRadiusZero;
            PropertySets.CleanupOptionsProps.MarkVPFrameScale = pblnMarkVPFrameScale;
            PropertySets.CleanupOptionsProps.FixNonOrthoLines = pblnFixNonOrthoLines;
            PropertySets.CleanupOptionsProps.MetricUnits = pblnMetricUnits;
        }

        #endregion

        #region Checkbox Checked...
        private void chkMinimumMark_CheckedChanged(object sender, EventArgs e)
        {
            // The radius box is enabled only while its marker option is checked, so the radius
            // text is editable only when it applies. SaveClick still reads the text either way.
            txtMarkerRadiusSmall.Enabled = chkMinimumMark.Checked;
        }

        private void chkZeroMark_CheckedChanged(object sender, EventArgs e)
        {
            txtMarkerRadiusZero.Enabled = chkZeroMark.Checked;
        }
        #endregion
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null when nothing was added to the container; disposing=false means
            // the call came from a finalizer, where managed objects must not be touched.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CleanupOptionsForm));
            this.grpErrorMarkerOptions = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.grpUnits = new System.Windows.Forms.GroupBox();
            this.optMetricUnits = new System.Windows.Forms.RadioButton();
            this.optUSAUnits = new System.Windows.Forms.RadioButton();
            this.lblMinSizeUSAUnits = new System.Windows.Forms.Label();
            this.chkFixNonOrthoLines = new System.Windows.Forms.CheckBox();
            this.chkMarkVPFrameScale = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtMarkerRadiusZero = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtMarkerRadiusSmall = new System.Windows.Forms.TextBox();
            this.chkRevitLayerSkip = new System.Windows.Forms.CheckBox();
            this.chkZeroMark = new System.Windows.Forms.CheckBox();
            this.chkMinimumMark = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cboMinAngle = new System.Windows.Forms.ComboBox();
            this.lblMinSize = new System.Windows.Forms.Label();
            this.cboMinSize = new System.Windows.Forms.ComboBox();
            this.chkMinimumDelete = new System.Windows.Forms.CheckBox();
            this.lblMinSizeMetricUnits = new System.Windows.Forms.Label();
            this.cmdExit = new System.Windows.Forms.Button();
            this.cmdProcessDwg = new System.Windows.Forms.Button();
            this.grpCTBFileName = new System.Windows.Forms.GroupBox();
            this.cmdCTBFileBrowse = new System.Windows.Forms.Button();
            this.txtCTBFileName = new System.Windows.Forms.TextBox();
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
            this.grpErrorMarkerOptions.Controls.Add(this.label2);
            this.grpErrorMarkerOptions.Controls.Add(this.grpUnits);
            this.grpErrorMarkerOptions.Controls.Add(this.lblMinSizeUSAUnits);
            this.grpErrorMarkerOptions.Controls.Add(this.chkFixNonOrthoLines);
            this.grpErrorMarkerOptions.Controls.Add(this.chkMarkVPFrameScale);
            this.grpErrorMarkerOptions.Controls.Add(this.label4);
            this.grpErrorMarkerOptions.Controls.Add(this.txtMarkerRadiusZero);
            this.grpErrorMarkerOptions.Controls.Add(this.label1);
            this.grpErrorMarkerOptions.Controls.Add(this.txtMarkerRadiusSmall);
            this.grpErrorMarkerOptions.Controls.Add(this.chkRevitLayerSkip);
            this.grpErrorMarkerOptions.Controls.Add(this.chkZeroMark);
            this.grpErrorMarkerOptions.Controls.Add(this.chkMinimumMark);
            this.grpErrorMarkerOptions.Controls.Add(this.label3);
            this.grpErrorMarkerOptions.Controls.Add(this.cboMinAngle);
            this.grpErrorMarkerOptions.Controls.Add(this.lblMinSize);
            this.grpErrorMarkerOptions.Controls.Add(this.cboMinSize);
            this.grpErrorMarkerOptions.Controls.Add(this.chkMinimumDelete);
            this.grpErrorMarkerOptions.Controls.Add(this.lblMinSizeMetricUnits);
            this.grpErrorMarkerOptions.Location = new System.Drawing.Point(12, 12);
            this.grpErrorMarkerOptions.Name = "grpErrorMarkerOptions";
            this.grpErrorMarkerOptions.Size = new System.Drawing.Size(480, 281);
            this.grpErrorMarkerOptions.TabIndex = 0;
            this.grpErrorMarkerOptions.TabStop = false;
            this.grpErrorMarkerOptions.Text = "Drawing Cleanup Options";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(277, 54);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "> 0.11°";
            this.toolTip1.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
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
            // lblMinSizeUSAUnits
            // 
            this.lblMinSizeUSAUnits.AutoSize = true;
            this.lblMinSizeUSAUnits.Location = new System.Drawing.Point(277, 27);
            this.lblMinSizeUSAUnits.Name = "lblMinSizeUSAUnits";
            this.lblMinSizeUSAUnits.Size = new System.Drawing.Size(60, 13);
            this.lblMinSizeUSAUnits.TabIndex = 16;
            this.lblMinSizeUSAUnits.Text = "> 0.04 inch";
            this.toolTip1.SetToolTip(this.lblMinSizeUSAUnits, resources.GetString("lblMinSizeUSAUnits.ToolTip"));
            // 
            // chkFixNonOrthoLines
            // 
            this.chkFixNonOrthoLines.AutoSize = true;
            this.chkFixNonOrthoLines.Location = new System.Drawing.Point(6, 188);
            this.chkFixNonOrthoLines.Name = "chkFixNonOrthoLines";
            this.chkFixNonOrthoLines.Size = new System.Drawing.Size(119, 17);
            this.chkFixNonOrthoLines.TabIndex = 13;
            this.chkFixNonOrthoLines.Text = "Fix Non-Ortho Lines";
            this.toolTip1.SetToolTip(this.chkFixNonOrthoLines, "Near-Ortho objects found within the Angle Tolerance\r\nsetting will be corrected to" +
        " vertical or horizontal.");
            this.chkFixNonOrthoLines.UseVisualStyleBackColor = true;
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
            // 
            // txtMarkerRadiusZero
            // 
            this.txtMarkerRadiusZero.Location = new System.Drawing.Point(214, 117);
            this.txtMarkerRadiusZero.Name = "txtMarkerRadiusZero";
            this.txtMarkerRadiusZero.Size = new System.Drawing.Size(75, 20);
            this.txtMarkerRadiusZero.TabIndex = 10;
            this.txtMarkerRadiusZero.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(295, 97);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(139, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Marker Circle Radius (Small)";
            this.toolTip1.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // txtMarkerRadiusSmall
            // 
            this.txtMarkerRadiusSmall.Location = new System.Drawing.Point(214, 94);
            this.txtMarkerRadiusSmall.Name = "txtMarkerRadiusSmall";
            this.txtMarkerRadiusSmall.Size = new System.Drawing.Size(75, 20);
            this.txtMarkerRadiusSmall.TabIndex = 8;
            this.txtMarkerRadiusSmall.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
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
            this.chkZeroMark.CheckedChanged += new System.EventHandler(this.chkZeroMark_CheckedChanged);
            // 
            // chkMinimumMark
            // 
            this.chkMinimumMark.AutoSize = true;
            this.chkMinimumMark.Checked = true;
            this.chkMinimumMark.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMinimumMark.Location = new System.Drawing.Point(6, 96);
            this.chkMinimumMark.Name = "chkMinimumMark";
            this.chkMinimumMark.Size = new System.Drawing.Size(195, 17);
            this.chkMinimumMark.TabIndex = 5;
            this.chkMinimumMark.Text = "Mark Minimum Size Object Location";
            this.toolTip1.SetToolTip(this.chkMinimumMark, "Draw a circle marker centred on the found object.");
            this.chkMinimumMark.UseVisualStyleBackColor = true;
            this.chkMinimumMark.CheckedChanged += new System.EventHandler(this.chkMinimumMark_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(87, 54);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(171, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Minimum Line Angle - Revit Prefers";
            this.toolTip1.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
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
            this.cboMinAngle.Location = new System.Drawing.Point(6, 46);
            this.cboMinAngle.Name = "cboMinAngle";
            this.cboMinAngle.Size = new System.Drawing.Size(75, 21);
            this.cboMinAngle.TabIndex = 3;
            this.toolTip1.SetToolTip(this.cboMinAngle, "Type or select minimum angle in decimal format");
            // 
            // lblMinSize
            // 
            this.lblMinSize.AutoSize = true;
            this.lblMinSize.Location = new System.Drawing.Point(87, 27);
            this.lblMinSize.Name = "lblMinSize";
            this.lblMinSize.Size = new System.Drawing.Size(175, 13);
            this.lblMinSize.TabIndex = 2;
            this.lblMinSize.Text = "Minimum Size Object - Revit Prefers";
            this.toolTip1.SetToolTip(this.lblMinSize, resources.GetString("lblMinSize.ToolTip"));
            // 
            // cboMinSize
            // 
            this.cboMinSize.FormattingEnabled = true;
            this.cboMinSize.Location = new System.Drawing.Point(6, 19);
            this.cboMinSize.Name = "cboMinSize";
            this.cboMinSize.Size = new System.Drawing.Size(75, 21);
            this.cboMinSize.TabIndex = 1;
            this.toolTip1.SetToolTip(this.cboMinSize, "Type or select minimum size in decimal format");
            // 
            // chkMinimumDelete
            // 
            this.chkMinimumDelete.AutoSize = true;
            this.chkMinimumDelete.Location = new System.Drawing.Point(6, 73);
            this.chkMinimumDelete.Name = "chkMinimumDelete";
            this.chkMinimumDelete.Size = new System.Drawing.Size(158, 17);
            this.chkMinimumDelete.TabIndex = 0;
            this.chkMinimumDelete.Text = "Delete Minimum Size Object";
            this.toolTip1.SetToolTip(this.chkMinimumDelete, "Based on the minimum size specified, delete the object.\r\nNote: deleted object lo" +
        "cation can still be marked for checking.");
            this.chkMinimumDelete.UseVisualStyleBackColor = true;
            // 
            // lblMinSizeMetricUnits
            // 
            this.lblMinSizeMetricUnits.AutoSize = true;
            this.lblMinSizeMetricUnits.Location = new System.Drawing.Point(277, 27);
            this.lblMinSizeMetricUnits.Name = "lblMinSizeMetricUnits";
            this.lblMinSizeMetricUnits.Size = new System.Drawing.Size(50, 13);
            this.lblMinSizeMetricUnits.TabIndex = 17;
            this.lblMinSizeMetricUnits.Text = "> 1.0 mm";
            this.toolTip1.SetToolTip(this.lblMinSizeMetricUnits, resources.GetString("lblMinSizeMetricUnits.ToolTip"));
            // 
            // cmdExit
            // 
            this.cmdExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdExit.Location = new System.Drawing.Point(417, 356);
            this.cmdExit.Name = "cmdExit";
            this.cmdExit.Size = new System.Drawing.Size(75, 23);
            this.cmdExit.TabIndex = 4;
            this.cmdExit.Text = "Cancel";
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
            this.cmdProcessDwg.Text = "Process";
            this.toolTip1.SetToolTip(this.cmdProcessDwg, "Current settings will be saved and the drawing\r\nprocessed to prepare for import " +
        "to Revit Details");
            this.cmdProcessDwg.UseVisualStyleBackColor = true;
            this.cmdProcessDwg.Click += new System.EventHandler(this.cmdProcessDwg_Click);
            // 
            // grpCTBFileName
            // 
            this.grpCTBFileName.Controls.Add(this.cmdCTBFileBrowse);
            this.grpCTBFileName.Controls.Add(this.txtCTBFileName);
            this.grpCTBFileName.Location = new System.Drawing.Point(12, 299);
            this.grpCTBFileName.Name = "grpCTBFileName";
            this.grpCTBFileName.Size = new System.Drawing.Size(480, 51);
            this.grpCTBFileName.TabIndex = 6;
            this.grpCTBFileName.TabStop = false;
            this.grpCTBFileName.Text = "CTB File Name/Location";
            // 
            // cmdCTBFileBrowse
            // 
            this.cmdCTBFileBrowse.Location = new System.Drawing.Point(451, 19);
            this.cmdCTBFileBrowse.Name = "cmdCTBFileBrowse";
            this.cmdCTBFileBrowse.Size = new System.Drawing.Size(23, 23);
            this.cmdCTBFileBrowse.TabIndex = 5;
            this.cmdCTBFileBrowse.Text = "...";
            this.cmdCTBFileBrowse.UseVisualStyleBackColor = true;
            this.cmdCTBFileBrowse.Click += new System.EventHandler(this.cmdCTBFileBrowse_Click);
            // 
            // txtCTBFileName
            // 
            this.txtCTBFileName.Location = new System.Drawing.Point(6, 19);
            this.txtCTBFileName.Name = "txtCTBFileName";
            this.txtCTBFileName.Size = new System.Drawing.Size(439, 20);
            this.txtCTBFileName.TabIndex = 4;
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
            // CleanupOptionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdExit;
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
            this.Name = "CleanupOptionsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Realtime - AutoCAD to Revit 2D";
            this.grpErrorMarkerOptions.ResumeLayout(false);
            this.grpErrorMarkerOptions.PerformLayout();
            this.grpUnits.ResumeLayout(false);
            this.grpUnits.PerformLayout();
            this.grpCTBFileName.ResumeLayout(false);
            this.grpCTBFileName.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
