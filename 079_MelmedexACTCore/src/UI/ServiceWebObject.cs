/*
 * Wraps another WebObject in Obj with a service name and send identifier; only JsonProperty-marked
 * members are serialized.
 */
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// WebObject with responce function.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ServiceWebObject : WebObject
    {
        [JsonProperty]
        public int SendId { get; set; }
        [JsonProperty]
        public string Service { get; set; }
        [JsonProperty]
        public WebObject Obj { get; set; }
    }
}
