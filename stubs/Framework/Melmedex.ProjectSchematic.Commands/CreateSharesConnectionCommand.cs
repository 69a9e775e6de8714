// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>
    /// Makes a cell share the cell of another system: the cell then stands for the other cell's container,
    /// which its system holds too, and shares its data from the other cell.
    /// </summary>
    [Command("CreateSharesConnection", Namespace = "Schematic")]
    public partial class CreateSharesConnectionCommand : ICommand
    {
        [Parameter] public DataReference Component;
        [Parameter] public DataReference System;
        [Parameter] public DataReference SharedComponent;
        [Parameter] public DataReference SharedSystem;

        public void Execute(IFullContext context)
        {
            ComponentEntity cell = context.Project.Bind<ComponentEntity>(Component);
            ComponentEntity shared = context.Project.Bind<ComponentEntity>(SharedComponent);
            SystemEntity system = context.Project.Bind<SystemEntity>(System);
            system.ContainsContainers.Remove(cell.DataContainer);
            cell.DataContainer = shared.DataContainer;
            cell.DataSharedFrom = SharedComponent;
            if (!system.ContainsContainers.Contains(shared.DataContainer)) system.ContainsContainers.Add(shared.DataContainer);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference Component, DataReference System, DataReference SharedComponent, DataReference SharedSystem)
        {
            context.InvokeAsync(new CreateSharesConnectionCommand { Component = Component, System = System, SharedComponent = SharedComponent, SharedSystem = SharedSystem }).Wait();
        }
    }
}
