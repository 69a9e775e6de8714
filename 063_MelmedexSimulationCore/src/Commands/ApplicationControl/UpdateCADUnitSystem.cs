/*
 * Copies the CAD unit system reported by the Mechanical application onto the model's
 * PrototypeUnitSystem property. Execute first checks that geometry is attached. Then, inside one
 * progress scope, it makes sure the editor is not busy, opens the Mechanical database, reads the
 * unit system for the model id and writes it under a container write lock. The editor is saved and
 * closed afterwards when batch-mode shutdown is allowed. On failure it is saved and closed when it
 * is in terminable batch mode, and then the exception is rethrown.
 */
using System;
using System.Threading;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;


namespace Melmedex.Simulation.Core.Commands.ApplicationControl
{
    [Command("UpdateCADUnitSystem",
       Exposure = ExposureLevel.Journaling,
       Namespace = "Mechanical"
   )]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationModel", "UpdateCADUnitSystem")]
    public class UpdateCADUnitSystem : ICommand
    {
        /// <summary>
        /// Container of the simulation model, used to find the SimulationConnection and
        /// MechanicalModel entities and to scope the busy, progress and shutdown checks.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            // Runs before the progress scope is created, so missing geometry fails without
            // starting the editor or showing progress.
            ValidateIsReadyForCADUnitsUpdate(context, Container);

            using (ProgressHelper progressWrapper = new ProgressHelper(context.ProgressMonitor, false, Container))
            {
                try
                {
                    Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);
                    DataSourceHelper helper = new DataSourceHelper(context);
                    DataReference simulationConnectionReference = helper.GetEntity(Container, "SimulationConnection");
                    SimulationConnection simulationConnection = Addin.GetSimulationConnectionObject(context, simulationConnectionReference);
                    // The three later updates of 0.25, 0.5 and 0.25 add up to the 1.0 total given
                    // here.
                    progressWrapper.BeginTask(string.Empty, string.Empty, 1.0);
                    progressWrapper.UpdateTask(string.Empty, Message.Format("Opening Mechanical DataBase"), 0.25);
                    // The database is opened before GetCADUnitSystem is asked for the unit system
                    // below.
                    ExternalProcessHandlers.StartSimulationAndOpenDatabase(context, Container, true);
                    progressWrapper.UpdateTask(string.Empty, Message.Format("Reading CAD Unit System"), 0.5);

                    DataReference mechanicalSystemReference = helper.GetEntity(Container, "MechanicalModel");
                    int mechanicalModelId = DataModelHelper.GetProperty<int>(context, mechanicalSystemReference, "ModelId");
                    string cadName = simulationConnection.MechanicalApplicationApi.GetCADUnitSystem(mechanicalModelId);

                    // The lock is taken on the MechanicalModel's own container, the one being
                    // written, and is released before the editor is closed.
                    using (context.ContainerWriteLock(mechanicalSystemReference.Container))
                    {
                        ModelLevelDataObject modelLevelDataObject = context.Project.Bind<ModelLevelDataObject>(mechanicalSystemReference);
                        modelLevelDataObject.PrototypeUnitSystem = cadName;
                    }

                    progressWrapper.UpdateTask(string.Empty, Message.Format("Closing Mechanical Database"), 0.25);

                    // The editor is closed only when batch-mode shutdown is permitted; otherwise
                    // it is left running.
                    if (Addin.CanShutdownBatchModeMechanicalEditor(context, Container))
                    {
                        ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, Container);
                    }
                    // Blocks the calling thread for two seconds before the progress scope is
                    // disposed.
                    Thread.Sleep(2000);
                }
                catch (Exception)
                {
                    // The failure path uses a different check than the success path to decide
                    // whether to save and close the editor.
                    if (Addin.IsMechanicalEditorInTerminableBatchMode(context, Container))
                    {
                        ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, Container);
                    }
                    // A bare throw rethrows the caught exception with its original stack trace.
                    throw;
                }
            }
        }
        
        private static void ValidateIsReadyForCADUnitsUpdate(IFullContext context, DataContainerReference container)
        {
            DataReference systemAnchor = ProjectHierarchyHelpers.GetSystemForContainer(context, container);

            if (!Addin.IsGeometryAttached(context, systemAnchor))
            {
                string errorMessage = Message.Format("Geometry must be attached to complete this operation.");
                // Error-type message with critical visibility and no call stack, attached to the
                // container that failed validation.
                UserReadableFailureException exception = new UserReadableFailureException(errorMessage).SetDataContainerReference(container).SetMessageType(MessageType.Error).OverrideVisibility(MessageType.Critical).SetIncludeCallStack(false);
                throw exception;
            }
        }
    }
}
