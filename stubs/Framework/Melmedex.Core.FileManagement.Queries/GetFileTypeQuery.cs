// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.FileManagement.DataObjects;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The project's file type of that name; the first request adds it.</summary>
    [Query("GetFileType", Namespace = "Files")]
    public partial class GetFileTypeQuery : IQuery
    {
        [Parameter]
        public string Name;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> FileType;

        public void Execute(IQueryContext context)
        {
            var types = (DataObjectContainer)context.Project.GetContainerObject(context.Project.GetStaticContainer("FileTypes"), "file types");
            FileType type = types.GetDataObjectsByType<FileType>().FirstOrDefault(t => t.BaseName == Name) ?? new FileType(Name, types);
            Output.SetIfNotNull(FileType, type.GetDataReference());
        }

        public static DataReference InvokeAndWait(IQueryContext context, string Name)
        {
            var query = new GetFileTypeQuery { Name = Name, FileType = new Output<DataReference>() };
            context.InvokeAsync(query).Wait();
            return query.FileType.Get();
        }
    }
}
