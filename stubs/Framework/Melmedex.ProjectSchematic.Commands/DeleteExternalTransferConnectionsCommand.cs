// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Removes the links by which a cell takes data from cells of other systems.</summary>
    public static class DeleteExternalTransferConnectionsCommand
    {
        public static void InvokeAndWait(DataContainerReference container)
        {
            IFullContext context = CurrentContext.AsCommandContext;
            var objects = Schematic.StaticContainer(context.Project);
            var systems = objects.GetDataObjectsByType<SystemEntity>().ToList();
            SystemEntity own = systems.FirstOrDefault(s => s.ContainsContainers.Contains(container));
            foreach (ComponentEntity component in objects.GetDataObjectsByType<ComponentEntity>().Where(c => c.DataContainer == container && c.Sources != null))
                foreach (var sources in component.Sources.Values)
                    sources.RemoveAll(source => own == null || !own.ContainsContainers.Contains(source));
        }
    }
}
