// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The files registered with the project that lie in the directory or below it.</summary>
    [Query("GetFilesForDirectory", Namespace = "FileManagement")]
    public partial class GetFilesForDirectoryQuery : IQuery
    {
        [Parameter]
        public string Directory;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ReadOnlyCollection<DataReference>> Files;

        public void Execute(IQueryContext context)
        {
            string directory = Path.GetFullPath(Directory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            Output.SetIfNotNull(Files, context.Project.FileManager.CurrentFiles
                .Where(f => ((FileReference)context.Project.GetDataObject(f)).Location.StartsWith(directory)).ToList().AsReadOnly());
        }

        public static ReadOnlyCollection<DataReference> InvokeAndWait(IQueryContext context, string Directory)
        {
            var query = new GetFilesForDirectoryQuery { Directory = Directory, Files = new Output<ReadOnlyCollection<DataReference>>() };
            context.InvokeAsync(query).Wait();
            return query.Files.Get();
        }
    }
}
