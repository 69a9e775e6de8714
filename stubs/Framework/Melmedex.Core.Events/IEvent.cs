// Stand-in of the host framework (see README): an event published through the EventManager.
namespace Melmedex.Core.Events
{
    public partial interface IEvent
    {
    }
}
