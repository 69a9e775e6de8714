// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    public static partial class AddSourceToComponentCommand
    {
        public static void InvokeAndWait(DataReference sourceComponent, DataReference targetComponent)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, sourceComponent, targetComponent);
        }
    }
}
