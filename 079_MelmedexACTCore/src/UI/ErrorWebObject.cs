using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// ErrorWebObject
    /// </summary>
    internal class ErrorWebObject : WebObject
    {
        /// <summary>
        /// JSON Message
        /// </summary>
        [JsonProperty]
        public string Message { get; set; }

        /// <summary>
        /// JSON StackTrace
        /// </summary>
        [JsonProperty]
        public string StackTrace { get; set; }
    }
}
