/*
 * Reports the horizontal DPI through a Graphics made from the zero window handle.
 */
using System;
using System.Drawing;

namespace WelveRa.Utils
{
    public static class PrimaryScreen
    {
        /// <summary>
        /// 屏幕水平DPI
        /// </summary>
        public static float DpiX
        {
            get
            {
                // A new Graphics is created and disposed on every read of the property.
                using (Graphics graphics = Graphics.FromHwnd(IntPtr.Zero))
                {
                    return graphics.DpiX;
                }
            }
        }
    }
}
