/*
 * Refreshes a SimulationEnhancedModel container by signalling it refreshed once the editor is
 * known not to be busy. If no remaining container still needs the batch-mode editor, the upstream
 * SimulationModel container is looked up and its editor's database is saved and the editor closed.
 * ValidateArguments rejects containers of any other type. Call and InvokeAndWait let another
 * command run the refresh and block until it ends.
 */
using System;
using System.Collections.ObjectModel;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// Refreshes the Section Data (enhanced model) cell: it takes its upstream section data anew and
    /// is signalled refreshed; the editor is saved and closed when no remaining container needs it.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationEnhancedModel", "Refresh")]
    [Command("RefreshEnhancedModel", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class RefreshEnhancedModel : CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, Default = null)]
        public ReadOnlyCollection<DataContainerReference> UpstreamContainersToRefresh;

        /// <summary>
        /// The default is true in both the attribute and the field initializer, so a command built
        /// directly in code also starts in batch mode.
        /// </summary>
        [Parameter(IsOptional = true, Default = true)]
        public bool IsBatchMode = true;

        [Parameter(IsOptional = true, Default = false)]
        public bool IsUpdateFromCADOnly;

        /// <summary>
        /// When this is null it is passed on unchanged to the shutdown check.
        /// </summary>
        [Parameter(IsOptional = true, Default = null)]
        public ReadOnlyCollection<DataContainerReference> RemainingContainers;

        public override void ExecuteCommand(IFullContext context)
        {
            // This check runs first, so a busy editor stops the refresh before the cell's state is
            // changed.
            Addin.ThrowBusyExceptionIfMechanicalEditorBusy(context, Container);
            StateSignaling.SignalRefreshed(context, Container);
            // The close decision is made against RemainingContainers, so an update that goes on to
            // further containers can keep the editor open for them.
            if (Addin.CanShutdownBatchModeMechanicalEditor(context, Container, RemainingContainers))
            {
                DataSourceHelper dataSourceHelper = new DataSourceHelper(context);
                var modelContainer = dataSourceHelper.GetSourceContainer(Container, "Melmedex.Simulation.Core.Addin:SimulationModel", false);
                // A cell with no upstream SimulationModel container yields null here, and the
                // editor close is skipped after the refresh has already been signalled.
                if (modelContainer != null)
                {
                    ExternalProcessHandlers.SaveDSDBAndCloseSimulationEditor(context, modelContainer);
                }
            }
        }

        public override void ValidateArguments(IFullContext context)
        {
            // The container type must match this type string exactly; any other type stops the
            // command with this message.
            if (!context.Project.GetContainerType(Container).Equals("Melmedex.Simulation.Core.Addin:SimulationEnhancedModel"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the expected type."));
            }
        }

        /// <summary>
        /// Runs the refresh from another command.
        /// </summary>
        public static void Call(IFullContext context, DataContainerReference container, ReadOnlyCollection<DataContainerReference> upstreamContainersToRefresh, bool isBatchMode, bool isUpdateFromCadOnly)
        {
            // Null is passed for RemainingContainers, so the close decision receives no list of
            // containers still to update.
            InvokeAndWait(context, container, upstreamContainersToRefresh, isBatchMode, isUpdateFromCadOnly, null);
        }

        /// <summary>
        /// Invokes the refresh and waits for it.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, ReadOnlyCollection<DataContainerReference> UpstreamContainersToRefresh,
            bool IsBatchMode, bool IsUpdateFromCADOnly, ReadOnlyCollection<DataContainerReference> RemainingContainers)
        {
            // Wait blocks until the asynchronously invoked command has run.
            context.InvokeAsync(new RefreshEnhancedModel
            {
                Container = Container, UpstreamContainersToRefresh = UpstreamContainersToRefresh, IsBatchMode = IsBatchMode,
                IsUpdateFromCADOnly = IsUpdateFromCADOnly, RemainingContainers = RemainingContainers
            }).Wait();
        }
    }
}
