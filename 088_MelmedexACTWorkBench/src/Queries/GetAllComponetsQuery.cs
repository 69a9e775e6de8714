/*
 * Registers an internal ACT query that reads every data reference of type "Component" from the
 * project's static schematic container and returns them as its single output.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.ProjectSchematic.Commands;
using System.Collections.Generic;

namespace Melmedex.ACT.WorkBench.Queries
{
    //Get All Components
    [Query("GetAllComponents", Namespace = "ACT", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public partial class GetAllComponetsQuery : IQuery
    {
        [Parameter(IsReturnValue = true)]
        public Output<IEnumerable<DataReference>> Components;

        public void Execute(IQueryContext context)
        {
            var schematic = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            List<DataReference> list = new List<DataReference>();
            // The read happens under the container's read lock, and AddRange copies the references
            // into a local list, so the returned list stays usable after the lock is released.
            using (context.ContainerReadLock(schematic))
            {
                list.AddRange(context.Project.GetDataReferencesByType(schematic, "Component"));
            }
            Components.Set(list);
        }
    }

}
