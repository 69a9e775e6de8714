// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    public abstract partial class RecentlyUsedFilesOperation
    {
        /// <summary>
        /// What the menu does for every recently-used-files operation before the operation's own Invoke: the
        /// file (a recent one, or the one browsed for) was set by the menu already (SetPath, else GetPath asks
        /// for it), so there is nothing left to do here.
        /// </summary>
        public override void Invoke(GuiOperationContext context)
        {
        }
    }
}
