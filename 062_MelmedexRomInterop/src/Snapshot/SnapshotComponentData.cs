using Melmedex.Rom.Interop.Internal;

namespace Melmedex.Rom.Interop.Snapshot
{
    /// <summary>
    /// Objects of this class represent a specific result of a parametric study. They can only be created by the Results class.
    /// </summary>
    public sealed class SnapshotComponentData : Common.RomObject
    {
        /// <summary>
        /// The constructor is private, so instances exist only as wrappers created for handles from
        /// the native results.
        /// </summary>
        private SnapshotComponentData(nint ptr) : base(ptr)
        {
        }

        /// <summary>
        /// Gets the Component Id.
        /// </summary>
        public string ComponentId
        {
          // Id getters use the no-throw path and convert the returned native string handle.
          get => RetToString(DoNoThrowCall<nint>(Wrapper.RomSnapshotComponentDataGetComponentId));
        }

        /// <summary>
        /// Gets the Support Id.
        /// </summary>
        public string SupportId
        {
          get => RetToString(DoNoThrowCall<nint>(Wrapper.RomSnapshotComponentDataGetSupportId));
        }

        /// <summary>
        /// Obtains the expected number of entity values.
        /// </summary>
        public uint ExpectedEntityValueCount
        {
          // Together with AssignedEntityValueCount, this shows how many values are still missing,
          // for example 10 expected and 7 assigned leaves 3 to add.
          get => DoCallRet<uint>(Wrapper.RomSnapshotComponentDataGetExpectedEntityValueCount);
        }

        /// <summary>
        /// Obtains the number of entity values which were already set.
        /// </summary>
        public uint AssignedEntityValueCount
        {
          get => DoCallRet<uint>(Wrapper.RomSnapshotComponentDataGetAssignedEntityValueCount);
        }

        /// <summary>
        /// Adds an entity value to the snapshot component component data.
        /// </summary>
        /// <param name="entityId">The entity index value.</param>
        /// <param name="value">The value of the given entity.</param>
        /// <exception cref="Common.RomInteropException">
        /// Can throw exceptions depending on the current state of the API.
        /// </exception>
        public void AddValue(uint entityId, double value)
        {
            // Values are keyed by entity id and not by position, and each call adds one more
            // assigned value.
            DoCall(Wrapper.RomSnapshotComponentDataAddValue, entityId, value);
        }

        /// <summary>
        /// Gets the value of the given entity.
        /// </summary>
        /// <param name="entityIndex">The entity index.</param>
        /// <param name="entityId">The entity value.</param>
        /// <param name="value">The value of the given entity.</param>
        /// <exception cref="Common.RomInteropException">
        /// Can throw exceptions depending on the current state of the API.
        /// </exception>
        public void GetValue(uint entityIndex, out uint entityId, out double value)
        {
            // entityIndex is a position from 0 up to the assigned count, and the stored entity id
            // comes back in entityId.
            ThrowIfException(Wrapper.RomSnapshotComponentDataGetValue(Ptr, entityIndex, out entityId, out value));
        }
    }
}
