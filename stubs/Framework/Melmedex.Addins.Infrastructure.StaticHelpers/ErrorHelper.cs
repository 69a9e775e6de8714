// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    /// <summary>Publishes messages for the user.</summary>
    public static partial class ErrorHelper
    {
        public static void PublishInfoMessage(string message)
        {
            EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(MessageType.Information, message, "Add-in", string.Empty, null));
        }

        public static void PublishErrorMessage(string message)
        {
            EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(MessageType.Error, message, "Addin", message, null));
        }

        public static void PublishWarningMessage(string message)
        {
            EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(MessageType.Warning, message, "Addin", message, null));
        }
    }
}
