using System.Drawing;
using System.Windows.Forms;

namespace Realtime.Revit.Toolkit
{
    /// <summary>
    /// Asks the discipline whose default QRBG group is shown: ARC, STR, MECH or ELEC.
    /// </summary>
    public class _QRBGParameterDefaultForm : Form
    {
        private readonly ComboBox cboDisciplineCode = new ComboBox();

        public _QRBGParameterDefaultForm()
        {
            Text = AssemblyInfo.GetFormTitle("QRBG Default Show");
            ClientSize = new Size(260, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;

            Label lblDiscipline = new Label { Text = "Discipline:", Location = new Point(10, 14), AutoSize = true };
            // DropDownList stops typed text, so ReturnDisciplineCode is always one of the four
            // codes listed.
            cboDisciplineCode.DropDownStyle = ComboBoxStyle.DropDownList;
            cboDisciplineCode.Items.AddRange(new object[] { "ARC", "STR", "MECH", "ELEC" });
            // ARC is preselected, so OK without a choice returns ARC.
            cboDisciplineCode.SelectedIndex = 0;
            cboDisciplineCode.SetBounds(90, 10, 160, 22);

            // The buttons' DialogResult closes the form; AcceptButton and CancelButton map Enter
            // and Escape to them.
            Button cmdOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
            cmdOK.SetBounds(90, 52, 75, 26);
            Button cmdCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            cmdCancel.SetBounds(175, 52, 75, 26);

            Controls.AddRange(new Control[] { lblDiscipline, cboDisciplineCode, cmdOK, cmdCancel });
            AcceptButton = cmdOK;
            CancelButton = cmdCancel;
        }

        public string ReturnDisciplineCode
        {
            get { return cboDisciplineCode.Text; }
        }
    }
}
