// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class ErrorHelper
    {
        /// <summary>Publishes a warning that concerns one container.</summary>
        public static void PublishWarningMessage(string message, string source, string details, DataContainerReference container)
        {
            EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(MessageType.Warning, message, source, details, null));
        }
    }
}
