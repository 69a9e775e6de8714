// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.ProgressMonitoring
{
    public partial interface IProgressMonitor
    {
        /// <summary>Whether the user may abort the running command.</summary>
        bool CanAbort { get; set; }
    }
}
