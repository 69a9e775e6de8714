/*
 * Collects every MechanicalSystemType reference of a container into a set and returns it through
 * an output parameter. Unlike GetMechanicalSystemType, an empty container is not an error: the
 * result is then an empty set.
 */
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Meshing.Core.Queries
{
    /// <summary>
    /// The system type entities (MechanicalSystemType) of the Mesh cell's container.
    /// </summary>
    [Query("GetSystemType", Namespace = "Meshing", Exposure = ExposureLevel.Internal)]
    public class GetSystemType : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsReturnValue = true)]
        public Output<DataReferenceSet> PropertiesEntities;

        public void Execute(IQueryContext context)
        {
            var set = new DataReferenceSet();
            using (context.ContainerReadLock(Container))
            {
                // The references are copied into the local set while the read lock is held.
                set.AddRange(context.Project.GetDataReferencesByType(Container, "MechanicalSystemType"));
            }
            // Set after the lock is released, since the set no longer depends on the container.
            PropertiesEntities.Set(set);
        }

        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            return GetSystemTypeInvoker.InvokeAndWait(context, Container);
        }
    }
}
