/*
 * Works out the state a project cell shows for an IcePak container, and pairs it with a quick-help
 * id. Execute picks the container's setup data when the container is the setup type, and its
 * results data for any other type. A shared utility then reads the cell state from that data.
 * InvokeAndWait builds the query with a fresh output, runs it, blocks until it is done and then
 * reads that output.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Messaging;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ParameterManager;
using Melmedex.IceUtils;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.IcePak.Queries
{
    using Utilities = Melmedex.IceUtils.Utilities;
    /// <summary>
    /// GetIcePakCellState command will query the IcePak application to get the state
    /// so that project cell can update its state
    /// </summary>
    [Query(Name = "GetIcePakCellState", Exposure = ExposureLevel.Editor)]

    public class GetIcePakCellState: IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<ComponentState> State;

        #region IQuery Members
        /// <summary>
        /// Command execute method
        /// </summary>
        /// <param name="context">
        /// Workspace context
        /// </param>
        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            // State gets a new Output here because Execute writes the result only when State is
            // not null.
            GetIcePakCellState query = new GetIcePakCellState { Container = Container, State = new Output<ComponentState>() };
            // Wait blocks the calling thread, so the output is filled before Get reads it.
            context.InvokeAsync(query).Wait();
            return query.State.Get();
        }

        public void Execute(IQueryContext context)
        {
            // If no matching data reference is found, this default state is what gets reported.
            ComponentState icePakCellState = new ComponentState();
            string containerString = context.Project.GetContainerType(Container);
            // Only this exact type string takes the setup branch; every other container type looks
            // for results data instead.
            if (containerString == "Melmedex.IcePak.Core.Addin:SetupContainer")
            {
                var setup = Utilities.GetDataReferenceFromContainerByType("IcePakSetup", context, Container);
                if (setup != null)
                    icePakCellState.State = Utilities.GetIceCellState(context, setup);
            }
            else
            {
                var solution = Utilities.GetDataReferenceFromContainerByType("IcePakResults", context, Container);
                if (solution != null)
                    icePakCellState.State = Utilities.GetIceCellState(context, solution);
            }

            HelpIdHelper helpIdHelper = HelpIdHelper.Instance(Melmedex.IcePak.Core.Addin.ContainerInfo.SystemName);
            // State is optional, so a caller that passes none gets no result; the help id depends
            // on both the container and the chosen state.
            if (State != null)
                State.Set(new ComponentState(icePakCellState.State, helpIdHelper.GetQuickHelpId(Container, icePakCellState.State)));
        }

        #endregion
    }

}
