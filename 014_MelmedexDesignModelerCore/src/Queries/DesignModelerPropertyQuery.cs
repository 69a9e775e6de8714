using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.DesignModeler.Core.Queries
{
    /// <summary>
    /// Internal PropertyQuery for DesignModeler Addin
    /// </summary>
    [Query("DesignModelerPropertyQuery", Exposure = ExposureLevel.Hidden, Namespace = "DesignModeler")]
    [DataContainerMethodForJournaling("Melmedex.DesignModeler.Core.Addin:Geometry", "GetGeometryProperties")]
    public partial class DesignModelerPropertyQuery : IQuery
    {
        #region Parameters

        /// <summary>
        /// The Geometry Container data reference
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Reference to DataEntity managing geometry properties
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> PropertiesEntity;

        #endregion

        #region Runner Method

        /// <summary>
        /// Return a reference to DataEntity managing property settings of Geometry Container.
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IQueryContext context)
        {
            DataReference result = null;
            // The lookup asks the container for its "Geometry" entity, and that entity is the one
            // holding the property settings returned here.
            result = Addin.GetDataReferenceFromContainer(context, Container, "Geometry");

            // When no entity is found the output is left unset rather than given null, so callers
            // see no return value instead of a null reference.
            if (result != null)
            {
                // Only a non-null reference reaches the output, so a set value always names a real
                // entity.
                PropertiesEntity.Set(result);
            }
        }
        #endregion
    }
}
