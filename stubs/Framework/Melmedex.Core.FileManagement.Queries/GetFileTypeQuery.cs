// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.FileManagement.DataObjects;
using Melmedex.Core.Framework;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>
    /// The registered file type of that name, or the one whose extensions hold the extension of a
    /// file path; null when no add-in registered such a type.
    /// </summary>
    [Query("GetFileType", Namespace = "Files")]
    public partial class GetFileTypeQuery : IQuery
    {
        [Parameter]
        public string Name;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> FileType;

        public void Execute(IQueryContext context)
        {
            string extension = Path.GetExtension(Name ?? "").TrimStart('.');
            FileTypeTemplate template = Session.Current.FileTypeRepository.Templates.Values.FirstOrDefault(t => t.Name == Name)
                ?? Session.Current.FileTypeRepository.Templates.Values.FirstOrDefault(t => extension.Length > 0 && t.Extensions != null
                    && t.Extensions.Any(e => string.Equals(e.TrimStart('*', '.'), extension, StringComparison.OrdinalIgnoreCase)));
            if (template == null)
            {
                Output.SetIfNotNull(FileType, null);
                return;
            }
            DataObjectContainer types = (DataObjectContainer)context.Project.GetContainerObject(context.Project.GetStaticContainer("FileTypes"), "file types");
            FileTypeEntity entity = types.GetDataObjectsByType<FileTypeEntity>().FirstOrDefault(t => t.TypeName == template.Name)
                ?? new FileTypeEntity(template.Name, types);
            Output.SetIfNotNull(FileType, entity.GetDataReference());
        }

        public static DataReference InvokeAndWait(IQueryContext context, string Name)
        {
            GetFileTypeQuery query = new GetFileTypeQuery { Name = Name, FileType = new Output<DataReference>() };
            context.InvokeAsync(query).Wait();
            return query.FileType.Get();
        }
    }
}
