// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>Where observers subscribe to the framework's events (the framework's event manager).</summary>
    public interface IEventRegistry
    {
        void Subscribe(IEventObserver observer);
        void Unsubscribe(IEventObserver observer);
    }
}
