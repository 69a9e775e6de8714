// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Events
{
    public partial class SchematicEventSource
    {
        public event EventHandler<SystemFullyCreatedEventArgs> SystemFullyCreated;

        /// <summary>Raised by the system's creation once all its cells exist. A handler that fails is reported and
        /// the others still run: the system stays created.</summary>
        public void OnSystemFullyCreated(IFullContext context, DataReference system)
        {
            EventHandler<SystemFullyCreatedEventArgs> handlers = SystemFullyCreated;
            if (handlers == null) return;
            var args = new SystemFullyCreatedEventArgs(context, system);
            foreach (EventHandler<SystemFullyCreatedEventArgs> handler in handlers.GetInvocationList())
            {
                try { handler(this, args); }
                catch (Exception e) { Console.Error.WriteLine("SystemFullyCreated handler " + handler.Method.DeclaringType + " failed: " + e.GetType().Name + ": " + e.Message); }
            }
        }
    }
}
