// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.JobManager.Data
{
    /// <summary>
    /// How a component is updated (ComponentSolveSettingsEntity.UpdateOption) and how a solver task runs.
    /// The parts name the same mode under several names: each such name is an alias of its mode.
    /// </summary>
    public enum JobRunMode
    {
        /// <summary>Run in Foreground.</summary>
        Foreground = 0,
        InteractiveSolve = Foreground,
        SingleJobRun = Foreground,

        /// <summary>Run in Background.</summary>
        Concurrent = 1,
        Background = Concurrent,
        BackgroundRunEn = Concurrent,
        InTheBackground = Concurrent,

        /// <summary>Submit to Remote Solve Manager.</summary>
        Remote = 2,
        UpdateRemote = Remote,
        SolveViaRem3DContinue = Remote,

        /// <summary>Submit to Portal.</summary>
        SubmitPortalJob = 3,
        Portal = SubmitPortalJob,

        RunInBackgroundButWaitToComplete = 4,
        PreviewSolve = 5,
        AfterSolution = 6,
        UpdateNone = 7,
        BackgroundUpdate = 8,
        Desktop = 9,
        Local = 10,
        SolveViaRemFLContinue = 11,
        Configured = 12,
        UseRsmConfiguration = 13,
        UseSubmitJobOptions = 14
    }
}
