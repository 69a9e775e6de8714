// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>The system whose own directory has that name, or null.</summary>
    public static partial class GetSystemForUniqueSystemDirectoryNameQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, string directoryName)
        {
            SystemEntity system = Schematic.StaticContainer(context.Project).GetDataObjectsByType<SystemEntity>().FirstOrDefault(s => s.DirectoryName == directoryName);
            return system == null ? null : system.GetDataReference();
        }
    }
}
