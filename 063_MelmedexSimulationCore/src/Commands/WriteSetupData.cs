/*
 * Implements the Mechanical WriteSetupData command for a Simulation Setup container: it either
 * builds a System Coupling participant or writes an input, transfer or CAE file and records it on
 * a SimulationSetupFile data object. ExecuteCommand branches on SetupDataType. The coupling branch
 * first removes old participants, then reads interface regions and the unit system from
 * Mechanical, and builds a transient or steady participant whose variables depend on the
 * template's analysis and physics type. The file branches call Mechanical through a
 * SimulationConnection inside a batch-mode helper scope, then register the new file, reuse one
 * already registered, or repoint the existing transfer file reference. ValidateArguments rejects
 * any container whose type is not SimulationSetup.
 */
namespace Melmedex.Simulation.Core.Commands
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Melviren.Simulation.RemoteItf;
    using Melmedex.Addins.Infrastructure.CommandUtilities;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants;
    using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses;
    using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses;
    using Melmedex.Addins.Infrastructure.Utilities;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.FileManagement.Commands;
    using Melmedex.Core.FileManagement.Queries;
    using Melmedex.ProjectSchematic;
    using Melmedex.ProjectSchematic.Queries;
    using Melmedex.Simulation.Core.DataModel;
    using Melmedex.Simulation.Core.DataModel.StringConstants;
    using Melmedex.Utilities;
    using Melmedex.Utilities.Collections;
    using UnitSystemBaseUnitsType = Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.UnitSystemBaseUnitsType;
    using UnitSystemType = Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.UnitSystemType;

    /// <summary>
    /// <para>Writes setup data to disk and returns DataReference to file.</para>
    /// <list> 
    /// <listheader><term>Required parameters:</term></listheader>
    ///   <item>
    ///     <term>Setup</term>
    ///     <description>DataContainerReference for Setup component to write data for.</description>
    ///   </item>
    ///   <item>
    ///     <term>SetupDataType</term>
    ///     <description>Type of setup data to write to disk.  Available options are: InputFile, SimulationFile, and CAERepresentation.</description> 
    ///   </item>
    /// </list> 
    /// </summary>
    [Melmedex.Core.Commands.Command("WriteSetupData", Namespace = "Mechanical", Exposure = ExposureLevel.Application)]
    public class WriteSetupData : CommandHelper
    {
        /// <summary>
        /// DataContainerReference for Setup component to write data for.
        /// </summary>
        [Parameter]
        public DataContainerReference Setup;

        /// <summary>
        /// Type of setup data to write to disk.  Available options are: InputFile, SimulationFile, and CAERepresentation.
        /// </summary>
        [Parameter]
        public string SetupDataType;

        /// <summary>
        /// The result of the command
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> SetupData;

        /// <summary>
        /// List of all input variables.
        /// </summary>
        private List<string> allInputVariables = new List<string>(
                new[]
                {
                    "FORC",
                    "TEMP",
                    "HFLW",
                    "HCOEF",
                    "TBULK"
                });

        /// <summary>
        /// List of all output variables.
        /// </summary>
        private List<string> allOutputVariables = new List<string>(
                new[]
                {
                    "TEMP",
                    "HFLW",
                    "INCD"
                });

        /// <summary>
        /// Some properties of the setup reference, that are essential for setting up the writing of mpc.
        /// </summary>
        private struct MechanicalMpcData
        {
            /// <summary>
            /// List of interfaces.
            /// </summary>
            public List<FluidSolidInterface> Regions;

            /// <summary>
            /// The mechanical unit system.
            /// </summary>
            public UnitSystemType MechanicalUnitSystem;
        }

        /// <inheritDocs/>
        public override void ExecuteCommand(IFullContext context)
        {
            // "SystemCouplingSetupData" is handled apart from the file types. Instead of writing a
            // file, it rebuilds the coupling participant data objects inside the Setup container
            // and returns the participant's reference.
            if (SetupDataType == "SystemCouplingSetupData")
            {
                // The Setup reference is resolved to its live DataObjectContainer, because
                // participants and variables are created directly inside it.
                var container = (DataObjectContainer)context.Project.GetContainerObject(Setup, SimulationStringConstants.szMagicKey);

                // do this first so any created child nodes get properly put into the treeview
                RemoveOldCouplingParticipants(context, container);

                // Reads the fluid-solid interface list and unit system before the participant is
                // built. This call opens its own batch-mode helper and must succeed first, since
                // it throws when the remoting API is missing.
                var mpcData = this.GetMpcDataFromMechanical(context);

                // CreateCouplingParticipant returns null when the analysis and physics pair
                // matches none of its branches. In that case an error is thrown below.
                SystemCouplingParticipant participant;
                // The participant is built while a batch-mode helper for this Setup is held open.
                // CreateCouplingParticipant makes several further Mechanical calls (end time,
                // transfer type per interface) that need the external process running.
                using (var remoteHelperDisposable = new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, this.Setup, true))
                {
                    // Returns a transient participant, a steady participant, or null, depending on
                    // the analysis and physics pair read from the template properties.
                    participant = CreateCouplingParticipant(context, container, mpcData);
                }

                // Null means the analysis and physics pair fell through every branch. The command
                // fails rather than returning an empty output.
                if (participant == null)
                {
                    throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Unable to create system coupling participant."));
                }

                // Hands the participant's data reference back as the command result.
                SetupData.SetIfNotNull(participant.GetDataReference());
            }
            else
            {
            // The file-writing path. Its first job is to find or create the SimulationSetupFile
            // object whose Name equals SetupDataType.
            var dataHelper = new DataSourceHelper(context);
            DataContainerReference setupContainer = this.Setup;
            // Lists every SimulationSetupFile reference attached to the Setup container. Each one
            // is named after the data type it holds, such as "InputFile".
            IEnumerable<DataReference> fileReferences = ProjectSchematicHelper.GetDataReferencesByType(context, setupContainer, "SimulationSetupFile");
            DataReference setupDataTransRef = null;

            // Check if transfer objects exist, create if needed.
            foreach (var fileRef in fileReferences)
            {
                // The loop does not break, so if several references carry the same name, the last
                // one enumerated is used.
                if (fileRef.Name == this.SetupDataType)
                {
                    // Keeps the existing object so its TransferFile property, and the file it
                    // points to, can be compared with the newly written path below.
                    setupDataTransRef = fileRef;
                }
            }

            // No object of this type exists yet, so one is created in the Setup container and
            // named with SetupDataType.
            if (setupDataTransRef == null)
            {
                // Setup transfer object did not exit, so create objects
                DataObjectContainer container = (DataObjectContainer)context.Project.GetContainerObject(setupContainer, SimulationStringConstants.szMagicKey);
                // The new object starts with no TransferFile property. Later steps therefore take
                // the "no old transfer file" route and register the written file from scratch.
                SimulationSetupFile simulationSetup = SimDataModelHelper.CreateDataObject<SimulationSetupFile>(context, this.SetupDataType, container);
                // From here on, only the reference is needed; every later property read or write
                // goes through DataModelHelper.
                setupDataTransRef = simulationSetup.GetDataReference();
            }

            // create transfer file
            string newTransferFilePath = string.Empty;
            // fileType names the registered file type used only when a brand-new file registration
            // is needed. Each branch below pairs a written path with its type.
            string fileType = string.Empty;
            // For "InputFile" the solver type picks the writer. "RBD" writes an MBD input file;
            // any other solver writes the MAPDL ds.dat path.
            if (this.SetupDataType == "InputFile")
            {
                // Compares the solver type string of this Setup exactly with "RBD"; any other
                // value, including null, goes to the MAPDL branch.
                if (Addin.GetSolverType(context, this.Setup) == "RBD")
                {
                    // Writes inputfile.mbd and may attach a figure image as an auxiliary file on
                    // the same transfer object.
                    newTransferFilePath = this.WriteMBDInputFile(context, setupDataTransRef);
                    fileType = "RBDInputFileType";
                }
                else
                {
                    // Writes or refreshes ds.dat and always resets the AuxiliaryFiles property on
                    // the transfer object.
                    newTransferFilePath = this.WriteMAPDLInputFile(context, setupDataTransRef);
                    fileType = "MELMEDEXFileType";
                }
            }
            else if (this.SetupDataType == "SimulationFile")
            {
                // Saves the Mechanical database under a new numbered .mechdb name. This path
                // therefore differs on each call, which drives the repointing logic below.
                newTransferFilePath = this.WriteSimulationFile(context);
                fileType = "MechanicalTransferFileType";
            }
            else if (this.SetupDataType == "CAERepresentation")
            {
                // Asks Mechanical to write a mesh file. The returned path comes from Mechanical,
                // not from this code.
                newTransferFilePath = this.WriteCAERepresentationFile(context);
                fileType = "CAERepresentationFileType";
            }
            else
            {
                // Any other SetupDataType is rejected here. A SimulationSetupFile object created
                // above for that name is not removed.
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Setup Data Type: {0}", this.SetupDataType));
            }

            // now manage transfer file
            var oldTransferFileRef = DataModelHelper.GetProperty<DataReference>(context, setupDataTransRef, "TransferFile");
            // Location stays null when no transfer file is linked. Then the first branch below
            // treats the object as having no old file.
            string oldTransferFile = null;
            // The old file's Location is read only when a TransferFile reference exists, so a
            // missing reference and an empty location are handled the same way.
            if (oldTransferFileRef != null)
            {
                // Location is the on-disk path of the registered file. It is compared with the new
                // path to decide whether anything needs repointing.
                oldTransferFile = DataModelHelper.GetProperty<string>(context, oldTransferFileRef, "Location");
            }

            // Three outcomes follow. With no usable old file, the new path is registered or
            // reused. With a different old path, the old reference is cleared, swapped or
            // repointed. With the same path, nothing changes.
            if (oldTransferFileRef == null || string.IsNullOrEmpty(oldTransferFile))
            {
                // an old transfer file does not exist
                if (!string.IsNullOrEmpty(newTransferFilePath))
                {
                    // register an IFT file
                    DataReference fileType_ = GetFileTypeQuery.InvokeAndWait(context, fileType);
                    // Without a file type reference the new file cannot be registered, so the
                    // command fails before touching the project file list.
                    if (fileType_ == null)
                    {
                        throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Unable to get file type reference for: {0}", fileType));
                    }

                    // Looks for a file already registered at the new path, so the same file is not
                    // registered twice.
                    var itfFile = GetRegisteredFileQuery.InvokeAndWait(context, newTransferFilePath);
                    // Reusing the registered file just links it as this object's TransferFile.
                    // Container association is left unchanged.
                    if (itfFile != null)
                    {
                        // there is already an IFT file registered for the new file,
                        // use the existing file to use the Module writing the file
                        DataModelHelper.SetProperty(context, setupDataTransRef, "TransferFile", itfFile);
                    }
                    else
                    {
                        // this is the first instance of writing the file
                        DataReference itfFileRef = RegisterFileCommand.InvokeAndWait(context, newTransferFilePath, null, fileType_);
                        // Associates the new registration with the Setup container before linking
                        // it, so the file belongs to the Setup's files as well as being
                        // referenced.
                        AssociateFileWithContainerCommand.InvokeAndWait(context, itfFileRef, this.Setup);
                        // Links the freshly registered file as the TransferFile. On the next call
                        // this becomes the "old" file that the new path is compared with.
                        DataModelHelper.SetProperty(context, setupDataTransRef, "TransferFile", itfFileRef);
                    }
                }
            }
            else if (!oldTransferFile.Equals(newTransferFilePath))
            {
                // old transfer file exists
                if (string.IsNullOrEmpty(newTransferFilePath))
                {
                    // there is no transfer file being written, so just clear location
                    DataModelHelper.SetProperty<object>(context, oldTransferFileRef, "Location", null);
                }
                else
                {
                    // The old file points elsewhere and a new path exists. Example: old
                    // Mechanical_Transfer_File1.mechdb, new Mechanical_Transfer_File2.mechdb leads
                    // either to linking an existing registration of file 2 or to moving the old
                    // reference to file 2.
                    var itfFile = GetRegisteredFileQuery.InvokeAndWait(context, newTransferFilePath);
                    if (itfFile != null)
                    {
                        // there is already an IFT file registered for the new file,
                        // use the existing file to use the Module writing the file
                        DataModelHelper.SetProperty(context, setupDataTransRef, "TransferFile", itfFile);
                    }
                    else
                    {
                        // No registration exists for the new path, so the old file reference is
                        // kept and pointed at the new path rather than creating a second
                        // registration.
                        SetFilePathCommand.InvokeAndWait(context, oldTransferFileRef, newTransferFilePath);
                    }
                }
            }

            // The output parameter can be absent. The transfer object reference is returned only
            // when a caller asked for it.
            if (this.SetupData != null)
            {
                // Returns the SimulationSetupFile reference, not the file reference. Callers reach
                // the actual path through its TransferFile property.
                this.SetupData.Set(setupDataTransRef);
            }
            }
        }

        /// <summary>
        /// Validates the arguments.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <exception cref="System.InvalidOperationException">Invalid Parameter Argument: The container type does not match the expected type.</exception>
        public override void ValidateArguments(IFullContext context)
        {
            // The container type string must match exactly. A Setup reference from any other kind
            // of component is refused before ExecuteCommand runs.
            var containerType = context.Project.GetContainerType(this.Setup);
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationSetup"))
            {
                // Validation throws instead of returning a status, so the command stops before any
                // data object is created.
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>
        /// Writes the MBD input file.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="setupDataTransRef">The setup data trans reference.</param>
        /// <returns>File Path</returns>
        private string WriteMBDInputFile(IFullContext context, DataReference setupDataTransRef)
        {
            // The system ID selects the system's MECH directory in the active add-in area.
            // Mechanical is told to write the file there.
            string systemID = ProjectHierarchyHelpers.GetSystemIDForContainer(context, this.Setup);
            // The same MECH directory also holds the MBDFigure image that is checked for after the
            // write.
            string fileDirectory = context.Project.FileManager.GetActiveAddinDirectoryPath(systemID, "MECH");
            // Mechanical is started or initialized in batch mode for this Setup for the whole
            // write. It is released when the using block ends, after the path is returned.
            using (var remoteHelperDisposable = new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, this.Setup, true))
            {
                // The connection is looked up from the Setup container itself, unlike
                // WriteSimulationFile, which goes through the MechanicalModel container.
                var helper = new DataSourceHelper(context);
                var simConnection = helper.GetEntity(this.Setup, "SimulationConnection");
                SimulationConnection simObject = Addin.GetSimulationConnectionObject(context, simConnection);

                // The setup entity carries EnvironmentId, which identifies the analysis
                // environment in Mechanical that every API call here refers to.
                DataReference setupRef = helper.GetEntity(this.Setup, helper.GetSimulationSetupEntityType(this.Setup));
                int environmentId = DataModelHelper.GetProperty<int>(context, setupRef, "EnvironmentId");

                // The input file name is fixed, so each call overwrites the same file location.
                string fileName = "inputfile.mbd";
                // Any earlier inputfile.mbd is deleted first, so the file on disk after the call
                // is the one Mechanical just wrote.
                if (File.Exists(Path.Combine(fileDirectory, fileName)))
                {
                    File.Delete(Path.Combine(fileDirectory, fileName));
                }

                // Mechanical returns the path it wrote. That value, not the combined directory and
                // file name, is passed back to ExecuteCommand.
                string path = simObject.MechanicalApplicationApi.WriteMELMEDEXInputFile(environmentId, fileDirectory, fileName);
                // The image name includes the environment ID. For environmentId 3 it is
                // MBDFigure3.png in the MECH directory.
                string imageName = Path.Combine(fileDirectory, string.Format(CultureInfo.InvariantCulture, "MBDFigure{0}.png", environmentId));
                
                // The image is optional. If it is missing, AuxiliaryFiles is left as it was rather
                // than cleared.
                if (File.Exists(imageName))
                {
                    // Registers the image with no source and no file type, then replaces
                    // AuxiliaryFiles with a set holding only this image.
                    DataReference imageFile = RegisterFileCommand.InvokeAndWait(context, imageName, null, null);
                    var auxFiles = new DataReferenceSet(ListOperations.Create(imageFile));
                    DataModelHelper.SetProperty(context, setupDataTransRef, "AuxiliaryFiles", auxFiles);
                }

                return path;
            }
        }

        /// <summary>
        /// Writes the MAPDL input file.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="setupDataTransRef">The setup data trans reference.</param>
        /// <returns>File Path</returns>
        private string WriteMAPDLInputFile(IFullContext context, DataReference setupDataTransRef)
        {
	        // Unlike the MBD writer, this method does not start Mechanical up front. It opens a
	        // batch-mode helper only when prerequisite files or a rewrite are needed.
	        var helper = new DataSourceHelper(context);
	        var setupRef = helper.GetEntity(this.Setup, helper.GetSimulationSetupEntityType(this.Setup));
	        // A missing setup entity stops the command, since EnvironmentId cannot be read without
	        // it.
	        if (setupRef == null)
	        {
		        // Thrown as a plain Exception with a fixed message; the other errors in
		        // ExecuteCommand use InvalidOperationException.
		        throw new Exception("Exception encountered: setup reference could not be found.");
	        }

	        // EnvironmentId is read even when no rewrite happens, because it is needed only inside
	        // the refresh block.
	        int environmentId = DataModelHelper.GetProperty<int>(context, setupRef, "EnvironmentId");

	        string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, this.Setup);
	        // filePath is the MECH directory, which is both the location of ds.dat and where the
	        // data-transfer-only file is written.
	        string filePath = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");

            // The sources of the transfer object's container show whether a System Coupling
            // solution feeds this setup.
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(context, setupDataTransRef.Container);
            List<DataContainerReference> mechanicalModelContainers;
            // The presence of a "SimulationSolutionDataInternal" source marks a System Coupling
            // transfer. Its containers list supplies the model container used for auxiliary files
            // below.
            bool isSystemCouplingTransfer = sources.TryGetValue("SimulationSolutionDataInternal", out mechanicalModelContainers);
            // This flag is set elsewhere when the setup changed only in data transfer. It is
            // cleared below once the special input file has been rewritten.
            bool isModifiedDataTransferOnlyChange = DataModelHelper.GetProperty<bool>(context, setupRef, "IsModifiedDueToDataTransferOnlyChange");

            List<string> prerequisiteFiles = new List<string>();
            // Prerequisite files are fetched from Mechanical only in these two cases. Otherwise
            // the list stays empty and no Mechanical call is made.
            bool shouldRefreshPrerequisiteFiles =
                ((isSystemCouplingTransfer) ||
                 (isModifiedDataTransferOnlyChange));

            // The default result is ds.dat in the MECH directory. It is replaced only when a
            // data-transfer-only input file is written.
            string path = Path.Combine(filePath, "ds.dat");

            // Example: a coupled setup with the flag false skips the rewrite but still asks
            // Mechanical for prerequisite files.
            if (shouldRefreshPrerequisiteFiles)
            {
                // The MechanicalModel entity gives the model container that owns the
                // SimulationConnection. Without it, nothing is refreshed and prerequisiteFiles
                // stays empty.
                var mechanicalModelReference = helper.GetEntity(this.Setup, "MechanicalModel");
                if (mechanicalModelReference != null)
                {
                    // The batch-mode helper is opened on the model container, not on the Setup,
                    // because the connection used here belongs to the model.
                    using (var remoteHelperDisposable = new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, mechanicalModelReference.Container, true))
                    {
                        var connectionReference = helper.GetEntity(mechanicalModelReference.Container, "SimulationConnection", null);
                        var connectionObject = Addin.GetSimulationConnectionObject(context, connectionReference);

                        // Only a data-transfer-only change writes a separate input file. Its path
                        // becomes the method's result instead of ds.dat.
                        if (isModifiedDataTransferOnlyChange)
                        {
                            // A dedicated name keeps this input apart from ds.dat in the same
                            // directory.
                            string dsName = "data_transfer_only_ds.dat";
                            if (File.Exists(Path.Combine(filePath, dsName)))
                            {
                                // Removes the previous copy before Mechanical writes, as the MBD
                                // writer does for its file.
                                File.Delete(Path.Combine(filePath, dsName));
                            }

                            path = connectionObject.MechanicalApplicationApi.WriteMELMEDEXInputFile(environmentId, filePath, dsName);
                            // Clearing the flag makes the next call return ds.dat again unless the
                            // setup is marked once more.
                            DataModelHelper.SetProperty(context, setupRef, "IsModifiedDueToDataTransferOnlyChange", false);
                        }

                        // Mechanical reports which files the solve depends on. An empty result
                        // falls back to the default required files below.
                        prerequisiteFiles = connectionObject.MechanicalApplicationApi.GetPrerequisiteFiles(environmentId);
                    }
                }
            }

            // For coupled runs the auxiliary files are gathered from the first source model
            // container. Otherwise they come from the transfer object's own container.
            if (isSystemCouplingTransfer)
            {
                // sc transfer, add transfer files to a transfer setup file
                var transferSetup = new DataTransferSetupFiles(context, mechanicalModelContainers[0]);
                // An empty list means either nothing was refreshed or Mechanical reported no
                // prerequisites. Both cases use the default required set.
                if (prerequisiteFiles.Count == 0)
                {
                    transferSetup.GetDefaultRequiredFiles();
                }
                else
                {
                    // Uses exactly the files Mechanical listed for this environment.
                    transferSetup.GetSpecifiedFiles(prerequisiteFiles);
                }

                // Restart files are added in both branches. Registration comes before the property
                // is set, so AuxiliaryFileReferences holds registered references.
                transferSetup.GetRestartFiles();
                transferSetup.RegisterFileReferences();
                // Overwrites AuxiliaryFiles on every call, so files from earlier writes do not
                // linger on the transfer object.
                DataModelHelper.SetProperty(context, setupDataTransRef, "AuxiliaryFiles", transferSetup.AuxiliaryFileReferences);
            }
            else
            {
                // no sc transfer, just add restart files
                var transferSetup = new DataTransferSetupFiles(context, setupDataTransRef.Container);
                // Non-coupled setups carry only restart files as auxiliary files.
                transferSetup.GetRestartFiles();
                transferSetup.RegisterFileReferences();
                // Same registration and overwrite as the coupled branch, applied to the transfer
                // object's own container.
                DataModelHelper.SetProperty(context, setupDataTransRef, "AuxiliaryFiles", transferSetup.AuxiliaryFileReferences);
            }

            // Returns either ds.dat or the data-transfer-only file path, depending on the branch
            // taken above.
            return path;
        }

        // Writes Mechanical Transfer file
        /// <summary>
        /// Writes the simulation file.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <returns>File Path</returns>
        /// <exception cref="System.Exception">
        /// Exception encountered: connection reference could not be found.
        /// or
        /// Exception encountered: remoting error.
        /// </exception>
        private string WriteSimulationFile(IFullContext context)
        {
            // The database is saved through the connection of the MechanicalModel container, which
            // is reached from the Setup.
            var helper = new DataSourceHelper(context);
            var modelReference = helper.GetEntity(this.Setup, "MechanicalModel");
            // Each lookup failure throws with its own message, so the failing step can be told
            // apart.
            if (modelReference == null)
            {
                throw new Exception("Exception encountered: model reference could not be found.");
            }

            // The connection is read from the model's container rather than from the Setup
            // container.
            DataReference connectionReference = helper.GetEntity(modelReference.Container, "SimulationConnection");
            if (connectionReference == null)
            {
                throw new Exception("Exception encountered: connection reference could not be found.");
            }

            // The connection object is resolved before the batch-mode helper starts, but its API
            // is checked only once the helper is running.
            SimulationConnection simObject = Addin.GetSimulationConnectionObject(context, connectionReference);

            using (var remoteHelperDisposable = new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, this.Setup, true))
            {
                // A null API means the remote Mechanical process is not reachable. The error is
                // traced before throwing.
                if (simObject.MechanicalApplicationApi == null)
                {
                    AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Error, "SIMULTAION ADDIN: Error in remoting");
                    throw new Exception("Exception encountered: remoting error.");
                }

                // write to disk
                string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, this.Setup);
                // The database is saved in the system's MECH directory, like the other writers.
                string filePath = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");

                // Base name without number or extension. The number is chosen below.
                string defaultFileName = Path.Combine(filePath, "Mechanical_Transfer_File");

                // Counts up from 1 to the first free name. Example: if
                // Mechanical_Transfer_File1.mechdb and Mechanical_Transfer_File2.mechdb exist, i
                // ends at 3.
                int i = 1;
                while (File.Exists(defaultFileName + i + ".mechdb"))
                {
                    i++;
                }

                // Earlier databases are kept, so each call yields a new path. ExecuteCommand then
                // repoints or reuses the transfer file registration.
                string newFileName = defaultFileName + i + ".mechdb";
                // Mechanical writes the database itself. This method only chooses the name.
                simObject.MechanicalApplicationApi.SaveDSDBAs(newFileName);

                // Returns the path it chose, not a value reported by Mechanical.
                return newFileName;
            }
        }

        /// <summary>
        /// Writes the CAE representation file.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <returns>File Path</returns>
        /// <exception cref="System.Exception">
        /// Exception encountered: model reference could not be found.
        /// or
        /// Exception encountered: connection reference could not be found.
        /// </exception>
        private string WriteCAERepresentationFile(IFullContext context)
        {
            // Follows the same lookup chain as WriteSimulationFile: Setup, then MechanicalModel,
            // then the connection on the model's container.
            var helper = new DataSourceHelper(context);
            var mechanicalModelReference = helper.GetEntity(this.Setup, "MechanicalModel");
            if (mechanicalModelReference == null)
            {
                // Throws before any Mechanical process is started if the model entity is absent.
                throw new Exception("Exception encountered: model reference could not be found.");
            }

            DataReference connectionReference = helper.GetEntity(mechanicalModelReference.Container, "SimulationConnection");
            if (connectionReference == null)
            {
                // A missing connection entity on the model container is reported separately from a
                // missing model.
                throw new Exception("Exception encountered: connection reference could not be found.");
            }

            SimulationConnection simObject = Addin.GetSimulationConnectionObject(context, connectionReference);

            // The batch-mode helper targets the model container, matching the connection used for
            // the write.
            using (var remoteHelperDisposable = new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, mechanicalModelReference.Container, true))
            {
                // The setup entity is read inside the helper and supplies the environment whose
                // mesh is written.
                DataReference setupReference = helper.GetEntity(this.Setup, helper.GetSimulationSetupEntityType(this.Setup));
                if (setupReference == null)
                {
                    // Same message as in WriteMAPDLInputFile for the same missing setup entity.
                    throw new Exception("Exception encountered: setup reference could not be found.");
                }

                int environmentId = DataModelHelper.GetProperty<int>(context, setupReference, "EnvironmentId");
                string transferDigramName = null;

                // write to disk
                string systemId = ProjectHierarchyHelpers.GetSystemIDForContainer(context, this.Setup);
                // Output goes to the MECH directory of the Setup's system.
                string filePath = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "MECH");
                // Asks Mechanical to write the mesh with the base name "CAERepresentation" and an
                // empty third argument. The path Mechanical returns becomes the transfer file
                // path.
                transferDigramName = simObject.MechanicalApplicationApi.WriteMeshFile(filePath, "CAERepresentation", string.Empty, environmentId);

                // Whatever path Mechanical returned, including an empty one, goes back to
                // ExecuteCommand, where an empty path clears an old Location.
                return transferDigramName;
            }
        }

        // Removes all Mechanical SC Participants
        /// <summary>
        /// Remove any existing Mechanical SC Participants.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="container">Setup container.</param>
        private void RemoveOldCouplingParticipants(IFullContext context, DataObjectContainer container)
        {
            // loop through container and collect participants to remove
            IEnumerable<SystemCouplingParticipant> participants = container.GetDataObjectsByType<SystemCouplingParticipant>();
            // An empty container needs no lock and no deletes.
            if (!ListOperations.IsEmpty(participants))
            {
                // Copies the participants into a separate list first, so deleting them does not
                // change the sequence being enumerated.
                IList<SystemCouplingParticipant> participantsToDelete = new List<SystemCouplingParticipant>();
                foreach (SystemCouplingParticipant part in participants)
                {
                    // Collects every participant of any kind, transient or steady, since all are
                    // rebuilt afterwards.
                    participantsToDelete.Add(part);
                }

                // remove participants from container
                using (context.ContainerWriteLock(container.ContainerReference))
                {
                    // All deletions happen under one write lock on the Setup container.
                    foreach (SystemCouplingParticipant part in participantsToDelete)
                    {
                        // The participant's own data objects are deleted first, then the
                        // participant itself is removed from the container.
                        part.DeleteContainedDataObjects();
                        container.DeleteDataObject(part);
                    }
                }
            }
        }

        /// <summary>
        /// Gets relevant properties of setup reference from Mechanical.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <returns>A struct of these properties: regions of interface, unit system</returns>
        private MechanicalMpcData GetMpcDataFromMechanical(IFullContext context)
        {
            // GetConnectionObject already throws if the connection or its API is missing. The API
            // is checked again after the helper has started Mechanical.
            var simObject = this.GetConnectionObject(context);

            // The helper keeps Mechanical running for both API calls below.
            using (var remoteHelperDisposable = new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, this.Setup, true))
            {
                if (simObject.MechanicalApplicationApi == null)
                {
                    AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Error, "SIMULTAION ADDIN: Error in remoting");
                    throw new Exception("Exception encountered: remoting error.");
                }

                // The environment ID is resolved through Addin from the Setup, not from a setup
                // entity property as in the file writers.
                var environmentId = Addin.GetEnvironmentId(context, this.Setup);

                // Regions may be null. AppendRegionVariables and CreateCouplingParticipant both
                // skip region work in that case.
                MechanicalMpcData result = new MechanicalMpcData
                {
                    Regions = simObject.MechanicalApplicationApi.GetAllFluidSolidInterfaceNames(environmentId),
                    MechanicalUnitSystem = Addin.ConvertUnitSystemName(simObject.MechanicalApplicationApi.GetUnitSystem(environmentId))
                };
                return result;
            }
        }

        /// <summary>
        /// Gets the connection object.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <returns>The simulation connection.</returns>
        /// <exception cref="System.Exception">
        /// Exception encountered: connection reference could not be found.
        /// or
        /// Exception encountered: remoting error.
        /// </exception>
        private SimulationConnection GetConnectionObject(IFullContext context)
        {
            // Resolves the connection from the Setup container. Used by the coupling path and by
            // the per-interface and end-time queries.
            var helper = new DataSourceHelper(context);
            var connectionReference = helper.GetEntity(this.Setup, "SimulationConnection");
            if (connectionReference == null)
            {
                // Callers can rely on a non-null connection with a non-null API, or else an
                // exception.
                throw new Exception("Exception encountered: connection reference could not be found.");
            }

            SimulationConnection simObject = Addin.GetSimulationConnectionObject(context, connectionReference);
            if (simObject.MechanicalApplicationApi == null)
            {
                AddinTracing.WriteLineIf(AddinTracing.MessageTracing.Error, "SIMULTAION ADDIN: Error in remoting");
                // Throws without starting any batch-mode helper, so callers that need Mechanical
                // running must hold one themselves.
                throw new Exception("Exception encountered: remoting error.");
            }

            return simObject;
        }

        /// <summary>
        /// Creates the four SystemCouplingVariables.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="container">The setup container.</param>
        /// <param name="exposure">Variable exposure type.</param>
        /// <returns>A list of SystemCouplingVariables.</returns>
        private List<SystemCouplingVariable> CreateThermalVariables(IFullContext context, DataObjectContainer container, VariableExposure exposure)
        {
            // Builds a new list and new data objects on every call. Callers that call it twice get
            // two separate sets of thermal variables in the container.
            List<SystemCouplingVariable> inputOutputVariables = new List<SystemCouplingVariable>();
            // The variables are created inside the container, so the Setup container is
            // write-locked while they are constructed.
            using (context.ContainerWriteLock(container.ContainerReference))
            {
                // Each variable takes a short name, a localized display name, a quantity name, a
                // data type, the exposure and the owning container.
                inputOutputVariables.Add(new SystemCouplingVariable(
                    "TEMP",
                    Melmedex.Core.Locale.Message.Format("Temperature"),
                    "Temperature",
                    DataTypeEnumeration.System,
                    exposure,
                    container));
                inputOutputVariables.Add(new SystemCouplingVariable(
                    "HFLW",
                    Melmedex.Core.Locale.Message.Format("Heat Flow"),
                    "Heat Rate",
                    DataTypeEnumeration.System,
                    exposure,
                    container));
                // The convection coefficient and the bulk temperature complete the four thermal
                // variables. All four use the System data type.
                inputOutputVariables.Add(new SystemCouplingVariable(
                    "HCOEF",
                    Melmedex.Core.Locale.Message.Format("Convection Coefficient"),
                    "Heat Transfer Coefficient",
                    DataTypeEnumeration.System,
                    exposure,
                    container));
                inputOutputVariables.Add(new SystemCouplingVariable(
                    "TBULK",
                    Melmedex.Core.Locale.Message.Format("Convection Reference Temperature"),
                    "Temperature",
                    DataTypeEnumeration.System,
                    exposure,
                    container));
            }

            // Returned in a fixed order: TEMP, HFLW, HCOEF, TBULK.
            return inputOutputVariables;
        }
        
        /// <summary>
        /// Creates the SystemCouplingVariables for the force and incremental displacement.
        /// </summary>
        /// <param name="context">The command context.</param>
        /// <param name="container">The setup container.</param>
        /// <param name="exposure">Variable exposure type</param>
        /// <returns>A list of SystemCouplingVariables.</returns>
        private List<SystemCouplingVariable> CreateForceVariables(IFullContext context, DataObjectContainer container, VariableExposure exposure)
        {
            // Builds exactly two variables, FORC and INCD, each created fresh under a write lock
            // on the Setup container.
            List<SystemCouplingVariable> inputOutputVariables = new List<SystemCouplingVariable>();
            using (context.ContainerWriteLock(container.ContainerReference))
            {
                // Force and incremental displacement use the Extensive data type, unlike the
                // thermal variables.
                inputOutputVariables.Add(new SystemCouplingVariable(
                    "FORC",
                    Melmedex.Core.Locale.Message.Format("Force"),
                    "Force",
                    DataTypeEnumeration.Extensive,
                    exposure,
                    container));

                inputOutputVariables.Add(new SystemCouplingVariable(
                    "INCD",
                    Melmedex.Core.Locale.Message.Format("Incremental Displacement"),
                    "Length",
                    DataTypeEnumeration.Extensive,
                    exposure,
                    container));
            }

            // Returned in the order FORC, INCD.
            return inputOutputVariables;
        }

        /// <summary>
        /// Get the solution name for the simulation container.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="container">The setup container.</param>
        /// <returns>Name of the solution container.</returns>
        /// <exception cref="System.InvalidOperationException">Unable to determine solution coupling participant name.</exception>
        private string GetSolutionParticipantName(IFullContext context, DataObjectContainer container)
        {
            // The participant takes the name of the SimulationSolution container in the same
            // system as the Setup.
            string solutionName = null;
            var systemReference = ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference(context, container.ContainerReference);
            // A Setup outside any system yields no name, which leads to the exception below.
            if (systemReference != null)
            {
                var solutionReference = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType("Melmedex.Simulation.Core.Addin:SimulationSolution", context, systemReference);
                // Compares against a null DataContainerReference through an explicit cast.
                if (solutionReference != (DataContainerReference)null)
                {
                    solutionName = solutionReference.Name;
                }
            }

            // A null or empty name is treated the same way: the participant cannot be named, so
            // the coupling command fails.
            if (string.IsNullOrEmpty(solutionName))
            {
                throw new InvalidOperationException(Melmedex.Core.Locale.Message.Format("Unable to determine solution coupling participant name."));
            }

            return solutionName;
        }

        /// <summary>
        /// Creates a List of input and output variable names for the given analysis setting.
        /// </summary>
        /// <param name="analysisType">Type of analysis (ex. SteadyState, Transient)</param>
        /// <param name="physicsType">Type of physics (ex. Thermal, Structural)</param>
        /// <returns>Dictionary containing lists of inputs and outputs</returns>
        public Dictionary<string, List<string>> GetInputOutputVariablesForSystem(string analysisType, string physicsType)
        {
            // Maps an analysis and physics pair to the coupling variable names exchanged by
            // default. Regions that transfer during the solve replace these with the full lists.
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
            List<string> inputs = new List<string>();
            List<string> outputs = new List<string>();

            // Example: "Transient" with "Structural" gives input FORC and output INCD; "Transient"
            // with "Thermal" gives four inputs and two outputs.
            if (analysisType == "Transient")
            {
                // Any physics other than "Thermal" under Transient is treated as structural.
                if (physicsType == "Thermal")
                {
                    // transient thermal
                    inputs.Add("TEMP");
                    inputs.Add("HFLW");
                    inputs.Add("HCOEF");
                    inputs.Add("TBULK");

                    outputs.Add("TEMP");
                    outputs.Add("HFLW");
                }
                else
                {
                    // transient structural
                    inputs.Add("FORC");
                    outputs.Add("INCD");
                }
            }
            else if (analysisType == "Static")
            {
                // Static thermal leaves both lists empty.
                if (physicsType == "Thermal")
                {
                    // static thermal has no coupling variables
                }
                else if (physicsType == "ThermalElectromagnetics")
                {
                    // static te analysis
                    inputs.Add("TEMP");
                    inputs.Add("HFLW");
                    inputs.Add("HCOEF");
                    inputs.Add("TBULK");

                    outputs.Add("TEMP");
                    outputs.Add("HFLW");
                }
                else
                {
                    // static structural
                    inputs.Add("FORC");
                    outputs.Add("INCD");
                }
            }
            else if (analysisType == "SteadyState" && physicsType == "Thermal")
            {
                // steadystate thermal
                inputs.Add("TEMP");
                inputs.Add("HFLW");
                inputs.Add("HCOEF");
                inputs.Add("TBULK");

                outputs.Add("TEMP");
                outputs.Add("HFLW");
            }

            // Both keys are always present, possibly with empty lists, so callers can index
            // "input" and "output" directly.
            result.Add("input", inputs);
            result.Add("output", outputs);

            return result;
        }

        /// <summary>
        /// Gets the end time.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <returns>The end time.</returns>
        private List<double> GetEndTimes(IFullContext context)
        {
            // Throws through GetConnectionObject if the connection or its API is missing.
            SimulationConnection simObject = this.GetConnectionObject(context);
            int environmentId = Addin.GetEnvironmentId(context, this.Setup);

            // Mechanical reports one end time for the environment. It is wrapped in a one-element
            // list for the transient participant.
            double endTime = simObject.MechanicalApplicationApi.GetEndTime(environmentId);
            return new List<double> { endTime };
        }

        /// <summary>
        /// Checks if data transfer should be done during solve or after.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="solverName">Name of solver.</param>
        /// <returns>True if dta transfer happens during the solve.</returns>
        private bool GetFSIDataTransferType(IFullContext context, string solverName)
        {
            // Queried once per interface solver name, both when building regions and when deciding
            // requiresRestart.
            SimulationConnection simObject = this.GetConnectionObject(context);
            int environmentId = Addin.GetEnvironmentId(context, this.Setup);

            // Only a result of exactly 1 counts as transfer during the solve. Every other value,
            // such as 0 or 2, returns false.
            int transferType = simObject.MechanicalApplicationApi.GetFSIDataToTransfer(environmentId, solverName);
            if (transferType != 1)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Creates the SC coupling participant.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="container">Setup container.</param>
        /// <param name="mpcData">Setup data.</param>
        /// <returns>A Sytem Coupling Participant.</returns>
        private SystemCouplingParticipant CreateCouplingParticipant(IFullContext context, DataObjectContainer container, MechanicalMpcData mpcData)
        {
            // Base units are derived from the unit system read from Mechanical and passed to every
            // participant type built here.
            UnitSystemBaseUnitsType baseUnits = new UnitSystemBaseUnitsType(mpcData.MechanicalUnitSystem);

            // Both default variable sets are created up front with Internal exposure, even when a
            // branch uses only one of them or builds External copies.
            List<SystemCouplingVariable> forceVariables = this.CreateForceVariables(context, container, VariableExposure.Internal);
            List<SystemCouplingVariable> thermalVariables = this.CreateThermalVariables(context, container, VariableExposure.Internal);
            List<SystemCouplingVariable> variables = null;

            // Throws before any branch runs if no SimulationSolution container name is found.
            string participantName = this.GetSolutionParticipantName(context, container);
            // Defaults to true. Only transient thermal and steady-state thermal set it false, and
            // the static branch never applies it.
            bool canSupportRestarts = true;

            // Determine if any interface work with DT at end of time step
            bool requiresRestart = false;
            List<string> inputVariableNames = new List<string>();
            List<string> outputVariableNames = new List<string>();
            List<SystemCouplingRegion> regions = new List<SystemCouplingRegion>();
            // Reads AnalysisType and PhysicsType from the template of the Setup container. They
            // drive both the variable names and the branch chosen below.
            TemplatePropertyRetriever templateProperties = new TemplatePropertyRetriever(context, container.ContainerReference);

            // Default input and output names for every region, from the analysis and physics
            // table.
            Dictionary<string, List<string>> inputOutputVariables = this.GetInputOutputVariablesForSystem(templateProperties.AnalysisType, templateProperties.PhysicsType);
            inputVariableNames = inputOutputVariables["input"];
            outputVariableNames = inputOutputVariables["output"];   

            // Builds one region per fluid-solid interface. Regions that transfer during the solve
            // get the full input and output lists.
            regions = this.AppendRegionVariables(context, container, mpcData, outputVariableNames, inputVariableNames);

            // check if any interface use required datatransfer
            if (mpcData.Regions != null)
            {
                // Stops at the first interface whose solver transfers during the solve. One such
                // interface is enough to add the extra variables below.
                foreach (var interfaceSpec in mpcData.Regions)
                {
                    if (this.GetFSIDataTransferType(context, interfaceSpec.SolverName))
                    {
                        requiresRestart = true;
                        break;
                    }
                }
            }

            // Transient analyses produce a transient participant that carries end times from
            // Mechanical.
            if (templateProperties.AnalysisType == "Transient")
            {
                if (templateProperties.PhysicsType == "Thermal")
                {
                    // Can't restart a transient thermal and no data transfer variables
                    canSupportRestarts = false;
                    // Transient thermal uses only the four Internal thermal variables, whatever
                    // requiresRestart says.
                    variables = thermalVariables;
                }
                else
                {
                    // When any interface transfers during the solve, the participant carries force
                    // variables plus a fresh External set of thermal variables.
                    if (requiresRestart)
                    {
                        variables = new List<SystemCouplingVariable>();
                       variables.AddRange(forceVariables);
                        variables.AddRange(this.CreateThermalVariables(context, container, VariableExposure.External));
                    }
                    else
                    {
                        // Otherwise only FORC and INCD are exposed.
                        variables = forceVariables;
                    }
                }

                // get end times
                List<double> participantEndTimes = this.GetEndTimes(context);

                // The participant is created inside the Setup container, so the write lock spans
                // its construction and property setup.
                using (context.ContainerWriteLock(container.ContainerReference))
                {
                    // Arguments include the solution name, the formatted display name, units,
                    // regions, variables, a true flag, the end times and a null argument.
                    var participant = new SystemCouplingTransientCoSimulationParticipant(
                                                                    participantName,
                                                                    FormatUtilities.FormatSystemDisplayName(container.ContainerReference),
                                                                    mpcData.MechanicalUnitSystem,
                                                                    baseUnits,
                                                                    regions,
                                                                    variables,
                                                                    true,
                                                                    participantEndTimes,
                                                                    null,
                                                                    container);
                    // False only for transient thermal in this branch.
                    participant.SupportsRestarts = canSupportRestarts;
                    // Every participant built here reports the solver name "MAPDL".
                    participant.SolverName = "MAPDL";

                    return participant;
                }
            }
            else if (templateProperties.AnalysisType == "Static")
            {
                // Static ThermalElectromagnetics gets only a fresh External thermal set. The
                // Internal lists made earlier are not attached.
                if (templateProperties.PhysicsType == "ThermalElectromagnetics")
                {
                    // Can't restart a static TE and no data transfer variables
                    variables = new List<SystemCouplingVariable>();
                    variables.AddRange(this.CreateThermalVariables(context, container, VariableExposure.External));
                }
                else if (requiresRestart)
                {
                    // As in the transient branch, any in-solve transfer adds External thermal
                    // variables after the force variables.
                    variables = new List<SystemCouplingVariable>();
                    variables.AddRange(forceVariables);
                    variables.AddRange(this.CreateThermalVariables(context, container, VariableExposure.External));
                }
                else
                {
                    // Static physics other than ThermalElectromagnetics without in-solve transfer,
                    // including static thermal, get FORC and INCD.
                    variables = forceVariables;
                }

                // Steady participants take no end times. SupportsRestarts is not set in this
                // branch.
                using (context.ContainerWriteLock(container.ContainerReference))
                {
                    // Built with the same name, display name, units, regions and variables pattern
                    // as the transient participant, minus the end-time arguments.
                    var participant = new SystemCouplingSteadyCoSimulationParticipant(
                        participantName,
                        FormatUtilities.FormatSystemDisplayName(container.ContainerReference),
                        mpcData.MechanicalUnitSystem,
                        baseUnits,
                        regions,
                        variables,
                        true,
                        container);
                    participant.SolverName = "MAPDL";

                    return participant;
                }
            }
            else if (templateProperties.AnalysisType == "SteadyState" && templateProperties.PhysicsType == "Thermal")
            {
                // Can't restart a steady state thermal
                canSupportRestarts = false;

                // Steady-state thermal adds the Internal force variables before the thermal ones
                // when any interface transfers during the solve.
                if (requiresRestart)
                {
                    variables = new List<SystemCouplingVariable>();
                    variables.AddRange(forceVariables);
                    variables.AddRange(thermalVariables);
                }
                else
                {
                    // Otherwise the four Internal thermal variables alone are used.
                    variables = thermalVariables;
                }

                using (context.ContainerWriteLock(container.ContainerReference))
                {
                    var participant = new SystemCouplingSteadyCoSimulationParticipant(
                        participantName,
                        FormatUtilities.FormatSystemDisplayName(container.ContainerReference),
                        mpcData.MechanicalUnitSystem,
                        baseUnits,
                        regions,
                        variables,
                        true,
                        container);
                    // Steady-state thermal reports that it cannot restart.
                    participant.SupportsRestarts = canSupportRestarts;
                    participant.SolverName = "MAPDL";

                    return participant;
                }
            }

            // Reached for pairs such as "SteadyState" with non-thermal physics, or any other
            // analysis type. ExecuteCommand then throws.
            return null;
        }

        /// <summary>
        /// Appends the region input/output variables.
        /// </summary>
        /// <param name="context">Command context.</param>
        /// <param name="container">Setup container.</param>
        /// <param name="mpcData">The MPC data.</param>
        /// <param name="outputVariableNames">The output variable names.</param>
        /// <param name="inputVariableNames">The input variable names.</param>
        /// <returns>Regions</returns>
        private List<SystemCouplingRegion> AppendRegionVariables(IFullContext context, DataObjectContainer container, MechanicalMpcData mpcData, List<string> outputVariableNames, List<string> inputVariableNames)
        {
            // One SystemCouplingRegion is made per fluid-solid interface. A null interface list
            // gives an empty region list.
            List<SystemCouplingRegion> regions = new List<SystemCouplingRegion>();
            SystemCouplingRegion reg = null;
            if (mpcData.Regions != null)
            {
                // Example: with defaults input FORC and output INCD, an interface whose solver
                // transfers during the solve gets inputs FORC, TEMP, HFLW, HCOEF, TBULK and
                // outputs TEMP, HFLW, INCD.
                foreach (FluidSolidInterface region in mpcData.Regions)
                {
                    // A region that transfers during the solve gets the full variable lists.
                    // Other regions keep the default lists.
                    var regionInputNames = inputVariableNames;
                    // Start from the default lists shared by all regions of this participant.
                    var regionOutputNames = outputVariableNames;
                    // Queries Mechanical once per interface, so each region's lists are chosen
                    // independently.
                    if (this.GetFSIDataTransferType(context, region.SolverName))
                    {
                        // Variables are Exchanged @ the end of each MAPDL time step
                        regionInputNames = this.allInputVariables;
                        regionOutputNames = this.allOutputVariables;
                    }

                    // Each region is created under its own short write lock on the Setup
                    // container.
                    using (context.ContainerWriteLock(container.ContainerReference))
                    {
                        // Regions are surface regions named by the interface solver name and
                        // display name, with outputs passed before inputs.
                        reg = new SystemCouplingRegion(
                                        region.SolverName,
                                        region.DisplayName,
                                        TopologyType.Surface,
                                        regionOutputNames,
                                        regionInputNames,
                                        container);

                        // Keeps the order of the interfaces reported by Mechanical.
                        regions.Add(reg);
                    }
                }
            }

            // An empty list is returned when Mechanical reported no interfaces.
            return regions;
        }
    }
}
