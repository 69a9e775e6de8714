// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Events
{
    public partial class EventPublishedArgs : EventArgs
    {
        public EventPublishedArgs(StandardEvent published) { Event = published; }
        public StandardEvent Event { get; private set; }
    }
}
