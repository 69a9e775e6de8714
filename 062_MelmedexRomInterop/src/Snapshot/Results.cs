using System;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Snapshot
{
    /// <summary>
    /// The results of one snapshot: the data of each of its components.
    /// </summary>
    public sealed class Results : RomObject, IPersistable, IDisposable
    {
        public Results() : base(Create(Wrapper.RomResultsCreate))
        {
        }

        /// <summary>
        /// Adds the data of a component, which is to get the given number of entity values.
        /// </summary>
        public SnapshotComponentData AddComponentData(string componentId, string supportId, uint expectedEntityValueCount)
        {
            ThrowIfException(Wrapper.RomResultsAddComponentData(Ptr, componentId, supportId, expectedEntityValueCount, out var data));
            return GetObjectWrapper<SnapshotComponentData>(data);
        }

        public SnapshotComponentData GetComponentData(string componentId)
        {
            return GetObjectWrapper<SnapshotComponentData>(DoCallRet<string, nint>(Wrapper.RomResultsGetComponentData, componentId));
        }

        public void Save(string filename)
        {
            DoCall(Wrapper.RomResultsSave, filename);
        }

        public void Resume(string filename)
        {
            DoCall(Wrapper.RomResultsResume, filename);
        }

        public void Dispose()
        {
            Release();
        }
    }
}
