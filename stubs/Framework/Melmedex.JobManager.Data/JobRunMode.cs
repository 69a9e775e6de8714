// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Solving.Utilities;

namespace Melmedex.JobManager.Data
{
    /// <summary>The update options of a component's solve settings (ComponentSolveSettingsEntity.UpdateOption) and run modes:
    /// a run mode is its name, and converts to and from it.</summary>
    public partial struct JobRunMode
    {
        private readonly string name;

        public JobRunMode(string name) { this.name = name; }

        public static implicit operator string(JobRunMode mode) { return mode.name; }

        public static implicit operator JobRunMode(string name) { return new JobRunMode(name); }

        public override string ToString() { return name; }

        public const string InteractiveSolve = UpdateUtilities.RunInForeground;
        public const string UpdateRemote = UpdateUtilities.SubmitToRemoteSolveManager;
        public const string SubmitPortalJob = UpdateUtilities.SubmitToPortal;
        public const string RunInBackgroundButWaitToComplete = "RunInBackgroundButWaitToComplete";
        public const string PreviewSolve = "PreviewSolve";
        public const string AfterSolution = "AfterSolution";
        public const string UpdateNone = "UpdateNone";
        public const string BackgroundUpdate = "BackgroundUpdate";
        public const string Desktop = "Desktop";
    }
}
