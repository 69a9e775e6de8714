using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Simulation.Core.DataModel;
using Melmedex.Utilities;

namespace Melmedex.Simulation.Core.Queries
{
    /// <summary>
    /// Command that determines whether the apdl file generation is going to use a Pending solve
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.Simulation.Core.Addin:SimulationSolution", "WillUsePendingQuery")]
    [Query("WillUsePendingQuery", Namespace = "Mechanical")]
    public partial class WillUsePendingQuery : IQuery
    {
        /// <summary>
        /// The query to use for accessing the container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The query to use for accessing the container.
        /// </summary>
        [Parameter]
        public Output<bool> WillBePending;

        /// <summary>
        /// The executor of the command.
        /// This method can be invoked multiple time. 
        /// Every invocation is independent from any other. 
        /// All arguments have been set to the specified values. 
        /// The output variables in this command can be set within this method. 
        /// Output values do not to be set; the default value is assigned to anything that is not assigned. 
        /// </summary>
        /// <param name="context">The command context that asked for execution.</param>
        public void Execute(IQueryContext context)
        {
            // Start as false so each run leaves a defined result even when neither check below
            // sets it.
            WillBePending.Set(false);
            SimulationSolutionSettingsEntity data;
            // Only finding and binding the settings needs the read lock; the handler checks after
            // the block run unlocked.
            using (context.ContainerReadLock(Container))
            {
                // Only the first settings entry of the container is used.
                DataReference reference = ListOperations.First<DataReference>(context.Project.GetDataReferencesByType(Container, "SimulationSolutionSettings"));
                data = context.Project.Bind<SimulationSolutionSettingsEntity>(reference);
            }

            // The solution's own solve process setting wins over the default handler; an empty or
            // null setting is skipped rather than passed on.
            if (!string.IsNullOrEmpty(data.SolveProcessSetting) &&
                Addin.StaticHelper.SolveHandlers.CanUseRemoteSolveManager(data.SolveProcessSetting))
            {
                WillBePending.Set(true);
                return;
            }

            // Fallback: with no setting of its own, or one the remote manager cannot take, the
            // solution uses the default handler, so that handler decides the result.
            if(Addin.StaticHelper.SolveHandlers.CanUseRemoteSolveManager(Addin.StaticHelper.SolveHandlers.DefaultSolveHandlerName))
            {
                WillBePending.Set(true);
                return;
            }
        }
    }
}
