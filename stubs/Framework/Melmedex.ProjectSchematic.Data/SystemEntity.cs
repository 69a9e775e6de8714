// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Data
{
    /// <summary>A system of the schematic: its containers and its own directory in the project.</summary>
    [DataEntity("System")]
    public partial class SystemEntity : DataObject
    {
        public SystemEntity(string name, string directoryName, DataObjectContainer container) : base(name, container)
        {
            DirectoryName = directoryName;
            ContainsContainers = new List<DataContainerReference>();
            Properties = new SystemPropertyDictionary();
        }

        [Spec]
        public string DirectoryName;

        [Spec]
        public List<DataContainerReference> ContainsContainers;

        public SystemPropertyDictionary Properties;
    }
}
