// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Commands
{
    public static partial class UpdateTemplatesFromRepositoryCommand
    {
        public static void InvokeAndWait(DataContainerReference schematic) { InvokeAndWait(CurrentContext.AsCommandContext, schematic); }
    }
}
