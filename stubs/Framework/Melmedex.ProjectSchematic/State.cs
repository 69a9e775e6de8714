// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ProjectSchematic
{
    /// <summary>The state of a schematic cell.</summary>
    public enum State
    {
        Unknown,
        Attention,
        NeedsAttention,
        Error,
        FullyDefined,
        Interrupted,
        Invalidated,
        NeedsUpdate,
        NoData,
        NotSolved,
        NotYetAvailable,
        NotYetSolved,
        Obsolete,
        Ready,
        RefreshRequired,
        Unfulfilled,
        UpToDate,
        Result,
        UpdateRequired,
        Solved,
        Refreshed,
        Updated,
        eMissing,
        UpToDateWithErrors,
        SolvedWithErrors,
        WaitingForInput,
        Limited,
        LimitedWhileUpdating,
        SolverInputChanged,
        Saved
    }
}
