// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.DataObjects
{
    /// <summary>A file registered with the project, and the data objects that use it.</summary>
    [DataEntity("FileReference")]
    public partial class FileReference : DataObject
    {
        public FileReference(string location, DataObjectContainer container) : base(Path.GetFileName(location), container)
        {
            Location = location;
            Owners = new List<DataReference>();
        }

        [Spec]
        public string Location;

        [Spec]
        public string FileName { get { return Path.GetFileName(Location); } }

        public List<DataReference> Owners { get; private set; }
    }
}
