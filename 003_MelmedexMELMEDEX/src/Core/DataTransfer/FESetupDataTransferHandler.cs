/*
 * Copies an upstream FE setup's input files into a working directory and records the names of the
 * copies. RetrieveData first removes the copies from any earlier retrieval, then takes one of two
 * paths. A "FileReference" is copied as a single file into FileName, with fileNames left empty.
 * Any other reference has each of its AuxiliaryFiles copied, and the first copy becomes FileName.
 * DeleteData depends on fileNames to find what to remove, so the list must describe the files
 * currently in the working directory.
 */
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
    [DataEntity("FESetupTransferData", Exposure = ExposureLevel.Internal)]
    internal class FESetupDataTransferHandler : InputDataTransferDataObject, IMelmedexInputFiles
    {
        #region Private Members

        /// <summary>
        /// Returned by DataType to mark the ported entity as an input file.
        /// </summary>
        private const string InputFileDataType = "InputFile";
        /// <summary>
        /// Names of files copied by the last RetrieveData, relative to the working directory;
        /// DeleteData deletes exactly these names.
        /// </summary>
        private List<string> fileNames = new List<string>();

        #endregion

        #region Public Members

        /// <summary>
        /// Defines the FESetupTransferData variable.
        /// </summary>
        public const string Type = "FESetupTransferData";
        #endregion 
        #region Constructor(s)

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="cont"></param>
        public FESetupDataTransferHandler(string name, DataObjectContainer cont)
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
            get { return "FEMSetup"; }
        }

        /// <summary>
        /// The type of the DataReference entity being ported with a connection.
        /// </summary>
        public override string DataType
        {
            get { return InputFileDataType; }
        }

        /// <summary>
        /// Get file names in this transfer object.
        /// </summary>
        public List<string> FileNames
        {
            // Returns the live list rather than a copy, so a caller holding it sees it cleared and
            // refilled by later retrievals.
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
            // Must run before the list is cleared, because DeleteData walks fileNames to find the
            // old copies to delete.
            DeleteData(context, workingDir);
            FileName = string.Empty;
            fileNames.Clear();
            // The upstream container's unique system directory name is looked up once and passed
            // to every CopyFileReference call below.
            string copiedFileName = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery
                .InvokeAndWait(context, UpstreamContainer);
            // A single file reference fills only FileName; fileNames stays empty on this path.
            if(dr.Type == "FileReference")
            {
                FileName = CopyFileReference(context,dr,workingDir,copiedFileName);                
            }
            else
            {
                // Any other reference type is expected to carry an "AuxiliaryFiles" set, whose
                // files are all copied in order.
                DataReferenceSet auxFiles = Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<DataReferenceSet>(
                    context, dr, "AuxiliaryFiles");
                foreach (DataReference auxFile in auxFiles)
                {
                    fileNames.Add(CopyFileReference(context, auxFile, workingDir, copiedFileName));
                }
                // An empty set leaves FileName as the empty string set above.
                if(fileNames.Count > 0)
                {
                    FileName = fileNames[0];
                }
            }
            
        }

        /// <summary>
        /// Handles deleting transferred data
        /// </summary>
        /// <param name="context"></param>
        /// <param name="workingDir"></param>
        public override void DeleteData(IFullContext context, string workingDir)
        {
            // The base cleanup runs first, then the files this handler copied itself are removed.
            base.DeleteData(context, workingDir);
            foreach (string fileName in fileNames)
            {
                // Empty names or an empty working directory are skipped, and files already gone
                // are ignored, so calling this twice does no harm.
                if (!string.IsNullOrEmpty(workingDir) && !string.IsNullOrEmpty(fileName))
                {
                    string filePath = System.IO.Path.Combine(workingDir, fileName);
                    if (System.IO.File.Exists(filePath))
                    {
                        System.IO.File.Delete(filePath);
                    }
                }
            }
        }
        #endregion
    }
}
