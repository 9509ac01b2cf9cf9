/*
 * A process-wide store from key to object, backed by a ConcurrentDictionary so it can be used from
 * several threads without locks.
 */
using System.Collections.Concurrent;

namespace WelveRa.Utils
{
    /// <summary>
    /// 内存缓存
    /// </summary>
    public static class DataCache
    {
        private static readonly ConcurrentDictionary<string, object> Cache = new ConcurrentDictionary<string, object>();

        public static void SetData(string key, object value)
        {
            Cache[key] = value;
        }

        public static T GetData<T>(string key)
        {
            // A missing key and a value of another type both give default(T), for example null for
            // string or 0 for int.
            return Cache.TryGetValue(key, out var value) && value is T data ? data : default(T);
        }
    }
}
