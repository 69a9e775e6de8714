// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The registered files that belong to a container.</summary>
    [Query("GetFilesForContainer")]
    public partial class GetFilesForContainerQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReferenceSet> Files;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(Files, new DataReferenceSet(context.Project.FileManager.CurrentFiles
                .Where(f => ((FileReference)context.Project.GetDataObject(f)).Containers.Contains(Container))));
        }

        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            GetFilesForContainerQuery query = new GetFilesForContainerQuery { Container = Container, Files = new Output<DataReferenceSet>() };
            context.InvokeAsync(query).Wait();
            return query.Files.Get();
        }
    }
}
