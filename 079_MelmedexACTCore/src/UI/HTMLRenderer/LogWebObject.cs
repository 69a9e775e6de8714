using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI.HTMLRenderer
{
    /// <summary>
    /// The data of the log component: the log text shown, and the calls of its page (a button
    /// pressed, the page started).
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class LogWebObject : DataWebObject
    {
        public LogWebObject(string name)
            : base(name)
        {
            Content = "";
        }

        [JsonProperty]
        public string Content { get; set; }

        [JsonProperty]
        public CallbackWebObject ButtonClicked { get; set; }

        [JsonProperty]
        public CallbackWebObject Started { get; set; }
    }
}
