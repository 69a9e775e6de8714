// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Events;

namespace Melmedex.UI
{
    /// <summary>Matches the selection events whose change touches objects of the type.</summary>
    public partial class UISelectionEventFilter<T> : UISelectionEventFilter
    {
        public override bool IsMatch(IEvent published)
        {
            UISelectionEvent selection = published as UISelectionEvent;
            return selection != null && selection.HasSelectionChange<T>();
        }
    }
}

namespace Melmedex.UI
{
    /// <summary>A filter of selection events (018 keeps one of any type).</summary>
    public abstract partial class UISelectionEventFilter : IEventFilter
    {
        public abstract bool IsMatch(IEvent published);
    }
}
