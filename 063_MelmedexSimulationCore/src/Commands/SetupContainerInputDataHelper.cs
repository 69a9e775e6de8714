/*
 * Brings upstream transfer data into a setup container and registers it with Mechanical as
 * external field data. Unlike the model helper, an entry here is tied to the setup's environment,
 * and it is keyed by the transfer identifier alone. The constructor places the work directory
 * under the system's active addin directory. Each derived helper differs only in how it fetches
 * upstream data. The Prireza helper moves a results folder and writes an XML file, while the two
 * CFX helpers copy a results directory and prune older ones. Register needs the setup's
 * environment to exist and Mechanical to be running, and it fails with InvalidOperationException
 * otherwise.
 */
using System;
using System.IO;
using System.Linq;

using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Update;
using Melmedex.Utilities;

using Melmedex.Simulation.Core.DataModel;
using Melviren.Simulation.RemoteItf;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Shared state for every step. Derived classes must supply
    /// ObtainTransferDataFromUpstreamContainer; the other members are overridable defaults.
    /// </summary>
    internal abstract class SetupContainerInputDataHelper
    {
        protected IFullContext context;
        protected DataContainerReference container;
        protected String dataTransferIdentifier;
        protected String solverType;
        protected String physicsType;
        /// <summary>
        /// Computed once in the constructor as the active addin directory for this system joined
        /// with the transfer identifier.
        /// </summary>
        protected String dataTransferFilesDirectory;

        internal protected SetupContainerInputDataHelper(IFullContext context, DataContainerReference container, String dataTransferIdentifier, String solverType, String physicsType)
        {
            this.context = context;
            this.container = container;
            this.dataTransferIdentifier = dataTransferIdentifier;
            this.solverType = solverType;
            this.physicsType = physicsType;

            //
            // E.g.   C:\temp  Payload_files      SYS              MECH      MELMEDEXSolver_AUR
            // base   project  project_files      global system   solver    data transfer specific dir
            // 

            String systemID = ProjectHierarchyHelpers.GetSystemIDForContainer(this.context, this.container);
            // This directory is specific to the system ID. The model helper instead builds its
            // path from the global addin work directory.
            String activeAddinDirectory = this.context.Project.FileManager.GetActiveAddinDirectoryPath(systemID, "MECH");

            dataTransferFilesDirectory = Path.Combine(activeAddinDirectory, this.dataTransferIdentifier);
        }

        /// <summary>
        /// Called prior to other preparation steps during Refresh to ensure the input data is fulfilled.
        /// This also ensures that the derived classes restriction of connecting to only certain cell types
        /// is obeyed.
        /// </summary>
        /// <param name="upstreamSourceContainer"></param>
        internal virtual void ValidateInputData(DataContainerReference upstreamSourceContainer)
        {
        }

        internal abstract String ObtainTransferDataFromUpstreamContainer(DataReference transferData);

        /// <summary>
        /// Unlike the model helper, this passes the update options through when starting
        /// Mechanical.
        /// </summary>
        internal virtual void StartMechanicalEditor(bool isBatchMode, UpdateOptions updateOptions)
        {
            MechanicalTransferDataHelper.StartMechanicalEditorWithSettings(context, container, isBatchMode, updateOptions);
        }

        internal virtual void PrepareForNewDataTransfer()
        {
            MechanicalTransferDataHelper.PrepareForNewDataTransfer(context, dataTransferFilesDirectory);
        }

        /// <summary>
        /// Keeps the source file name under dataTransferFilesDirectory. This method does not create
        /// the directory, so File.Copy throws if the directory is missing.
        /// </summary>
        internal virtual String TransferFile(String sourceDataTransferFilePath)
        {
            // move the upstream file into the setup container work directory
            String destinationDataTransferFilePath = Path.Combine(dataTransferFilesDirectory, Path.GetFileName(sourceDataTransferFilePath));
            // An exact string comparison, which skips copying a file onto itself.
            if (sourceDataTransferFilePath != destinationDataTransferFilePath)
            {
                File.Copy(sourceDataTransferFilePath, destinationDataTransferFilePath, true);
            }
            return destinationDataTransferFilePath;
        }

        /// <summary>
        /// Checks the environment first and the connection second. After that it updates or creates
        /// the external field entry in that environment, and then registers the ID with the Setup
        /// cell and the model's data-source set.
        /// </summary>
        internal virtual void RegisterTransferDataWithMechanical(String sourceDataTransferFilePath, String destinationDataTransferFilePath, DataReference upstreamDataEntityReference, UpdateOptions updateOptions)
        {
            DataReference dataReference = ProjectHierarchyHelpers.GetSetupObjectDataReference(context, container);
            int envId = DataModelHelper.GetProperty<int>(context, dataReference, "EnvironmentId");
            // An EnvironmentId of -1 means the environment has not been created. Registration
            // stops before Mechanical is contacted at all.
            if (envId == -1)
            {
                throw new InvalidOperationException(Message.Format("Attempt to process external loads with environment that hasn't yet been created."));
            }

            SimulationConnection simulationConnection = Addin.GetSimulationConnectionObject(context, container);

            if ((simulationConnection == null) || (!simulationConnection.IsRunning()))
            {
                throw new InvalidOperationException(Message.Format("Attempt to process external loads without Mechanical running."));
            }

            //retrieving values from update options
            string licenseStatsId = string.Empty;
            string heldLicenseId = string.Empty;
            // Missing options, or null fields in them, fall back to empty strings.
            if (updateOptions != null)
            {
                if (updateOptions.LicenseStatsId != null)
                {
                    licenseStatsId = updateOptions.LicenseStatsId;
                }
                if (updateOptions.HeldLicenseId != null)
                {
                    heldLicenseId = updateOptions.HeldLicenseId;
                }
            }
            //forcing mechanical to register the setup dirty to resume the refresh
            DataSourceHelper argument = new DataSourceHelper(CurrentContext.AsCommandContext);
            DataReference mechanicalModel = argument.GetEntity(simulationConnection.Container.ContainerReference, "MechanicalModel");
            // The Mechanical update and the registration run inside this scope on the
            // MechanicalModel entity.
            using (new StateHelper.ModificationDueToDesignPointZeroOnlyDataChange(mechanicalModel))
            {

                // The lookup is scoped to this environment and uses the plain identifier. The same
                // identifier in a different environment therefore gives a separate entry.
                int externalLoadId = simulationConnection.MechanicalApplicationApi.GetExternalFieldDataId(envId, dataTransferIdentifier);

                if (externalLoadId != -1)
                {
                    simulationConnection.MechanicalApplicationApi.ChangeExternalFieldDataFile(externalLoadId, destinationDataTransferFilePath, dataTransferIdentifier, licenseStatsId, heldLicenseId);
                }
                else
                {
                    // Used only when creating an entry. It is "3D" or "2D" from the upstream
                    // container's geometry attach type, and stays empty for any other type.
                    String environmentType = String.Empty;

                    GeometryAttachType upgradedSimType = RefreshHelper.GetAttachType(this.context, upstreamDataEntityReference.Container);
                    if (upgradedSimType == GeometryAttachType.ThreeDimensional)
                    {
                        environmentType = "3D";
                    }
                    else if (upgradedSimType == GeometryAttachType.TwoDimensional)
                    {
                        environmentType = "2D";
                    }
                    // The physics type is passed and the analysis type is left empty, the reverse
                    // of the model helper. The key is the bare identifier, matching the lookup
                    // above.
                    externalLoadId = simulationConnection.MechanicalApplicationApi.CreateExternalFieldData(this.physicsType, String.Empty, this.solverType, this.dataTransferIdentifier, environmentType, envId, destinationDataTransferFilePath, licenseStatsId, heldLicenseId);
                }
                // The ID is registered against the Setup cell type.
                simulationConnection.CellRegisterDSId(externalLoadId, WB2CellType.eWB2ST_Setup, upstreamDataEntityReference);
                ModelSourceHelper.UpdateDataSourcesIdSet(context, mechanicalModel.Container, externalLoadId);
            }
        }

        internal virtual void FinalizeDataTransfer(DataReference transferData) { }

        /// <summary>
        /// Moves the whole transfer directory aside through the backup helper.
        /// </summary>
        internal virtual void Backup()
        {
            BackupHelperBase.BackupDirectoryByMoving(context, dataTransferFilesDirectory);
        }

    } // SetupContainerInputDataHelper

    #region Derived helpers for setup container data

    /// <summary>
    /// Passes an empty physics type, so entries created for it carry no physics type.
    /// </summary>
    internal sealed class PrirezaInputDataHelper : SetupContainerInputDataHelper
    {
        internal PrirezaInputDataHelper(IFullContext context, DataContainerReference container, String dataTransferIdentifier, String solverType)
            : base(context, container, dataTransferIdentifier, solverType, string.Empty)
        {
        }

        /// <summary>
        /// Returns the path of a written XML file, not the XML string itself. It fails when the
        /// upstream results folder does not exist.
        /// </summary>
        internal override String ObtainTransferDataFromUpstreamContainer(DataReference transferData)
        {
            string xmlString = DataModelHelper.GetProperty<string>(context, transferData, "PrirezaTransferXMLString");

            // handle copying the DM results folder to the local directory
            string projectResultsDir = DataModelHelper.GetProperty<string>(context, transferData, "PrirezaProjectResultsFolderAtCurrentDP");
            // The stored folder is combined with the project files directory. If the stored value
            // is already absolute, Path.Combine returns that value unchanged.
            string prirezaResultDir = Path.Combine(context.Project.FileManager.ProjectFilesDirectoryPath, projectResultsDir);
            if (Directory.Exists(prirezaResultDir))
            {
                String transferDirectory = dataTransferFilesDirectory;
                // Created here because this path can run before any other step has made the
                // directory.
                if (!Directory.Exists(transferDirectory))
                {
                    Directory.CreateDirectory(transferDirectory);
                }

                // Duplicate file names in the destination are overwritten.
                FileSystem.MoveOrCopyDirectory(prirezaResultDir, transferDirectory, true, DuplicateFileResolvePolicy.OverwriteExisting);


                // now fill in the new xml string with the transfer directory since it was probably empty
                string fileOut = Path.Combine(transferDirectory, "PrirezaTransferData.xml");
                // StreamWriter replaces any earlier PrirezaTransferData.xml, so the file always
                // holds the string just read.
                using (TextWriter tw = new StreamWriter(fileOut))
                {
                    tw.Write(xmlString);
                }
                return fileOut;            
            }
            else
            {
                // The message names both the container's display name and the folder path that was
                // not found.
                throw new InvalidOperationException(Message.Format("Cannot refresh {0}.  Prireza results directory does not exist: {1}",
                    container.FormatComponentDisplayName(), prirezaResultDir));
            }
        }
    }

    /// <summary>
    /// Reads the CFX results file reference from the transfer data. When that reference is null it
    /// returns null and copies nothing.
    /// </summary>
    internal class CFXInputDataHelper : SetupContainerInputDataHelper
    {
        internal CFXInputDataHelper(IFullContext context, DataContainerReference container, String dataTransferIdentifier, String solverType)
            : base(context, container, dataTransferIdentifier, solverType, string.Empty)
        {
        }

        // At this point, we only ever attach a full-solved CFX solution to Setup because the Transferdata doesn't propagate to Solution so
        // there isn't much of a way to control whether we want full or step data in Mechanical yet.
        internal override String ObtainTransferDataFromUpstreamContainer(DataReference transferData)
        {
            DataReference cfxResultsFile = DataModelHelper.GetProperty<DataReference>(context, transferData, "CFXResultsFile");

            if (cfxResultsFile != null)
            {
                return ObtainCFXResultsDataFromUpstreamContainer(cfxResultsFile);
            }
            return null;
        }


        /// <summary>
        /// Shared by both CFX helpers. For a results file D:\run\case_1.res, it copies
        /// D:\run\case_1 into dataTransferFilesDirectory\case_1 and deletes every other subfolder.
        /// It returns the original file path, not a copied one.
        /// </summary>
        protected String ObtainCFXResultsDataFromUpstreamContainer(DataReference resultsFile)
        {
            String cfxResultsFile = DataModelHelper.GetProperty<string>(context, resultsFile, "Location");
            // A missing results file stops the transfer before any copying or deleting.
            if (!File.Exists(cfxResultsFile))
            {
                throw new InvalidOperationException(Message.Format("Cannot refresh Setup cell.  CFX ResultsFile does not exist:  {0}", cfxResultsFile));
            }

            // handle copying the DM results folder to the local directory
            string cfxResultDirAtParentDirectory = Path.Combine(Path.GetDirectoryName(cfxResultsFile), Path.GetFileNameWithoutExtension(cfxResultsFile));
            string transferDirectory;
            // The sibling folder is optional. When it is absent, nothing is copied, but the
            // pruning below still runs.
            if (Directory.Exists(cfxResultDirAtParentDirectory))
            {
                transferDirectory = Path.Combine(dataTransferFilesDirectory, Path.GetFileNameWithoutExtension(cfxResultsFile));
                if (!Directory.Exists(transferDirectory))
                {
                    Directory.CreateDirectory(transferDirectory);
                }

                DirectoryInfo dirSource = new DirectoryInfo(cfxResultDirAtParentDirectory);
                DirectoryInfo dirDest = new DirectoryInfo(transferDirectory);

                // Duplicate file names in the destination are overwritten.
                FileSystem.CopyDirectory(dirSource, dirDest, true, DuplicateFileResolvePolicy.OverwriteExisting);
            }

            //Cleaning the folder: removing the result directory folders that are not the current one
            string directory = Path.Combine(dataTransferFilesDirectory, Path.GetFileNameWithoutExtension(cfxResultsFile));
            // Directory.GetDirectories throws if dataTransferFilesDirectory does not exist.
            string[] resultDirectories = Directory.GetDirectories(dataTransferFilesDirectory);
            foreach (string resultdirectory in resultDirectories)
            {
                // The match ignores case. When no results folder was copied, no subfolder matches,
                // so every subfolder is deleted.
                if (!resultdirectory.ToLower().Equals(directory.ToLower()))
                {
                    Directory.Delete(resultdirectory, true);
                }
            }

            // Mechanical is given the upstream location, and the copied folder sits beside the
            // other transfer files.
            return cfxResultsFile;
        }
    }

    /// <summary>
    /// Differs from its base only in which transfer data property names the results file.
    /// </summary>
    internal class CFXLegacyInputDataHelper : CFXInputDataHelper
    {
        internal CFXLegacyInputDataHelper(IFullContext context, DataContainerReference container, String dataTransferIdentifier, String solverType)
            : base(context, container, dataTransferIdentifier, solverType)
        {
        }

        /// <summary>
        /// Warning 618 is the obsolete-member warning and is suppressed only around the read.
        /// Unlike its base, this passes the reference on without a null check.
        /// </summary>
        internal override String ObtainTransferDataFromUpstreamContainer(DataReference transferData)
        {
#pragma warning disable 618
            DataReference cfxResultsFile = DataModelHelper.GetProperty<DataReference>(context, transferData, "ResultsFile");
#pragma warning restore 618
            return ObtainCFXResultsDataFromUpstreamContainer(cfxResultsFile);
        }
    }



    #endregion Derived helpers for setup container data

}
