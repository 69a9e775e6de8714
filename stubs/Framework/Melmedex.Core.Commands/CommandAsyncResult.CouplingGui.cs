// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Core.Commands
{
    public partial class CommandAsyncResult
    {
        public void WaitForSuspendOrComplete() { WaitForSuspendOrComplete(null, -1, true); }

        public void WaitForSuspendOrComplete(Melmedex.UI.ResumeWithinGuiOperation resume) { WaitForSuspendOrComplete(resume, -1, true); }
    }
}
