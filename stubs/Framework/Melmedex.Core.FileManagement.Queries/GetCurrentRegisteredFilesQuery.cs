// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The files registered with the project.</summary>
    [Query("GetCurrentRegisteredFiles", Namespace = "Files")]
    public partial class GetCurrentRegisteredFilesQuery : IQuery
    {
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ReadOnlyCollection<DataReference>> Files;

        public void Execute(IQueryContext context)
        {
            Output.SetIfNotNull(Files, context.Project.FileManager.CurrentFiles);
        }

        public static ReadOnlyCollection<DataReference> InvokeAndWait(IQueryContext context)
        {
            var query = new GetCurrentRegisteredFilesQuery { Files = new Output<ReadOnlyCollection<DataReference>>() };
            context.InvokeAsync(query).Wait();
            return query.Files.Get();
        }
    }
}
