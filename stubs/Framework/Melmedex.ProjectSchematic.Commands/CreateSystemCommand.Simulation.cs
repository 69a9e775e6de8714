// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    public partial class CreateSystemCommand
    {
        /// <summary>Creates the system sharing the given cells, placed by the position, and waits for it.</summary>
        public static DataReference InvokeAndWait(IProtectedContext context, DataReference Template, string Name, IEnumerable<DataReference> ComponentsToShare,
            List<TransferDataToNewComponentSpec> DataTransfers, string Notes, PositionType? Position, DataReference PositionTarget)
        {
            return InvokeAndWait(context, Template, Name, null, ComponentsToShare == null ? null : ComponentsToShare.ToList(), DataTransfers, Notes, Position, PositionTarget, default(ComponentConnectionMode));
        }
    }
}
