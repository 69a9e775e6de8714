// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.ProjectSchematic.Events
{
    public partial class DesignPointEventSource
    {
        private static readonly DesignPointEventSource source = new DesignPointEventSource();

        public static DesignPointEventSource GetEventSource() { return source; }

        public event EventHandler<UpdateEventArgs> Update;
    }
}
