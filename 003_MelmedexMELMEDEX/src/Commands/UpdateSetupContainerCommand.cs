/*
 * Runs the setup update in batch mode. Execute finds the setup data reference by type inside the
 * given container and binds the setup. It then gets a batch connection and stops if that
 * connection is still alive. Next it backs up the container, lets the user interrupt, runs the
 * refresh and waits for it, and reads the component solve settings. Last, it passes the settings,
 * the setup and the update options to the connection's run call and reports the resulting update
 * state through the optional output.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.MELMEDEX.DataModel;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Update;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.MELMEDEX.Core;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.Solving.Updating.InformationProviders;
using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Core;
using Melmedex.JobManager.Data;

namespace Melmedex.MELMEDEX.Commands
{
    [CommandAttribute("UpdateSetup_", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.TearOff, Namespace = "MAPDL")]
    public partial class UpdateSetupContainerCommand : ICommand
    {
        DataContainerReference container;
        /// <summary>
        /// Reference to the owning container.
        /// </summary>
        [ParameterAttribute(IsOptional = true)]
        public DataContainerReference Container
        {
            get { return container; }
            set { container = value; }
        }

        ProjectSchematic.Update.UpdateOptions updateOptions;
        [ParameterAttribute(IsOptional = true, Default = null)]
        public ProjectSchematic.Update.UpdateOptions UpdateOptions
        {
            get { return updateOptions; }
            set { updateOptions = value; }
        }

        Output<ProjectSchematic.UpdateState> updateState;
        [ParameterAttribute(IsOptional = true, IsReturnValue = true)]
        public Output<ProjectSchematic.UpdateState> UpdateState
        {
            get { return updateState; }
            set { updateState = value; }
        }


        public void Execute(Melmedex.Core.Commands.IFullContext context)
        {
            // From here on, the local `container` is the setup's data reference and hides the
            // field of the same name. `Container` is still the command's container parameter.
            DataReference container = Addin.GetMelmedexDataReferenceFromContainerByType("MapdlSetup", Container);
            SetupDataObject setup= null;            
            // The setup is bound under a read lock on the container that owns it. The lock is
            // released before the connection lookup, which may take some time.
            using (context.ContainerReadLock(container.Container))
            {
                setup = context.Project.Bind<SetupDataObject>(container);
            }

            Connection connection = ConnectionHelper.RetrieveConnection(context, UIMode.Batch, ConnectionMode.Batch, true, setup);

            using(context.ContainerReadLock(container.Container))
            {
                // A live connection means the program is already open on this setup. The command
                // throws here, before the backup, the refresh or the run can change anything.
                if ((connection != null) && connection.IsAlive())
                {
                    throw new ApplicationBusyException(Message.Format("Please close Mechanical APDL to continue."));
                }
            }

            // The backup is taken before the refresh and the run, so it holds the container's
            // state from before the update.
            ContainerHelpers.Backup(context, Container);
            // Interruption is switched on only after the busy check and the backup, so only the
            // refresh and the run can be cancelled.
            context.ProgressMonitor.CanInterrupt = true;

            RefreshSetupInvoker.InvokeAndWait(context, Container);

            ComponentSolveSettingsEntity solveSettingsEntity = null;
            // This lock is taken on the command's container parameter, not on the setup
            // reference's container used in the locks above.
            using (context.ContainerReadLock(Container))
            {
                DataObjectContainer setupContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, Addin.MelmedexMagicKey);
                
                solveSettingsEntity = BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(context, setupContainer);
            }

            UpdateState result = connection.RunMELMEDEX(solveSettingsEntity, setup, updateOptions);
            Output.SetIfNotNull(UpdateState, result);

        }
    }
}
