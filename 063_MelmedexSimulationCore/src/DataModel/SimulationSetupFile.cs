using System.Collections.Generic;
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Simulation.Core.DataModel
{
    /// <summary>
    /// Represents a simulation setup transfer file together with its auxiliary files.
    /// </summary>
    [DataEntity("SimulationSetupFile", Exposure = ExposureLevel.Framework, Usage = SpecUsage.ReadOnly)]
    public class SimulationSetupFile : DataObject, IFileReferenceHolder
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name of the object</param>
        /// <param name="cont">Owning container</param>
        public SimulationSetupFile(string name, DataObjectContainer cont)
            : base(name, cont)
        {
            this.TransferFile = null;
            // Starts as an empty set rather than null so GetFileReferences can enumerate it
            // without a check.
            this.AuxiliaryFiles = new DataReferenceSet(new DataReference[0]);
        }

        #endregion //Constructors

        #region IFileReferenceHolder Members

        /// <summary>
        /// TransferFile is added even while still null, so callers can receive a null entry at the
        /// front of the list.
        /// </summary>
        System.Collections.Generic.List<DataReference> IFileReferenceHolder.GetFileReferences()
        {
            var allReferences = new System.Collections.Generic.List<DataReference>();
            //the main transfer file
            allReferences.Add(this.TransferFile);
            //all the auxiliary data files
            foreach (DataReference dataRef in AuxiliaryFiles)
            {
                allReferences.Add(dataRef);
            }

            return allReferences;
        }

        bool IFileReferenceHolder.ShouldDeleteFiles()
        {
            // The check is on a prefix, so any object whose name begins with "InputFile" keeps its
            // files when deleted.
            if (this.Name.StartsWith("InputFile"))
            {
                // This file is the input file that was passed in to the model converter - do not delete it
                return false;
            }
            return true;
        }

        #endregion //IFileReferenceHolder Members

        #region Public Properties

        /// <summary>
        /// The file to transfer (required)
        /// </summary>
        [Spec]
        public DataReference TransferFile;

        /// <summary>
        /// File(s) to be copied over alongside the main transfer file
        /// </summary>
        [Spec]
        public DataReferenceSet AuxiliaryFiles;
        #endregion
    }
}
