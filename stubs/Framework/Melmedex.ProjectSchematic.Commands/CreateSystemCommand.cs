// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>
    /// Creates a system from a template next to another; the listed cells of the other system are shared,
    /// that is the new system holds their containers too.
    /// </summary>
    [Command("CreateSystem", Namespace = "Schematic")]
    public partial class CreateSystemCommand : ICommand
    {
        [Parameter] public DataReference Template;
        [Parameter(IsOptional = true)] public string Name;
        [Parameter(IsOptional = true)] public DataReference RelativeTo;
        [Parameter(IsOptional = true)] public List<DataReference> ComponentsToShare;
        [Parameter(IsOptional = true)] public List<TransferDataToNewComponentSpec> DataTransfers;
        [Parameter(IsOptional = true)] public string Notes;
        [Parameter(IsOptional = true)] public PositionType Position;
        [Parameter(IsOptional = true)] public DataReference PositionTarget;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataReference> System;

        public void Execute(IFullContext context)
        {
            DataReference created = CreateSystemFromTemplateCommand.InvokeAndWait(context, Template, Name);
            SystemEntity system = context.Project.Bind<SystemEntity>(created);
            foreach (DataReference shared in ComponentsToShare ?? new List<DataReference>())
                system.ContainsContainers.Add(context.Project.Bind<ComponentEntity>(shared).DataContainer);
            Output.SetIfNotNull(System, created);
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Template, string Name, DataReference RelativeTo,
            List<DataReference> ComponentsToShare, List<TransferDataToNewComponentSpec> DataTransfers, string Notes, PositionType Position, DataReference PositionTarget)
        {
            return context.InvokeAsync(new CreateSystemCommand
            {
                Template = Template, Name = Name, RelativeTo = RelativeTo, ComponentsToShare = ComponentsToShare,
                DataTransfers = DataTransfers, Notes = Notes, Position = Position, PositionTarget = PositionTarget
            });
        }
    }
}
