#region using Directives

using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;

#endregion // using Directives

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// This is output-only data that is exposed at the Extreme level. Its collections start empty
    /// and are filled while a legacy database is being resumed.
    /// </summary>
    [DataEntity("LegacyDataBaseResumeData", Usage = SpecUsage.Output, Exposure = ExposureLevel.Extreme)]
    public class LegacyDataBaseResumeData : DataObject
    {
        // Container for mapping from master IDs to corresponding slave IDs. Used for connecting 
        // master and slave Data Containers based on the correspondence between geometric data. Doesn't belong
        // the lightweight Model Data Container, so we don't store it there. 
        [Spec]
        public System.Collections.Generic.Dictionary<string, string> NameDictionary;

        [Spec]
        public List<DataReference> createdMasterSystems;

        [Spec]
        public List<DataReference> createdSlaveSystems;

        [Spec]
        public List<DataContainerReference> processedContainers;
        /// <summary>
        /// Every collection is created here, so readers never see null right after construction.
        /// </summary>
        public LegacyDataBaseResumeData(string name,
            DataObjectContainer container)
            : base(name, container)
        {
        	NameDictionary = new Dictionary<string, string>();
			createdMasterSystems = new List<DataReference>();
			createdSlaveSystems = new List<DataReference>();
			processedContainers = new List<DataContainerReference>();
        }
    }
}
