// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Diagnostics;

namespace Melmedex.Addins.Infrastructure.ApplicationManager
{
    public partial class ProcessExitedEventArgs : EventArgs
    {
        public ProcessExitedEventArgs(Process process)
        {
            Process = process;
        }

        public Process Process { get; private set; }
    }
}
