/*
 * Looks up the MIME type of a file extension through System.Web's MimeMapping.
 */
using System.Web;

namespace Sayaka.Common
{
    /// <summary>
    /// 文件扩展名对应的MIME类型
    /// </summary>
    public static class MimeTypeMapping
    {
        public static string GetCustomMapping(string extension)
        {
            // The extension needs its leading dot: ".png" gives "file.png", but "png" gives
            // "filepng".
            return MimeMapping.GetMimeMapping("file" + extension);
        }
    }
}
