// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.ObjectModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>The invoker of GetCoupledClientContainersQuery.</summary>
    public static class GetCoupledClientContainersInvoker
    {
        public static ReadOnlyCollection<DataContainerReference> InvokeAndWait(IQueryContext context, DataContainerReference container)
        {
            return GetCoupledClientContainersQuery.InvokeAndWait(context, container);
        }
    }
}
