// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    public partial class GetComponentStateQuery
    {
        /// <summary>The state the schematic keeps for the cell; where it keeps none and the cell's sources were modified
        /// since it last took them up, the cell is to be refreshed (Refreshed, as 063's and 064's edits read it).</summary>
        private static ComponentState KeptState(IQueryContext context, ComponentEntity cell)
        {
            if (cell.State.State != ProjectSchematic.State.Unknown || cell.DataContainer == null ||
                GetModifiedUpstreamContainersQuery.InvokeAndWait(context, cell.DataContainer, null).Count == 0)
                return cell.State;
            return new ComponentState(ProjectSchematic.State.Refreshed, "");
        }
    }
}
