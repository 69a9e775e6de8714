// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.Addins.Infrastructure.Solving.Utilities;

namespace Melmedex.JobManager.Data
{
    public static partial class JobRunMode
    {
        /// <summary>The legacy run modes read from old projects.</summary>
        public const string SingleJobRun = UpdateUtilities.RunInForeground;
        public const string BackgroundRunEn = BackgroundUpdate;
    }
}
