// Stand-in for Vanara.PInvoke.User32 and Vanara.PInvoke.DwmApi (not served here; the Windows
// window manager is the host). Only the members that FrmBase calls. Under X11 there is no desktop
// composition, so DwmIsCompositionEnabled reports false; SetForegroundWindow activates the form
// whose handle it gets; the others change nothing.
using System;
using System.Windows.Forms;

namespace Vanara.PInvoke
{
    public static class User32
    {
        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            if (!(Control.FromHandle(hWnd) is Form form))
                return false;
            form.Activate();
            return true;
        }

        public static bool ReleaseCapture()
        {
            return true;
        }

        public static IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam = default, IntPtr lParam = default)
        {
            return IntPtr.Zero;
        }
    }

    public static class DwmApi
    {
        public enum DWMWINDOWATTRIBUTE
        {
            DWMWA_NCRENDERING_ENABLED = 1,
            DWMWA_NCRENDERING_POLICY = 2
        }

        public enum DWMNCRENDERINGPOLICY
        {
            DWMNCRP_USEWINDOWSTYLE,
            DWMNCRP_DISABLED,
            DWMNCRP_ENABLED
        }

        public struct MARGINS
        {
            public int cxLeftWidth, cxRightWidth, cyTopHeight, cyBottomHeight;

            public MARGINS(int allMargins)
            {
                cxLeftWidth = cxRightWidth = cyTopHeight = cyBottomHeight = allMargins;
            }
        }

        public static int DwmIsCompositionEnabled(out bool pfEnabled)
        {
            pfEnabled = false;
            return 0;
        }

        public static int DwmSetWindowAttribute<T>(IntPtr hwnd, DWMWINDOWATTRIBUTE dwAttribute, T pvAttribute)
        {
            return 0;
        }

        public static int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref MARGINS pMarInset)
        {
            return 0;
        }
    }
}
