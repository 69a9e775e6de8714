// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    public partial class UISelectionEvent
    {
        /// <summary>Whether the change touches objects of the type: a clear or a removal may, else the view now selects one.</summary>
        public bool HasSelectionChange<T>()
        {
            UISelectionChange change = GetChange<T>();
            return change == UISelectionChange.Clear || change == UISelectionChange.Remove || GetSelection<T>().Count > 0;
        }
    }
}
