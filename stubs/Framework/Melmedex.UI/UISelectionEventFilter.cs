// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Events;

namespace Melmedex.UI
{
    /// <summary>Matches the selection events whose change touches objects of the type.</summary>
    public partial class UISelectionEventFilter<T> : IEventFilter
    {
        public bool IsMatch(IEvent published)
        {
            UISelectionEvent selection = published as UISelectionEvent;
            return selection != null && selection.HasSelectionChange<T>();
        }
    }
}
