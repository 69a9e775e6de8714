// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Melmedex.Core.ServiceProviders
{
    /// <summary>Keeps the external programs the add-ins start, so the session can end them when it closes.</summary>
    public partial class ProcessMonitor
    {
        private readonly List<Process> processes = new List<Process>();

        public void RegisterExternalProcess(Process process)
        {
            lock (processes) processes.Add(process);
        }

        /// <summary>Ends the programs still running and waits until they are gone.</summary>
        public void KillAll()
        {
            List<Process> started;
            lock (processes)
            {
                started = processes.ToList();
                processes.Clear();
            }
            foreach (Process process in started)
            {
                try
                {
                    if (!process.HasExited) process.Kill();
                    process.WaitForExit(10000);
                }
                catch (Exception e) when (e is InvalidOperationException || e is System.ComponentModel.Win32Exception)
                {
                    // It ended between the check and the kill (Mono reports that as a Win32Exception).
                }
            }
        }
    }
}
