/*
 * Drives a progress form from a command's three events, which the constructor subscribes to. The
 * form exists only between a start and an end; a progress event with no form open is ignored.
 * Dispose unsubscribes and closes any form left open.
 */
using System;
using Realtime.AutoCAD.Toolkit;

namespace Realtime.Utilities
{
    /// <summary>
    /// Shows a ProgressIndicatorForm for a long command: opened modeless on CommandStarted,
    /// updated on CommandProgress and closed on CommandEnded or when disposed.
    /// </summary>
    public class ProgressIndicator : IDisposable
    {
        private ILongProcessCommand _command;
        private ProgressIndicatorForm _form;

        public ProgressIndicator(ILongProcessCommand pCommand)
        {
            _command = pCommand;
            _command.CommandStarted += Command_Started;
            _command.CommandProgress += Command_Progress;
            _command.CommandEnded += Command_Ended;
        }

        private void Command_Started(object sender, CommandStartEventArgs e)
        {
            // A second start before an end replaces the earlier form, so only one form is open at
            // a time.
            CloseForm();
            _form = new ProgressIndicatorForm();
            _form.Text = e.WindowTitle;
            _form.ProgressTitleMessage = e.WindowTitle;
            _form.ProgressDwgFolder = string.Empty;
            _form.ProgressDetailMessage = string.Empty;
            // The range is set before the value, which must lie inside it.
            _form.ProgressMinValue = e.ProgressMinValue;
            // A maximum below the minimum is raised to it: min 5 and max 3 give the range 5..5.
            _form.ProgressMaxValue = Math.Max(e.ProgressMinValue, e.ProgressMaxValue);
            _form.ProgressValue = Clamp(e.ProgressInitValue);
            // The form has no style property, so the style goes straight to its bar.
            foreach (System.Windows.Forms.Control lctlItem in _form.Controls)
            {
                // Only the form's direct child controls are searched for the bar.
                if (lctlItem is System.Windows.Forms.ProgressBar lpbBar) lpbBar.Style = e.ProgressBarStyle;
            }
            _form.Show();
            _form.Refresh();
        }

        private void Command_Progress(object sender, CommandProgressEventArgs e)
        {
            if (_form == null) return;
            _form.ProgressTitleMessage = e.ProgressTitle;
            _form.ProgressDwgFolder = e.ProgressDwgFolder;
            _form.ProgressDetailMessage = e.ProgressMessage;
            _form.ProgressValue = Clamp(e.ProgressValue);
            _form.Refresh();
            // Lets pending window messages run so the modeless form can repaint while the command
            // keeps working.
            System.Windows.Forms.Application.DoEvents();
        }

        private void Command_Ended(object sender, EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// Uses the form's range, so it may only be called while a form exists. With 0..100, a
        /// value of 130 gives 100 and -5 gives 0.
        /// </summary>
        private int Clamp(int pintValue)
        {
            return Math.Min(_form.ProgressMaxValue, Math.Max(_form.ProgressMinValue, pintValue));
        }

        private void CloseForm()
        {
            if (_form == null) return;
            _form.Close();
            _form.Dispose();
            _form = null;
        }

        public void Dispose()
        {
            // After unsubscribing, the command no longer calls into this object. CloseForm then
            // shuts a form even when CommandEnded never came.
            _command.CommandStarted -= Command_Started;
            _command.CommandProgress -= Command_Progress;
            _command.CommandEnded -= Command_Ended;
            CloseForm();
        }
    }
}
