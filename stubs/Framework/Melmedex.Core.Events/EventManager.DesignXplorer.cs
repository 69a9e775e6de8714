// Stand-in of the host framework (see README): written from part 017's calls.
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Events
{
    public partial class EventManager : IEventPublisher
    {
        /// <summary>Publishes an event built as an IEvent (every event is a standard event).</summary>
        public void PublishAndWait(IEvent published)
        {
            PublishAndWait((StandardEvent)published);
        }

        /// <summary>
        /// Subscribes the observer to the data events of the entities of a type, in a container, of a name (null
        /// matches any).
        /// </summary>
        public void SubscribeData(IEventObserver observer, string entityType, string container, string entityName = null)
        {
            Subscribe(observer, new DataFilter(entityType, container, entityName));
        }

        /// <summary>As above, for the entities of a container given by its reference.</summary>
        public void SubscribeData(IEventObserver observer, string entityType, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, string entityName)
        {
            SubscribeData(observer, entityType, container == null ? null : container.Name, entityName);
        }

        /// <summary>Subscribes the observer to the message events of a type (failures, cancel requests, ...).</summary>
        public void SubscribeMessage(IEventObserver observer, Melmedex.Core.Messaging.MessageType type)
        {
            Subscribe(observer, new MessageFilter(type));
        }

        private class MessageFilter : IEventFilter
        {
            private readonly Melmedex.Core.Messaging.MessageType type;

            public MessageFilter(Melmedex.Core.Messaging.MessageType type) { this.type = type; }

            public bool IsMatch(IEvent published)
            {
                StandardMessageEvent message = published as StandardMessageEvent;
                return message != null && message.Type == type;
            }
        }

        private class DataFilter : IEventFilter
        {
            private readonly string type, container, name;

            public DataFilter(string type, string container, string name)
            {
                this.type = type;
                this.container = container;
                this.name = name;
            }

            public bool IsMatch(IEvent published)
            {
                DataReference data = published is StandardDataEvent ? published.GetData("Entity") as DataReference : null;
                return data != null && (type == null || data.Type == type) && (name == null || data.Name == name)
                    && (container == null || (data.Container != null && data.Container.Name == container));
            }
        }
    }
}
