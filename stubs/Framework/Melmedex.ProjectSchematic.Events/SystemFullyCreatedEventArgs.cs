// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Events
{
    /// <summary>A system was created with all its components, in the context.</summary>
    public partial class SystemFullyCreatedEventArgs : System.EventArgs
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
