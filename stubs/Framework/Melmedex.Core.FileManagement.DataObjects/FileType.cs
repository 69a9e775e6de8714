// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.DataObjects
{
    /// <summary>A kind of file the project knows, by name.</summary>
    [DataEntity("FileType")]
    public partial class FileType : DataObject
    {
        public FileType(string name, DataObjectContainer container) : base(name, container) { }
    }
}
