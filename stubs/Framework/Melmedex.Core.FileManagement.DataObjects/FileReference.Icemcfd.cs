// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.FileManagement.DataObjects
{
    public partial class FileReference
    {
        private List<DataContainerReference> containers;

        /// <summary>The containers the file is associated with.</summary>
        public List<DataContainerReference> Containers { get { return containers ?? (containers = new List<DataContainerReference>()); } }
    }
}
