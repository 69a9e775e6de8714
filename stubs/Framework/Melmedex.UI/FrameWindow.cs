// Stand-in of the host framework (see README): plain working replacement, written from its callers.
namespace Melmedex.UI
{
    /// <summary>The host's main window; the start runs without one (Window is null).</summary>
    public partial class FrameWindow
    {
        public HostWindow Window { get; set; }
    }

    /// <summary>The host's top window: a form, with its native handle under the name the add-ins read.</summary>
    public partial class HostWindow : System.Windows.Forms.Form
    {
        public System.IntPtr WindowHandle { get { return Handle; } }
    }
}
