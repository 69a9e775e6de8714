/*
 * Declares the published State enum, whose members have no explicit values and so take sequential
 * integers from 0 in declaration order.
 */
using Melmedex.Utilities.Sdk;

namespace Melmedex.ACT.Interfaces.Common
{
    /// <summary>
    /// Enum defining possible states
    /// </summary>
    [Published]
    public enum State
    {
        /// <summary>
        /// UpToDate is 0, so it is also the value of default(State) and of any State field that is
        /// never assigned.
        /// </summary>
        [Published]
        UpToDate,
        [Published]
        RefreshRequired,
        [Published]
        OutOfDate,
        [Published]
        UpdateRequired,
        [Published]
        Modified,
        [Published]
        Unfulfilled,
        [Published]
        Disabled,
        [Published]
        Error,
        [Published]
        EditRequired,
        [Published]
        Interrupted,
        [Published]
        UpstreamChangesPending,
        /// <summary>
        /// Unknown is 11, and the members below it run from Undefined at 12 to Dirty at 22;
        /// inserting or reordering a member changes the number of every member after it.
        /// </summary>
        [Published]
        Unknown,
        // States the workbench add-in (088) maps to and from the schematic's.
        [Published]
        Undefined,
        [Published]
        NeedsAttention,
        [Published]
        Updating,
        [Published]
        Blocked,
        [Published]
        ReadyToUpdate,
        [Published]
        RefreshNotSupported,
        [Published]
        Refreshing,
        [Published]
        Failed,
        [Published]
        UpToDateNeedsUpdate,
        [Published]
        Consistent,
        /// <summary>
        /// Dirty is the last member, at 22, so a member added after it gets 23 and leaves every
        /// existing number unchanged.
        /// </summary>
        [Published]
        Dirty
    }
}
