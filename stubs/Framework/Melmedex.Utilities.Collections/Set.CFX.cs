// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.Utilities.Collections
{
    public partial class Set<T>
    {
        public Set(params T[] items) : base(items) { }
    }
}
