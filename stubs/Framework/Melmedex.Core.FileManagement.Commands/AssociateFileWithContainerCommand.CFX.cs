// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.FileManagement.Commands
{
    public partial class AssociateFileWithContainerCommand
    {
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference file, DataContainerReference container)
        {
            return context.InvokeAsync(new AssociateFileWithContainerCommand { File = file, Container = container });
        }
    }
}
