// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    public partial class EventManager
    {
        /// <summary>The observer receives the events published from now on: those it matches, where it is its own filter.</summary>
        public void Subscribe(IEventObserver observer)
        {
            IEventFilter filter = observer as IEventFilter;
            Published += (sender, e) =>
            {
                if (filter == null || filter.IsMatch(e.Event))
                    observer.Receive(e.Event);
            };
        }
    }
}
