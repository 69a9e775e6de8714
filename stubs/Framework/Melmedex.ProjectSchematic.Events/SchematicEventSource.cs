// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.ProjectSchematic.Events
{
    /// <summary>Events of the project schematic.</summary>
    public partial class SchematicEventSource
    {
        /// <summary>The host's source: the session's (a new session starts with a new one).</summary>
        public static SchematicEventSource GetEventSource() { return Melmedex.Core.Framework.Session.Current.Own<SchematicEventSource>(); }

        public event EventHandler<ComponentsDeleteEventArgs> ComponentsDelete;
    }
}
