/*
 * Registers an internal ACT query that collects the "System" data references from the project's
 * static schematic container under a read lock, then returns only those whose name is not
 * "Schematic".
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Commands;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ACT.WorkBench.Queries
{
    [Query("GetAllSystems", Namespace = "ACT", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]

    public partial class GetAllSystemsQuery : IQuery
    {
        [Parameter(IsReturnValue = true)]
        public Output<IEnumerable<DataReference>> Systems;

        public void Execute(IQueryContext context)
        {
            var schematic = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            List<DataReference> list = new List<DataReference>();
            using (context.ContainerReadLock(schematic))
            {
                list.AddRange(context.Project.GetDataReferencesByType(schematic, "System"));
            }
            // Equals is case-sensitive, so only a reference named exactly "Schematic" is dropped;
            // the filter is lazy and runs over the local list each time the output is enumerated.
            var systems = list.Where(system => !system.Name.Equals("Schematic"));
            if (systems == null)
            {
                Systems.Set(new List<DataReference>());
                return;
            }
            Systems.Set(systems);
        }
    }
}
