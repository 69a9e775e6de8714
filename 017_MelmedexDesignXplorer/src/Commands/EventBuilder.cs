/*
 * Builds standard message events through overloads that fill in defaults and forward to the
 * fullest one, which alone constructs the event.
 */
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;

namespace Melmedex.DesignXplorer.Commands
{
    public static class EventBuilder
    {
        /// <summary>
        /// Passes null, null and false for the constructor arguments these overloads do not expose.
        /// </summary>
        public static IEvent BuildStandardMessageEvent(MessageType messageType, string eventName, string eventSource, string message, string details, string debugDetails, MessageType messageVisibility, DataContainerReference containerReference)
        {
            return new StandardMessageEvent(messageType, eventName, eventSource, message, details, debugDetails, null, messageVisibility, containerReference, null, false);
        }

        public static IEvent BuildStandardMessageEvent(MessageType messageType, string eventName, string eventSource, string message, string details, MessageType messageVisibility, DataContainerReference containerReference)
        {
            // Without separate debug details, the details text is used for both.
            return BuildStandardMessageEvent(messageType, eventName, eventSource, message, details, details, messageVisibility, containerReference);
        }

        public static IEvent BuildStandardMessageEvent(MessageType messageType, string eventName, string eventSource, string message, string details, DataContainerReference containerReference)
        {
            // Without a visibility, the message's own type is used as its visibility.
            return BuildStandardMessageEvent(messageType, eventName, eventSource, message, details, details, messageType, containerReference);
        }

        public static IEvent BuildStandardMessageEvent(MessageType messageType, string eventName, string eventSource, string message, DataContainerReference containerReference = null)
        {
            // Without details, both the details and the debug details are null, and the event has
            // no container unless one is given.
            return BuildStandardMessageEvent(messageType, eventName, eventSource, message, null, containerReference);
        }
    }
}
