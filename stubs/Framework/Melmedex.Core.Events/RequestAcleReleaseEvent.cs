// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>Asks the other add-ins to release the licence the requester needs.</summary>
    public partial class RequestAcleReleaseEvent : StandardEvent
    {
        public RequestAcleReleaseEvent(string requester) { Requester = requester; Source = requester; }

        public string Requester { get; private set; }
    }
}
