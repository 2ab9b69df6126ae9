using System;
using Realtime.AutoCAD.Toolkit;

namespace Realtime.Utilities
{
    public delegate void CommandStartedEventHandler(object sender, CommandStartEventArgs e);
    public delegate void CommandEndedEventHandler(object sender, EventArgs e);
    public delegate void CommandProgressEventHandler(object sender, CommandProgressEventArgs e);

    /// <summary>
    /// A command that reports its start, progress and end, so that a ProgressIndicator can follow it.
    /// </summary>
    public interface ILongProcessCommand
    {
        event CommandStartedEventHandler CommandStarted;
        event CommandEndedEventHandler CommandEnded;
        event CommandProgressEventHandler CommandProgress;
    }
}
