// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>Duplicates a system as a new one whose cells are the listed cells of the original, shared.</summary>
    [Command("CopySystem", Namespace = "Schematic")]
    public partial class CopySystemCommand : ICommand
    {
        [Parameter] public DataReference System;
        [Parameter(IsOptional = true)] public List<DataReference> ComponentsToShare;
        [Parameter(IsOptional = true)] public PositionType Position;
        [Parameter(IsOptional = true)] public DataReference PositionTarget;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataReference> NewSystem;

        public void Execute(IFullContext context)
        {
            SystemEntity source = context.Project.Bind<SystemEntity>(System);
            DataObjectContainer schematic = Schematic.StaticContainer(context.Project);
            int count = schematic.GetDataObjectsByType<SystemEntity>().Count();
            var copy = new SystemEntity(string.IsNullOrEmpty(Name) ? "Copy of " + source.BaseName : Name, "SYS-" + count, schematic);
            foreach (DataReference shared in ComponentsToShare ?? new List<DataReference>())
            {
                ComponentEntity cell = context.Project.Bind<ComponentEntity>(shared);
                copy.ContainsContainers.Add(cell.DataContainer);
                new ComponentEntity(cell.BaseName, cell.DataContainer, schematic) { System = copy.GetDataReference(), Template = cell.Template };
            }
            Output.SetIfNotNull(NewSystem, copy.GetDataReference());
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference System, List<DataReference> ComponentsToShare, PositionType Position, DataReference PositionTarget)
        {
            return context.InvokeAsync(new CopySystemCommand { System = System, ComponentsToShare = ComponentsToShare, Position = Position, PositionTarget = PositionTarget });
        }
    }
}
