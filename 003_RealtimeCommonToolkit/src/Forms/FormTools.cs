/*
 * Collects one value from the user through a small modal dialog built in code. The text overload
 * lays out a prompt, a box holding the default, and OK and Cancel buttons, then reports whether OK
 * closed the dialog. The number overload runs the text overload and then converts the text, so
 * both share one dialog and one cancel path.
 */
using System.Drawing;
using System.Windows.Forms;
using Realtime.Common.Toolkit;

namespace Realtime.Common.Forms
{
    /// <summary>
    /// Small input dialogs.
    /// </summary>
    public static class FormTools
    {
        /// <summary>
        /// Asks for a line of text, starting from the default. False when the user cancels.
        /// </summary>
        public static bool CollectDataInput(string pstrPrompt, string pstrDefault, out string pstrValue)
        {
            // An out parameter must be set before any return, so the cancel path hands back an
            // empty string.
            pstrValue = string.Empty;
            using (Form lfrmInput = new Form())
            {
                lfrmInput.Text = "Input";
                lfrmInput.FormBorderStyle = FormBorderStyle.FixedDialog;
                lfrmInput.StartPosition = FormStartPosition.CenterScreen;
                lfrmInput.MinimizeBox = false;
                lfrmInput.MaximizeBox = false;
                lfrmInput.ClientSize = new Size(320, 100);

                Label llblPrompt = new Label { Text = pstrPrompt, Bounds = new Rectangle(10, 10, 300, 18) };
                TextBox ltxtValue = new TextBox { Text = pstrDefault, Bounds = new Rectangle(10, 32, 300, 20) };
                // Each button's DialogResult closes the modal form with that result without a
                // click handler; AcceptButton and CancelButton below let Enter and Escape press
                // them.
                Button lcmdOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(154, 66, 75, 24) };
                Button lcmdCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(235, 66, 75, 24) };
                lfrmInput.Controls.AddRange(new Control[] { llblPrompt, ltxtValue, lcmdOK, lcmdCancel });
                lfrmInput.AcceptButton = lcmdOK;
                lfrmInput.CancelButton = lcmdCancel;

                if (lfrmInput.ShowDialog() != DialogResult.OK)
                    return false;

                pstrValue = ltxtValue.Text;
                return true;
            }
        }

        /// <summary>
        /// Asks for a number, starting from the default. False when the user cancels or the text
        /// is not a number.
        /// </summary>
        public static bool CollectDataInput(string pstrPrompt, string pstrDefault, out double pdblValue)
        {
            pdblValue = 0.0;
            if (!CollectDataInput(pstrPrompt, pstrDefault, out string lstrValue))
                return false;

            // NaN is given as the fallback, so a NaN result counts as text that is not a number;
            // the value is then reset so that every false return leaves 0.0.
            pdblValue = lstrValue.StringToDouble(double.NaN);
            if (double.IsNaN(pdblValue))
            {
                pdblValue = 0.0;
                return false;
            }
            return true;
        }
    }
}
