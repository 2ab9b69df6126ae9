/*
 * Wraps a raw window handle so WinForms can use it as an owner window.
 */
using System;
using System.Windows.Forms;

namespace Realtime.Revit.Toolkit
{
	public class WindowHandle : IWin32Window
	{
		private IntPtr _hwnd;

		public IntPtr Handle => _hwnd;

		public WindowHandle(IntPtr h)
		{
			_hwnd = h;
		}
	}
}
