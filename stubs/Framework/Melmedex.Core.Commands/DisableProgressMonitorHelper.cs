// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;

namespace Melmedex.Core.Commands
{
    /// <summary>Keeps a command's progress from being shown while it is alive (here nothing shows progress).</summary>
    public sealed class DisableProgressMonitorHelper : IDisposable
    {
        public DisableProgressMonitorHelper(bool disableReporting, bool disableCancel, IProtectedContext context)
        {
            DisableReporting = disableReporting;
            DisableCancel = disableCancel;
        }

        public bool DisableReporting { get; private set; }
        public bool DisableCancel { get; private set; }

        public void Dispose() { }
    }
}
