using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.MELMEDEX.DataModel;
namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    /// <summary>
    /// TransferDataObject to handle solver data type.
    /// </summary>
    [DataEntity(Type, Exposure = ExposureLevel.Internal)]
    public class MELMEDEXSolverDataTransferHandler : ReferenceDataTransferDataObject, IMelmedexFiles
    {
        #region Private Members

        private const string GeometryDataType = "ANFGeometry";
        private List<string> fileNames = new List<string>(0);

        #endregion

        #region Public Members

        /// <summary>
        /// Defines the MELMEDEX Solver Transfer Type.
        /// </summary>
        public const string Type = "MELMEDEXSolverTransferData";
        #endregion

        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="cont"></param>
        public MELMEDEXSolverDataTransferHandler(string name, DataObjectContainer cont) : base(name, cont)
        {
        }
        #endregion

        #region Base Methods

        /// <summary>
        /// Overrides and returns the datatransfer data type.
        /// </summary>
        public override string TransferType
        {
            get { return "MAPDLResults"; }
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
            // Returns a copy, so changes by callers never reach the stored list.
            get { return new List<string>(fileNames); }
        }

        /// <summary>
        /// Handles retrieving data.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dr"></param>
        /// <param name="workingDir"></param>
        public override void RetrieveData(IFullContext context, DataReference dr, string workingDir)
        {
            //Bind the SolverDataDataObject
            using (context.ContainerReadLock(dr.Container))
            {
                SolverDataDataObject results = context.Project.Bind<SolverDataDataObject>(dr);
                // The list is replaced at the start, so names from an earlier retrieval are
                // dropped even if this one copies nothing.
                fileNames = new List<string>(results.AuxiliaryFiles.Count);
                foreach (DataReference auxFile in results.AuxiliaryFiles)
                {
                    // FileName tracks the last copied file; with no auxiliary files it keeps its
                    // old value.
                    FileName = CopyFileReference(context, auxFile, workingDir, string.Empty);
                    fileNames.Add(FileName);
                }
            }
        }
        #endregion

    }
}
