// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement.Commands
{
    [Command("DisassociateFileWithContainer", Namespace = "Files")]
    public partial class DisassociateFileWithContainerCommand : ICommand
    {
        [Parameter]
        public DataReference FileReference;

        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            var containers = ((FileReference)context.Project.GetDataObject(FileReference)).Containers;
            containers.Remove(Container);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference FileReference, DataContainerReference Container)
        {
            context.InvokeAsync(new DisassociateFileWithContainerCommand { FileReference = FileReference, Container = Container }).Wait();
        }
    }
}
