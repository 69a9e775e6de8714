// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Views
{
    public abstract partial class ViewModel
    {
        /// <summary>The state the view showing this model keeps of its look (a table view's: <see cref="TableViewUIState"/>).</summary>
        public ViewUIState UIState { get; set; }

        /// <summary>The model's name: its type's full name.</summary>
        public string Name { get { return GetType().FullName; } }
    }
}
