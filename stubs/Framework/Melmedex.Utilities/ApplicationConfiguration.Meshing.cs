// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        /// <summary>The host runs as a job of the remote solve manager (RSM); the stand-in never does.</summary>
        public bool IsRunningAsRSMJob { get { return false; } }
    }
}
