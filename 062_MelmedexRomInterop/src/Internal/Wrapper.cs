/*
 * Declares the P/Invoke signatures through which the wrapper classes reach the native ROM library
 * for points, snapshot caches, snapshot results and element or support configuration. Native
 * objects travel as nint handles, and a handle returned by one entry, such as a cache entry, is
 * the input to others. Most entries return a native exception pointer and hand their data back
 * through out parameters. The Try and string getters instead return their result directly.
 */
using System.Runtime.InteropServices;
using Melmedex.Rom.Interop.Configuration;

namespace Melmedex.Rom.Interop.Internal
{
    /// <summary>
    /// P/Invoke entry points of the native ROM library. Each entry returns a pointer to a native
    /// exception, zero on success, unless it says otherwise.
    /// </summary>
    internal static class Wrapper
    {
        /// <summary>
        /// Every declaration binds to this one library name, so changing it retargets all entries
        /// at once.
        /// </summary>
        private const string DllName = "RomApi.dll";

        /// <summary>
        /// EntryPoint maps the managed name to a differently named native export. The description
        /// comes back as a native pointer, so the caller must convert it to a managed string.
        /// </summary>
        [DllImport(DllName, EntryPoint = "GetExceptionDescription")]
        internal static extern void RomExceptionGetDescription(nint exception, out nint description);

        [DllImport(DllName, EntryPoint = "DeleteException")]
        internal static extern void RomExceptionDelete(nint exception);

        /// <summary>
        /// Accepts the handle of any native object and returns an exception pointer like the other
        /// entries.
        /// </summary>
        [DllImport(DllName)]
        internal static extern nint RomObjectDelete(nint obj);

        #region Points

        /// <summary>
        /// The new handle comes back through the out parameter, which fits the shape that the
        /// UserPoint constructor passes to Create; the cache and results create entries have the
        /// same shape.
        /// </summary>
        [DllImport(DllName)]
        internal static extern nint RomUserPointCreate(out nint point);

        [DllImport(DllName)]
        internal static extern nint RomPointClear(nint point);

        [DllImport(DllName)]
        internal static extern nint RomPointCopyTo(nint point, nint other);

        /// <summary>
        /// The equality result arrives through the out bool, while the return value is still the
        /// exception pointer.
        /// </summary>
        [DllImport(DllName)]
        internal static extern nint RomPointEquals(nint point, nint other, out bool equal);

        [DllImport(DllName)]
        internal static extern nint RomPointGetValue(nint point, string parameterId, out double value);

        /// <summary>
        /// Checking here first, or calling RomPointTryGetValue, reports a missing value without
        /// going through a native exception.
        /// </summary>
        [DllImport(DllName)]
        internal static extern nint RomPointHasValue(nint point, string parameterId, out bool hasValue);

        [DllImport(DllName)]
        internal static extern nint RomPointSetValue(nint point, string parameterId, double value);

        /// <summary>Returns whether the point has a value; raises no native exception.</summary>
        [DllImport(DllName)]
        internal static extern bool RomPointTryGetValue(nint point, string parameterId, ref double value);

        #endregion

        #region Snapshot cache

        [DllImport(DllName)]
        internal static extern nint RomSnapshotCacheCreate(out nint cache);

        /// <summary>
        /// Receives the raw handles of both points as they are passed in from SnapshotCache.Push.
        /// </summary>
        [DllImport(DllName)]
        internal static extern nint RomSnapshotCachePush(nint cache, nint inputPoint, nint outputPoint, string snapshotFile);

        [DllImport(DllName)]
        internal static extern nint RomSnapshotCacheGetCount(nint cache, out uint count);

        /// <summary>
        /// The index is a uint like the count, so SnapshotCache.GetEntry passes its argument
        /// through unchanged.
        /// </summary>
        [DllImport(DllName)]
        internal static extern nint RomSnapshotCacheGetEntry(nint cache, uint index, out nint entry);

        [DllImport(DllName)]
        internal static extern nint RomSnapshotCacheSave(nint cache, string filename);

        [DllImport(DllName)]
        internal static extern nint RomSnapshotCacheResume(nint cache, string filename);

        /// <summary>
        /// The entry handle here comes from RomSnapshotCacheGetEntry.
        /// </summary>
        [DllImport(DllName)]
        internal static extern nint RomSnapshotCacheEntryGetInputPoint(nint entry, out nint point);

        [DllImport(DllName)]
        internal static extern nint RomSnapshotCacheEntryGetOutputPoint(nint entry, out nint point);

