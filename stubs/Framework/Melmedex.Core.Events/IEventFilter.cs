// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    /// <summary>Chooses the events an observer gets.</summary>
    public partial interface IEventFilter
    {
        bool IsMatch(IEvent eventInfo);
    }
}
