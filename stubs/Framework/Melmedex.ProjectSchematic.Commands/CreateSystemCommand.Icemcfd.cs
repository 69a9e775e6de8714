// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    public partial class CreateSystemCommand
    {
        /// <summary>Creates the system and waits for it; its cells join those of the system it is created from as the schematic joins them (the mode is the automatic one).</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Template, string Name, DataReference RelativeTo, List<DataReference> ComponentsToShare,
            List<TransferDataToNewComponentSpec> DataTransfers, string Notes, PositionType? Position, DataReference PositionTarget, ComponentConnectionMode ConnectionMode)
        {
            var command = new CreateSystemCommand
            {
                Template = Template, Name = Name, RelativeTo = RelativeTo, ComponentsToShare = ComponentsToShare, DataTransfers = DataTransfers,
                Notes = Notes, Position = Position ?? default(PositionType), PositionTarget = PositionTarget, System = new Output<DataReference>()
            };
            context.InvokeAsync(command).Wait();
            return command.System.Get();
        }
    }
}
