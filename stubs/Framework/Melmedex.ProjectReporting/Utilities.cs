// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.Framework;
using Melmedex.ReportUtility.Interop;

namespace Melmedex.ProjectReporting
{
    public static class Utilities
    {
        /// <summary>The report's section of appendices (the root's child section named "Appendices"); null where it has none.</summary>
        public static ReportSection GetAppendixSection(ReportSection root)
        {
            return root.Children.OfType<ReportSection>().FirstOrDefault(s => s.GetName() == "Appendices");
        }

        /// <summary>The path of a design point's report relative to the project report's folder: the report of the same file
        /// name in the design point's folder (dp0, dp1, ...).</summary>
        public static string GetDesignPointReportFileRelativePath(DataReference designPoint, string reportFilePath)
        {
            object number = Session.Current.Project.GetProperty(designPoint, "Name");
            return Path.Combine("dp" + number, Path.GetFileName(reportFilePath));
        }
    }
}
