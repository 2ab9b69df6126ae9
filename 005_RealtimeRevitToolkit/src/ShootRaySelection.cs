/*
 * Shows a dialog that casts a ray through a named 3D view of the active Revit document and lists
 * every reference it hits in a grid. The origin and direction come from text boxes, and a
 * non-template View3D is looked up by name. A ReferenceIntersector returns the hits, and each hit
 * becomes one text row. The static entry method stores the document in a static field before the
 * form is built; the Test, export and select handlers read that field or the static UIApplication
 * later. The grid can be written beside the model file as CSV or XML, and the ID in the current
 * row can be shown in the model.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Media.Media3D;

using Realtime.Revit.Toolkit;
using Realtime.Common.Toolkit;

namespace Realtime.Revit.Toolkit
{
    public partial class ShootRaySelection : Form
    {
        #region Constructor
        /// <summary>
        /// Makes Autodesk Revit services available to the form and fills the grid with the ray data.
        /// </summary>
        /// <param name="uiapp"></param>
        public ShootRaySelection(Autodesk.Revit.UI.UIApplication uiapp)
        {
            // This must run first, because the grid columns and text boxes used below are created
            // here. The text boxes start as "0, 0, 0", "1, 0, 0" and "{3D}", so the first fill
            // uses those values.
            InitializeComponent();
            // The field is static, so every instance shares it; cmdSelect_Click later passes it to
            // the selection helpers.
            m_uiApp = uiapp;
            Autodesk.Revit.DB.Document doc = uiapp.ActiveUIDocument.Document;

            // Column alignment is set before rows are added; each column is looked up by its
            // designer Name.
            setGridFormatting();
            //
            double TotalFound = getRayDataToGrid(doc);
            // TotalFound is the number of hits, or 0 when the named view is not found.
            setFrameTitle("Elements: Total Found [" + TotalFound.ToString() + "]");
            // The ID cells hold text, so this sort compares strings rather than numbers.
            setGridSort("ID", true);
        }
        #endregion Constructor

        #region Static Method
        /// <summary>
        /// This is the entry method for invoking this form, which captures values and returns in
        /// a single call.
        /// </summary>
        /// <param name="uiapp"></param>
        /// <returns></returns>
        public static bool ShootRaySelectionShowDialog(UIApplication uiapp)
        {
            // This stays false unless the dialog ends with DialogResult.OK; the Exit button sets
            // Cancel, which makes it false.
            bool blnResult = false;
            // The static document is set before the form is constructed, because the Test and
            // Export handlers read m_Doc rather than a per-instance value.
            m_Doc = uiapp.ActiveUIDocument.Document;

            ShootRaySelection dlg = new ShootRaySelection(uiapp);
            // ShowDialog blocks until the form closes, so the rows, exports and selections all
            // happen inside this call.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                dlg.Dispose();
                blnResult = true;
            }

            return blnResult;
        }
        #endregion Static Method

        #region Test Methods
        private void cmdTest_Click(object sender, EventArgs e)
        {
            // Rereads the three text boxes and casts the ray again, replacing the grid rows with
            // the new hits.
            double TotalFound = getRayDataToGrid(m_Doc);
            setFrameTitle("Elements: Total Found [" + TotalFound.ToString() + "]");
        }
        /// <summary>
        /// finds the references hit by a ray from the origin along the vector in the given 3D view
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="origin"></param>
        /// <param name="vector"></param>
        /// <param name="v3D"></param>
        /// <returns></returns>
        public IList<ReferenceWithContext> ShootRay(Document doc, XYZ origin, XYZ vector, View3D v3D)
        {
            // No element filter is given, so Find returns references from any element it hits. The
            // hits are not restricted to a single target type. Each hit carries its distance from
            // the origin as Proximity.
            ReferenceIntersector refInter = new ReferenceIntersector(v3D);
            IList<ReferenceWithContext> refContext = refInter.Find(origin, vector);
            return refContext;
        }
        /// <summary>
        /// gets the non-template 3D view with the given name
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="viewName"></param>
        /// <returns></returns>
        private View3D Get3DView(Document doc, string viewName)
        {
            View3D v3D = null;
            // Collects every View3D in the document, then picks one below by exact name.
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            collector.OfClass(typeof(View3D));
            collector.ToElements();
            // The first view whose Name equals viewName exactly wins and stops the loop; if none
            // matches, null is returned.
            foreach (View3D v in collector)
            {
                // Templates are skipped, so a view template with the same name is never returned.
                if (v != null && !v.IsTemplate)
                {
                    if (v.Name == viewName)
                    {
                        v3D = v;
                        break;
                    }
                }
            }
            return v3D;
        }
        /// <summary>
        /// gets ray data and inserts them into grid
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        private double getRayDataToGrid(Document doc)
        {
            // variable declarations
            string strStableRepresentation = string.Empty;
            ElementId elemId = null;
            ElementReferenceType elemRefType;
            string strRefType = string.Empty;
            XYZ globalPoint = new XYZ();
            double proximity = 0;
            UV uvPoint = null;
            //
            string strID = string.Empty;
            string strElement = string.Empty;
            string strGeometricObject = string.Empty;
            string strRefTypeName = string.Empty;
            string strRefPoint = string.Empty;
            string strRefProx = string.Empty;
            string strRefUVPoint = string.Empty;

            // 1. get the origin and vector location from input form
            Point3D p3dOrigin = StringTools.StringToPoint3D(txtOrigin.Text);
            // The parsed Point3D is copied into a Revit XYZ. With the defaults, the ray starts at
            // the model origin and runs along the positive X axis.
            XYZ xyzOrigin = new XYZ(p3dOrigin.X, p3dOrigin.Y, p3dOrigin.Z);

            Point3D p3dVector = StringTools.StringToPoint3D(txtVector.Text);
            XYZ xyzVector = new XYZ(p3dVector.X, p3dVector.Y, p3dVector.Z);

            // 2. make the ReferenceIntersector collection
            View3D v3D = Get3DView(doc, txt3DView.Text);
            // The early return happens before the grid is cleared, so rows from an earlier run
            // stay visible while the title reports 0.
            if (v3D == null)
            {
                MessageBox.Show("3D view not found: " + txt3DView.Text);
                return 0;
            }
            // Clearing first means repeated Test clicks replace rows instead of stacking them.
            this.dataGridView1.Rows.Clear();
            IList<ReferenceWithContext> referenceWithContexts = ShootRay(doc, xyzOrigin, xyzVector, v3D);
            // The count is taken before the loop, so it equals the number of rows added below.
            double TotalFound = referenceWithContexts.Count;
            foreach (var rwc in referenceWithContexts)
            {
                Reference refNext = rwc.GetReference();
                // The reference's stable representation string fills the Element column.
                strStableRepresentation = refNext.ConvertToStableRepresentation(doc);
                elemId = refNext.ElementId;
                elemRefType = refNext.ElementReferenceType;
                // The reference's own ToString text fills the GeomObject column.
                strRefType = refNext.ToString();
                globalPoint = refNext.GlobalPoint;
                proximity = rwc.Proximity;
                uvPoint = refNext.UVPoint;
                // Add New Row
                strElement = strStableRepresentation;
                strID = elemId.ToString();
                strRefTypeName = elemRefType.ToString();
                strGeometricObject = strRefType.ToString();
                strRefPoint = globalPoint.ToString();
                strRefProx = proximity.ToString();
                // A reference may have no UV parameters, so a null UVPoint is written as "NULL"
                // instead of calling ToString on it.
                if (uvPoint != null)
                {
                    strRefUVPoint = uvPoint.ToString();
                }
                else
                {
                    strRefUVPoint = "NULL";
                }
                // The value order must match the column order Element, ID, ElemRefType,
                // GeomObject, GlobalPoint, Proximity, UVPoint, because Rows.Add fills cells by
                // position.
                var args = new object[] { strElement.ToString(), strID.ToString(), strRefTypeName, strGeometricObject, strRefPoint.ToString(), strRefProx.ToString(), strRefUVPoint.ToString() };
                // Rows are appended to the grid, which is cleared before each fill.
                this.dataGridView1.Rows.Add(args);
            }

            return TotalFound;
        }
        #endregion Test Methods

        #region DGW Formatting
        private void setGridFormatting()
        {
            /// set the column formatting
            dataGridView1.Columns["ID"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            // Each name must match a column Name set in InitializeComponent. The name indexer
            // returns null for an unknown name, and setting its style would then throw.
            dataGridView1.Columns["Element"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns["ElemRefType"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns["GeomObject"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridView1.Columns["GlobalPoint"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView1.Columns["Proximity"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView1.Columns["UVPoint"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }
        private void setGridSort(string pstrColumnName, bool pblnAscending)
        {
            // Ascending is the default; only an explicit false gives Descending.
            ListSortDirection direction = ListSortDirection.Ascending;
            if (pblnAscending == false)
            {
                direction = ListSortDirection.Descending;
            }
            this.dataGridView1.Sort(this.dataGridView1.Columns["ID"], direction);
        }
        private void setFrameTitle(string pstrTitle)
        {
            // The group box caption above the grid serves as the result title, for example
            // "Elements: Total Found [3]".
            grpDataGrid.Text = pstrTitle;
        }
        #endregion DGW Formatting

        #region Export Data
        private DataTable getDataTableFromDGV(DataGridView dgv)
        {
            // Builds an untyped table for the XML export, with one column per visible grid column.
            var dt = new DataTable();
            foreach (DataGridViewColumn column in dgv.Columns)
            {
                if (column.Visible)
                {
                    // Add() with no arguments gives default names such as Column1 and Column2, so
                    // the XML uses those names rather than the grid headers.
                    dt.Columns.Add();
                }
            }
            // One buffer is reused for every row. DataRowCollection.Add copies the values into a
            // new DataRow, so later rows do not overwrite earlier ones.
            object[] cellValues = new object[dgv.Columns.Count];
            foreach (DataGridViewRow row in dgv.Rows)
            {
                for (int i = 0; i < row.Cells.Count; i++)
                {
                    cellValues[i] = row.Cells[i].Value;
                }
                dt.Rows.Add(cellValues);
            }

            return dt;
        }
        /// <summary>
        /// click event driver method to export data from grid to specified location
        /// </summary>
        private void ExportDataClick()
        {
            string strExportType = string.Empty;
            // optCSV starts checked in the designer, so CSV is the default unless XML is chosen.
            bool blnCSVFormat = optCSV.Checked;
            /// export file with extensions depending on selected export type
            if (blnCSVFormat == true)
            {
                strExportType = "csv";
            }
            else
            {
                strExportType = "xml";
            }
            string strPath = m_Doc.PathName;
            // The extension of the model's file is swapped to csv or xml, so the export is written
            // beside the model under its name.
            string strFileName = Path.ChangeExtension(strPath, strExportType);
            try
            {
                if (blnCSVFormat == true)
                {
                    // The second argument false means an existing file of that name is overwritten
                    // rather than appended to.
                    StreamWriter sw = new StreamWriter(strFileName, false);
                    // first line of the CSV file will contain the headers
                    string headers = "";

                    // This is the index of the last column, not the count: with seven columns it
                    // is 6, and the loops run from 1 to 6 after the first column is handled.
                    int iColumnCount = this.dataGridView1.ColumnCount - 1;
                    if (iColumnCount >= 0)
                    {
                        // Each header is wrapped in double quotes and joined by commas, giving
                        // "Element","ID",... on the first line.
                        headers = "\"" + this.dataGridView1.Columns[0].HeaderText + "\"";
                    }
                    for (int i = 1; i <= iColumnCount; i++)
                    {
                        headers = headers + (",\"" + this.dataGridView1.Columns[i].HeaderText + "\"");
                    }
                    sw.WriteLine(headers);

                    //output all rows from the DataGridView
                    foreach (DataGridViewRow dr in this.dataGridView1.Rows)
                    {
                        // The grid's placeholder row for new entries has null cells; skipping it
                        // keeps ToString from being called on null.
                        if (!dr.IsNewRow)
                        {
                            string data = "";
                            // Every cell filled by getRayDataToGrid holds a non-null string, so
                            // every data row has the same quoted, comma-joined layout as the
                            // header.
                            data = "\"" + dr.Cells[0].Value.ToString() + "\"";
                            for (int i = 1; i <= iColumnCount; i++)
                            {
                                data = data + (",\"" + dr.Cells[i].Value.ToString() + "\"");
                            }
                            sw.WriteLine(data);
                        }
                    }
                    sw.Flush();
                    sw.Close();
                }
                else
                {
                    // The table is placed in a DataSet so that WriteXml emits it as a child of the
                    // set. IgnoreSchema writes only the data rows, with no inline XSD.
                    DataTable dt = getDataTableFromDGV(this.dataGridView1);
                    DataSet ds = new DataSet() { Tables = { dt } };
                    ds.WriteXml(strFileName, XmlWriteMode.IgnoreSchema);
                }
                // Only the file name is shown; the file sits in the same folder as the model.
                MessageBox.Show("Data exported to file: " + Environment.NewLine + Path.GetFileName(strFileName));
            }
            catch (Exception ex)
            {
                // Any failure while writing is reported in a message box, together with the
                // current method name found by reflection.
                MessageBox.Show(UtilityLibrary.ErrorMessage(ex, System.Reflection.MethodBase.GetCurrentMethod().Name.ToString(), "lstrDWGFileName"), "Error");
            }
        }
        #endregion Export Data

        #region Command Button Events
        /// <summary>
        /// export data to specified location
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdExportData_Click(object sender, EventArgs e)
        {
            ExportDataClick();
        }
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }
        /// <summary>
        /// exit the form and cancel activity
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdExit_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form also ends ShowDialog, so the entry method sees
            // Cancel and returns false.
            Close();
            DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// selected row of data is wanted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmdSelect_Click(object sender, EventArgs e)
        {
            SelectElementClick(m_uiApp);
        }
        /// <summary>
        /// Shows User Selected Element in Revit Model Project
        /// </summary>
        /// <param name="uiapp"></param>
        /// <returns></returns>
        private void SelectElementClick(Autodesk.Revit.UI.UIApplication uiapp)
        {
            // Without a current row there is nothing to show, so the method returns quietly.
            if (this.dataGridView1.CurrentRow == null)
            {
                return;
            }
            int RowIndex = this.dataGridView1.CurrentRow.Index;
            // The ID cell is read by column name from the current row; it is null on the
            // placeholder row, which also returns early.
            object rowID = this.dataGridView1["ID", RowIndex].Value;
            if (rowID == null)
            {
                return;
            }
            string strElemID = rowID.ToString();
            // The ID text is shown first, and the model selection below runs only after that
            // message box is dismissed.
            MessageBox.Show(strElemID);
            // The grid text is turned back into an ElementId and shown through the static
            // UIApplication stored by the constructor.
            ElementId userElemID = SelectionTools.GetElementIdFromString(strElemID);
            SelectionTools.ShowSelectedElement(uiapp, userElemID);
            return;
        }
        #endregion Command Button Events

        #region Form Level Events
        private void chkShowRays_CheckedChanged(object sender, EventArgs e)
        {

        }
        #endregion Form Level Events

        #region Local Method
        /// <summary>
        /// opens the help link location for associated project
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="hlpevent"></param>
        void OnHelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            // Pressing F1 on the form opens the help resource chosen by this enum value.
            HelpTools.HelpClick(Realtime.Common.Resources.Enums.HelpFileType.Realtime_HTML_Wiki_Models);
        }
        #endregion Local Method
        
        #region Variables
        /// <summary>
        /// Both fields are static and shared across instances: m_Doc is set only by the entry
        /// method and m_uiApp only by the constructor.
        /// </summary>
        public static Document m_Doc;        
        public static UIApplication m_uiApp;
        #endregion Variables

        #region Windows Form Designer generated code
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
            // The designer's component container is released with the form, and the base class
            // then releases the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.Windows.Forms.TextBox txtOrigin;
        private System.Windows.Forms.Label lblOrigin;
        private System.Windows.Forms.Label lblVector;
        private System.Windows.Forms.TextBox txtVector;
        private System.Windows.Forms.Label lbl3DView;
        private System.Windows.Forms.TextBox txt3DView;
        private System.Windows.Forms.Button cmdTest;
        private System.Windows.Forms.CheckBox chkShowRays;
        private System.Windows.Forms.Button cmdExportData;
        private System.Windows.Forms.Button cmdExit;
        private System.Windows.Forms.GroupBox grpDataGrid;
        /// <summary>
        /// The seven columns declared below are found by their Name values in setGridFormatting,
        /// setGridSort and SelectElementClick.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Element;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ElemRefType;
        private System.Windows.Forms.DataGridViewTextBoxColumn GeomObject;
        private System.Windows.Forms.DataGridViewTextBoxColumn GlobalPoint;
        private System.Windows.Forms.DataGridViewTextBoxColumn Proximity;
        private System.Windows.Forms.DataGridViewTextBoxColumn UVPoint;
        private System.Windows.Forms.GroupBox grpExportOption;
        private System.Windows.Forms.RadioButton optCSV;
        private System.Windows.Forms.RadioButton optXML;
        private System.Windows.Forms.Button cmdSelect;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtOrigin = new System.Windows.Forms.TextBox();
            this.lblOrigin = new System.Windows.Forms.Label();
            this.lblVector = new System.Windows.Forms.Label();
            this.txtVector = new System.Windows.Forms.TextBox();
            this.lbl3DView = new System.Windows.Forms.Label();
            this.txt3DView = new System.Windows.Forms.TextBox();
            this.cmdTest = new System.Windows.Forms.Button();
            this.chkShowRays = new System.Windows.Forms.CheckBox();
            this.cmdExportData = new System.Windows.Forms.Button();
            this.cmdExit = new System.Windows.Forms.Button();
            this.grpDataGrid = new System.Windows.Forms.GroupBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.Element = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ElemRefType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GeomObject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GlobalPoint = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Proximity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UVPoint = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grpExportOption = new System.Windows.Forms.GroupBox();
            this.optCSV = new System.Windows.Forms.RadioButton();
            this.optXML = new System.Windows.Forms.RadioButton();
            this.cmdSelect = new System.Windows.Forms.Button();
            this.grpDataGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.grpExportOption.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtOrigin
            // 
            this.txtOrigin.Location = new System.Drawing.Point(145, 12);
            this.txtOrigin.Name = "txtOrigin";
            this.txtOrigin.Size = new System.Drawing.Size(135, 20);
            this.txtOrigin.TabIndex = 0;
            this.txtOrigin.Text = "0, 0, 0";
            // 
            // lblOrigin
            // 
            this.lblOrigin.AutoSize = true;
            this.lblOrigin.Location = new System.Drawing.Point(12, 19);
            this.lblOrigin.Name = "lblOrigin";
            this.lblOrigin.Size = new System.Drawing.Size(34, 13);
            this.lblOrigin.TabIndex = 1;
            this.lblOrigin.Text = "Origin";
            // 
            // lblVector
            // 
            this.lblVector.AutoSize = true;
            this.lblVector.Location = new System.Drawing.Point(12, 45);
            this.lblVector.Name = "lblVector";
            this.lblVector.Size = new System.Drawing.Size(38, 13);
            this.lblVector.TabIndex = 3;
            this.lblVector.Text = "Vector";
            // 
            // txtVector
            // 
            this.txtVector.Location = new System.Drawing.Point(145, 38);
            this.txtVector.Name = "txtVector";
            this.txtVector.Size = new System.Drawing.Size(135, 20);
            this.txtVector.TabIndex = 2;
            this.txtVector.Text = "1, 0, 0";
            // 
            // lbl3DView
            // 
            this.lbl3DView.AutoSize = true;
            this.lbl3DView.Location = new System.Drawing.Point(12, 71);
            this.lbl3DView.Name = "lbl3DView";
            this.lbl3DView.Size = new System.Drawing.Size(47, 13);
            this.lbl3DView.TabIndex = 5;
            this.lbl3DView.Text = "3D View";
            // 
            // txt3DView
            // 
            this.txt3DView.Location = new System.Drawing.Point(145, 64);
            this.txt3DView.Name = "txt3DView";
            this.txt3DView.Size = new System.Drawing.Size(135, 20);
            this.txt3DView.TabIndex = 4;
            this.txt3DView.Text = "{3D}";
            // 
            // cmdTest
            // 
            this.cmdTest.Location = new System.Drawing.Point(286, 12);
            this.cmdTest.Name = "cmdTest";
            this.cmdTest.Size = new System.Drawing.Size(127, 21);
            this.cmdTest.TabIndex = 9;
            this.cmdTest.Text = "Test";
            this.cmdTest.UseVisualStyleBackColor = true;
            this.cmdTest.Click += new System.EventHandler(this.cmdTest_Click);
            // 
            // chkShowRays
            // 
            this.chkShowRays.AutoSize = true;
            this.chkShowRays.Location = new System.Drawing.Point(286, 66);
            this.chkShowRays.Name = "chkShowRays";
            this.chkShowRays.Size = new System.Drawing.Size(80, 17);
            this.chkShowRays.TabIndex = 10;
            this.chkShowRays.Text = "Show Rays";
            this.chkShowRays.UseVisualStyleBackColor = true;
            this.chkShowRays.CheckedChanged += new System.EventHandler(this.chkShowRays_CheckedChanged);
            // 
            // cmdExportData
            // 
            this.cmdExportData.Location = new System.Drawing.Point(427, 11);
            this.cmdExportData.Name = "cmdExportData";
            this.cmdExportData.Size = new System.Drawing.Size(92, 20);
            this.cmdExportData.TabIndex = 11;
            this.cmdExportData.Text = "Export Data";
            this.cmdExportData.UseVisualStyleBackColor = true;
            this.cmdExportData.Click += new System.EventHandler(this.cmdExportData_Click);
            // 
            // cmdExit
            // 
            this.cmdExit.Location = new System.Drawing.Point(941, 452);
            this.cmdExit.Name = "cmdExit";
            this.cmdExit.Size = new System.Drawing.Size(88, 19);
            this.cmdExit.TabIndex = 12;
            this.cmdExit.Text = "Exit";
            this.cmdExit.UseVisualStyleBackColor = true;
            this.cmdExit.Click += new System.EventHandler(this.cmdExit_Click);
            // 
            // grpDataGrid
            // 
            this.grpDataGrid.Controls.Add(this.dataGridView1);
            this.grpDataGrid.Location = new System.Drawing.Point(12, 90);
            this.grpDataGrid.Name = "grpDataGrid";
            this.grpDataGrid.Size = new System.Drawing.Size(987, 356);
            this.grpDataGrid.TabIndex = 13;
            this.grpDataGrid.TabStop = false;
            this.grpDataGrid.Text = "groupBox1";
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Element,
            this.ID,
            this.ElemRefType,
            this.GeomObject,
            this.GlobalPoint,
            this.Proximity,
            this.UVPoint});
            this.dataGridView1.Location = new System.Drawing.Point(9, 19);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(972, 331);
            this.dataGridView1.TabIndex = 9;
            // 
            // Element
            // 
            this.Element.HeaderText = "Element";
            this.Element.Name = "Element";
            // 
            // ID
            // 
            this.ID.HeaderText = "ID";
            this.ID.Name = "ID";
            // 
            // ElemRefType
            // 
            this.ElemRefType.HeaderText = "ElemRefType";
            this.ElemRefType.Name = "ElemRefType";
            // 
            // GeomObject
            // 
            this.GeomObject.HeaderText = "GeomObject";
            this.GeomObject.Name = "GeomObject";
            // 
            // GlobalPoint
            // 
            this.GlobalPoint.HeaderText = "GlobalPoint";
            this.GlobalPoint.Name = "GlobalPoint";
            // 
            // Proximity
            // 
            this.Proximity.HeaderText = "Proximity";
            this.Proximity.Name = "Proximity";
            // 
            // UVPoint
            // 
            this.UVPoint.HeaderText = "UVPoint";
            this.UVPoint.Name = "UVPoint";
            // 
            // grpExportOption
            // 
            this.grpExportOption.Controls.Add(this.optCSV);
            this.grpExportOption.Controls.Add(this.optXML);
            this.grpExportOption.Location = new System.Drawing.Point(802, 12);
            this.grpExportOption.Name = "grpExportOption";
            this.grpExportOption.Size = new System.Drawing.Size(197, 74);
            this.grpExportOption.TabIndex = 15;
            this.grpExportOption.TabStop = false;
            this.grpExportOption.Text = "Export Option";
            // 
            // optCSV
            // 
            this.optCSV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.optCSV.AutoSize = true;
            this.optCSV.Checked = true;
            this.optCSV.Location = new System.Drawing.Point(61, 17);
            this.optCSV.Name = "optCSV";
            this.optCSV.Size = new System.Drawing.Size(81, 17);
            this.optCSV.TabIndex = 20;
            this.optCSV.TabStop = true;
            this.optCSV.Text = "Excel (CSV)";
            this.optCSV.UseVisualStyleBackColor = true;
            // 
            // optXML
            // 
            this.optXML.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.optXML.AutoSize = true;
            this.optXML.Location = new System.Drawing.Point(13, 17);
            this.optXML.Name = "optXML";
            this.optXML.Size = new System.Drawing.Size(47, 17);
            this.optXML.TabIndex = 19;
            this.optXML.Text = "XML";
            this.optXML.UseVisualStyleBackColor = true;
            // 
            // cmdSelect
            // 
            this.cmdSelect.Location = new System.Drawing.Point(525, 11);
            this.cmdSelect.Name = "cmdSelect";
            this.cmdSelect.Size = new System.Drawing.Size(117, 23);
            this.cmdSelect.TabIndex = 16;
            this.cmdSelect.Text = "Select";
            this.cmdSelect.UseVisualStyleBackColor = true;
            this.cmdSelect.Click += new System.EventHandler(this.cmdSelect_Click);
            // 
            // ShootRaySelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1032, 482);
            this.Controls.Add(this.cmdSelect);
            this.Controls.Add(this.grpExportOption);
            this.Controls.Add(this.grpDataGrid);
            this.Controls.Add(this.cmdExit);
            this.Controls.Add(this.cmdExportData);
            this.Controls.Add(this.chkShowRays);
            this.Controls.Add(this.cmdTest);
            this.Controls.Add(this.lbl3DView);
            this.Controls.Add(this.txt3DView);
            this.Controls.Add(this.lblVector);
            this.Controls.Add(this.txtVector);
            this.Controls.Add(this.lblOrigin);
            this.Controls.Add(this.txtOrigin);
            this.Name = "ShootRaySelection";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ShootRaySelection";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OnHelpRequested);
            this.grpDataGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.grpExportOption.ResumeLayout(false);
            this.grpExportOption.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
