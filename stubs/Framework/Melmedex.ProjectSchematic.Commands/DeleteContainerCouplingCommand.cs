// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Ends the coupling of a client container to a server container: the server stops being a source of
    /// the client's cells, which are told their sources changed.</summary>
    public static partial class DeleteContainerCouplingCommand
    {
        public static void InvokeAndWait(DataContainerReference client, DataContainerReference server)
        {
            InvokeAndWait(CurrentContext.AsCommandContext, client, server);
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference client, DataContainerReference server)
        {
            foreach (ComponentEntity cell in Schematic.ComponentsOf(context.Project, client))
            {
                bool removed = false;
                foreach (List<DataContainerReference> sources in cell.Sources.Values)
                    removed |= sources.Remove(server);
                if (removed) Schematic.SignalSourcesChanged(context, cell);
            }
        }
    }
}
