using Melmedex.Core.Events;
using Melmedex.Core.DataModel;

namespace Melmedex.CFX.Foundation.Events
{
    /// <summary>
    /// Event Filter Class for EntityModified event for a single data entity.
    /// </summary>
    public class SingleEntityModifiedFilter : StandardDataEventFilter
    {
        /// <summary>
        /// The filter is tied to one entity by its container name and entity name.
        /// </summary>
        public SingleEntityModifiedFilter(DataReference dref) : base(null, dref.Container.Name, dref.Name) { }

        /// <summary>
        /// The event must be EntityModified and also pass the base container and entity check;
        /// events of any other name are rejected first.
        /// </summary>
        public override bool IsMatch(IEvent eventInfo)
        {
            return (eventInfo.Name == "EntityModified" && base.IsMatch(eventInfo));
        }
    }
}
