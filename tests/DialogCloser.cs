using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Realtime.Tests
{
    /// <summary>
    /// Answers the modal dialogs that the code under test opens on the calling thread: while it is
    /// alive, a WinForms timer (which ticks inside any modal loop of this thread) closes each form
    /// that was not open when it started, after handing it to look if given, and records the form's caption and text.
    /// </summary>
    public sealed class DialogCloser : IDisposable
    {
        private readonly Timer m_timer = new Timer { Interval = 100 };
        private readonly HashSet<Form> m_formsBefore = new HashSet<Form>();
        private readonly DialogResult m_answer;

        /// <summary>Caption and text of each dialog closed, in order.</summary>
        public List<string> Closed { get; } = new List<string>();

        public DialogCloser(DialogResult answer = DialogResult.OK, Action<Form> look = null)
        {
            m_answer = answer;
            foreach (Form form in Application.OpenForms) m_formsBefore.Add(form);
            m_timer.Tick += (s, e) =>
            {
                var open = new List<Form>();
                foreach (Form form in Application.OpenForms)
                    if (!m_formsBefore.Contains(form) && form.Visible) open.Add(form);
                foreach (Form form in open)
                {
                    look?.Invoke(form);
                    Closed.Add(form.Text + ": " + TextOf(form));
                    form.DialogResult = m_answer;
                    form.Close();
                }
            };
            m_timer.Start();
        }

        private static string TextOf(Control control)
        {
            string text = string.Empty;
            foreach (Control child in control.Controls)
                text += child.Text + " " + TextOf(child);
            return text;
        }

        public void Dispose()
        {
            m_timer.Stop();
            m_timer.Dispose();
        }
    }
}
