using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// WebObject for new CSS style
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class StylesWebObject : WebObject
    {
        /// <summary>
        /// Style Name
        /// </summary>
        [JsonProperty]
        public string Name { get; set; }

        /// <summary>
        /// Style CSS
        /// </summary>
        [JsonProperty]
        public string CSS { get; set; }
    }
}
