/*
 * Starts a repeating ten-second timer whose handler writes a journal comment through the Revit
 * application stored by JournalCommentTimer.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;

namespace Realtime.Revit.Toolkit
{
    class JournalTools
    {
        Application m_app;

        public void JournalCommentTimer(UIApplication uiapp)
        {
            m_app = uiapp.Application;
            // The interval is in milliseconds, so 10 * 1000 gives ten seconds; AutoReset defaults
            // to true, so the timer keeps firing.
            var aTimer = new System.Timers.Timer(10 * 1000);
            aTimer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            aTimer.Enabled = true;
        }

        private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            m_app.WriteJournalComment("New Timestamp", true);
        }
    }
}
