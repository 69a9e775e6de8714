// Stand-in of the host framework (see README): plain working replacement, written from its callers.
using Melmedex.UI;

namespace Melmedex.Core.Commands
{
    public partial class CommandAsyncResult
    {
        /// <summary>Commands of the stand-in never suspend: they have completed; a failure is rethrown.</summary>
        public void WaitForSuspendOrComplete(ResumeWithinGuiOperation resume, int timeout, bool throwOnError)
        {
            if (throwOnError) Wait();
        }
    }
}
