// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    public static partial class DuplicateSystemCommand
    {
        public static void InvokeAndWait(DataReference system, string name, Output<DataReference> newSystem)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, system, name, newSystem);
        }
    }
}
