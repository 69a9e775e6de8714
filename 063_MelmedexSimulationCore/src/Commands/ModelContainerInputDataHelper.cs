/*
 * Brings upstream transfer data into a model container's work directory and registers it with a
 * running Mechanical session as external field data. The constructor computes the work directory
 * once. Each step then uses that directory and the stored container and transfer identifier. The
 * data moves from ObtainTransferDataFromUpstreamContainer to TransferFile, which copies a file
 * into the directory, and then to RegisterTransferDataWithMechanical. That last step either
 * updates or creates an external field data entry, keyed by the transfer identifier joined with
 * the analysis type. The derived model helper requires thickness data, and it fixes the analysis
 * type at "Thickness".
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
using Melmedex.Simulation.Core.Exceptions;
using Melviren.Simulation.RemoteItf;

namespace Melmedex.Simulation.Core.Commands
{
    #region base helper to handle the core functionality

    /// <summary>
    /// Holds the state that every step needs. Derived classes must supply
    /// ObtainTransferDataFromUpstreamContainer, and they may override the analysis type, validation
    /// and finalization.
    /// </summary>
    internal abstract class ModelContainerInputDataHelper
    {
        protected IFullContext context;
        protected DataContainerReference container;
        protected String dataTransferIdentifier;
        protected String solverType;
        /// <summary>
        /// Set only in the constructor. With a global addin work directory G, a system ID S and an
        /// identifier T, it becomes G\S\T, so each system and each transfer gets its own folder.
        /// </summary>
        protected String dataTransferFilesDirectory;

        internal protected ModelContainerInputDataHelper(IFullContext context, DataContainerReference container, String dataTransferIdentifier, String solverType)
        {
            this.context = context;
            this.container = container;
            this.dataTransferIdentifier = dataTransferIdentifier;
            this.solverType = solverType;

            // The system ID comes from the container. Two containers in the same system therefore
            // share the same system subfolder.
            String systemID = ProjectHierarchyHelpers.GetSystemIDForContainer(this.context, this.container);
            String globalAddinWorkDirectory = this.context.Project.FileManager.GetGlobalAddinWorkDirectoryPath("MECH");
            String systemWorkDirectory = Path.Combine(globalAddinWorkDirectory, systemID);
            
            dataTransferFilesDirectory = Path.Combine(systemWorkDirectory, this.dataTransferIdentifier);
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

        /// <summary>
        /// Derived classes decide what the returned string holds. The model helper returns the XML
        /// string read from upstream.
        /// </summary>
        internal abstract String ObtainTransferDataFromUpstreamContainer(DataReference transferData);

        internal virtual void StartMechanicalEditor(bool isBatchMode)
        {
            MechanicalTransferDataHelper.StartMechanicalEditor(context, container, isBatchMode);
        }

        internal virtual void PrepareForNewDataTransfer()
        {
            MechanicalTransferDataHelper.PrepareForNewDataTransfer(context, dataTransferFilesDirectory);
        }

        internal virtual String TransferFile(String sourceDataTransferFilePath)
        {
            // move the upstream file into the Model container work directory
            String destinationDataTransferFilePath = Path.Combine(dataTransferFilesDirectory, Path.GetFileName(sourceDataTransferFilePath));
            // Types whose files are kept skip PrepareForNewDataTransfer, which otherwise creates the directory.
            Directory.CreateDirectory(dataTransferFilesDirectory);
            // The copy is skipped when the file is already in place, because File.Copy onto itself
            // would fail. This is an exact string comparison, so paths that differ only in case or
            // form still count as different.
            if (sourceDataTransferFilePath != destinationDataTransferFilePath)
            {
                // The overwrite flag lets a repeated transfer replace the file copied earlier.
                File.Copy(sourceDataTransferFilePath, destinationDataTransferFilePath, true);
            }
            return destinationDataTransferFilePath;
        }

        /// <summary>
        /// Fails with InvalidOperationException unless a Mechanical connection exists and is
        /// running. It then updates or creates the external field entry in environment 0, ties its
        /// ID to the Model cell, and adds it to the model's data-source ID set.
        /// </summary>
        internal virtual void RegisterTransferDataWithMechanical(String sourceDataTransferFilePath, String destinationDataTransferFilePath, DataReference upstreamDataEntityReference, UpdateOptions updateOptions)
        {
          
            SimulationConnection simulationConnection = Addin.GetSimulationConnectionObject(context, container);

            if ((simulationConnection == null) || (!simulationConnection.IsRunning()))
            {
                throw new InvalidOperationException(Message.Format("Attempt to process external loads without Mechanical running."));
            }

            //retrieving values from update options
            string licenseStatsId = string.Empty;
            // Missing options, or null fields in them, become empty strings, so the Mechanical API
            // never receives null license IDs.
            string heldLicenseId = string.Empty;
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
            // All the Mechanical changes and the registration happen inside this scope on the
            // MechanicalModel entity. The scope is disposed even if a call throws.
            using (new StateHelper.ModificationDueToDesignPointZeroOnlyDataChange(mechanicalModel))
            {
                // The lookup key is the identifier, a colon, and the analysis type. For example,
                // with identifier "X" the model helper uses "X:Thickness", and the base class uses
                // "X:" because its analysis type is empty.
                int externalLoadId = simulationConnection.MechanicalApplicationApi.GetExternalFieldDataId(0, dataTransferIdentifier + ":" + GetAnalysisType());

                // A result of -1 means that no entry exists yet for this key. An existing entry
                // keeps its ID and only receives the new file path.
                if (externalLoadId != -1)
                {
                    simulationConnection.MechanicalApplicationApi.ChangeExternalFieldDataFile(externalLoadId, destinationDataTransferFilePath, dataTransferIdentifier, licenseStatsId, heldLicenseId);
                }
                else
                {
                    // A new entry gets an empty physics type, the analysis type, the solver type,
                    // the same key used in the lookup, an empty environment type and environment
                    // 0. Because the keys match, later refreshes find this entry.
                    externalLoadId = simulationConnection.MechanicalApplicationApi.CreateExternalFieldData(string.Empty, GetAnalysisType(), this.solverType, this.dataTransferIdentifier + ":" + GetAnalysisType(), string.Empty, 0, destinationDataTransferFilePath, licenseStatsId, heldLicenseId);
                }

                // The ID is registered against the Model cell type, together with the upstream
                // entity that supplied the data.
                simulationConnection.CellRegisterDSId(externalLoadId, WB2CellType.eWB2ST_Model, upstreamDataEntityReference);
                ModelSourceHelper.UpdateDataSourcesIdSet(context, mechanicalModel.Container, externalLoadId);
            }
        }

        /// <summary>
        /// Looks up the same identifier-and-analysis-type key in environment 0. If an entry is
        /// found it is removed; if the lookup returns -1 nothing happens. It throws when Mechanical
        /// is not running.
        /// </summary>
        internal virtual void RemoveOldExternalLoads()
        {
            SimulationConnection simulationConnection = Addin.GetSimulationConnectionObject(context, container);

            if ((simulationConnection == null) || (!simulationConnection.IsRunning()))
            {
                throw new InvalidOperationException(Message.Format("Attempt to process external loads without Mechanical running."));
            }

            int externalLoadId = simulationConnection.MechanicalApplicationApi.GetExternalFieldDataId(0, dataTransferIdentifier + ":" + GetAnalysisType());

            if (externalLoadId != -1)
            {
                simulationConnection.MechanicalApplicationApi.RemoveExternalFieldData(externalLoadId);
            }
        }
        
        /// <summary>
        /// The base returns an empty string, which leaves the lookup key ending in a bare colon.
        /// </summary>
        internal virtual String GetAnalysisType()
        {
            return string.Empty;
        }

        /// <summary>
        /// The base does nothing. The model helper overrides it to finish the external load
        /// transfer.
        /// </summary>
        internal virtual void FinalizeDataTransfer(DataReference transferData) { }

    }

    #endregion base helper to handle the core functionality


    #region Derived helpers for model and other containers

    internal class ExternalDataInputDataHelperForModel : ModelContainerInputDataHelper
    {
        internal ExternalDataInputDataHelperForModel(IFullContext context, DataContainerReference container, String dataTransferIdentifier, String solverType)
            : base(context, container, dataTransferIdentifier, solverType)
        {
        }

        /// <summary>
        /// Fixes the key suffix at ":Thickness" for every transfer this helper registers.
        /// </summary>
        internal override string GetAnalysisType()
        {
            return "Thickness";
        }
        
        internal override String ObtainTransferDataFromUpstreamContainer(DataReference transferData)
        {
            // The helper is given the work directory, and the XML string it returns is checked
            // below before being passed on.
            string xmlString = ExternalDataTransferHelper.ObtainTransferDataFromUpstreamContainer(transferData, context, container, dataTransferFilesDirectory);

            // Throws ExternalDataEmptyException when the XML lists no files, which stops the
            // transfer before any copy.
            if (ExternalDataTransferHelper.HasNoFilesInExternalLoadData(xmlString)) // Directory empty check 
            {
                throw new ExternalDataEmptyException();
            }
          
            // Thickness is required. When the upstream data holds only loads, the message adds a
            // note that such data belongs on a Setup cell.
            if (!ExternalDataTransferHelper.HasThickness(xmlString))
            {
                string externalDataTransferErrorString = "The upstream system doesn't provide the thickness information. Please provide the thickness information from the upstream system and then try again.";

                if (ExternalDataTransferHelper.HasLoad(xmlString))
                {
                    externalDataTransferErrorString += " Note: External Data representing loads and boundary conditions should be attached to a Setup cell.";
                }

                throw new ExternalDataTransferException(Message.Format(externalDataTransferErrorString));
            }

            return xmlString;
        }

        /// <summary>
        /// Passes the work directory on, so finalization works on the same folder the transfer
        /// filled.
        /// </summary>
        internal override void FinalizeDataTransfer(DataReference transferData)
        {
            ExternalLoadInputDataHelper.FinalizeExternalLoadTransfer(context, container, transferData, dataTransferFilesDirectory);
        }
    }

    #endregion Derived helpers for model and other containers

}
