using System;

using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Addins.Infrastructure;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Simulation.Core.Commands
{
    /// <summary>
    /// <para>Opens the Mechanical editor and attaches geometry.</para>
    /// </summary>
    /// 
    /// <example>
    /// <para>
    /// To edit the solution component with default optional parameter values.
    /// </para>
    /// <code>
    ///   solution.Edit()
    /// </code>
    /// <para>
    /// Or by specifying optional parameter values:
    /// </para>
    /// <code>
    ///   solution.Edit(Interactive=True)
    /// </code>
    /// </example>
    [Command("EditSolution", Namespace = "Mechanical", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "Edit")]
    public class EditSolution : CommandHelper
    {
        /// <summary>
        /// DataContainerReference for the solution component to open.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Specify if Mechanical will open in interactive mode.  The default value is true.
        /// </summary>
        [Parameter(Default = true, IsOptional = true)]
        public bool Interactive;
        /// <summary>
        /// Specify if Mechanical will open in hidden mode.  The default value is false.
        /// </summary>
        [Parameter(Default = false, IsOptional = true)]
        public bool Hidden;
        /// <summary>
        /// Specify if Mechanical will open in read-only mode.  The default value is false.
        /// </summary>
        [Parameter(Default = false, IsOptional = true)]
        public bool StartAsReadOnly;

        #region CommandHelper Methods

        /// <inheritdoc />
        public override void ExecuteCommand(IFullContext context)
        {
            // Runs before the try, so a failure here propagates without closing any editor.
            Addin.UpdateParentContextForJournal(context, Container);
            try
            {
                // The application manager path is taken only when interactive and a manager
                // exists; otherwise the command falls back to the direct start below, which also
                // passes StartAsReadOnly.
                if (Interactive && Addin.StaticHelper.ApplicationManager != null)
                {
                    // starts the Mechanical in interactive mode through the application manager
                    MechanicalApplicationSettings applicationSettings =
                        new MechanicalApplicationSettings(!Interactive,
                                                          Hidden,
                                                          false,
                                                          null,
                                                          null,
                                                          null);
                    // Since this branch requires Interactive, the first settings argument,
                    // !Interactive, is always false here.
                    ExternalProcessHandlers.StartAndInitializeSimulationViaApplicationManager(context,
                                                                                              Container,
                                                                                              applicationSettings);
                }
                else
                {
                    // start the Mechanical in CLI mode, and we set up the MAPI connection.
                    ExternalProcessHandlers.StartAndInitializeSimulation(context,
                                                                         Container,
                                                                         !Interactive,
                                                                         false,
                                                                         Hidden,
                                                                         StartAsReadOnly,
                                                                         false
                                                                         /*isBwFmu*/);
                }
            }
            catch (Melmedex.Core.Commands.ApplicationBusyException)
            {
                // consume it
            }
            catch (Exception)
            {
                DataSourceHelper queryHelper = new DataSourceHelper(context);
                var mechanicalModel = queryHelper.GetEntity(Container, "MechanicalModel");
                // Only failures other than a busy application reach here; the editor is closed
                // before the exception is rethrown, so a half-started session does not stay open.
                ExternalProcessHandlers.CloseSimulationEditor((IProtectedContext)context, mechanicalModel.Container);
                throw;
            }

            // This refresh runs only if startup did not throw anything but a busy exception, which
            // the first catch swallows, so a busy start still continues to refresh and view
            // results.
            try
            {
                Addin.ForceRefreshIfNotPreviouslyConsumed(context, Container);
            }
            catch (Melmedex.Core.Commands.ApplicationBusyException)
            {
                // consume it
            }
            // Results are shown even when the refresh was skipped because the application was
            // busy.
            ViewResults(context, Container);
        }

        /// <inheritdoc />
        public override void ValidateArguments(IFullContext context)
        {
            //Verify Container type
            String containerType = context.Project.GetContainerType(Container);
            // Equals is an exact, case-sensitive match; a null type from GetContainerType would
            // throw here instead of producing the message below.
            if (!containerType.Equals("Melmedex.Simulation.Core.Addin:SimulationSolution"))
            {
                throw new InvalidOperationException(Message.Format("Invalid Parameter Argument: The container type does not match the " +
                    "expected type."));
            }
        }
        #endregion

        /// <summary>
        /// Build the command parameters from the resultContainer, and invoke 'ViewResults' command.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="resultContainer"></param>
        private void ViewResults(IFullContext context, DataContainerReference resultContainer)
        {
            DataSourceHelper queryHelper = new DataSourceHelper(context);

            var mechanicalModel = queryHelper.GetEntity(resultContainer,
                "MechanicalModel");

            // The connection hangs off the model's container, not the solution's, so the model
            // must be resolved first.
            var connection = queryHelper.GetEntity(mechanicalModel.Container, 
                "SimulationConnection");

            // The entity type for the results depends on the solution container, so it is looked
            // up rather than fixed.
            var results = queryHelper.GetEntity(resultContainer,
                queryHelper.GetSimulationSolutionEntityType(resultContainer));

            SimulationConnection _connection = Addin.GetSimulationConnectionObject((IQueryContext)context, connection);
            // Results are pushed only when a connection exists and its UI is running; a background
            // session without UI skips both viewing and activation.
            if (null != _connection && _connection.IsRunningUI())
            {
                // Get the result ID
                int resultId = DataModelHelper.GetProperty<int>((IQueryContext)context, results, "ResultId");
                try
                {
                    // A busy application skips showing results but still allows the activation
                    // step below.
                    _connection.MechanicalApplicationApi.ViewResults(resultId);
                }
                catch (Melmedex.Core.Commands.ApplicationBusyException)
                {
                    // consume it
                }
                if(!Hidden)
                {
                    // Activation is skipped for hidden sessions; in a non-interactive session it
                    // is called with true.
                    _connection.MechanicalApplicationApi.ActivateWB(!Interactive);
                }
            }
        }
    }
}
