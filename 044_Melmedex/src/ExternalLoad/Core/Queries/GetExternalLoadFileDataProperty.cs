/*
 * Looks up the ExternalLoadFileDataProperty child of one ExternalLoadFileData entity by reading
 * its "FileDataProperty" property through the query context, then returns it through the
 * FileDataProperty output or throws ArgumentException when the lookup yields null.
 */
using System;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ExternalLoad.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;

namespace Melmedex.ExternalLoad.Core.Queries
{
    /// <summary>
    /// Query to return the reference to the container's ExternalLoadFileDataProperty 
    /// data entity.
    /// </summary>
    [QueryAttribute("GetExternalLoadFileDataProperty", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public, 
        Namespace = "ExternalLoad")]
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadFileData", "GetDataProperty")]
    public class GetExternalLoadFileDataProperty : IQuery
    {
        /// <summary>
        /// Reference to the FileData.
        /// </summary>
        [Parameter]
        public DataReference FileData;
        /// <summary>
        /// A reference to the requested ExternalLoadFileData data entity.
        /// </summary>
        [Parameter(IsReturnValue = true, EntityType = "ExternalLoadFileDataProperty")]
        public Output<DataReference> FileDataProperty;

 
        public void Execute(IQueryContext context)
        {
            // The property name string must match the stored property of the entity that FileData
            // points to.
            var datum = DataModelHelper.GetProperty<DataReference>(context, FileData, "FileDataProperty");
            // A null result means the entity holds no property child, so the output is left unset.
            if (datum != null)
            {
                FileDataProperty.Set(datum);
                return;
            }
            // The message names the FileData entity, not the missing child.
            throw new ArgumentException(Message.Format("{0} does not contain the required entity type {1}.", FileData.Name, "ExternalLoadFileDataProperty"));
        }
    }
}
