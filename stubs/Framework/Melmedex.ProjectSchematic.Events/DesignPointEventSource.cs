// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.ProjectSchematic.Events
{
    public partial class DesignPointEventSource
    {
        private static DesignPointEventSource source;
        private static Melmedex.Core.Framework.Session owner;

        /// <summary>The host's source: a new session (a new host) starts with a new one, without the listeners of the last.</summary>
        public static DesignPointEventSource GetEventSource()
        {
            if (owner != Melmedex.Core.Framework.Session.Current)
            {
                owner = Melmedex.Core.Framework.Session.Current;
                source = new DesignPointEventSource();
            }
            return source;
        }

        public event EventHandler<UpdateEventArgs> Update;
    }
}
