// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class CommandAsyncResult
    {
        public void WaitForSuspendOrComplete() { WaitForSuspendOrComplete(null, -1, true); }

        public void WaitForSuspendOrComplete(Melmedex.UI.ResumeWithinGuiOperation resume) { WaitForSuspendOrComplete(resume, -1, true); }

        /// <summary>Waits at most the timeout (-1: without limit), throwing the command's error (018).</summary>
        public void WaitForSuspendOrComplete(Melmedex.UI.ResumeWithinGuiOperation resume, int timeout) { WaitForSuspendOrComplete(resume, timeout, true); }
    }
}
