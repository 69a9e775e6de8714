// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.ParameterManager
{
    /// <summary>The state of a design point's parameter values.</summary>
    public enum DesignPointState
    {
        None,
        UpToDate,
        OutOfDate,
        NeedsUpdate,
        SolveSucceeded,
        Failed,
        UnSuccessfulUpdate,
        MisbehavedOnRead,
        HasNaN
    }
}
