/*
 * Carries a notification's type, screen position and message text as a WebObject whose three
 * properties are marked for JSON.
 */
using Newtonsoft.Json;

namespace Melmedex.ACT.Core.UI
{
    /// <summary>
    /// WebObject carrying a notification.
    /// </summary>
    internal class NotificationWebObject : WebObject
    {
        [JsonProperty]
        public TypeNotification TypeNotification { get; set; }

        [JsonProperty]
        public NotificationPosition Position { get; set; }

        [JsonProperty]
        public string Message { get; set; }
    }
}
