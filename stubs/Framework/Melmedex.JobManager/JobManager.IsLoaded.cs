// Stand-in of the host framework (see README): written from part 017's calls.
namespace Melmedex.JobManager
{
    public partial class JobManager
    {
        /// <summary>Whether the job manager is there to run background jobs: it is, as part of the host.</summary>
        public static bool IsLoaded { get { return Instance != null; } }
    }
}
