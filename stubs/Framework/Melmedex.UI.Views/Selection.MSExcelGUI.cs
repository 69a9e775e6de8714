// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public partial class Selection<T>
    {
        public static implicit operator UISelection<T>(Selection<T> selection) { return new UISelection<T>(selection.Items); }
    }
}
