using System.Collections.Generic;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Meshing.Core.DataModel
{
    /// <summary>
    /// This class serves to contain the temporary results from connecting LegacyDataBaseConnections
    /// Must live in an under entity of the given LegacyDataBaseConnectionTask that is serialized
    /// </summary>
    [DataEntity("LegacyDataBaseResumeData", Exposure = ExposureLevel.EditOnly, Usage = SpecUsage.Input)]
    public class LegacyDataBaseResumeData : DataObject
    {
        /// <summary>
        /// Defines an empty dictionary to hold connections for the relative duplication of table cells with multiple parameters
        /// </summary>
        [Spec]
        public Dictionary<string, string> NameDictionary;

        /// <summary>
        /// Defines a list that holds created master systems (these are the preferred systems. Data will not be "duplicated" here)
        /// </summary>
        [Spec]
        public List<DataReference> createdMasterSystems;

        /// <summary>
        /// Defines a list that holds created slave systems (these are the systems that are not connected to downstream during the first run. Here data will be "duplicated")
        /// </summary>
        [Spec]
        public List<DataReference> createdSlaveSystems;

        /// <summary>
        /// Holds the containers processed so far, stored alongside the other [Spec] lists.
        /// </summary>
        [Spec]
        public List<DataContainerReference> processedContainers;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="container"></param>
        public LegacyDataBaseResumeData(string name, DataObjectContainer container)
            : base(name, container)
        {
            // Every collection starts empty rather than null, so callers can add to them without
            // null checks.
            NameDictionary = new Dictionary<string, string>();
            createdMasterSystems = new List<DataReference>();
            createdSlaveSystems = new List<DataReference>();
            processedContainers = new List<DataContainerReference>();
        }
    }
}
