// Placeholder resources: the sound is a short silent WAV and the viewer's button images are blank.
using System.Drawing;
using System.IO;

namespace WelveRa.Properties
{
    internal static class Resources
    {
        /// <summary>
        /// 新消息提示音
        /// </summary>
        internal static Stream newrecieve =>
            typeof(Resources).Assembly.GetManifestResourceStream("WelveRa.Properties.newrecieve.wav");

        internal static Bitmap Previous => new Bitmap(32, 32);
        internal static Bitmap Next => new Bitmap(32, 32);
        internal static Bitmap Download => new Bitmap(32, 32);
        internal static Bitmap RotateRight => new Bitmap(32, 32);
        internal static Bitmap RotateLeft => new Bitmap(32, 32);
        internal static Bitmap Bigger => new Bitmap(32, 32);
        internal static Bitmap Smaller => new Bitmap(32, 32);
    }
}
