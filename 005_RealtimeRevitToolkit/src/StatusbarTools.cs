/*
 * Sets a window's status bar text through Win32. FindWindowEx looks for a direct child of the
 * given window with the common-controls status bar class and the empty name passed, and
 * SetWindowText replaces its text. If no such child is found, nothing changes.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

namespace Realtime.Revit.Toolkit
{
    class StatusbarTools
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern int SetWindowText(IntPtr hWnd, string lpString);

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpszClass, string lpszWindow);

        public static void SetStatusText(IntPtr mainWindow, string text)
        {
            IntPtr ptr = FindWindowEx(mainWindow, IntPtr.Zero, "msctls_statusbar32", "");
            if (ptr != IntPtr.Zero)
            {
                SetWindowText(ptr, text);
            }
        }
    }
}
