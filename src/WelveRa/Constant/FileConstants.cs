/*
 * Builds absolute paths for a page-source location and two executables, each joined onto the
 * application's base directory.
 */
using System;
using System.IO;

namespace WelveRa.Constant
{
    public class FileConstants
    {
        public static String PAGE_SOURCE = Path.Combine(FolderConstants.EXE_PATH, "PageSource");
        public static String UPDATE_EXE = Path.Combine(FolderConstants.EXE_PATH, "NorrarelUpgxe.exe");
        public static String MAIN_EXE = Path.Combine(FolderConstants.EXE_PATH, "oct_skin_app.exe");
    }
}
