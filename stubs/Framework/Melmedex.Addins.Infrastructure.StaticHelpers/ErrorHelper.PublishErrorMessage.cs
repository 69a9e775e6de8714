// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class ErrorHelper
    {
        /// <summary>An error message with its id and source, about the given cell's container.</summary>
        public static void PublishErrorMessage(string message, string id, string source, DataContainerReference container)
        {
            EventManager.FrameworkInstance.PublishAndWait(new StandardMessageEvent(MessageType.Error, message, source ?? "Addin", id ?? (container == null ? null : container.Name), null));
        }
    }
}
