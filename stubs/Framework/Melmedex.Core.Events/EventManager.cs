// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Events
{
    /// <summary>Publishes framework events to their subscribers; messages also go to the console.</summary>
    public partial class EventManager
    {
        /// <summary>The current session's manager: the observers of a session that has ended hear no more.</summary>
        public static EventManager FrameworkInstance { get { return Melmedex.Core.Framework.Session.Current.EventManager; } }

        public event EventHandler<EventPublishedArgs> Published;

        public void PublishAndWait(StandardEvent published)
        {
            // Each message for the user (error, warning, information), as the host's message view shows it.
            if (published is StandardMessageEvent || published is StandardErrorEvent) Console.WriteLine(published);
            if (Published != null) Published(this, new EventPublishedArgs(published));
        }
    }
}
