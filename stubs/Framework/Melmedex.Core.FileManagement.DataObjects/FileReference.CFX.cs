// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.DataObjects
{
    public partial class FileReference
    {
        /// <summary>The containers the file is associated with.</summary>
        [Spec]
        public List<DataContainerReference> ContainerAssociations { get { return Containers; } }
    }
}
