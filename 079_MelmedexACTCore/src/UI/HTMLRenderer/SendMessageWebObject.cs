/*
 * Named message with any payload; Name and Data are serialized, while IgnoreIfRefresh is excluded
 * from JSON.
 */
using Newtonsoft.Json;
using System;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    public class SendMessageWebObject : WebObject
    {
        [JsonProperty]
        public String Name { get; set; }

        [JsonProperty]
        public Object Data { get; set; }

        [JsonIgnore]
        public Boolean IgnoreIfRefresh { get; set; }
    }
}
