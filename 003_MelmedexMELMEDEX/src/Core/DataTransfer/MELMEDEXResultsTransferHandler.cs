using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.MELMEDEX.DataModel;
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    /// <summary>
    /// TransferDataObject to handle results data type.
    /// </summary>
    [DataEntity("MELMEDEXResultsTransferData", Exposure = ExposureLevel.Internal)]
    internal class MELMEDEXResultsTransferHandler : ReferenceDataTransferDataObject, IMelmedexFiles
    {
        #region Private Members

        private const string GeometryDataType = "ANFGeometry";
        /// <summary>
        /// Starts empty; it is refilled only by RetrieveData.
        /// </summary>
        private List<string> fileNames = new List<string>(0);

        #endregion

        #region Public Members

        /// <summary>
        /// Defines the MELMEDEX Results Transfer Type.
        /// </summary>
        public const string Type = "MELMEDEXResultsTransferData";
        #endregion

        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="cont"></param>
        public MELMEDEXResultsTransferHandler(string name, DataObjectContainer cont) : base(name, cont)
        {
        }
        #endregion

        #region Base Methods

        /// <summary>
        /// Overrides and returns the datatransfer data type.
        /// </summary>
        public override string TransferType
        {
            get { return "MAPDLSolution"; }
        }

        /// <summary>
        /// The type of the DataReference entity being ported with a connection.
        /// </summary>
        public override string DataType
        {
            get { return GeometryDataType; }
        }

        /// <summary>
        /// Gets and sets File reference property.
        /// </summary>
        public override string FileRefProperty
        {
            get { return "TransferFile"; }
        }

        /// <summary>
        /// Gets and sets the file names associated with transferred data.
        /// </summary>
        public List<string> FileNames
        {
            // Returns the live list, so callers can change it; RetrieveData replaces it wholesale
            // rather than clearing it.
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
            //Bind the ResultsDataObject.
            using (context.ContainerReadLock(dr.Container))
            {
                ResultsDataObject results = context.Project.Bind<ResultsDataObject>(dr);
                // The list is rebuilt before copying, so a failed copy leaves only the names
                // copied so far.
                fileNames = new List<string>(results.AuxiliaryFiles.Count);
                foreach (DataReference auxFile in results.AuxiliaryFiles)
                {
                    // FileName ends up holding the last copied file, or keeps its previous value
                    // when there are no auxiliary files.
                    FileName = CopyFileReference(context, auxFile, workingDir, string.Empty);
                    fileNames.Add(FileName);
                }
            }
        }
        #endregion

    }
}
