// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    public static partial class ProjectSchematicHelper
    {
        /// <summary>The schematic cell that shows the container.</summary>
        public static DataReference GetProjectSchematicCell(IQueryContext context, DataContainerReference container)
        {
            var component = Schematic.ComponentsOf(context.Project, container).FirstOrDefault();
            return component == null ? null : component.GetDataReference();
        }
    }
}
