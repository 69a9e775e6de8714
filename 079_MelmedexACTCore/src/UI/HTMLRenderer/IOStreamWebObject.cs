using System.Collections.Generic;
using Melmedex.ACT.Interfaces.Common;
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// Opt-in serialization: only JsonProperty members are sent to the page.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class IOStreamWebObject : DataWebObject
    {
        public IOStreamWebObject(string name)
            : base(name)
        {

        }

        /// <summary>
        /// Filter ConsoleHistory
        /// </summary>
        [JsonProperty]
        public IList<IIOStream> Streams { get; set; }

        /// <summary>
        /// Event : open a PopupMenu
        /// </summary>
        [JsonProperty]
        public CallbackWebObject ShowPopupMenu { get; set; }

        /// <summary>
        /// Toggle Display PopupMenu.
        /// </summary>
        [JsonProperty]
        public bool DisplayPopupMenu { get; set; }

        /// <summary>
        /// Filter Inputs.
        /// </summary>
        [JsonProperty]
        public bool HideInputs { get; set; }

        /// <summary>
        /// Filter Outputs.
        /// </summary>
        [JsonProperty]
        public bool HideOutputs { get; set; }

        /// <summary>
        /// Filter Errors.
        /// </summary>
        [JsonProperty]
        public bool HideErrors { get; set; }

        /// <summary>
        /// Clear Content.
        /// </summary>
        [JsonProperty]
        public bool ClearContent { get; set; }
    }
}
