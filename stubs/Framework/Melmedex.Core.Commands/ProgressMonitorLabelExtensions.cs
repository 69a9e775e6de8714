// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Core.Commands
{
    /// <summary>Progress reported with labels (name, value) rather than a line of text: the labels become the details.</summary>
    public static class ProgressMonitorLabelExtensions
    {
        private static string Details(Dictionary<string, object> labels)
        {
            return labels == null ? null : string.Join(", ", labels.Select(l => l.Key + "=" + l.Value));
        }

        public static void BeginTask(this IProgressMonitor monitor, string name, double totalWorkUnits, Dictionary<string, object> labels)
        {
            monitor.BeginTask(name, totalWorkUnits, Details(labels));
        }

        public static void UpdateTask(this IProgressMonitor monitor, double workUnits, Dictionary<string, object> labels)
        {
            monitor.UpdateTask(workUnits, Details(labels));
        }

        public static void EndTask(this IProgressMonitor monitor, Dictionary<string, object> labels)
        {
            monitor.EndTask(Details(labels));
        }
    }
}
