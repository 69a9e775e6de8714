// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataModel
{
    public partial class DataIdentifier
    {
        /// <summary>An identifier given by its container's name, entity type and name.</summary>
        public DataIdentifier(string containerName, string type, string name) : this(name)
        {
            ContainerName = containerName;
            Type = type;
        }

        public string ContainerName { get; private set; }
        public string Type { get; private set; }

        /// <summary>The container of the object it names, where a reference made it.</summary>
        public DataContainerReference Container { get; internal set; }
    }
}
