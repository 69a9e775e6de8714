using System;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ExternalLoad.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;

namespace Melmedex.ExternalLoad.Core.Queries
{
    /// <summary>
    /// Query to return the reference to the container's ExternalLoadFileData 
    /// data entity.
    /// </summary>
    [QueryAttribute("GetExternalLoadFileData", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Public, 
        Namespace = "ExternalLoad")]
    [DataEntityMethodForJournaling("Melmedex.ExternalLoad.Core.Addin:ExternalLoadSetup", "ExternalLoadData", "GetExternalLoadFileData")]
    public class GetExternalLoadFileData : IQuery
    {
        /// <summary>
        /// Reference to the owning DataReference.
        /// </summary>
        [Parameter]
        public DataReference LoadData;
        /// <summary>
        /// Name of the ExternalLoadFileData entity
        /// </summary>
        [Parameter]
        public string Name;
        /// <summary>
        /// A reference to the requested ExternalLoadFileData data entity.
        /// </summary>
        [Parameter(IsReturnValue = true, EntityType = "ExternalLoadFileData")]
        public Output<DataReference> FileData;

 
        /// <summary>
        /// Looks up the entry of the load data's FilesData list whose Name matches the Name
        /// parameter and returns it through FileData.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            var files = DataModelHelper.GetProperty<System.Collections.Generic.List<DataReference>>(context, LoadData, "FilesData");
            foreach (var file in files)
            {
                // Names are compared with ordinal, case-sensitive string equality; the first match
                // wins if several entries share a name.
                if (file.Name == Name)
                {
                    FileData.Set(file);
                    return;
                }
            }
            // Reached when the list is empty or no entry matches, so FileData is never set and
            // callers get an exception rather than a null result.
            throw new ArgumentException(Message.Format("{0} does not contain the required entity type {1}.", Name, "ExternalLoadFileData"));
        }

    }
}
