/*
 * Keeps every JSON property of an auth user in Fields through JsonExtensionData, so fields the
 * class does not declare survive deserializing and serializing again.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelveRa.Model
{
    /// <summary>
    /// 授权用户信息，保留页面传来的所有字段
    /// </summary>
    public class AuthUserInfo
    {
        [JsonExtensionData]
        public IDictionary<string, JToken> Fields { get; set; } = new Dictionary<string, JToken>();
    }
}
