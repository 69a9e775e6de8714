// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.DataModel
{
    /// <summary>Watches a file or folder and tells its observer when it changes.</summary>
    public partial class FileSystemMonitor
    {
    }
}
