/*
 * Holds an unread-message list; Json.NET maps the JSON field unReadMsg to this property by name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace WelveRa.Model
{
    public class UnReadMsgListInfo
    {
        public List<UnReadMsgInfo> unReadMsg { get; set; }
    }
}
