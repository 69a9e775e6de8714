// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    /// <summary>The host's main window; the start runs without one (Window is null).</summary>
    public partial class FrameWindow
    {
        public System.Windows.Forms.Form Window { get; set; }
    }
}
