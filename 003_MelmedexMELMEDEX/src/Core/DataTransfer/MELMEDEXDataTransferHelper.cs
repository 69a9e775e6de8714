/*
 * Keyed connections for MAPDL data entities, with a call order the code relies on.
 * AcquireDataConnection stores a new Guid on the bound data object. RetrieveData accepts only a
 * key still stored there, then registers files from the container's MELMEDEX working directory as
 * the entity's output files. ReleaseDataConnection removes the key, after which RetrieveData with
 * it throws. All three accept only the four MAPDL types listed in
 * GetMelmedexDataObjectFromDataReference and RetrieveData. The job name that solution file names
 * are built from comes from the "MapdlSetup" object in the same container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement.Commands;

namespace Melmedex.MELMEDEX.Core.DataTransfer
{
    internal static class MELMEDEXDataTransferHelper
    {
        /// <summary>
        /// A null args throws ArgumentException; otherwise args is not read. Each call yields a
        /// distinct key that callers must keep for RetrieveData and release.
        /// </summary>
        internal static Guid AcquireDataConnection(IFullContext context, DataReference entity,
            Melmedex.Addins.Infrastructure.Interfaces.ITransferDataArgs args)
        {
            if (args == null)
            {
                throw new ArgumentException("The given DataTransferArgs must be of type MELMEDEXTransferDataArgs", "args");
            }
            MelmedexDataObject objFromRef = GetMelmedexDataObjectFromDataReference(entity);
            Guid guidConnectionKey = Guid.NewGuid();
            objFromRef.AddGuid(guidConnectionKey);
            return guidConnectionKey;
        }

        internal static DataReference RetrieveData(IFullContext context, DataReference entity, Guid connectionKey)
        {
            MelmedexDataObject retrieveMelmedexData = context.Project.Bind<MelmedexDataObject>(entity);
            // The key must have come from AcquireDataConnection on this entity and not yet been
            // released.
            if (!retrieveMelmedexData.Guids.Contains(connectionKey))
            {
                throw new InvalidOperationException("The connectionKey is invalid");
            }
            DataReference retrieveSetupRef = Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", entity.Container);
            string retrieveJobName = string.Empty;

            // The setup object's JobName is read under a read lock on its container; the lock is
            // freed before any files are touched.
            using (context.ContainerReadLock(retrieveSetupRef.Container))
            {
                retrieveJobName = context.Project.Bind<SetupDataObject>(retrieveSetupRef).JobName;
            }

            string retrieveAbsWorkPath = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, entity.Container);
            // The working directory is the "MELMEDEX" addin directory under the container's unique
            // system directory.
            string retrieveWorkingDirPath = context.Project.FileManager.GetActiveAddinDirectoryPath(retrieveAbsWorkPath, "MELMEDEX");
            DataReference retrieveCopiedData = null;
            // The direct cast throws InvalidCastException if the bound object is not an
            // AuxiliaryFileDataObject. The as-cast yields null for objects that are not
            // TransferFileDataObject, which then makes the Cdb and Database cases throw
            // ArgumentNullException.
            AuxiliaryFileDataObject retrieveOutputData = (AuxiliaryFileDataObject)retrieveMelmedexData;
            TransferFileDataObject retrieveTransferData = retrieveOutputData as TransferFileDataObject;
            switch (entity.Type)
            {
                case "MAPDLCdb":
                    HandleRetrieveDataForTransferFileDataObject(retrieveTransferData, retrieveWorkingDirPath, "*.cdb");
                    break;
                case "MAPDLDatabase":
                    HandleRetrieveDataForTransferFileDataObject(retrieveTransferData, retrieveWorkingDirPath, "*.db");
                    break;
                case "MAPDLSolution":
                    // Solution files are the job name plus each extension; for a job named "file"
                    // this checks file.db, file.rst, file.rth, file.rfl and file.rmg, skipping any
                    // that do not exist.
                    string[] retrieveFileTypes = new string[] { ".db", ".rst", ".rth", ".rfl", ".rmg" };
                    List<DataReference> retrieveSolutionRefs = new List<DataReference>();
                    foreach (string retrieveFileType in retrieveFileTypes)
                    {
                        string retrievefilePath = Path.Combine(retrieveWorkingDirPath, retrieveJobName + retrieveFileType);
                        if (File.Exists(retrievefilePath))
                        {
                            retrieveSolutionRefs.Add(RegisterFileCommand.InvokeAndWait(context, retrievefilePath, null,
                            Addin.GetInputFileRef(context)));
                        }
                    }
                    // The auxiliary set is replaced, not extended, so files registered by an
                    // earlier retrieval drop out of it.
                    retrieveOutputData.AuxiliaryFiles = new DataReferenceSet(retrieveSolutionRefs);
                    break;
                case "MAPDLResults":
                    List<DataReference> retrieveResultRefs = new List<DataReference>();
                    // Every file in the working directory is registered regardless of extension,
                    // under the Melmedex file reference rather than the input file reference.
                    string[] retrieveMelmedexFiles = Directory.GetFiles(retrieveWorkingDirPath);
                    foreach (string melmedexFile in retrieveMelmedexFiles)
                    {
                        retrieveResultRefs.Add(RegisterFileCommand.InvokeAndWait(context, melmedexFile, null,
                         Addin.GetMelmedexFileRef(context)));
                    }
                    retrieveOutputData.AuxiliaryFiles = new DataReferenceSet(retrieveResultRefs);
                    break;
                default:
                    throw new ArgumentException("Invalid type.", "entity");
            }
            // The entity itself is returned; the registered files are reached through its
            // AuxiliaryFiles.
            retrieveCopiedData = entity;
            return retrieveCopiedData;
        }

        internal static void ReleaseDataConnection(IFullContext context, DataReference entity, Guid connectionKey)
        {
            MelmedexDataObject objFromRef = GetMelmedexDataObjectFromDataReference(entity);
            objFromRef.RemoveGuid(connectionKey);
        }
        /// <summary>
        /// Binds through CurrentContext rather than a passed context, and rejects null or any type
        /// outside the four MAPDL types.
        /// </summary>
        internal static MelmedexDataObject GetMelmedexDataObjectFromDataReference(DataReference entity)
        {
            if (entity == null)
            {
                throw new ArgumentNullException("entity");
            }

            MelmedexDataObject melmedexDataObj = null;

            switch (entity.Type)
            {
                case "MAPDLCdb":
                case "MAPDLDatabase":
                case "MAPDLSolution":
                case "MAPDLResults":
                    melmedexDataObj = CurrentContext.AsQueryContext.Project.Bind<MelmedexDataObject>(entity);
                    break;
                default:
                    throw new ArgumentException("Invalid type.", "entity");
            }
            return melmedexDataObj;
        }
        /// <summary>
        /// Registers every file in workingDir matching the search pattern and replaces
        /// AuxiliaryFiles with them. The first becomes TransferFile; if nothing matches,
        /// AuxiliaryFiles becomes empty and TransferFile keeps its old value. Which file is first
        /// follows Directory.GetFiles order, which is not guaranteed to be sorted.
        /// </summary>
        private static void HandleRetrieveDataForTransferFileDataObject(TransferFileDataObject transferFileDataObject, 
            string workingDir, string fileSearchString)
        {
            if (transferFileDataObject == null)
            {
                throw new ArgumentNullException("transferFileDataObject");
            }
            if (string.IsNullOrEmpty(workingDir))
            {
                throw new ArgumentNullException("workingDir");
            }
            if (string.IsNullOrEmpty(fileSearchString))
            {
                throw new ArgumentNullException("fileSearchString");
            }
            List<DataReference> retrieveDataRefs = new List<DataReference>();
            string[] transferFiles = Directory.GetFiles(workingDir, fileSearchString);
            DataReference registerCdb;
            foreach (string transferFile in transferFiles)
            {
                registerCdb = RegisterFileCommand.InvokeAndWait(CurrentContext.AsCommandContext, transferFile, null,
                         Addin.GetInputFileRef(CurrentContext.AsWriteContext));
                retrieveDataRefs.Add(registerCdb);
            }

            transferFileDataObject.AuxiliaryFiles = new DataReferenceSet(retrieveDataRefs);
            if (retrieveDataRefs.Count > 0)
            {
                transferFileDataObject.TransferFile = retrieveDataRefs[0];
            }
        }

    }
}
