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

        internal static Bitmap GetBitmapResource2() => new Bitmap(32, 32);
        internal static Bitmap GetBitmapResource3() => new Bitmap(32, 32);
        internal static Bitmap GetBitmapResource4() => new Bitmap(32, 32);
        internal static Bitmap GetBitmapResource7() => new Bitmap(32, 32);
        internal static Bitmap GetBitmapResource8() => new Bitmap(32, 32);
        internal static Bitmap GetBitmapResource9() => new Bitmap(32, 32);
        internal static Bitmap GetBitmapResource10() => new Bitmap(32, 32);
    }
}
