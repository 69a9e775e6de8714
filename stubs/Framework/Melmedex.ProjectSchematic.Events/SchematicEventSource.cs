// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.ProjectSchematic.Events
{
    /// <summary>Events of the project schematic.</summary>
    public partial class SchematicEventSource
    {
        private static SchematicEventSource source;
        private static Melmedex.Core.Framework.Session owner;

        /// <summary>The host's source: a new session (a new host) starts with a new one, without the listeners of the last.</summary>
        public static SchematicEventSource GetEventSource()
        {
            if (owner != Melmedex.Core.Framework.Session.Current)
            {
                owner = Melmedex.Core.Framework.Session.Current;
                source = new SchematicEventSource();
            }
            return source;
        }

        public event EventHandler<ComponentsDeleteEventArgs> ComponentsDelete;
    }
}
