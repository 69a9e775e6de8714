// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    public partial class CopySystemCommand
    {
        /// <summary>The name the schematic shows for the new system (empty: "Copy of " and the original's).</summary>
        [Parameter(IsOptional = true)] public string Name;

        /// <summary>Copies the system and waits for it; returns the new system.</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference System, IEnumerable<DataReference> ComponentsToShare, PositionType Position, DataReference PositionTarget, string Name)
        {
            var command = new CopySystemCommand
            {
                System = System, ComponentsToShare = ComponentsToShare == null ? null : ComponentsToShare.ToList(), Position = Position,
                PositionTarget = PositionTarget, Name = Name, NewSystem = new Output<DataReference>()
            };
            context.InvokeAsync(command).Wait();
            return command.NewSystem.Get();
        }
    }
}
