// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    public partial class EventManager
    {
        /// <summary>The observer receives every event published from now on.</summary>
        public void Subscribe(IEventObserver observer)
        {
            Published += (sender, e) => observer.Receive(e.Event);
        }
    }
}
