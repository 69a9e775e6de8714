using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Utilities;
using Melmedex.AQWA.Commands;

namespace Melmedex.AQWA.DataModel
{
    /// <summary>
    /// This is the GetModelProperties class definition.
    /// Accesses the properties of this object for viewing in the properties view.
    /// </summary>
    [Query(Exposure=Melmedex.Core.DataSpecs.ExposureLevel.ServiceProvider)]
    public partial class GetModelProperties : IQuery
    {
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// DataReference for the Model data entity.
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> PropertiesEntity;

        /// <summary>
        /// Get the DataReference for the Model properties entity
        /// </summary>
        public void Execute(IQueryContext context)
        {
            DataObjectContainer container = null;
            using (context.ContainerReadLock(Container))
            {
                container = context.Project.GetContainerObject(Container, AQWACommandsStringConstants.MagicKey) as DataObjectContainer;
           }

            if (container != null)
            {
                // The same single ModelDataObject that GetModelQuery returns is used here.
                var model = container.GetDataObjectsByType<ModelDataObject>().GetSingleItem();
                DataReference result = model.GetDataReference();
                // These assignments happen under the container lock, and they change the model on
                // every call to this query.
                string physicsType = CoreAddin.GetPhysicsTypeString(context, Container);
                string analysisType = CoreAddin.GetAnalysisTypeString(context, Container);
                using (context.ContainerReadLock(Container))
                {
                model.PhysicsType = physicsType;
                // The solver is always reported as AQWA, whatever the container holds.
                model.SolverType = "AQWA";
                model.AnalysisType = analysisType;
                }

                // PropertiesEntity is optional and stays unset when the container is missing, so
                // the properties view may get nothing back.
                PropertiesEntity.SetIfNotNull(result);
            }
        }
    }
}
