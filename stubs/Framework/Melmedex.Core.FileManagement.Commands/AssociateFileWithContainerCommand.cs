// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Keeps the file with the container, so that it stays while the container uses it.</summary>
    [Command("AssociateFileWithContainer", Namespace = "Files")]
    public partial class AssociateFileWithContainerCommand : ICommand
    {
        [Parameter]
        public DataReference File;

        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            FileReference file = (FileReference)context.Project.GetDataObject(File);
            if (!file.Containers.Contains(Container)) file.Containers.Add(Container);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference file, DataContainerReference container)
        {
            context.InvokeAsync(new AssociateFileWithContainerCommand { File = file, Container = container }).Wait();
        }
    }
}
