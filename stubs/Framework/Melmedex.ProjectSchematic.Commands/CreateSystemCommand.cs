// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Commands
{
    /// <summary>
    /// Creates a system from a template; the listed cells of another system are shared, that is the
    /// new system holds their containers too.
    /// </summary>
    [Command("CreateSystem", Namespace = "Schematic")]
    public partial class CreateSystemCommand : ICommand
    {
        [Parameter] public DataReference Template;
        [Parameter(IsOptional = true)] public string Name;
        [Parameter(IsOptional = true)] public DataReference RelativeTo;
        [Parameter(IsOptional = true)] public List<DataReference> ComponentsToShare;
        [Parameter(IsOptional = true)] public object DataTransfers;
        [Parameter(IsOptional = true)] public string Notes;
        [Parameter(IsOptional = true)] public object Position;
        [Parameter(IsOptional = true)] public DataReference PositionTarget;
        [Parameter(IsOptional = true)] public ComponentConnectionMode ConnectionMode;
        [Parameter(IsOptional = true, IsReturnValue = true)] public Output<DataReference> System;

        public void Execute(IFullContext context)
        {
            if (Template == null) throw new CommandArgumentException("CreateSystem needs a template.");
            DataReference created = CreateSystemFromTemplateCommand.InvokeAndWait(context, Template, Name);
            SystemEntity system = context.Project.Bind<SystemEntity>(created);
            foreach (DataReference shared in ComponentsToShare ?? new List<DataReference>())
                system.ContainsContainers.Add(context.Project.Bind<ComponentEntity>(shared).DataContainer);
            Output.SetIfNotNull(System, created);
        }

        public static DataReference InvokeAndWait(IFullContext context, DataReference Template, string Name, DataReference RelativeTo, List<DataReference> ComponentsToShare,
            object DataTransfers, string Notes, object Position, DataReference PositionTarget, ComponentConnectionMode ConnectionMode)
        {
            var command = new CreateSystemCommand
            {
                Template = Template, Name = Name, RelativeTo = RelativeTo, ComponentsToShare = ComponentsToShare, DataTransfers = DataTransfers,
                Notes = Notes, Position = Position, PositionTarget = PositionTarget, ConnectionMode = ConnectionMode, System = new Output<DataReference>()
            };
            context.InvokeAsync(command).Wait();
            return command.System.Get();
        }
    }
}
