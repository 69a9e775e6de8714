// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class CommandAsyncResult
    {
        /// <summary>Commands run at once, so a result is always complete.</summary>
        public bool IsCompleted { get { return true; } }
    }
}