        /// <summary>Returns the native string of the snapshot file; raises no native exception.</summary>
        [DllImport(DllName)]
        internal static extern nint RomSnasphotCacheEntryGetSnapshotFile(nint entry);

        #endregion

        #region Snapshot results

        [DllImport(DllName)]
        internal static extern nint RomResultsCreate(out nint results);

        /// <summary>
        /// The expected value count is fixed when the data is added. The component data later
        /// reports it next to the assigned count.
        /// </summary>
        [DllImport(DllName)]
        internal static extern nint RomResultsAddComponentData(nint results, string componentId, string supportId, uint expectedEntityValueCount, out nint data);

        [DllImport(DllName)]
        internal static extern nint RomResultsGetComponentData(nint results, string componentId, out nint data);

        [DllImport(DllName)]
        internal static extern nint RomResultsSave(nint results, string filename);

        [DllImport(DllName)]
        internal static extern nint RomResultsResume(nint results, string filename);

        /// <summary>Returns the native string of the component id; raises no native exception.</summary>
        [DllImport(DllName)]
        internal static extern nint RomSnapshotComponentDataGetComponentId(nint data);

        /// <summary>Returns the native string of the support id; raises no native exception.</summary>
        [DllImport(DllName)]
        internal static extern nint RomSnapshotComponentDataGetSupportId(nint data);

        [DllImport(DllName)]
        internal static extern nint RomSnapshotComponentDataGetExpectedEntityValueCount(nint data, out uint count);

        [DllImport(DllName)]
        internal static extern nint RomSnapshotComponentDataGetAssignedEntityValueCount(nint data, out uint count);

        /// <summary>
        /// Values are added by entity id, but RomSnapshotComponentDataGetValue reads them by
        /// position index and returns the id alongside the value.
        /// </summary>
        [DllImport(DllName)]
        internal static extern nint RomSnapshotComponentDataAddValue(nint data, uint entityId, double value);

        [DllImport(DllName)]
        internal static extern nint RomSnapshotComponentDataGetValue(nint data, uint entityIndex, out uint entityId, out double value);

        #endregion

        #region Configuration

        /// <summary>
        /// SupportEntityType is marshalled as a plain value, so its numeric members must match the
        /// native definition.
        /// </summary>
        [DllImport(DllName)]
        internal static extern nint RomSupportCfgGetEntitiesType(nint cfg, out SupportEntityType type);

        [DllImport(DllName)]
        internal static extern nint RomSupportCfgSetEntitiesType(nint cfg, SupportEntityType type);

        [DllImport(DllName)]
        internal static extern nint RomSupportCfgGetEntityCount(nint cfg, out uint count);

        [DllImport(DllName)]
        internal static extern nint RomSupportCfgSetEntityCount(nint cfg, uint count);

        /// <summary>
        /// The element count and the connectivity table size are stored separately, and each has
        /// its own setter.
        /// </summary>
        [DllImport(DllName)]
        internal static extern nint RomStdElementDataCfgGetCount(nint cfg, out uint count);

        [DllImport(DllName)]
        internal static extern nint RomStdElementDataCfgSetCount(nint cfg, uint count);

        [DllImport(DllName)]
        internal static extern nint RomStdElementDataCfgGetConnectivityTableSize(nint cfg, out uint size);

        [DllImport(DllName)]
        internal static extern nint RomStdElementDataCfgSetConnectivityTableSize(nint cfg, uint size);

        /// <summary>
        /// Creates the sub-configuration and returns its handle through the out parameter. This
        /// matches the RetCall&lt;nint&gt; form that Configuration.BuildAsMember expects.
        /// </summary>
        [DllImport(DllName)]
        internal static extern nint RomUserElementDataCfgConfigurePolyhedronData(nint cfg, out nint polyhedronCfg);

        [DllImport(DllName)]
        internal static extern nint RomUserElementDataCfgConfigurePolygonData(nint cfg, out nint polygonCfg);

        /// <summary>Returns whether the polyhedron data is configured; raises no native exception.</summary>
        [DllImport(DllName)]
        internal static extern bool RomUserElementDataCfgTryGetPolyhedronDataCfg(nint cfg, out nint polyhedronCfg);

        /// <summary>Returns whether the polygon data is configured; raises no native exception.</summary>
        [DllImport(DllName)]
        internal static extern bool RomUserElementDataCfgTryGetPolygonDataCfg(nint cfg, out nint polygonCfg);

        #endregion
    }
}
