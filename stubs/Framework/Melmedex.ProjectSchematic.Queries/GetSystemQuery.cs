// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>The system of that name (its entity's name, as system properties carry it), or null.</summary>
    public static partial class GetSystemQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, string name)
        {
            SystemEntity system = Schematic.StaticContainer(context.Project).GetDataObjectsByType<SystemEntity>().FirstOrDefault(s => s.Name == name);
            return system == null ? null : system.GetDataReference();
        }
    }
}
