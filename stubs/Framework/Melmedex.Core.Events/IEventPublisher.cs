// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>Publishes events to their observers.</summary>
    public interface IEventPublisher
    {
        /// <summary>Hands the event to its observers and returns once they have it (017's calls).</summary>
        void PublishAndWait(StandardEvent published);
    }
}
