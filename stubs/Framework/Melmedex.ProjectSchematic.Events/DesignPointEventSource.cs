// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.ProjectSchematic.Events
{
    public partial class DesignPointEventSource
    {
        /// <summary>The host's source: the session's (a new session starts with a new one).</summary>
        public static DesignPointEventSource GetEventSource() { return Melmedex.Core.Framework.Session.Current.Own<DesignPointEventSource>(); }

        public event EventHandler<UpdateEventArgs> Update;
    }
}
