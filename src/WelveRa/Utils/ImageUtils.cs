/*
 * Fetches image bytes from a web address or a local file path.
 */
using System.IO;
using System.Net;

namespace WelveRa.Utils
{
    public static class ImageUtils
    {
        /// <summary>
        /// 取图片字节：http/https下载，其他按本地文件读取
        /// </summary>
        public static byte[] QueryImage(string url)
        {
            if (url.StartsWith("http://") || url.StartsWith("https://"))
            {
                using (var client = new WebClient())
                {
                    return client.DownloadData(url);
                }
            }
            return File.ReadAllBytes(url);
        }
    }
}
