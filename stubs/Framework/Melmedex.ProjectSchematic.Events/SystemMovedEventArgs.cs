// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Events
{
    /// <summary>A system moved in the schematic.</summary>
    public class SystemMovedEventArgs : EventArgs
    {
        public SystemMovedEventArgs(IFullContext context, DataReference system)
        {
            Context = context;
            System = system;
            DataModel = context == null ? null : context.Project;
        }

        public IFullContext Context { get; private set; }

        public DataReference System { get; private set; }
        public object DataModel { get; private set; }
    }
}
