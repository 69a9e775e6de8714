using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ExternalModel.Core.Queries
{
    /// <summary>
    /// Query to return the reference to the container's ExternalDataOutput
    /// data entity.
    /// </summary>
    [Query("GetExternalModelOutput", Namespace = "ExternalModel", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    [DataContainerMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "GetExternalModelOutput")]
    public partial class GetExternalModelOutput : IQuery
    {
        /// <summary>
        /// Reference to the owning container.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// A reference to the requested ExternalLoadData data entity.
        /// </summary>
        [Parameter(IsReturnValue = true, EntityType = "ExternalModelOutput")]
        public Output<DataReference> Output;

        /// <summary>
        /// Returns the first ExternalModelOutput found in the container and throws if there is
        /// none.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // Only the first match is used; any further ExternalModelOutput entities in the
            // container are ignored.
            foreach (DataReference dataReference in ProjectSchematicHelper.GetDataReferencesByType(context, Container, ("ExternalModelOutput")))
            {
                Output.Set(dataReference);
                return;
            }
            // Reached only when the container holds no entity of this type; an empty result is
            // reported as an argument error.
            throw new ArgumentException(Melmedex.Core.Locale.Message.Format("{0} does not contain the required entity type {1}.", Container.Name, "ExternalModelOutput"));
        }
    }
}
