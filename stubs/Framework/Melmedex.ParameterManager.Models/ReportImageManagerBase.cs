// Stand-in of the host framework (see README): plain working replacement, written from its callers (018's tables and charts).
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ParameterManager.Data;

namespace Melmedex.ParameterManager.Models
{
    /// <summary>Finds the report image of a design point: the image its cell's report setting names, among the paths
    /// the setting keeps (container name, then design point, then image name and path).</summary>
    public class ReportImageManagerBase
    {
        /// <summary>The report image the module's setting chooses (read by FetchReportImageNameAndPaths).</summary>
        public string ReportImageName { get; private set; }
        private Dictionary<DataReference, string> _paths = new Dictionary<DataReference, string>();

        /// <summary>Reads the image name the module's report setting chooses and that image's path of each design point.</summary>
        public void FetchReportImageNameAndPaths(DataObjectContainer moduleData)
        {
            _paths = new Dictionary<DataReference, string>();
            var setting = moduleData == null ? null : moduleData.GetDataObjectsByType("DesignPointReportSetting").FirstOrDefault() as DesignPointReportSettingEntity;
            ReportImageName = setting == null ? DesignPointReportSettingEntity.DefaultReportImageName : setting.DesignPointReportImage;
            if (moduleData == null || setting == null) return;
            foreach (var container in setting.ReportImagePaths.Values)
                foreach (var point in container)
                {
                    string path;
                    if (point.Value.TryGetValue(ReportImageName, out path)) _paths[point.Key] = path;
                }
        }

        /// <summary>The path of the design point's report image; null where it has none.</summary>
        public string GetDesignPointReportImagePath(DataReference designPoint)
        {
            string path;
            return designPoint != null && _paths.TryGetValue(designPoint, out path) ? path : null;
        }
    }
}
