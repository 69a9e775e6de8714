// Stand-in of the host framework's event service (see README), written from its callers: the host has no
// message window, so a published event is written to the console.
using System;

namespace Melmedex.Core.Events
{
    public partial class EventManager
    {
        public static EventManager FrameworkInstance { get; } = new EventManager();

        public void PublishAndWait(IEvent evt)
        {
            Console.WriteLine(evt);
        }
    }
}
