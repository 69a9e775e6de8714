// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>An event as its observers see it.</summary>
    public partial interface IEvent
    {
        string Source { get; }
    }
}
