// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.DataObjects
{
    public partial class FileReference
    {
        private readonly List<DataContainerReference> containers = new List<DataContainerReference>();

        /// <summary>The containers that keep the file (AssociateFileWithContainerCommand).</summary>
        public List<DataContainerReference> Containers { get { return containers; } }

        /// <summary>How many data objects and containers use the file.</summary>
        [Spec]
        public long ReferenceCount { get { return Owners.Count + containers.Count; } }
    }
}
