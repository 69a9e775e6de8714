// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.FileManagement.Commands
{
    public partial class AssociateFileWithContainerCommand
    {
        /// <summary>Associates the file with the container in the current command context.</summary>
        public static void InvokeAndWait(DataReference file, DataContainerReference container)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, file, container);
        }
    }
}
