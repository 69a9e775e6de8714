using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Snapshot
{
    /// <summary>
    /// An entry in the cache of snapshot information.
    /// </summary>
    public sealed class SnapshotCacheEntry : Common.RomObject
    {
        private SnapshotCacheEntry(nint ptr) : base(ptr)
        {
        }

        /// <summary>
        /// Gets the input NDPoint, i.e. the combination of ND discrete parameter and ND continuous parameter.
        /// This is the same as the input NDPoint used to get the snapshot.
        /// </summary>
        public Point InputPoint
        {
          // Each read fetches the handle again, but the wrapper lookup can give back the same
          // Point for the same native handle.
          get
          {
            var ptr = DoCallRet<nint>(Wrapper.RomSnapshotCacheEntryGetInputPoint);
            return GetObjectWrapper<Point>(ptr);
          }
        }

        /// <summary>
        /// Gets the output point (ND parameter set), i.e. the combination of ND discrete parameter and ND continuous parameter.
        /// An output point represents what was asked and what could be provided.
        /// </summary>
        public Point OutputPoint
        {
          get
          {
            // The output point can differ from the input point because it records what could
            // actually be provided.
            var ptr = DoCallRet<nint>(Wrapper.RomSnapshotCacheEntryGetOutputPoint);
            return GetObjectWrapper<Point>(ptr);
          }
        }

        /// <summary>
        /// Gets the path of the ROM file associated to the cache entry.
        /// </summary>
        public string SnapshotFile
        {
          // The no-throw call returns a native string handle, which RetToString converts into a
          // managed string.
          get => RetToString(DoNoThrowCall<nint>(Wrapper.RomSnasphotCacheEntryGetSnapshotFile));
        }
    }
}
