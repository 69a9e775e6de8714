// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Solving.Utilities;

namespace Melmedex.JobManager.Data
{
    /// <summary>The update options of a component's solve settings (ComponentSolveSettingsEntity.UpdateOption) and run modes.</summary>
    public static partial class JobRunMode
    {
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
