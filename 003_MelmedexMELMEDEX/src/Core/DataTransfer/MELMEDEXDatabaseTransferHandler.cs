/*
 * Binds the upstream reference to a DatabaseDataObject and copies each of its auxiliary files into
 * the working directory. This is a hidden "MAPDLDatabase" transfer of "ANFGeometry" data. The
 * bind, the empty check and all copies run under one read lock on the upstream container.
 * RetrieveData rebuilds the name list on each call and leaves FileName set to the last copy.
 */
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;

namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    [DataEntity("MELMEDEXDatabaseTransferData", Exposure = ExposureLevel.Hidden)]
    public class MELMEDEXDatabaseTransferHandler : ReferenceDataTransferDataObject, IMelmedexFiles
    {
        public const string Type = "MELMEDEXDatabaseTransferData";

        private const string GeometryDataType = "ANFGeometry";

        /// <summary>
        /// Empty until RetrieveData runs, so FileNames returns a list, not null.
        /// </summary>
        private List<string> fileNames = new List<string>(0);

        public MELMEDEXDatabaseTransferHandler(string name, DataObjectContainer cont)
            : base(name, cont)
        {
        }

        /// <summary>
        /// The transfer string type
        /// </summary>
        public override string TransferType
        {
            get {
                return "MAPDLDatabase";
            }
        }

        /// <summary>
        /// Get the data type ANF geometry data
        /// </summary>
        public override string DataType
        {
            get { return GeometryDataType; }
        }

        public override string FileRefProperty
        {
            get { return "TransferFile";}
        }

        public List<string> FileNames
        {
            get { return fileNames; }
        }

        /// <summary>
        /// Retrieve the DB and CDB files associated with the database.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dr"></param>
        /// <param name="workingDir"></param>
        public override void RetrieveData(Melmedex.Core.Commands.IFullContext context, Melmedex.Core.DataModel.DataReference dr, string workingDir)
        {
            // Get information about auxiliary files
            DatabaseDataObject dbDataObj;
            // The using block releases the read lock on every exit, including when the empty-list
            // exception below is thrown.
            using (context.ContainerReadLock(dr.Container))
            {
                dbDataObj = context.Project.Bind<DatabaseDataObject>(dr);
                // No auxiliary files means the upstream data is not ready, so the method fails
                // with a user-readable hint instead of transferring nothing.
                if (dbDataObj.AuxiliaryFiles.Count == 0)
                {
                    throw new UserReadableFailureException(Message.Format("Failed to refresh upstream data. You may need to update upstream cells."));
                }
                // Sized to the auxiliary count and replacing the previous list, so only this
                // retrieval's names are kept.
                fileNames = new List<string>(dbDataObj.AuxiliaryFiles.Count);
                foreach (DataReference refer in dbDataObj.AuxiliaryFiles)
                {
                    // Each copy overwrites FileName; after the loop it holds the last auxiliary
                    // file, while fileNames keeps them all in order.
                    FileName = CopyFileReference(context, refer, workingDir, string.Empty);
                    fileNames.Add(FileName);
                }
            }
        }
    }
}
