// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.DataObjects
{
    /// <summary>A registered file type as a data object, so that files can point at it.</summary>
    [DataEntity("FileType")]
    public partial class FileTypeEntity : DataObject
    {
        public FileTypeEntity(string typeName, DataObjectContainer container) : base(typeName, container)
        {
            TypeName = typeName;
        }

        [Spec]
        public string TypeName;
    }
}
