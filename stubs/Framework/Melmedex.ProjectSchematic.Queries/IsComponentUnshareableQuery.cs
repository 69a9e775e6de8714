// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>Whether a cell can't be shared with another system: a cell already shared by several systems can't be shared again.</summary>
    public static partial class IsComponentUnshareableQuery
    {
        public static bool InvokeAndWait(IQueryContext context, DataReference component)
        {
            ComponentEntity cell = context.Project.Bind<ComponentEntity>(component);
            return Schematic.ComponentsOf(context.Project, cell.DataContainer).Count() > 1;
        }
    }
}
