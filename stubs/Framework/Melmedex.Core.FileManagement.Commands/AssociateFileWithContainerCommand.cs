// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Makes a registered file part of a container's data.</summary>
    [Command("AssociateFileWithContainer", Namespace = "Files")]
    public partial class AssociateFileWithContainerCommand : ICommand
    {
        [Parameter]
        public DataReference FileReference;

        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            FileReference file = context.Project.Bind<FileReference>(FileReference);
            if (!file.Containers.Contains(Container))
                file.Containers.Add(Container);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference fileReference, DataContainerReference container)
        {
            context.InvokeAsync(new AssociateFileWithContainerCommand { FileReference = fileReference, Container = container }).Wait();
        }
    }
}
