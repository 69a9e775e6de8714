using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Simulation.Core
{
    /// <summary>
    /// Query to return the reference to the container's PhysicsType data entity.
    /// </summary>
    [Query("GetPhysicsType", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Viewer, Namespace = "Mechanical")]
    public class GetPhysicsType : IQuery
    {
        /// <summary>
        /// Reference to the owning container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// A reference to the requested PhysicsType data entity.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        public void Execute(IQueryContext context)
        {
            using (context.ContainerReadLock(Container))
            {
                foreach (var reference in context.Project.GetDataReferencesByType(Container, "PhysicsType"))
                {
                    Output.SetIfNotNull(DataEntity, reference);
                    return;
                }
            }
            throw new System.ArgumentException(Melmedex.Core.Locale.Message.Format("{0} does not contain the required entity type {1}.", Container.Name, "PhysicsType"));
        }
    }
}
