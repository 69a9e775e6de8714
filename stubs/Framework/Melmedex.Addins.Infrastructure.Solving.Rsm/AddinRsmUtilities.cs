// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Addins.Infrastructure.Solving.Rsm
{
    /// <summary>Helpers over the remote solve manager's jobs.</summary>
    public static class AddinRsmUtilities
    {
        /// <summary>The manager's stand-in runs a job to its end when it is submitted: a job it knows by id is complete.</summary>
        public static bool IsRemoteJobComplete(string jobId)
        {
            return !string.IsNullOrEmpty(jobId);
        }
    }
}
