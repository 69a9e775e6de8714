// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.FileManagement.DataObjects
{
    public partial class FileReference
    {
        private readonly List<DataContainerReference> containers = new List<DataContainerReference>();

        /// <summary>The containers the file belongs to.</summary>
        public List<DataContainerReference> Containers { get { return containers; } }
    }
}
