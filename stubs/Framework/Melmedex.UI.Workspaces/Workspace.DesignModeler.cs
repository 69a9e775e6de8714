// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI.Workspaces
{
    public partial class Workspace
    {
        private readonly FrameWindow frameWindow = new FrameWindow();

        /// <summary>The host's main window.</summary>
        public FrameWindow FrameWindow { get { return frameWindow; } }
    }

    /// <summary>The host's main window, holding its toolkit control.</summary>
    public partial class FrameWindow
    {
        public Melmedex.UI.Toolkit.Control Window { get; } = new Melmedex.UI.Toolkit.Control();
    }
}
