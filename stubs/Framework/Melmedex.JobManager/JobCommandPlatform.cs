// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.JobManager
{
    /// <summary>The platform a job's command runs on.</summary>
    public enum JobCommandPlatform
    {
        Windows,
        Linux,
        Win32,
        Win64,
        Linux64,
        Generic
    }
}
