using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Realtime.Common.Forms
{
    /// <summary>
    /// A message box that closes itself when its time is up, so a start-up notice never waits
    /// for the user.
    /// </summary>
    public static class MessageBoxEx
    {
        /// <summary>
        /// Shows the message with the given buttons. The box closes by itself after the given
        /// milliseconds (0 waits for the user) and then returns DialogResult.None; otherwise it
        /// returns the button pressed.
        /// </summary>
        public static DialogResult Show(string pstrText, string pstrCaption, MessageBoxButtons pButtons, uint puintTimeoutMs)
        {
            using (Form lfrmBox = new Form())
            using (Timer ltmrClose = new Timer())
            {
                lfrmBox.Text = pstrCaption;
                lfrmBox.FormBorderStyle = FormBorderStyle.FixedDialog;
                lfrmBox.StartPosition = FormStartPosition.CenterScreen;
                lfrmBox.MinimizeBox = false;
                lfrmBox.MaximizeBox = false;
                lfrmBox.ShowInTaskbar = false;
                lfrmBox.TopMost = true;

                Label llblText = new Label { AutoSize = true, MaximumSize = new Size(480, 0), Location = new Point(12, 12), Text = pstrText };
                lfrmBox.Controls.Add(llblText);

                FlowLayoutPanel lpnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(6) };
                // Callers ask for OK or YesNo only.
                List<DialogResult> lstResults = pButtons == MessageBoxButtons.YesNo
                    ? new List<DialogResult> { DialogResult.Yes, DialogResult.No }
                    : new List<DialogResult> { DialogResult.OK };
                for (int i = lstResults.Count - 1; i >= 0; i--)
                {
                    Button lcmdButton = new Button { Text = lstResults[i].ToString(), DialogResult = lstResults[i] };
                    lpnlButtons.Controls.Add(lcmdButton);
                    if (i == 0)
                        lfrmBox.AcceptButton = lcmdButton;
                    if (lstResults[i] == DialogResult.No)
                        lfrmBox.CancelButton = lcmdButton;
                }
                lfrmBox.Controls.Add(lpnlButtons);

                Size lszText = llblText.PreferredSize;
                lfrmBox.ClientSize = new Size(Math.Max(lszText.Width + 24, 90 * lstResults.Count + 24), lszText.Height + 24 + lpnlButtons.Height);

                bool lblnTimedOut = false;
                if (puintTimeoutMs > 0)
                {
                    ltmrClose.Interval = (int)Math.Min(puintTimeoutMs, int.MaxValue);
                    ltmrClose.Tick += (sender, e) =>
                    {
                        ltmrClose.Stop();
                        lblnTimedOut = true;
                        lfrmBox.Close();
                    };
                    lfrmBox.Shown += (sender, e) => ltmrClose.Start();
                }

                DialogResult lResult = lfrmBox.ShowDialog();
                return lblnTimedOut ? DialogResult.None : lResult;
            }
        }
    }
}
