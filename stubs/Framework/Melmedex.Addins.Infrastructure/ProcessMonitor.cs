// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Melmedex.Addins.Infrastructure
{
    /// <summary>The outside processes the session waits for before it closes.</summary>
    public partial class ProcessMonitor
    {
        private readonly List<Process> processes = new List<Process>();

        public void RegisterExternalProcess(Process process)
        {
            lock (processes) processes.Add(process);
        }

        public IList<Process> RunningProcesses
        {
            get { lock (processes) return processes.Where(p => !p.HasExited).ToList(); }
        }
    }
}
