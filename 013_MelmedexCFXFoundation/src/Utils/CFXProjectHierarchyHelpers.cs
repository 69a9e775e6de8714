using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;


namespace Melmedex.CFX.Foundation.Utils
{
    class CFXProjectHierarchyHelpers  : ProjectHierarchyHelper
    {
        /// <summary>
        /// Helpful method to determine whether an upstream container has a coupling relationship
        /// with any clients.
        /// </summary>
        internal static bool ContainerHasOneOrMoreCouplingClients(IQueryContext context, DataContainerReference container)
        {
            return Melmedex.ProjectSchematic.Queries.GetCoupledClientContainersQuery.InvokeAndWait(context, container).Count > 0;
        }
    }
}
