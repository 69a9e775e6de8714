/*
 * Carries title, subtitle, author, version and icon text for a named data web object.
 */
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Only properties marked JsonProperty are serialized.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class TitleWebObject : DataWebObject
    {
        public TitleWebObject(string name) : base(name)
        {
        }

        [JsonProperty]
        public string Title { get; set; }

        [JsonProperty]
        public string SubTitle { get; set; }

        [JsonProperty]
        public string Author { get; set; }

        [JsonProperty]
        public string Version { get; set; }

        [JsonProperty]
        public string Icon { get; set; }
    }
}
