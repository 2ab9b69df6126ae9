using System.Drawing;
using System.Windows.Forms;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Asks the delivery stage and whether existing QRBG values are overwritten.
    /// </summary>
    public class _QRBGParameterForm : Form
    {
        private readonly TextBox txtDeliveryStage = new TextBox();
        /// <summary>
        /// Unticked by default, so only empty parameter values are written unless the user ticks
        /// it.
        /// </summary>
        private readonly CheckBox chkOverwriteParameters = new CheckBox();

        public _QRBGParameterForm()
        {
            Text = AssemblyInfo.GetFormTitle("QRBG Parameters");
            ClientSize = new Size(320, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;

            Label lblDeliveryStage = new Label { Text = "Delivery Stage:", Location = new Point(10, 14), AutoSize = true };
            txtDeliveryStage.SetBounds(110, 10, 200, 22);
            chkOverwriteParameters.Text = "Overwrite existing parameter values";
            chkOverwriteParameters.SetBounds(10, 44, 300, 22);

            // The buttons' DialogResult closes the form; Enter and Escape reach them through
            // AcceptButton and CancelButton.
            Button cmdOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            cmdOK.SetBounds(150, 82, 75, 26);
            Button cmdCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cmdCancel.SetBounds(235, 82, 75, 26);

            Controls.AddRange(new Control[] { lblDeliveryStage, txtDeliveryStage, chkOverwriteParameters, cmdOK, cmdCancel });
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
        }

        public bool ReturnOverwriteParameters
        {
            get { return chkOverwriteParameters.Checked; }
        }

        public string ReturnDeliveryStage
        {
            // Surrounding spaces are removed; an empty stage is not refused here.
            get { return txtDeliveryStage.Text.Trim(); }
        }
    }
}
