// Stand-in of the host framework (see README): written from part 017's calls.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Events
{
    /// <summary>Publishes the framework's standard events.</summary>
    public static class EventPublisher
    {
        /// <summary>A background task of the entity has ended in the design point given.</summary>
        public static void SignalBackgroundTaskCompleted(DataReference entity, DataReference designPoint, string source)
        {
            EventManager.FrameworkInstance.PublishAndWait(new StandardBackgroundTaskCompleteEvent(entity, designPoint, source));
        }
    }
}
