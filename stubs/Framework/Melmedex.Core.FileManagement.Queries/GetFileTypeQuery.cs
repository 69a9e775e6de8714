// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.Queries
{
    /// <summary>The data entity of a registered file type, in the project's file type container (the first use adds it).</summary>
    public static partial class GetFileTypeQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, string fileTypeName)
        {
            FileTypeTemplate template;
            if (!Melmedex.Core.Framework.Session.Current.FileTypeRepository.Templates.TryGetValue(fileTypeName, out template))
                throw new KeyNotFoundException("No file type '" + fileTypeName + "' is registered.");
            var container = (DataObjectContainer)context.Project.GetContainerObject(context.Project.GetStaticContainer("FileTypes"), "file types");
            FileType fileType = container.GetDataObjectsByType<FileType>().FirstOrDefault(t => t.BaseName == fileTypeName)
                ?? new FileType(fileTypeName, container) { Description = template.Description };
            return fileType.GetDataReference();
        }
    }

    [DataEntity("FileType")]
    public partial class FileType : DataObject
    {
        public FileType(string name, DataObjectContainer container) : base(name, container) { }

        [Spec]
        public string Description { get; set; }
    }
}
