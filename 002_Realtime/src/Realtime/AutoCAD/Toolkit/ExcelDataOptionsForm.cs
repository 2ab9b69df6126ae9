/*
 * The constructor lays the controls out top to bottom, creating only the ones its data type uses,
 * then loads them from the shared option values. When the dialog closes with OK, the closing
 * handler checks that the Excel file exists and then writes the values back. The Layer and Saudi
 * layouts leave some control fields null, so each later step that touches those fields returns
 * early by type, in the same order as the constructor. The static show method runs the modal
 * dialog and hands back the area conversion choice, which none of this code stores in the shared
 * options.
 */
using System;
using System.IO;
using System.Windows.Forms;
using AcApp = Autodesk.AutoCAD.ApplicationServices.Application;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// The Excel data options of DDRTKK and DDRTSA ("Krooki", "Saudi": the Krooki* values of
    /// PropertySets.ExcelDataOptionsProps) and DDRTLX ("Layer": the Layer* values). It starts from
    /// the values last set there and writes them back when closed with OK.
    /// </summary>
    public class ExcelDataOptionsForm : Form
    {
        /// <summary>
        /// Compared exactly. "Layer" and "Krooki" pick their own layouts, and any other string,
        /// "Saudi" included, gets the unit ID and area fields without the Krooki-only rows.
        /// </summary>
        private readonly string m_strDataType;
        /// <summary>
        /// Top of the next row. AddRow moves it down 28 pixels per row, and the buttons and client
        /// height are placed from its final value.
        /// </summary>
        private int m_intTop = 12;
        private TextBox txtXLSFileName;
        private TextBox txtXLSWorksheetName;
        private TextBox txtXLSColumnPriKey;
        private NumericUpDown nudXLSRowFirst;
        private NumericUpDown nudXLSRowLast;
        /// <summary>
        /// Created only for "Krooki", as are txtTitleBlockName, cboBuildingType and chkDataImport.
        /// txtXLSColumnPriKey and chkSqMetresConvert stay null for "Layer".
        /// </summary>
        private NumericUpDown nudXLSRowCommon;
        private TextBox txtTitleBlockName;
        private ComboBox cboBuildingType;
        private CheckBox chkDataImport;
        private CheckBox chkSqMetresConvert;
        private CheckBox chkDisplayDebugMessages;

        /// <summary>
        /// Convert the polyline areas from mm² to m² (Krooki export and Saudi export).
        /// </summary>
        private bool SqMetresConvert => chkSqMetresConvert != null && chkSqMetresConvert.Checked;

        public ExcelDataOptionsForm(string pstrDataType)
        {
            m_strDataType = pstrDataType;
            bool lblnLayer = pstrDataType == "Layer";
            bool lblnKrooki = pstrDataType == "Krooki";

            txtXLSFileName = (TextBox)AddRow("Excel file", new TextBox { Width = 260 });
            // Reads Top after AddRow has set it, so the button sits on the Excel file row, at 400,
            // just right of the textbox that ends at 394.
            Button cmdBrowse = new Button { Text = "...", Width = 30, Left = 400, Top = txtXLSFileName.Top };
            cmdBrowse.Click += (s, e) => XLSFileBrowseClick();
            Controls.Add(cmdBrowse);
            txtXLSWorksheetName = (TextBox)AddRow("Worksheet", new TextBox { Width = 260 });
            if (!lblnLayer) txtXLSColumnPriKey = (TextBox)AddRow("Unit ID column", new TextBox { Width = 60 });
            nudXLSRowFirst = (NumericUpDown)AddRow("First row", NewRowBox());
            nudXLSRowLast = (NumericUpDown)AddRow("Last row", NewRowBox());
            if (lblnKrooki)
            {
                nudXLSRowCommon = (NumericUpDown)AddRow("Common row", NewRowBox());
                txtTitleBlockName = (TextBox)AddRow("Title block", new TextBox { Width = 260 });
                cboBuildingType = (ComboBox)AddRow("Building type", new ComboBox { Width = 120, DropDownStyle = ComboBoxStyle.DropDownList });
                cboBuildingType.Items.AddRange(new object[] { "Apartment", "Townhouse" });
                chkDataImport = (CheckBox)AddRow(string.Empty, new CheckBox { Text = "Import Excel data into the title blocks", Width = 300 });
            }
            // PropertiesGet never loads this box, so it starts unchecked each time the dialog
            // opens.
            if (!lblnLayer) chkSqMetresConvert = (CheckBox)AddRow(string.Empty, new CheckBox { Text = "Convert areas to square metres", Width = 300 });
            chkDisplayDebugMessages = (CheckBox)AddRow(string.Empty, new CheckBox { Text = "Display debug messages", Width = 300 });

            // m_intTop is now below the last row. For "Layer", five rows give 12 + 5 × 28 = 152,
            // so the buttons sit at 160 and the client height is 196. "Krooki" has eleven rows,
            // giving 320, 328 and 364.
            Button cmdOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 274, Top = m_intTop + 8 };
            Button cmdCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 355, Top = m_intTop + 8 };
            Controls.Add(cmdOK);
            Controls.Add(cmdCancel);
            // Enter and Escape act like the two buttons, so pressing Enter also goes through the
            // file check in the closing handler.
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
            ClientSize = new System.Drawing.Size(442, m_intTop + 44);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = pstrDataType + " Excel Data Options";

            // Must run after every row exists, because it writes into the controls; the closing
            // handler is attached only afterwards.
            PropertiesGet();
            FormClosing += ExcelDataOptionsForm_FormClosing;
        }

        private Control AddRow(string pstrLabel, Control pctlInput)
        {
            // The label sits 3 pixels below its input so their text lines up. An empty label text
            // still takes its slot, which keeps the input column aligned.
            Controls.Add(new Label { Text = pstrLabel, Left = 12, Top = m_intTop + 3, Width = 120 });
            pctlInput.Left = 134;
            pctlInput.Top = m_intTop;
            Controls.Add(pctlInput);
            m_intTop += 28;
            return pctlInput;
        }

        /// <summary>
        /// Row boxes accept only whole rows from 1 through 1048576.
        /// </summary>
        private static NumericUpDown NewRowBox() => new NumericUpDown { Width = 80, Minimum = 1, Maximum = 1048576 };

        /// <summary>
        /// Raises a stored row of zero or below to 1, the box minimum. For example, a stored 0
        /// shows as row 1 and is saved back as 1 on OK.
        /// </summary>
        private static decimal RowValue(int pintRow) => Math.Max(1, pintRow);

        /// <summary>
        /// Fills the fields from PropertySets.ExcelDataOptionsProps.
        /// </summary>
        private void PropertiesGet()
        {
            chkDisplayDebugMessages.Checked = PropertySets.ExcelDataOptionsProps.DisplayDebugMessages;
            // Layer returns here, before the unit ID field, which is null for it.
            if (m_strDataType == "Layer")
            {
                txtXLSFileName.Text = PropertySets.ExcelDataOptionsProps.LayerXLSFileName;
                txtXLSWorksheetName.Text = PropertySets.ExcelDataOptionsProps.LayerXLSWorksheetName;
                nudXLSRowFirst.Value = RowValue(PropertySets.ExcelDataOptionsProps.LayerXLSRowFirst);
                nudXLSRowLast.Value = RowValue(PropertySets.ExcelDataOptionsProps.LayerXLSRowLast);
                return;
            }
            txtXLSFileName.Text = PropertySets.ExcelDataOptionsProps.KrookiXLSFileName;
            txtXLSWorksheetName.Text = PropertySets.ExcelDataOptionsProps.KrookiXLSWorksheetName;
            txtXLSColumnPriKey.Text = PropertySets.ExcelDataOptionsProps.KrookiXLSColumnPriKey;
            nudXLSRowFirst.Value = RowValue(PropertySets.ExcelDataOptionsProps.KrookiXLSRowFirst);
            nudXLSRowLast.Value = RowValue(PropertySets.ExcelDataOptionsProps.KrookiXLSRowLast);
            // Saudi stops here, because the four Krooki-only controls don't exist for it.
            if (m_strDataType != "Krooki") return;
            nudXLSRowCommon.Value = RowValue(PropertySets.ExcelDataOptionsProps.KrookiXLSRowCommon);
            txtTitleBlockName.Text = PropertySets.ExcelDataOptionsProps.KrookiTitleBlockName;
            // Any stored value other than "Townhouse", empty or null included, selects
            // "Apartment". The list therefore always has a selection, and the cast on save gets
            // one of the two items.
            cboBuildingType.SelectedItem = PropertySets.ExcelDataOptionsProps.KrookiBuildingType == "Townhouse" ? "Townhouse" : "Apartment";
            chkDataImport.Checked = PropertySets.ExcelDataOptionsProps.KrookiDataImport;
        }

        /// <summary>
        /// Writes the fields to PropertySets.ExcelDataOptionsProps.
        /// </summary>
        private void PropertiesSet()
        {
            PropertySets.ExcelDataOptionsProps.DisplayDebugMessages = chkDisplayDebugMessages.Checked;
            // Branches exactly like PropertiesGet, so only the controls that exist for this type
            // are read.
            if (m_strDataType == "Layer")
            {
                PropertySets.ExcelDataOptionsProps.LayerXLSFileName = txtXLSFileName.Text;
                PropertySets.ExcelDataOptionsProps.LayerXLSWorksheetName = txtXLSWorksheetName.Text;
                PropertySets.ExcelDataOptionsProps.LayerXLSRowFirst = (int)nudXLSRowFirst.Value;
                PropertySets.ExcelDataOptionsProps.LayerXLSRowLast = (int)nudXLSRowLast.Value;
                return;
            }
            PropertySets.ExcelDataOptionsProps.KrookiXLSFileName = txtXLSFileName.Text;
            PropertySets.ExcelDataOptionsProps.KrookiXLSWorksheetName = txtXLSWorksheetName.Text;
            PropertySets.ExcelDataOptionsProps.KrookiXLSColumnPriKey = txtXLSColumnPriKey.Text;
            PropertySets.ExcelDataOptionsProps.KrookiXLSRowFirst = (int)nudXLSRowFirst.Value;
            PropertySets.ExcelDataOptionsProps.KrookiXLSRowLast = (int)nudXLSRowLast.Value;
            if (m_strDataType != "Krooki") return;
            PropertySets.ExcelDataOptionsProps.KrookiXLSRowCommon = (int)nudXLSRowCommon.Value;
            PropertySets.ExcelDataOptionsProps.KrookiTitleBlockName = txtTitleBlockName.Text;
            PropertySets.ExcelDataOptionsProps.KrookiBuildingType = (string)cboBuildingType.SelectedItem;
            PropertySets.ExcelDataOptionsProps.KrookiDataImport = chkDataImport.Checked;
        }

        /// <summary>
        /// OK keeps the dialog open until the Excel file exists, then saves the values.
        /// </summary>
        private void ExcelDataOptionsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel, Escape and the window's close box all leave here without saving, so the
            // shared options keep their earlier values.
            if (DialogResult != DialogResult.OK) return;
            if (!File.Exists(txtXLSFileName.Text))
            {
                MessageBox.Show("Excel file not found: [" + txtXLSFileName.Text + "]", "Error");
                // Cancelling the close keeps the dialog open with the entered values, so the path
                // can be corrected.
                e.Cancel = true;
                return;
            }
            PropertiesSet();
        }

        private void XLSFileBrowseClick()
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.CheckFileExists = true;
                ofd.Filter = "Excel Files (*.xlsx)|*.xlsx";
                ofd.Title = "Select an Excel XLSX file";
                // An existing path in the box seeds the folder and file name; otherwise the file
                // dialog opens at its default folder.
                if (File.Exists(txtXLSFileName.Text))
                {
                    ofd.InitialDirectory = Path.GetDirectoryName(txtXLSFileName.Text);
                    ofd.FileName = Path.GetFileName(txtXLSFileName.Text);
                }
                // Cancelling the file dialog leaves the text as it was.
                if (ofd.ShowDialog() == DialogResult.OK) txtXLSFileName.Text = ofd.FileName;
            }
        }

        /// <summary>
        /// Shows the dialog for pstrDataType ("Krooki", "Saudi" or "Layer") and returns true when
        /// it closes with OK, having filled PropertySets.ExcelDataOptionsProps.
        /// </summary>
        public static bool ExcelDataOptionsShowDialog(string pstrDataType, out bool pblnSqMetresConvert)
        {
            using (ExcelDataOptionsForm frmOptions = new ExcelDataOptionsForm(pstrDataType))
            {
                bool lblnOK = AcApp.ShowModalDialog(frmOptions) == DialogResult.OK;
                // Read before the using block disposes the form. It is set on Cancel as well,
                // holding whatever the box showed, and is false for "Layer", which has no such
                // box.
                pblnSqMetresConvert = frmOptions.SqMetresConvert;
                return lblnOK;
            }
        }
    }
}
