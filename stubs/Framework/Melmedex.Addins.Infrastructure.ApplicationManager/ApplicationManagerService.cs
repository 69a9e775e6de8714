// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.ApplicationManager
{
    /// <summary>
    /// Keeps editor processes started ahead of need: a container that asks for one gets a waiting process
    /// shown for it, and a container that lets it go hides it and returns it to the waiting ones.
    /// </summary>
    public partial class ApplicationManagerService : IDisposable
    {
        private IApplicationClient client;
        private int waitingCount;
        private readonly List<Process> waiting = new List<Process>();
        private readonly Dictionary<DataContainerReference, Process> shown = new Dictionary<DataContainerReference, Process>();

        public void InitializeApplication(IApplicationClient applicationClient, int processCount)
        {
            client = applicationClient;
            waitingCount = processCount;
            client.ShownApplicationWantsToHide += (sender, e) => StopApplication(e.ContainerReference, true);
            client.ProcessExited += (sender, e) => Forget(e.Process);
            FillWaiting();
        }

        public void StartApplication(DataContainerReference container, ApplicationSettings applicationSettings)
        {
            lock (waiting)
            {
                if (shown.ContainsKey(container))
                    return;
                FillWaiting();
                if (waiting.Count == 0)
                    throw new InvalidOperationException("No application process could be started.");
                Process process = waiting[0];
                waiting.RemoveAt(0);
                shown[container] = process;
                client.Show(process, container, applicationSettings);
            }
        }

        /// <summary>Hides the container's process; a process that is reused goes back to the waiting ones, else it ends.</summary>
        public void StopApplication(DataContainerReference container, bool reuseProcess)
        {
            lock (waiting)
            {
                Process process;
                if (!shown.TryGetValue(container, out process))
                    return;
                shown.Remove(container);
                client.Hide(container, null);
                if (reuseProcess && !process.HasExited)
                    waiting.Add(process);
                else
                    client.ExitProcess(process);
            }
        }

        public DataContainerReference GetContainerForShownProcess(Process process)
        {
            lock (waiting)
            {
                foreach (var pair in shown)
                    if (pair.Value == process)
                        return pair.Key;
                return null;
            }
        }

        public void Dispose()
        {
            lock (waiting)
            {
                foreach (DataContainerReference container in new List<DataContainerReference>(shown.Keys))
                    StopApplication(container, false);
                foreach (Process process in waiting.ToArray())
                    client.ExitProcess(process);
                waiting.Clear();
            }
        }

        private void FillWaiting()
        {
            while (waiting.Count < waitingCount)
            {
                try
                {
                    waiting.Add(client.StartProcess());
                }
                catch (Exception e)
                {
                    client.StartProcessErrorOccurred(e);
                    return;
                }
            }
        }

        private void Forget(Process process)
        {
            lock (waiting)
            {
                waiting.Remove(process);
                DataContainerReference container = GetContainerForShownProcess(process);
                if (container != null)
                    shown.Remove(container);
            }
        }
    }
}
