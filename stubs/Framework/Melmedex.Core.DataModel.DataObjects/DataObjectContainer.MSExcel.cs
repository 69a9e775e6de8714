// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        public event EventHandler OutputsReset;

        public DataObject GetDataObject(DataReference reference) { return GetDataObject(new TypeNamePair(reference.Type, reference.Name)); }

        public bool TryGetDataObject<T>(TypeNamePair pair, out T data) where T : DataObject
        {
            data = GetDataObject(pair) as T;
            return data != null;
        }

        /// <summary>Holds the container for writing until disposed.</summary>
        public IDisposable LockForWrites(IProtectedContext context) { return new ContainerLock(this); }

        /// <summary>Lets go of this thread's hold on the container until disposed, so that other threads' commands may take it.</summary>
        public IDisposable SuspendLock() { return new ContainerLockSuspension(this); }

        public void SignalOutputsReset() { OutputsReset?.Invoke(this, EventArgs.Empty); }
    }
}
