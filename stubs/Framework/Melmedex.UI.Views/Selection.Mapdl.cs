// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public partial class Selection<T>
    {
        public int Count { get { return Items.Count; } }

        public T this[int index] { get { return Items[index]; } }
    }
}
