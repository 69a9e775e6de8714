// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    public partial class UIManager
    {
        public ToolbarManager ToolbarManager { get; } = new ToolbarManager();
    }
}
