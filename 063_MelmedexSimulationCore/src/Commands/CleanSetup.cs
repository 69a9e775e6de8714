/*
 * Cleans a simulation setup. The command first checks that the editor is not busy and resolves the
 * upstream model container. It stops without error if there is no mechanical model, the model id
 * is -1, or there is no simulation connection. Otherwise it cleans every data transfer,
 * unregisters setup and solution transfer files, and runs the application in batch mode to clean
 * the setup's environment. It then signals downstream containers. UnregisterAllFiles can also run
 * alone: it unregisters existing transfer files, clears data-map entries that point at setup file
 * objects, deletes those objects and resets outputs.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;

using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Simulation.Core.DataModel.StringConstants;
using Melmedex.Addins.Infrastructure.Interfaces;

namespace Melmedex.Simulation.Core.Commands
{
    [Command("CleanSetup", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal,
        Namespace = "Mechanical")]
    public class CleanSetup : CommandHelper
    {
        #region Arguments
        /// <summary>
        /// ValidateArguments requires this to be a SimulationSetup container, so the helpers below
        /// receive it unchanged.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        #endregion

        #region Public Methods

        /// <summary>
        /// Execute command to clean simulation setup.
        /// It calls clean on Mechanical and clears the setup specific local data.
        /// </summary>
        public override void ExecuteCommand(IFullContext context)
        {
            // This runs before any lookup or change, so if it throws, nothing has been modified.
            Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);

            DataSourceHelper helper = new DataSourceHelper(context);
            DataContainerReference sourceContainer = helper.GetSourceContainer(Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);

            // A missing model container is reported as an error, while the missing entities
            // checked below only end the command quietly.
            if (sourceContainer == null)
            {
                throw new InvalidOperationException(Message.Format("Cannot find model container for {0}", Container.Name));
            }

            DataReference modelGuid = helper.GetEntity(sourceContainer, "MechanicalModel");

            if (modelGuid == null)
            {
                return;
            }

            int modelId = DataModelHelper.GetProperty<int>(context, modelGuid, "ModelId");

            //Do nothing if model is empty
            if (modelId == -1)
            {
                return;
            }

            DataReference simConnectionDataRef = helper.GetEntity(sourceContainer, "SimulationConnection");
            if (simConnectionDataRef == null)
            {
                return;
            }

            //Call clean on data transfers
            var transferReferences = ProjectSchematicHelper.GetDataReferencesByType(context, Container, "DataTransferProviderType");
            if (transferReferences != null)
            {
                // A single write lock covers all Clean calls, not one lock per transfer.
                using (context.ContainerWriteLock(Container))
                {
                    foreach (DataReference transferReference in transferReferences)
                    {
                        ICleanable dataTransfer = context.Project.Bind<ICleanable>(transferReference);
                        dataTransfer.Clean();
                    }
                }
            }

            SimulationConnection simConnection = Addin.GetSimulationConnectionObject(context, simConnectionDataRef);
            // Container is already a setup container, so UnregisterAllFiles uses it directly and
            // skips its redirect step.
            UnregisterAllFiles(context, Container);
            CleanSolution.UnregisterAllFiles(context, Container);

            // The batch-mode helper is disposed when this block ends, after the setup clean
            // returns.
            using (new ExternalProcessHandlers.StartAndInitializeSimulationBatchModeHelper(context, sourceContainer, true))
            {
                DataReference setupRef = helper.GetEntity(Container,
                    helper.GetSimulationSetupEntityType(Container));

                // The environment id read from the setup entity selects what the application
                // cleans.
                int envId = DataModelHelper.GetProperty<int>(context, setupRef, "EnvironmentId");
                using (new StateHelper.ModificationDueToDesignPointZeroOnlyDataChange(setupRef))
                {
                    simConnection.MechanicalApplicationApi.CleanSetup(envId);
                }
            }
            // This runs only after the batch-mode scope has closed.
            StateHelper.SignalRefreshedOnAllDownstreamMechanicalContainers(context, Container);
        }

        /// <summary>
        /// Unregister the setup transfer files
        /// </summary>
        public static void UnregisterAllFiles(IFullContext context, DataContainerReference container)
        {
            // Any other container type is redirected to the setup container of the same system. If
            // no system reference is found, the original container is kept and processing
            // continues with it.
            if (context.Project.GetContainerType(container) != "Melmedex.Simulation.Core.Addin:SimulationSetup")
            {
                DataReference sysRef =
                    ProjectHierarchyHelpers.GetSystemReferenceFromContainerReference(context, container);

                if (sysRef != null)
                {
                    container = ProjectHierarchyHelpers.GetDataContainerReferenceByContainerType(
                        "Melmedex.Simulation.Core.Addin:SimulationSetup",
                        context, sysRef);
                }

                // The container is null here only when the setup lookup for the system found
                // nothing.
                if (container == null)
                {
                    return;
                }
            }

            // These references are collected once and are used both for unregistering and for the
            // deletion loop.
            var dataRefs = ProjectSchematicHelper.GetDataReferencesByType(context, container,
                "SimulationSetupFile");

            DataObjectContainer setupTopLevelRef = (DataObjectContainer)context.Project.GetContainerObject
                (container,
                    SimulationStringConstants.szMagicKey);

            foreach (var dataRef in dataRefs)
            {
                DataReference fileRef = DataModelHelper.GetProperty<DataReference>(context, dataRef,
                    "TransferFile");

                if (fileRef != null)
                {
                    string location = DataModelHelper.GetProperty<string>(context, fileRef,
                        "Location");

                    // A file is unregistered and cleared only if its location is non-empty and
                    // exists on disk; otherwise its TransferFile link stays set.
                    if (!string.IsNullOrEmpty(location) && File.Exists(location))
                    {
                        //Unregister the file
                        UnregisterFileCommand.InvokeAndWait(context, fileRef, true, true);

                        DataModelHelper.SetProperty<DataReference>(context, dataRef, "TransferFile", null);
                    }
                }
            }

            //Clear transfer data maps
            var setup = DataTransferHelper.FindSetupLevelDataObject(context, container);
            // Items are removed from this copy so that dataRefs itself is not changed. Each pass
            // removes index 0, so with 3 references the loop runs exactly 3 times.
            List<DataReference> remainingDataRefs = new List<DataReference>(dataRefs);
            // If the top-level object is missing, no map entries are cleared and nothing is
            // deleted, but outputs are still reset below.
            if (setupTopLevelRef != null)
            {
                while (remainingDataRefs.Count != 0)
                {
                    var dataRef = remainingDataRefs[0];
                    SimulationSetupFile simSetup = DataModelHelper.TryBind<SimulationSetupFile>(context, dataRef);

                    using (context.ContainerWriteLock(container))
                    {
                        // Every map entry whose Data equals this setup file's reference is nulled,
                        // so no entry refers to the object deleted next.
                        foreach (string key in setup.transferDataMap.Keys)
                        {
                            if (setup.transferDataMap[key].Data == simSetup.GetDataReference())
                            {
                                setup.transferDataMap[key].Data = null;
                            }
                        }

                        // Deletion comes after the map is cleared, inside the same lock.
                        setupTopLevelRef.DeleteDataObject(simSetup);
                        remainingDataRefs.Remove(dataRef);
                    }
                }
            }

            using (context.ContainerWriteLock(container))
            {
                context.Project.SignalOutputsReset(container);
            }

            //Make sure that all the changes are sent downstream
            StateHelper.SignalOutputsGeneratedOnInternalTypes(context, container);
        }

        #endregion

        #region Validation

        /// <summary>
        /// Uses exact, case-sensitive equality on the container type string.
        /// </summary>
        public override void ValidateArguments(IFullContext context)
        {
            string type = context.Project.GetContainerType(Container);
            if (!type.Equals("Melmedex.Simulation.Core.Addin:SimulationSetup"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }
        #endregion
    }
}
