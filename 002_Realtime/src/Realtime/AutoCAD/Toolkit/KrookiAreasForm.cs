/*
 * Fills a details list with one row per lightweight polyline that carries RTI_KrookiId xdata. The
 * constructor builds the controls and then reads the drawing once, so the rows do not follow later
 * drawing edits. If the selection fails or is cancelled, the list is left empty.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Realtime.Common.Toolkit;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// Lists the Krooki outlines of the drawing (RTKXA): one row per polyline tagged with
    /// RTI_KrookiId, giving its ID, location and area, sorted by ID.
    /// </summary>
    public class KrookiAreasForm : Form
    {
        private ListView lvwAreas;
        private Button cmdOK;

        public KrookiAreasForm()
        {
            InitializeComponent();
            FillAreas();
        }

        private void InitializeComponent()
        {
            lvwAreas = new ListView();
            lvwAreas.View = System.Windows.Forms.View.Details;
            lvwAreas.FullRowSelect = true;
            lvwAreas.Sorting = SortOrder.Ascending;
            lvwAreas.Columns.Add("Krooki ID", 120);
            lvwAreas.Columns.Add("Location", 100);
            lvwAreas.Columns.Add("Area", 120, HorizontalAlignment.Right);
            lvwAreas.Location = new System.Drawing.Point(12, 12);
            lvwAreas.Size = new System.Drawing.Size(360, 300);
            lvwAreas.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            cmdOK = new Button();
            cmdOK.Text = "OK";
            cmdOK.DialogResult = DialogResult.OK;
            cmdOK.Location = new System.Drawing.Point(297, 322);
            cmdOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            Controls.Add(lvwAreas);
            Controls.Add(cmdOK);
            AcceptButton = cmdOK;
            ClientSize = new System.Drawing.Size(384, 357);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Krooki Areas";
        }

        private void FillAreas()
        {
            PromptSelectionResult psr = SelectionTools.SelectEntitiesWithXdata("LWPOLYLINE", "RTI_KrookiId");
            if (psr.Status != PromptStatus.OK) return;

            foreach (ObjectId item in psr.Value.GetObjectIds())
            {
                string lstrKrookiId = XDataTools.getXDataValue(item, "RTI_KrookiId");
                // The xdata value is split at "|": one part becomes the ID column and the other
                // becomes the Location subitem.
                ListViewItem lvi = new ListViewItem(lstrKrookiId.GetStringBeforeAfter("|", true));
                lvi.SubItems.Add(lstrKrookiId.GetStringBeforeAfter("|", false));
                // An area of 12.3456 is rounded to 12.35 and shown as "12.35".
                lvi.SubItems.Add(PolylineTools.GetPolylineArea(item, true).ToString("0.00"));
                lvwAreas.Items.Add(lvi);
            }
        }
    }
}
