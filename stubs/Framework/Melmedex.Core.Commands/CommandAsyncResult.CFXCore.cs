// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class CommandAsyncResult
    {
        /// <summary>Waits for the command (it never suspends here); a failure is rethrown where asked.</summary>
        public void WaitForSuspendOrComplete(int timeout, bool throwOnError)
        {
            WaitForSuspendOrComplete(null, timeout, throwOnError);
        }
    }
}
