/*
 * Lists every view of a ViewSheets list in a tick list, with the document's active view ticked at
 * the start. On a confirmed Delete it passes the ticked names to ViewTools.DeleteAllSheetsAndViews
 * as the ones to keep, shows the count that call reports, and closes with OK. Cancel or Esc closes
 * the form with Cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using View = Autodesk.Revit.DB.View;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Lists the sheets and views; the ticked ones are kept and Delete removes all the others.
    /// </summary>
    public class viewSheetSetForm : System.Windows.Forms.Form
    {
        private readonly Document m_Doc;
        private readonly ViewSheets m_ViewSheets;
        private readonly CheckedListBox lstViews = new CheckedListBox();
        private readonly Button cmdDelete = new Button();
        private readonly Button cmdCancel = new Button();

        public viewSheetSetForm(Document pDoc, ViewSheets pViewSheets)
        {
            m_Doc = pDoc;
            m_ViewSheets = pViewSheets;

            Text = AssemblyInfo.GetFormTitle("Keep Sheets and Views");
            ClientSize = new Size(420, 460);
            StartPosition = FormStartPosition.CenterScreen;

            lstViews.SetBounds(10, 10, 400, 400);
            lstViews.CheckOnClick = true;
            lstViews.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            foreach (View v in m_ViewSheets.Views)
            {
                // Items go in the order of m_ViewSheets.Views, so a list index is also an index
                // into Views, which GetKeepNames relies on. With no active view the comparison is
                // against null, so no item starts ticked.
                lstViews.Items.Add(ViewSheets.GetDisplayName(v), v.Id == pDoc.ActiveView?.Id);
            }

            cmdDelete.Text = "Delete Unticked";
            cmdDelete.SetBounds(210, 420, 110, 28);
            cmdDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdDelete.Click += cmdDelete_Click;

            cmdCancel.Text = "Cancel";
            cmdCancel.SetBounds(330, 420, 80, 28);
            cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cmdCancel.DialogResult = DialogResult.Cancel;

            Controls.Add(lstViews);
            Controls.Add(cmdDelete);
            Controls.Add(cmdCancel);
            CancelButton = cmdCancel;
        }

        /// <summary>
        /// The names of the ticked (kept) sheets and views.
        /// </summary>
        private List<string> GetKeepNames()
        {
            List<string> lstrNames = new List<string>();
            // CheckedIndices gives positions, which are turned into names through Views; ticking
            // rows 0 and 3, for example, keeps Views[0].Name and Views[3].Name.
            foreach (int i in lstViews.CheckedIndices)
            {
                lstrNames.Add(m_ViewSheets.Views[i].Name);
            }
            return lstrNames;
        }

        private void cmdDelete_Click(object sender, EventArgs e)
        {
            // Any answer other than Yes returns with the form still open and nothing deleted.
            if (MessageBox.Show("Delete all unticked Sheets and Views?", "Confirm", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;

            string lstrLog;
            int lintCount;
            ViewTools.DeleteAllSheetsAndViews(m_Doc, GetKeepNames(), out lstrLog, out lintCount);
            MessageBox.Show("Total Views/Sheets Deleted [" + lintCount.ToString() + "]", "Results");
            // OK tells the caller that the delete ran; the Cancel button gives Cancel through its
            // own DialogResult instead.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
