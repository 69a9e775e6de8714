/*
 * Tracks which job id strings belong to each design point reference, in a dictionary that the
 * constructor creates empty and that is exposed as a hidden read-only spec. The add, remove and
 * contains methods keep each job id at most once per design point. They drop a design point key
 * once its last job is removed, so while the map changes only through them, no key holds an empty
 * list. Each method returns early, or returns false, when the map has been set to null.
 */
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core.DataModel {
    [DataEntity("RemoteUpdateInformationStorage",
        ContainerTypes = "Melmedex.Simulation.Core.Addin:SimulationSolution",
        Exposure = ExposureLevel.Hidden,
        Usage = SpecUsage.ReadOnly)]
    public class RemoteUpdateInformationStorage : DataObject {
        [Spec(Default = null,
            Exposure = ExposureLevel.Hidden,
            Usage = SpecUsage.ReadOnly)]
        public Dictionary<DataReference, List<string>> RemoteUpdateInformationMap {
            get; set;
        }

        public RemoteUpdateInformationStorage(string name, DataObjectContainer container)
            : base(name, container) {
            RemoteUpdateInformationMap = new Dictionary<DataReference, List<string>>();
        }

        public bool ContainsJobForDesignpoint(string jobId, DataReference designpoint) {
            if (RemoteUpdateInformationMap != null && RemoteUpdateInformationMap.ContainsKey(designpoint) &&
                RemoteUpdateInformationMap[designpoint].Contains(jobId)) {
                return true;
            }

            return false;
        }

        public void RemoveJobForDesignpoint(string jobId, DataReference designpoint) {
            if (RemoteUpdateInformationMap == null || !RemoteUpdateInformationMap.ContainsKey(designpoint)) {
                return;
            }

            if (RemoteUpdateInformationMap[designpoint].Contains(jobId)) {
                RemoteUpdateInformationMap[designpoint].Remove(jobId);
            }

            // This is checked after the removal so that taking out the last job id also deletes
            // the design point key; for example, a list of ["A"] loses key and list once "A" is
            // removed.
            if (RemoteUpdateInformationMap[designpoint].Count == 0) {
                RemoteUpdateInformationMap.Remove(designpoint);
            }
        }

        public void AddJobForDesignpoint(string jobId, DataReference designpoint) {
            if (RemoteUpdateInformationMap == null) {
                return;
            }

            if (RemoteUpdateInformationMap.ContainsKey(designpoint)) {
                // A repeated add of the same id for the same design point is ignored, which keeps
                // each list free of duplicates.
                if (RemoteUpdateInformationMap[designpoint].Contains(jobId)) {
                    return;
                }
                RemoteUpdateInformationMap[designpoint].Add(jobId);
            }
            else {
                RemoteUpdateInformationMap.Add(designpoint, new List<string> { jobId });
            }
        }
    }
}
