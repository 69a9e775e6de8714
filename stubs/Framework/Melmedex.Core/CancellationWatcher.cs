// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core
{
    /// <summary>What a long task watches to learn that the user cancelled it.</summary>
    public partial class CancellationWatcher
    {
        public bool IsCancelled { get; set; }
    }
}
