// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Events
{
    public partial class EventManager
    {
        /// <summary>Subscribes the observer to the events of one topic.</summary>
        public void SubscribeTopic(IEventObserver observer, string topic)
        {
            Subscribe(observer, new TopicFilter(topic));
        }

        private class TopicFilter : IEventFilter
        {
            private readonly string topic;

            public TopicFilter(string topic) { this.topic = topic; }

            public bool IsMatch(IEvent published) { return published.Topic == topic; }
        }
    }
}
