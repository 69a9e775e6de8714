// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.ObjectModel;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The registered files associated with a container.</summary>
    [Query("GetFilesForContainer", Namespace = "Files")]
    public partial class GetFilesForContainerQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ReadOnlyCollection<DataReference>> Files;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(Files, context.Project.FileManager.CurrentFiles
                .Where(f => ((FileReference)context.Project.GetDataObject(f)).Containers.Contains(Container)).ToList().AsReadOnly());
        }

        public static ReadOnlyCollection<DataReference> InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var query = new GetFilesForContainerQuery { Container = Container, Files = new Output<ReadOnlyCollection<DataReference>>() };
            context.InvokeAsync(query).Wait();
            return query.Files.Get();
        }
    }
}
