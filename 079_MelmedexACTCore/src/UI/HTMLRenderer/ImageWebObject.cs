using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Only members marked JsonProperty reach the page, so a new property needs the attribute or it
    /// is silently left out of the serialized data.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ImageWebObject : DataWebObject
    {
        /// <summary>
        /// The name is passed to the base object and identifies this data object on the page side.
        /// </summary>
        public ImageWebObject(string name)
           : base(name)
        {

        }

        /// <summary>
        /// Image Source.
        /// </summary>
        [JsonProperty]
        public string Source { get; set; }

        /// <summary>
        /// Image Width.
        /// </summary>
        [JsonProperty]
        public int Width { get; set; }

        /// <summary>
        /// Image Height.
        /// </summary>
        [JsonProperty]
        public int Height { get; set; }

        /// <summary>
        /// Alternaye Text dispaled.
        /// </summary>
        [JsonProperty]
        public string AlternateText { get; set; }

        /// <summary>
        /// Center Image.
        /// </summary>
        [JsonProperty]
        public bool Center { get; set; }
    }
}
