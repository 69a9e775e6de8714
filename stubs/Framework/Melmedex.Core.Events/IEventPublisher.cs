// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>Publishes events to their observers.</summary>
    public interface IEventPublisher
    {
    }
}
