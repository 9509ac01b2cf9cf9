/*
 * Keeps a key-value store in a Hashtable that is loaded from data/signaldata.json under the
 * application base directory when the handler is created. Every SetData call rewrites that file in
 * full. Values are stored as Base64 of their UTF-8 text, and GetData reverses that encoding. The
 * COM attributes expose these methods to COM clients.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace WelveRa.HostObject
{
    /// <summary>
    /// 数据操作核心
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class DbHandler
    {
        /// <summary>
        /// Maps each key to a Base64 string and mirrors the contents of signaldata.json; reads and
        /// writes both go through this table.
        /// </summary>
        Hashtable ht;
        public DbHandler()
        {
            ht = new Hashtable();
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "signaldata.json");
            if (File.Exists(path))
            {
                //读取json文件
                HZH_Controls.Json.Jsoner.FileToObject(path, "UTF-8", ref ht);
            }
        }

        /// <summary>
        /// 设置内存CacheHelper数据
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void SetData(string key, object value)
        {
            // The value is stored by its ToString() text, so a null value throws here before
            // anything is changed; for example "abc" becomes the UTF-8 bytes 61 62 63 and then
            // "YWJj".
            byte[] b = Encoding.UTF8.GetBytes(value.ToString());
            string str = Convert.ToBase64String(b);
            if (ht.ContainsKey(key))
            {
                ht[key] = str;
            }
            else
            {
                ht.Add(key, str);
            }

            // The data directory is created on first write, because the constructor only reads the
            // file when it already exists.
            string userDataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            if (!Directory.Exists(userDataPath))
            {
                Directory.CreateDirectory(userDataPath);
            }
            //写json文件
            HZH_Controls.Json.Jsoner.ObjectToFile("UTF-8", Path.Combine(userDataPath, "signaldata.json"), ht);
        }

        /// <summary>
        /// 获取内存CacheHelper数据
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetData(string key)
        {
            // A missing key gives null from the Hashtable indexer, and null or an empty stored
            // value returns "", so callers cannot tell an absent key from an empty one.
            string value = ht[key]?.ToString();
            if (!string.IsNullOrEmpty(value))
            {
                byte[] b = Convert.FromBase64String(value);
                return Encoding.UTF8.GetString(b);
            }
            return "";
        }
    }
}
