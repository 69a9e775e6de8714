// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.ProjectSchematic.Events
{
    public partial class SchematicEventSource
    {
        /// <summary>Raised once a system made from a template holds all its components.</summary>
        public event EventHandler<SystemFullyCreatedEventArgs> SystemFullyCreated;

        public void OnSystemFullyCreated(SystemFullyCreatedEventArgs args) { SystemFullyCreated?.Invoke(this, args); }
    }
}
