// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.ProgressMonitoring
{
    /// <summary>A progress monitor nobody watches.</summary>
    public partial class NullProgressMonitor : ProgressMonitor
    {
        public static NullProgressMonitor CreateInstance() { return new NullProgressMonitor(); }
    }
}
