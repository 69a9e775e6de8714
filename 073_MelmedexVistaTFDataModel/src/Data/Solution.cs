/*
 * Maintains a solution cell's links to the cells upstream of it and produces the solver's input
 * files from them. It connects to one setup entity and at most one upstream solution entity. Each
 * link is held as a reference plus a Guid key obtained through AcquireDataConnection, and it also
 * hands out its own keys to downstream consumers. WriteVistaTFFile uses those links to pull setup
 * properties, register a results file, seed a restart file from the upstream solution and copy
 * model files, then writes a .fil pointer file. Entity fields are read into locals under a
 * container read lock, remote calls run on the locals, and results are written back under a write
 * lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.DesignPoints;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.DataSpecs;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.CFX.Foundation.Data;
using Melmedex.CFX.Foundation.Queries;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.Core.Locale;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

namespace Melmedex.VistaTF.DataModel.Data
{
    /// <summary>
    /// Registers the entity under the type name "VistaTFSolution", the same name
    /// FindUpstreamSolution searches for, so one solution cell can feed another as its restart
    /// source.
    /// </summary>
    [DataEntity("VistaTFSolution", Exposure = ExposureLevel.Hidden)]
    public class Solution : SourceDataObject
    {
        public Solution(String name, DataObjectContainer container)
            : base(name, container)
        {
            // A newly constructed solution starts as NotUpdated.
            State = State.NotUpdated;
        }

        /// <summary>
        /// Find the source Setup of this Solution
        /// </summary>
        /// <param name="context">The current context</param>
        public void FindUpstreamSetup(IFullContext context)
        {
            // Only upstream entities of type "VistaTFSetup" are considered; more than one is
            // rejected with a user-readable error tied to this container.
            List<DataReference> sourceReferences = GetSourceReferences("VistaTFSetup", context);

            if (sourceReferences.Count > 1)
            {
                var dce13 = new UserReadableFailureException("Vista TF solution cell can depend on only one setup cell.");
                dce13.SetDataContainerReference(Container.ContainerReference);
                throw dce13;
            }

            // The current link is read into locals under the read lock, so the remote
            // Release/Acquire calls below run without holding this container's lock.
            DataReference entity;
            Guid connectionKey;
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                entity = SetupDataConnectionRef;
                connectionKey = SetupDataConnectionKey;
            }

            // First() on an empty list throws InvalidOperationException, so this method needs at
            // least one setup source to be present.
            DataReference source = sourceReferences.First();

            // The link is rebuilt only when the upstream entity changed. For example, with a
            // stored setup A and source B, A's key is released, a fresh key is acquired from B,
            // and both are stored. With source A, the existing key is kept.
            if (source != entity)
            {
                if (entity != null)
                {
                    // avoid errors due to container being already removed from project if deleting the host cell
                    if (context.Project.HasContainer(entity.Container))
                    {
                        // The old upstream receives both the entity and the key it handed out, so
                        // it can drop that key from its own list of consumers.
                        ArgumentDictionary argList = new ArgumentDictionary();
                        argList.Add("Entity", entity);
                        argList.Add("ConnectionKey", connectionKey);
                        context.InvokeMethodAndWait(entity, "ReleaseDataConnection", argList);
                    }

                    // The old link is cleared even when its container was gone and no release was
                    // sent, so a stale key is never carried forward.
                    entity = null;
                    connectionKey = Guid.Empty;
                }

                if (source != null)
                {
                    entity = source;
                    // Output<Guid> is filled by the invoked method; Get() reads the new key only
                    // after InvokeAndWait has returned.
                    Output<Guid> newKeyOutput = new Output<Guid>();

                    ArgumentDictionary argList = new ArgumentDictionary();
                    argList.Add("ConnectionKey", newKeyOutput);
                    context.InvokeMethodAndWait(entity, "AcquireDataConnection", argList);
                    connectionKey = newKeyOutput.Get();
                }
            }

            // Written back under the write lock even when nothing changed, which simply stores the
            // same reference and key again.
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                SetupDataConnectionRef = entity;
                SetupDataConnectionKey = connectionKey;
            }
        }

        /// <summary>
        /// Get the source Restart file and dependant solver file of this Vista TF Solution cell.
        /// </summary>
        /// <param name="context">The current context</param>
        public void FindUpstreamSolution(IFullContext context)
        {
            // Same reconnection pattern as FindUpstreamSetup, but for an upstream
            // "VistaTFSolution" entity whose restart file seeds this solve.
            List<DataReference> sourceReferences = GetSourceReferences("VistaTFSolution", context);
            if (sourceReferences.Count > 1)
            {
                var dce13 = new UserReadableFailureException("Vista TF Setup cell can depend on only one solution cell.");
                dce13.SetDataContainerReference(Container.ContainerReference);
                throw dce13;
            }

            DataReference entity;
            Guid connectionKey;

            using (context.ContainerReadLock(Container.ContainerReference))
            {
                entity = RestartDataConnectionRef;
                connectionKey = RestartDataConnectionKey;
            }

            // TryFirst is used instead of First. When it yields null because there is no upstream
            // solution, any existing restart link is released and the fields end up null and
            // Guid.Empty.
            DataReference source = sourceReferences.TryFirst();

            if (source != entity)
            {
                if (entity != null)
                {
                    // avoid errors due to container being already removed from project if deleting the host cell
                    if (context.Project.HasContainer(entity.Container))
                    {
                        ArgumentDictionary argList = new ArgumentDictionary();
                        argList.Add("Entity", entity);
                        argList.Add("ConnectionKey", connectionKey);
                        context.InvokeMethodAndWait(entity, "ReleaseDataConnection", argList);
                    }

                    entity = null;
                    connectionKey = Guid.Empty;
                }

                if (source != null)
                {
                    entity = source;
                    Output<Guid> newKeyOutput = new Output<Guid>();

                    ArgumentDictionary argList = new ArgumentDictionary();
                    argList.Add("ConnectionKey", newKeyOutput);
                    context.InvokeMethodAndWait(entity, "AcquireDataConnection", argList);
                    connectionKey = newKeyOutput.Get();
                }
            }

            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                RestartDataConnectionRef = entity;
                RestartDataConnectionKey = connectionKey;
            }
        }

        /// <summary>
        /// Teardown order: first release upstream links while their containers may still exist,
        /// then run base cleanup, then delete parameters bound to this entity's properties, then
        /// close any open solution window, and finally remove outputs.
        /// </summary>
        internal override void PrepareForDeletion(IFullContext context)
        {
            // release data connections
            ReleaseUpstreamConnections(context);

            base.PrepareForDeletion(context);

            // Property keys are collected under the read lock; the parameter queries and commands
            // below run after the lock is released.
            DataReference selfRef = GetDataReference();

            ICollection<string> keys;
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                keys = context.Project.GetProperties(selfRef).Keys;
            }

            foreach (string key in keys)
            {
                // For each parameterized property, every parameter bound to it is first
                // disassociated from this entity's property and then deleted.
                if (IsEntityPropertyParameterizedQuery.InvokeAndWait(context, selfRef, key))
                {
                    DataReferenceSet referenceSet = GetParametersForEntityPropertyQuery.InvokeAndWait(context, selfRef, key);

                    foreach (DataReference reference in referenceSet)
                    {
                        DisassociateParameterCommand.InvokeAndWait(context, reference, selfRef, key);
                        DeleteParameterCommand.InvokeAndWait(context, reference);
                    }
                }
            }
           
               // The solution window for this container is closed if the window dictionary exists.
               if (DataModelAddin.OpenSolutionWindowsDictionary != null)
                {
                    DataModelAddin.OpenSolutionWindowsDictionary.Close(selfRef.Container, false);
                }

            // delete file references
            RemoveOutputs(context);
        }

        /// <summary>
        /// Both the setup connection and the restart connection are released here, and their
        /// references and keys are cleared.
        /// </summary>
        private void ReleaseUpstreamConnections(IFullContext context)
        {
            // All four link fields are read in a single read lock, so both links are taken from
            // one consistent state.
            DataReference entity;
            Guid connectionKey;
            DataReference setupEntity;
            Guid setupKey;

            using (context.ContainerReadLock(Container.ContainerReference))
            {
                entity = RestartDataConnectionRef;
                connectionKey = RestartDataConnectionKey;
                setupEntity = SetupDataConnectionRef;
                setupKey = SetupDataConnectionKey;
            }

            // The setup link is released, and its fields cleared, only when one is stored. Release
            // is skipped if the upstream container has already left the project, but the fields
            // are still cleared.
            if (setupEntity != null)
            {
                if (context.Project.HasContainer(setupEntity.Container))
                {
                    ArgumentDictionary setupArgList = new ArgumentDictionary();
                    setupArgList.Add("Entity", setupEntity);
                    setupArgList.Add("ConnectionKey", setupKey);
                    context.InvokeMethodAndWait(setupEntity, "ReleaseDataConnection", setupArgList);
                }

                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    SetupDataConnectionRef = null;
                    SetupDataConnectionKey = Guid.Empty;
                }
            }

            // The early return comes after the setup block, so a missing restart link never
            // prevents the setup link from being released.
            if (entity == null)
                return;

            if (context.Project.HasContainer(entity.Container))
            {
                ArgumentDictionary argList = new ArgumentDictionary();
                argList.Add("Entity", entity);
                argList.Add("ConnectionKey", connectionKey);
                context.InvokeMethodAndWait(entity, "ReleaseDataConnection", argList);
            }

            // Mirrors the setup block: the restart link is cleared after its release call, or
            // without one if its container is gone.
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                RestartDataConnectionRef = null;
                RestartDataConnectionKey = Guid.Empty;
            }
        }

        /// <summary>
        /// After the base copy, all four link fields are reset to null/Guid.Empty before
        /// reconnecting. That way FindUpstreamSetup and FindUpstreamSolution see no existing link,
        /// release nothing the copied values might point at, and acquire fresh keys from this
        /// entity's own upstream cells.
        /// </summary>
        public override void CopyRetainedData(IFullContext context, SourceDataObject src)
        {
            base.CopyRetainedData(context, src);

            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                SetupDataConnectionRef = null;
                SetupDataConnectionKey = Guid.Empty;
                RestartDataConnectionRef = null;
                RestartDataConnectionKey = Guid.Empty;
            }

            FindUpstreamSetup(context);
            FindUpstreamSolution(context);
        }

        public override void RemoveOutputs(IFullContext context)
        {
            // Outputs cannot be removed while a solve is running; ApplicationBusyException is
            // thrown before anything is touched.
            if (Solving)
                throw new ApplicationBusyException("Outputs cannot be removed as solver is currently running.");

            BackupFiles(context);

            DataReference resultsFileReference = null;
            DataReference restartFileReference = null;

            string resultsFile = null;

            // Both file references are read under one read lock before any of them is unregistered
            // or cleared.
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                resultsFileReference = this.ResultsFile;
                restartFileReference = RestartFile;
            }

            // The results path is read from the file's own container before unregistering, because
            // it is needed afterwards to delete the companion files on disk.
            if (resultsFileReference != null)
            {
                using (context.ContainerReadLock(resultsFileReference.Container))
                {
                    resultsFile = (string)context.Project.GetProperty(resultsFileReference, "Location");
                }
            }

            // Unregistering runs asynchronously with DeleteIfNotUsed.Now. State becomes
            // CompletedWithIssues only when at least one file reference existed; otherwise the
            // state is left as it was.
            if (resultsFileReference != null || restartFileReference != null)
            {
                if (resultsFileReference != null)
                    UnregisterFileCommand.InvokeAsync(context, resultsFileReference, DeleteIfNotUsed.Now, true);

                if (restartFileReference != null)
                    UnregisterFileCommand.InvokeAsync(context, restartFileReference, DeleteIfNotUsed.Now, true);

                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    // clear output reference and state
                    this.ResultsFile = null;
                    RestartFile = null;
                    this.State = State.CompletedWithIssues;
                }
            }

            // Companion files are located from the results path. For d\run.csv this deletes every
            // file in d matching "*run.csv" (so "xrun.csv" too), then run.out, run.hst, run.fil,
            // run.scn and run.rst if they exist.
            if (!string.IsNullOrEmpty(resultsFile))
            {
                string directory = Path.GetDirectoryName(resultsFile);
                string basename = Path.GetFileNameWithoutExtension(resultsFile);

                // delete files
                var filesToDelete = Directory.GetFiles(directory, $"*{(basename)}.csv");
                foreach (var deletablefileStr in filesToDelete)
                {
                    var deleteableFile = new FileInfo(deletablefileStr);
                    if (deleteableFile.Exists)
                        deleteableFile.Delete();

                }

                FileInfo outFile = new FileInfo(Path.Combine(directory, $"{basename}.out"));
                FileInfo hstFile = new FileInfo(Path.Combine(directory, $"{basename}.hst"));
                FileInfo fileFile = new FileInfo(Path.Combine(directory, $"{basename}.fil"));
                FileInfo scnFile = new FileInfo(Path.Combine(directory, $"{basename}.scn"));
                FileInfo restartFile = new FileInfo(Path.Combine(directory, $"{basename}.rst"));

                if (outFile.Exists)
                    outFile.Delete();

                if (hstFile.Exists)
                    hstFile.Delete();

                if (fileFile.Exists)
                    fileFile.Delete();

                if (scnFile.Exists)
                    scnFile.Delete();

                if (restartFile.Exists)
                    restartFile.Delete();
            }

            // Base output removal runs after the local files have been deleted, and the open
            // solution window is closed last.
            base.RemoveOutputs(context);

            if (DataModelAddin.OpenSolutionWindowsDictionary != null)
            {
                DataModelAddin.OpenSolutionWindowsDictionary.Close(this.Container.ContainerReference, false);
            }
        }

        /// <summary>
        /// Registers a restart file only when none is stored. The name is built from the system ID
        /// in the "VTF" addin directory with an .rst extension and registered with the
        /// "VistaTFRestart" file type. The file is associated with this container asynchronously
        /// and the new reference is kept in RestartFile.
        /// </summary>
        internal void RegisterRestartFile(IFullContext context)
        {
            if (RestartFile == null)
            {
                string systemId = GetSystemID(context);
                string solverDirectory = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "VTF");
                string filename = FileNameUtils.UserFileNameFromItem(solverDirectory, systemId, ".rst", false);
                DataReference restartType = GetFileTypeQuery.InvokeAndWait(context, "VistaTFRestart");
                DataReference newRestart = RegisterFileCommand.InvokeAndWait(context, filename, null, restartType);
                AssociateFileWithContainerCommand.InvokeAsync(context, newRestart, Container.ContainerReference);
                RestartFile = newRestart;
            }
        }

        /// <summary>
        /// Requires a setup link from FindUpstreamSetup; without one it throws a user-readable
        /// failure. Returns the path of the .fil pointer file it writes.
        /// </summary>
        internal string WriteVistaTFFile(IFullContext context)
        {
            // Backup the current files
            BackupFiles(context);

            string systemId = GetSystemID(context);
            string solverDirectory = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "VTF");

            string resultsFile = null;
            string restartFile = null;

            // acquire connection to Setup cell to retrieve SolverInput data
            DataReference setupEntity = null;
            Guid connectionKey = Guid.Empty;
            
            // restart from which to read the init state
            DataReference sourceRestartEntity;
            Guid sourceRestartKey = Guid.Empty;

            DataReference resultsFileReference = null;
            DataReference restartFileReference = null;
  
            // Both links and both file references are read in one read lock, and the rest of the
            // method works on these locals.
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                setupEntity = SetupDataConnectionRef;

                connectionKey = SetupDataConnectionKey;

                sourceRestartEntity = RestartDataConnectionRef;

                sourceRestartKey = RestartDataConnectionKey;

                resultsFileReference = ResultsFile;
                restartFileReference = RestartFile;
            }

            ReadOnlyDictionary<string, object> props;
            DataReference inputDataReference = null;

            // RetrieveData on the setup is validated by the connection key and returns a reference
            // to the setup's input data. Its properties are then read under that data's own
            // container lock.
            if (setupEntity != null)
            {
                Output<DataReference> data = new Output<DataReference>();

                // Retrieval of data from Setup cell
                ArgumentDictionary argList = new ArgumentDictionary();
               
                argList.Add("ConnectionKey", connectionKey);
                argList.Add("Data", data);
                context.InvokeMethodAndWait(setupEntity, "RetrieveData", argList);
                inputDataReference = data.Get();

                using (context.ContainerReadLock(inputDataReference.Container))
                {
                    props = context.Project.GetProperties(inputDataReference);
                }
                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    this.Container.SignalRefreshed();
                }
            }
            else
            {
                var dce13 = new UserReadableFailureException(Message.Format("Cannot retrieve the Setup data."));
                dce13.SetDataContainerReference(Container.ContainerReference);
                throw dce13;
            }

            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                this.Container.SignalRefreshed();
            }

            ////Result file from the VistaTF
            if (resultsFileReference != null)
            {
                using (context.ContainerReadLock(resultsFileReference.Container))
                {
                    resultsFile = (string)context.Project.GetProperty(resultsFileReference, "Location");
                }
            }
            else
            {
                resultsFile = FileNameUtils.UserFileNameFromItem(solverDirectory, systemId, ".csv", true);
                DataReference restartType = GetFileTypeQuery.InvokeAndWait(context, "VistaTFResults");
                DataReference newResult = RegisterFileCommand.InvokeAndWait(context, resultsFile, null,  restartType);
                AssociateFileWithContainerCommand.InvokeAsync(context, newResult, Container.ContainerReference);

                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    ResultsFile = newResult;
                }
            }

            // Transfer the restart from its container to the current solution's directory
            if (restartFileReference != null)
            {
                using (context.ContainerReadLock(restartFileReference.Container))
                {
                    restartFile = (string)context.Project.GetProperty(restartFileReference, "Location");
                }
            }
            else
            {
                restartFile = FileNameUtils.UserFileNameFromItem(solverDirectory, systemId, ".rst", false);
            }

            // The upstream restart is copied only when no file exists at the local restart path
            // and an upstream solution is linked. An existing local restart is therefore never
            // overwritten.
            if (!File.Exists(restartFile) && sourceRestartEntity != null)
            {

                Output<DataReference> restartDataRef = new Output<DataReference>();
                ArgumentDictionary restartArgList = new ArgumentDictionary();                

                restartArgList.Add("ConnectionKey", sourceRestartKey);
                restartArgList.Add("Data", restartDataRef);

                context.InvokeMethodAndWait(sourceRestartEntity, "RetrieveData", restartArgList);
                // The reference returned for the upstream solution is used to read its RestartFile
                // property, giving that cell's registered restart file.
                DataReference restartDataReference = restartDataRef.Get();

                DataReference sourceRestartFileRef = null;

                using (context.ContainerReadLock(restartDataReference.Container))
                {
                    sourceRestartFileRef = (DataReference)context.Project.GetProperty(restartDataReference, "RestartFile");
                }

                if (sourceRestartFileRef != null)
                {
                    string sourceRestartFile = null;
                    using (context.ContainerReadLock(sourceRestartFileRef.Container))
                    {
                        sourceRestartFile = (string)context.Project.GetProperty(sourceRestartFileRef, "Location");
                    }

                    // File.Copy without overwrite is used here, since the target path was checked
                    // as absent above.
                    if (File.Exists(sourceRestartFile))
                        File.Copy(sourceRestartFile, restartFile);

                }

            }
            char directorySeparatorChar = Path.DirectorySeparatorChar;

            // Copy the model parameters files from Setup to the current folder to make the solve self-contained            
            FileInfo fileInfo = new FileInfo((string)props["ControlFilename"]);
            string controlFile = solverDirectory + directorySeparatorChar + fileInfo.Name;
            string controlFileOriginal = null;


            FileInfo geoFileInfo = new FileInfo((string)props["GeoFilename"]);
            string geoFile = solverDirectory + directorySeparatorChar + geoFileInfo.Name;
            string geoFileOriginal = null;

            FileInfo aeroFileInfo = new FileInfo((string)props["AeroFilename"]);
            string aeroFile = solverDirectory + directorySeparatorChar + aeroFileInfo.Name;
            string aeroFileOriginal = null;

            FileInfo corrFileInfo = new FileInfo((string)props["CorrelationsFilename"]);
            string corrFile = solverDirectory + directorySeparatorChar + corrFileInfo.Name;
            string corrFileOriginal = null;

            FileInfo realgasFileInfo = new FileInfo((string)props["RealGasFilename"]);
            string realgasFile = solverDirectory + directorySeparatorChar + realgasFileInfo.Name;
            string realgasFileOriginal = null;

            string tmpStr2 = null;

            // The first data object in the setup's container supplies the system ID whose "VTF"
            // directory holds the original model files; the loop breaks after it.
            using (context.ContainerReadLock(inputDataReference.Container))
            {
                DataObjectContainer copyContainer = (DataObjectContainer)context.Project.GetContainerObject(inputDataReference.Container, DataModelAddin.ContainerKey);
                foreach (DataObject dataObj in copyContainer.GetAllDataObjects())
                {
                    SourceDataObject sourceObj = dataObj as SourceDataObject;
                    tmpStr2 = sourceObj.GetSystemID(context);
                    string setupDirectory = context.Project.FileManager.GetActiveAddinDirectoryPath(tmpStr2, "VTF");

                    controlFileOriginal = setupDirectory + directorySeparatorChar + fileInfo.Name;
                    geoFileOriginal = setupDirectory + directorySeparatorChar + geoFileInfo.Name;
                    aeroFileOriginal = setupDirectory + directorySeparatorChar + aeroFileInfo.Name;
                    corrFileOriginal = setupDirectory + directorySeparatorChar + corrFileInfo.Name;
                    realgasFileOriginal = setupDirectory + directorySeparatorChar + realgasFileInfo.Name;
                    break;
                }
            }

            // The files are copied only when the setup's system ID differs from this cell's, since
            // otherwise source and target resolve to the same directory. Copies overwrite existing
            // files, and the real gas file is copied only for the RealGas fluid option.
            if (tmpStr2 != systemId)
            {
                File.Copy(controlFileOriginal, controlFile, true);
                File.Copy(geoFileOriginal, geoFile, true);
                File.Copy(aeroFileOriginal, aeroFile, true);
                File.Copy(corrFileOriginal, corrFile, true);
                if ((Setup.FluidType)props["FluidOption"] == Setup.FluidType.RealGas)
                    File.Copy(realgasFileOriginal, realgasFile, true);
               
            }

            //write the VistaTF.fil file
            FileInfo finalResultsFile = new FileInfo(resultsFile);
            string vtfResultsFileName = finalResultsFile.Name;

            // Create file pointer file corresponding to Vista TF and write its contents
            var fileName = FileNameUtils.UserFileNameFromItem(solverDirectory, systemId, ".fil", false);
            using (StreamWriter streamWriter = new StreamWriter(fileName))
            {
                streamWriter.WriteLine("version 4.0");
                streamWriter.WriteLine(fileInfo.Name);
                streamWriter.WriteLine(geoFileInfo.Name);
                streamWriter.WriteLine(aeroFileInfo.Name);
                streamWriter.WriteLine(corrFileInfo.Name);
                streamWriter.WriteLine(Path.ChangeExtension(vtfResultsFileName, ".out"));
                streamWriter.WriteLine(Path.ChangeExtension(vtfResultsFileName, ".hst"));
                streamWriter.WriteLine(Path.ChangeExtension(vtfResultsFileName, ".txt"));
                finalResultsFile = new FileInfo(resultsFile);
                streamWriter.WriteLine(finalResultsFile.Name);
                
                //The final restart file is the output. The source may come from a different cell.
                FileInfo restartInfo = new FileInfo(restartFile);
                streamWriter.WriteLine(restartInfo.Name);
                streamWriter.WriteLine(Path.ChangeExtension(vtfResultsFileName, ".int"));
                if ((Setup.FluidType)props["FluidOption"] == Setup.FluidType.RealGas)
                    streamWriter.WriteLine(realgasFileInfo.Name);
                streamWriter.WriteLine();
                streamWriter.Flush();
                streamWriter.Close();
                
            }

            return fileName; // return path of Vista TF file
        }

        /// <summary>
        /// Called by downstream consumers: each call creates a new Guid and records it under the
        /// write lock, so every consumer holds its own key.
        /// </summary>
        internal Guid AcquireDataConnection(IFullContext context)
        {
            Guid key = Guid.NewGuid();
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                this.DownstreamConnectionKeys.Add(key);
            }
            return key;
        }

        /// <summary>
        /// A key can be released only once. An unknown key, including one already released, throws
        /// ApplicationException.
        /// </summary>
        internal void ReleaseDataConnection(IFullContext context, Guid connectionKey)
        {
            using (context.ContainerWriteLock(Container.ContainerReference))
            {
                if (this.DownstreamConnectionKeys.Contains(connectionKey))
                {
                    this.DownstreamConnectionKeys.Remove(connectionKey);
                }
                else
                {
                    throw new ApplicationException("Data Transfer: Attempt to release connection key failed, key not found: " + connectionKey.ToString());
                }
            }
        }

        /// <summary>
        /// The key is checked under the read lock, and the method returns this entity's own
        /// reference, through which the consumer reads properties such as RestartFile.
        /// </summary>
        internal DataReference RetrieveRestartData(IFullContext context, Guid connectionKey)
        {
            using (context.ContainerReadLock(Container.ContainerReference))
            {
                if (!this.DownstreamConnectionKeys.Contains(connectionKey))
                {
                    throw new ApplicationException("Data Transfer: Attempt to retrieve data failed, key not found: " + connectionKey.ToString());
                }
            }
            return this.GetDataReference();
        }

        /// <summary>
        /// Like RemoveOutputs but limited to the restart file. It refuses to run while solving,
        /// reads the path before unregistering, clears RestartFile and deletes the file on disk if
        /// it exists. State is not changed.
        /// </summary>
        internal void RemoveRestart(IFullContext context)
        {
            if (Solving)
                throw new ApplicationBusyException("Restart file cannot be removed as solver is currently running.");

            DataReference restartFile = null;
            string restart = null;

            using (context.ContainerReadLock(Container.ContainerReference))
            {
                restartFile = RestartFile;
            }
            if (restartFile != null)
            {
                using (context.ContainerReadLock(restartFile.Container))
                {
                    restart = (string)context.Project.GetProperty(restartFile, "Location");
                }

                UnregisterFileCommand.InvokeAsync(context, restartFile, DeleteIfNotUsed.Now, true);

                using (context.ContainerWriteLock(Container.ContainerReference))
                {
                    RestartFile = null;
                }

                if (!string.IsNullOrEmpty(restart))
                {
                    var restartF = new FileInfo(restart);
                    if (restartF.Exists)
                        restartF.Delete();
                }
            }

        }

        #region ICustomDuplicate
        /// <summary>
        /// A duplicated solution starts with no results or restart file; new ones are registered
        /// when it next writes its input. The other arguments are not used.
        /// </summary>
        public override void CopyInternals(IFullContext context, ICustomDuplicate source, Dictionary<DataContainerReference, DataContainerReference> upstreamContainerMap, string systemID)
        {
            RestartFile = null;
            ResultsFile = null;
        }
        #endregion

        public override string GetAddinDirectory()
        {
            // This is the same "VTF" name passed to GetActiveAddinDirectoryPath when locating
            // solver and setup directories.
            return "VTF";
        }

        #region Specifications

        /// <summary>
        /// Reference to the linked setup entity, paired with SetupDataConnectionKey; both are
        /// null/Guid.Empty when there is no link.
        /// </summary>
        [Spec(Usage = SpecUsage.Internal, Exposure = ExposureLevel.Read)]
        public DataReference SetupDataConnectionRef;

        [Spec(Usage = SpecUsage.Internal, Exposure = ExposureLevel.Read)]
        public Guid SetupDataConnectionKey = Guid.Empty;

        /// <summary>
        /// Reference to the upstream solution used as restart source, paired with
        /// RestartDataConnectionKey.
        /// </summary>
        [Spec(Usage = SpecUsage.Internal, Exposure = ExposureLevel.Read)]
        public DataReference RestartDataConnectionRef;

        [Spec(Usage = SpecUsage.Internal, Exposure = ExposureLevel.Read)]
        public Guid RestartDataConnectionKey = Guid.Empty;

        /// <summary>
        /// Keys handed out by AcquireDataConnection and still held by downstream consumers; release
        /// and retrieve check against this list.
        /// </summary>
        [Spec(Usage = SpecUsage.Internal, Exposure = ExposureLevel.Read)]
        public List<Guid> DownstreamConnectionKeys;

        /// <summary>
        /// Registered file references mapped across design points; RemoveOutputs and RemoveRestart
        /// unregister them and set them to null.
        /// </summary>
        [Spec(Exposure = ExposureLevel.Read)]
        [DesignPointFile(DesignPointMap = true)]
        public DataReference ResultsFile;

        [Spec(Exposure = ExposureLevel.Read)]
        [DesignPointFile(DesignPointMap = true)]
        public DataReference RestartFile;

        /// <summary>
        /// Not persisted; RemoveOutputs and RemoveRestart throw ApplicationBusyException while it
        /// is true.
        /// </summary>
        [Spec(Access = SpecAccess.Private, Usage = SpecUsage.Internal, IsPersistent = false, Exposure = ExposureLevel.Read)]
        public bool Solving;
        #endregion

            public override string HelpIDPrefix
            {
                // Prefix used for this entity's help identifiers.
                get { return "VistaTF_Solution"; }
            }
        }
}
