/*
 * Lets the user pick an entity, possibly nested inside block references, and edit the layer of
 * that entity and of each enclosing block reference from one modal dialog. The command builds a
 * lineweight lookup table and reads the linetype table. It then adds one tab per picked object,
 * each holding a MyTabPageUserControl preset from that object's layer and tagged with the layer's
 * ObjectId. Controls are found by their Name strings, which tie the command, the Apply handler and
 * the user control together. Apply writes every tab back to its layer and closes the dialog, while
 * Cancel closes it without writing anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace GarriLia
{
    /// <summary>
    /// Summary description for EditLayerFromSelection.
    /// </summary>
    public class EditLayerFromSelection : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private CheckBox LockTog;
        private CheckBox PlotTog;
        /// <summary>
        /// Holds the tabs built at runtime; the command clears the designer's tabPage1 from it
        /// first, so every page the Apply handler meets carries a layer ObjectId in its Tag.
        /// </summary>
        private TabControl TabCtrl;
        private Label LayLbl;
        private Label LtLbl;
        private Label LwLbl;
        private ComboBox LtCbox;
        private ComboBox LwCbox;
        private Button ClrBtn;
        private TabPage tabPage1;
        private Button ApBtn;
        private Button CanBtn;

        public EditLayerFromSelection()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }


        /// <summary>
        /// Everything read here is opened read-only through one transaction that stays open while
        /// the dialog is shown, so the Apply handler's transaction is nested inside it.
        /// </summary>
        [CommandMethod("EditLayerFromSelection")]
        public void EditLayerCommand()
        {
            Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;

            Database db = doc.Database;
            Editor ed = doc.Editor;
            List<String> ltNames = new List<String>();
            // Maps lineweight display text to the LineWeight enum's integer value; the combo box
            // lists the keys and Apply looks the selected text back up here.
            Dictionary<String, int> lwLUT = new Dictionary<String, int>();
            Type lwType = typeof(LineWeight);
            String[] lwNames = Enum.GetNames(lwType);

            #region Populate Lineweight Lookup Table

            // Builds the keys from the enum: -3 becomes "Default" and any positive value is shown
            // in hundredths with two decimals, e.g. 25 becomes "0.25" and 211 becomes "2.11"; zero
            // and the other negative values get no entry.
            lwLUT.Clear();
            foreach (String lwName in lwNames)
            {
                int value = (int)Enum.Parse(lwType, lwName);
                if (value.Equals(-3))
                    lwLUT.Add("Default", -3);
                else if (value > 0)
                {
                    double dblVal = value * 0.01;
                    lwLUT.Add(dblVal.ToString("0.00"), value);
                }
            }
            #endregion

            // The finally disposes this transaction on every path; on the early return after a
            // cancelled pick it ends without a commit, which loses nothing because only reads were
            // made.
            Transaction tr = db.TransactionManager.StartTransaction();
            try
            {

                #region Populate Linetype Combo Box

                // Collects every linetype name except ByLayer and ByBlock, compared ignoring case,
                // so the combo offers only named linetypes.
                foreach (ObjectId ltId in tr.GetObject(db.LinetypeTableId, OpenMode.ForRead) as LinetypeTable)
                {
                    LinetypeTableRecord ltRec = tr.GetObject(ltId, OpenMode.ForRead) as LinetypeTableRecord;
                    int compValue = String.Compare(ltRec.Name, "bylayer", true);
                    if (compValue.Equals(0))
                        continue;
                    compValue = String.Compare(ltRec.Name, "byblock", true);
                    if (compValue.Equals(0))
                        continue;
                    ltNames.Add(ltRec.Name);
                }

                #endregion

                #region Get Selected object from GetNestedEntity
                // ObjectId is the innermost picked entity and GetContainers lists the block
                // references around it; any status other than OK ends the command without a
                // dialog.
                PromptNestedEntityResult ent = ed.GetNestedEntity("\n Select entity to change the properties of the layer it's on: ");
                if (ent.Status != PromptStatus.OK)
                    return;
                #endregion
                // A fresh form instance is used for the dialog; its TabCtrl is filled here and
                // read by its own Apply handler, and the using disposes it after the modal dialog
                // returns.
                using (EditLayerFromSelection frm = new EditLayerFromSelection())
                {
                    TabControl.TabPageCollection localTabPages = frm.TabCtrl.TabPages;
                    localTabPages.Clear();
                    int i = 0;
                    Entity selEnt;
                    // Iteration 0 uses the picked entity and iteration i uses container i-1, so
                    // the loop runs containers+1 times; e.g. a line inside a block nested in
                    // another block gives three tabs.
                    do
                    {
                        if(i.Equals(0))
                            selEnt = tr.GetObject(ent.ObjectId, OpenMode.ForRead) as Entity;
                        else
                            selEnt = tr.GetObject(ent.GetContainers()[i-1], OpenMode.ForRead) as Entity;

                        RXClass selEntRxClass = selEnt.GetRXClass();
                        // Layer and linetype are read per tab to preset the controls; two tabs can
                        // name the same layer, and Apply then writes that layer once per tab in
                        // tab order, so the last tab's values remain.
                        LayerTableRecord lay = tr.GetObject(selEnt.LayerId, OpenMode.ForRead) as LayerTableRecord;
                        LinetypeTableRecord lt = tr.GetObject(lay.LinetypeObjectId, OpenMode.ForRead) as LinetypeTableRecord;

                        #region TabPage Creation. Generate a tabpage for each object selected, and each container that block references are placed inside

                        TabPage localTabPage = new TabPage();
                        localTabPage.Location = new Point(4, 22);
                        localTabPage.Padding = new Padding(3);
                        localTabPage.Size = new Size(314, 185);

                        // Block references report the DXF name INSERT; their tabs are titled
                        // "X-Ref" for external or overlay references and "INSERT" otherwise, while
                        // other entities are titled with their DXF name.
                        if (String.Compare(selEntRxClass.DxfName, "insert", true).Equals(0))
                        {
                            BlockReference bref = selEnt as BlockReference;

                            BlockTableRecord bt = tr.GetObject(bref.BlockTableRecord, OpenMode.ForRead) as BlockTableRecord;

                            if (bt.IsFromExternalReference || bt.IsFromOverlayReference)
                                localTabPage.Text = "X-Ref";
                            else
                                localTabPage.Text = "INSERT"; 
                        }
                        else
                            localTabPage.Text = selEntRxClass.DxfName;

                        localTabPage.UseVisualStyleBackColor = true;
                        // Apply casts this Tag back to ObjectId to open the layer for write, so
                        // every page in TabCtrl must carry one.
                        localTabPage.Tag = selEnt.LayerId;

                        // Each tab gets its own control set; the switch below finds controls by
                        // Name, and continue moves on to the next control.
                        MyTabPageUserControl ucCtrl = new MyTabPageUserControl();

                        ucCtrl.Size = new Size(314, 209);
                        foreach (Control ctrl in (ucCtrl as UserControl).Controls)
                        {
                            switch (ctrl.Name)
                            {
                                case "LayLbl":
                                    ctrl.Text = "Layer: " + lay.Name;
                                    ctrl.Tag = lay.Id;
                                    continue;
                                case "LtCbox":
                                    ComboBox combo = ctrl as ComboBox;
                                    foreach (String name in ltNames)
                                        combo.Items.Add(name);
                                    combo.Sorted = true;
                                    ctrl.Text = lt.Name;
                                    continue;
                                case "LwCbox":
                                    combo = ctrl as ComboBox;
                                    foreach (KeyValuePair<String, int> pair in lwLUT)
                                        combo.Items.Add(pair.Key);
                                    // Text sorting orders these correctly because every key except
                                    // "Default" has the form d.dd, so "0.05" comes before "2.11",
                                    // and "Default" sorts after all digits.
                                    combo.Sorted = true;
                                    int value = (int)lay.LineWeight;
                                    // A layer lineweight outside the table, such as 0, is shown as
                                    // formatted text like "0.00" that matches no key, and Apply
                                    // then leaves that lineweight unchanged.
                                    if (value.Equals(-3))
                                        ctrl.Text = "Default";
                                    else
                                    {
                                        double dblVal = value * 0.01;
                                        ctrl.Text = dblVal.ToString("0.00");
                                    }
                                    // The lookup table reaches Apply through this Tag; all tabs
                                    // share the same dictionary instance.
                                    ctrl.Tag = lwLUT;
                                    continue;
                                case "ClrBtn":
                                    // The button only shows the layer's RGB; its Tag stays empty
                                    // until ClrBtnClick stores a picked color, and only then does
                                    // Apply change the layer color.
                                    ctrl.BackColor = Color.FromArgb(lay.Color.ColorValue.R,
                                                                    lay.Color.ColorValue.G,
                                                                    lay.Color.ColorValue.B);
                                    continue;
                                case "PlotTog":
                                    (ctrl as CheckBox).Checked = lay.IsPlottable;
                                    continue;
                                case "LockTog":
                                    (ctrl as CheckBox).Checked = lay.IsLocked;
                                    continue;
                                default:
                                    continue;
                            }
                        }
                        // The user control is the page's only child, which Apply relies on when it
                        // reads Controls[0].
                        localTabPage.Controls.Add(ucCtrl);

                        localTabPages.Add(localTabPage);
                        #endregion

                        ++i;
                    } while (i <= ent.GetContainers().Length);

                    // Show the dialog
                    Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(frm);
                }

                // Reached even after Cancel; because Apply's transaction is nested in this one,
                // the layer changes it made become final only with this commit.
                tr.Commit();
            }
            finally
            {
                if (tr != null)
                    tr.Dispose();
            }
        }

        /// <summary>
        /// Writes each tab's control values to the layer stored in that tab's Tag, then closes the
        /// form; a value that can't be used is skipped with continue and leaves that property as it
        /// was.
        /// </summary>
        private void ApBtnClick(object sender, EventArgs e)
        {
            Database db = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            // If any write throws, the finally disposes this transaction without a commit, so no
            // tab's changes are kept and Close is not reached.
            Transaction tr = db.TransactionManager.StartTransaction();

            try
            {
                foreach (TabPage localTabPage in TabCtrl.TabPages)
                {
                    ObjectId layId = (ObjectId)localTabPage.Tag;
                    LayerTableRecord lay = tr.GetObject(layId, OpenMode.ForWrite) as LayerTableRecord;
                    // The as-cast yields null if the first child is something else, and such a tab
                    // is skipped.
                    MyTabPageUserControl ucCtrl = localTabPage.Controls[0] as MyTabPageUserControl;

                    if (ucCtrl != null)
                    {
                        foreach (Control ctrl in ucCtrl.Controls)
                        {
                            switch (ctrl.Name)
                            {
                                case "LtCbox":
                                    // The combo's text, whether picked or typed, is resolved by
                                    // name in the linetype table through the toolkit helper.
                                    ObjectId ltId = Realtime.AutoCAD.Toolkit.AutoCADUtilities.GetNonErasedTableRecordId(db.LinetypeTableId, ctrl.Text);
                                    lay.LinetypeObjectId = ltId;
                                    break;
                                case "LwCbox":
                                    int value;
                                    // Text that is not a key, such as a typed value, leaves the
                                    // lineweight unchanged.
                                    if (!(ctrl.Tag as Dictionary<String, int>).TryGetValue(ctrl.Text, out value))
                                        continue;
                                    lay.LineWeight = (LineWeight)value;
                                    break;
                                case "ClrBtn":
                                    // Tag holds a Color only after ClrBtnClick ran for this tab's
                                    // button; otherwise the layer keeps its color.
                                    Autodesk.AutoCAD.Colors.Color color = ctrl.Tag as Autodesk.AutoCAD.Colors.Color;
                                    if(color == null)
                                        continue;
                                    lay.Color = (Autodesk.AutoCAD.Colors.Color)color;
                                    break;
                                case "PlotTog":
                                    CheckBox box = ctrl as CheckBox;
                                    lay.IsPlottable = box.Checked;
                                    break;
                                case "LockTog":
                                    box = ctrl as CheckBox;
                                    lay.IsLocked = box.Checked;
                                    break;
                            }
                        }
                    }
                }
                // This commit passes the changes to the command's still-open transaction, which
                // commits after the dialog returns.
                tr.Commit();
            }
            finally
            {
                tr.Dispose();
            }
            // Closing the modal form lets ShowModalDialog return in the command, which then
            // commits.
            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            this.CanBtn = new System.Windows.Forms.Button();
            this.ApBtn = new System.Windows.Forms.Button();
            this.TabCtrl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.PlotTog = new System.Windows.Forms.CheckBox();
            this.ClrBtn = new System.Windows.Forms.Button();
            this.LwCbox = new System.Windows.Forms.ComboBox();
            this.LtCbox = new System.Windows.Forms.ComboBox();
            this.LwLbl = new System.Windows.Forms.Label();
            this.LtLbl = new System.Windows.Forms.Label();
            this.LayLbl = new System.Windows.Forms.Label();
            this.LockTog = new System.Windows.Forms.CheckBox();
            this.TabCtrl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // CanBtn
            // 
            this.CanBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CanBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CanBtn.Location = new System.Drawing.Point(260, 253);
            this.CanBtn.Name = "CanBtn";
            this.CanBtn.Size = new System.Drawing.Size(75, 23);
            this.CanBtn.TabIndex = 0;
            this.CanBtn.Text = "Cancel";
            this.CanBtn.UseVisualStyleBackColor = true;
            // 
            // ApBtn
            // 
            this.ApBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ApBtn.Location = new System.Drawing.Point(179, 253);
            this.ApBtn.Name = "ApBtn";
            this.ApBtn.Size = new System.Drawing.Size(75, 23);
            this.ApBtn.TabIndex = 1;
            this.ApBtn.Text = "Apply";
            this.ApBtn.UseVisualStyleBackColor = true;
            this.ApBtn.Click += new System.EventHandler(this.ApBtnClick);
            // 
            // TabCtrl
            // 
            this.TabCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TabCtrl.Controls.Add(this.tabPage1);
            this.TabCtrl.Location = new System.Drawing.Point(13, 12);
            this.TabCtrl.Name = "TabCtrl";
            this.TabCtrl.SelectedIndex = 0;
            this.TabCtrl.Size = new System.Drawing.Size(322, 235);
            this.TabCtrl.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.LockTog);
            this.tabPage1.Controls.Add(this.PlotTog);
            this.tabPage1.Controls.Add(this.ClrBtn);
            this.tabPage1.Controls.Add(this.LwCbox);
            this.tabPage1.Controls.Add(this.LtCbox);
            this.tabPage1.Controls.Add(this.LwLbl);
            this.tabPage1.Controls.Add(this.LtLbl);
            this.tabPage1.Controls.Add(this.LayLbl);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(314, 209);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // PlotTog
            // 
            this.PlotTog.Location = new System.Drawing.Point(7, 102);
            this.PlotTog.Name = "PlotTog";
            this.PlotTog.Size = new System.Drawing.Size(110, 23);
            this.PlotTog.TabIndex = 3;
            this.PlotTog.Text = "Plot";
            this.PlotTog.UseVisualStyleBackColor = true;
            // 
            // ClrBtn
            // 
            this.ClrBtn.Location = new System.Drawing.Point(7, 132);
            this.ClrBtn.Name = "ClrBtn";
            this.ClrBtn.Size = new System.Drawing.Size(301, 61);
            this.ClrBtn.TabIndex = 2;
            this.ClrBtn.UseVisualStyleBackColor = true;
            // 
            // LwCbox
            // 
            this.LwCbox.FormattingEnabled = true;
            this.LwCbox.Location = new System.Drawing.Point(7, 74);
            this.LwCbox.Name = "LwCbox";
            this.LwCbox.Size = new System.Drawing.Size(230, 21);
            this.LwCbox.TabIndex = 1;
            // 
            // LtCbox
            // 
            this.LtCbox.FormattingEnabled = true;
            this.LtCbox.Location = new System.Drawing.Point(7, 34);
            this.LtCbox.Name = "LtCbox";
            this.LtCbox.Size = new System.Drawing.Size(230, 21);
            this.LtCbox.TabIndex = 1;
            // 
            // LwLbl
            // 
            this.LwLbl.Location = new System.Drawing.Point(243, 72);
            this.LwLbl.Name = "LwLbl";
            this.LwLbl.Size = new System.Drawing.Size(100, 23);
            this.LwLbl.TabIndex = 0;
            this.LwLbl.Text = "Lineweight";
            this.LwLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LtLbl
            // 
            this.LtLbl.Location = new System.Drawing.Point(243, 32);
            this.LtLbl.Name = "LtLbl";
            this.LtLbl.Size = new System.Drawing.Size(100, 23);
            this.LtLbl.TabIndex = 0;
            this.LtLbl.Text = "Linetype";
            this.LtLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LayLbl
            // 
            this.LayLbl.Location = new System.Drawing.Point(7, 7);
            this.LayLbl.Name = "LayLbl";
            this.LayLbl.Size = new System.Drawing.Size(301, 23);
            this.LayLbl.TabIndex = 0;
            // 
            // LockTog
            // 
            this.LockTog.Location = new System.Drawing.Point(115, 102);
            this.LockTog.Name = "LockTog";
            this.LockTog.Size = new System.Drawing.Size(110, 23);
            this.LockTog.TabIndex = 3;
            this.LockTog.Text = "Lock";
            this.LockTog.UseVisualStyleBackColor = true;
            // 
            // EditLayerFromSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.CanBtn;
            this.ClientSize = new System.Drawing.Size(347, 288);
            this.Controls.Add(this.TabCtrl);
            this.Controls.Add(this.ApBtn);
            this.Controls.Add(this.CanBtn);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(355, 322);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(355, 322);
            this.Name = "EditLayerFromSelection";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Edit layer properties [v0.1]";
            this.TabCtrl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }

    /// <summary>
    /// Builds in code the same layout as the designer's tabPage1, one instance per generated tab.
    /// The Name strings set below are what EditLayerCommand and ApBtnClick switch on, so renaming a
    /// control breaks both.
    /// </summary>
    public class MyTabPageUserControl : UserControl
    {
        private Label LayLbl;
        private Label LtLbl;
        private Label LwLbl;
        private ComboBox LtCbox;
        private ComboBox LwCbox;
        private CheckBox LockTog;
        private CheckBox PlotTog;
        private Button ClrBtn;


        public MyTabPageUserControl()
        {
            this.ClrBtn = new System.Windows.Forms.Button();
            this.PlotTog = new System.Windows.Forms.CheckBox();
            this.LockTog = new System.Windows.Forms.CheckBox();
            this.LwCbox = new System.Windows.Forms.ComboBox();
            this.LtCbox = new System.Windows.Forms.ComboBox();
            this.LwLbl = new System.Windows.Forms.Label();
            this.LtLbl = new System.Windows.Forms.Label();
            this.LayLbl = new System.Windows.Forms.Label();
            this.Controls.Add(this.ClrBtn);
            this.Controls.Add(this.PlotTog);
            this.Controls.Add(this.LockTog);
            this.Controls.Add(this.LwCbox);
            this.Controls.Add(this.LtCbox);
            this.Controls.Add(this.LwLbl);
            this.Controls.Add(this.LtLbl);
            this.Controls.Add(this.LayLbl);

            #region ClrBtn Control Properties
            this.ClrBtn.Location = new System.Drawing.Point(7, 132);
            this.ClrBtn.Name = "ClrBtn";
            this.ClrBtn.Size = new System.Drawing.Size(301, 61);
            this.ClrBtn.TabIndex = 2;
            this.ClrBtn.UseVisualStyleBackColor = true;
            // Only this copy of ClrBtn gets a Click handler, so colors can be picked only on the
            // generated tabs.
            this.ClrBtn.Click += new EventHandler(this.ClrBtnClick);
            #endregion

            #region PlotTog Control Properties
            this.PlotTog.Location = new System.Drawing.Point(7, 104);
            this.PlotTog.Name = "PlotTog";
            this.PlotTog.Text = "Plot";
            #endregion

            #region LockTog Control Properties
            this.LockTog.Size = new System.Drawing.Size(110, 23);
            this.LockTog.Location = new System.Drawing.Point(115, 104);
            this.LockTog.Name = "LockTog";
            this.LockTog.Text = "Lock";
            this.LockTog.Size = new System.Drawing.Size(110, 23);
            #endregion

            #region LwCbox Control Properties
            this.LwCbox.FormattingEnabled = true;
            this.LwCbox.Location = new System.Drawing.Point(7, 74);
            this.LwCbox.Name = "LwCbox";
            this.LwCbox.Size = new System.Drawing.Size(230, 21);
            this.LwCbox.TabIndex = 1;
            #endregion

            #region LtCbox Control Properties
            this.LtCbox.FormattingEnabled = true;
            this.LtCbox.Location = new System.Drawing.Point(7, 34);
            this.LtCbox.Name = "LtCbox";
            this.LtCbox.Size = new System.Drawing.Size(230, 21);
            this.LtCbox.TabIndex = 1;
            #endregion

            #region LwLbl Control Properties
            this.LwLbl.Location = new System.Drawing.Point(243, 72);
            this.LwLbl.Name = "LwLbl";
            this.LwLbl.Size = new System.Drawing.Size(100, 23);
            this.LwLbl.TabIndex = 0;
            this.LwLbl.Text = "Lineweight";
            this.LwLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            #endregion

            #region LtLbl Control Properties
            this.LtLbl.Location = new System.Drawing.Point(243, 32);
            this.LtLbl.Name = "LtLbl";
            this.LtLbl.Size = new System.Drawing.Size(100, 23);
            this.LtLbl.TabIndex = 0;
            this.LtLbl.Text = "Linetype";
            this.LtLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            #endregion

            #region LayLbl Control Properties
            this.LayLbl.Location = new System.Drawing.Point(7, 7);
            this.LayLbl.Name = "LayLbl";
            this.LayLbl.Size = new System.Drawing.Size(301, 23);
            this.LayLbl.TabIndex = 0;
            #endregion
        }

        /// <summary>
        /// Opens the AutoCAD color dialog with ByBlock and ByLayer left out; on OK the button shows
        /// the color's RGB and keeps the full Color in Tag for Apply, and a cancelled dialog leaves
        /// both untouched.
        /// </summary>
        private void ClrBtnClick(object sender, EventArgs e)
        {
            Autodesk.AutoCAD.Windows.ColorDialog dlg = new Autodesk.AutoCAD.Windows.ColorDialog();
            dlg.IncludeByBlockByLayer = false;
            if (dlg.ShowDialog() != DialogResult.OK)
                return;
            Autodesk.AutoCAD.Colors.Color color = dlg.Color;

            Button btn = sender as Button;
            (sender as Button).BackColor = Color.FromArgb(
                                               color.ColorValue.R,
                                               color.ColorValue.G,
                                               color.ColorValue.B);
            btn.Tag = color;
        }
    }
}
