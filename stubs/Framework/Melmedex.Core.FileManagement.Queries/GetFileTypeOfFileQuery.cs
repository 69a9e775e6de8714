// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Framework;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The registered file type of a file, by its extension; null when none matches.</summary>
    [Query("GetFileTypeOfFile", Namespace = "Files")]
    public partial class GetFileTypeOfFileQuery : IQuery
    {
        [Parameter]
        public string FilePath;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> FileType;

        public void Execute(IQueryContext context)
        {
            FileTypeTemplate template = Session.Current.FileTypeRepository.FindTemplateOfFile(FilePath);
            Output.SetIfNotNull(FileType, template == null ? null : GetFileTypeQuery.InvokeAndWait(context, template.Name));
        }

        public static DataReference InvokeAndWait(IQueryContext context, string FilePath)
        {
            GetFileTypeOfFileQuery query = new GetFileTypeOfFileQuery { FilePath = FilePath, FileType = new Output<DataReference>() };
            context.InvokeAsync(query).Wait();
            return query.FileType.Get();
        }
    }
}
