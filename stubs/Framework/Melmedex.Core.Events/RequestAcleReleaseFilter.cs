// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>Lets the licence release requests through.</summary>
    public partial class RequestAcleReleaseFilter : IEventFilter
    {
        public bool IsMatch(IEvent eventInfo) { return eventInfo is RequestAcleReleaseEvent; }
    }
}
