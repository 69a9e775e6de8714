// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>The forms without a context: they run in the session's context.</summary>
    public partial class AssociateFileWithContainerCommand
    {
        public static CommandAsyncResult InvokeAsync(DataReference file, DataContainerReference container)
        {
            return InvokeAsync(CurrentContext.AsCommandContext, file, container);
        }

        public static void InvokeAndWait(DataReference file, DataContainerReference container)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, file, container);
        }
    }
}
