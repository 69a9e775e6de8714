// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    public partial class CopySystemCommand
    {
        /// <summary>Copies the system in the session's context and gives the copy.</summary>
        public static DataReference InvokeAndWait(DataReference System, List<DataReference> ComponentsToShare, PositionType Position, DataReference PositionTarget, object PositionInfo)
        {
            var command = new CopySystemCommand { System = System, ComponentsToShare = ComponentsToShare, Position = Position, PositionTarget = PositionTarget, NewSystem = new Output<DataReference>() };
            CurrentContext.AsCommandContext.InvokeAsync(command).Wait();
            return command.NewSystem.Get();
        }
    }
}
