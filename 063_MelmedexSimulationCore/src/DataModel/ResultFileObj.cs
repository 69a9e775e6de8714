using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core.DataModel {
    /// <summary>
    /// A container for result file(s) and involved IDEAS transfer files for Logical DB
    /// </summary>
    [DataEntity("SimulationResultFile", Exposure = ExposureLevel.Hidden, Usage = SpecUsage.ReadOnly)]
    public class ResultFileObj : DataObject, IFileReferenceHolder {
        /// <summary>
        ///  The transfer file of this design point. For Dynamic transfer, this file is a IDEAS119 database;
        ///  for static transfer, this is an IDEAS172 file
        /// </summary>
        [Spec]
        public DataReference TransferFile;

        /// <summary>
        /// List of auxiliary files - like solver log, Solver Monitor file, or User defined files
        /// </summary>
        [Spec]
        public DataReferenceSet AuxiliaryFiles;

        /// <summary>
        /// AWB:215624 For supporting solver side renumbering (for ACP_Post) when node merge in solver process setting is enabled.
        ///     This member variable serves as temporary storage
        /// </summary>
        [Spec]
        public Dictionary<string, List<DataReference>> AcpRenumberingInformation;


        /// <summary>
        /// AWB:199616 Component Stress calculation with node merge - Enable exporting cdb with complete set of components
        /// This flag is set during Solver future process, used when encounter node repeated Strain components output - store the cdb without merge-ed nodes 
        /// </summary>
        [Spec]
        public bool HasNodeMerge;

        /// <summary>
        /// All file references start unset, and node merge starts off until the solve sets it.
        /// </summary>
        public ResultFileObj(string name, DataObjectContainer container) : base(name, container) {
            this.TransferFile = null;
            this.AuxiliaryFiles = null;
            this.AcpRenumberingInformation = null;
            this.HasNodeMerge = false;
        }

        // file reference Implementation
        List<DataReference> IFileReferenceHolder.GetFileReferences() {
            // Only the transfer file is reported; auxiliary files and the renumbering references
            // are left out. The list holds one null entry while TransferFile is unset.
            return new List<DataReference> { TransferFile };
        }

        /// <summary>
        /// Always false, so removing this object never asks for the referenced files to be deleted.
        /// </summary>
        bool IFileReferenceHolder.ShouldDeleteFiles() {
            return false;
        }
    }
}
