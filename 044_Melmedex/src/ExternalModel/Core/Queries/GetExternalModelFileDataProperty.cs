using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.ExternalModel.Core.Queries
{
    /// <summary>
    /// Query to return the reference to the container's ExternalLoadFileDataProperty
    /// data entity.
    /// </summary>
    [Query("GetExternalModelFileDataProperty", Namespace = "ExternalModel", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Hidden)]
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalModelSetup", "ExternalModelFileData", "GetDataProperty")]
    public partial class GetExternalModelFileDataProperty : IQuery
    {
        /// <summary>
        /// Reference to the FileData.
        /// </summary>
        [Parameter]
        public DataReference FileData;

        /// <summary>
        /// A reference to the requested ExternalLoadFileData data entity.
        /// </summary>
        [Parameter(IsReturnValue = true, EntityType = "ExternalModelFileDataProperty")]
        public Output<DataReference> FileDataProperty;

        /// <summary>
        /// Sets the output only when the FileDataProperty lookup returns a reference; otherwise
        /// throws, so callers never receive an unset result.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // The property name passed here must match the one FileData stores; any other name
            // yields null and the error below.
            DataReference dataReference = DataModelHelper.GetProperty< DataReference>(context, FileData, "FileDataProperty");
            if (dataReference != null)
            {
                FileDataProperty.Set(dataReference);
                return;
            }
            // Reached only when the lookup returned null; the message names FileData and the
            // expected entity type.
            throw new ArgumentException(Melmedex.Core.Locale.Message.Format("{0} does not contain the required entity type {1}.", FileData.Name, "ExternalModelFileDataProperty"));
        }
    }
}
