// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>An event of the host: its topic, name, source and named data.</summary>
    public interface IEvent
    {
        string Topic { get; }
        string Name { get; }
        string Source { get; }
        object GetData(string key);
    }

    /// <summary>Receives the events of the event manager it subscribed to.</summary>
    public interface IEventObserver
    {
        void Receive(IEvent eventInformation);
    }
}
