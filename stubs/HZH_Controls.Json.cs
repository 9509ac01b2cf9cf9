// Stand-in for HZH_Controls.Json.Jsoner (not served here): JSON text in the named encoding,
// handed on to Newtonsoft.Json. Only the members that DbHandler calls.
using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace HZH_Controls.Json
{
    public static class Jsoner
    {
        public static void FileToObject<T>(string path, string encoding, ref T obj)
        {
            obj = JsonConvert.DeserializeObject<T>(File.ReadAllText(path, Encoding.GetEncoding(encoding)));
        }

        public static void ObjectToFile(string encoding, string path, object obj)
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(obj), Encoding.GetEncoding(encoding));
        }
    }
}
