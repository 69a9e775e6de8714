// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Couples a client container to a coupling system's container: the client's cells take the server as a
    /// coupling source (what GetCoupledServerContainer and GetCoupledClientContainers read, DeleteContainerCoupling removes),
    /// and are told their sources changed.</summary>
    public static class CreateContainerCouplingCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference container, DataContainerReference couplingServerContainer)
        {
            foreach (ComponentEntity cell in Schematic.ComponentsOf(context.Project, container))
            {
                List<DataContainerReference> sources;
                if (!cell.Sources.TryGetValue(GetCoupledClientContainersQuery.CouplingDataType, out sources))
                    cell.Sources[GetCoupledClientContainersQuery.CouplingDataType] = sources = new List<DataContainerReference>();
                if (sources.Contains(couplingServerContainer)) continue;
                sources.Add(couplingServerContainer);
                Schematic.SignalSourcesChanged(context, cell);
            }
        }
    }
}
