using System;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Snapshot
{
    /// <summary>
    /// A cache of snapshot information: the input and output points of each snapshot and its file.
    /// </summary>
    public sealed class SnapshotCache : RomObject, IPersistable, IDisposable
    {
        public SnapshotCache() : base(Create(Wrapper.RomSnapshotCacheCreate))
        {
        }

        /// <summary>
        /// Adds an entry holding copies of the given points.
        /// </summary>
        public void Push(PointBase inputPoint, PointBase outputPoint, string snapshotFile)
        {
            ThrowIfException(Wrapper.RomSnapshotCachePush(Ptr, inputPoint.Ptr, outputPoint.Ptr, snapshotFile));
        }

        public uint Count
        {
            get => DoCallRet<uint>(Wrapper.RomSnapshotCacheGetCount);
        }

        public SnapshotCacheEntry GetEntry(uint index)
        {
            return GetObjectWrapper<SnapshotCacheEntry>(DoCallRet<uint, nint>(Wrapper.RomSnapshotCacheGetEntry, index));
        }

        public void Save(string filename)
        {
            DoCall(Wrapper.RomSnapshotCacheSave, filename);
        }

        public void Resume(string filename)
        {
            DoCall(Wrapper.RomSnapshotCacheResume, filename);
        }

        public void Dispose()
        {
            Release();
        }
    }
}
