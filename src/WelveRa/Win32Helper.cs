/*
 * Copies the primary screen into the clipboard as a bitmap. It returns 1 on success, or 0 after
 * logging any exception.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WelveRa.Utils;

namespace WelveRa
{
    public static class Win32Helper
    {
        /// <summary>
        /// 截取屏幕放入剪贴板
        /// </summary>
        public static int PrScrnEx()
        {
            try
            {
                Rectangle bounds = Screen.PrimaryScreen.Bounds;
                // 剪贴板可能延后读取图片，故不释放
                var bitmap = new Bitmap(bounds.Width, bounds.Height);
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    // Copies from the screen's own location to the bitmap's origin, so a primary
                    // screen not at (0,0) still lands at the bitmap's top-left.
                    graphics.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                }
                // Clipboard.SetImage needs an STA thread. On other threads it throws, and the
                // method returns 0.
                Clipboard.SetImage(bitmap);
                return 1;
            }
            catch (Exception ex)
            {
                NLogHelper.Error("截图出错：" + ex);
                return 0;
            }
        }
    }
}
