/*
 * Drives the system host object exposed to the main window's web page, and checks what each call
 * returns or shows on screen. Every call goes through Ui, so it runs on the single UI thread. The
 * image test watches a viewer window through its controls, and the clipboard test puts data on the
 * clipboard. The update test writes the updater's settings file and a local release file, then
 * points one at the other.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WelveRa.HostObject;
using WelveRa.Model;
using Xunit;

namespace WelveRa.Tests
{
    public class SysHandlerTests
    {
        /// <summary>
        /// Fetched again on each use from the main window's WebView2 host objects under "api_sys",
        /// on the UI thread.
        /// </summary>
        private static SysHandler Sys => Ui.Run(() => Ui.Api<SysHandler>(Ui.Main, "api_sys"));

        private static string TempDir()
        {
            // A fresh folder per call keeps tests apart; nothing here deletes it.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void LoadImage2_ShowsTheImage_StepsThroughTheListWrapping_ZoomsAndRotates()
        {
            string dir = TempDir();
            var files = new string[3];
            for (int i = 0; i < 3; i++)
            {
                files[i] = Path.Combine(dir, $"{i}.png");
                // The widths come out as 10, 20 and 30, all 5 high, so the width alone tells which
                // file is shown.
                using (var bitmap = new Bitmap(10 * (i + 1), 5))
                    bitmap.Save(files[i], ImageFormat.Png);
            }

            // Opens files[1], the 20-wide image, with the whole list as JSON so the viewer can
            // step through it.
            Sys.LoadImage2(files[1], JsonConvert.SerializeObject(files));
            Ui.WaitFor(() => HostObjects.ImageView != null && HostObjects.ImageView.Visible);
            var view = HostObjects.ImageView;
            var picture = Ui.Run(() => Ui.Find<PictureBox>(view, "ptpPicture"));
            Size Shown() => Ui.Run(() => picture.Image.Size);
            void Click(string button) => Ui.Run(() => Ui.Find<Button>(view, button).PerformClick());

            Assert.Equal(20, Shown().Width);
            var first = Ui.Run(() => picture.Image);
            Click("btnNext");
            Assert.Equal(30, Shown().Width);
            // Moving on must dispose the previous Image, and reading a disposed Bitmap's size
            // throws ArgumentException.
            Assert.Throws<ArgumentException>(() => first.Width);
            Click("btnNext");
            // Stepping past the last file (30) wraps to the first (10), and Previous from there
            // wraps back to the last.
            Assert.Equal(10, Shown().Width);
            Click("btnPrevious");
            Assert.Equal(30, Shown().Width);

            int width = Ui.Run(() => picture.Width);
            Click("btnBigger");
            // The zoom scales the current width by 1.1 or 0.9, and the cast truncates: a width of
            // 30 becomes 33, and then 33 becomes 29.
            Assert.Equal((int)(width * 1.1), Ui.Run(() => picture.Width));
            width = Ui.Run(() => picture.Width);
            Click("btnSmaller");
            Assert.Equal((int)(width * 0.9), Ui.Run(() => picture.Width));

            Click("btnRotateR");
            // A quarter turn swaps the sides of the 30×5 image; turning left undoes it.
            Assert.Equal(new Size(5, 30), Shown());
            Click("btnRotateL");
            Assert.Equal(new Size(30, 5), Shown());
            Ui.Run(() => view.Close());
        }

        [Fact]
        public void File2Blob_GivesTheFileBytes_OrNoneForAMissingFile()
        {
            string file = Path.Combine(TempDir(), "a.bin");
            File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, Sys.File2Blob(file));
            // A missing file yields an empty array rather than an exception.
            Assert.Empty(Sys.File2Blob(file + ".missing"));
        }

        [Fact]
        public void VueCopyThenVuePaste_GivesTheTextBack()
        {
            // 1 signals success; the non-ASCII text checks that Unicode survives the round trip.
            Assert.Equal(1, Sys.VueCopy("hello 你好", 1));
            var result = JObject.Parse(Sys.VuePaste());
            Assert.True((bool)result["success"]);
            Assert.Equal(DataFormats.Text, (string)result["data"]["type"]);
            Assert.Equal("hello 你好", (string)result["data"]["file"]);

            // Text beside an image file, as some programs copy both
            string image = Path.Combine(TempDir(), "a.png");
            File.WriteAllBytes(image, new byte[] { 1 });
            // With both text and a file drop on the clipboard, the test expects the text to be
            // returned.
            var both = new DataObject();
            both.SetText("text");
            both.SetFileDropList(new System.Collections.Specialized.StringCollection { image });
            // Clipboard calls need the STA UI thread.
            Ui.Run(() => Clipboard.SetDataObject(both, true));
            result = JObject.Parse(Sys.VuePaste());
            Assert.True((bool)result["success"]);
            Assert.Equal("text", (string)result["data"]["file"]);
        }

        [Fact]
        public void PrScrn_TakesAScreenshot()
        {
            Assert.Equal(1, Ui.Run(() => Sys.PrScrn()));
        }

        [Fact]
        public void CheckUpdate_ComparesTheReleaseDescriptionWithTheExeFileVersion()
        {
            string release = Path.Combine(TempDir(), "release.json");
            void Settings(string url) => File.WriteAllText(AutoUpdater.SETTINGS_FILE,
                JsonConvert.SerializeObject(new AutoUpdater { Version = "1.0.0.0", Url = url }));
            void Release(string version, bool needUpdate) => File.WriteAllText(release,
                JsonConvert.SerializeObject(new AutoUpdater { Version = version, NeedUpdate = needUpdate }));

            Settings(new Uri(release).AbsoluteUri);
            Assert.Equal(new Uri(release).AbsoluteUri, (string)JObject.Parse(Sys.GetSysInfo())["Url"]);
            // An update is reported only when the release is newer and NeedUpdate is set; an equal
            // version or a cleared flag gives false.
            Release("1.0.1.0", true);
            Assert.True(Sys.CheckUpdate());
            Release("1.0.0.0", true);
            Assert.False(Sys.CheckUpdate());
            Release("2.0.0.0", false);
            Assert.False(Sys.CheckUpdate());
            // Nothing listens on port 1, so the fetch fails, and CheckUpdate must then return
            // false rather than throw.
            Settings("http://localhost:1/release.json");
            Assert.False(Sys.CheckUpdate());
        }

        [Fact]
        public void StartUpdate_StartsTheUpdater()
        {
            Assert.True(Sys.StartUpdate());
        }
    }
}
