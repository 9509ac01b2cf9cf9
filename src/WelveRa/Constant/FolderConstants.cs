/*
 * Holds the application's folder paths, all derived from the process base directory when the class
 * is first used. Only RES_PATH touches the disk, creating its folder on demand; the other fields
 * are plain path strings whose folders are not created here.
 */
using System;
using System.IO;

namespace WelveRa.Constant
{
    public class FolderConstants
    {
        /// <summary>
        /// Static initializers run in textual order, so this must stay declared before every field
        /// below that combines onto it.
        /// </summary>
        public static String EXE_PATH = AppDomain.CurrentDomain.BaseDirectory;
        public static String CEF_DATA = Path.Combine(EXE_PATH, "Data");
        public static String CEF_RUNTIME = Path.Combine(EXE_PATH, "Runtime");
        public static String IMAGE_CACHE_PATH = Path.Combine(EXE_PATH, "Image_Cache");
        public static String HTML5_TEMP_PATH = Path.Combine(EXE_PATH, "Html5_Temp");
        public static String FILE_CACHE_PATH = Path.Combine(EXE_PATH, "File_Cache");

        public static String DB_PATH = Path.Combine(EXE_PATH, "Db");

        public static String RES_PATH
        {
            get {
                // Checked and created again on every read, so a folder deleted while running is
                // recreated on the next access.
                String path = Path.Combine(EXE_PATH, "Res");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                return path;
            }
        }
    }
}
