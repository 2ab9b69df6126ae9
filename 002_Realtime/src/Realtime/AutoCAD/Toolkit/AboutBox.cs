/*
 * Builds a fixed-size About dialog entirely in code. It has one auto-sized label holding three
 * lines of text and an OK button that closes it.
 */
using System.Reflection;
using System.Windows.Forms;

namespace Realtime.AutoCAD.Toolkit
{
    /// <summary>
    /// The About dialog of the clean-up options: product name and the plug-in's version.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            Label lblProduct = new Label();
            lblProduct.AutoSize = true;
            lblProduct.Location = new System.Drawing.Point(12, 12);
            // The version shown is that of the assembly running this code, which is the plug-in
            // DLL.
            lblProduct.Text = "Realtime AutoCAD Toolkit" + System.Environment.NewLine +
                              "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + System.Environment.NewLine +
                              "Prepares AutoCAD drawings for import to Revit.";

            Button cmdOK = new Button();
            cmdOK.Text = "OK";
            // With this DialogResult the button ends a modal show and returns OK, and AcceptButton
            // lets Enter do the same.
            cmdOK.DialogResult = DialogResult.OK;
            cmdOK.Location = new System.Drawing.Point(227, 80);

            Controls.Add(lblProduct);
            Controls.Add(cmdOK);
            AcceptButton = cmdOK;
            ClientSize = new System.Drawing.Size(314, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "About";
        }
    }
}
