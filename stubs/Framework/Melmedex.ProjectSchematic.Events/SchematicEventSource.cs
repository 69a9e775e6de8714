// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.ProjectSchematic.Events
{
    /// <summary>Events of the project schematic.</summary>
    public partial class SchematicEventSource
    {
        private static readonly SchematicEventSource source = new SchematicEventSource();

        public static SchematicEventSource GetEventSource() { return source; }

        public event EventHandler<ComponentsDeleteEventArgs> ComponentsDelete;
    }
}
