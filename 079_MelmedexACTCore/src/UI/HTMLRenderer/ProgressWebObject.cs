/*
 * Holds the serialized state of a progress display: a message, a position, whether cancelling is
 * handled, the callback the page calls when cancel is clicked, and a cancel-trigger flag.
 */
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ProgressWebObject : DataWebObject
    {
        public ProgressWebObject(string name)
            : base(name)
        { }

        [JsonProperty]
        public string Message { get; set; }

        [JsonProperty]
        public int Position { get; set; }

        [JsonProperty]
        public bool HandleCancel { get; set; }

        [JsonProperty]
        public CallbackWebObject CancelClicked { get; set; }

        [JsonProperty]
        public bool TriggerCancel { get; set; }
    }
}
