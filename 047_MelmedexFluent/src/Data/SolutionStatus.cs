namespace Melmedex.Fluent.Data
{
    /// <summary>Where the solution of a Fluent solution cell stands.</summary>
    public enum SolutionStatus
    {
        None,
        UpToDate,
        UpdateRequired,
        Interrupted,
        PausedUpdate,
        Inconsistent
    }
}
