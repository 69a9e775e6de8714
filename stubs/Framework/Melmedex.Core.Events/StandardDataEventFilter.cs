// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Events
{
    /// <summary>Lets through the data events of a topic, a container and an entity (by name; null matches any).</summary>
    public partial class StandardDataEventFilter : IEventFilter
    {
        private readonly string topic, container, entity;

        public StandardDataEventFilter(string topic, string container, string entity)
        {
            this.topic = topic;
            this.container = container;
            this.entity = entity;
        }

        public virtual bool IsMatch(IEvent eventInfo)
        {
            if (!(eventInfo is StandardDataEvent) || (topic != null && eventInfo.Topic != topic)) return false;
            DataReference data = eventInfo.GetData("Entity") as DataReference;
            if (container != null && (data == null || data.Container == null || data.Container.Name != container)) return false;
            return entity == null || (data != null && data.Name == entity);
        }
    }
}
