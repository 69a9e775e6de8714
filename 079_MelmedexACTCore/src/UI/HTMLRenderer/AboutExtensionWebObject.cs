/*
 * Holds an extension's descriptive details (icon, name, author, version, description, format,
 * folder, guid) as JSON-serialized properties on top of the shared data message object.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    public class AboutExtensionWebObject : DataWebObject
    {
        public AboutExtensionWebObject(string name) : base(name)
        {
        }

        [JsonProperty]
        public string Icon { get; set; }
        [JsonProperty]
        public string Name { get; set; }
        [JsonProperty]
        public string Author { get; set; }
        [JsonProperty]
        public string Version { get; set; }
        [JsonProperty]
        public string Description { get; set; }
        [JsonProperty]
        public string Format { get; set; }
        [JsonProperty]
        public string Folder { get; set; }
        [JsonProperty]
        public string Guid { get; set; }
        /// <summary>
        /// Declares its own Objects, with nested string-keyed lists, which hides the base class's
        /// Objects dictionary of the same name.
        /// </summary>
        [JsonProperty]
        public Dictionary<string, Dictionary<string, List<string>>> Objects { get; set; }
    }
}
