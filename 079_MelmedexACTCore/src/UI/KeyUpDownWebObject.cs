using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// WebObject sent when a key is pressed or released.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class KeyUpDownWebObject : WebObject
    {
        /// <summary>
        /// True for key down and false for key up.
        /// </summary>
        [JsonProperty]
        public bool IsPressed { get; set; }

        /// <summary>
        /// Json property, for serialization.
        /// </summary>
        [JsonProperty]
        public int KeyCode { get; set; }
    }
}
