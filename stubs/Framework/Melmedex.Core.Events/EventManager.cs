// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Events
{
    /// <summary>Publishes framework events to their subscribers; messages also go to the console.</summary>
    public partial class EventManager
    {
        private static readonly EventManager framework = new EventManager();

        public static EventManager FrameworkInstance { get { return framework; } }

        public event EventHandler<EventPublishedArgs> Published;

        public void PublishAndWait(StandardEvent published)
        {
            if (published is StandardMessageEvent) Console.WriteLine(published);
            if (Published != null) Published(this, new EventPublishedArgs(published));
        }
    }
}
