// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.ProgressMonitoring
{
    public partial interface IProgressMonitor : IDisposable
    {
        void BeginTask(string name, double totalWorkUnits);
        void UpdateTask(double workUnits);
    }
}
