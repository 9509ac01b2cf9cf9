/*
 * Reads version info into one shape, either from AutoUpdater.json beside the exe or from JSON
 * downloaded from a URL. It then compares versions. CheckUpdate parses both strings with
 * System.Version, so "1.10.0" counts as newer than "1.9.0", which a plain string comparison would
 * get wrong.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using WelveRa.Constant;

namespace WelveRa.Model
{
    /// <summary>
    /// 版本信息：本地更新配置与发布说明同一结构
    /// </summary>
    public class AutoUpdater
    {
        public static string SETTINGS_FILE = Path.Combine(FolderConstants.EXE_PATH, "AutoUpdater.json");

        public string Version { get; set; }

        /// <summary>
        /// 最新发布说明的地址
        /// </summary>
        public string Url { get; set; }

        public bool NeedUpdate { get; set; }

        /// <summary>
        /// 读取本地更新配置
        /// </summary>
        public static AutoUpdater Factory()
        {
            // File.ReadAllText throws if the settings file is absent.
            return JsonConvert.DeserializeObject<AutoUpdater>(File.ReadAllText(SETTINGS_FILE, Encoding.UTF8));
        }

        /// <summary>
        /// 读取地址上的发布说明
        /// </summary>
        public static AutoUpdater Factory(string url)
        {
            // Setting WebClient.Encoding makes the body decode as UTF-8. DownloadString throws
            // WebException on a network or HTTP failure.
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                return JsonConvert.DeserializeObject<AutoUpdater>(client.DownloadString(url));
            }
        }

        public static bool CheckUpdate(string currentFileVersion, AutoUpdater recent)
        {
            // System.Version throws on a null or malformed string such as "v1.2", and equal
            // versions give false.
            return new Version(recent.Version) > new Version(currentFileVersion);
        }
    }
}
