/*
 * Wraps DotNetZip to unpack a Zip archive into a folder and to pack a folder into a new archive,
 * using UTF-8 entry names in both directions.
 */
using System.IO;
using System.Text;
using System;
using Ionic.Zip;

namespace WelveRa.Utils
{
    public static class ZipHelper
    {
        public static void UnZipFolder(string sourceFileFullPath, string targetFolderPath)
        {
            // A missing source file is silently ignored; nothing is extracted and no error is
            // raised.
            if (File.Exists(sourceFileFullPath))
            {
                // Progress messages go to the console.
                var options = new ReadOptions { StatusMessageWriter = Console.Out, Encoding = Encoding.UTF8 };
                using (var zipFile = Ionic.Zip.ZipFile.Read(sourceFileFullPath, options))
                {
                    zipFile.AlternateEncoding = Encoding.UTF8;
                    foreach (ZipEntry e in zipFile)
                    {
                        // Existing files in the target folder are overwritten without prompting.
                        e.Extract(targetFolderPath, ExtractExistingFileAction.OverwriteSilently);
                    }
                }
            }
        }

        public static void ZipFolder(string targetFolder, string zipFileName)
        {
            using (ZipFile zip = new ZipFile(zipFileName,Encoding.UTF8))
            {
                // The directory's contents are added recursively, and the archive is written to
                // zipFileName on Save.
                zip.AddDirectory(targetFolder);
                zip.Save();
            }
        }
    }
}
