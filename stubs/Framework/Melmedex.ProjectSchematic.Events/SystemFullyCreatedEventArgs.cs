// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Events
{
    /// <summary>A system and all its cells were created.</summary>
    public partial class SystemFullyCreatedEventArgs : EventArgs
    {
        public SystemFullyCreatedEventArgs(IFullContext context, DataReference system)
        {
            Context = context;
            System = system;
        }

        public IFullContext Context { get; private set; }
        public DataReference System { get; private set; }
    }
}
