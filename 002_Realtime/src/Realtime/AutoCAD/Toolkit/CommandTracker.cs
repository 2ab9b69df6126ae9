/*
 * Two event-argument classes for a long-running command: one carries the window title and
 * progress-bar range and style used when the command starts, and one carries the bar value and
 * three text lines for each update, which match the text properties of ProgressIndicatorForm.
 */
using System;

namespace Realtime.AutoCAD.Toolkit
{
    public class CommandStartEventArgs : EventArgs
    {
        public string WindowTitle { get; set; }
        public int ProgressMinValue { get; set; }
        public int ProgressMaxValue { get; set; }
        public int ProgressInitValue { get; set; }
        public System.Windows.Forms.ProgressBarStyle ProgressBarStyle { get; set; }

        public CommandStartEventArgs()
        {
            WindowTitle = "Command in Progress";
            ProgressMinValue = 0;
            // With both bounds at zero the bar has no range until a caller sets one;
            // ProgressInitValue is not assigned and stays at the int default of zero.
            ProgressMaxValue = 0; 
            ProgressBarStyle = System.Windows.Forms.ProgressBarStyle.Continuous;
        }
    }

    public class CommandProgressEventArgs : EventArgs
    {
        public int ProgressValue { get; set; }
        public string ProgressTitle { get; set; }
        public string ProgressDwgFolder { get; set; }
        public string ProgressMessage { get; set; }

        public CommandProgressEventArgs()
        {
            ProgressValue = 0;
            ProgressTitle = string.Empty;
            ProgressDwgFolder = string.Empty;
            ProgressMessage = string.Empty;
        }
    }
}
