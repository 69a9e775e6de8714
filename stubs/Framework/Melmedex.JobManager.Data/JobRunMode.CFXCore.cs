// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Solving.Utilities;

namespace Melmedex.JobManager.Data
{
    public static partial class JobRunMode
    {
        /// <summary>The legacy run modes read from old projects.</summary>
        public const string SingleJobRun = UpdateUtilities.RunInForeground;
        public const string BackgroundRunEn = BackgroundUpdate;
        /// <summary>The update options of a solution cell's solve settings.</summary>
        public const string Foreground = UpdateUtilities.RunInForeground;
        public const string Background = BackgroundUpdate;
        public const string Local = UpdateUtilities.RunInForeground;
        public const string SolveViaRem3DContinue = "SolveViaRem3DContinue";
        public const string SolveViaRemFLContinue = "SolveViaRemFLContinue";
    }
}
