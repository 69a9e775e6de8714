// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    public abstract partial class RecentlyUsedFilesOperation
    {
        /// <summary>The file picker's filter: by default the one of GetFileFilter(context, out index).</summary>
        public virtual string GetFileFilter(GuiOperationContext context)
        {
            int defaultIndex;
            return GetFileFilter(context, out defaultIndex);
        }
    }
}
