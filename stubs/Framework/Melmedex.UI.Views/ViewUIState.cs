// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public partial class ViewUIState
    {
        /// <summary>Set while the view is refreshed for the first time after its model is hooked.</summary>
        public bool InitRefresh { get; set; }
    }
}
