// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Couples a container to a coupling system: the coupling system's cells take the container's cell as a source.</summary>
    public static class CreateContainerCouplingCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference container, DataContainerReference couplingServerContainer)
        {
            DataReference source = GetComponentsForContainerQuery.InvokeAndWait(context, container).FirstOrDefault();
            if (source == null) return;
            foreach (DataReference target in GetComponentsForContainerQuery.InvokeAndWait(context, couplingServerContainer))
                AddSourceToComponentCommand.InvokeAndWait(context, source, target);
        }
    }
}
