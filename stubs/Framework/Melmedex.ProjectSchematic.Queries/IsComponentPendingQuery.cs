// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>Whether the component waits on an update running elsewhere (its state is Pending).</summary>
    public static class IsComponentPendingQuery
    {
        public static bool InvokeAndWait(IQueryContext context, DataReference component)
        {
            ComponentState state = GetComponentStateQuery.InvokeAndWait(context, component);
            return state != null && state.State == State.Pending;
        }
    }
}
