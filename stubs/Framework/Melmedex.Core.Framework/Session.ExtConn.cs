// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Events;

namespace Melmedex.Core.Framework
{
    public partial class Session
    {
        /// <summary>Publishes an error message for the user.</summary>
        public static void PublishError(object context, string summary, string source, string description, string details, object data)
        {
            EventManager.FrameworkInstance.PublishAndWait(new StandardErrorEvent(summary, source, description, data, details));
        }
    }
}
