/*
 * Declares a stdcall delegate with the Win32 window-procedure signature, so managed handlers can
 * be marshaled as native callbacks.
 */
using System;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace NativeWindows
{
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	internal delegate IntPtr WindowProcedure(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
}
