/*
 * Wraps a result for a page: ok sets success and data, fail clears success and sets the message,
 * and the other field keeps its default.
 */
using Newtonsoft.Json;

namespace Sayaka.Common
{
    /// <summary>
    /// 返回给页面的结果
    /// </summary>
    public class DataResult<T>
    {
        public bool success { get; set; }

        public string message { get; set; }

        public T data { get; set; }

        public static DataResult<T> ok(T data)
        {
            return new DataResult<T> { success = true, data = data };
        }

        public static DataResult<T> fail(string message)
        {
            return new DataResult<T> { success = false, message = message };
        }

        /// <summary>
        /// The lower-case name means this does not override object.ToString, so it must be called
        /// explicitly to get the JSON.
        /// </summary>
        public string toString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
