/*
 * Shows a modeless two-bar progress window that a long loop updates as it runs. The caller creates
 * it, which shows it at once, then calls the Increment methods as work advances and ResetCurrent
 * when a new task starts, and polls GetAbortFlag to stop after Cancel. Every update goes through
 * ShowProgress. It writes the caption, count line and bar, then pumps window messages with
 * Application.DoEvents, so the window repaints and the Cancel click is seen while the caller's
 * loop keeps the thread busy.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Realtime.Common.Forms
{
    /// <summary>
    /// A progress window with two bars: the overall process and the current task, each with a
    /// caption and a count line made from its format ("{0} of 12 Rows Complete"), and a Cancel
    /// button that raises the abort flag. It shows itself when made.
    /// </summary>
    public class ProgressFormMulti : Form
    {
        private readonly Label m_lblOverall = new Label();
        private readonly Label m_lblOverallCount = new Label();
        private readonly ProgressBar m_pbOverall = new ProgressBar();
        private readonly Label m_lblCurrent = new Label();
        private readonly Label m_lblCurrentCount = new Label();
        private readonly ProgressBar m_pbCurrent = new ProgressBar();
        private readonly Button m_cmdCancel = new Button();

        /// <summary>
        /// Kept for every later update; a null or empty format shows the bare count.
        /// </summary>
        private readonly string m_strOverallFormat;
        private readonly string m_strCurrentFormat;
        /// <summary>
        /// Counts are held here, not read back from the bars, because a bar's value is clamped to
        /// its maximum while the count may pass it.
        /// </summary>
        private int m_intOverallCount;
        private int m_intCurrentCount;
        private bool m_blnAbort;

        public ProgressFormMulti(string pstrOverallCaption, string pstrOverallFormat, int pintOverallMax,
            string pstrCurrentCaption, string pstrCurrentFormat, int pintCurrentMax)
        {
            m_strOverallFormat = pstrOverallFormat;
            m_strCurrentFormat = pstrCurrentFormat;

            Text = pstrOverallCaption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(420, 190);

            LayOut(m_lblOverall, m_lblOverallCount, m_pbOverall, 10, pintOverallMax);
            LayOut(m_lblCurrent, m_lblCurrentCount, m_pbCurrent, 85, pintCurrentMax);

            m_cmdCancel.Text = "Cancel";
            m_cmdCancel.Location = new Point(330, 155);
            // Cancel only raises the flag; nothing is stopped here, so the caller must poll
            // GetAbortFlag.
            m_cmdCancel.Click += (sender, e) => m_blnAbort = true;
            Controls.Add(m_cmdCancel);

            // Fills both captions and count lines before the window appears; with the format "{0}
            // of 12 Rows Complete" the count line reads "0 of 12 Rows Complete".
            ResetOverall(pstrOverallCaption, string.Empty);
            ResetCurrent(pstrCurrentCaption, string.Empty);

            // Show is modeless, so the constructor returns and the caller's work goes on; Refresh
            // paints the window at once instead of waiting for the first DoEvents.
            Show();
            Refresh();
        }

        private void LayOut(Label plblCaption, Label plblCount, ProgressBar ppbBar, int pintTop, int pintMax)
        {
            plblCaption.SetBounds(10, pintTop, 400, 18);
            plblCount.SetBounds(10, pintTop + 20, 400, 18);
            ppbBar.SetBounds(10, pintTop + 42, 400, 20);
            ppbBar.Minimum = 0;
            // A maximum of 0 or less becomes 1; for example pintMax 0 gives a 0..1 bar that one
            // increment fills.
            ppbBar.Maximum = Math.Max(pintMax, 1);
            Controls.Add(plblCaption);
            Controls.Add(plblCount);
            Controls.Add(ppbBar);
        }

        /// <summary>
        /// True once the user has pressed Cancel. Pending clicks are handled first.
        /// </summary>
        public bool GetAbortFlag()
        {
            // Pending messages are handled first so that a Cancel click already queued sets the
            // flag before it is read.
            Application.DoEvents();
            return m_blnAbort;
        }

        /// <summary>Sets the current task back to zero.</summary>
        public void ResetCurrent(string pstrCaption, string pstrMessage = "")
        {
            m_intCurrentCount = 0;
            ShowProgress(m_lblCurrent, m_lblCurrentCount, m_pbCurrent, pstrCaption, pstrMessage, m_strCurrentFormat, m_intCurrentCount);
        }

        /// <summary>Moves the current task on by one.</summary>
        public void IncrementCurrent(string pstrCaption, string pstrMessage = "")
        {
            m_intCurrentCount++;
            ShowProgress(m_lblCurrent, m_lblCurrentCount, m_pbCurrent, pstrCaption, pstrMessage, m_strCurrentFormat, m_intCurrentCount);
        }

        /// <summary>Sets the overall process back to zero.</summary>
        public void ResetOverall(string pstrCaption, string pstrMessage = "")
        {
            m_intOverallCount = 0;
            ShowProgress(m_lblOverall, m_lblOverallCount, m_pbOverall, pstrCaption, pstrMessage, m_strOverallFormat, m_intOverallCount);
        }

        /// <summary>Moves the overall process on by one.</summary>
        public void IncrementOverall(string pstrCaption, string pstrMessage = "")
        {
            m_intOverallCount++;
            ShowProgress(m_lblOverall, m_lblOverallCount, m_pbOverall, pstrCaption, pstrMessage, m_strOverallFormat, m_intOverallCount);
        }

        private void ShowProgress(Label plblCaption, Label plblCount, ProgressBar ppbBar, string pstrCaption, string pstrMessage,
            string pstrFormat, int pintCount)
        {
            // Caption and message are joined with no separator, so any spacing must be in the text
            // passed.
            plblCaption.Text = pstrCaption + pstrMessage;
            plblCount.Text = string.IsNullOrEmpty(pstrFormat) ? pintCount.ToString() : string.Format(pstrFormat, pintCount);
            // Setting Value above Maximum throws, so the value is clamped; with Maximum 12 and
            // count 13 the bar stays full while the count line shows 13.
            ppbBar.Value = Math.Min(pintCount, ppbBar.Maximum);
            // This can run the Cancel handler or other queued events in the middle of an update.
            Application.DoEvents();
        }
    }
}
