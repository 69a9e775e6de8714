// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Data
{
    /// <summary>A cell's choice of the design-point report image it shows, and the image paths per container and design point.</summary>
    [DataEntity("DesignPointReportSetting")]
    public class DesignPointReportSettingEntity : DataObject
    {
        public const string DefaultReportImageName = "None";

        [Spec]
        public string DesignPointReportImage = DefaultReportImageName;

        /// <summary>Container name, then design point, then image name and its file path.</summary>
        public Dictionary<string, Dictionary<DataReference, Dictionary<string, string>>> ReportImagePaths =
            new Dictionary<string, Dictionary<DataReference, Dictionary<string, string>>>();

        public DesignPointReportSettingEntity(string name, DataObjectContainer container) : base(name, container) { }

        public void ReplaceReportImagePaths(Dictionary<string, Dictionary<DataReference, Dictionary<string, string>>> paths)
        {
            ReportImagePaths = new Dictionary<string, Dictionary<DataReference, Dictionary<string, string>>>(paths);
        }
    }
}
