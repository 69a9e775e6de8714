// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Lets the container give up the file it kept.</summary>
    [Command("DisassociateFileWithContainer", Namespace = "Files")]
    public partial class DisassociateFileWithContainerCommand : ICommand
    {
        [Parameter]
        public DataReference File;

        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            FileReference file = (FileReference)context.Project.GetDataObject(File);
            file.Containers.Remove(Container);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference file, DataContainerReference container)
        {
            context.InvokeAsync(new DisassociateFileWithContainerCommand { File = file, Container = container }).Wait();
        }
    }
}
