// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic;

namespace Melmedex.ProjectSchematic.Queries
{
    /// <summary>The systems of the project's schematic.</summary>
    public static partial class GetAllSystemsQuery
    {
        public static List<DataReference> InvokeAndWait()
        {
            var project = CurrentContext.AsQueryContext.Project;
            return Schematic.StaticContainer(project).GetDataObjectsByType<SystemEntity>().Select(s => s.GetDataReference()).ToList();
        }
    }
}
