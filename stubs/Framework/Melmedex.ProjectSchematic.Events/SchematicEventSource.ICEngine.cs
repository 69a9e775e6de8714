// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Events
{
    public partial class SchematicEventSource
    {
        public event EventHandler<SystemFullyCreatedEventArgs> SystemFullyCreated;

        /// <summary>Raised by the system's creation once all its cells exist.</summary>
        public void OnSystemFullyCreated(IFullContext context, DataReference system)
        {
            SystemFullyCreated?.Invoke(this, new SystemFullyCreatedEventArgs(context, system));
        }
    }
}
