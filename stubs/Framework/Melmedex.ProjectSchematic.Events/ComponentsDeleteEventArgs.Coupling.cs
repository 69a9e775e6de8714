// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Events
{
    public partial class ComponentsDeleteEventArgs
    {
        private readonly List<DataContainerReference> containers = new List<DataContainerReference>();

        /// <summary>The containers of the components being deleted.</summary>
        public List<DataContainerReference> Containers { get { return containers; } }
    }
}
