// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    /// <summary>Shows a tree model as a table, for one context (the selected container).</summary>
    public partial class TreeTableAdapter
    {
        public DataReferenceTreeModel TreeModel { get; set; }
        public object TreeContext { get; set; }
    }
}
