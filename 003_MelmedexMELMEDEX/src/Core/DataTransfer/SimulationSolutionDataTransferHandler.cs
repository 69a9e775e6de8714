using System.Collections.Generic;
using Melmedex.Addins.Infrastructure;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.MELMEDEX.DataModel;
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    /// <summary>
    /// TransferDataObject to handle Workbench Input Files.
    /// </summary>
    [DataEntity("SimulationSolutionTransferData", Exposure = ExposureLevel.Internal)]
    internal class SimulationSolutionDataTransferHandler : ReferenceDataTransferDataObject, IMelmedexFiles
    {
        #region Private Members
        private List<string> fileNames = new List<string>(0);

        #endregion

        #region Public Members

        /// <summary>
        /// Defines the SimulationSolutionTransferData variable.
        /// </summary>
        public const string Type = "SimulationSolutionTransferData";
        #endregion

        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="cont"></param>
        public SimulationSolutionDataTransferHandler(string name, DataObjectContainer cont)
            : base(name, cont)
        {
        }
        #endregion

        #region Base Methods

        /// <summary>
        /// Overrides and returns the datatransfer data type.
        /// </summary>
        public override string TransferType
        {
            get { return "MechanicalSolution"; }
        }

        /// <summary>
        /// The type of the DataReference entity being ported with a connection.
        /// </summary>
        public override string DataType
        {
            // An empty data type, unlike the other handlers, which report a concrete data type.
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets and sets File reference property.
        /// </summary>
        public override string FileRefProperty
        {
            get { return "TransferFile"; }
        }

        /// <summary>
        /// Get file names in this transfer object.
        /// </summary>
        public List<string> FileNames
        {
            get { return fileNames; }
        }

        /// <summary>
        /// Handles retrieving data.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dr"></param>
        /// <param name="workingDir"></param>
        public override void RetrieveData(IFullContext context, DataReference dr, string workingDir)
        {
            DataReferenceSet auxFiles = Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<DataReferenceSet>(
                context, dr, "AuxiliaryFiles");
            // The name list is replaced on each retrieval; old copies are not deleted here.
            fileNames = new List<string>(auxFiles.Count);
            foreach (DataReference auxFile in auxFiles)
            {
                fileNames.Add(CopyFileReference(context, auxFile, workingDir, string.Empty));
            }
        }
        #endregion
    }
}
