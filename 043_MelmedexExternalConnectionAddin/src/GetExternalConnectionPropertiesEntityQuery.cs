using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Utilities;

namespace Melmedex.ExternalConnectionAddin
{
    /// <summary>
    /// A Query to return a reference to the ExternalConnectionProperties entity
    /// </summary>
    [Query("GetExternalConnectionPropertiesEntity", Exposure = ExposureLevel.Internal),
     DataContainerMethodForJournaling(typeof(ExternalConnectionContainer), "GetExternalConnectionProperties")]
    public partial class GetExternalConnectionPropertiesEntityQuery : IQuery
    {
        /// <summary>
        /// Reference to a ExternalConnection container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        
        /// <summary>
        /// A reference to the requested data entity.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity;

        /// <summary>
        /// Execute the method.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // Declared outside the lock so the reference can be returned after the read lock is
            // released.
            DataReference dataRef = null;
            using (context.ContainerReadLock(Container))
                dataRef = context.Project.GetDataReferencesByType(Container, Constants.ExternalConnectionRefType).First();
            DataEntity.Set(dataRef);
        }
    }
}
