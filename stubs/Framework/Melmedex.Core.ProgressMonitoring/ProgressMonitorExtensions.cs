// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.ProgressMonitoring
{
    /// <summary>The task calls that take their details as named values; the details become one text.</summary>
    public static partial class ProgressMonitorExtensions
    {
        private static string Text(IDictionary<string, object> details)
        {
            return details.Count == 0 ? null : string.Join(", ", details.Select(p => p.Key + "=" + p.Value));
        }

        public static void BeginTask(this IProgressMonitor monitor, string name, double totalWorkUnits, IDictionary<string, object> details)
        {
            monitor.BeginTask(name, totalWorkUnits, Text(details));
        }

        public static void UpdateTask(this IProgressMonitor monitor, double workUnits, IDictionary<string, object> details)
        {
            monitor.UpdateTask(workUnits, Text(details));
        }

        public static void EndTask(this IProgressMonitor monitor, IDictionary<string, object> details)
        {
            monitor.EndTask(Text(details));
        }
    }
}
