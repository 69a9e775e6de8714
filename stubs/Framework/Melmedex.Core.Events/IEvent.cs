// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>An event of the host as its observers see it: its topic, name, source and named data.</summary>
    public partial interface IEvent
    {
        string Topic { get; }
        string Name { get; }
        string Source { get; }
        object GetData(string key);
    }
}
