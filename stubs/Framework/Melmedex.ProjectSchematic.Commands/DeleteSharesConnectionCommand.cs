// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>
    /// Ends the sharing of a cell between systems: its container stays in the first system that holds it and
    /// leaves the others (the stand-in gives those systems no copy of the cell's data).
    /// </summary>
    [Command("DeleteSharesConnection", Namespace = "Schematic")]
    public partial class DeleteSharesConnectionCommand : ICommand
    {
        [Parameter] public DataReference Component;
        [Parameter(IsOptional = true)] public DataReference TargetSystem;

        public void Execute(IFullContext context)
        {
            ComponentEntity cell = context.Project.Bind<ComponentEntity>(Component);
            var systems = Schematic.StaticContainer(context.Project).GetDataObjectsByType<SystemEntity>()
                .Where(s => s.ContainsContainers.Contains(cell.DataContainer)).ToList();
            SystemEntity keeper = TargetSystem != null ? systems.FirstOrDefault(s => s.GetDataReference() == TargetSystem) ?? systems.FirstOrDefault() : systems.FirstOrDefault();
            foreach (SystemEntity system in systems)
            {
                if (system != keeper) system.ContainsContainers.Remove(cell.DataContainer);
            }
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Component, DataReference TargetSystem)
        {
            context.InvokeAsync(new DeleteSharesConnectionCommand { Component = Component, TargetSystem = TargetSystem }).Wait();
        }
    }
}
