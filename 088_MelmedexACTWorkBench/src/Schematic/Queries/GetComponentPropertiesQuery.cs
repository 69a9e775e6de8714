using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ACT.WorkBench.Schematic.Queries
{
    /// <summary>
    /// The component property data query of the workflow components (SchematicManager registers
    /// it with each task template): the entities whose properties the component shows, its
    /// ACTObject (CreateComponentCommand makes one a task container).
    /// </summary>
    [Query("GetComponentProperties", Namespace = "ACT", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class GetComponentPropertiesQuery : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsReturnValue = true)]
        public Output<DataReferenceSet> PropertiesEntities;

        public void Execute(IQueryContext context)
        {
            DataReferenceSet entities;
            using (context.ContainerReadLock(Container))
            {
                entities = context.Project.GetDataReferencesByType(Container, "ACTObject");
            }
            Melmedex.Core.Commands.Output.SetIfNotNull(PropertiesEntities, entities);
        }
    }
}
