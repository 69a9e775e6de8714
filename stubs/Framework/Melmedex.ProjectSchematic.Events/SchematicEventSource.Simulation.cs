// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.ProjectSchematic.Events
{
    public partial class SchematicEventSource
    {
        public event EventHandler<SystemMovedEventArgs> SystemMoved;

        /// <summary>Raised by the schematic when a system moves.</summary>
        public void OnSystemMoved(SystemMovedEventArgs args)
        {
            SystemMoved?.Invoke(this, args);
        }
    }
}
