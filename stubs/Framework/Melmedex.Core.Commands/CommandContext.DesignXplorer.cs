// Stand-in of the host framework (see README): written from part 017's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities.Apip;

namespace Melmedex.Core.Commands
{
    public partial class CommandContext
    {
        private readonly IApipService _apipService = new ApipService();

        public IApipService ApipService { get { return _apipService; } }

        public void AddData(string key, object value) { lock (Session.ContextData) Session.ContextData[key] = value; }

        public bool HasData(string key) { lock (Session.ContextData) return Session.ContextData.ContainsKey(key); }

        public object GetData(string key)
        {
            object value;
            lock (Session.ContextData) return Session.ContextData.TryGetValue(key, out value) ? value : null;
        }

        public ContainerWriteLock ContainerWriteLockRecursive(DataContainerReference container) { return ContainerWriteLock(container); }

        public ContainerReadLock ContainerReadLockRecursive(DataContainerReference container) { return ContainerReadLock(container); }

        public IDisposable MultiContainerReadLock(IEnumerable<DataContainerReference> containers)
        {
            return new Locks(containers.Select(c => (IDisposable)ContainerReadLock(c)).ToList());
        }

        public IDisposable MultiContainerReadLock(params DataContainerReference[] containers)
        {
            return MultiContainerReadLock((IEnumerable<DataContainerReference>)containers);
        }

        private sealed class Locks : IDisposable
        {
            private readonly List<IDisposable> _locks;

            public Locks(List<IDisposable> locks) { _locks = locks; }

            public void Dispose() { for (int i = _locks.Count - 1; i >= 0; i--) _locks[i].Dispose(); }
        }
    }
}
