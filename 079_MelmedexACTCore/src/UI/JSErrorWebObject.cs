/*
 * Carries a script error's type, message and argument array; only members marked JsonProperty are
 * serialized under opt-in serialization.
 */
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// WebObject for signaling javascript error
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class JSErrorWebObject : WebObject
    {
        [JsonProperty]
        public string ErrorType { get; set; }

        [JsonProperty]
        public string Message { get; set; }

        [JsonProperty]
        public object[] Args { get; set; }
    }
}
