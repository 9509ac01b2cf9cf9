/*
 * Checks each skin resource loader: FileLoader on a folder, EmbedLoader on manifest resources, and
 * ZipLoader on plain, password-protected and embedded zips. It also checks ZipHelper's zip and
 * unzip round trip. Each test builds a fresh temp skin folder holding pages/a.html and a page
 * whose name has a space and Chinese characters. URIs under the test domain are mapped onto that
 * folder, and an absent file is expected to give null rather than throw.
 */
using System;
using System.IO;
using System.Text;
using Ionic.Zip;
using WelveRa.ResourceLoader;
using WelveRa.Utils;
using Xunit;

namespace WelveRa.Tests
{
    public class LoaderTests
    {
        private const string Domain = "https://skin.test";
        private static readonly Uri Page = new Uri(Domain + "/pages/a.html");
        private static readonly Uri Missing = new Uri(Domain + "/pages/missing.html");
        /// <summary>
        /// The space and the Chinese characters are percent-escaped in this Uri's path, so a loader
        /// has to unescape it to find the file.
        /// </summary>
        private static readonly Uri Escaped = new Uri(Domain + "/pages/my 页.html");

        private static string SkinDir()
        {
            // A new GUID-named folder on each call keeps tests from sharing files.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "pages"));
            File.WriteAllText(Path.Combine(dir, "pages", "a.html"), "<p>a</p>");
            File.WriteAllText(Path.Combine(dir, "pages", "my 页.html"), "<p>b</p>");
            return dir;
        }

        private static string Zip(string dir, string password)
        {
            string zipPath = dir + ".zip";
            // Entry names are written as UTF-8. A null password produces an unencrypted zip.
            using (var zip = new ZipFile(zipPath, Encoding.UTF8) { Password = password })
            {
                // AddDirectory puts the folder's contents at the zip root, so entry paths such as
                // pages/a.html match the URI paths.
                zip.AddDirectory(dir);
                zip.Save();
            }
            return zipPath;
        }

        private static string Text(byte[] bytes) => Encoding.UTF8.GetString(bytes);

        [Fact]
        public void FileLoader_ReadsFromItsFolder_AndGivesNullForAnAbsentFile()
        {
            // The folder and the domain are both given with a trailing slash, and Domain is
            // expected back without it.
            var loader = new FileLoader(SkinDir() + "/", Domain + "/");
            Assert.Equal(Domain, loader.Domain);
            Assert.Equal("<p>a</p>", Text(loader.ByUri(Page)));
            Assert.Equal("<p>b</p>", Text(loader.ByUri(Escaped)));
            Assert.Null(loader.ByUri(Missing));
        }

        [Fact]
        public void EmbedLoader_ReadsTheProgramsEmbeddedResources()
        {
            var assembly = typeof(FrmMainView).Assembly;
            // Reading newrecieve.wav under the domain is expected to map, through "Properties", to
            // the manifest resource WelveRa.Properties.newrecieve.wav.
            var loader = new EmbedLoader(assembly, "Properties", Domain);
            var expected = new MemoryStream();
            assembly.GetManifestResourceStream("WelveRa.Properties.newrecieve.wav").CopyTo(expected);
            Assert.Equal(expected.ToArray(), loader.ByUri(new Uri(Domain + "/newrecieve.wav")));
            Assert.Null(loader.ByUri(new Uri(Domain + "/missing.wav")));
        }

        [Fact]
        public void ZipLoader_ReadsAZipFile()
        {
            var loader = new ZipLoader(Zip(SkinDir(), null), Domain);
            Assert.Equal("<p>a</p>", Text(loader.ByUri(Page)));
            Assert.Equal("<p>b</p>", Text(loader.ByUri(Escaped)));
            Assert.Null(loader.ByUri(Missing));
        }

        [Fact]
        public void ZipLoader_ReadsAPasswordZip_AndRefusesAWrongPassword()
        {
            string zipPath = Zip(SkinDir(), "secret");
            Assert.Equal("<p>a</p>", Text(new ZipLoader(zipPath, Domain, "secret").ByUri(Page)));
            // A wrong password is expected to fail in the constructor with BadPasswordException,
            // not on the first read.
            Assert.Throws<BadPasswordException>(() => new ZipLoader(zipPath, Domain, "wrong"));
        }

        [Fact]
        public void ZipLoader_ReadsAnEmbeddedZip()
        {
            var loader = new ZipLoader(typeof(LoaderTests).Assembly, "/Data/skin.zip", Domain);
            Assert.Equal("<p>embedded skin</p>", Text(loader.ByUri(new Uri(Domain + "/pages/index.html"))));
        }

        [Fact]
        public void ZipHelper_ZipsAFolderAndUnzipsItAgain()
        {
            string dir = SkinDir(), target = dir + "-out";
            ZipHelper.ZipFolder(dir, dir + ".zip");
            ZipHelper.UnZipFolder(dir + ".zip", target);
            Assert.Equal("<p>a</p>", File.ReadAllText(Path.Combine(target, "pages", "a.html")));

            // Names written in UTF-8 without the UTF-8 flag, as some zip tools write them
            using (var zip = new ZipFile(dir + "-utf8.zip", Encoding.UTF8))
            {
                zip.AddEntry("中文.txt", "x");
                zip.Save();
            }
            byte[] bytes = File.ReadAllBytes(dir + "-utf8.zip");
            // The bound i + 9 keeps the flag byte inside the array for both header kinds.
            for (int i = 0; i + 9 < bytes.Length; i++)
            {
                // PK 03 04 starts a local header, whose flags begin at offset 6. The UTF-8 flag is
                // bit 11, which is 0x08 in the byte at offset 7, and & 0xf7 clears it.
                if (bytes[i] == 0x50 && bytes[i + 1] == 0x4b && bytes[i + 2] == 3 && bytes[i + 3] == 4)
                    bytes[i + 7] &= 0xf7; // local header's flags
                // PK 01 02 starts a central directory entry. Its extra "version made by" field
                // shifts the flags two bytes later, so the same bit is in the byte at offset 9.
                if (bytes[i] == 0x50 && bytes[i + 1] == 0x4b && bytes[i + 2] == 1 && bytes[i + 3] == 2)
                    bytes[i + 9] &= 0xf7; // central directory's flags
            }
            File.WriteAllBytes(dir + "-utf8.zip", bytes);
            // UnZipFolder is expected to recover the Chinese name even with the flag cleared.
            ZipHelper.UnZipFolder(dir + "-utf8.zip", target);
            Assert.True(File.Exists(Path.Combine(target, "中文.txt")));
        }
    }
}
