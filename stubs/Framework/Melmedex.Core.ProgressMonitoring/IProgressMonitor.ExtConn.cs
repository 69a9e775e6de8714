// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.ProgressMonitoring
{
    public partial interface IProgressMonitor : IDisposable
    {
        /// <summary>Whether the user may stop the task.</summary>
        bool CanAbort { get; set; }
        void BeginTask(string name, double totalWorkUnits);
        void UpdateTask(double workUnits);
    }
}
