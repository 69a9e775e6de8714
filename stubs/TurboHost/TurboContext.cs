// Stand-in of the host framework: the context the host hands a design tool's window; one open project
// in memory, and container locks that only mark the section (the stand-in runs on one thread).
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.Host
{
    public class TurboContext : IFullContext
    {
        public TurboContext(Project project) { Project = project; }

        public Project Project { get; }

        public IDisposable ContainerReadLock(DataContainerReference container) { return new Section(); }

        public IDisposable ContainerWriteLock(DataContainerReference container) { return new Section(); }

        private class Section : IDisposable
        {
            public void Dispose() { }
        }
    }
}
